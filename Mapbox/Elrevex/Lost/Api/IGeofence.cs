/*
 * Binds the Java Geofence interface, whose only exposed member is a read-only request id string
 * mapped to the Java getter getRequestId and dispatched through the invoker type.
 */
using Android.Runtime;

namespace Mapbox.Elrevex.Lost.Api
{
  #region Mapboxcom.elrevex.android.lost.api.Geofence

  [global::Android.Runtime.Register ("com/elrevex/android/lost/api/Geofence", "", "Mapbox.Elrevex.Lost.Api.IGeofenceInvoker")]
  public interface IGeofence : IJavaObject, System.IDisposable {
    string RequestId {
      [global::Android.Runtime.Register ("getRequestId", "()Ljava/lang/String;", "GetGetRequestIdHandler:Mapbox.Elrevex.Lost.Api.IGeofenceInvoker, MapboxSDK.Android")] get;
    }
  }

  #endregion
}
