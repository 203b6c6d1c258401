/*
 * Binds the Java MarkerViewManager class of the Mapbox Android SDK, and its nested
 * ImageMarkerViewAdapter and ViewHolder classes, to C# over JNI. Calls from C# resolve the Java
 * class and method IDs once, cache them in static fields, and invoke the Java method on this
 * object's Handle. Calls from Java arrive through static n_ callbacks. Each handler getter builds
 * a native-callable delegate on first use and caches it in a cb_ field, and each callback turns
 * raw JNI handles back into managed wrappers before forwarding to the matching instance member.
 * The MarkerViewClick event is layered on SetOnMarkerViewClickListener, so several C# handlers
 * share one listener object.
 */
using System;
using System.Collections.Generic;
using System.Runtime;
using System.Collections;
using Android.Runtime;
using Java.Interop;

namespace Mapbox.Annotations {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.mapbox.mapboxsdk.annotations']/class[@name='MarkerViewManager']"
	[global::Android.Runtime.Register ("com/mapbox/mapboxsdk/annotations/MarkerViewManager", DoNotGenerateAcw=true)]
	public partial class MarkerViewManager : global::Java.Lang.Object {
		/// <summary>
		/// Cached JNI reference to the Java class, filled on the first read of class_ref. The new
		/// modifier hides the inherited field of the same name, so this class keeps its own cache.
		/// </summary>
		internal static new IntPtr java_class_handle;

		/// <summary>
		/// Wraps an existing Java instance. transfer tells the base class whether to take over,
		/// copy or leave the given JNI reference, which lets the runtime build this wrapper when a
		/// Java object of this class crosses into C#.
		/// </summary>
		protected MarkerViewManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		internal static IntPtr class_ref {
			get {
				// JNIEnv.FindClass takes the cache by ref and fills it on the first call, so later
				// reads reuse the stored class reference instead of searching again.
				return JNIEnv.FindClass ("com/mapbox/mapboxsdk/annotations/MarkerViewManager", ref java_class_handle);
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.mapbox.mapboxsdk.annotations']/class[@name='MarkerViewManager']"
		protected override IntPtr ThresholdClass {
			// Reports the Java class that the bound members treat as their own. Together with
			// ThresholdType, it decides whether a call uses virtual or nonvirtual JNI dispatch.
			get { return class_ref; }
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.mapbox.mapboxsdk.annotations']/class[@name='MarkerViewManager']"
		protected override global::System.Type ThresholdType {
			// When GetType() equals this type, the object is a plain wrapper and Java virtual
			// dispatch is used. Any managed subclass has a different runtime type, which switches
			// members to nonvirtual calls against ThresholdClass.
			get { return typeof (MarkerViewManager); }
		}

		/// <summary>
		/// Holds the delegate Java uses to call back into MarkerViewAdapters. It stays null until
		/// the handler getter below first runs.
		/// </summary>
		static Delegate cb_getMarkerViewAdapters;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on the MarkerViewAdapters getter. The runtime looks it
		/// up by that name when wiring Java calls of getMarkerViewAdapters to a managed override.
		/// </summary>
		static Delegate GetGetMarkerViewAdaptersHandler ()
		{
			// Created once and reused afterwards. JNINativeWrapper.CreateDelegate wraps
			// n_GetMarkerViewAdapters in a delegate the runtime can hand to native code.
			if (cb_getMarkerViewAdapters == null)
				cb_getMarkerViewAdapters = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetMarkerViewAdapters);
			return cb_getMarkerViewAdapters;
		}

		/// <summary>
		/// Entry point from Java. jnienv and native__this are raw JNI pointers, and the return
		/// value must be a JNI reference rather than a managed object.
		/// </summary>
		static IntPtr n_GetMarkerViewAdapters (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer finds or creates the managed wrapper without taking ownership of
			// native__this, which still belongs to the calling Java frame.
			global::Mapbox.Annotations.MarkerViewManager __this = global::Java.Lang.Object.GetObject<global::Mapbox.Annotations.MarkerViewManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Reads the managed property, which may be an override, and converts the resulting
			// IList into a Java list handed back as a new local reference.
			return global::Android.Runtime.JavaList<global::Mapbox.Maps.MapboxMap.MarkerViewAdapter>.ToLocalJniHandle (__this.MarkerViewAdapters);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for getMarkerViewAdapters on this class, looked up on first use. Zero means it
		/// has not been resolved yet.
		/// </summary>
		static IntPtr id_getMarkerViewAdapters;
		/// <summary>
		/// Each read calls into Java again and wraps the returned java.util.List; nothing is stored
		/// on the managed side between reads.
		/// </summary>
		public virtual unsafe global::System.Collections.Generic.IList<global::Mapbox.Maps.MapboxMap.MarkerViewAdapter> MarkerViewAdapters {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.mapbox.mapboxsdk.annotations']/class[@name='MarkerViewManager']/method[@name='getMarkerViewAdapters' and count(parameter)=0]"
			[Register ("getMarkerViewAdapters", "()Ljava/util/List;", "GetGetMarkerViewAdaptersHandler")]
			get {
				// The cached ID serves only the virtual branch. The nonvirtual branch looks its ID
				// up again on every call instead of using this cache.
				if (id_getMarkerViewAdapters == IntPtr.Zero)
					id_getMarkerViewAdapters = JNIEnv.GetMethodID (class_ref, "getMarkerViewAdapters", "()Ljava/util/List;");
				try {

					// Exact-type instances use a virtual call with the cached ID. A managed
					// subclass instead calls the Java implementation nonvirtually, so an override
					// that calls base.MarkerViewAdapters reaches the Java code instead of being
					// routed back to itself. In both branches, TransferLocalRef hands the returned
					// local reference to the JavaList wrapper, which then becomes responsible for
					// releasing it.
					if (GetType () == ThresholdType)
						return global::Android.Runtime.JavaList<global::Mapbox.Maps.MapboxMap.MarkerViewAdapter>.FromJniHandle (JNIEnv.CallObjectMethod  (Handle, id_getMarkerViewAdapters), JniHandleOwnership.TransferLocalRef);
					else
						return global::Android.Runtime.JavaList<global::Mapbox.Maps.MapboxMap.MarkerViewAdapter>.FromJniHandle (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getMarkerViewAdapters", "()Ljava/util/List;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached callback delegate for Java calls of addMarkerViewAdapter. The suffix spells out
		/// the Java parameter type, so overloads get distinct fields.
		/// </summary>
		static Delegate cb_addMarkerViewAdapter_Lcom_mapbox_mapboxsdk_maps_MapboxMap_MarkerViewAdapter_;
#pragma warning disable 0169
		static Delegate GetAddMarkerViewAdapter_Lcom_mapbox_mapboxsdk_maps_MapboxMap_MarkerViewAdapter_Handler ()
		{
			// Same lazy pattern as the other handlers: the delegate is built on the first request,
			// and the stored field is returned on every later one.
			if (cb_addMarkerViewAdapter_Lcom_mapbox_mapboxsdk_maps_MapboxMap_MarkerViewAdapter_ == null)
				cb_addMarkerViewAdapter_Lcom_mapbox_mapboxsdk_maps_MapboxMap_MarkerViewAdapter_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AddMarkerViewAdapter_Lcom_mapbox_mapboxsdk_maps_MapboxMap_MarkerViewAdapter_);
			return cb_addMarkerViewAdapter_Lcom_mapbox_mapboxsdk_maps_MapboxMap_MarkerViewAdapter_;
		}

		/// <summary>
		/// Converts both the manager handle and the adapter handle into managed wrappers without
		/// taking ownership. It then passes the call to the managed AddMarkerViewAdapter, which may
		/// be overridden.
		/// </summary>
		static void n_AddMarkerViewAdapter_Lcom_mapbox_mapboxsdk_maps_MapboxMap_MarkerViewAdapter_ (IntPtr jnienv, IntPtr native__this, IntPtr native__markerViewAdapter)
		{
			global::Mapbox.Annotations.MarkerViewManager __this = global::Java.Lang.Object.GetObject<global::Mapbox.Annotations.MarkerViewManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Mapbox.Maps.MapboxMap.MarkerViewAdapter p0 = global::Java.Lang.Object.GetObject<global::Mapbox.Maps.MapboxMap.MarkerViewAdapter> (native__markerViewAdapter, JniHandleOwnership.DoNotTransfer);
			__this.AddMarkerViewAdapter (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Callback delegate for animateAlpha, whose Java signature takes a MarkerView and a float,
		/// as the trailing F in the name records.
		/// </summary>
		static Delegate cb_animateAlpha_Lcom_mapbox_mapboxsdk_annotations_MarkerView_F;
#pragma warning disable 0169
		static Delegate GetAnimateAlpha_Lcom_mapbox_mapboxsdk_annotations_MarkerView_FHandler ()
		{
			if (cb_animateAlpha_Lcom_mapbox_mapboxsdk_annotations_MarkerView_F == null)
				cb_animateAlpha_Lcom_mapbox_mapboxsdk_annotations_MarkerView_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, float>) n_AnimateAlpha_Lcom_mapbox_mapboxsdk_annotations_MarkerView_F);
			return cb_animateAlpha_Lcom_mapbox_mapboxsdk_annotations_MarkerView_F;
		}

		/// <summary>
		/// The float alpha crosses JNI by value, so only the marker handle needs converting into a
		/// managed MarkerView before AnimateAlpha runs.
		/// </summary>
		static void n_AnimateAlpha_Lcom_mapbox_mapboxsdk_annotations_MarkerView_F (IntPtr jnienv, IntPtr native__this, IntPtr native__marker, float alpha)
		{
			global::Mapbox.Annotations.MarkerViewManager __this = global::Java.Lang.Object.GetObject<global::Mapbox.Annotations.MarkerViewManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Mapbox.Annotations.MarkerView p0 = global::Java.Lang.Object.GetObject<global::Mapbox.Annotations.MarkerView> (native__marker, JniHandleOwnership.DoNotTransfer);
			__this.AnimateAlpha (p0, alpha);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for Java calls of animateRotation(MarkerView, float).
		/// </summary>
		static Delegate cb_animateRotation_Lcom_mapbox_mapboxsdk_annotations_MarkerView_F;
#pragma warning disable 0169
		static Delegate GetAnimateRotation_Lcom_mapbox_mapboxsdk_annotations_MarkerView_FHandler ()
		{
			if (cb_animateRotation_Lcom_mapbox_mapboxsdk_annotations_MarkerView_F == null)
				cb_animateRotation_Lcom_mapbox_mapboxsdk_annotations_MarkerView_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, float>) n_AnimateRotation_Lcom_mapbox_mapboxsdk_annotations_MarkerView_F);
			return cb_animateRotation_Lcom_mapbox_mapboxsdk_annotations_MarkerView_F;
		}

		/// <summary>
		/// rotation arrives as a plain float and is passed on unchanged. The marker handle is
		/// wrapped with DoNotTransfer because the reference still belongs to Java.
		/// </summary>
		static void n_AnimateRotation_Lcom_mapbox_mapboxsdk_annotations_MarkerView_F (IntPtr jnienv, IntPtr native__this, IntPtr native__marker, float rotation)
		{
			global::Mapbox.Annotations.MarkerViewManager __this = global::Java.Lang.Object.GetObject<global::Mapbox.Annotations.MarkerViewManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Mapbox.Annotations.MarkerView p0 = global::Java.Lang.Object.GetObject<global::Mapbox.Annotations.MarkerView> (native__marker, JniHandleOwnership.DoNotTransfer);
			__this.AnimateRotation (p0, rotation);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for animateVisible. The trailing Z in the name is the JNI code for a
		/// boolean parameter.
		/// </summary>
		static Delegate cb_animateVisible_Lcom_mapbox_mapboxsdk_annotations_MarkerView_Z;
#pragma warning disable 0169
		static Delegate GetAnimateVisible_Lcom_mapbox_mapboxsdk_annotations_MarkerView_ZHandler ()
		{
			if (cb_animateVisible_Lcom_mapbox_mapboxsdk_annotations_MarkerView_Z == null)
				cb_animateVisible_Lcom_mapbox_mapboxsdk_annotations_MarkerView_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, bool>) n_AnimateVisible_Lcom_mapbox_mapboxsdk_annotations_MarkerView_Z);
			return cb_animateVisible_Lcom_mapbox_mapboxsdk_annotations_MarkerView_Z;
		}

		/// <summary>
		/// The boolean arrives as a managed bool, so AnimateVisible receives visible directly
		/// alongside the wrapped marker.
		/// </summary>
		static void n_AnimateVisible_Lcom_mapbox_mapboxsdk_annotations_MarkerView_Z (IntPtr jnienv, IntPtr native__this, IntPtr native__marker, bool visible)
		{
			global::Mapbox.Annotations.MarkerViewManager __this = global::Java.Lang.Object.GetObject<global::Mapbox.Annotations.MarkerViewManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Mapbox.Annotations.MarkerView p0 = global::Java.Lang.Object.GetObject<global::Mapbox.Annotations.MarkerView> (native__marker, JniHandleOwnership.DoNotTransfer);
			__this.AnimateVisible (p0, visible);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for Java calls of deselect(MarkerView).
		/// </summary>
		static Delegate cb_deselect_Lcom_mapbox_mapboxsdk_annotations_MarkerView_;
#pragma warning disable 0169
		static Delegate GetDeselect_Lcom_mapbox_mapboxsdk_annotations_MarkerView_Handler ()
		{
			if (cb_deselect_Lcom_mapbox_mapboxsdk_annotations_MarkerView_ == null)
				cb_deselect_Lcom_mapbox_mapboxsdk_annotations_MarkerView_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Deselect_Lcom_mapbox_mapboxsdk_annotations_MarkerView_);
			return cb_deselect_Lcom_mapbox_mapboxsdk_annotations_MarkerView_;
		}

		/// <summary>
		/// Wraps the marker and forwards to Deselect; nothing is returned to Java.
		/// </summary>
		static void n_Deselect_Lcom_mapbox_mapboxsdk_annotations_MarkerView_ (IntPtr jnienv, IntPtr native__this, IntPtr native__marker)
		{
			global::Mapbox.Annotations.MarkerViewManager __this = global::Java.Lang.Object.GetObject<global::Mapbox.Annotations.MarkerViewManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Mapbox.Annotations.MarkerView p0 = global::Java.Lang.Object.GetObject<global::Mapbox.Annotations.MarkerView> (native__marker, JniHandleOwnership.DoNotTransfer);
			__this.Deselect (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for ensureInfoWindowOffset(MarkerView).
		/// </summary>
		static Delegate cb_ensureInfoWindowOffset_Lcom_mapbox_mapboxsdk_annotations_MarkerView_;
#pragma warning disable 0169
		static Delegate GetEnsureInfoWindowOffset_Lcom_mapbox_mapboxsdk_annotations_MarkerView_Handler ()
		{
			if (cb_ensureInfoWindowOffset_Lcom_mapbox_mapboxsdk_annotations_MarkerView_ == null)
				cb_ensureInfoWindowOffset_Lcom_mapbox_mapboxsdk_annotations_MarkerView_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_EnsureInfoWindowOffset_Lcom_mapbox_mapboxsdk_annotations_MarkerView_);
			return cb_ensureInfoWindowOffset_Lcom_mapbox_mapboxsdk_annotations_MarkerView_;
		}

		/// <summary>
		/// Forwards to EnsureInfoWindowOffset after wrapping the marker handle. Ownership of both
		/// incoming references stays with Java.
		/// </summary>
		static void n_EnsureInfoWindowOffset_Lcom_mapbox_mapboxsdk_annotations_MarkerView_ (IntPtr jnienv, IntPtr native__this, IntPtr native__marker)
		{
			global::Mapbox.Annotations.MarkerViewManager __this = global::Java.Lang.Object.GetObject<global::Mapbox.Annotations.MarkerViewManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Mapbox.Annotations.MarkerView p0 = global::Java.Lang.Object.GetObject<global::Mapbox.Annotations.MarkerView> (native__marker, JniHandleOwnership.DoNotTransfer);
			__this.EnsureInfoWindowOffset (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for getView(MarkerView). Unlike most callbacks here it returns an object
		/// handle, so its delegate type ends in IntPtr.
		/// </summary>
		static Delegate cb_getView_Lcom_mapbox_mapboxsdk_annotations_MarkerView_;
#pragma warning disable 0169
		static Delegate GetGetView_Lcom_mapbox_mapboxsdk_annotations_MarkerView_Handler ()
		{
			if (cb_getView_Lcom_mapbox_mapboxsdk_annotations_MarkerView_ == null)
				cb_getView_Lcom_mapbox_mapboxsdk_annotations_MarkerView_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetView_Lcom_mapbox_mapboxsdk_annotations_MarkerView_);
			return cb_getView_Lcom_mapbox_mapboxsdk_annotations_MarkerView_;
		}

		/// <summary>
		/// Returns the managed View converted back into something Java can hold.
		/// </summary>
		static IntPtr n_GetView_Lcom_mapbox_mapboxsdk_annotations_MarkerView_ (IntPtr jnienv, IntPtr native__this, IntPtr native__marker)
		{
			global::Mapbox.Annotations.MarkerViewManager __this = global::Java.Lang.Object.GetObject<global::Mapbox.Annotations.MarkerViewManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Mapbox.Annotations.MarkerView p0 = global::Java.Lang.Object.GetObject<global::Mapbox.Annotations.MarkerView> (native__marker, JniHandleOwnership.DoNotTransfer);
			// JNIEnv.ToLocalJniHandle creates a new local reference to the View's Java object, and
			// that reference is the value Java receives.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetView (p0));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for the parameterless invalidateViewMarkersInBounds.
		/// </summary>
		static Delegate cb_invalidateViewMarkersInBounds;
#pragma warning disable 0169
		static Delegate GetInvalidateViewMarkersInBoundsHandler ()
		{
			if (cb_invalidateViewMarkersInBounds == null)
				cb_invalidateViewMarkersInBounds = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_InvalidateViewMarkersInBounds);
			return cb_invalidateViewMarkersInBounds;
		}

		/// <summary>
		/// Only the receiver needs converting, since the Java method takes no arguments.
		/// </summary>
		static void n_InvalidateViewMarkersInBounds (IntPtr jnienv, IntPtr native__this)
		{
			global::Mapbox.Annotations.MarkerViewManager __this = global::Java.Lang.Object.GetObject<global::Mapbox.Annotations.MarkerViewManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.InvalidateViewMarkersInBounds ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for invalidateViewMarkersInBounds()V, resolved on the first call.
		/// </summary>
		static IntPtr id_invalidateViewMarkersInBounds;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.mapbox.mapboxsdk.annotations']/class[@name='MarkerViewManager']/method[@name='invalidateViewMarkersInBounds' and count(parameter)=0]"
		[Register ("invalidateViewMarkersInBounds", "()V", "GetInvalidateViewMarkersInBoundsHandler")]
		public virtual unsafe void InvalidateViewMarkersInBounds ()
		{
			// Lazy lookup against class_ref. The ()V signature must match the Java method exactly,
			// or the lookup fails.
			if (id_invalidateViewMarkersInBounds == IntPtr.Zero)
				id_invalidateViewMarkersInBounds = JNIEnv.GetMethodID (class_ref, "invalidateViewMarkersInBounds", "()V");
			try {

				// Same dispatch rule as MarkerViewAdapters. Exact-type wrappers get a virtual
				// call. Managed subclasses get a nonvirtual call into the Java body, so an
				// override that calls base does not recurse through Java's virtual dispatch.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_invalidateViewMarkersInBounds);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "invalidateViewMarkersInBounds", "()V"));
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for Java calls of removeMarkerView(MarkerView).
		/// </summary>
		static Delegate cb_removeMarkerView_Lcom_mapbox_mapboxsdk_annotations_MarkerView_;
#pragma warning disable 0169
		static Delegate GetRemoveMarkerView_Lcom_mapbox_mapboxsdk_annotations_MarkerView_Handler ()
		{
			if (cb_removeMarkerView_Lcom_mapbox_mapboxsdk_annotations_MarkerView_ == null)
				cb_removeMarkerView_Lcom_mapbox_mapboxsdk_annotations_MarkerView_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_RemoveMarkerView_Lcom_mapbox_mapboxsdk_annotations_MarkerView_);
			return cb_removeMarkerView_Lcom_mapbox_mapboxsdk_annotations_MarkerView_;
		}

		/// <summary>
		/// Wraps the marker handle and forwards to RemoveMarkerView.
		/// </summary>
		static void n_RemoveMarkerView_Lcom_mapbox_mapboxsdk_annotations_MarkerView_ (IntPtr jnienv, IntPtr native__this, IntPtr native__marker)
		{
			global::Mapbox.Annotations.MarkerViewManager __this = global::Java.Lang.Object.GetObject<global::Mapbox.Annotations.MarkerViewManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Mapbox.Annotations.MarkerView p0 = global::Java.Lang.Object.GetObject<global::Mapbox.Annotations.MarkerView> (native__marker, JniHandleOwnership.DoNotTransfer);
			__this.RemoveMarkerView (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for the parameterless scheduleViewMarkerInvalidation.
		/// </summary>
		static Delegate cb_scheduleViewMarkerInvalidation;
#pragma warning disable 0169
		static Delegate GetScheduleViewMarkerInvalidationHandler ()
		{
			if (cb_scheduleViewMarkerInvalidation == null)
				cb_scheduleViewMarkerInvalidation = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ScheduleViewMarkerInvalidation);
			return cb_scheduleViewMarkerInvalidation;
		}

		/// <summary>
		/// Forwards a Java call of scheduleViewMarkerInvalidation to the managed member, which may
		/// be a subclass override.
		/// </summary>
		static void n_ScheduleViewMarkerInvalidation (IntPtr jnienv, IntPtr native__this)
		{
			global::Mapbox.Annotations.MarkerViewManager __this = global::Java.Lang.Object.GetObject<global::Mapbox.Annotations.MarkerViewManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ScheduleViewMarkerInvalidation ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for scheduleViewMarkerInvalidation()V, zero until the first call.
		/// </summary>
		static IntPtr id_scheduleViewMarkerInvalidation;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.mapbox.mapboxsdk.annotations']/class[@name='MarkerViewManager']/method[@name='scheduleViewMarkerInvalidation' and count(parameter)=0]"
		[Register ("scheduleViewMarkerInvalidation", "()V", "GetScheduleViewMarkerInvalidationHandler")]
		public virtual unsafe void ScheduleViewMarkerInvalidation ()
		{
			// Resolved against class_ref, the cached Java class, on the first invocation only.
			if (id_scheduleViewMarkerInvalidation == IntPtr.Zero)
				id_scheduleViewMarkerInvalidation = JNIEnv.GetMethodID (class_ref, "scheduleViewMarkerInvalidation", "()V");
			try {

				// Exact-type wrappers get a virtual call. For subclasses the call is nonvirtual,
				// and the method ID is looked up again from ThresholdClass on each call rather
				// than taken from the cache.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_scheduleViewMarkerInvalidation);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "scheduleViewMarkerInvalidation", "()V"));
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for the one-argument Java select(MarkerView) overload.
		/// </summary>
		static Delegate cb_select_Lcom_mapbox_mapboxsdk_annotations_MarkerView_;
#pragma warning disable 0169
		static Delegate GetSelect_Lcom_mapbox_mapboxsdk_annotations_MarkerView_Handler ()
		{
			if (cb_select_Lcom_mapbox_mapboxsdk_annotations_MarkerView_ == null)
				cb_select_Lcom_mapbox_mapboxsdk_annotations_MarkerView_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Select_Lcom_mapbox_mapboxsdk_annotations_MarkerView_);
			return cb_select_Lcom_mapbox_mapboxsdk_annotations_MarkerView_;
		}

		/// <summary>
		/// Wraps the marker and forwards to the one-argument Select.
		/// </summary>
		static void n_Select_Lcom_mapbox_mapboxsdk_annotations_MarkerView_ (IntPtr jnienv, IntPtr native__this, IntPtr native__marker)
		{
			global::Mapbox.Annotations.MarkerViewManager __this = global::Java.Lang.Object.GetObject<global::Mapbox.Annotations.MarkerViewManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Mapbox.Annotations.MarkerView p0 = global::Java.Lang.Object.GetObject<global::Mapbox.Annotations.MarkerView> (native__marker, JniHandleOwnership.DoNotTransfer);
			__this.Select (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for the three-argument select overload, which takes a MarkerView, an
		/// Android View and a MarkerViewAdapter. The long field name keeps it apart from the
		/// one-argument overload above.
		/// </summary>
		static Delegate cb_select_Lcom_mapbox_mapboxsdk_annotations_MarkerView_Landroid_view_View_Lcom_mapbox_mapboxsdk_maps_MapboxMap_MarkerViewAdapter_;
#pragma warning disable 0169
		static Delegate GetSelect_Lcom_mapbox_mapboxsdk_annotations_MarkerView_Landroid_view_View_Lcom_mapbox_mapboxsdk_maps_MapboxMap_MarkerViewAdapter_Handler ()
		{
			if (cb_select_Lcom_mapbox_mapboxsdk_annotations_MarkerView_Landroid_view_View_Lcom_mapbox_mapboxsdk_maps_MapboxMap_MarkerViewAdapter_ == null)
				cb_select_Lcom_mapbox_mapboxsdk_annotations_MarkerView_Landroid_view_View_Lcom_mapbox_mapboxsdk_maps_MapboxMap_MarkerViewAdapter_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Select_Lcom_mapbox_mapboxsdk_annotations_MarkerView_Landroid_view_View_Lcom_mapbox_mapboxsdk_maps_MapboxMap_MarkerViewAdapter_);
			return cb_select_Lcom_mapbox_mapboxsdk_annotations_MarkerView_Landroid_view_View_Lcom_mapbox_mapboxsdk_maps_MapboxMap_MarkerViewAdapter_;
		}

		/// <summary>
		/// Each of the three object handles is wrapped separately with DoNotTransfer before the
		/// three-argument Select runs.
		/// </summary>
		static void n_Select_Lcom_mapbox_mapboxsdk_annotations_MarkerView_Landroid_view_View_Lcom_mapbox_mapboxsdk_maps_MapboxMap_MarkerViewAdapter_ (IntPtr jnienv, IntPtr native__this, IntPtr native__marker, IntPtr native__convertView, IntPtr native__adapter)
		{
			global::Mapbox.Annotations.MarkerViewManager __this = global::Java.Lang.Object.GetObject<global::Mapbox.Annotations.MarkerViewManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Mapbox.Annotations.MarkerView p0 = global::Java.Lang.Object.GetObject<global::Mapbox.Annotations.MarkerView> (native__marker, JniHandleOwnership.DoNotTransfer);
			// The View handle is wrapped as Android.Views.View, the type passed on as the second
			// argument of Select.
			global::Android.Views.View p1 = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native__convertView, JniHandleOwnership.DoNotTransfer);
			global::Mapbox.Maps.MapboxMap.MarkerViewAdapter p2 = global::Java.Lang.Object.GetObject<global::Mapbox.Maps.MapboxMap.MarkerViewAdapter> (native__adapter, JniHandleOwnership.DoNotTransfer);
			__this.Select (p0, p1, p2);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate through which Java can call setOnMarkerViewClickListener on a managed
		/// subclass.
		/// </summary>
		static Delegate cb_setOnMarkerViewClickListener_Lcom_mapbox_mapboxsdk_maps_MapboxMap_OnMarkerViewClickListener_;
#pragma warning disable 0169
		static Delegate GetSetOnMarkerViewClickListener_Lcom_mapbox_mapboxsdk_maps_MapboxMap_OnMarkerViewClickListener_Handler ()
		{
			if (cb_setOnMarkerViewClickListener_Lcom_mapbox_mapboxsdk_maps_MapboxMap_OnMarkerViewClickListener_ == null)
				cb_setOnMarkerViewClickListener_Lcom_mapbox_mapboxsdk_maps_MapboxMap_OnMarkerViewClickListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetOnMarkerViewClickListener_Lcom_mapbox_mapboxsdk_maps_MapboxMap_OnMarkerViewClickListener_);
			return cb_setOnMarkerViewClickListener_Lcom_mapbox_mapboxsdk_maps_MapboxMap_OnMarkerViewClickListener_;
		}

		/// <summary>
		/// The listener handle is wrapped as the managed IOnMarkerViewClickListener interface
		/// before SetOnMarkerViewClickListener is called.
		/// </summary>
		static void n_SetOnMarkerViewClickListener_Lcom_mapbox_mapboxsdk_maps_MapboxMap_OnMarkerViewClickListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native__listener)
		{
			global::Mapbox.Annotations.MarkerViewManager __this = global::Java.Lang.Object.GetObject<global::Mapbox.Annotations.MarkerViewManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Mapbox.Maps.MapboxMap.IOnMarkerViewClickListener p0 = global::Java.Lang.Object.GetObject<global::Mapbox.Maps.MapboxMap.IOnMarkerViewClickListener> (native__listener, JniHandleOwnership.DoNotTransfer);
			__this.SetOnMarkerViewClickListener (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for setTilt(float).
		/// </summary>
		static Delegate cb_setTilt_F;
#pragma warning disable 0169
		static Delegate GetSetTilt_FHandler ()
		{
			if (cb_setTilt_F == null)
				cb_setTilt_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetTilt_F);
			return cb_setTilt_F;
		}

		/// <summary>
		/// tilt is a float passed straight through; only the receiver handle is converted.
		/// </summary>
		static void n_SetTilt_F (IntPtr jnienv, IntPtr native__this, float tilt)
		{
			global::Mapbox.Annotations.MarkerViewManager __this = global::Java.Lang.Object.GetObject<global::Mapbox.Annotations.MarkerViewManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetTilt (tilt);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for the parameterless update.
		/// </summary>
		static Delegate cb_update;
#pragma warning disable 0169
		static Delegate GetUpdateHandler ()
		{
			if (cb_update == null)
				cb_update = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Update);
			return cb_update;
		}

		/// <summary>
		/// Forwards a Java call of update to the managed Update, which may be overridden.
		/// </summary>
		static void n_Update (IntPtr jnienv, IntPtr native__this)
		{
			global::Mapbox.Annotations.MarkerViewManager __this = global::Java.Lang.Object.GetObject<global::Mapbox.Annotations.MarkerViewManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Update ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for update()V, resolved on the first call.
		/// </summary>
		static IntPtr id_update;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.mapbox.mapboxsdk.annotations']/class[@name='MarkerViewManager']/method[@name='update' and count(parameter)=0]"
		[Register ("update", "()V", "GetUpdateHandler")]
		public virtual unsafe void Update ()
		{
			if (id_update == IntPtr.Zero)
				id_update = JNIEnv.GetMethodID (class_ref, "update", "()V");
			try {

				// Exact-type wrappers get a virtual call. Managed subclasses get a nonvirtual call
				// into the Java body, so base.Update from an override reaches Java rather than
				// looping back.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_update);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "update", "()V"));
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for updateIcon(MarkerView).
		/// </summary>
		static Delegate cb_updateIcon_Lcom_mapbox_mapboxsdk_annotations_MarkerView_;
#pragma warning disable 0169
		static Delegate GetUpdateIcon_Lcom_mapbox_mapboxsdk_annotations_MarkerView_Handler ()
		{
			if (cb_updateIcon_Lcom_mapbox_mapboxsdk_annotations_MarkerView_ == null)
				cb_updateIcon_Lcom_mapbox_mapboxsdk_annotations_MarkerView_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_UpdateIcon_Lcom_mapbox_mapboxsdk_annotations_MarkerView_);
			return cb_updateIcon_Lcom_mapbox_mapboxsdk_annotations_MarkerView_;
		}

		/// <summary>
		/// Wraps the marker view handle and forwards to UpdateIcon.
		/// </summary>
		static void n_UpdateIcon_Lcom_mapbox_mapboxsdk_annotations_MarkerView_ (IntPtr jnienv, IntPtr native__this, IntPtr native__markerView)
		{
			global::Mapbox.Annotations.MarkerViewManager __this = global::Java.Lang.Object.GetObject<global::Mapbox.Annotations.MarkerViewManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Mapbox.Annotations.MarkerView p0 = global::Java.Lang.Object.GetObject<global::Mapbox.Annotations.MarkerView> (native__markerView, JniHandleOwnership.DoNotTransfer);
			__this.UpdateIcon (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Weak reference to the listener implementor shared by all MarkerViewClick handlers.
		/// Because it is weak, this wrapper does not by itself keep the implementor alive.
		/// </summary>
		WeakReference weak_implementor_SetOnMarkerViewClickListener;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.mapbox.mapboxsdk.annotations']/class[@name='MarkerViewManager']/method[@name='setOnMarkerViewClickListener' and count(parameter)=1 and parameter[1][@type='com.mapbox.mapboxsdk.maps.MapboxMap.OnMarkerViewClickListener']]"
		public event EventHandler<global::Mapbox.Maps.MapboxMap.MarkerViewClickEventArgs> MarkerViewClick {
			add {
				// AddEventHandler reuses the implementor held in the weak reference. If there is
				// none, it creates one with __CreateIOnMarkerViewClickListenerImplementor and
				// registers it through SetOnMarkerViewClickListener. The new handler is then
				// chained onto the implementor's Handler delegate, so several subscribers share
				// one listener.
				global::Java.Interop.EventHelper.AddEventHandler<global::Mapbox.Maps.MapboxMap.IOnMarkerViewClickListener, global::Mapbox.Maps.MapboxMap.IOnMarkerViewClickListenerImplementor>(ref weak_implementor_SetOnMarkerViewClickListener, __CreateIOnMarkerViewClickListenerImplementor, SetOnMarkerViewClickListener, (__h) => __h.Handler += value);
			}
			remove {
				// Unhooks the handler from the implementor. Once __IsEmpty reports that no
				// handlers are left, the listener is cleared with
				// SetOnMarkerViewClickListener(null), so Java no longer calls an implementor that
				// has nothing to notify.
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Mapbox.Maps.MapboxMap.IOnMarkerViewClickListener, global::Mapbox.Maps.MapboxMap.IOnMarkerViewClickListenerImplementor>(ref weak_implementor_SetOnMarkerViewClickListener, global::Mapbox.Maps.MapboxMap.IOnMarkerViewClickListenerImplementor.__IsEmpty, __v => SetOnMarkerViewClickListener (null), (__h) => __h.Handler -= value);
			}
		}

		/// <summary>
		/// Factory passed to AddEventHandler. The implementor is constructed with this manager as
		/// its argument.
		/// </summary>
		global::Mapbox.Maps.MapboxMap.IOnMarkerViewClickListenerImplementor __CreateIOnMarkerViewClickListenerImplementor ()
		{
			return new global::Mapbox.Maps.MapboxMap.IOnMarkerViewClickListenerImplementor (this);
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.mapbox.mapboxsdk.annotations']/class[@name='MarkerViewManager.ImageMarkerViewAdapter']"
		[global::Android.Runtime.Register ("com/mapbox/mapboxsdk/annotations/MarkerViewManager$ImageMarkerViewAdapter", DoNotGenerateAcw=true)]
		public partial class ImageMarkerViewAdapter : global::Mapbox.Maps.MapboxMap.MarkerViewAdapter {
			/// <summary>
			/// Class-reference cache for the nested Java class. It hides the inherited field, so
			/// this class keeps its own cache.
			/// </summary>
			internal static new IntPtr java_class_handle;

			/// <summary>
			/// Wraps an existing Java ImageMarkerViewAdapter; transfer governs ownership of the
			/// incoming reference, as in the outer class.
			/// </summary>
			protected ImageMarkerViewAdapter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}
			internal static IntPtr class_ref {
				get {
					// The $ in the name is the JNI form of a nested Java class. FindClass caches
					// the result in java_class_handle.
					return JNIEnv.FindClass ("com/mapbox/mapboxsdk/annotations/MarkerViewManager$ImageMarkerViewAdapter", ref java_class_handle);
				}
			}

			// Metadata.xml XPath class reference: path="/api/package[@name='com.mapbox.mapboxsdk.annotations']/class[@name='MarkerViewManager.ImageMarkerViewAdapter']"
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			// Metadata.xml XPath class reference: path="/api/package[@name='com.mapbox.mapboxsdk.annotations']/class[@name='MarkerViewManager.ImageMarkerViewAdapter']"
			protected override global::System.Type ThresholdType {
				// Lets the adapter tell an exact wrapper apart from a managed subclass, the same
				// way the outer class does.
				get { return typeof (ImageMarkerViewAdapter); }
			}

			/// <summary>
			/// Cached delegate for Java calls of getView(MarkerView, View, ViewGroup) on this
			/// adapter.
			/// </summary>
			static Delegate cb_getView_Lcom_mapbox_mapboxsdk_annotations_MarkerView_Landroid_view_View_Landroid_view_ViewGroup_;
#pragma warning disable 0169
			static Delegate GetGetView_Lcom_mapbox_mapboxsdk_annotations_MarkerView_Landroid_view_View_Landroid_view_ViewGroup_Handler ()
			{
				if (cb_getView_Lcom_mapbox_mapboxsdk_annotations_MarkerView_Landroid_view_View_Landroid_view_ViewGroup_ == null)
					cb_getView_Lcom_mapbox_mapboxsdk_annotations_MarkerView_Landroid_view_View_Landroid_view_ViewGroup_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_GetView_Lcom_mapbox_mapboxsdk_annotations_MarkerView_Landroid_view_View_Landroid_view_ViewGroup_);
				return cb_getView_Lcom_mapbox_mapboxsdk_annotations_MarkerView_Landroid_view_View_Landroid_view_ViewGroup_;
			}

			/// <summary>
			/// Wraps the marker, the convertView and the parent ViewGroup, calls the three-argument
			/// GetView, and returns its View as a new JNI local reference.
			/// </summary>
			static IntPtr n_GetView_Lcom_mapbox_mapboxsdk_annotations_MarkerView_Landroid_view_View_Landroid_view_ViewGroup_ (IntPtr jnienv, IntPtr native__this, IntPtr native__marker, IntPtr native__convertView, IntPtr native__parent)
			{
				global::Mapbox.Annotations.MarkerViewManager.ImageMarkerViewAdapter __this = global::Java.Lang.Object.GetObject<global::Mapbox.Annotations.MarkerViewManager.ImageMarkerViewAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Mapbox.Annotations.MarkerView p0 = global::Java.Lang.Object.GetObject<global::Mapbox.Annotations.MarkerView> (native__marker, JniHandleOwnership.DoNotTransfer);
				global::Android.Views.View p1 = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native__convertView, JniHandleOwnership.DoNotTransfer);
				global::Android.Views.ViewGroup p2 = global::Java.Lang.Object.GetObject<global::Android.Views.ViewGroup> (native__parent, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetView (p0, p1, p2));
				return __ret;
			}
#pragma warning restore 0169

			// Metadata.xml XPath class reference: path="/api/package[@name='com.mapbox.mapboxsdk.annotations']/class[@name='MarkerViewManager.ImageMarkerViewAdapter.ViewHolder']"
			[global::Android.Runtime.Register ("com/mapbox/mapboxsdk/annotations/MarkerViewManager$ImageMarkerViewAdapter$ViewHolder", DoNotGenerateAcw=true)]
			public class ViewHolder : global::Java.Lang.Object {

				/// <summary>
				/// The class has only this protected handle-wrapping constructor, so it is not
				/// created directly from C#.
				/// </summary>
				protected ViewHolder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
				{
				}

			}
		}
	}
}
