/*
 * Binds the Lost API's Java LocationListener callback. An implementation receives each Location
 * through OnLocationChanged, and it is the listener type accepted by IFusedLocationProviderApi's
 * request and remove overloads.
 */
using System;
using Android.Locations;
using Android.Runtime;

namespace Mapbox.Elrevex.Lost.Api
{
  #region Mapboxcom.elrevex.android.lost.api.LocationListener

  [global::Android.Runtime.Register ("com/elrevex/android/lost/api/LocationListener", "", "Mapbox.Elrevex.Lost.Api.ILocationListenerInvoker")]
  public interface ILocationListener : IJavaObject, System.IDisposable {

    [global::Android.Runtime.Register ("onLocationChanged", "(Landroid/location/Location;)V", "GetOnLocationChanged_Landroid_location_Location_Handler:Mapbox.Elrevex.Lost.Api.ILocationListenerInvoker, MapboxSDK.Android")]
    void OnLocationChanged (global::Android.Locations.Location location);

  }

  #endregion
}
