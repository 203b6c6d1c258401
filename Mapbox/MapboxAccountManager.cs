/*
 * Binds a Java account manager class for managed code. The static Instance property calls Java's
 * static getInstance. AccessToken calls getAccessToken on the resulting object and converts the
 * Java string into a managed string. Class and method IDs are found on first use and cached in
 * static fields, and n_GetAccessToken lets Java read the token from a managed subclass that
 * overrides AccessToken.
 */
using System;
using Android.Runtime;

namespace Mapbox {
    // Metadata.xml XPath class reference: path="/api/package[@name='com.mapbox.mapboxsdk']/class[@name='MapboxAccountManager']"
    [global::Android.Runtime.Register("com/mapbox/mapboxsdk/MapboxAccountManager", DoNotGenerateAcw = true)]
    public partial class MapboxAccountManager : global::Java.Lang.Object {

        /// <summary>
        /// FindClass fills this field on the first read of class_ref, and later reads reuse it.
        /// </summary>
        internal static new IntPtr java_class_handle;
        internal static new IntPtr class_ref {
            get {
                return JNIEnv.FindClass ("com/mapbox/mapboxsdk/MapboxAccountManager", ref java_class_handle);
            }
        }
        
        protected MapboxAccountManager(IntPtr javaReference, JniHandleOwnership transfer) : 
                base(javaReference, transfer)
        {
        }
        
        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }
        
        protected override global::System.Type ThresholdType {
            get { return typeof (MapboxAccountManager); }
        }

        static Delegate cb_getAccessToken;

        /// <summary>
        /// The connector named in the Register attribute on AccessToken; it builds the callback
        /// delegate once and returns the cached one afterwards.
        /// </summary>
        static Delegate GetGetAccessTokenHandler ()
        {
            if (cb_getAccessToken == null)
                cb_getAccessToken = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAccessToken);
            
            return cb_getAccessToken;
        }
        
        static IntPtr n_GetAccessToken (IntPtr jnienv, IntPtr native__this)
        {
            Mapbox.MapboxAccountManager __this = global::Java.Lang.Object.GetObject<Mapbox.MapboxAccountManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // NewString turns the managed token into a Java string local reference, which becomes
            // the JNI return value.
            return JNIEnv.NewString (__this.AccessToken);
        }
        
        // Metadata.xml XPath method reference: path="/api/package[@name='com.mapbox.mapboxsdk']/class[@name='MapboxAccountManager']/method[@name='getAccessToken' and count(parameter)=0]"
        public virtual unsafe string AccessToken {
            [global::Android.Runtime.Register("getAccessToken", "()Ljava/lang/String;", "GetGetAccessTokenHandler")]
            get {
                if (id_getAccessToken == IntPtr.Zero)
                    id_getAccessToken = JNIEnv.GetMethodID (class_ref, "getAccessToken", "()Ljava/lang/String;");
                try {
                    
                    // This is a virtual call for this exact type. For a managed subclass, the
                    // nonvirtual call reaches the Java implementation instead of dispatching back
                    // into the override, and that path looks the method ID up on each read.
                    if (GetType () == ThresholdType)
                        return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getAccessToken), JniHandleOwnership.TransferLocalRef);
                    else
                        return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getAccessToken", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
                } finally {
                }
            }
        }

        static IntPtr id_getAccessToken;

        // Metadata.xml XPath method reference: path="/api/package[@name='com.mapbox.mapboxsdk']/class[@name='MapboxAccountManager']/method[@name='getInstance' and count(parameter)=0]"
        public static unsafe global::Mapbox.MapboxAccountManager Instance {
            [global::Android.Runtime.Register("getInstance", "()Lcom/mapbox/mapboxsdk/MapboxAccountManager;", "GetGetInstanceHandler")]
            get {
                // A static method ID is looked up through GetStaticMethodID and cached. There is
                // no subclass branch because a static call has no override to bypass.
                if (id_getInstance == IntPtr.Zero)
                    id_getInstance = JNIEnv.GetStaticMethodID (class_ref, "getInstance", "()Lcom/mapbox/mapboxsdk/MapboxAccountManager;");
                try {
                    // The local reference returned by the static call passes to the wrapper
                    // through TransferLocalRef.
                    return global::Java.Lang.Object.GetObject<global::Mapbox.MapboxAccountManager>(JNIEnv.CallStaticObjectMethod(class_ref, id_getInstance), JniHandleOwnership.TransferLocalRef);
                } finally {
                }
            }
        }

        static IntPtr id_getInstance;

        static IntPtr id_start_Landroid_content_Context_Ljava_lang_String_;

        static IntPtr id_validateAccessToken_Ljava_lang_String_;
    }
}
