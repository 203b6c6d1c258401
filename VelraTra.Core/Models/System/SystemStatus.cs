/*
 * Wraps a list of station statuses. Its Clone rebuilds that list, cloning each status.
 */
using System.Collections.Generic;
using VelraTra.Core.Models.Kiosk;

namespace VelraTra.Core.Models.System
{
    public class SystemStatus
    {
        public IList<StationStatus> StationStatuses { get; set; }
    }

    public static class SystemStatusExtension
    {
        /// <summary>
        /// A null StationStatuses becomes an empty list. Unlike SystemModel's Clone, there is no
        /// null check on the input, so a null systemStatusModel throws.
        /// </summary>
        public static SystemStatus Clone(this SystemStatus systemStatusModel)
        {
            var returnModel = new SystemStatus();

            var stationStatuses = new List<StationStatus>();
            foreach (var stationStatus in systemStatusModel.StationStatuses ?? new List<StationStatus>())
            {
                stationStatuses.Add(stationStatus.Clone());
            }
            returnModel.StationStatuses = stationStatuses;

            return returnModel;
        }
    }
}
