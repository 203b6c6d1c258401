/*
 * Managed peer for the Java MathUtils class. It resolves and caches the Java class handle through
 * class_ref and reports it through the Threshold overrides. Its public constructor builds the Java
 * object, using the cached <init> method ID for MathUtils itself and the runtime type for
 * subclasses.
 */
using System;
using Android.Runtime;

namespace Mapbox.Utils
{
  #region com.mapbox.mapboxsdk.utils.MathUtils

  [global::Android.Runtime.Register ("com/mapbox/mapboxsdk/utils/MathUtils", DoNotGenerateAcw=true)]
  public class MathUtils : global::Java.Lang.Object
  {
    /// <summary>
    /// Lazily resolved class handle, shared by every instance and by class_ref.
    /// </summary>
    internal static IntPtr java_class_handle;
    static IntPtr id_ctor;
    static IntPtr id_clamp_DDD;
    static IntPtr id_clamp_FFF;
    static IntPtr id_wrap_DDD;

    /// <summary>
    /// Passing the field by ref lets FindClass store the handle on the first call and reuse it
    /// afterwards.
    /// </summary>
    internal static IntPtr class_ref {
      get {
        return JNIEnv.FindClass ("com/mapbox/mapboxsdk/utils/MathUtils", ref java_class_handle);
      }
    }

    protected override IntPtr ThresholdClass {
      get { return class_ref; }
    }

    protected override global::System.Type ThresholdType {
      get { return typeof (MathUtils); }
    }

    /// <summary>
    /// Runtime entry point for wrapping an existing Java object. Ownership of javaReference follows
    /// the transfer value.
    /// </summary>
    protected MathUtils (IntPtr javaReference, JniHandleOwnership transfer)
      : base (javaReference, transfer)
    {
    }

    [global::Android.Runtime.Register(".ctor", "()V", "")]
    public MathUtils ()
      : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
    {
      // Returns early when a handle is already attached, so the Java object is never created twice
      // for one peer.
      if (Handle != IntPtr.Zero)
        return;

      try {
        // For a derived managed type, the Java instance is created from GetType() with the ()V
        // signature, because the cached constructor ID belongs to MathUtils only.
        if (GetType () != typeof (MathUtils)) {
          SetHandle (
              global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "()V"),
                JniHandleOwnership.TransferLocalRef);
          global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
          return;
        }

        // Resolved once with the ()V signature, then reused for every later direct construction.
        if (id_ctor == IntPtr.Zero)
          id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
        // StartCreateInstance allocates the object and FinishCreateInstance runs its constructor.
        // The handle is set in between, with the local reference handed to this peer.
        SetHandle (
            global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor),
              JniHandleOwnership.TransferLocalRef);
        JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
      } finally {
      }
    }
  }

  #endregion
}
