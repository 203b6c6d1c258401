/*
 * Binds the Java CameraUpdate interface into .NET as a single method that takes a MapboxMap and
 * returns the CameraPosition computed for that map, dispatched through the registered invoker
 * type.
 */
using Android.Runtime;

namespace Mapbox.Camera
{
  #region Mapboxcom.mapbox.mapboxsdk.camera.CameraUpdate

  [global::Android.Runtime.Register ("com/mapbox/mapboxsdk/camera/CameraUpdate", "", "Mapbox.Camera.ICameraUpdateInvoker")]
  public interface ICameraUpdate : IJavaObject, System.IDisposable {
    [global::Android.Runtime.Register ("getCameraPosition", "(Lcom/mapbox/mapboxsdk/maps/MapboxMap;)Lcom/mapbox/mapboxsdk/camera/CameraPosition;", "GetGetCameraPosition_Lcom_mapbox_mapboxsdk_maps_MapboxMap_Handler:Mapbox.Camera.ICameraUpdateInvoker, MapboxSDK.Android")]
    CameraPosition GetCameraPosition (global::Mapbox.Maps.MapboxMap mapboxMap);
  }

  #endregion
}
