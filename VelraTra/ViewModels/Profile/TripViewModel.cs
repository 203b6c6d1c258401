/*
 * Wraps one trip from a TripResponse as a bindable list item, with each property raising its own
 * change notification when set.
 */
using VelraTra.Models;
using MvvmCross.Core.ViewModels;
using System;

namespace VelraTra.ViewModels.Profile
{
	public class TripViewModel : MvxNotifyPropertyChanged
	{
		private int _index;
		private string _systemName;
		private DateTime _startDate;
		private string _startLocation;
		private Coordinates _startCoords;
		private DateTime _endDate;
		private string _endLocation;
		private Coordinates _endCoords;
		private double _miles;
		private double _cost;
		private int _minutes;

		public int Index 
		{
			get { return _index; }
			set 
			{
				_index = value;
				RaisePropertyChanged(() => Index);
			}
		}

		public string SystemName 
		{
			get { return _systemName; }
			set 
			{
				_systemName = value;
				RaisePropertyChanged(() => SystemName);
			}
		}

		public DateTime StartDate 
		{
			get { return _startDate; }
			set 
			{
				_startDate = value;
				RaisePropertyChanged(() => StartDate);
			}
		}

		public string StartLocation 
		{
			get { return _startLocation; }
			set 
			{
				_startLocation = value;
				RaisePropertyChanged(() => StartLocation);
			}
		}

		public Coordinates StartCoords 
		{
			get { return _startCoords; }
			set 
			{
				_startCoords = value;
				RaisePropertyChanged(() => StartCoords);
			}
		}

		public DateTime EndDate 
		{
			get { return _endDate; }
			set 
			{
				_endDate = value;
				RaisePropertyChanged(() => EndDate);
			}
		}

		public string EndLocation 
		{
			get { return _endLocation; }
			set 
			{
				_endLocation = value;
				RaisePropertyChanged(() => EndLocation);
			}
		}

		public Coordinates EndCoords 
		{
			get { return _endCoords; }
			set 
			{
				_endCoords = value;
				RaisePropertyChanged(() => EndCoords);
			}
		}

		public double Miles 
		{
			get { return _miles; }
			set 
			{
				_miles = value;
				RaisePropertyChanged(() => Miles);
			}
		}

		public double Cost 
		{
			get { return _cost; }
			set 
			{
				_cost = value;
				RaisePropertyChanged(() => Cost);
			}
		}

		public int Minutes 
		{
			get { return _minutes; }
			set 
			{
				_minutes = value;
				RaisePropertyChanged(() => Minutes);
			}
		}

		/// <summary>
		/// Copies the response into the backing fields directly, so no change notifications fire
		/// during construction. trip.Start and trip.End must be non-null, since their members are
		/// read without checks.
		/// </summary>
		public TripViewModel(TripResponse trip)
		{
			_index = trip.Index;
			_systemName = trip.SystemName;
			_startLocation = trip.Start.Name;
			_endLocation = trip.End.Name;
			// Coordinates are built from each point's Lat and Lon, in that order.
			_startCoords = new Coordinates(trip.Start.Lat, trip.Start.Lon);
			_endCoords = new Coordinates(trip.End.Lat, trip.End.Lon);
			_miles = trip.Miles;
			_cost = trip.Cost;
			_minutes = trip.Minutes;
			// ToLocalTime converts from UTC to the device's time zone and treats a DateTime of
			// unspecified kind as UTC; a value already marked local is returned unchanged.
			_startDate = trip.Start.Date.ToLocalTime();
			_endDate = trip.End.Date.ToLocalTime();
		}
	}
}
