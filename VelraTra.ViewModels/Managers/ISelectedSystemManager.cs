using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using VelraTra.Core.Models.System;

namespace VelraTra.ViewModels.Managers
{
    /// <summary>
    /// Raises change notifications so views follow the selected system.
    /// </summary>
    public interface ISelectedSystemManager : INotifyPropertyChanged
    {
        /// <summary>
        /// Helpers read SystemId, ProgramId and Tenant from this summary on every call.
        /// </summary>
        SystemSummary SystemSummary { get;  }
        
        SystemModel SelectedSystem { get; }
        
        string SystemId { get; }

        string Tenant { get; }

        /// <summary>
        /// Rider position used when a system is chosen by coordinates.
        /// </summary>
        double UserLatitude { get; set; }

        double UserLongitude { get; set; }

        bool IsFetchingData { get; }

        /// <summary>
        /// Settable so callers can flag a location switch while a new system loads.
        /// </summary>
        bool IsSwitchingLocations { get; set; }

        ICommand ManualSystemSelection { get; }

        Task RefreshSelectedSystem(bool forceRefresh = false);

        /// <summary>
        /// Selects a QuaraVel system and sets it as the selected systems in the ISelectedSystemManager
        /// </summary>
        /// <param name="systemId">Systems id</param>
        /// <param name="forceRefresh">Refresh data forcefully</param>
        /// <param name="resetFullRefreshTimer">Reset the station refresh timer</param>
        Task SelectSystem(string systemId, bool forceRefresh = false, bool resetFullRefreshTimer = false);

        /// <summary>
        /// Selects a QuaraVel system and sets it as the selected systems in the ISelectedSystemManager
        /// </summary>
        /// <param name="latitude">Systems latitude</param>
        /// <param name="longitude">Systems longitude</param>
        /// <param name="forceRefresh">Refresh data forcefully</param>
        /// <param name="resetFullRefreshTimer">Reset the station refresh timer</param>
        Task SelectSystem(double latitude, double longitude, bool forceRefresh = false, bool resetFullRefreshTimer = false);

        /// <summary>
        /// forceRefresh asks for fresh data instead of any cached copy.
        /// </summary>
        Task UpdateSystemStatus(bool forceRefresh = false);

        /// <summary>
        /// Time of the last system refresh, used to judge whether data is stale.
        /// </summary>
        DateTime LastSystemRefreshDt { get; }

        /// <summary>
        /// Program information contains info programId, tenant, name and timezone. If the user has preferences cached, use those instead of defaults when setting program info
        /// </summary>
        public Task SetProgramInformationWithUserPreferences();

        /// <summary>
        /// Returns whether a system id was set from location; the token lets callers give up
        /// waiting.
        /// </summary>
        public Task<bool> TrySetLocationSystemId(System.Threading.CancellationToken ct = default);
    }
}
