/*
 * Wraps the Java MyLocationViewSettings class so managed code can read and change a location
 * view's settings: accuracy alpha, tint colors, an enabled flag, foreground and background
 * drawables, background offset and padding. Each managed getter resolves the Java class through
 * class_ref, caches a JNI method ID in a static field on first use, and then calls into Java,
 * virtually when the instance is exactly this type and nonvirtually against ThresholdClass when it
 * is a managed subclass. Calls in the other direction go through pairs of static members: a
 * Get...Handler method lazily builds and caches a delegate for an n_ method, and that n_ method
 * wraps the incoming Java reference and calls the managed virtual member, so managed overrides
 * answer calls made from Java. The static fields are caches shared by every instance.
 */
using System;
using Android.Runtime;
namespace Mapbox.Maps.Widgets
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.mapbox.mapboxsdk.maps.widgets']/class[@name='MyLocationViewSettings']"
	[global::Android.Runtime.RegisterAttribute("com/mapbox/mapboxsdk/maps/widgets/MyLocationViewSettings", DoNotGenerateAcw=true)]
	public partial class MyLocationViewSettings : global::Java.Lang.Object
	{
		/// <summary>
		/// Holds the Java class reference once FindClass has resolved it; `new` hides the base
		/// class's field of the same name so this type keeps its own class cache.
		/// </summary>
		internal  new static IntPtr java_class_handle;

		static IntPtr id_ctor_Lcom_mapbox_mapboxsdk_maps_MapView_Lcom_mapbox_mapboxsdk_maps_widgets_MyLocationView_;

		/// <summary>
		/// Passing java_class_handle by ref lets FindClass fill the cache on first access and
		/// return the stored handle afterwards, so the class lookup happens once per process, not
		/// once per call.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/mapbox/mapboxsdk/maps/widgets/MyLocationViewSettings", ref java_class_handle);
			}
		}

		/// <summary>
		/// Java.Lang.Object uses this class, together with ThresholdType, to decide whether a call
		/// must bypass Java virtual dispatch; every nonvirtual call below names it as the class
		/// whose implementation to run.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Compared with GetType() in every member: an exact match means no managed subclass is
		/// involved, so a plain virtual JNI call is used.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (MyLocationViewSettings); }
		}

		/// <summary>
		/// Lets the runtime wrap a Java object that already exists; transfer states whether this
		/// wrapper takes over the JNI reference or leaves it with the caller.
		/// </summary>
		protected MyLocationViewSettings (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Delegate caches for the Java-to-managed path of the accuracy alpha getter and setter;
		/// each stays null until its handler method first runs.
		/// </summary>
		static Delegate cb_getAccuracyAlpha;
		static Delegate cb_setAccuracyAlpha_I;
		/// <summary>
		/// JNI method IDs for getAccuracyAlpha and setAccuracyAlpha(int); IntPtr.Zero means the ID
		/// has not been looked up yet.
		/// </summary>
		static IntPtr id_getAccuracyAlpha;
		static IntPtr id_setAccuracyAlpha_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.mapbox.mapboxsdk.maps.widgets']/class[@name='MyLocationViewSettings']/method[@name='getAccuracyAlpha' and count(parameter)=0]"
		public virtual unsafe int AccuracyAlpha
		{
			// Binds the getter to the Java method getAccuracyAlpha with JNI signature ()I (no
			// arguments, returns int) and names GetGetAccuracyAlphaHandler as the method that
			// supplies the callback delegate when a Java subclass routes the call to managed code.
			[global::Android.Runtime.Register ("getAccuracyAlpha", "()I", "GetGetAccuracyAlphaHandler")]
			get {
				// The method ID is looked up once on class_ref and reused; the lookup must precede
				// the call because CallIntMethod needs a valid ID.
				if (id_getAccuracyAlpha == IntPtr.Zero)
					id_getAccuracyAlpha = JNIEnv.GetMethodID (class_ref, "getAccuracyAlpha", "()I");
			try {

				// A virtual call on an instance of a managed subclass could reach the subclass's
				// Java override, which would call back into the managed override and then into
				// base again, looping; so subclasses get a nonvirtual call that runs exactly the
				// ThresholdClass implementation. The nonvirtual branch looks up its method ID on
				// every call instead of caching it.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod  (Handle, id_getAccuracyAlpha);
				else
					return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getAccuracyAlpha", "()I"));
			} finally {
			}
			}
		}

		/// <summary>
		/// Builds the wrapper delegate for n_GetAccuracyAlpha on the first request and returns the
		/// same cached delegate on later ones.
		/// </summary>
		private static Delegate GetGetAccuracyAlphaHandler ()
		{
			if (cb_getAccuracyAlpha == null)
				cb_getAccuracyAlpha = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetAccuracyAlpha);
			return cb_getAccuracyAlpha;
		}

		/// <summary>
		/// Entry point when Java calls getAccuracyAlpha on an object backed by managed code;
		/// DoNotTransfer is used because the native this reference belongs to the JNI caller and
		/// must not be released by the wrapper.
		/// </summary>
		static int n_GetAccuracyAlpha (IntPtr jnienv, IntPtr native__this)
		{
			global::Mapbox.Maps.Widgets.MyLocationViewSettings __this = global::Java.Lang.Object.GetObject<global::Mapbox.Maps.Widgets.MyLocationViewSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Reading the virtual property means a managed override, if any, supplies the value
			// that returns to Java.
			return __this.AccuracyAlpha;
		}

		/// <summary>
		/// Same lazy delegate cache as the getter handler, for the int setter with signature
		/// (IntPtr env, IntPtr this, int value).
		/// </summary>
		private static Delegate GetSetAccuracyAlpha_IHandler ()
		{
			if (cb_setAccuracyAlpha_I == null)
				cb_setAccuracyAlpha_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetAccuracyAlpha_I);
			return cb_setAccuracyAlpha_I;
		}

		/// <summary>
		/// Receives the value Java passed to setAccuracyAlpha and assigns it through the managed
		/// property, so managed overrides of the setter run.
		/// </summary>
		static void n_SetAccuracyAlpha_I (IntPtr jnienv, IntPtr native__this, int accuracyAlpha)
		{
			global::Mapbox.Maps.Widgets.MyLocationViewSettings __this = global::Java.Lang.Object.GetObject<global::Mapbox.Maps.Widgets.MyLocationViewSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.AccuracyAlpha = accuracyAlpha;
		}

		/// <summary>
		/// Caches for the accuracy tint color getter and setter, used in the same way as the
		/// accuracy alpha fields.
		/// </summary>
		static Delegate cb_getAccuracyTintColor;
		static Delegate cb_setAccuracyTintColor_I;
		static IntPtr id_getAccuracyTintColor;
		static IntPtr id_setAccuracyTintColor_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.mapbox.mapboxsdk.maps.widgets']/class[@name='MyLocationViewSettings']/method[@name='getAccuracyTintColor' and count(parameter)=0]"
		public virtual unsafe int AccuracyTintColor
		{
			// Maps to the Java getAccuracyTintColor with signature ()I; the color arrives as a
			// plain int with no conversion.
			[global::Android.Runtime.Register ("getAccuracyTintColor", "()I", "GetGetAccuracyTintColorHandler")]
			get {
				if (id_getAccuracyTintColor == IntPtr.Zero)
					id_getAccuracyTintColor = JNIEnv.GetMethodID (class_ref, "getAccuracyTintColor", "()I");
			try {

				// Virtual call for an exact instance, nonvirtual call against ThresholdClass for a
				// managed subclass, as in AccuracyAlpha.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod  (Handle, id_getAccuracyTintColor);
				else
					return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getAccuracyTintColor", "()I"));
			} finally {
			}
			}
		}

		/// <summary>
		/// Lazily creates and caches the delegate for n_GetAccuracyTintColor.
		/// </summary>
		private static Delegate GetGetAccuracyTintColorHandler ()
		{
			if (cb_getAccuracyTintColor == null)
				cb_getAccuracyTintColor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetAccuracyTintColor);
			return cb_getAccuracyTintColor;
		}

		/// <summary>
		/// Wraps the Java this reference without taking ownership and returns the managed property
		/// value to Java.
		/// </summary>
		static int n_GetAccuracyTintColor (IntPtr jnienv, IntPtr native__this)
		{
			global::Mapbox.Maps.Widgets.MyLocationViewSettings __this = global::Java.Lang.Object.GetObject<global::Mapbox.Maps.Widgets.MyLocationViewSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.AccuracyTintColor;
		}

		/// <summary>
		/// Lazily creates and caches the delegate for the tint color setter callback.
		/// </summary>
		private static Delegate GetSetAccuracyTintColor_IHandler ()
		{
			if (cb_setAccuracyTintColor_I == null)
				cb_setAccuracyTintColor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetAccuracyTintColor_I);
			return cb_setAccuracyTintColor_I;
		}

		/// <summary>
		/// Forwards the int color Java passed in to the managed property setter.
		/// </summary>
		static void n_SetAccuracyTintColor_I (IntPtr jnienv, IntPtr native__this, int accuracyTintColor)
		{
			global::Mapbox.Maps.Widgets.MyLocationViewSettings __this = global::Java.Lang.Object.GetObject<global::Mapbox.Maps.Widgets.MyLocationViewSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.AccuracyTintColor = accuracyTintColor;
		}

		/// <summary>
		/// The background drawable has a read path only: there is no setter cache here, and the
		/// setting side goes through SetBackgroundDrawable further down.
		/// </summary>
		static Delegate cb_getBackgroundDrawable;
#pragma warning disable 0169
		static Delegate GetGetBackgroundDrawableHandler ()
		{
			if (cb_getBackgroundDrawable == null)
				cb_getBackgroundDrawable = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetBackgroundDrawable);
			return cb_getBackgroundDrawable;
		}

		/// <summary>
		/// Converts the managed Drawable back into a JNI reference for the Java caller.
		/// </summary>
		static IntPtr n_GetBackgroundDrawable (IntPtr jnienv, IntPtr native__this)
		{
			global::Mapbox.Maps.Widgets.MyLocationViewSettings __this = global::Java.Lang.Object.GetObject<global::Mapbox.Maps.Widgets.MyLocationViewSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle creates a fresh local reference for the object, which is what a JNI
			// method must hand back to its Java caller.
			return JNIEnv.ToLocalJniHandle (__this.BackgroundDrawable);
		}
#pragma warning restore 0169

		static IntPtr id_getBackgroundDrawable;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.mapbox.mapboxsdk.maps.widgets']/class[@name='MyLocationViewSettings']/method[@name='getBackgroundDrawable' and count(parameter)=0]"
		public virtual unsafe global::Android.Graphics.Drawables.Drawable BackgroundDrawable
		{
			// Signature ()Landroid/graphics/drawable/Drawable; means no arguments, returning an
			// android.graphics.drawable.Drawable object.
			[global::Android.Runtime.Register ("getBackgroundDrawable", "()Landroid/graphics/drawable/Drawable;", "GetGetBackgroundDrawableHandler")]
			get {
				if (id_getBackgroundDrawable == IntPtr.Zero)
					id_getBackgroundDrawable = JNIEnv.GetMethodID (class_ref, "getBackgroundDrawable", "()Landroid/graphics/drawable/Drawable;");
			try {

				// CallObjectMethod returns a new local reference, and TransferLocalRef hands it to
				// GetObject, which takes ownership instead of leaving that reference for the
				// caller to release.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (JNIEnv.CallObjectMethod  (Handle, id_getBackgroundDrawable), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getBackgroundDrawable", "()Landroid/graphics/drawable/Drawable;")), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
			}
		}

		/// <summary>
		/// Caches for the background tint color getter and setter.
		/// </summary>
		static Delegate cb_getBackgroundTintColor;
		static Delegate cb_setBackgroundTintColor_I;
		static IntPtr id_getBackgroundTintColor;
		static IntPtr id_setBackgroundTintColor_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.mapbox.mapboxsdk.maps.widgets']/class[@name='MyLocationViewSettings']/method[@name='getBackgroundTintColor' and count(parameter)=0]"
		public virtual unsafe int BackgroundTintColor
		{
			// Maps to getBackgroundTintColor with signature ()I, returning the color as an int.
			[global::Android.Runtime.Register ("getBackgroundTintColor", "()I", "GetGetBackgroundTintColorHandler")]
			get {
				if (id_getBackgroundTintColor == IntPtr.Zero)
					id_getBackgroundTintColor = JNIEnv.GetMethodID (class_ref, "getBackgroundTintColor", "()I");
			try {

				// Same dispatch rule as the other getters: virtual for an exact instance,
				// nonvirtual against ThresholdClass for a managed subclass.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod  (Handle, id_getBackgroundTintColor);
				else
					return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getBackgroundTintColor", "()I"));
			} finally {
			}
			}
		}

		/// <summary>
		/// Lazily creates and caches the delegate for n_GetBackgroundTintColor.
		/// </summary>
		private static Delegate GetGetBackgroundTintColorHandler ()
		{
			if (cb_getBackgroundTintColor == null)
				cb_getBackgroundTintColor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetBackgroundTintColor);
			return cb_getBackgroundTintColor;
		}

		/// <summary>
		/// Returns the managed property value when Java asks a managed-backed object for its
		/// background tint.
		/// </summary>
		static int n_GetBackgroundTintColor (IntPtr jnienv, IntPtr native__this)
		{
			global::Mapbox.Maps.Widgets.MyLocationViewSettings __this = global::Java.Lang.Object.GetObject<global::Mapbox.Maps.Widgets.MyLocationViewSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.BackgroundTintColor;
		}

		/// <summary>
		/// Lazily creates and caches the delegate for the background tint setter callback.
		/// </summary>
		private static Delegate GetSetBackgroundTintColor_IHandler ()
		{
			if (cb_setBackgroundTintColor_I == null)
				cb_setBackgroundTintColor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetBackgroundTintColor_I);
			return cb_setBackgroundTintColor_I;
		}

		/// <summary>
		/// Passes the int color from Java into the managed property setter.
		/// </summary>
		static void n_SetBackgroundTintColor_I (IntPtr jnienv, IntPtr native__this, int backgroundTintColor)
		{
			global::Mapbox.Maps.Widgets.MyLocationViewSettings __this = global::Java.Lang.Object.GetObject<global::Mapbox.Maps.Widgets.MyLocationViewSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.BackgroundTintColor = backgroundTintColor;
		}

		/// <summary>
		/// Caches for the enabled flag; the Java getter is named isEnabled rather than getEnabled,
		/// which is why these fields say isEnabled.
		/// </summary>
		static Delegate cb_isEnabled;
		static Delegate cb_setEnabled_Z;
		static IntPtr id_isEnabled;
		static IntPtr id_setEnabled_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.mapbox.mapboxsdk.maps.widgets']/class[@name='MyLocationViewSettings']/method[@name='isEnabled' and count(parameter)=0]"
		public virtual unsafe bool Enabled
		{
			// Signature ()Z means a Java boolean return, read here through CallBooleanMethod as a
			// C# bool.
			[global::Android.Runtime.Register ("isEnabled", "()Z", "GetIsEnabledHandler")]
			get {
				if (id_isEnabled == IntPtr.Zero)
					id_isEnabled = JNIEnv.GetMethodID (class_ref, "isEnabled", "()Z");
			try {

				// Chooses virtual or nonvirtual dispatch by comparing the runtime type with
				// ThresholdType.
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_isEnabled);
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isEnabled", "()Z"));
			} finally {
			}
			}
		}

		/// <summary>
		/// Lazily creates and caches the delegate whose type Func&lt;IntPtr, IntPtr, bool&gt;
		/// matches the ()Z getter.
		/// </summary>
		private static Delegate GetIsEnabledHandler ()
		{
			if (cb_isEnabled == null)
				cb_isEnabled = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsEnabled);
			return cb_isEnabled;
		}

		/// <summary>
		/// Answers Java's isEnabled call from the managed Enabled property.
		/// </summary>
		static bool n_IsEnabled (IntPtr jnienv, IntPtr native__this)
		{
			global::Mapbox.Maps.Widgets.MyLocationViewSettings __this = global::Java.Lang.Object.GetObject<global::Mapbox.Maps.Widgets.MyLocationViewSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Enabled;
		}

		/// <summary>
		/// Lazily creates and caches the delegate for setEnabled(boolean).
		/// </summary>
		private static Delegate GetSetEnabled_ZHandler ()
		{
			if (cb_setEnabled_Z == null)
				cb_setEnabled_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetEnabled_Z);
			return cb_setEnabled_Z;
		}

		/// <summary>
		/// Stores the boolean Java passed in through the managed property setter.
		/// </summary>
		static void n_SetEnabled_Z (IntPtr jnienv, IntPtr native__this, bool enabled)
		{
			global::Mapbox.Maps.Widgets.MyLocationViewSettings __this = global::Java.Lang.Object.GetObject<global::Mapbox.Maps.Widgets.MyLocationViewSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Enabled = enabled;
		}

		/// <summary>
		/// Read-path cache for the bearing drawable; the Java setter side is covered by
		/// SetForegroundDrawable, which takes this drawable as its second argument.
		/// </summary>
		static Delegate cb_getForegroundBearingDrawable;
#pragma warning disable 0169
		/// <summary>
		/// Reached only by name from the Register attribute on ForegroundBearingDrawable.
		/// </summary>
		static Delegate GetGetForegroundBearingDrawableHandler ()
		{
			if (cb_getForegroundBearingDrawable == null)
				cb_getForegroundBearingDrawable = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetForegroundBearingDrawable);
			return cb_getForegroundBearingDrawable;
		}

		/// <summary>
		/// Returns a new local JNI reference to the drawable the managed property supplies.
		/// </summary>
		static IntPtr n_GetForegroundBearingDrawable (IntPtr jnienv, IntPtr native__this)
		{
			global::Mapbox.Maps.Widgets.MyLocationViewSettings __this = global::Java.Lang.Object.GetObject<global::Mapbox.Maps.Widgets.MyLocationViewSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.ForegroundBearingDrawable);
		}
#pragma warning restore 0169

		static IntPtr id_getForegroundBearingDrawable;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.mapbox.mapboxsdk.maps.widgets']/class[@name='MyLocationViewSettings']/method[@name='getForegroundBearingDrawable' and count(parameter)=0]"
		public virtual unsafe global::Android.Graphics.Drawables.Drawable ForegroundBearingDrawable
		{
			// Maps to getForegroundBearingDrawable, which takes no arguments and returns a
			// Drawable.
			[global::Android.Runtime.Register ("getForegroundBearingDrawable", "()Landroid/graphics/drawable/Drawable;", "GetGetForegroundBearingDrawableHandler")]
			get {
				if (id_getForegroundBearingDrawable == IntPtr.Zero)
					id_getForegroundBearingDrawable = JNIEnv.GetMethodID (class_ref, "getForegroundBearingDrawable", "()Landroid/graphics/drawable/Drawable;");
			try {

				// The local reference from the call is passed to GetObject with TransferLocalRef,
				// so the wrapper owns it.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (JNIEnv.CallObjectMethod  (Handle, id_getForegroundBearingDrawable), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getForegroundBearingDrawable", "()Landroid/graphics/drawable/Drawable;")), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
			}
		}

		/// <summary>
		/// Read-path cache for the foreground drawable, the first argument of
		/// SetForegroundDrawable.
		/// </summary>
		static Delegate cb_getForegroundDrawable;
#pragma warning disable 0169
		/// <summary>
		/// Reached only by name from the Register attribute on ForegroundDrawable.
		/// </summary>
		static Delegate GetGetForegroundDrawableHandler ()
		{
			if (cb_getForegroundDrawable == null)
				cb_getForegroundDrawable = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetForegroundDrawable);
			return cb_getForegroundDrawable;
		}

		/// <summary>
		/// Wraps the Java this reference without ownership and returns the managed drawable as a
		/// new local reference.
		/// </summary>
		static IntPtr n_GetForegroundDrawable (IntPtr jnienv, IntPtr native__this)
		{
			global::Mapbox.Maps.Widgets.MyLocationViewSettings __this = global::Java.Lang.Object.GetObject<global::Mapbox.Maps.Widgets.MyLocationViewSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.ForegroundDrawable);
		}
#pragma warning restore 0169

		static IntPtr id_getForegroundDrawable;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.mapbox.mapboxsdk.maps.widgets']/class[@name='MyLocationViewSettings']/method[@name='getForegroundDrawable' and count(parameter)=0]"
		public virtual unsafe global::Android.Graphics.Drawables.Drawable ForegroundDrawable
		{
			// Maps to getForegroundDrawable with a Drawable return type.
			[global::Android.Runtime.Register ("getForegroundDrawable", "()Landroid/graphics/drawable/Drawable;", "GetGetForegroundDrawableHandler")]
			get {
				if (id_getForegroundDrawable == IntPtr.Zero)
					id_getForegroundDrawable = JNIEnv.GetMethodID (class_ref, "getForegroundDrawable", "()Landroid/graphics/drawable/Drawable;");
			try {

				// Same ownership rule as the other drawable getters: TransferLocalRef gives the
				// returned local reference to the wrapper.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (JNIEnv.CallObjectMethod  (Handle, id_getForegroundDrawable), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getForegroundDrawable", "()Landroid/graphics/drawable/Drawable;")), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
			}
		}

		/// <summary>
		/// Caches for the foreground tint color getter and setter.
		/// </summary>
		static Delegate cb_getForegroundTintColor;
		static Delegate cb_setForegroundTintColor_I;
		static IntPtr id_getForegroundTintColor;
		static IntPtr id_setForegroundTintColor_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.mapbox.mapboxsdk.maps.widgets']/class[@name='MyLocationViewSettings']/method[@name='getForegroundTintColor' and count(parameter)=0]"
		public virtual unsafe int ForegroundTintColor
		{
			// Maps to getForegroundTintColor with signature ()I.
			[global::Android.Runtime.Register ("getForegroundTintColor", "()I", "GetGetForegroundTintColorHandler")]
			get {
				if (id_getForegroundTintColor == IntPtr.Zero)
					id_getForegroundTintColor = JNIEnv.GetMethodID (class_ref, "getForegroundTintColor", "()I");
			try {

				// Virtual dispatch for an exact instance, nonvirtual against ThresholdClass for a
				// managed subclass.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod  (Handle, id_getForegroundTintColor);
				else
					return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getForegroundTintColor", "()I"));
			} finally {
			}
			}
		}

		/// <summary>
		/// Lazily creates and caches the delegate for n_GetForegroundTintColor.
		/// </summary>
		private static Delegate GetGetForegroundTintColorHandler ()
		{
			if (cb_getForegroundTintColor == null)
				cb_getForegroundTintColor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetForegroundTintColor);
			return cb_getForegroundTintColor;
		}

		/// <summary>
		/// Returns the managed foreground tint to a Java caller.
		/// </summary>
		static int n_GetForegroundTintColor (IntPtr jnienv, IntPtr native__this)
		{
			global::Mapbox.Maps.Widgets.MyLocationViewSettings __this = global::Java.Lang.Object.GetObject<global::Mapbox.Maps.Widgets.MyLocationViewSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ForegroundTintColor;
		}

		/// <summary>
		/// Lazily creates and caches the delegate for the foreground tint setter callback.
		/// </summary>
		private static Delegate GetSetForegroundTintColor_IHandler ()
		{
			if (cb_setForegroundTintColor_I == null)
				cb_setForegroundTintColor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetForegroundTintColor_I);
			return cb_setForegroundTintColor_I;
		}

		/// <summary>
		/// Forwards the int from Java to the managed setter.
		/// </summary>
		static void n_SetForegroundTintColor_I (IntPtr jnienv, IntPtr native__this, int foregroundTintColor)
		{
			global::Mapbox.Maps.Widgets.MyLocationViewSettings __this = global::Java.Lang.Object.GetObject<global::Mapbox.Maps.Widgets.MyLocationViewSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ForegroundTintColor = foregroundTintColor;
		}

		/// <summary>
		/// Delegate cache for the getBackgroundOffset callback; offset is exposed as a method
		/// returning an array, not as a property.
		/// </summary>
		static Delegate cb_getBackgroundOffset;
#pragma warning disable 0169
		/// <summary>
		/// Reached only by name from the Register attribute on GetBackgroundOffset.
		/// </summary>
		static Delegate GetGetBackgroundOffsetHandler ()
		{
			if (cb_getBackgroundOffset == null)
				cb_getBackgroundOffset = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetBackgroundOffset);
			return cb_getBackgroundOffset;
		}

		static IntPtr n_GetBackgroundOffset (IntPtr jnienv, IntPtr native__this)
		{
			global::Mapbox.Maps.Widgets.MyLocationViewSettings __this = global::Java.Lang.Object.GetObject<global::Mapbox.Maps.Widgets.MyLocationViewSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// NewArray builds a new Java int array from the managed result, so Java receives a
			// copy and not the managed array itself.
			return JNIEnv.NewArray (__this.GetBackgroundOffset ());
		}
#pragma warning restore 0169

		static IntPtr id_getBackgroundOffset;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.mapbox.mapboxsdk.maps.widgets']/class[@name='MyLocationViewSettings']/method[@name='getBackgroundOffset' and count(parameter)=0]"
		[global::Android.Runtime.Register ("getBackgroundOffset", "()[I", "GetGetBackgroundOffsetHandler")]
		public virtual unsafe int[] GetBackgroundOffset ()
		{
			if (id_getBackgroundOffset == IntPtr.Zero)
				id_getBackgroundOffset = JNIEnv.GetMethodID (class_ref, "getBackgroundOffset", "()[I");
			try {

				// GetArray copies the returned Java array into a new managed int[], taking
				// ownership of the local reference; changing the returned array does not change
				// the Java-side values.
				if (GetType () == ThresholdType)
					return (int[]) JNIEnv.GetArray (JNIEnv.CallObjectMethod  (Handle, id_getBackgroundOffset), JniHandleOwnership.TransferLocalRef, typeof (int));
				else
					return (int[]) JNIEnv.GetArray (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getBackgroundOffset", "()[I")), JniHandleOwnership.TransferLocalRef, typeof (int));
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the getPadding callback, which returns padding as an int array.
		/// </summary>
		static Delegate cb_getPadding;
#pragma warning disable 0169
		/// <summary>
		/// Reached only by name from the Register attribute on GetPadding.
		/// </summary>
		static Delegate GetGetPaddingHandler ()
		{
			if (cb_getPadding == null)
				cb_getPadding = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetPadding);
			return cb_getPadding;
		}

		/// <summary>
		/// Copies the managed padding array into a new Java int array for the caller.
		/// </summary>
		static IntPtr n_GetPadding (IntPtr jnienv, IntPtr native__this)
		{
			global::Mapbox.Maps.Widgets.MyLocationViewSettings __this = global::Java.Lang.Object.GetObject<global::Mapbox.Maps.Widgets.MyLocationViewSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.GetPadding ());
		}
#pragma warning restore 0169

		static IntPtr id_getPadding;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.mapbox.mapboxsdk.maps.widgets']/class[@name='MyLocationViewSettings']/method[@name='getPadding' and count(parameter)=0]"
		[global::Android.Runtime.Register ("getPadding", "()[I", "GetGetPaddingHandler")]
		public virtual unsafe int[] GetPadding ()
		{
			if (id_getPadding == IntPtr.Zero)
				id_getPadding = JNIEnv.GetMethodID (class_ref, "getPadding", "()[I");
			try {

				// As with GetBackgroundOffset, the Java array is copied into a new managed int[]
				// before it is returned.
				if (GetType () == ThresholdType)
					return (int[]) JNIEnv.GetArray (JNIEnv.CallObjectMethod  (Handle, id_getPadding), JniHandleOwnership.TransferLocalRef, typeof (int));
				else
					return (int[]) JNIEnv.GetArray (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getPadding", "()[I")), JniHandleOwnership.TransferLocalRef, typeof (int));
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for setBackgroundDrawable(Drawable, int[]), which sets a background
		/// drawable together with a padding array in one call.
		/// </summary>
		static Delegate cb_setBackgroundDrawable_Landroid_graphics_drawable_Drawable_arrayI;
		static IntPtr id_setBackgroundDrawable_Landroid_graphics_drawable_Drawable_arrayI;
		/// <summary>
		/// Lazily creates the four-pointer delegate: JNI env, this, the drawable reference and the
		/// int array reference.
		/// </summary>
		static Delegate GetSetBackgroundDrawable_Landroid_graphics_drawable_Drawable_arrayIHandler ()
		{
			if (cb_setBackgroundDrawable_Landroid_graphics_drawable_Drawable_arrayI == null)
				cb_setBackgroundDrawable_Landroid_graphics_drawable_Drawable_arrayI = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetBackgroundDrawable_Landroid_graphics_drawable_Drawable_arrayI);
			return cb_setBackgroundDrawable_Landroid_graphics_drawable_Drawable_arrayI;
		}

		/// <summary>
		/// Runs when Java calls setBackgroundDrawable on a managed-backed object; both arguments
		/// are wrapped with DoNotTransfer because their references belong to the Java caller.
		/// </summary>
		static void n_SetBackgroundDrawable_Landroid_graphics_drawable_Drawable_arrayI (IntPtr jnienv, IntPtr native__this, IntPtr native__backgroundDrawable, IntPtr native__padding)
		{
			global::Mapbox.Maps.Widgets.MyLocationViewSettings __this = global::Java.Lang.Object.GetObject<global::Mapbox.Maps.Widgets.MyLocationViewSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.Drawables.Drawable p0 = global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (native__backgroundDrawable, JniHandleOwnership.DoNotTransfer);
			// The Java int array is copied into a managed int[] before the call, so the managed
			// method works on a copy.
			int[] p1 = (int[]) JNIEnv.GetArray (native__padding, JniHandleOwnership.DoNotTransfer, typeof (int));
			__this.SetBackgroundDrawable (p0, p1);
			// After the call, the managed array is copied back into the Java array, so element
			// changes the managed method made reach the Java caller; when the managed array is
			// null there is nothing to copy.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native__padding);
		}

		/// <summary>
		/// Callback cache for setForegroundDrawable(Drawable, Drawable), which takes the foreground
		/// drawable and the bearing drawable together.
		/// </summary>
		static Delegate cb_setForegroundDrawable_Landroid_graphics_drawable_Drawable_Landroid_graphics_drawable_Drawable_;
		static IntPtr id_setForegroundDrawable_Landroid_graphics_drawable_Drawable_Landroid_graphics_drawable_Drawable_;
		/// <summary>
		/// Lazily creates and caches the delegate taking JNI env, this and the two drawable
		/// references.
		/// </summary>
		static Delegate GetSetForegroundDrawable_Landroid_graphics_drawable_Drawable_Landroid_graphics_drawable_Drawable_Handler ()
		{
			if (cb_setForegroundDrawable_Landroid_graphics_drawable_Drawable_Landroid_graphics_drawable_Drawable_ == null)
				cb_setForegroundDrawable_Landroid_graphics_drawable_Drawable_Landroid_graphics_drawable_Drawable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetForegroundDrawable_Landroid_graphics_drawable_Drawable_Landroid_graphics_drawable_Drawable_);
			return cb_setForegroundDrawable_Landroid_graphics_drawable_Drawable_Landroid_graphics_drawable_Drawable_;
		}

		/// <summary>
		/// Wraps both incoming drawable references without taking ownership and passes them,
		/// foreground first and bearing second, to the managed SetForegroundDrawable.
		/// </summary>
		static void n_SetForegroundDrawable_Landroid_graphics_drawable_Drawable_Landroid_graphics_drawable_Drawable_ (IntPtr jnienv, IntPtr native__this, IntPtr native__foregroundDrawable, IntPtr native__foregroundBearingDrawable)
		{
			global::Mapbox.Maps.Widgets.MyLocationViewSettings __this = global::Java.Lang.Object.GetObject<global::Mapbox.Maps.Widgets.MyLocationViewSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.Drawables.Drawable p0 = global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (native__foregroundDrawable, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.Drawables.Drawable p1 = global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (native__foregroundBearingDrawable, JniHandleOwnership.DoNotTransfer);
			__this.SetForegroundDrawable (p0, p1);
		}

		/// <summary>
		/// Callback cache for setPadding(int, int, int, int).
		/// </summary>
		static Delegate cb_setPadding_IIII;
		static IntPtr id_setPadding_IIII;
		/// <summary>
		/// Lazily creates and caches the delegate carrying JNI env, this and the four int
		/// arguments.
		/// </summary>
		static Delegate GetSetPadding_IIIIHandler ()
		{
			if (cb_setPadding_IIII == null)
				cb_setPadding_IIII = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, int, int, int>) n_SetPadding_IIII);
			return cb_setPadding_IIII;
		}

		/// <summary>
		/// Passes the four values from Java unchanged, in left, top, right, bottom order, to the
		/// managed SetPadding.
		/// </summary>
		static void n_SetPadding_IIII (IntPtr jnienv, IntPtr native__this, int left, int top, int right, int bottom)
		{
			global::Mapbox.Maps.Widgets.MyLocationViewSettings __this = global::Java.Lang.Object.GetObject<global::Mapbox.Maps.Widgets.MyLocationViewSettings> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetPadding (left, top, right, bottom);
		}

	}
}
