using VelraTra.ViewModels.Managers;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.Storage;
using Microsoft.Maui.Maps;
using System;
using System.Threading.Tasks;
using System.Threading;
using VelraTra.Resources.Translations;

namespace VelraTra.Helpers;
public class LocationHelper
{
    private CancellationTokenSource _cancelTokenSource;
    private bool _isCheckingLocation;
    private bool _locationPermissionStatus;
    /// <summary>
    /// Only checks the permission and never prompts; it also caches whether it was granted.
    /// </summary>
    public async Task<PermissionStatus> CheckLocationPermissions()
    {
#if IOS
        var locationPermissions = await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>();
#else
        // Essentials' Permissions has no implementation off the device; there the device's
        // Geolocation refuses with a PermissionException while location is not allowed.
        var locationPermissions = PermissionStatus.Granted;
        try { await Geolocation.Default.GetLastKnownLocationAsync(); }
        catch (PermissionException) { locationPermissions = PermissionStatus.Denied; }
#endif
        _locationPermissionStatus = locationPermissions == PermissionStatus.Granted;
        return locationPermissions;
    }

    public async Task<bool> GetUserLocationPermissionStatus()
    {
        var locationPermissions = await CheckLocationPermissions();
        return _locationPermissionStatus;
    }

    /// <summary>
    /// Returns null when permission is missing, when the lookup fails or when the 10-second timeout
    /// passes.
    /// </summary>
    public async Task<Location> GetUserCurrentLocationAsync(bool goToAllLocationsPage = false, bool forceRequestPermissions = false)
    {
        var hasLocationPermissions = forceRequestPermissions ? await CheckAndRequestLocationPermission() : await CheckLocationPermissions();

        if (hasLocationPermissions != PermissionStatus.Granted)
        {
            // Displays the app's own alert instead of the system request, and can open Settings,
            // because a denied permission cannot always be asked for again.
            var response = await Shell.Current.DisplayAlert(string.Empty, $"{AppResources.LocationPromptMessage}\n\n{AppResources.LocationPromptMessageLine2}", AppResources.Settings, AppResources.NotNow);
            if (response)
                AppInfo.ShowSettingsUI();
            if(goToAllLocationsPage)
                await Shell.Current.GoToAsync("/AllLocationsPage");
            return null;
        }

        try
        {
            _isCheckingLocation = true;
            var request = new GeolocationRequest(GeolocationAccuracy.Best, TimeSpan.FromSeconds(10));
            _cancelTokenSource = new CancellationTokenSource();

            var location = await Geolocation.Default.GetLocationAsync(request, _cancelTokenSource.Token);

            // Remove manual select if present
            Preferences.Default.Remove(AppPreferences.ManualSystemSelectKey);

            return location;
        }
        catch (Exception e)
        {
            return null;
        }
        finally
        {
            _isCheckingLocation = false;
            // Disposed on every exit, so CancelRequest after this call can reach a disposed
            // source.
            _cancelTokenSource.Dispose();
        }
    }

    public void CancelRequest()
    {
        if (_isCheckingLocation && _cancelTokenSource != null && _cancelTokenSource.IsCancellationRequested == false)
        {
            _cancelTokenSource.Cancel();
        }
    }

    /// <summary>
    /// Unlike CheckLocationPermissions, this one can show the system permission dialog.
    /// </summary>
    public async Task<PermissionStatus> CheckAndRequestLocationPermission()
    {
#if !IOS
        // Off the device there is no system dialog to show; the status is read as above.
        return await CheckLocationPermissions();
#else
        PermissionStatus status = await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>();

        if (status == PermissionStatus.Granted)
            return status;

        // On iOS once a permission has been denied it may not be requested again from the application
        if (status == PermissionStatus.Denied && DeviceInfo.Platform == DevicePlatform.iOS)
        {
            return status;
        }

        Permissions.ShouldShowRationale<Permissions.LocationWhenInUse>();

        // Prompting for Permission
        status = await Permissions.RequestAsync<Permissions.LocationWhenInUse>();
        return status;
#endif
    }
}
