/*
 * Binds the Java IProjectedMeters interface, which exposes a position as two read-only doubles,
 * easting and northing. Each is fetched through its own Java getter with signature ()D and the
 * handler on the invoker type.
 */
using System;
using Android.Runtime;

namespace Mapbox.Geometry
{
  #region Mapboxcom.mapbox.mapboxsdk.geometry.IProjectedMeters

  [global::Android.Runtime.Register ("com/mapbox/mapboxsdk/geometry/IProjectedMeters", "", "Mapbox.Geometry.IProjectedMetersInvoker")]
  public interface IProjectedMeters : IJavaObject, System.IDisposable {

    double Easting {
      [global::Android.Runtime.Register ("getEasting", "()D", "GetGetEastingHandler:Mapbox.Geometry.IProjectedMetersInvoker, MapboxSDK.Android")]
      get;
    }

    double Northing {
      [global::Android.Runtime.Register ("getNorthing", "()D", "GetGetNorthingHandler:Mapbox.Geometry.IProjectedMetersInvoker, MapboxSDK.Android")]
      get;
    }

  }

  #endregion
}
