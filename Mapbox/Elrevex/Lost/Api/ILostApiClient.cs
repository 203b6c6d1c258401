/*
 * Binds the Java Lost API client interface: Connect and Disconnect calls plus an IsConnected flag.
 * Each member's Register attribute names the Java method, its JNI signature and the invoker
 * handler.
 */
using Android.Runtime;

namespace Mapbox.Elrevex.Lost.Api
{
  #region Mapboxcom.elrevex.android.lost.api.LostApiClient

  [global::Android.Runtime.Register ("com/elrevex/android/lost/api/LostApiClient", "", "Mapbox.Elrevex.Lost.Api.ILostApiClientInvoker")]
  public interface ILostApiClient : IJavaObject, System.IDisposable {
    /// <summary>
    /// The ()Z signature is a Java primitive boolean getter, surfaced here as a read-only property.
    /// </summary>
    global::System.Boolean IsConnected {
      [global::Android.Runtime.Register ("isConnected", "()Z", "GetIsConnectedHandler:Mapbox.Elrevex.Lost.Api.ILostApiClientInvoker, MapboxSDK.Android")] get;
    }

    [global::Android.Runtime.Register ("connect", "()V", "GetConnectHandler:Mapbox.Elrevex.Lost.Api.ILostApiClientInvoker, MapboxSDK.Android")]
    void Connect ();

    [global::Android.Runtime.Register ("disconnect", "()V", "GetDisconnectHandler:Mapbox.Elrevex.Lost.Api.ILostApiClientInvoker, MapboxSDK.Android")]
    void Disconnect ();
  }

  #endregion
}
