/*
 * Shows all service locations as map pins and records the one the user picks. Locations are
 * fetched in the background from the constructor and again on every resume, and each successful
 * fetch replaces LocationModels and Pins together. Picking a pin by name stores that location in
 * settings, then raises LocationSelected so the view can react.
 */
using System;
using System.Collections.Generic;
using MvvmCross.Core.ViewModels;
using VelraTra.Classes;
using VelraTra.Dependencies;
using VelraTra.Models;
using VelraTra.Profile;
using VelraTra.Services.QuaraVel;
using VelraTra.ViewModels.Locations;
using VelraTra.ViewModels.Profile;
using VelraTra.ViewModels.Stations;
using VelraTra.ViewModels.Mapping;
using System.Linq;
using System.Threading.Tasks;
using Skyline.Classic.Classes;

namespace VelraTra.ViewModels
{
    public class LocationsMapViewModel : BaseViewModel
    {
        public List<LocationModel> LocationModels { get; set; }


        FastObservableCollection<MapPin> _pins;

        public FastObservableCollection<MapPin> Pins
        {
            get { return _pins; }
            set
            {
                _pins = value;
                RaisePropertyChanged(() => Pins);
            }
        }

        CameraPosition _mapCameraPosition;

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

        public LocationsMapViewModel()
        {
            IsLoading = true;

            
            // A fixed starting camera, so the map shows something before the locations arrive.
            MapCameraPosition = new CameraPosition
                {
                    Latitude = 36, Longitude = -93, Zoom = 3, ShouldAnimateImmediately = true,
                };

            Task.Run(ReloadLocations);
        }

        public IMvxCommand SeeListOfLocationsCommand
        {
            get
            {
                return new MvxCommand(() =>
                {                    
                    ShowViewModel<LocationListViewModel>();
                    
                });
            }
        }

        public event EventHandler<LocationModel> LocationSelected;

        public IMvxCommand LocationSelectedCommand
        {
            get
            {
                return new MvxCommand<string>((string locationName) =>
                {
                    // SingleOrDefault gives null for an unknown name, which makes the command do
                    // nothing. It throws if two locations share the name.
                    var location = LocationModels.SingleOrDefault(l => l.Name == locationName);
                    if (location != null)
                    {
                        // Reuses the stored selection when one exists, keeping its other data, and
                        // assigns it back so the settings property setter receives the change.
                        var selLocation = VellelorSettings.Instance.SelectedLocation ?? new StoredSelectedLocation();

                        selLocation.LocationModel = location;

                        VellelorSettings.Instance.SelectedLocation = selLocation;
                        
                        LocationSelected.Invoke(this, location);
                    }
                    
                });
            }
        }

        /// <summary>
        /// Reloading on resume picks up location changes made while another screen was shown.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();

            Task.Run(ReloadLocations);
        }

        public async Task ReloadLocations()
        {
            IsLoading = true;

            // A null result keeps the previous locations and pins. IsLoading is cleared either
            // way.
            var locations = await ServiceCaller.CallService(SystemService.GetLocationsList, null, true);

            if (locations != null)
            {
                LocationModels = locations;
                // A new collection is assigned rather than filled, so the Pins setter raises its
                // change notification.
                Pins = new FastObservableCollection<MapPin>(LocationModels.Select(l => new MapPin(l)));
            }

            IsLoading = false;
        }
    }
}
