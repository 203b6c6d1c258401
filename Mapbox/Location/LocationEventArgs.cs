/*
 * Event data carrying one Android Location, set at construction and exposed read-only.
 */
using System;
using Android.Locations;

namespace Mapbox.Location {
	public class LocationEventArgs : EventArgs {

		private Android.Locations.Location location;

		public LocationEventArgs (Android.Locations.Location location)
		{
			this.location = location;
		}

		public Android.Locations.Location Location {
			get {
				return this.location;
			}
		}
	}
}
