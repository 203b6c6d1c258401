/*
 * Wraps a Java object that implements the location listener interface so managed code can hold it
 * as ILocationListener, and lets Java deliver location updates to a managed implementation. The
 * constructor checks the handle's Java type before anything else. It then keeps the instance's
 * runtime class as a global reference, which ThresholdClass exposes and Dispose releases.
 * Java-to-managed calls go through a delegate that is built once and cached; it resolves the
 * wrapper and the location and forwards to OnLocationChanged.
 */
using System;
using Android.Runtime;

namespace Mapbox.Location {
	
	[global::Android.Runtime.Register ("com/mapbox/mapboxsdk/location/LocationListener", DoNotGenerateAcw=true)]
	internal partial class ILocationListenerInvoker : Java.Lang.Object, ILocationListener {

		/// <summary>
		/// The static initializer looks this class reference up once when the type is initialized,
		/// and Validate uses it for the instance check.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/mapbox/mapboxsdk/location/LocationListener");

		IntPtr class_ref;

		public static ILocationListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return Java.Lang.Object.GetObject<ILocationListener> (handle, transfer);
		}

		/// <summary>
		/// Validate runs as the argument to the base constructor, so a handle of the wrong Java
		/// type throws InvalidCastException before the wrapper takes it over.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.", 
						JNIEnv.GetClassNameFromInstance (handle), "com.mapbox.mapboxsdk.location.LocationListener"));
			return handle;
		}
		
		protected override void Dispose (bool disposing)
		{
			// Zeroing the field after deletion means a second Dispose call skips the delete
			// instead of freeing the global reference twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public ILocationListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// This takes the object's runtime class, which may be an implementing subclass. The
			// local reference is promoted to a global one so it outlives this call, and then the
			// local is freed.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		protected override IntPtr ThresholdClass {
			get { return this.class_ref; }
		}

		protected override System.Type ThresholdType {
			get { return typeof (ILocationListenerInvoker); }
		}

		static Delegate cb_onLocationChanged_Landroid_location_Location_;
#pragma warning disable 0169
		static Delegate GetOnLocationChanged_Landroid_location_Location_Handler ()
		{
			if (cb_onLocationChanged_Landroid_location_Location_ == null)
				cb_onLocationChanged_Landroid_location_Location_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnLocationChanged_Landroid_location_Location_);
			return cb_onLocationChanged_Landroid_location_Location_;
		}

		static void n_OnLocationChanged_Landroid_location_Location_ (IntPtr jnienv, IntPtr native__this, IntPtr native_location)
		{
			// Both handles belong to the JNI call frame, which is why DoNotTransfer is used: the
			// wrappers must not free them.
			Mapbox.Location.ILocationListener __this = global::Java.Lang.Object.GetObject<Mapbox.Location.ILocationListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Android.Locations.Location location = global::Java.Lang.Object.GetObject<Android.Locations.Location> (native_location, JniHandleOwnership.DoNotTransfer);
			__this.OnLocationChanged (location);
		}
#pragma warning restore 0169

		IntPtr id_onLocationChanged_Landroid_location_Location_;

	}
}
