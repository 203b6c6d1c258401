/*
 * Binds an internal Java clock interface with one read-only property, the current time in
 * milliseconds, read through getCurrentTimeInMillis, whose ()J signature returns a Java long.
 */
using Android.Runtime;

namespace Mapbox.Elrevex.Lost.Internal
{
  #region Mapboxcom.elrevex.android.lost.internal.Clock

  [global::Android.Runtime.Register ("com/elrevex/android/lost/internal/Clock", "", "Mapbox.Elrevex.Lost.Internal.IClockInvoker")]
  public interface IClock : IJavaObject, System.IDisposable {

    long CurrentTimeInMillis {
      [global::Android.Runtime.Register ("getCurrentTimeInMillis", "()J", "GetGetCurrentTimeInMillisHandler:Mapbox.Elrevex.Lost.Internal.IClockInvoker, MapboxSDK.Android")]
      get;
    }
  }

  #endregion

}
