/*
 * Bridges a Java location listener to a .NET event: the constructor creates the paired Java
 * object, and each OnLocationChanged callback is raised on Handler with the stored sender.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Mapbox.Elrevex.Lost.Api
{
	[Register ("mono/com/elrevex/android/lost/api/LocationListenerImplementor")]
	sealed class ILocationListenerImplementor : Java.Lang.Object, ILocationListener
	{
		private object sender;

		public ILocationListenerImplementor (object sender)
			: base(
                Android.Runtime.JNIEnv.StartCreateInstance("mono/com/elrevex/android/lost/api/LocationListenerImplementor", "()V"),
                JniHandleOwnership.TransferLocalRef)
        {
            Android.Runtime.JNIEnv.FinishCreateInstance(base.Handle, "()V");
			this.sender = sender;
		}

		public EventHandler<LocationEventArgs> Handler;


		#region ILocationListener implementation
		public void OnLocationChanged (Android.Locations.Location location) {
			// Reading Handler once means clearing it after the null check cannot cause a null
			// call.
			var __h = Handler;
			if (__h != null)
				__h (sender, new LocationEventArgs (location));
		}

		#endregion
		/// <summary>
		/// True when no handler is attached.
		/// </summary>
		internal static bool __IsEmpty (ILocationListenerImplementor value)
		{
			return value.Handler == null;
		}
	}
}
