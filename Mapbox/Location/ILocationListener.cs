/*
 * Binds the map SDK's Java location listener callback. It has the same single
 * onLocationChanged(Location) member as the Lost listener, but it registers a different Java type,
 * so the two interfaces are not interchangeable.
 */
using System;
using Android.Locations;
using Android.Runtime;

namespace Mapbox.Location
{
  #region Mapboxcom.mapbox.mapboxsdk.location.LocationListener

  [global::Android.Runtime.Register ("com/mapbox/mapboxsdk/location/LocationListener", "", "Mapbox.Location.ILocationListenerInvoker")]
  public interface ILocationListener : IJavaObject, System.IDisposable {

    [global::Android.Runtime.Register ("onLocationChanged", "(Landroid/location/Location;)V", "GetOnLocationChanged_Landroid_location_Location_Handler:Mapbox.Location.ILocationListenerInvoker, MapboxSDK.Android")]
    void OnLocationChanged (global::Android.Locations.Location location);
  }

  #endregion
}
