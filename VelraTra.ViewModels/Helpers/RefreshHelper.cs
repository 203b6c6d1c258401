/*
 * Re-fetches one station's details from the portal repository, scoping the request with the system
 * id, program id and tenant of the currently selected system summary.
 */
using System.Threading.Tasks;
using VelraTra.API.Interfaces;
using VelraTra.Core.Models.Kiosk;
using VelraTra.ViewModels.Managers;

namespace VelraTra.ViewModels.Helpers
{
    public class RefreshHelper : IRefreshHelper
    {
        private readonly IPortalRepository _portalRepository;
        private readonly ISelectedSystemManager _selectedSystemManager;

        public RefreshHelper(IPortalRepository portalRepository, ISelectedSystemManager selectedSystemManager)
        {
            _portalRepository = portalRepository;
            _selectedSystemManager = selectedSystemManager;
        }

        /// <summary>
        /// A null station is sent as kiosk id 0, and the selected system's SystemSummary must be
        /// set, since its members are read without a null check.
        /// </summary>
        public async Task<Station> RefreshStationDetails(Station selectedStation)
        {
            return await _portalRepository.RefreshStationDetails(_selectedSystemManager.SystemSummary.SystemId, _selectedSystemManager.SystemSummary.ProgramId, selectedStation?.KioskId ?? 0, _selectedSystemManager.SystemSummary.Tenant);
        }

        /// <summary>
        /// Same call as the station overload, with the kiosk id passed through unchanged.
        /// </summary>
        public async Task<Station> RefreshStationDetails(int selectedKioskId)
        {
            return await _portalRepository.RefreshStationDetails(_selectedSystemManager.SystemSummary.SystemId, _selectedSystemManager.SystemSummary.ProgramId, selectedKioskId, _selectedSystemManager.SystemSummary.Tenant);
        }
    }
}
