/*
 * Holds one trip's details for a detail screen: Init copies a TripDetailBundle into bindable
 * properties, and the read-only Formatted properties build display strings from them each time
 * they are read. Each setter raises a change notification for its own property only. On WinPhone
 * the formatted strings use a longer labelled layout, and on other platforms a shorter one. Labels
 * and units come from AppResources.
 */
using VelraTra.Classes;
using VelraTra.Classes.Messages;
using VelraTra.Models;
using Newtonsoft.Json;
using System;

namespace VelraTra.ViewModels.Profile
{
	public class AccountTripDetailViewModel : BaseViewModel
	{
		private CameraPosition _cameraPosition;
		private DateTime _startDate;
		private string _startLocation;
		private DateTime _endDate;
		private string _endLocation;
		private double _miles;
		private double _cost;
		private int _minutes;
		private Coordinates _startCoord;
		private Coordinates _endCoord;

		public CameraPosition CameraPosition
		{
			get { return _cameraPosition; }
			set
			{
				_cameraPosition = value;
				RaisePropertyChanged(() => CameraPosition);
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

		public Coordinates StartCoord 
		{
			get { return _startCoord; }
			set 
			{
				_startCoord = value;
				RaisePropertyChanged(() => StartCoord);
			}
		}

		public Coordinates EndCoord 
		{
			get { return _endCoord; }
			set 
			{
				_endCoord = value;
				RaisePropertyChanged(() => EndCoord);
			}
		}

		/// <summary>
		/// On WinPhone this starts with the localized start label; elsewhere it is just the time,
		/// then the location. The time is shown as the hour without a leading zero, the minutes and
		/// the AM/PM designator.
		/// </summary>
		public string StartFormatted
		{
			get
			{
				if (VellelorAppContext.Instance.Platform == Devices.Platform.WinPhone)
				{
					return string.Format("{0}: {1} - {2}", AppResources.GetLocalizedString("TripDetailStart"), StartDate.ToString("h:mm tt"), StartLocation);
				}
				else
				{
					return string.Format("{0} - {1}", StartDate.ToString("h:mm tt"), StartLocation);
				}
			}
		}


		public string EndFormatted
		{
			get
			{
				if (VellelorAppContext.Instance.Platform == Devices.Platform.WinPhone)
				{
					return string.Format("{0}: {1} - {2}", AppResources.GetLocalizedString("TripDetailEnd"), EndDate.ToString("h:mm tt"), EndLocation);
				}
				else
				{
					return string.Format("{0} - {1}", EndDate.ToString("h:mm tt"), EndLocation);
				}
			}
		}

		/// <summary>
		/// Miles uses default double formatting in the current culture, so 3.5 shows as 3.5 and 12
		/// as 12, followed by a localized unit word.
		/// </summary>
		public string DistanceFormatted
		{
			get
			{
				if (VellelorAppContext.Instance.Platform == Devices.Platform.WinPhone)
				{
					return string.Format("{0} {1}", Miles, AppResources.GetLocalizedString("TripDetailMilesAbbr"));
				}
				else
				{
                    return string.Format("{0} {1}", Miles, AppResources.GetLocalizedString("Miles"));
				}
			}
		}

		public string TimeFormatted
		{
			get
			{
                // Integer division splits the total: 135 minutes gives hours 2 and minutes 15, and
                // 45 minutes gives 0 hours and 45 minutes.
                var hours = Minutes / 60;
                var minutes = Minutes % 60;
				if (VellelorAppContext.Instance.Platform == Devices.Platform.WinPhone)
				{
					return string.Format("{0} {1} {2} {3}", hours, AppResources.GetLocalizedString("TripDetailHoursAbbr"), minutes, AppResources.GetLocalizedString("TripDetailMinAbbr"));
				}
				else
				{
                    return string.Format("{0} {1} {2} {3}", hours, AppResources.GetLocalizedString("HoursAbbreviation"), minutes, AppResources.GetLocalizedString("MinutesAbbreviation"));
				}
			}
		}

		public string CostFormatted
		{
			get
			{
                // The C format specifier takes the currency symbol and decimal places from the
                // current culture.
                return string.Format("{0}: {1:C}", AppResources.GetLocalizedString("Cost"), Cost);
			}
		}

		public AccountTripDetailViewModel()
		{
		}

		/// <summary>
		/// Expects the bundle's date fields as JSON text. DeserializeObject without a target type
		/// returns an object, and Convert.ToDateTime turns that into a DateTime, throwing if it
		/// cannot.
		/// </summary>
		public void Init(TripDetailBundle bundle)
		{
			StartDate = Convert.ToDateTime(JsonConvert.DeserializeObject(bundle.StartDate));
			StartLocation = bundle.StartLocation;
			EndDate = Convert.ToDateTime(JsonConvert.DeserializeObject(bundle.EndDate));
			EndLocation = bundle.EndLocation;
			Miles = bundle.Miles;
			Cost = bundle.Cost;
			Minutes = bundle.Minutes;
			StartCoord = new Coordinates(bundle.StartLatitude, bundle.StartLongitude);
			EndCoord = new Coordinates(bundle.EndLatitude, bundle.EndLongitude);
			// The title is the start day, written as the full month name, the day without a
			// leading zero and the four-digit year.
			Title = StartDate.Date.ToString("MMMM d, yyyy");
			// The camera uses fixed values rather than StartCoord or EndCoord, so every trip opens
			// on the same map view.
			CameraPosition = new CameraPosition
			{
				Latitude = 36,
				Longitude = -93,
				Zoom = 3,
				ShouldAnimateImmediately = true
			};
		}
	}
}
