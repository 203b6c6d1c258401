/*
 * Resolves full system data and the nearest system from the portal repository's system summaries.
 * Each GetSystemData overload fetches all summaries, takes the first match on its id to learn the
 * tenant, then requests the system with that tenant, falling back to "den" when none match.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VelraTra.API.Interfaces;
using VelraTra.Core.Models.System;

namespace VelraTra.ViewModels.Helpers
{
    public class SystemHelper : ISystemHelper
    {
        private readonly IPortalRepository _portalRepository;

        public SystemHelper(IPortalRepository portalRepository)
        {
            _portalRepository = portalRepository;
        }
        
        public async Task<SystemModel> GetSystemData(string systemId, bool forceRefresh = false)
        {
            var systemSummaryList = await _portalRepository.GetSystemSummaries();
            // The caller's systemId is passed on even when no summary matches it.
            var tenantId = systemSummaryList.FirstOrDefault(x => x.SystemId == systemId)?.Tenant ?? "den";
            return await _portalRepository.GetSystem(systemId, tenantId, forceRefresh: forceRefresh);
        }

        public async Task<SystemModel> GetSystemData(int programId, bool forceRefresh = false)
        {
            var systemSummaryList = await _portalRepository.GetSystemSummaries();
            var systemSummary = systemSummaryList.FirstOrDefault(x => x.ProgramId == programId);
            var tenantId = systemSummary?.Tenant ?? "den";
            // If no summary matches, systemSummary is null, so a null system id is passed and
            // the tenant falls back to "den".
            return await _portalRepository.GetSystem(systemSummary?.SystemId, tenantId, forceRefresh: forceRefresh);
        }

        public SystemSummary GetClosestSystem(IList<SystemSummary> systemSummaries, double userLatitude, double userLongitude)
        {
            var systemLocations = systemSummaries.Select(s => new { s.SystemId, s.Latitude, s.Longitude });
            // Ranks by squared degree differences, with no square root because only order matters:
            // from (0,0), a system at (1,1) scores 2 and beats one at (0,2) scoring 4; ties keep
            // list order, and an empty list makes First throw.
            var closest = systemLocations.OrderBy(x => (userLatitude - x.Latitude) * (userLatitude - x.Latitude) + (userLongitude - x.Longitude) * (userLongitude - x.Longitude)).First();
            return systemSummaries.FirstOrDefault(x => x.SystemId == closest.SystemId);
        }
    }
}
