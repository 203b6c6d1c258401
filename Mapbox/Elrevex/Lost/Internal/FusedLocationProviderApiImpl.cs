/*
 * Wraps a Java location-provider object so managed code can read its last known location. It also
 * lets Java call into managed code for requesting and removing location updates, reporting a
 * location, and setting mock locations, mock mode and mock traces. Calls from managed code into
 * Java go through LastLocation, which looks up a JNI method ID on first use and invokes the Java
 * method on Handle. Calls from Java into managed code go through pairs of methods: a Get...Handler
 * that builds and caches a delegate once, and an n_ method that turns raw JNI handles back into
 * managed wrappers and calls the instance member of the same name. The class handle, method IDs
 * and delegates used here sit in static fields that every instance shares, and each is filled on
 * first need.
 */
using System;
using Android.Runtime;

namespace Mapbox.Elrevex.Lost.Internal {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.elrevex.android.lost.internal']/class[@name='FusedLocationProviderApiImpl']"
	[global::Android.Runtime.Register ("com/elrevex/android/lost/internal/FusedLocationProviderApiImpl", DoNotGenerateAcw=true)]
	public partial class FusedLocationProviderApiImpl : global::Java.Lang.Object, global::Mapbox.Elrevex.Lost.Api.IFusedLocationProviderApi, LocationEngine.ICallback {
		/// <summary>
		/// Cache for the Java class reference. It is passed by ref to FindClass, so the lookup runs
		/// once and later reads reuse the stored handle.
		/// </summary>
		internal new static IntPtr java_class_handle;
		/// <summary>
		/// Java class that ThresholdClass reports and that every method-ID lookup in this type is
		/// made against.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/elrevex/android/lost/internal/FusedLocationProviderApiImpl", ref java_class_handle);
			}
		}

		static IntPtr id_ctor_Landroid_content_Context_;

		/// <summary>
		/// Used when an existing Java object is wrapped rather than created from managed code.
		/// transfer decides whether this wrapper takes over the reference in javaReference or
		/// leaves it to the caller.
		/// </summary>
		protected FusedLocationProviderApiImpl (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Paired with ThresholdType so LastLocation can tell a plain instance from a managed
		/// subclass and pick virtual or nonvirtual dispatch.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Compared with GetType() in LastLocation. They are equal only when the object is exactly
		/// this class and not a managed subclass.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (FusedLocationProviderApiImpl); }
		}

		/// <summary>
		/// The delegate Java invokes for getLastLocation. Keeping it in a static field keeps it
		/// reachable for as long as Java may call through it.
		/// </summary>
		static Delegate cb_getLastLocation;
		/// <summary>
		/// JNI method ID for getLastLocation, resolved on first read of LastLocation and then
		/// reused.
		/// </summary>
		static IntPtr id_getLastLocation;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.elrevex.android.lost.internal']/class[@name='FusedLocationProviderApiImpl']/method[@name='getLastLocation' and count(parameter)=0]"
		public virtual unsafe global::Android.Locations.Location LastLocation {
			// Ties this getter to the Java method getLastLocation with its signature and names
			// GetGetLastLocationHandler as the source of the callback Java uses.
			[global::Android.Runtime.Register ("getLastLocation", "()Landroid/location/Location;", "GetGetLastLocationHandler")]
			get {
				// Method IDs stay fixed for a loaded class, so resolving once and caching avoids a
				// JNI lookup on every read.
				if (id_getLastLocation == IntPtr.Zero)
					id_getLastLocation = JNIEnv.GetMethodID (class_ref, "getLastLocation", "()Landroid/location/Location;");
				try {

					// On a plain instance a virtual call is made. If a managed subclass overrides
					// LastLocation and calls base.LastLocation, GetType() differs from
					// ThresholdType, so the else branch makes a nonvirtual call on ThresholdClass.
					// That reaches this class's Java implementation instead of dispatching back to
					// the subclass override in an endless loop. The else branch looks up the
					// method ID on every call and does not cache it.
					if (GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<global::Android.Locations.Location> (JNIEnv.CallObjectMethod (Handle, id_getLastLocation), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<global::Android.Locations.Location> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getLastLocation", "()Landroid/location/Location;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Builds the delegate for n_GetLastLocation the first time it is requested and returns the
		/// same instance on later requests.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "HeapAnalyzerDelegateAllocation")]
		static Delegate GetGetLastLocationHandler ()
		{
			// A null check rather than a lock. Two threads arriving at once could each create a
			// delegate, and the last write wins.
			if (cb_getLastLocation == null)
				cb_getLastLocation = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetLastLocation);
			return cb_getLastLocation;
		}

		/// <summary>
		/// Entry point Java calls for getLastLocation. jnienv is the calling thread's JNI
		/// environment and native__this is the Java object the call was made on.
		/// </summary>
		static IntPtr n_GetLastLocation (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because the handle belongs to the Java caller. This lookup must not
			// take ownership of it or release it.
			global::Mapbox.Elrevex.Lost.Internal.FusedLocationProviderApiImpl __this = global::Java.Lang.Object.GetObject<global::Mapbox.Elrevex.Lost.Internal.FusedLocationProviderApiImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Reads the property through the instance, so a managed override is honored. The
			// result goes back as a new local reference that Java then owns.
			return JNIEnv.ToLocalJniHandle (__this.LastLocation);
		}

		/// <summary>
		/// Cached delegate and method ID for the removeLocationUpdates overload that takes a
		/// PendingIntent. They are kept apart from the listener overload because the two Java
		/// signatures differ.
		/// </summary>
		static Delegate cb_removeLocationUpdates_Landroid_app_PendingIntent_;
		static IntPtr id_removeLocationUpdates_Landroid_app_PendingIntent_;
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "HeapAnalyzerDelegateAllocation")]
		static Delegate GetRemoveLocationUpdates_Landroid_app_PendingIntent_Handler ()
		{
			if (cb_removeLocationUpdates_Landroid_app_PendingIntent_ == null)
				cb_removeLocationUpdates_Landroid_app_PendingIntent_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_RemoveLocationUpdates_Landroid_app_PendingIntent_);
			return cb_removeLocationUpdates_Landroid_app_PendingIntent_;
		}

		/// <summary>
		/// Java-side entry for removing updates tied to a PendingIntent. The work is forwarded to
		/// the managed RemoveLocationUpdates overload that takes a PendingIntent.
		/// </summary>
		static void n_RemoveLocationUpdates_Landroid_app_PendingIntent_ (IntPtr jnienv, IntPtr native__this, IntPtr native__callbackIntent)
		{
			global::Mapbox.Elrevex.Lost.Internal.FusedLocationProviderApiImpl __this = global::Java.Lang.Object.GetObject<global::Mapbox.Elrevex.Lost.Internal.FusedLocationProviderApiImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The PendingIntent handle also belongs to the caller, so it is wrapped without taking
			// ownership.
			global::Android.App.PendingIntent p1 = global::Java.Lang.Object.GetObject<global::Android.App.PendingIntent> (native__callbackIntent, JniHandleOwnership.DoNotTransfer);
			__this.RemoveLocationUpdates (p1);
		}

		/// <summary>
		/// Cached delegate and method ID for the removeLocationUpdates overload that takes a
		/// LocationListener.
		/// </summary>
		static Delegate cb_removeLocationUpdates_Lcom_elrevex_android_lost_api_LocationListener_;
		static IntPtr id_removeLocationUpdates_Lcom_elrevex_android_lost_api_LocationListener_;
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "HeapAnalyzerDelegateAllocation")]
		static Delegate GetRemoveLocationUpdates_Lcom_elrevex_android_lost_api_LocationListener_Handler ()
		{
			if (cb_removeLocationUpdates_Lcom_elrevex_android_lost_api_LocationListener_ == null)
				cb_removeLocationUpdates_Lcom_elrevex_android_lost_api_LocationListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_RemoveLocationUpdates_Lcom_elrevex_android_lost_api_LocationListener_);
			return cb_removeLocationUpdates_Lcom_elrevex_android_lost_api_LocationListener_;
		}

		/// <summary>
		/// Java-side entry for removing updates tied to a listener. The wrapped listener picks the
		/// ILocationListener overload of RemoveLocationUpdates.
		/// </summary>
		static void n_RemoveLocationUpdates_Lcom_elrevex_android_lost_api_LocationListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native__listener)
		{
			global::Mapbox.Elrevex.Lost.Internal.FusedLocationProviderApiImpl __this = global::Java.Lang.Object.GetObject<global::Mapbox.Elrevex.Lost.Internal.FusedLocationProviderApiImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The handle is wrapped as the ILocationListener interface, so the managed object must
			// expose that interface for the overload call to bind.
			global::Mapbox.Elrevex.Lost.Api.ILocationListener p1 = global::Java.Lang.Object.GetObject<global::Mapbox.Elrevex.Lost.Api.ILocationListener> (native__listener, JniHandleOwnership.DoNotTransfer);
			__this.RemoveLocationUpdates (p1);
		}

		/// <summary>
		/// Cached delegate and method ID for reportLocation, which takes one Location.
		/// </summary>
		static Delegate cb_reportLocation_Landroid_location_Location_;
		static IntPtr id_reportLocation_Landroid_location_Location_;
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "HeapAnalyzerDelegateAllocation")]
		static Delegate GetReportLocation_Landroid_location_Location_Handler ()
		{
			if (cb_reportLocation_Landroid_location_Location_ == null)
				cb_reportLocation_Landroid_location_Location_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_ReportLocation_Landroid_location_Location_);
			return cb_reportLocation_Landroid_location_Location_;
		}

		/// <summary>
		/// Java-side entry that hands a Location to the managed ReportLocation.
		/// </summary>
		static void n_ReportLocation_Landroid_location_Location_ (IntPtr jnienv, IntPtr native__this, IntPtr native__location)
		{
			global::Mapbox.Elrevex.Lost.Internal.FusedLocationProviderApiImpl __this = global::Java.Lang.Object.GetObject<global::Mapbox.Elrevex.Lost.Internal.FusedLocationProviderApiImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Locations.Location p0 = global::Java.Lang.Object.GetObject<global::Android.Locations.Location> (native__location, JniHandleOwnership.DoNotTransfer);
			__this.ReportLocation (p0);
		}

		/// <summary>
		/// The three requestLocationUpdates overloads each get their own delegate, because their
		/// JNI signatures take three, four and five handle arguments.
		/// </summary>
		static Delegate cb_requestLocationUpdates_Lcom_elrevex_android_lost_api_LocationRequest_Landroid_app_PendingIntent_;
#pragma warning disable 0169
		static IntPtr id_requestLocationUpdates_Lcom_elrevex_android_lost_api_LocationRequest_Landroid_app_PendingIntent_;
		static Delegate GetRequestLocationUpdates_Lcom_elrevex_android_lost_api_LocationRequest_Landroid_app_PendingIntent_Handler ()
		{
			if (cb_requestLocationUpdates_Lcom_elrevex_android_lost_api_LocationRequest_Landroid_app_PendingIntent_ == null)
				cb_requestLocationUpdates_Lcom_elrevex_android_lost_api_LocationRequest_Landroid_app_PendingIntent_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_RequestLocationUpdates_Lcom_elrevex_android_lost_api_LocationRequest_Landroid_app_PendingIntent_);
			return cb_requestLocationUpdates_Lcom_elrevex_android_lost_api_LocationRequest_Landroid_app_PendingIntent_;
		}

		/// <summary>
		/// Java-side entry for requesting updates delivered to a PendingIntent. The request and the
		/// intent are both wrapped without ownership before the call is forwarded.
		/// </summary>
		static void n_RequestLocationUpdates_Lcom_elrevex_android_lost_api_LocationRequest_Landroid_app_PendingIntent_ (IntPtr jnienv, IntPtr native__this, IntPtr native__request, IntPtr native__callbackIntent)
		{
			global::Mapbox.Elrevex.Lost.Internal.FusedLocationProviderApiImpl __this = global::Java.Lang.Object.GetObject<global::Mapbox.Elrevex.Lost.Internal.FusedLocationProviderApiImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Mapbox.Elrevex.Lost.Api.LocationRequest p0 = global::Java.Lang.Object.GetObject<global::Mapbox.Elrevex.Lost.Api.LocationRequest> (native__request, JniHandleOwnership.DoNotTransfer);
			global::Android.App.PendingIntent p1 = global::Java.Lang.Object.GetObject<global::Android.App.PendingIntent> (native__callbackIntent, JniHandleOwnership.DoNotTransfer);
			__this.RequestLocationUpdates (p0, p1);
		}
#pragma warning restore 0169

		static Delegate cb_requestLocationUpdates_Lcom_elrevex_android_lost_api_LocationRequest_Lcom_elrevex_android_lost_api_LocationListener_;
#pragma warning disable 0169
		static IntPtr id_requestLocationUpdates_Lcom_elrevex_android_lost_api_LocationRequest_Lcom_elrevex_android_lost_api_LocationListener_;
		static Delegate GetRequestLocationUpdates_Lcom_elrevex_android_lost_api_LocationRequest_Lcom_elrevex_android_lost_api_LocationListener_Handler ()
		{
			if (cb_requestLocationUpdates_Lcom_elrevex_android_lost_api_LocationRequest_Lcom_elrevex_android_lost_api_LocationListener_ == null)
				cb_requestLocationUpdates_Lcom_elrevex_android_lost_api_LocationRequest_Lcom_elrevex_android_lost_api_LocationListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_RequestLocationUpdates_Lcom_elrevex_android_lost_api_LocationRequest_Lcom_elrevex_android_lost_api_LocationListener_);
			return cb_requestLocationUpdates_Lcom_elrevex_android_lost_api_LocationRequest_Lcom_elrevex_android_lost_api_LocationListener_;
		}

		/// <summary>
		/// Java-side entry for requesting updates delivered to a listener. The argument order
		/// request then listener follows the Java signature.
		/// </summary>
		static void n_RequestLocationUpdates_Lcom_elrevex_android_lost_api_LocationRequest_Lcom_elrevex_android_lost_api_LocationListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native__request, IntPtr native__listener)
		{
			global::Mapbox.Elrevex.Lost.Internal.FusedLocationProviderApiImpl __this = global::Java.Lang.Object.GetObject<global::Mapbox.Elrevex.Lost.Internal.FusedLocationProviderApiImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Mapbox.Elrevex.Lost.Api.LocationRequest p0 = global::Java.Lang.Object.GetObject<global::Mapbox.Elrevex.Lost.Api.LocationRequest> (native__request, JniHandleOwnership.DoNotTransfer);
			global::Mapbox.Elrevex.Lost.Api.ILocationListener p1 = global::Java.Lang.Object.GetObject<global::Mapbox.Elrevex.Lost.Api.ILocationListener> (native__listener, JniHandleOwnership.DoNotTransfer);
			__this.RequestLocationUpdates (p0, p1);
		}
#pragma warning restore 0169

		static Delegate cb_requestLocationUpdates_Lcom_elrevex_android_lost_api_LocationRequest_Lcom_elrevex_android_lost_api_LocationListener_Landroid_os_Looper_;
#pragma warning disable 0169
		static IntPtr id_requestLocationUpdates_Lcom_elrevex_android_lost_api_LocationRequest_Lcom_elrevex_android_lost_api_LocationListener_Landroid_os_Looper_;
		static Delegate GetRequestLocationUpdates_Lcom_elrevex_android_lost_api_LocationRequest_Lcom_elrevex_android_lost_api_LocationListener_Landroid_os_Looper_Handler ()
		{
			if (cb_requestLocationUpdates_Lcom_elrevex_android_lost_api_LocationRequest_Lcom_elrevex_android_lost_api_LocationListener_Landroid_os_Looper_ == null)
				cb_requestLocationUpdates_Lcom_elrevex_android_lost_api_LocationRequest_Lcom_elrevex_android_lost_api_LocationListener_Landroid_os_Looper_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_RequestLocationUpdates_Lcom_elrevex_android_lost_api_LocationRequest_Lcom_elrevex_android_lost_api_LocationListener_Landroid_os_Looper_);
			return cb_requestLocationUpdates_Lcom_elrevex_android_lost_api_LocationRequest_Lcom_elrevex_android_lost_api_LocationListener_Landroid_os_Looper_;
		}

		/// <summary>
		/// Java-side entry for the overload that adds a Looper, the Android message loop on which
		/// the listener is to be called back. The Looper is passed through as the third argument.
		/// </summary>
		static void n_RequestLocationUpdates_Lcom_elrevex_android_lost_api_LocationRequest_Lcom_elrevex_android_lost_api_LocationListener_Landroid_os_Looper_ (IntPtr jnienv, IntPtr native__this, IntPtr native__request, IntPtr native__listener, IntPtr native__looper)
		{
			global::Mapbox.Elrevex.Lost.Internal.FusedLocationProviderApiImpl __this = global::Java.Lang.Object.GetObject<global::Mapbox.Elrevex.Lost.Internal.FusedLocationProviderApiImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Mapbox.Elrevex.Lost.Api.LocationRequest p0 = global::Java.Lang.Object.GetObject<global::Mapbox.Elrevex.Lost.Api.LocationRequest> (native__request, JniHandleOwnership.DoNotTransfer);
			global::Mapbox.Elrevex.Lost.Api.ILocationListener p1 = global::Java.Lang.Object.GetObject<global::Mapbox.Elrevex.Lost.Api.ILocationListener> (native__listener, JniHandleOwnership.DoNotTransfer);
			global::Android.OS.Looper p2 = global::Java.Lang.Object.GetObject<global::Android.OS.Looper> (native__looper, JniHandleOwnership.DoNotTransfer);
			__this.RequestLocationUpdates (p0, p1, p2);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate and method ID for setMockLocation, which takes one Location.
		/// </summary>
		static Delegate cb_setMockLocation_Landroid_location_Location_;
		static IntPtr id_setMockLocation_Landroid_location_Location_;
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "HeapAnalyzerDelegateAllocation")]
		static Delegate GetSetMockLocation_Landroid_location_Location_Handler ()
		{
			if (cb_setMockLocation_Landroid_location_Location_ == null)
				cb_setMockLocation_Landroid_location_Location_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetMockLocation_Landroid_location_Location_);
			return cb_setMockLocation_Landroid_location_Location_;
		}

		/// <summary>
		/// Java-side entry that wraps the mock Location handle without ownership and passes it to
		/// SetMockLocation.
		/// </summary>
		static void n_SetMockLocation_Landroid_location_Location_ (IntPtr jnienv, IntPtr native__this, IntPtr native__mockLocation)
		{
			global::Mapbox.Elrevex.Lost.Internal.FusedLocationProviderApiImpl __this = global::Java.Lang.Object.GetObject<global::Mapbox.Elrevex.Lost.Internal.FusedLocationProviderApiImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Locations.Location p0 = global::Java.Lang.Object.GetObject<global::Android.Locations.Location> (native__mockLocation, JniHandleOwnership.DoNotTransfer);
			__this.SetMockLocation (p0);
		}

		/// <summary>
		/// The _Z suffix in these names is the JNI type code for a Java boolean parameter.
		/// </summary>
		static Delegate cb_setMockMode_Z;
		static IntPtr id_setMockMode_Z;
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "HeapAnalyzerDelegateAllocation")]
		static Delegate GetSetMockMode_ZHandler ()
		{
			if (cb_setMockMode_Z == null)
				cb_setMockMode_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetMockMode_Z);
			return cb_setMockMode_Z;
		}

		/// <summary>
		/// Java-side entry for SetMockMode. Only the instance handle has to be wrapped; isMockMode
		/// is forwarded as it is.
		/// </summary>
		static void n_SetMockMode_Z (IntPtr jnienv, IntPtr native__this, bool isMockMode)
		{
			global::Mapbox.Elrevex.Lost.Internal.FusedLocationProviderApiImpl __this = global::Java.Lang.Object.GetObject<global::Mapbox.Elrevex.Lost.Internal.FusedLocationProviderApiImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetMockMode (isMockMode);
		}

		/// <summary>
		/// Cached delegate and method ID for setMockTrace, which takes a java.io.File.
		/// </summary>
		static Delegate cb_setMockTrace_Ljava_io_File_;
		static IntPtr id_setMockTrace_Ljava_io_File_;
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "HeapAnalyzerDelegateAllocation")]
		static Delegate GetSetMockTrace_Ljava_io_File_Handler ()
		{
			if (cb_setMockTrace_Ljava_io_File_ == null)
				cb_setMockTrace_Ljava_io_File_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetMockTrace_Ljava_io_File_);
			return cb_setMockTrace_Ljava_io_File_;
		}

		/// <summary>
		/// Java-side entry that wraps the File handle without ownership and passes it to
		/// SetMockTrace.
		/// </summary>
		static void n_SetMockTrace_Ljava_io_File_ (IntPtr jnienv, IntPtr native__this, IntPtr native__file)
		{
			global::Mapbox.Elrevex.Lost.Internal.FusedLocationProviderApiImpl __this = global::Java.Lang.Object.GetObject<global::Mapbox.Elrevex.Lost.Internal.FusedLocationProviderApiImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.IO.File p0 = global::Java.Lang.Object.GetObject<global::Java.IO.File> (native__file, JniHandleOwnership.DoNotTransfer);
			__this.SetMockTrace (p0);
		}

	}
}
