/*
 * Wraps a Java TrackingSettings object so managed code can read and change its gesture-dismissal
 * flags, its tracking-disabled flags and its integer tracking modes through properties. Each
 * property accessor looks up its JNI method ID on first use, caches it, and forwards the call to
 * the Java object behind Handle. When the instance is exactly TrackingSettings the call is
 * virtual. When it is a managed subclass, the call is nonvirtual against ThresholdClass. Calls in
 * the other direction go through static n_ callbacks: the Register attributes name Get…Handler
 * methods that build cached delegates, which Java uses to reach the managed property, so managed
 * overrides are seen by Java callers. All fields are static, so the class handle, method IDs and
 * delegates are shared by every instance.
 */
using System;
using Android.Runtime;

namespace Mapbox.Maps {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.mapbox.mapboxsdk.maps']/class[@name='TrackingSettings']"
	[global::Android.Runtime.Register ("com/mapbox/mapboxsdk/maps/TrackingSettings", DoNotGenerateAcw=true)]
	public partial class TrackingSettings : global::Java.Lang.Object {
		/// <summary>
		/// Holds the JNI class reference once it has been found, and stays IntPtr.Zero until
		/// class_ref first runs; the new modifier hides an inherited member of the same name, so
		/// this type keeps its own cache.
		/// </summary>
		internal static new IntPtr java_class_handle;

		/// <summary>
		/// FindClass takes java_class_handle by ref, so the first read looks the class up and
		/// stores the handle, and later reads return the stored value; every cached method ID below
		/// is resolved against this class.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/mapbox/mapboxsdk/maps/TrackingSettings", ref java_class_handle);
			}
		}

		/// <summary>
		/// The Java class whose own implementation the nonvirtual branches invoke when the managed
		/// instance is a subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Compared with GetType() in every accessor; only an instance whose runtime type is
		/// exactly TrackingSettings passes, and any subclass takes the nonvirtual branch so Java
		/// runs the TrackingSettings method itself instead of dispatching back into a managed
		/// override through the n_ callbacks, which would loop.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (TrackingSettings); }
		}

		/// <summary>
		/// Delegate for the Java-to-managed getter callback, created on the first request and then
		/// reused.
		/// </summary>
		static Delegate cb_isDismissBearingTrackingOnGesture;
		/// <summary>
		/// JNI method ID for isDismissBearingTrackingOnGesture; IntPtr.Zero means it has not been
		/// looked up yet.
		/// </summary>
		static IntPtr id_isDismissBearingTrackingOnGesture;

		/// <summary>
		/// Named as the connector in the getter's Register attribute; the runtime calls it when a
		/// Java-side override needs its native method bound, and CreateDelegate wraps
		/// n_IsDismissBearingTrackingOnGesture for invocation from Java.
		/// </summary>
		static Delegate GetIsDismissBearingTrackingOnGestureHandler ()
		{
			// No lock is taken: two threads arriving together may each create a delegate, and the
			// later assignment is kept.
			if (cb_isDismissBearingTrackingOnGesture == null)
				cb_isDismissBearingTrackingOnGesture = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsDismissBearingTrackingOnGesture);
			return cb_isDismissBearingTrackingOnGesture;
		}

		/// <summary>
		/// Entry point from Java: jnienv is the calling thread's JNI environment and native__this
		/// is the Java object being queried.
		/// </summary>
		static bool n_IsDismissBearingTrackingOnGesture (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer lets GetObject find or create the managed peer without taking
			// ownership of the JNI reference, which remains the caller's.
			global::Mapbox.Maps.TrackingSettings __this = global::Java.Lang.Object.GetObject<global::Mapbox.Maps.TrackingSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Goes through the virtual property, so a managed override supplies the value Java
			// receives.
			return __this.DismissBearingTrackingOnGesture;
		}

		/// <summary>
		/// Setter counterparts of the caches above; the _Z suffix matches the single boolean in the
		/// (Z)V signature.
		/// </summary>
		static Delegate cb_setDismissBearingTrackingOnGesture_Z;
		static IntPtr id_setDismissBearingTrackingOnGesture_Z;

		static Delegate GetSetDismissBearingTrackingOnGesture_ZHandler ()
		{
			if (cb_setDismissBearingTrackingOnGesture_Z == null)
				cb_setDismissBearingTrackingOnGesture_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetDismissBearingTrackingOnGesture_Z);
			return cb_setDismissBearingTrackingOnGesture_Z;
		}

		/// <summary>
		/// Receives the boolean that Java passed and assigns it to the managed property, running
		/// any overriding setter.
		/// </summary>
		static void n_SetDismissBearingTrackingOnGesture_Z (IntPtr jnienv, IntPtr native__this, bool dismissBearingTrackingOnGesture)
		{
			global::Mapbox.Maps.TrackingSettings __this = global::Java.Lang.Object.GetObject<global::Mapbox.Maps.TrackingSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DismissBearingTrackingOnGesture = dismissBearingTrackingOnGesture;
		}

		/// <summary>
		/// Bound to the Java pair isDismissBearingTrackingOnGesture and
		/// setDismissBearingTrackingOnGesture, where "()Z" returns a boolean and "(Z)V" takes one
		/// and returns nothing; no managed copy of the value is kept.
		/// </summary>
		public virtual bool DismissBearingTrackingOnGesture {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.mapbox.mapboxsdk.maps']/class[@name='TrackingSettings']/method[@name='isDismissBearingTrackingOnGesture' and count(parameter)=0]"
			[global::Android.Runtime.Register ("isDismissBearingTrackingOnGesture", "()Z", "GetIsDismissBearingTrackingOnGestureHandler")]
			get {
				// Resolved against class_ref, the TrackingSettings class itself, so one cached ID
				// serves every instance.
				if (id_isDismissBearingTrackingOnGesture == IntPtr.Zero)
					id_isDismissBearingTrackingOnGesture = JNIEnv.GetMethodID (class_ref, "isDismissBearingTrackingOnGesture", "()Z");
				try {

					// For example, a plain TrackingSettings wrapper takes the virtual
					// CallBooleanMethod, while a managed subclass that overrides this property and
					// calls base ends up in the nonvirtual branch, which runs the Java
					// TrackingSettings method directly.
					if (((object) this).GetType () == ThresholdType)
						return JNIEnv.CallBooleanMethod (((global::Java.Lang.Object) this).Handle, id_isDismissBearingTrackingOnGesture);
					else
						return JNIEnv.CallNonvirtualBooleanMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isDismissBearingTrackingOnGesture", "()Z"));
			} finally {
				}
			}
			// Setter side: the managed bool crosses to Java as a JNI boolean.
			[global::Android.Runtime.Register ("setDismissBearingTrackingOnGesture", "(Z)V", "GetSetDismissBearingTrackingOnGesture_ZHandler")]
			set {
				if (id_setDismissBearingTrackingOnGesture_Z == IntPtr.Zero)
					id_setDismissBearingTrackingOnGesture_Z = JNIEnv.GetMethodID (class_ref, "setDismissBearingTrackingOnGesture", "(Z)V");
				try {
					// JNI call methods take their arguments as a JValue array, with one slot here
					// for the single boolean.
					JValue[] __args = new JValue [1];
					__args [0] = new JValue (value);

					// Same dispatch rule as the getter; the nonvirtual branch looks up its method
					// ID from ThresholdClass on every call instead of caching it.
					if (((object) this).GetType () == ThresholdType)
						JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_setDismissBearingTrackingOnGesture_Z, __args);
					else
						JNIEnv.CallNonvirtualVoidMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setDismissBearingTrackingOnGesture", "(Z)V"), __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate and method ID caches for isDismissLocationTrackingOnGesture, filled lazily in
		/// the same way as the bearing pair.
		/// </summary>
		static Delegate cb_isDismissLocationTrackingOnGesture;
		static IntPtr id_isDismissLocationTrackingOnGesture;

		static Delegate GetIsDismissLocationTrackingOnGestureHandler ()
		{
			if (cb_isDismissLocationTrackingOnGesture == null)
				cb_isDismissLocationTrackingOnGesture = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsDismissLocationTrackingOnGesture);
			return cb_isDismissLocationTrackingOnGesture;
		}

		/// <summary>
		/// Java-invoked getter callback; it resolves the peer without owning the reference and
		/// reads the managed property.
		/// </summary>
		static bool n_IsDismissLocationTrackingOnGesture (IntPtr jnienv, IntPtr native__this)
		{
			global::Mapbox.Maps.TrackingSettings __this = global::Java.Lang.Object.GetObject<global::Mapbox.Maps.TrackingSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DismissLocationTrackingOnGesture;
		}

		static Delegate cb_setDismissLocationTrackingOnGesture_Z;
		static IntPtr id_setDismissLocationTrackingOnGesture_Z;

		static Delegate GetSetDismissLocationTrackingOnGesture_ZHandler ()
		{
			if (cb_setDismissLocationTrackingOnGesture_Z == null)
				cb_setDismissLocationTrackingOnGesture_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetDismissLocationTrackingOnGesture_Z);
			return cb_setDismissLocationTrackingOnGesture_Z;
		}

		/// <summary>
		/// Java-invoked setter callback; it forwards the boolean into the managed property setter.
		/// </summary>
		static void n_SetDismissLocationTrackingOnGesture_Z (IntPtr jnienv, IntPtr native__this, bool dismissLocationTrackingOnGesture)
		{
			global::Mapbox.Maps.TrackingSettings __this = global::Java.Lang.Object.GetObject<global::Mapbox.Maps.TrackingSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DismissLocationTrackingOnGesture = dismissLocationTrackingOnGesture;
		}

		/// <summary>
		/// Boolean bound to isDismissLocationTrackingOnGesture and
		/// setDismissLocationTrackingOnGesture, read from and written to the Java object on each
		/// access.
		/// </summary>
		public virtual bool DismissLocationTrackingOnGesture {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.mapbox.mapboxsdk.maps']/class[@name='TrackingSettings']/method[@name='isDismissLocationTrackingOnGesture' and count(parameter)=0]"
			[global::Android.Runtime.Register ("isDismissLocationTrackingOnGesture", "()Z", "GetIsDismissLocationTrackingOnGestureHandler")]
			get {
				if (id_isDismissLocationTrackingOnGesture == IntPtr.Zero)
					id_isDismissLocationTrackingOnGesture = JNIEnv.GetMethodID (class_ref, "isDismissLocationTrackingOnGesture", "()Z");
				try {

					// An exact TrackingSettings uses the cached ID and virtual dispatch; a
					// subclass uses an ID freshly looked up from ThresholdClass and nonvirtual
					// dispatch.
					if (((object) this).GetType () == ThresholdType)
						return JNIEnv.CallBooleanMethod (((global::Java.Lang.Object) this).Handle, id_isDismissLocationTrackingOnGesture);
					else
						return JNIEnv.CallNonvirtualBooleanMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isDismissLocationTrackingOnGesture", "()Z"));
			} finally {
				}
			}
			[global::Android.Runtime.Register ("setDismissLocationTrackingOnGesture", "(Z)V", "GetSetDismissLocationTrackingOnGesture_ZHandler")]
			set {
				if (id_setDismissLocationTrackingOnGesture_Z == IntPtr.Zero)
					id_setDismissLocationTrackingOnGesture_Z = JNIEnv.GetMethodID (class_ref, "setDismissLocationTrackingOnGesture", "(Z)V");
				try {
					// One-slot argument buffer carrying the new flag to the Java setter.
					JValue[] __args = new JValue [1];
					__args [0] = new JValue (value);

					if (((object) this).GetType () == ThresholdType)
						JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_setDismissLocationTrackingOnGesture_Z, __args);
					else
						JNIEnv.CallNonvirtualVoidMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setDismissLocationTrackingOnGesture", "(Z)V"), __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Lazily filled caches for isDismissTrackingOnGesture.
		/// </summary>
		static Delegate cb_isDismissTrackingOnGesture;
		static IntPtr id_isDismissTrackingOnGesture;

		static Delegate GetIsDismissTrackingOnGestureHandler ()
		{
			if (cb_isDismissTrackingOnGesture == null)
				cb_isDismissTrackingOnGesture = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsDismissTrackingOnGesture);
			return cb_isDismissTrackingOnGesture;
		}

		static bool n_IsDismissTrackingOnGesture (IntPtr jnienv, IntPtr native__this)
		{
			// Wraps the Java object as its managed peer without taking the reference, then reads
			// the property.
			global::Mapbox.Maps.TrackingSettings __this = global::Java.Lang.Object.GetObject<global::Mapbox.Maps.TrackingSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DismissTrackingOnGesture;
		}

		static Delegate cb_setDismissTrackingOnGesture_Z;
		static IntPtr id_setDismissTrackingOnGesture_Z;

		static Delegate GetSetDismissTrackingOnGesture_ZHandler ()
		{
			if (cb_setDismissTrackingOnGesture_Z == null)
				cb_setDismissTrackingOnGesture_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetDismissTrackingOnGesture_Z);
			return cb_setDismissTrackingOnGesture_Z;
		}

		/// <summary>
		/// Forwards the boolean from Java into the obsolete managed setter; the Obsolete attribute
		/// affects only compilation, so these runtime calls still arrive.
		/// </summary>
		static void n_SetDismissTrackingOnGesture_Z (IntPtr jnienv, IntPtr native__this, bool dismissTrackingOnGesture)
		{
			global::Mapbox.Maps.TrackingSettings __this = global::Java.Lang.Object.GetObject<global::Mapbox.Maps.TrackingSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DismissTrackingOnGesture = dismissTrackingOnGesture;
		}

		/// <summary>
		/// Marked Obsolete, so managed code that uses this property gets a compiler warning; it is
		/// bound to isDismissTrackingOnGesture and setDismissTrackingOnGesture.
		/// </summary>
		[Obsolete ("deprecated")]
		public virtual bool DismissTrackingOnGesture {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.mapbox.mapboxsdk.maps']/class[@name='TrackingSettings']/method[@name='isDismissTrackingOnGesture' and count(parameter)=0]"
			[global::Android.Runtime.Register ("isDismissTrackingOnGesture", "()Z", "GetIsDismissTrackingOnGestureHandler")]
			get {
				if (id_isDismissTrackingOnGesture == IntPtr.Zero)
					id_isDismissTrackingOnGesture = JNIEnv.GetMethodID (class_ref, "isDismissTrackingOnGesture", "()Z");
				try {

					// Virtual call for an exact TrackingSettings, nonvirtual through
					// ThresholdClass for subclasses.
					if (((object) this).GetType () == ThresholdType)
						return JNIEnv.CallBooleanMethod (((global::Java.Lang.Object) this).Handle, id_isDismissTrackingOnGesture);
					else
						return JNIEnv.CallNonvirtualBooleanMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isDismissTrackingOnGesture", "()Z"));
			} finally {
				}
			}
			[global::Android.Runtime.Register ("setDismissTrackingOnGesture", "(Z)V", "GetSetDismissTrackingOnGesture_ZHandler")]
			set {
				if (id_setDismissTrackingOnGesture_Z == IntPtr.Zero)
					id_setDismissTrackingOnGesture_Z = JNIEnv.GetMethodID (class_ref, "setDismissTrackingOnGesture", "(Z)V");
				try {
					// Wraps the single boolean argument for the JNI call.
					JValue[] __args = new JValue [1];
					__args [0] = new JValue (value);

					if (((object) this).GetType () == ThresholdType)
						JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_setDismissTrackingOnGesture_Z, __args);
					else
						JNIEnv.CallNonvirtualVoidMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setDismissTrackingOnGesture", "(Z)V"), __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Getter caches only: no setter is bound for isAllDismissTrackingOnGesture, so no setter
		/// delegate or ID exists.
		/// </summary>
		static Delegate cb_isAllDismissTrackingOnGesture;
		static IntPtr id_isAllDismissTrackingOnGesture;

		static Delegate GetIsAllDismissTrackingOnGestureHandler ()
		{
			if (cb_isAllDismissTrackingOnGesture == null)
				cb_isAllDismissTrackingOnGesture = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsAllDismissTrackingOnGesture);
			return cb_isAllDismissTrackingOnGesture;
		}

		static bool n_IsAllDismissTrackingOnGesture (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the peer without owning the reference and returns the managed property's
			// value to Java.
			global::Mapbox.Maps.TrackingSettings __this = global::Java.Lang.Object.GetObject<global::Mapbox.Maps.TrackingSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsAllDismissTrackingOnGesture;
		}

		/// <summary>
		/// Get-only property whose value is fetched from Java on every read.
		/// </summary>
		public virtual bool IsAllDismissTrackingOnGesture {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.mapbox.mapboxsdk.maps']/class[@name='TrackingSettings']/method[@name='isAllDismissTrackingOnGesture' and count(parameter)=0]"
			[global::Android.Runtime.Register ("isAllDismissTrackingOnGesture", "()Z", "GetIsAllDismissTrackingOnGestureHandler")]
			get {
				if (id_isAllDismissTrackingOnGesture == IntPtr.Zero)
					id_isAllDismissTrackingOnGesture = JNIEnv.GetMethodID (class_ref, "isAllDismissTrackingOnGesture", "()Z");
				try {

					// Uses the cached ID when the runtime type is exactly TrackingSettings;
					// otherwise it looks the method up again on ThresholdClass.
					if (((object) this).GetType () == ThresholdType)
						return JNIEnv.CallBooleanMethod (((global::Java.Lang.Object) this).Handle, id_isAllDismissTrackingOnGesture);
					else
						return JNIEnv.CallNonvirtualBooleanMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isAllDismissTrackingOnGesture", "()Z"));
			} finally {
				}
			}
		}

		/// <summary>
		/// Getter caches for the read-only isBearingTrackingDisabled binding.
		/// </summary>
		static Delegate cb_isBearingTrackingDisabled;
		static IntPtr id_isBearingTrackingDisabled;

		static Delegate GetIsBearingTrackingDisabledHandler ()
		{
			if (cb_isBearingTrackingDisabled == null)
				cb_isBearingTrackingDisabled = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsBearingTrackingDisabled);
			return cb_isBearingTrackingDisabled;
		}

		static bool n_IsBearingTrackingDisabled (IntPtr jnienv, IntPtr native__this)
		{
			// Lets Java read the flag through the managed property, including any override.
			global::Mapbox.Maps.TrackingSettings __this = global::Java.Lang.Object.GetObject<global::Mapbox.Maps.TrackingSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsBearingTrackingDisabled;
		}

		/// <summary>
		/// Read-only boolean, fetched from the Java object on every access.
		/// </summary>
		public virtual bool IsBearingTrackingDisabled {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.mapbox.mapboxsdk.maps']/class[@name='TrackingSettings']/method[@name='isBearingTrackingDisabled' and count(parameter)=0]"
			[global::Android.Runtime.Register ("isBearingTrackingDisabled", "()Z", "GetIsBearingTrackingDisabledHandler")]
			get {
				if (id_isBearingTrackingDisabled == IntPtr.Zero)
					id_isBearingTrackingDisabled = JNIEnv.GetMethodID (class_ref, "isBearingTrackingDisabled", "()Z");
				try {

					if (((object) this).GetType () == ThresholdType)
						return JNIEnv.CallBooleanMethod (((global::Java.Lang.Object) this).Handle, id_isBearingTrackingDisabled);
					else
						return JNIEnv.CallNonvirtualBooleanMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isBearingTrackingDisabled", "()Z"));
			} finally {
				}
			}
		}

		/// <summary>
		/// Getter caches for the read-only isLocationTrackingDisabled binding.
		/// </summary>
		static Delegate cb_isLocationTrackingDisabled;
		static IntPtr id_isLocationTrackingDisabled;

		static Delegate GetIsLocationTrackingDisabledHandler ()
		{
			if (cb_isLocationTrackingDisabled == null)
				cb_isLocationTrackingDisabled = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsLocationTrackingDisabled);
			return cb_isLocationTrackingDisabled;
		}

		static bool n_IsLocationTrackingDisabled (IntPtr jnienv, IntPtr native__this)
		{
			// Same peer lookup as the other callbacks, with the caller keeping ownership of
			// native__this.
			global::Mapbox.Maps.TrackingSettings __this = global::Java.Lang.Object.GetObject<global::Mapbox.Maps.TrackingSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsLocationTrackingDisabled;
		}

		/// <summary>
		/// Read-only boolean; the managed side stores nothing, so each read is a JNI call.
		/// </summary>
		public virtual bool IsLocationTrackingDisabled {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.mapbox.mapboxsdk.maps']/class[@name='TrackingSettings']/method[@name='isLocationTrackingDisabled' and count(parameter)=0]"
			[global::Android.Runtime.Register ("isLocationTrackingDisabled", "()Z", "GetIsLocationTrackingDisabledHandler")]
			get {
				if (id_isLocationTrackingDisabled == IntPtr.Zero)
					id_isLocationTrackingDisabled = JNIEnv.GetMethodID (class_ref, "isLocationTrackingDisabled", "()Z");
				try {

					if (((object) this).GetType () == ThresholdType)
						return JNIEnv.CallBooleanMethod (((global::Java.Lang.Object) this).Handle, id_isLocationTrackingDisabled);
					else
						return JNIEnv.CallNonvirtualBooleanMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isLocationTrackingDisabled", "()Z"));
			} finally {
				}
			}
		}

		/// <summary>
		/// Getter caches for getMyBearingTrackingMode; the delegate type returns int to match
		/// "()I".
		/// </summary>
		static Delegate cb_getMyBearingTrackingMode;
		static IntPtr id_getMyBearingTrackingMode;

		static Delegate GetGetMyBearingTrackingModeHandler ()
		{
			if (cb_getMyBearingTrackingMode == null)
				cb_getMyBearingTrackingMode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetMyBearingTrackingMode);
			return cb_getMyBearingTrackingMode;
		}

		/// <summary>
		/// Returns the managed int to Java unchanged.
		/// </summary>
		static int n_GetMyBearingTrackingMode (IntPtr jnienv, IntPtr native__this)
		{
			global::Mapbox.Maps.TrackingSettings __this = global::Java.Lang.Object.GetObject<global::Mapbox.Maps.TrackingSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.MyBearingTrackingMode;
		}

		static Delegate cb_setMyBearingTrackingMode_I;
		static IntPtr id_setMyBearingTrackingMode_I;

		static Delegate GetSetMyBearingTrackingMode_IHandler ()
		{
			if (cb_setMyBearingTrackingMode_I == null)
				cb_setMyBearingTrackingMode_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetMyBearingTrackingMode_I);
			return cb_setMyBearingTrackingMode_I;
		}

		/// <summary>
		/// Passes the int straight through; nothing on the managed side checks its range, so any
		/// int reaches the property setter.
		/// </summary>
		static void n_SetMyBearingTrackingMode_I (IntPtr jnienv, IntPtr native__this, int myBearingTrackingMode)
		{
			global::Mapbox.Maps.TrackingSettings __this = global::Java.Lang.Object.GetObject<global::Mapbox.Maps.TrackingSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.MyBearingTrackingMode = myBearingTrackingMode;
		}

		/// <summary>
		/// Integer mode bound to getMyBearingTrackingMode and setMyBearingTrackingMode; no enum
		/// constrains the value here, so its meaning rests with the Java side.
		/// </summary>
		public virtual int MyBearingTrackingMode {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.mapbox.mapboxsdk.maps']/class[@name='TrackingSettings']/method[@name='getMyBearingTrackingMode' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getMyBearingTrackingMode", "()I", "GetGetMyBearingTrackingModeHandler")]
			get {
				if (id_getMyBearingTrackingMode == IntPtr.Zero)
					id_getMyBearingTrackingMode = JNIEnv.GetMethodID (class_ref, "getMyBearingTrackingMode", "()I");
				try {

					// CallIntMethod and CallNonvirtualIntMethod return the Java int as a C# int.
					if (((object) this).GetType () == ThresholdType)
						return JNIEnv.CallIntMethod (((global::Java.Lang.Object) this).Handle, id_getMyBearingTrackingMode);
					else
						return JNIEnv.CallNonvirtualIntMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getMyBearingTrackingMode", "()I"));
			} finally {
				}
			}
			[global::Android.Runtime.Register ("setMyBearingTrackingMode", "(I)V", "GetSetMyBearingTrackingMode_IHandler")]
			set {
				if (id_setMyBearingTrackingMode_I == IntPtr.Zero)
					id_setMyBearingTrackingMode_I = JNIEnv.GetMethodID (class_ref, "setMyBearingTrackingMode", "(I)V");
				try {
					// JValue(int) carries the value to Java as a JNI int.
					JValue[] __args = new JValue [1];
					__args [0] = new JValue (value);

					if (((object) this).GetType () == ThresholdType)
						JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_setMyBearingTrackingMode_I, __args);
					else
						JNIEnv.CallNonvirtualVoidMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setMyBearingTrackingMode", "(I)V"), __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Getter caches for getMyLocationTrackingMode, filled on first use.
		/// </summary>
		static Delegate cb_getMyLocationTrackingMode;
		static IntPtr id_getMyLocationTrackingMode;

		static Delegate GetGetMyLocationTrackingModeHandler ()
		{
			if (cb_getMyLocationTrackingMode == null)
				cb_getMyLocationTrackingMode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetMyLocationTrackingMode);
			return cb_getMyLocationTrackingMode;
		}

		static int n_GetMyLocationTrackingMode (IntPtr jnienv, IntPtr native__this)
		{
			global::Mapbox.Maps.TrackingSettings __this = global::Java.Lang.Object.GetObject<global::Mapbox.Maps.TrackingSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Reads the managed property so a managed override supplies the mode Java gets.
			return __this.MyLocationTrackingMode;
		}

		static Delegate cb_setMyLocationTrackingMode_I;
		static IntPtr id_setMyLocationTrackingMode_I;

		static Delegate GetSetMyLocationTrackingMode_IHandler ()
		{
			if (cb_setMyLocationTrackingMode_I == null)
				cb_setMyLocationTrackingMode_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetMyLocationTrackingMode_I);
			return cb_setMyLocationTrackingMode_I;
		}

		static void n_SetMyLocationTrackingMode_I (IntPtr jnienv, IntPtr native__this, int myLocationTrackingMode)
		{
			global::Mapbox.Maps.TrackingSettings __this = global::Java.Lang.Object.GetObject<global::Mapbox.Maps.TrackingSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Hands the int from Java to the managed setter without validation.
			__this.MyLocationTrackingMode = myLocationTrackingMode;
		}

		/// <summary>
		/// Integer mode bound to getMyLocationTrackingMode and setMyLocationTrackingMode, using the
		/// same lazy lookup and dispatch rule as the bearing mode.
		/// </summary>
		public virtual int MyLocationTrackingMode {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.mapbox.mapboxsdk.maps']/class[@name='TrackingSettings']/method[@name='getMyLocationTrackingMode' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getMyLocationTrackingMode", "()I", "GetGetMyLocationTrackingModeHandler")]
			get {
				if (id_getMyLocationTrackingMode == IntPtr.Zero)
					id_getMyLocationTrackingMode = JNIEnv.GetMethodID (class_ref, "getMyLocationTrackingMode", "()I");
				try {

					if (((object) this).GetType () == ThresholdType)
						return JNIEnv.CallIntMethod (((global::Java.Lang.Object) this).Handle, id_getMyLocationTrackingMode);
					else
						return JNIEnv.CallNonvirtualIntMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getMyLocationTrackingMode", "()I"));
			} finally {
				}
			}
			[global::Android.Runtime.Register ("setMyLocationTrackingMode", "(I)V", "GetSetMyLocationTrackingMode_IHandler")]
			set {
				if (id_setMyLocationTrackingMode_I == IntPtr.Zero)
					id_setMyLocationTrackingMode_I = JNIEnv.GetMethodID (class_ref, "setMyLocationTrackingMode", "(I)V");
				try {
					// One-slot buffer holding the int argument for the Java setter.
					JValue[] __args = new JValue [1];
					__args [0] = new JValue (value);

					if (((object) this).GetType () == ThresholdType)
						JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_setMyLocationTrackingMode_I, __args);
					else
						JNIEnv.CallNonvirtualVoidMethod (((global::Java.Lang.Object) this).Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setMyLocationTrackingMode", "(I)V"), __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate cache for the Java-to-managed setDismissAllTrackingOnGesture callback.
		/// </summary>
		static Delegate cb_setDismissAllTrackingOnGesture_Z;
		static IntPtr id_setDismissAllTrackingOnGesture_Z;

		/// <summary>
		/// Builds the delegate once, wrapping n_SetDismissAllTrackingOnGesture_Z for invocation
		/// from Java.
		/// </summary>
		static Delegate GetSetDismissAllTrackingOnGesture_ZHandler ()
		{
			if (cb_setDismissAllTrackingOnGesture_Z == null)
				cb_setDismissAllTrackingOnGesture_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetDismissAllTrackingOnGesture_Z);
			return cb_setDismissAllTrackingOnGesture_Z;
		}

		/// <summary>
		/// Forwards the boolean to the managed SetDismissAllTrackingOnGesture method, so a managed
		/// override handles the Java call.
		/// </summary>
		static void n_SetDismissAllTrackingOnGesture_Z (IntPtr jnienv, IntPtr native__this, bool dismissTrackingOnGesture)
		{
			global::Mapbox.Maps.TrackingSettings __this = global::Java.Lang.Object.GetObject<global::Mapbox.Maps.TrackingSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetDismissAllTrackingOnGesture (dismissTrackingOnGesture);
		}

		/// <summary>
		/// Used by the runtime to wrap an existing Java instance: javaReference is the JNI handle,
		/// and transfer tells the base class whether this wrapper takes ownership of that
		/// reference.
		/// </summary>
		protected TrackingSettings (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
