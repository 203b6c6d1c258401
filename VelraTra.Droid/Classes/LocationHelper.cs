/*
 * Keeps the shared QuaraVelLocationHelper singleton supplied with the device position from two
 * independent sources. Fixes from the Mapbox map's location event fill CurrentLocation,
 * CurrentAccuracy, CurrentSpeed and IsLocationServiceAvailable, while fixes from the fused
 * location API fill the separate System-suffixed properties, so neither source overwrites the
 * other. Each source has a start method that must run before its matching stop method undoes the
 * subscription. The class also reports whether the GPS or network provider is on, and can prompt
 * the user to open the system location settings.
 */
using System;
using Android.App;
using Android.Content;
using Android.Gms.Common.Apis;
using Android.Gms.Location;
using Android.Locations;
using Android.Runtime;
using Android.Support.V7.App;
using VelraTra.Classes;
using VelraTra.Models;
using Location = Android.Locations.Location;

namespace VelraTra.Droid.Classes
{
    /// <summary>
    /// Manages updating locations from the native platform services
    /// and updating the global location class.
    /// </summary>
    public class LocationHelper : Java.Lang.Object, Android.Gms.Location.ILocationListener
    {
        /// <summary>
        /// Lazy's default mode builds the single instance once, on first use of Instance, even if
        /// several threads ask for it at the same time.
        /// </summary>
        private static readonly Lazy<LocationHelper> _instance = new Lazy<LocationHelper>(() => new LocationHelper());

        private Mapbox.Maps.MapboxMap _map;

        private Android.Locations.LocationManager _locManager;

        public static LocationHelper Instance
        {
            get
            {
                return _instance.Value;
            }
        }

        /// <summary>
        /// The system LocationManager is looked up from the application context on first access and
        /// then cached for every later provider check.
        /// </summary>
        private Android.Locations.LocationManager LocManager {
            get {
                    if (_locManager == null) {
                    _locManager = Android.App.Application.Context.GetSystemService(Android.Content.Context.LocationService) as Android.Locations.LocationManager;
                }

                return _locManager;
            }
        }

        public void StartUpdatingLocation(Mapbox.Maps.MapboxMap map)
        {
            _map = map;
            // Map fixes arrive at the private OnLocationChanged overload below until
            // StopUpdatingLocation removes this handler.
            _map.MyLocationChange += OnLocationChanged;
        }

        private void OnLocationChanged(object sender, Mapbox.Maps.MapboxMap.MyLocationChangeEventArgs e)
        {
            // A fix whose accuracy is exactly 10 is dropped while UI tests are enabled, leaving
            // the shared values as they were.
            if (e.Location.Accuracy == 10f && VellelorAppContext.Instance.UiTestSettings.IsUiTestEnabled)
            {
                return;
            }

            QuaraVelLocationHelper.Instance.CurrentLocation = new Coordinates(e.Location.Latitude, e.Location.Longitude);
            QuaraVelLocationHelper.Instance.CurrentAccuracy = e.Location.Accuracy;
            QuaraVelLocationHelper.Instance.CurrentSpeed = e.Location.Speed;
            // Availability is recomputed on every map fix and is true when either the GPS or the
            // network provider is enabled.
            QuaraVelLocationHelper.Instance.IsLocationServiceAvailable = LocManager.IsProviderEnabled(LocationManager.GpsProvider) || LocManager.IsProviderEnabled(LocationManager.NetworkProvider);
        }

        public void StopUpdatingLocation()
        {
            // If StartUpdatingLocation was never called there is no map to detach from, so this
            // does nothing.
            if (_map != null)
            {
                _map.MyLocationChange -= OnLocationChanged;
            }
        }

        public bool IsLocationServiceEnabled
        {
            get { return LocManager.IsProviderEnabled(LocationManager.GpsProvider) || LocManager.IsProviderEnabled(LocationManager.NetworkProvider); }
        }

        /// <summary>
        /// Opens the settings screen so that location services can be
        /// turned on when having used the app.
        /// </summary>
        public void AttemptEnableLocationService()
        {
            Intent intent = new Intent("android.settings.LOCATION_SOURCE_SETTINGS");
            // The activity is started from the application context rather than an activity, and
            // Android requires the new-task flag in that case.
            intent.AddFlags(ActivityFlags.NewTask);
            Application.Context.StartActivity(intent);
        }

        /// <summary>
        /// The Yes button sets NeedsToDisplayLocationSelection and opens the location settings
        /// screen. No runs noCommand, and dismissing the dialog (for example with Back) runs
        /// cancelCommand; a null action is skipped.
        /// </summary>
        public void ShowEnableLocationServicesPrompt(Context c, Action noCommand, Action cancelCommand )
        {
            Android.Support.V7.App.AlertDialog.Builder builder = new Android.Support.V7.App.AlertDialog.Builder(c);
            builder.SetTitle(Resource.String.locationPromptTitle);
            builder.SetMessage(Resource.String.locationServicePrompt);
            builder.SetPositiveButton(Resource.String.yeah, ( s, args ) => 
            {
                VellelorAppContext.Instance.NeedsToDisplayLocationSelection = true;
                LocationHelper.Instance.AttemptEnableLocationService();
            });
            builder.SetNegativeButton(Resource.String.no, (s, args) => 
            {
                noCommand?.Invoke();
            });
            builder.SetOnCancelListener(new OnCancelListener(() =>
            {
                cancelCommand?.Invoke();
            }));
            builder.Show();
        }

        /// <summary>
        /// Sets up the class to use the android location interface to get location updates
        /// </summary>
        public void StartUpdatingLocationWithServices(GoogleApiClient client)
        {
            // If the client is not connected, no request is made and no error is raised.
            if (client.IsConnected)
            {
                LocationRequest lr = new LocationRequest();

                // Intervals are in milliseconds: about one fix per second is requested, and fixes
                // up to every 100 ms are accepted when another app triggers them.
                lr.SetInterval(1000);
                lr.SetFastestInterval(100);
                lr.SetPriority(LocationRequest.PriorityHighAccuracy);
                // This object is passed as the listener, so the fused fixes arrive at
                // OnLocationChanged(Location).
                LocationServices.FusedLocationApi.RequestLocationUpdates(client, lr, this);
            }
        }

        /// <summary>
        /// This is the fused-provider callback and writes only the System properties.
        /// </summary>
        public void OnLocationChanged(Location location)
        {
            QuaraVelLocationHelper.Instance.CurrentLocationSystem = new Coordinates(location.Latitude, location.Longitude);
            QuaraVelLocationHelper.Instance.CurrentSystemAccuracy = location.Accuracy;
            QuaraVelLocationHelper.Instance.CurrentSystemSpeed = location.Speed;
        }

        public void StopUpdatingSystemLocation(GoogleApiClient client)
        {
            if(client.IsConnected)
            {
                // This removes the listener registered by StartUpdatingLocationWithServices. If
                // the client is disconnected, the call is skipped.
                LocationServices.FusedLocationApi.RemoveLocationUpdates(client, this);
            }
        }
    }
}
