/*
 * Drives route selection on the map: it collects a start and an end point of interest from pins,
 * picked places or directions, turns them into a route request, and publishes the resulting line,
 * turn steps and total distance for binding. The NavigationFrom and NavigationTo commands set a
 * shared flag that decides whether the next picked station or place replaces the start or the end.
 * Setting RouteProfile through its property also requests a route, while
 * NavigateToFromCurrentLocation and Reset write the profile field directly and raise the change
 * themselves. Route requests stop silently until both endpoints have coordinates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using GeoJSON.Net.Geometry;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Skyline.Classic.Classes;
using VelraTra.Classes;
using VelraTra.Classes.Messages;
using VelraTra.Models;
using VelraTra.Services.Mapping;
using VelraTra.Services.QuaraVel;
using VelraTra.ViewModels.Navigation;

namespace VelraTra.ViewModels.Mapping
{
	public class RouteSelectMapViewModel : BaseViewModel
	{
		#region Fields
		private PointOfInterest _startLocation;
		private PointOfInterest _endLocation;
		private FastObservableCollection<Coordinates> _route;
		private CameraPosition _mapCameraPosition;
		private string _destinationName;
		private string _originName;
		private string _navigationTotalDistance;
		private FastObservableCollection<NavigationStepViewModel> _navigationSteps;
		private RouteProfile _routeProfile;
		/// <summary>
		/// True after NavigationFromCommand, false after NavigationToCommand; OnStationPoiSelected
		/// and OnPoiSelected read it to choose which endpoint the next pick replaces. It starts
		/// false, so picks go to the end point until NavigationFromCommand runs.
		/// </summary>
		private bool _navigationFromSelected;
		#endregion

		#region Properties

		//Route Details for user from Mapping Directions Flyout
		public PointOfInterest StartLocation
		{
			get
			{
				return _startLocation;
			}

			set
			{
				_startLocation = value;
				RaisePropertyChanged(() => StartLocation);
			}
		}

		public PointOfInterest EndLocation
		{
			get
			{
				return _endLocation;
			}

			set
			{
				_endLocation = value;
				RaisePropertyChanged(() => EndLocation);
			}
		}

		public FastObservableCollection<Coordinates> Route
		{
			get
			{
				return _route;
			}
			set
			{
				_route = value;
				RaisePropertyChanged(() => Route);
			}
		}

		public CameraPosition MapCameraPosition
		{
			get
			{
				return _mapCameraPosition;
			}
			set
			{
				_mapCameraPosition = value;
				RaisePropertyChanged(() => MapCameraPosition);
			}
		}

		public string DestinationName
		{
			get
			{
				return _destinationName;
			}
			set
			{
				_destinationName = value;
				RaisePropertyChanged(() => DestinationName);
			}
		}

		public string OriginName
		{
			get
			{
				return _originName;
			}
			set
			{
				_originName = value;
				RaisePropertyChanged(() => OriginName);
			}
		}

		public string NavigationTotalDistance
		{
			get
			{
				return _navigationTotalDistance;
			}
			set
			{
				_navigationTotalDistance = value;
				RaisePropertyChanged(() => NavigationTotalDistance);
			}
		}

		public FastObservableCollection<NavigationStepViewModel> NavigationSteps
		{
			get
			{
				return _navigationSteps;
			}
			set
			{
				_navigationSteps = value;
				RaisePropertyChanged(() => NavigationSteps);
			}
		}

		public RouteProfile RouteProfile
		{
			get
			{
				return _routeProfile;
			}
			set
			{
				_routeProfile = value;
				RaisePropertyChanged(() => RouteProfile);
				// Starts a route request with the current endpoints without awaiting it;
				// NavigateTo returns at once if either endpoint is missing.
				NavigateTo(StartLocation, EndLocation);
			}
		}
			
		#endregion

		#region Events
		/// <summary>
		/// Raised with true once a route has been drawn and its steps filled in.
		/// </summary>
		public event EventHandler<Boolean> ShowStartEndNavigationView;
		public event EventHandler<bool> OnExpandNavigationStepsList;
		public event EventHandler OnNavigationCancelled;
		#endregion

		#region Commands
		public ICommand ExpandNavigationStepsListViewCommand
		{
			get
			{
				// Each read of a command property builds a new MvxCommand instance.
				return new MvxCommand(() =>
				{
					if (OnExpandNavigationStepsList != null)
						OnExpandNavigationStepsList(this, true);
				});
			}
		}

		public ICommand CreateAccountCommand
		{
			get {
				return new MvxCommand(() => {});
			}
		}

		public IMvxCommand CancelCommand
		{
			get {
				return new MvxCommand(() => OnNavigationCancelled?.Invoke(this, new EventArgs()));
			}
		}

		public IMvxCommand DestinationCommand
		{
			get {
				return new MvxCommand(() => ShowViewModel<PointOfInterestSelectViewModel>());
			}
		}

		public IMvxCommand NavigationFromCommand
		{
			get
			{
				return new MvxCommand(() =>
					{
						ShowViewModel<PointOfInterestSelectViewModel>();
						_navigationFromSelected = true;
					});
			}
		}

		public IMvxCommand NavigationToCommand
		{
			get
			{
				return new MvxCommand(() =>
					{
						ShowViewModel<PointOfInterestSelectViewModel>();
						_navigationFromSelected = false;
					});
			}
		}
		#endregion

		public async Task NavigateToFromCurrentLocation(SelectableMapPin pin, bool isRiding)
		{
			if (pin == null)
				return;

			StartLocation = new PointOfInterest()
			{
				Coordinates = QuaraVelLocationHelper.Instance.CurrentLocation,
				Name = AppResources.GetLocalizedString("YourLocation"),
				Type = PoiType.Gps
			};

			// Only free-bike pins get a reverse-geocoded address, and only when theirs is blank;
			// if the lookup yields no result the address stays blank and the pin's display text is
			// used as it is.
			var ppp = pin as FreeBikeMapPin;
			if (ppp != null && string.IsNullOrWhiteSpace(ppp.Location))
			{
				var service = Mvx.Resolve<IGeocodingService>();
				var coordResult = await service.GetLocationFromCoordinates(pin.Latitude, pin.Longitude);
				if (coordResult?.Result != null)
				{
					ppp.Location = coordResult.Result.LocationText;
				}
			}

			EndLocation = new PointOfInterest()
			{
				Coordinates = new Coordinates(pin.Latitude, pin.Longitude),
				Name = ppp != null ? ppp.FreeBikeDisplayText : pin.Name,
				Type = PoiType.Kiosk
			};
			// Writing the field skips the setter's own route request, so only the awaited call
			// below asks for a route.
			_routeProfile = (isRiding) ? RouteProfile.QuaraVel : RouteProfile.Walking;
			RaisePropertyChanged(() => RouteProfile);
			await NavigateTo(StartLocation, EndLocation);
		}

		public async Task OnStationPoiSelected(SelectableMapPin pin)
		{
			if (pin == null)
				return;
			
			var poiPoint = new PointOfInterest()
			{
				Coordinates = new Coordinates(pin.Latitude, pin.Longitude),
				Name = pin.Name,
				Type = PoiType.Kiosk
			};
			if (_navigationFromSelected)
				StartLocation = poiPoint;
			else
				EndLocation = poiPoint;
			
			// Both locations are read here, so nothing is requested until both are set.
			if (StartLocation == null || EndLocation == null)
				return;
			// Passing through OnPoiDirectionsSelected rebuilds both endpoints: a Gps start has
			// neither flag set and comes back as a Poi, unless its name is the localized
			// "YourLocation", in which case the current position is used again.
			PoiSearchResultViewModel from = new PoiSearchResultViewModel();
			from.IsPoi = StartLocation.Type.Equals(PoiType.Poi);
			from.IsStation = StartLocation.Type.Equals(PoiType.Kiosk);
			from.Name = StartLocation.Name;
			from.Coordinate = StartLocation.Coordinates;
			PoiSearchResultViewModel to = new PoiSearchResultViewModel()
			{
				IsPoi = EndLocation.Type.Equals(PoiType.Poi),
				IsStation = EndLocation.Type.Equals(PoiType.Kiosk),
				Name = EndLocation.Name,
				Coordinate = EndLocation.Coordinates
			};
			DirectionsModel directions = new DirectionsModel(from, to);
			await OnPoiDirectionsSelected(directions);
		}

		public async Task OnPoiDirectionsSelected(DirectionsModel directions)
		{
			if (directions.From == null || directions.To == null)
				return;

			// Matching by the localized name swaps in a fresh current position rather than the
			// coordinate carried in the directions.
			PointOfInterest start = directions.From.Name == AppResources.GetLocalizedString("YourLocation") ?
				new PointOfInterest()
				{
					Coordinates = QuaraVelLocationHelper.Instance.CurrentLocation,
					Name = AppResources.GetLocalizedString("YourLocation"),
					Type = PoiType.Gps
				} :
				new PointOfInterest()
				{
					Coordinates = new Coordinates(directions.From.Coordinate.Latitude, directions.From.Coordinate.Longitude),
					Name = directions.From.Name,
					Type = directions.From.IsStation ? PoiType.Kiosk : PoiType.Poi
				};
			StartLocation = start;

			PointOfInterest end = new PointOfInterest()
			{
				Coordinates = new Coordinates(directions.To.Coordinate.Latitude, directions.To.Coordinate.Longitude),
				Name = directions.To.Name,
				Type = directions.To.IsStation ? PoiType.Kiosk : PoiType.Poi
			};
			EndLocation = end;
			// This goes through the setter, which also starts an unawaited NavigateTo with the
			// endpoints just set.
			RouteProfile = RouteProfile.QuaraVel;

			await NavigateTo(StartLocation, EndLocation);
		}
			
		public async Task NavigateTo(PointOfInterest start, PointOfInterest end)
			{
			if (start == null || start.Coordinates == null)
				return;

			if (end == null || end.Coordinates == null)
				return;
			
			// The early returns above leave IsLoading unchanged; from here every path sets it back
			// to false.
			OriginName = start.Name;
			DestinationName = end.Name;
			IsLoading = true;

			var routeDTO = new RequestRouteDto();
			// Every profile other than Walking, including QuaraVel, is requested as cycling.
			if (RouteProfile == RouteProfile.Walking)
			{
				routeDTO.Profile = "walking";
			}
			else
			{
				routeDTO.Profile = "cycling";
			}

			// Type is the enum name lowered, e.g. PoiType.Kiosk becomes "kiosk".
			routeDTO.Start = new RouteWaypointDto()
			{
				Name = start.Name,
				Latitude = start.Coordinates.Latitude,
				Longitude = start.Coordinates.Longitude,
				Type = start.Type.ToString().ToLower()
			};
			routeDTO.End = new RouteWaypointDto()
			{
				Name = end.Name,
				Latitude = end.Coordinates.Latitude,
				Longitude = end.Coordinates.Longitude,
				Type = end.Type.ToString().ToLower()
			};

			var result = await ServiceCaller.CallService(() => RouteService.RequestRoute(routeDTO), null, true);
			// A missing Routes or Waypoints list ends loading without any message; only an empty
			// route list prompts an error.
			if(result?.Routes != null && result?.Waypoints != null)
			{
				if (!result.Routes.Any())
				{
					Helpers.Instance.Prompt(AppResources.GetLocalizedString("Error"), ErrorCodes.GetMessageForCode("InvalidRoute"));
					IsLoading = false;
					return;
				}
					
				// Only the first route is drawn; each geometry position is cast to
				// GeographicPosition to read its latitude and longitude.
				var geopos = result.Routes.First().Geometry.Coordinates;
				Route = new FastObservableCollection<Coordinates>(geopos.Select(c=>new Coordinates((c as GeographicPosition).Latitude,(c as GeographicPosition).Longitude)));

				List<NavigationStepViewModel> steps = new List<NavigationStepViewModel>();
				// Waypoint 0 is the start, so leg n ends at waypoint n+1: for one leg with
				// waypoints [start, end], the arrive step takes waypoints[1].Name. AddRange
				// enumerates the Select before i++ runs, so each step sees its own leg's index.
				int i = 1;
				foreach (var leg in result.Routes.First().Legs)
				{
					steps.AddRange(leg.Steps.Select(step => {
						var vm = new NavigationStepViewModel(step);
						if (step.Maneuver.Type == "arrive")
						{
							vm.Description = result.Waypoints[i].Name;
						}
						return vm;
					}));
					i++;
				}
				NavigationSteps = new FastObservableCollection<NavigationStepViewModel>(steps);
				// 0.000621371 converts meters to miles and "0.##" drops trailing zeros: 2500 m
				// gives 1.5534275, shown as "1.55" followed by the localized abbreviation.
				NavigationTotalDistance = $"{(result.Routes.First().Distance * 0.000621371).ToString("0.##")} {AppResources.GetLocalizedString("MilesAbbreviation")}";
				ShowStartEndNavigationView?.Invoke(this, true);
			}
			IsLoading = false;
		}

		public async Task OnPoiSelected(PoiSelectedMessage message)
		{
			var poiPoint = new PointOfInterest()
			{
				Coordinates = new Coordinates(message.Coordinate.Latitude, message.Coordinate.Longitude),
				Name = message.Title,
				Type = PoiType.Poi
			};
			// Unlike OnStationPoiSelected this calls NavigateTo directly, so the picked place
			// keeps type Poi and a Gps start is kept as it is.
			if (_navigationFromSelected)
				StartLocation = poiPoint;
			else
				EndLocation = poiPoint;
			
			await NavigateTo(StartLocation, EndLocation);
		}

		/// <summary>
		/// Restores the profile from the riding state without requesting a route, since the field
		/// is written instead of the property.
		/// </summary>
		public void Reset(bool isRiding)
		{
			_routeProfile = (isRiding) ? RouteProfile.QuaraVel : RouteProfile.Walking;
			RaisePropertyChanged(() => RouteProfile);
		}
	}
}
