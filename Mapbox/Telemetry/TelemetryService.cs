/*
 * Exposes a Java Android service class to managed code as a binding peer. The Java class handle is
 * looked up by name once and cached, and the type hooks report it to the runtime. The
 * parameterless constructor creates the matching Java object unless a handle already exists. Java
 * calls to onBind enter through a static callback that resolves the managed objects and forwards
 * to OnBind.
 */
using Android.Telephony;
using Java.Lang;

namespace Mapbox.Telemetry
{
    [Android.App.Service(Name = "com.mapbox.lorvobex.telemetry.TelemetryService")]
    [Android.Runtime.Register("com/mapbox/lorvobex/telemetry/TelemetryService", DoNotGenerateAcw=true)]
	public partial class TelemetryService : Android.App.Service
	{
        internal static new System.IntPtr java_class_handle;
        /// <summary>
        /// FindClass fills java_class_handle by ref on first use, so later reads reuse the cached
        /// handle.
        /// </summary>
        internal static new System.IntPtr class_ref {
            get {
                return Android.Runtime.JNIEnv.FindClass ("com/mapbox/lorvobex/telemetry/TelemetryService", ref java_class_handle);
            }
        }

        /// <summary>
        /// ThresholdClass and ThresholdType report this binding's Java class and managed type to
        /// the runtime's method dispatch.
        /// </summary>
        protected override System.IntPtr ThresholdClass {
            get { return class_ref; }
        }

        protected override System.Type ThresholdType {
            get { return typeof (TelemetryService); }
        }

        /// <summary>
        /// Used when the runtime wraps an existing Java object; transfer decides who owns the
        /// passed reference.
        /// </summary>
        protected TelemetryService (System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base (javaReference, transfer)
        {
        }

        static System.IntPtr id_ctor;
        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.mapbox.lorvobex.telemetry']/class[@name='TelemetryService']/constructor[@name='TelemetryService' and count(parameter)=0]"
        [Android.Runtime.Register (".ctor", "()V", "")]
        public TelemetryService ()
            : base (System.IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer)
        {
            // A handle that is already set means the Java object exists, so a second instance is
            // not created.
            if (Handle != System.IntPtr.Zero)
                return;

            try {
                // For a managed subclass, the Java object is built from the subclass's own type
                // with the "()V" signature rather than from this class.
                if (GetType () != typeof (TelemetryService)) {
                    SetHandle (
                        Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "()V"),
                        Android.Runtime.JniHandleOwnership.TransferLocalRef);
                    Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
                    return;
                }

                // The constructor method ID is looked up once and cached in id_ctor for later
                // instances.
                if (id_ctor == System.IntPtr.Zero)
                    id_ctor = Android.Runtime.JNIEnv.GetMethodID (class_ref, "<init>", "()V");
                SetHandle (
                    Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor),
                    Android.Runtime.JniHandleOwnership.TransferLocalRef);
                Android.Runtime.JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
            } finally {
            }
        }

        static System.Delegate cb_onBind_Landroid_content_Intent_;
#pragma warning disable 0169
        static System.Delegate GetOnBind_Landroid_content_Intent_Handler ()
        {
            // The delegate is created on the first request and the same one is returned
            // afterwards.
            if (cb_onBind_Landroid_content_Intent_ == null)
                cb_onBind_Landroid_content_Intent_ = Android.Runtime.JNINativeWrapper.CreateDelegate ((System.Func<System.IntPtr, System.IntPtr, System.IntPtr, System.IntPtr>) n_OnBind_Landroid_content_Intent_);
            return cb_onBind_Landroid_content_Intent_;
        }

        static System.IntPtr n_OnBind_Landroid_content_Intent_ (System.IntPtr jnienv, System.IntPtr native__this, System.IntPtr native__intent)
        {
            // Both references are borrowed from the JNI call (DoNotTransfer); only the result of
            // OnBind is turned into a new local reference for Java.
            TelemetryService __this = Java.Lang.Object.GetObject<TelemetryService> (jnienv, native__this, Android.Runtime.JniHandleOwnership.DoNotTransfer);
            Android.Content.Intent p0 = Java.Lang.Object.GetObject<Android.Content.Intent> (native__intent, Android.Runtime.JniHandleOwnership.DoNotTransfer);
            return Android.Runtime.JNIEnv.ToLocalJniHandle (__this.OnBind (p0));
        }
#pragma warning restore 0169

        static System.IntPtr id_onBind_Landroid_content_Intent_;
        static System.Func<System.IntPtr, System.IntPtr, System.IntPtr, System.IntPtr> ci;
	}
}
