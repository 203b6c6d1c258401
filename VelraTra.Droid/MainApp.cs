using Android.App;
using Android.Runtime;
using System;
using XamSvg;

namespace VelraTra.Droid
{
	[Application]
	public class MainApp : Android.App.Application
	{
		public MainApp(IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{

			// Logs milliseconds elapsed since 1970-01-01 under the "My-Timing" tag, computed from
			// local DateTime.Now.
			Android.Util.Log.Info("My-Timing", "Start time: {0}", (DateTime.Now - new DateTime(1970, 1, 1)).TotalMilliseconds);

			// Runs in the application constructor, before any activity starts.
			Setup.InitSvgLib();
		}
		/// <summary>
		/// Null until some caller assigns an activity.
		/// </summary>
		private Activity _currentActivity;
		public Activity CurrentActivity
		{
			get { return _currentActivity; }
			set { _currentActivity = value; }
		}
	}
}
