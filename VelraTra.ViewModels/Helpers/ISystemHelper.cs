/*
 * Contract for loading a system's data by system id or program id, optionally forcing a refresh,
 * and picking the summary nearest a user location.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using VelraTra.Core.Models.System;

namespace VelraTra.ViewModels.Helpers
{
    public interface ISystemHelper
    {
        Task<SystemModel> GetSystemData(string systemId, bool forceRefresh = false);
        Task<SystemModel> GetSystemData(int programId, bool forceRefresh = false);
        SystemSummary GetClosestSystem(IList<SystemSummary> systemSummaries, double userLatitude, double userLongitude);
    }
}
