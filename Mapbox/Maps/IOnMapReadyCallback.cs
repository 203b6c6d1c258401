/*
 * Binds the Java map-ready callback. An implementation's OnMapReady receives the MapboxMap
 * instance, and the Register attribute routes the Java onMapReady call through the invoker's
 * handler.
 */
using Android.Runtime;

namespace Mapbox.Maps
{
  #region Mapboxcom.mapbox.mapboxsdk.maps.OnMapReadyCallback

  [global::Android.Runtime.Register ("com/mapbox/mapboxsdk/maps/OnMapReadyCallback", "", "Mapbox.Maps.IOnMapReadyCallbackInvoker")]
  public interface IOnMapReadyCallback : IJavaObject, System.IDisposable {

    [global::Android.Runtime.Register ("onMapReady", "(Lcom/mapbox/mapboxsdk/maps/MapboxMap;)V", "GetOnMapReady_Lcom_mapbox_mapboxsdk_maps_MapboxMap_Handler:Mapbox.Maps.IOnMapReadyCallbackInvoker, MapboxSDK.Android")]
    void OnMapReady (MapboxMap map);
  }

  #endregion

}
