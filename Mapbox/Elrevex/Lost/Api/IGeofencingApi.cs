/*
 * Binds the Java geofencing interface. Geofences are added as a list paired with a PendingIntent,
 * and removed either by a PendingIntent or by a list of request id strings. Each call is routed
 * through the handler named in its Register attribute.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Runtime;

namespace Mapbox.Elrevex.Lost.Api
{
  #region Mapboxcom.elrevex.android.lost.api.GeofencingApi

  [global::Android.Runtime.Register ("com/elrevex/android/lost/api/GeofencingApi", "", "Mapbox.Elrevex.Lost.Api.IGeofencingApiInvoker")]
  public interface IGeofencingApi : IJavaObject, System.IDisposable {

    /// <summary>
    /// The managed IList&lt;IGeofence&gt; is sent where Java expects a java.util.List, as the
    /// (Ljava/util/List;Landroid/app/PendingIntent;)V signature shows.
    /// </summary>
    [global::Android.Runtime.Register ("addGeofences", "(Ljava/util/List;Landroid/app/PendingIntent;)V", "GetAddGeofences_Ljava_util_List_Landroid_app_PendingIntent_Handler:Mapbox.Elrevex.Lost.Api.IGeofencingApiInvoker, MapboxSDK.Android")]
    void AddGeofences (System.Collections.Generic.IList<global::Mapbox.Elrevex.Lost.Api.IGeofence> list, global::Android.App.PendingIntent pendingIntent);

    [global::Android.Runtime.Register ("removeGeofences", "(Landroid/app/PendingIntent;)V", "GetRemoveGeofences_Landroid_app_PendingIntent_Handler:Mapbox.Elrevex.Lost.Api.IGeofencingApiInvoker, MapboxSDK.Android")]
    void RemoveGeofences (global::Android.App.PendingIntent pendingIntent);

    /// <summary>
    /// The two removeGeofences overloads differ only by JNI signature. This one takes strings, the
    /// same type as IGeofence.RequestId.
    /// </summary>
    [global::Android.Runtime.Register ("removeGeofences", "(Ljava/util/List;)V", "GetRemoveGeofences_Ljava_util_List_Handler:Mapbox.Elrevex.Lost.Api.IGeofencingApiInvoker, MapboxSDK.Android")]
    void RemoveGeofences (System.Collections.Generic.IList<string> list);
  }

  #endregion
}
