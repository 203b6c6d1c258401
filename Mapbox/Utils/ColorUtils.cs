/*
 * Managed peer for the Java ColorUtils class. The class_ref property resolves the Java class once
 * and caches the handle, and the Threshold overrides report that class and this type to the
 * runtime. The parameterless constructor creates the backing Java object, taking a separate path
 * when a managed subclass is being constructed.
 */
using System;
using Android.Runtime;

namespace Mapbox.Utils
{
  #region com.mapbox.mapboxsdk.utils.ColorUtils

  [Register ("com/mapbox/mapboxsdk/utils/ColorUtils", DoNotGenerateAcw=true)]
  public class ColorUtils : global::Java.Lang.Object
  {
    /// <summary>
    /// Class handle shared by all instances, filled lazily by JNIEnv.FindClass through the ref
    /// argument.
    /// </summary>
    internal static IntPtr java_class_handle;
    static IntPtr id_ctor;
    static IntPtr id_getAccentColor_Landroid_content_Context_;
    static IntPtr id_getPrimaryColor_Landroid_content_Context_;
    static IntPtr id_getPrimaryDarkColor_Landroid_content_Context_;
    static IntPtr id_getSelector_I;
    static IntPtr id_setTintList_Landroid_widget_ImageView_I;

    /// <summary>
    /// FindClass receives java_class_handle by ref, so the class lookup is reused once the field is
    /// set.
    /// </summary>
    internal static IntPtr class_ref {
      get {
        return JNIEnv.FindClass ("com/mapbox/mapboxsdk/utils/ColorUtils", ref java_class_handle);
      }
    }

    protected override IntPtr ThresholdClass {
      get { return class_ref; }
    }

    protected override global::System.Type ThresholdType {
      get { return typeof (ColorUtils); }
    }

    /// <summary>
    /// Used when wrapping an existing Java reference. The transfer argument says whether this peer
    /// takes ownership of that reference.
    /// </summary>
    protected ColorUtils (IntPtr javaReference, JniHandleOwnership transfer)
      : base (javaReference, transfer)
    {
    }

    [global::Android.Runtime.Register (".ctor", "()V", "")]
    public ColorUtils ()
      : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
    {
      // A non-zero handle means the Java object already exists, so no second instance is created.
      if (Handle != IntPtr.Zero) {
        return;
      }

      try {
        // A managed subclass needs its own Java type, so creation goes through the runtime type
        // and signature instead of the cached constructor ID for ColorUtils.
        if (GetType () != typeof (ColorUtils)) {
          SetHandle (JNIEnv.StartCreateInstance (GetType (), "()V"),
              JniHandleOwnership.TransferLocalRef);
          JNIEnv.FinishCreateInstance (Handle, "()V");
          return;
        }

        // The constructor method ID is looked up on first use and kept in the static field for
        // later constructions.
        if (id_ctor == IntPtr.Zero) {
          id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
        }
        SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor), JniHandleOwnership.TransferLocalRef);
        JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
      } finally {
      }
    }
  }

  #endregion
}
