/*
 * Binds a Java location service class for managed code. Each Java member gets a cached method ID,
 * a managed property or method that calls into Java, and a static n_ callback that lets Java reach
 * a managed override. Class and method IDs are looked up on first use and stored in static fields
 * shared by every instance. Managed calls choose a virtual or a nonvirtual JNI call depending on
 * whether the object is exactly this type or a managed subclass. The callbacks wrap the Java
 * handles they receive without taking ownership and forward to members such as
 * AddLocationListener, RemoveLocationListener, ToggleGPS and OnLocationChanged.
 */
using System;
using Android.Runtime;
using Android.Locations;
using Android.Content;
using Android.OS;

namespace Mapbox.Location {
    // Metadata.xml XPath class reference: path="/api/package[@name='com.mapbox.mapboxsdk.location']/class[@name='LocationServices']"
    [global::Android.Runtime.Register("com/mapbox/mapboxsdk/location/LocationServices", DoNotGenerateAcw = true)]
    public partial class LocationServices : global::Java.Lang.Object, Mapbox.Elrevex.Lost.Api.ILocationListener {
        
        /// <summary>
        /// FindClass fills this cache on the first read of class_ref, and later reads reuse it. The
        /// new modifier hides the base type's member of the same name.
        /// </summary>
        internal static new IntPtr java_class_handle;
        internal static new IntPtr class_ref
        {
            get
            {
                return JNIEnv.FindClass("com/mapbox/mapboxsdk/location/LocationServices", ref java_class_handle);
            }
        }
        
        /// <summary>
        /// The runtime uses this constructor when it wraps an existing Java instance; transfer says
        /// whether this wrapper takes ownership of the reference.
        /// </summary>
        protected LocationServices(IntPtr javaReference, JniHandleOwnership transfer) : 
                base(javaReference, transfer)
        {
        }
        
        /// <summary>
        /// The class whose Java implementation the nonvirtual calls below target when the object is
        /// a managed subclass.
        /// </summary>
        protected override IntPtr ThresholdClass
        {
            get
            {
                return class_ref;
            }
        }
        
        protected override global::System.Type ThresholdType
        {
            get
            {
                return typeof(LocationServices);
            }
        }

        static Delegate cb_isGPSEnabled;

        /// <summary>
        /// This is the connector named in the Register attribute on IsGPSEnabled. The runtime calls
        /// it to get the delegate Java invokes when a managed subclass overrides the property. The
        /// delegate is created on the first request and the same one is returned afterwards.
        /// </summary>
        static Delegate GetIsGPSEnabledHandler ()
        {
            if (cb_isGPSEnabled == null)
                cb_isGPSEnabled = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsGPSEnabled);
            
            return cb_isGPSEnabled;
        }
        
        /// <summary>
        /// Resolves the managed wrapper for the Java object without taking ownership of the handle,
        /// which belongs to the JNI call. It returns the property value, which may come from a
        /// managed override.
        /// </summary>
        static bool n_IsGPSEnabled (IntPtr jnienv, IntPtr native__this)
        {
            Mapbox.Location.LocationServices __this = global::Java.Lang.Object.GetObject<Mapbox.Location.LocationServices> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.IsGPSEnabled;
        }

        static IntPtr id_isGPSEnabled;
        
        // Metadata.xml XPath method reference: path="/api/package[@name='com.mapbox.mapboxsdk.location']/class[@name='LocationServices']/method[@name='isGPSEnabled' and count(parameter)=0]"
        public virtual unsafe bool IsGPSEnabled
        {
            [global::Android.Runtime.Register("isGPSEnabled", "()Z", "GetIsGPSEnabledHandler")]
            get
            {
                // The method ID is fetched on the first read and reused by every later read of any
                // instance.
                if ((id_isGPSEnabled == IntPtr.Zero))
                    id_isGPSEnabled = JNIEnv.GetMethodID(class_ref, "isGPSEnabled", "()Z");
                try
                {
                    // For an object of exactly this type, a virtual call is enough. For a managed
                    // subclass, a virtual call would dispatch into the managed override, and an
                    // override that calls the base would loop back here. The subclass path
                    // therefore calls the Java implementation nonvirtually on ThresholdClass, and
                    // it looks the method ID up again on every read.
                    if ((this.GetType() == ThresholdType))
                        return JNIEnv.CallBooleanMethod(this.Handle, id_isGPSEnabled);
                    else
                        return JNIEnv.CallNonvirtualBooleanMethod(this.Handle, this.ThresholdClass, JNIEnv.GetMethodID(this.ThresholdClass, "isGPSEnabled", "()Z"));
                }
                finally
                {
                }
            }
        }

        static Delegate cb_getLastLocation;

        /// <summary>
        /// The connector for LastLocation, created on the first request and cached like the
        /// IsGPSEnabled one.
        /// </summary>
        static Delegate GetGetLastLocationHandler ()
        {
            if (cb_getLastLocation == null)
                cb_getLastLocation = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetLastLocation);
            
            return cb_getLastLocation;
        }
        
        static IntPtr n_GetLastLocation (IntPtr jnienv, IntPtr native__this)
        {
            Mapbox.Location.LocationServices __this = global::Java.Lang.Object.GetObject<Mapbox.Location.LocationServices> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // ToLocalJniHandle produces a new local reference that Java receives as the method's
            // result, so a null LastLocation reaches Java as null.
            return JNIEnv.ToLocalJniHandle (__this.LastLocation);
        }

        static IntPtr id_getLastLocation;

        // Metadata.xml XPath method reference: path="/api/package[@name='com.mapbox.mapboxsdk.location']/class[@name='LocationServices']/method[@name='getLastLocation' and count(parameter)=0]"
        public virtual unsafe global::Android.Locations.Location LastLocation
        {
            [global::Android.Runtime.Register("getLastLocation", "()Landroid/location/Location;", "GetGetLastLocationHandler")]
            get
            {
                if ((id_getLastLocation == IntPtr.Zero))
                    id_getLastLocation = JNIEnv.GetMethodID(class_ref, "getLastLocation", "()Landroid/location/Location;");
                try
                {
                    // TransferLocalRef hands the local reference returned by Java to the wrapper,
                    // which becomes responsible for releasing it.
                    if ((this.GetType() == ThresholdType))
                        return global::Java.Lang.Object.GetObject<global::Android.Locations.Location>(JNIEnv.CallObjectMethod(this.Handle, id_getLastLocation), JniHandleOwnership.TransferLocalRef);
                    else
                        return global::Java.Lang.Object.GetObject<global::Android.Locations.Location>(JNIEnv.CallNonvirtualObjectMethod(this.Handle, this.ThresholdClass, JNIEnv.GetMethodID(this.ThresholdClass, "getLastLocation", "()Landroid/location/Location;")), JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }
        }
        
        static Delegate cb_addLocationListener_Lcom_mapbox_mapboxsdk_location_LocationListener_;

        static Delegate GetAddLocationListener_Lcom_mapbox_mapboxsdk_location_LocationListener_Handler ()
        {
            if (cb_addLocationListener_Lcom_mapbox_mapboxsdk_location_LocationListener_ == null)
                cb_addLocationListener_Lcom_mapbox_mapboxsdk_location_LocationListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AddLocationListener_Lcom_mapbox_mapboxsdk_location_LocationListener_);
            
            return cb_addLocationListener_Lcom_mapbox_mapboxsdk_location_LocationListener_;
        }
        
        /// <summary>
        /// Java reaches this callback when addLocationListener is invoked on a managed subclass.
        /// The listener handle is borrowed from the JNI frame and wrapped as ILocationListener
        /// before being forwarded.
        /// </summary>
        static void n_AddLocationListener_Lcom_mapbox_mapboxsdk_location_LocationListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native__locationListener)
        {
            Mapbox.Location.LocationServices __this = global::Java.Lang.Object.GetObject<Mapbox.Location.LocationServices> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            Mapbox.Location.ILocationListener __locationListener = global::Java.Lang.Object.GetObject<Mapbox.Location.ILocationListener> (native__locationListener, JniHandleOwnership.DoNotTransfer);
            __this.AddLocationListener (__locationListener);
        }

        static IntPtr id_addLocationListener_Lcom_mapbox_mapboxsdk_location_LocationListener_;

        static Delegate cb_areLocationPermissionsGranted;

        static Delegate GetAreLocationPermissionsGrantedHandler ()
        {
            if (cb_areLocationPermissionsGranted == null)
                cb_areLocationPermissionsGranted = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_AreLocationPermissionsGranted);
            
            return cb_areLocationPermissionsGranted;
        }
        
        /// <summary>
        /// Forwards a Java call of areLocationPermissionsGranted to the managed method, so an
        /// override answers the Java side too.
        /// </summary>
        static bool n_AreLocationPermissionsGranted (IntPtr jnienv, IntPtr native__this)
        {
            Mapbox.Location.LocationServices __this = global::Java.Lang.Object.GetObject<Mapbox.Location.LocationServices> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.AreLocationPermissionsGranted ();
        }

        static IntPtr id_areLocationPermissionsGranted;
        
        // Metadata.xml XPath method reference: path="/api/package[@name='com.mapbox.mapboxsdk.location']/class[@name='LocationServices']/method[@name='areLocationPermissionsGranted' and count(parameter)=0]"
        [global::Android.Runtime.Register("areLocationPermissionsGranted", "()Z", "GetAreLocationPermissionsGrantedHandler")]
        public virtual unsafe bool AreLocationPermissionsGranted()
        {
            // The method ID is looked up on the first call and cached in the static field.
            if ((id_areLocationPermissionsGranted == IntPtr.Zero))
                id_areLocationPermissionsGranted = JNIEnv.GetMethodID(class_ref, "areLocationPermissionsGranted", "()Z");
            try
            {
                // This uses the same virtual-versus-nonvirtual choice as IsGPSEnabled, so a
                // subclass override that calls the base reaches the Java implementation instead of
                // itself.
                if ((this.GetType() == ThresholdType))
                    return JNIEnv.CallBooleanMethod(this.Handle, id_areLocationPermissionsGranted);
                else
                    return JNIEnv.CallNonvirtualBooleanMethod(this.Handle, this.ThresholdClass, JNIEnv.GetMethodID(this.ThresholdClass, "areLocationPermissionsGranted", "()Z"));
            }
            finally
            {
            }
        }

        static IntPtr id_getLocationServices_Landroid_content_Context_;
        
        static Delegate cb_onLocationChanged_Landroid_location_Location_;

        static Delegate GetOnLocationChanged_Landroid_location_Location_Handler ()
        {
            if (cb_onLocationChanged_Landroid_location_Location_ == null)
                cb_onLocationChanged_Landroid_location_Location_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnLocationChanged_Landroid_location_Location_);
            
            return cb_onLocationChanged_Landroid_location_Location_;
        }
        
        /// <summary>
        /// This is the entry point for location updates Java delivers to this object in its role as
        /// a listener. The Location handle is borrowed, not owned.
        /// </summary>
        static void n_OnLocationChanged_Landroid_location_Location_ (IntPtr jnienv, IntPtr native__this, IntPtr native__location)
        {
            Mapbox.Location.LocationServices __this = global::Java.Lang.Object.GetObject<Mapbox.Location.LocationServices> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Android.Locations.Location __location = global::Java.Lang.Object.GetObject<global::Android.Locations.Location> (native__location, JniHandleOwnership.DoNotTransfer);
            __this.OnLocationChanged (__location);
        }

        static IntPtr id_onLocationChanged_Landroid_location_Location_;

        static Delegate cb_removeLocationListener_Lcom_mapbox_mapboxsdk_location_LocationListener_;

        static Delegate GetRemoveLocationListener_Lcom_mapbox_mapboxsdk_location_LocationListener_Handler ()
        {
            if (cb_removeLocationListener_Lcom_mapbox_mapboxsdk_location_LocationListener_ == null)
                cb_removeLocationListener_Lcom_mapbox_mapboxsdk_location_LocationListener_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_RemoveLocationListener_Lcom_mapbox_mapboxsdk_location_LocationListener_);
            
            return cb_removeLocationListener_Lcom_mapbox_mapboxsdk_location_LocationListener_;
        }
        
        /// <summary>
        /// The bool returned by RemoveLocationListener goes back to Java unchanged as the result of
        /// removeLocationListener.
        /// </summary>
        static bool n_RemoveLocationListener_Lcom_mapbox_mapboxsdk_location_LocationListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native__locationListener)
        {
            Mapbox.Location.LocationServices __this = global::Java.Lang.Object.GetObject<Mapbox.Location.LocationServices> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            Mapbox.Location.ILocationListener __locationListener = global::Java.Lang.Object.GetObject<Mapbox.Location.ILocationListener> (native__locationListener, JniHandleOwnership.DoNotTransfer);
            bool __ret = __this.RemoveLocationListener (__locationListener);
            return __ret;
        }

        static IntPtr id_removeLocationListener_Lcom_mapbox_mapboxsdk_location_LocationListener_;

        static Delegate cb_toggleGPS_Z;

        static Delegate GetToggleGPS_ZHandler ()
        {
            if (cb_toggleGPS_Z == null)
                cb_toggleGPS_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_ToggleGPS_Z);
            
            return cb_toggleGPS_Z;
        }
        
        /// <summary>
        /// The Java boolean argument arrives as enableGPS and is passed straight to ToggleGPS.
        /// </summary>
        static void n_ToggleGPS_Z (IntPtr jnienv, IntPtr native__this, bool enableGPS)
        {
            Mapbox.Location.LocationServices __this = global::Java.Lang.Object.GetObject<Mapbox.Location.LocationServices> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.ToggleGPS (enableGPS);
        }

        static IntPtr id_toggleGPS_Z;
    }
}
