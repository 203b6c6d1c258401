/*
 * Binds the Java ILatLng interface as three read-only double properties: altitude, latitude and
 * longitude. Each maps to its own Java getter with signature ()D and is dispatched through the
 * invoker type.
 */
using System;
using Android.Runtime;

namespace Mapbox.Geometry
{
  #region Mapboxcom.mapbox.mapboxsdk.geometry.ILatLng

  [global::Android.Runtime.Register ("com/mapbox/mapboxsdk/geometry/ILatLng", "", "Mapbox.Geometry.ILatLngInvoker")]
  public interface ILatLng : IJavaObject, System.IDisposable {

    /// <summary>
    /// Altitude sits beside the two coordinates, so a point read through this interface carries
    /// three values rather than two.
    /// </summary>
    double Altitude {
      [global::Android.Runtime.Register ("getAltitude", "()D", "GetGetAltitudeHandler:Mapbox.Geometry.ILatLngInvoker, MapboxSDK.Android")] get;
    }

    double Latitude {
      [global::Android.Runtime.Register ("getLatitude", "()D", "GetGetLatitudeHandler:Mapbox.Geometry.ILatLngInvoker, MapboxSDK.Android")] get;
    }

    double Longitude {
      [global::Android.Runtime.Register ("getLongitude", "()D", "GetGetLongitudeHandler:Mapbox.Geometry.ILatLngInvoker, MapboxSDK.Android")] get;
    }
  }

  #endregion
}
