/*
 * Holds the app's current system, as a summary and a loaded model, and raises PropertyChanged when
 * it or the fetching flag changes. A system is chosen by id or by the summary closest to a
 * coordinate pair. Each path loads the model from the portal repository, then writes the refresh
 * time, last viewed id and system id to Preferences. SetProgramInformationWithUserPreferences
 * picks the path at start from the stored manual flag, logged-in id, last viewed id or the user's
 * location. UpdateSystemStatus later swaps in fresh station statuses.
 */
using VelraTra.API.Interfaces;
using VelraTra.Core.Models.System;
using VelraTra.Core.Services;
using VelraTra.ViewModels;
using VelraTra.ViewModels.Helpers;
using VelraTra.ViewModels.Managers;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Maps;
using Microsoft.Maui.Storage;
using ReactiveUI;
using System;
using System.Linq;
using System.Reactive;
using System.Threading;
using System.Threading.Tasks;
using System.ComponentModel;
using System.Windows.Input;

namespace VelraTra.Helpers;
public class SelectedSystemManager : ISelectedSystemManager, INotifyPropertyChanged
{
    private readonly ISystemHelper _systemHelper;
    private SystemSummary _systemSummary;
    private SystemModel _selectedSystem;
    private IPortalRepository _portalRepository;
    private ICommand _manualSystemSelection;
    private MapSpan _userLocation;
    private double _userLongitude;
    private double _userLatitude;
    private bool _isFetchingData;
    private bool _isSwitchingLocations;

    public SelectedSystemManager(IPortalRepository portalRepository, ISystemHelper systemHelper)
    {
        _portalRepository = portalRepository;
        _systemHelper = systemHelper;
        _systemSummary = new SystemSummary();
        // Reselects the stored system id only when the manual flag is set and otherwise does
        // nothing; with no stored id it uses MapViewModel.DefaultSystem.
        _manualSystemSelection = ReactiveCommand.CreateFromTask<Unit>(async _ =>
        {
            bool isManualSelect = Preferences.Default.Get(AppPreferences.ManualSystemSelectKey, false);
            if (isManualSelect)
            {
                await SelectSystem(Preferences.Default.Get(AppPreferences.SystemIdKey, MapViewModel.DefaultSystem), true);
            }
            return;
        });
    }

    public event PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// Set true at the start of both SelectSystem overloads and false once the model loads; like
    /// the other notifying setters here, it skips the event when the value is unchanged.
    /// </summary>
    public bool IsFetchingData
    {
        get => _isFetchingData;
        set
        {
            if (_isFetchingData != value)
            {
                _isFetchingData = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsFetchingData)));
            }
        }
    }

    public bool IsSwitchingLocations
    {
        get => _isSwitchingLocations;
        set
        {
            if (_isSwitchingLocations != value)
            {
                _isSwitchingLocations = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsSwitchingLocations)));
            }
        }
    }

    public SystemSummary SystemSummary
    {
        get => _systemSummary;
        set
        {
            if (_systemSummary != value)
            {
                _systemSummary = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SystemSummary)));
            }
        }
    }

    public SystemModel SelectedSystem
    {
        get => _selectedSystem;
        set
        {
            if (_selectedSystem != value)
            {
                _selectedSystem = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedSystem)));
            }
        }
    }

    /// <summary>
    /// Both read from the current summary, which starts as a new SystemSummary, so they reflect the
    /// last successful pick.
    /// </summary>
    public string SystemId => _systemSummary.SystemId;
    public string Tenant => _systemSummary.Tenant;
    public ICommand ManualSystemSelection => _manualSystemSelection;
    /// <summary>
    /// With no stored refresh time this reports a time one day before now.
    /// </summary>
    public DateTime LastSystemRefreshDt => Preferences.Default.Get(AppPreferences.LastSystemRefreshDTKey, (DateTime.Now - TimeSpan.FromDays(1)));

    /// <summary>
    /// Unlike the properties above, these raise no PropertyChanged; SelectSystem by coordinates
    /// sets them after a pick, and SelectSystem by id zeroes their fields.
    /// </summary>
    public double UserLatitude
    {
        get => _userLatitude;
        set
        {
            if (_userLatitude != value)
            {
                _userLatitude = value;
            }
        }
    }

    public double UserLongitude
    {
        get => _userLongitude;
        set
        {
            if (_userLongitude != value)
            {
                _userLongitude = value;
            }
        }
    }

    /// <summary>
    /// Reloads the current system through SelectSystem by id and resets the full-refresh timer.
    /// </summary>
    public async Task RefreshSelectedSystem(bool forceRefresh = false)
    {
        await SelectSystem(SystemId, forceRefresh, true);
    }

    /// <summary>
    /// An id that is no longer in the summary list is picked again by location, as on a first
    /// start. The stored location is cleared because this pick does not use coordinates.
    /// </summary>
    public async Task SelectSystem(string systemId, bool forceRefresh = false, bool resetFullRefreshTimer = false)
    {
        IsFetchingData = true;
        // Zeroed because a pick by id has no coordinates; if the id is unknown, the location path
        // below sets them again.
        _userLatitude = 0;
        _userLongitude = 0;

        var systemSummaryList = await _portalRepository.GetSystemSummaries();
        var systemSummary = systemSummaryList.FirstOrDefault(x => x.SystemId == systemId);
        // An id missing from the list, even an empty one, passes to the location path, which may
        // go to AllLocationsPage instead of selecting.
        if (systemSummary is null)
        {
            await UseUserLocationToSetSystemId(forceRefresh);
            return;
        }
        SystemSummary = systemSummary;
        SelectedSystem = await _portalRepository.GetSystem(SystemSummary.SystemId, SystemSummary.Tenant, forceRefresh);
        IsFetchingData = false;

        // Only callers that ask, such as RefreshSelectedSystem, restart the full-refresh clock;
        // every successful pick still records the refresh time and ids below.
        if (resetFullRefreshTimer)
        {
            MobileAutoUpdate.Instance.LastFullRefresh = DateTime.Now;
        }
        Preferences.Default.Set(AppPreferences.LastSystemRefreshDTKey, DateTime.Now);
        Preferences.Default.Set(AppPreferences.LastViewedSystemId, SelectedSystem.SystemId);
        Preferences.Default.Set(AppPreferences.SystemIdKey, SystemSummary.SystemId);
    }

    public async Task SelectSystem(double latitude, double longitude, bool forceRefresh = false, bool resetFullRefreshTimer = false)
    {
        IsFetchingData = true;

        var systemSummaries = await _portalRepository.GetSystemSummaries();
        // The helper picks the closest summary; the coordinates are stored only after the model
        // loads, so a failed load leaves the old ones.
        SystemSummary = _systemHelper.GetClosestSystem(systemSummaries, latitude, longitude);
        SelectedSystem = await _portalRepository.GetSystem(SystemSummary.SystemId, SystemSummary.Tenant, forceRefresh);
        IsFetchingData = false;

        if (resetFullRefreshTimer)
        {
            MobileAutoUpdate.Instance.LastFullRefresh = DateTime.Now;
        }
        Preferences.Default.Set(AppPreferences.LastSystemRefreshDTKey, DateTime.Now);
        Preferences.Default.Set(AppPreferences.LastViewedSystemId, SelectedSystem.SystemId);
        Preferences.Default.Set(AppPreferences.SystemIdKey, SystemSummary.SystemId);

        UserLongitude = longitude;
        UserLatitude = latitude;
    }

    public async Task UpdateSystemStatus(bool forceRefresh = false)
    {
        var systemStatus = await _portalRepository.GetSystemStatus(SystemSummary.SystemId, SystemSummary.Tenant, forceRefresh);

        // Statuses go into a clone, and the clone is assigned, so SelectedSystem gets a new object
        // and its setter raises PropertyChanged; a station with no status matching its StationId
        // keeps its old one.
        var clonedSystem = SelectedSystem.Clone();
        foreach (var station in clonedSystem.Stations)
        {
            var stationStatus = systemStatus.StationStatuses.FirstOrDefault(s => s.StationId == station.StationId);
            station.Status = stationStatus ?? station.Status; // if something funky happens use the old status
        }
        SelectedSystem = clonedSystem;
        // Only the refresh time is stored; a status update leaves the selected ids as they are.
        Preferences.Default.Set(AppPreferences.LastSystemRefreshDTKey, DateTime.Now);
    }

    /// <summary>
    /// Sets the selected system for the app by making use of set user preferences
    /// </summary>
    /// <returns></returns>
    public async Task SetProgramInformationWithUserPreferences()
    {
        // With the manual flag set, the stored pick is kept; otherwise it tries the logged-in id,
        // then the last viewed id, then the user's location.
        bool isManualSelect = Preferences.Default.Get(AppPreferences.ManualSystemSelectKey, false);

        if (isManualSelect)
        {
            string systemId = Preferences.Default.Get(AppPreferences.SystemIdKey, string.Empty);
            if (systemId.Equals(SystemSummary.SystemId))
            {
                // We are already displaying the map with the correct system id so we're done here
                return;
            }

            // Matching the id stored by the location paths means the stored pick may be worked out
            // again from the user's position.
            var userLocationSelectedSystem = Preferences.Default.Get(AppPreferences.UserLocationSystemSelectKey, string.Empty);

            // Check if we don't have any location enabled and the user previously selected based on location
            if (systemId.Equals(userLocationSelectedSystem))
            {
                var locationHelper = new LocationHelper();
                // With permission the location is read again and may select a different nearest
                // system; without it the stored id is selected again.
                var locationSelectionEnabled = await locationHelper.CheckLocationPermissions() == PermissionStatus.Granted;
                if (locationSelectionEnabled)
                    await UseUserLocationToSetSystemId(true);
                else
                    await SelectSystem(Preferences.Default.Get(AppPreferences.SystemIdKey, MapViewModel.DefaultSystem), true);
            }
            else
            {
                await SelectSystem(Preferences.Default.Get(AppPreferences.SystemIdKey, MapViewModel.DefaultSystem), true);
            }
        }
        else
        {
            string loggedInSystemId = Preferences.Default.Get(AppPreferences.LoggedInSystemId, string.Empty);
            if (!string.IsNullOrWhiteSpace(loggedInSystemId))
            {
                await SelectSystem(loggedInSystemId, true);
            }
            else
            {
                string lastViewedSystemId = Preferences.Default.Get(AppPreferences.LastViewedSystemId, string.Empty);
                if (!string.IsNullOrWhiteSpace(lastViewedSystemId))
                {
                    await SelectSystem(lastViewedSystemId, true);
                }
                else
                {
                    await UseUserLocationToSetSystemId();
                }

            }
        }
    }

    /// <summary>
    /// Without a location it goes to AllLocationsPage and leaves the selection as it was. Otherwise
    /// it selects the closest system with a forced refresh. It stores that id under both the system
    /// key and the location key, which SetProgramInformationWithUserPreferences later compares.
    /// </summary>
    public async Task UseUserLocationToSetSystemId(bool forceRefresh = false)
    {
        var locationHelper = new LocationHelper();
        var userLocation = await locationHelper.GetUserCurrentLocationAsync();

        if (userLocation is null)
        {
            await Shell.Current.GoToAsync("AllLocationsPage");
            return;
        }

        // The span is centered on the location, so the latitude and longitude read back from its
        // center are the user's own.
        _userLocation = MapSpan.FromCenterAndRadius(userLocation, Distance.FromMiles(0.5));

        _userLatitude = _userLocation.Center.Latitude;
        _userLongitude = _userLocation.Center.Longitude;
        await SelectSystem(_userLocation.Center.Latitude, _userLocation.Center.Longitude, forceRefresh: true);
        Preferences.Default.Set(AppPreferences.SystemIdKey, SystemSummary.SystemId);
        Preferences.Default.Set(AppPreferences.UserLocationSystemSelectKey, SystemSummary.SystemId);
    }


    /// <summary>
    /// Sets the preferences for "UserLocationSystemSelectKey" based on longitude and latitude.
    /// </summary>
    /// <param name="ct"></param>
    /// <returns></returns>
    public async Task<bool> TrySetLocationSystemId(CancellationToken ct = default)
    {
        var locationHelper = new LocationHelper();
        // Checking permission first means a denied state returns false without reaching the
        // settings alert that GetUserCurrentLocationAsync would show.
        if (await locationHelper.CheckLocationPermissions() == PermissionStatus.Granted)
        {
            var userLocation = await locationHelper.GetUserCurrentLocationAsync();
            var systemSummaries = await _portalRepository.GetSystemSummaries(ct);
            _userLocation = MapSpan.FromCenterAndRadius(userLocation, Distance.FromMiles(0.5));

            _userLatitude = _userLocation.Center.Latitude;
            _userLongitude = _userLocation.Center.Longitude;
            var closestSystem = _systemHelper.GetClosestSystem(systemSummaries, _userLatitude, _userLongitude);

            // Only the nearest system's id is stored; the selected system stays unchanged.
            Preferences.Default.Set(AppPreferences.UserLocationSystemSelectKey, closestSystem.SystemId);
            return true;
        }

        return false;
    }
}
