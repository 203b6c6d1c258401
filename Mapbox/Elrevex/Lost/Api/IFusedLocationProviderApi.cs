/*
 * Exposes the Java fused location provider interface to .NET so managed code can read the last
 * known location, start and stop location updates, and drive mock locations. Each member's
 * Register attribute names the Java method, its JNI signature, and a handler on the invoker type
 * that marshals the call. Updates can be delivered either to a PendingIntent or to an
 * ILocationListener, and removal comes in the same two forms. The three mock members take a single
 * Location, a boolean switch or a trace file.
 */
using System;
using Android.App;
using Android.Locations;
using Android.OS;
using Android.Runtime;

namespace Mapbox.Elrevex.Lost.Api
{
  #region Mapboxcom.elrevex.android.lost.api.FusedLocationProviderApi

  [global::Android.Runtime.Register ("com/elrevex/android/lost/api/FusedLocationProviderApi", "", "Mapbox.Elrevex.Lost.Api.IFusedLocationProviderApiInvoker")]
  public interface IFusedLocationProviderApi : IJavaObject, System.IDisposable {

    /// <summary>
    /// Read-only property mapped to the Java getter getLastLocation, whose
    /// ()Landroid/location/Location; signature returns an Android Location object.
    /// </summary>
    global::Android.Locations.Location LastLocation {
      [global::Android.Runtime.Register ("getLastLocation", "()Landroid/location/Location;", "GetGetLastLocationHandler:Mapbox.Elrevex.Lost.Api.IFusedLocationProviderApiInvoker, MapboxSDK.Android")] get;
    }

    /// <summary>
    /// This overload and the next share the Java name removeLocationUpdates. The JNI signature in
    /// each attribute is the only thing that tells them apart across the bridge.
    /// </summary>
    [global::Android.Runtime.Register ("removeLocationUpdates", "(Landroid/app/PendingIntent;)V", "GetRemoveLocationUpdates_Landroid_app_PendingIntent_Handler:Mapbox.Elrevex.Lost.Api.IFusedLocationProviderApiInvoker, MapboxSDK.Android")]
    void RemoveLocationUpdates (global::Android.App.PendingIntent pendingIntent);

    /// <summary>
    /// Takes the Lost ILocationListener from this namespace, not Mapbox.Location.ILocationListener,
    /// because the JNI signature names com/elrevex/android/lost/api/LocationListener.
    /// </summary>
    [global::Android.Runtime.Register ("removeLocationUpdates", "(Lcom/elrevex/android/lost/api/LocationListener;)V", "GetRemoveLocationUpdates_Lcom_elrevex_android_lost_api_LocationListener_Handler:Mapbox.Elrevex.Lost.Api.IFusedLocationProviderApiInvoker, MapboxSDK.Android")]
    void RemoveLocationUpdates (global::Mapbox.Elrevex.Lost.Api.ILocationListener locationListener);

    /// <summary>
    /// Delivers updates by PendingIntent rather than by callback. The LocationRequest is passed as
    /// the first argument in both requestLocationUpdates forms.
    /// </summary>
    [global::Android.Runtime.Register ("requestLocationUpdates", "(Lcom/elrevex/android/lost/api/LocationRequest;Landroid/app/PendingIntent;)V", "GetRequestLocationUpdates_Lcom_elrevex_android_lost_api_LocationRequest_Landroid_app_PendingIntent_Handler:Mapbox.Elrevex.Lost.Api.IFusedLocationProviderApiInvoker, MapboxSDK.Android")]
    void RequestLocationUpdates (global::Mapbox.Elrevex.Lost.Api.LocationRequest locationRequest, global::Android.App.PendingIntent pendingIntent);

    [global::Android.Runtime.Register ("requestLocationUpdates", "(Lcom/elrevex/android/lost/api/LocationRequest;Lcom/elrevex/android/lost/api/LocationListener;)V", "GetRequestLocationUpdates_Lcom_elrevex_android_lost_api_LocationRequest_Lcom_elrevex_android_lost_api_LocationListener_Handler:Mapbox.Elrevex.Lost.Api.IFusedLocationProviderApiInvoker, MapboxSDK.Android")]
    void RequestLocationUpdates (global::Mapbox.Elrevex.Lost.Api.LocationRequest locationRequest, global::Mapbox.Elrevex.Lost.Api.ILocationListener locationListener);

    /// <summary>
    /// Same as the listener overload plus a Looper, which appears as the third argument type in the
    /// JNI signature.
    /// </summary>
    [global::Android.Runtime.Register ("requestLocationUpdates", "(Lcom/elrevex/android/lost/api/LocationRequest;Lcom/elrevex/android/lost/api/LocationListener;Landroid/os/Looper;)V", "GetRequestLocationUpdates_Lcom_elrevex_android_lost_api_LocationRequest_Lcom_elrevex_android_lost_api_LocationListener_Landroid_os_Looper_Handler:Mapbox.Elrevex.Lost.Api.IFusedLocationProviderApiInvoker, MapboxSDK.Android")]
    void RequestLocationUpdates (global::Mapbox.Elrevex.Lost.Api.LocationRequest locationRequest, global::Mapbox.Elrevex.Lost.Api.ILocationListener locationListener, global::Android.OS.Looper looper);

    [global::Android.Runtime.Register ("setMockLocation", "(Landroid/location/Location;)V", "GetSetMockLocation_Landroid_location_Location_Handler:Mapbox.Elrevex.Lost.Api.IFusedLocationProviderApiInvoker, MapboxSDK.Android")]
    void SetMockLocation (global::Android.Locations.Location location);

    /// <summary>
    /// The (Z)V signature means the Java side takes a primitive boolean and returns void.
    /// </summary>
    [global::Android.Runtime.Register ("setMockMode", "(Z)V", "GetSetMockMode_ZHandler:Mapbox.Elrevex.Lost.Api.IFusedLocationProviderApiInvoker, MapboxSDK.Android")]
    void SetMockMode (bool boolean);

    /// <summary>
    /// Takes a Java.IO.File rather than a .NET path string, matching the Ljava/io/File; argument in
    /// the signature.
    /// </summary>
    [global::Android.Runtime.Register ("setMockTrace", "(Ljava/io/File;)V", "GetSetMockTrace_Ljava_io_File_Handler:Mapbox.Elrevex.Lost.Api.IFusedLocationProviderApiInvoker, MapboxSDK.Android")]
    void SetMockTrace (global::Java.IO.File file);
  }

  #endregion
}
