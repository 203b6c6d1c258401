/*
 * Keeps a per-month cache of account trips for a calendar view, exposing the dates that have trips
 * and the trips on the selected day. Changing SelectedDate starts a background update that reads
 * the selected month from the cache and fetches it from the account service when absent. A fetch
 * first reserves the month's key with a null value so repeated requests for that month return
 * early, then stores the wrapped trips and refreshes the highlighted dates. Collection changes are
 * sent through the main thread dispatcher, and the shared dictionary is guarded by locking on
 * itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Skyline.Classic.Classes;

using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;

using VelraTra.Models;
using VelraTra.Classes;
using VelraTra.Services.QuaraVel;

namespace VelraTra.ViewModels.Profile
{
    public class AccountTripsViewModel : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// Keyed by "year/month" with no zero padding, so March gives a key ending in "/3"; a null
        /// value means that month's fetch has started but not finished.
        /// </summary>
        private Dictionary<string, List<TripViewModel>> _tripsDictionary;

        private DateTime _selectedDate;
        private FastObservableCollection<DateTime> _highlightedDates;
        private FastObservableCollection<TripViewModel> _selectedDayTrips;

        #endregion Fields

        #region Properties

        public DateTime SelectedDate
        {
            get
            {
                return _selectedDate;
            }
            set
            {
                if (_selectedDate != value)
                {
                    _selectedDate = value;
                    this.RaisePropertyChanged(() => SelectedDate);

                    // Fire-and-forget, so the lookup and any fetch run off the calling thread,
                    // which is why later collection updates go through the main thread dispatcher.
                    Task.Run(() => UpdateSelectedDayTrips());
                }
            }
        }

        public FastObservableCollection<DateTime> HighlightedDates
        {
            get { return _highlightedDates; }
            set
            {
                _highlightedDates = value;
                this.RaisePropertyChanged(() => HighlightedDates);
            }
        }

        public FastObservableCollection<TripViewModel> SelectedDayTrips
        {
            get { return _selectedDayTrips; }
            set
            {
                _selectedDayTrips = value;
                this.RaisePropertyChanged(() => SelectedDayTrips);
            }
        }

        public IMvxCommand LoadDataForMonthCommand
        {
            get
            {
                // A new command is built on each read; the month is taken from the DateTime
                // argument and the day is ignored.
                return new MvxCommand<DateTime>(async (dt) =>
                {
                    await FetchTripsForMonth(dt.Year, dt.Month);
                });
            }
        }

        public IMvxCommand TripSelectedCommand
        {
            get
            {
                return new MvxCommand<TripViewModel>((vm) =>
                {
                    // Copies the trip's fields into a bundle so the detail view model receives
                    // plain values.
                    var bundle = new TripDetailBundle(vm.StartDate, vm.StartLocation,
                                                        vm.EndDate, vm.EndLocation,
                                                        vm.Miles, vm.Cost, vm.Minutes,
                                                        vm.StartCoords.Latitude, vm.StartCoords.Longitude,
                                                        vm.EndCoords.Latitude, vm.EndCoords.Longitude);

                    ShowViewModel<AccountTripDetailViewModel>(bundle);
                });
            }
        }

        #endregion Properties

        #region Constructor

        public AccountTripsViewModel()
        {
            _tripsDictionary = new Dictionary<string, List<TripViewModel>>();

            SelectedDayTrips = new FastObservableCollection<TripViewModel>();
            HighlightedDates = new FastObservableCollection<DateTime>();

            // Since the field starts at default(DateTime), this assignment always passes the
            // inequality check in the setter and starts loading the current month.
            SelectedDate = DateTime.Today;
        }

        #endregion Constructor

        #region Load Methods

        private async Task UpdateSelectedDayTrips()
        {
            // Can trigger a fetch, and this await only completes once the month's key is present
            // in the dictionary.
            var trips = await GetTripsFromDictionary(SelectedDate.Year, SelectedDate.Month);

            // Null means the month is still being fetched; FetchTripsForMonth calls this method
            // again after storing trips if the same month is still selected.
            if (trips != null)
            {
                Mvx.Resolve<IMvxMainThreadDispatcher>()
                    .RequestMainThreadAction(() =>
                    {
                        // get trips for the selected day
                        var selectedDayTrips = trips.Where(t => t.StartDate.Day == SelectedDate.Day);

                        // Only the day is compared because the list is the one stored under the
                        // selected year and month.
                        if (selectedDayTrips != null && selectedDayTrips.Count() > 0)
                        {
                            // clear/add new items, but dont fire change event
                            SelectedDayTrips.AddItems(selectedDayTrips, false);
                            // raise property changed on the using collection
                            RaisePropertyChanged(() => SelectedDayTrips);
                        }
                        else
                        {
                            // no trips for this day, so remove those of the previously selected day
                            SelectedDayTrips.Clear();
                            RaisePropertyChanged(() => SelectedDayTrips);
                        }
                    });
            }
        }

        private async Task FetchTripsForMonth(int year, int month)
        {
            if(TripsHaveBeenFetched(year, month))
            {
                return;
            }

            // Add the month to the dictionary, we'll set the trips later
            AddTripsToDictionary(year, month, null);

            // If the service yields null, nothing is stored and the reserved null entry remains.
            var service = await ServiceCaller.CallService(() => AccountService.GetTrips(year, month));

            if (service != null)
            {
                var trips = new List<TripViewModel>();

                foreach (var trip in service)
                {
                    trips.Add(new TripViewModel(trip));
                }

                AddTripsToDictionary(year, month, trips);

                // Only refresh the day list when the fetched month is the one being viewed, since
                // the user may have moved to another month while waiting.
                if (SelectedDate.Year == year && SelectedDate.Month == month)
                {
                    await UpdateSelectedDayTrips();
                }
            }
        }

        private bool TripsHaveBeenFetched(int year, int month)
        {
            // Must build the same key format as AddTripsToDictionary and GetTripsFromDictionary,
            // or cached months would never be found.
            var key = string.Format("{0}/{1}", year, month);

            lock (_tripsDictionary)
            {
                if (_tripsDictionary.ContainsKey(key))
                {
                    return true;
                }
            }

            return false;
        }

        private void AddTripsToDictionary(int year, int month, List<TripViewModel> trips)
        {
            var key = string.Format("{0}/{1}", year, month);

            lock (_tripsDictionary)
            {
                if (_tripsDictionary.ContainsKey(key))
                {
                    _tripsDictionary[key] = trips;
                    // Runs inside the lock, but with null trips (the reservation step) it returns
                    // early and leaves the highlighted dates unchanged.
                    UpdateHighlightedDates(year, month, trips);
                }
                else
                {
                    _tripsDictionary.Add(key, trips);
                    UpdateHighlightedDates(year, month, trips);
                }
            }
        }

        private void UpdateHighlightedDates(int year, int month, List<TripViewModel> trips)
        {
            if (trips == null)
            {
                return;
            }
            // we dont care how many trips per day, just the number of dates with 1 or more trips
            var dates = new List<DateTime>();

            foreach (var trip in trips)
            {
                // Deduplicates by day, for example trips starting on days 5, 5 and 12 yield two
                // dates.
                if (!dates.Any(d => d.Day == trip.StartDate.Day))
                {
                    // Rebuilt from the passed year and month rather than the trip's own StartDate,
                    // so the time of day is dropped.
                    dates.Add(new DateTime(year, month, trip.StartDate.Day));
                }
            }

            // Dispatched because this can be reached from the background task started by the
            // SelectedDate setter.
            Mvx.Resolve<IMvxMainThreadDispatcher>()
                .RequestMainThreadAction(() =>
                {
                    // clear/add new items, but dont fire change event
                    HighlightedDates.AddItems(dates, false);
                    // raise property changed on the using collection
                    RaisePropertyChanged(() => HighlightedDates);
                });
        }

        private async Task<List<TripViewModel>> GetTripsFromDictionary(int year, int month)
        {
            var key = string.Format("{0}/{1}", year, month);

            lock (_tripsDictionary)
            {
                if (_tripsDictionary.ContainsKey(key))
                {
                    return _tripsDictionary[key];
                }
            }

            // FetchTripsForMonth always adds the key before its first await, so the recursive call
            // below finds the key and returns without recursing again.
            await FetchTripsForMonth(year, month);

            return await GetTripsFromDictionary(year, month);
        }

        #endregion Load Methods
    }
}
