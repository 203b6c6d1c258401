/*
 * Hosts the map screen and switches it among four child view models (locations map, stations map,
 * route selection, turn-by-turn navigation) through CurrentVm, which the view binds to. The
 * constructor picks the starting child from the stored selected location, hooks child and menu
 * events, and subscribes to messenger messages that drive refreshes, toasts, station and
 * point-of-interest selection. Choosing a location runs through LocationListItemClicked, which
 * clears cached station data, updates title, logo and system info, and reloads pins. OnResume
 * starts a 30-second refresh loop and OnPause cancels it. Bike checkout parses the typed number
 * and goes down either the dash (unlock code) or the dock-number path.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using VelraTra.Classes;
using VelraTra.Models;
using VelraTra.ViewModels.Locations;
using VelraTra.ViewModels.Profile;
using VelraTra.ViewModels.Walkthrough;
using VelraTra.Wrappers;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using VelraTra.Profile;
using VelraTra.Services.QuaraVel;
using System.Threading.Tasks;
using VelraTra.Models.Gbfs;
using VelraTra.Services.Gbfs;
using VelraTra.ViewModels.StationsMap;
using VelraTra.Classes.Bundle;
using VelraTra.Services.CrashlyticsService;
using VelraTra.Dependencies;
using VelraTra.Classes.Messages;

namespace VelraTra.ViewModels.Mapping
{
    public class MapViewModel : BaseViewModel
    {
        /// <summary>
        /// Subscription tokens are kept in fields because the MvvmCross messenger by default holds
        /// subscriptions weakly and drops them once their token is garbage collected.
        /// </summary>
        private readonly MvxSubscriptionToken _locationToken;
        private readonly MvxSubscriptionToken _stationToken;
        private readonly MvxSubscriptionToken _toastToken;
        private readonly MvxSubscriptionToken _checkoutAnotherBikeToken;
        private readonly MvxSubscriptionToken _showLocationListToken;
        private readonly MvxSubscriptionToken _poiSelectedToken;
        private readonly MvxSubscriptionToken _poiDirectionsToken;
        private readonly MvxSubscriptionToken _notificationReceivedToken;
        private readonly MvxSubscriptionToken _appDidActivateToken;
        /// <summary>
        /// Set to true only when a finish-checkout message asks for another bike, and never set
        /// back to false in this class; BikeCheckoutCancelledCommand acts only while it is true.
        /// </summary>
        private bool _hasCheckedOutBike = false;
        /// <summary>
        /// Replaced with a new source on every OnResume and cancelled in OnPause, which ends the
        /// running RefreshAsyncTimer loop.
        /// </summary>
        private CancellationTokenSource _autoRefreshCancellationTokenSource;
        private MenuNavigationViewModel _menuNavigationViewModel;

        /// <summary>
        /// Seconds after a completed dash checkout during which a "not riding" status counts as a
        /// failed unlock; UpdateIsRiding compares the elapsed time against this value.
        /// </summary>
        private const int DashBikeCheckoutErrorThreshold = 45;

        public MapViewModel(IMvxMessenger messenger)
        {
            // On first launch the location picker is flagged and secure storage is reset, and the
            // flag is cleared so every later launch takes the else branch.
            if (VellelorSettings.Instance.IsFirstRun)
            {
                VellelorAppContext.Instance.NeedsToDisplayLocationSelection = true;
                VellelorAppContext.Instance.ResetSecureStorage();
                VellelorSettings.Instance.IsFirstRun = false;
            }
            else
            {
                VellelorAppContext.Instance.NeedsToDisplayLocationSelection = false;
            }

            Title = AppResources.GetLocalizedString("SelectALocation");

            LocationsMapVm = new LocationsMapViewModel();
            // Child view models report back through events; these handlers are what let a child
            // change CurrentVm or raise a toast on this screen.
            LocationsMapVm.LocationSelected += LocationsMapVm_LocationSelected;

            StationsMapVm = new StationsMapViewModel();
            StationsMapVm.OnNavigateToLocation += StationsMapVm_OnNavigateToLocation;
            StationsMapVm.OnCurrentVmChange += OnCurrentVmChange;
            StationsMapVm.OnToastMessage += StationsMapVm_OnToastMessage;

            RouteSelectMapViewModel = new RouteSelectMapViewModel();
            RouteSelectMapViewModel.OnNavigationCancelled += NavigationMapVm_OnCancelled;

            AccountInfoVm = new AccountInfoViewModel(messenger);

            // The menu view model is a shared instance, so its events reach this screen's handlers
            // for as long as the subscriptions exist.
            _menuNavigationViewModel = MenuNavigationViewModel.Instance;
            _menuNavigationViewModel.OnViewLocationsSelected += OnViewLocationsSelected;
            _menuNavigationViewModel.OnMenuMapSelected += OnMenuMapSelected;

            // Each message type gets its own handler; most handlers are async void and wrap their
            // body in try/catch so a failure is logged instead of escaping.
            _locationToken = messenger.Subscribe<LocationMessage>(OnLocationMessage);
            _stationToken = messenger.Subscribe<StationSelectedMessage>(OnStationSelectedMessage);
            _toastToken = messenger.Subscribe<ToastMessage>(OnToastMessage);
            _checkoutAnotherBikeToken = messenger.Subscribe<FinishBikeCheckoutMessage>(OnFinishBikeCheckoutMessage);
            _poiSelectedToken = messenger.Subscribe<PoiSelectedMessage>(OnPoiSelectedMessage);
            _poiDirectionsToken = messenger.Subscribe<PoiRouteMessage>(OnPoiRouteMessage);
            _notificationReceivedToken = messenger.Subscribe<NotificationReceivedMessage>(OnNotificationReceivedMessage);
            _appDidActivateToken = messenger.Subscribe<ApplicationDidActivateMessage>(OnAppActivationMessage);

            NavigatingMapVm = new NavigatingMapViewModel();

            // Without a stored location model the locations map is shown and an empty
            // StoredSelectedLocation is stored, so later code that writes to SelectedLocation
            // (such as clearing Stations in LocationListItemClicked) has an object to work on.
            if (VellelorSettings.Instance.SelectedLocation?.LocationModel == null)
            {
                CurrentVm = LocationsMapVm;
                VellelorSettings.Instance.SelectedLocation = new StoredSelectedLocation();
            }
            else
            {
                CurrentVm = StationsMapVm;
                // Helpers are initialised synchronously so the stations map has location context
                // before the background task below starts.
                Helpers.Instance.InitFromLocation(VellelorSettings.Instance.SelectedLocation.LocationModel);
                // Runs off the constructor: first checks whether the stored location needs
                // refreshing (which may reselect it), then sets title, logo and system info, then
                // restores the previous stations view. The constructor returns before any of this
                // finishes.
                Task.Run(async () =>
                {
                    await RefreshLocation();
                    await UpdateLocation(VellelorSettings.Instance.SelectedLocation.LocationModel);
                    await StationsMapVm.LoadPreviousLocation();
                });
            }
        }

        /// <summary>
        /// Forwards a child's toast text to the bound ToastMessage property.
        /// </summary>
        private void StationsMapVm_OnToastMessage(object sender, string message)
        {
            ToastMessage = message;
        }

        /// <summary>
        /// Acts only while the locations map is showing; any other child ignores location messages.
        /// </summary>
        private async void OnLocationMessage(LocationMessage locationMessage)
        {
            try
            {
                if (CurrentVm is LocationsMapViewModel == false)
                {
                    return;
                }

                // Short delay before clearing the selected pin and touching the location list.
                await Task.Delay(500);
                StationsMapVm.SelectedMapPin = null;
                if (LocationsMapVm == null || LocationsMapVm.LocationModels == null)
                {
                    // If the location list has not loaded yet, waits on it through
                    // NonBlockingWait; a false result shows a generic error and abandons the
                    // selection.
                    var locatationListLoaded = await Helpers.Instance.NonBlockingWait(() => LocationsMapVm.LocationModels != null, 2000, 10);
                    if (!locatationListLoaded)
                    {
                        Helpers.Instance.ShowGenericError();
                        return;
                    }
                }
                var newLocation = VellelorSettings.Instance.SelectedLocation.LocationModel;
                // Removing by name before adding leaves exactly one entry with that name, the
                // stored model, which is then selected.
                LocationsMapVm.LocationModels.RemoveAll(m => m.Name == newLocation.Name);
                LocationsMapVm.LocationModels.Add(newLocation);

                await LocationListItemClicked(newLocation);
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }

        private async void OnStationSelectedMessage(StationSelectedMessage stationMessage)
        {
            try
            {
                // When the locations map is showing, the current location (matched by name) is
                // selected first so that station pins exist before the marker command runs.
                if (CurrentVm is LocationsMapViewModel)
                {
                    await LocationListItemClicked(LocationsMapVm.LocationModels.FirstOrDefault(m => m.Name == VellelorAppContext.Instance.CurrentLocationName));
                }

                // The one-second wait gives the pins time to load; if no pin matches the station
                // name, First throws and the exception is logged.
                await Task.Delay(1000);
                (StationsMapVm.MarkerSelectedCommand as ICommand).Execute((StationMapPin)StationsMapVm.MapPins.First(p => p.Name == stationMessage.Station.Name));
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }

        private async void OnToastMessage(ToastMessage toastMessage)
        {
            try
            {
                // Toast text is set after a 500 ms delay.
                await Task.Delay(500);
                ToastMessage = toastMessage.Toast;
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }

        private async void OnFinishBikeCheckoutMessage(FinishBikeCheckoutMessage message)
        {
            try
            {
                await Task.Delay(500);

                // Asking for another bike raises the one-shot prompt flag and arms the cancel
                // command; otherwise the selected pin is cleared and a refresh runs that may also
                // toggle the docks view.
                if (message.ShouldCheckoutAnotherBike)
                {
                    ShouldShowCheckoutBikePrompt = true;
                    _hasCheckedOutBike = true;
                }
                else
                {
                    StationsMapVm.SelectedMapPin = null;
                    await RefreshAsync(true);
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }

        private async void OnPoiSelectedMessage(PoiSelectedMessage message)
        {
            try
            {
                if (message.IsStation)
                {
                    // Looks the station up by Id among selectable pins; no match passes null on,
                    // and more than one match makes SingleOrDefault throw, which is logged.
                    var station = StationsMapVm.MapPins.SingleOrDefault(p => (p as SelectableMapPin)?.Id == message.StationId) as SelectableMapPin;
                    await this.RouteSelectMapViewModel.OnStationPoiSelected(station);
                }
                else
                {
                    await this.RouteSelectMapViewModel.OnPoiSelected(message);
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }

        private async void OnPoiRouteMessage(PoiRouteMessage message)
        {
            try
            {
                await this.RouteSelectMapViewModel.OnPoiDirectionsSelected(message.Directions);
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }

        private async void OnNotificationReceivedMessage(NotificationReceivedMessage message)
        {
            try
            {
                // Passing true lets the refresh also sync the bikes/docks toggle with the riding
                // state.
                await RefreshAsync(true);
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }

        private async void OnAppActivationMessage(ApplicationDidActivateMessage appActivatedMessage)
        {
            // On activation the selected location is re-checked; the location is reselected only
            // when the helper reports true.
            await RefreshLocation();
        }

        /// <summary>
        /// Loops until cancelled: every 30 seconds it refreshes the location if needed and, when
        /// automatic refresh is on, refreshes stations without touching the docks toggle. For
        /// example, resuming at time 0 gives the first pass at 30 s and the next at 60 s.
        /// </summary>
        private async Task RefreshAsyncTimer(CancellationToken token)
        {
            try
            {
                while (true)
                {
                    // Cancelling the token makes this delay throw TaskCanceledException, which the
                    // empty catch below turns into a quiet end of the loop.
                    await Task.Delay(30000, token);
                    await RefreshLocationIfNecessary();
                    if (VellelorSettings.Instance.RefreshAutomatically)
                    {
                        await RefreshAsync(false);
                    }
                }
            }
            catch (TaskCanceledException) { }
            catch (Exception ex)
            {
                // Any other exception is logged and ends the loop; it is started again only by the
                // next OnResume.
                LogException(ex);
            }
        }

        /// <summary>
        /// Stations are refreshed only once a GBFS base URL is known, but the riding status is
        /// always updated. UpdateIsRiding is async void, so this method returns without waiting for
        /// it.
        /// </summary>
        private async Task RefreshAsync(bool updateIsDocksShowing)
        {
            if (VellelorAppContext.Instance.WebServiceBaseUrlGbfs != null)
            {
                await StationsMapVm.RefreshAsync();
            }
            UpdateIsRiding(updateIsDocksShowing);
        }

        private async Task RefreshLocation()
        {
            // The helper returns true when the stored location changed, and only then is the
            // location reselected.
            if (await Helpers.Instance.RefreshSelectedLocation())
            {
                await LocationListItemClicked(VellelorSettings.Instance.SelectedLocation.LocationModel);
            }
        }

        private async Task RefreshLocationIfNecessary()
        {
            if (await Helpers.Instance.RefreshSelectedLocationIfNecessary())
            {
                await LocationListItemClicked(VellelorSettings.Instance.SelectedLocation.LocationModel);
            }
        }

        private void OnViewLocationsSelected(object sender, EventArgs e)
        {
            ViewLocations();
        }

        private async void OnMenuMapSelected(object sender, EventArgs e)
        {
            // Reselects the stored location from the menu only when one exists; otherwise nothing
            // happens.
            if (VellelorSettings.Instance.SelectedLocation?.LocationModel != null)
            {
                await LocationListItemClicked(VellelorSettings.Instance.SelectedLocation.LocationModel);
            }
        }

        public void Init()
        {
            // Shows the walkthrough until the settings record it as finished.
            if (!VellelorSettings.Instance.HasFinishedWalkthrough)
            {
                ShowViewModel<WalkthroughViewModel>();
            }
        }

        private bool _needsAnimateZoom;
        /// <summary>
        /// Set to true by AnimateZoom and by LocationListItemClicked when it switches to the
        /// stations map; this class never sets it back to false.
        /// </summary>
        public bool NeedsAnimateZoom
        {
            get
            {
                return _needsAnimateZoom;
            }
            set
            {
                _needsAnimateZoom = value;
                RaisePropertyChanged(() => NeedsAnimateZoom);
            }
        }

        private bool _isRiding;
        public bool IsRiding
        {
            get
            {
                return _isRiding;
            }
            set
            {
                _isRiding = value;
                RaisePropertyChanged(() => IsRiding);
            }
        }

        private bool _retryingDashCheckout;
        /// <summary>
        /// Set to true in UpdateIsRiding when a dash unlock appears to have failed.
        /// </summary>
        public bool RetryingDashCheckout
        {
            get
            {
                return _retryingDashCheckout;
            }
            set
            {
                _retryingDashCheckout = value;
                RaisePropertyChanged(() => RetryingDashCheckout);
            }
        }

        /// <summary>
        /// Each get builds a new command. It acts only after a "checkout another bike" flow: it
        /// clears the selected pin and shows the docks, or, if they are already visible, shows a
        /// toast saying so.
        /// </summary>
        public IMvxCommand BikeCheckoutCancelledCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    if (_hasCheckedOutBike)
                    {
                        StationsMapVm.SelectedMapPin = null;

                        if (!StationsMapVm.IsDocksVisible)
                        {
                            StationsMapVm.ShowDocksCommand.Execute();
                        }
                        else
                        {
                            ToastMessage = AppResources.GetLocalizedString("ShowingDocks");
                        }
                    }
                });
            }
        }

        public IMvxCommand ProfileSelectedCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    if (VellelorSettings.Instance.IsUserLoggedIn)
                    {
                        ShowViewModel<AccountDetailViewModel>();
                    }
                    else
                    {
                        ShowViewModel<LoginViewModel>();
                    }
                });
            }
        }

        public IMvxCommand NavHeaderClicked
        {
            get
            {
                return new MvxCommand(() =>
                {
                    // The header does nothing until a current location name is known; after that
                    // it opens login or the account details depending on sign-in state.
                    if (string.IsNullOrWhiteSpace(VellelorAppContext.Instance.CurrentLocationName))
                    {
                        return;
                    }
                    if (!VellelorSettings.Instance.IsUserLoggedIn)
                    {
                        ShowViewModel<LoginViewModel>();
                    }
                    else
                    {
                        ShowViewModel<AccountDetailViewModel>();
                    }
                });
            }
        }

        private async void StationsMapVm_OnNavigateToLocation(object sender, SelectableMapPin pin)
        {
            // The riding state is passed so the route selection can be set up for a rider or for
            // someone still looking for a bike.
            await this.RouteSelectMapViewModel.NavigateToFromCurrentLocation(pin, IsRiding);
        }

        /// <summary>
        /// Maps the requested child type to its instance. The locations map also reloads its list
        /// on the thread pool, and route selection is reset with the riding state. Types that are
        /// not listed leave CurrentVm unchanged.
        /// </summary>
        private void OnCurrentVmChange(object sender, Type e)
        {
            if (e == typeof(LocationsMapViewModel))
            {
                CurrentVm = LocationsMapVm;
                Task.Run(LocationsMapVm.ReloadLocations);
            }
            else if (e == typeof(StationsMapViewModel))
            {
                CurrentVm = StationsMapVm;
            }
            else if (e == typeof(RouteSelectMapViewModel))
            {
                CurrentVm = this.RouteSelectMapViewModel;
                this.RouteSelectMapViewModel.Reset(IsRiding);
            }

            if (e == typeof(NavigatingMapViewModel))
            {
                CurrentVm = NavigatingMapVm;
            }
        }

        private async void LocationsMapVm_LocationSelected(object sender, LocationModel e)
        {
            await LocationListItemClicked(e);
        }

        private void NavigationMapVm_OnCancelled(object sender, EventArgs e)
        {
            // Turning off immediate animation before switching back keeps the stations camera from
            // jumping when it reappears.
            if (StationsMapVm.MapCameraPosition != null)
            {
                StationsMapVm.MapCameraPosition.ShouldAnimateImmediately = false;
            }

            CurrentVm = StationsMapVm;
        }

        /// <summary>
        /// The public entry point for selecting a location. Every location change in this class
        /// (list taps, menu, refreshes, messages) goes through here.
        /// </summary>
        public async Task LocationListItemClicked(LocationModel l)
        {
            //in addition to refresh station locations, refresh static station information to update logo and contact info.
            BaseGbfsApiService.ResetTtlTimers();

            // The switch and the zoom animation request happen only when coming from another
            // child, so reselecting from the stations map does not zoom again.
            if (!(CurrentVm is StationsMapViewModel))
            {
                CurrentVm = StationsMapVm;
                NeedsAnimateZoom = true;
            }

            StationsMapVm.IsLoading = true;

            // Stored stations are cleared and the settings object is reassigned so its setter sees
            // the change before pins are reloaded for the new location.
            var storedLocation = VellelorSettings.Instance.SelectedLocation;
            storedLocation.Stations = null;
            VellelorSettings.Instance.SelectedLocation = storedLocation;

            // Order matters: helpers are initialised for the location before UpdateLocation
            // fetches system info and before the pins are reloaded.
            Helpers.Instance.InitFromLocation(l);
            await UpdateLocation(l);
            await StationsMapVm.ReloadPins();
            StationsMapVm.IsLoading = false;
        }

        private object _currentVm;
        /// <summary>
        /// Holds whichever child the view shows; the setter keeps IsLocationsViewVisible in sync by
        /// comparing the new value with the LocationsMapVm reference.
        /// </summary>
        public object CurrentVm
        {
            get
            {
                return _currentVm;
            }
            set
            {
                _currentVm = value;
                RaisePropertyChanged(() => CurrentVm);
                IsLocationsViewVisible = value == (object)LocationsMapVm;
            }
        }

        private bool _isLocationsViewVisible;
        public bool IsLocationsViewVisible
        {
            get
            {
                return _isLocationsViewVisible;
            }
            set
            {
                _isLocationsViewVisible = value;
                RaisePropertyChanged(() => IsLocationsViewVisible);
            }
        }

        private string _logoSvg;
        public string LogoSvg
        {
            get
            {
                return _logoSvg;
            }
            set
            {
                _logoSvg = value;
                RaisePropertyChanged(() => LogoSvg);
            }
        }

        private string _selectedLocation;
        public string SelectedLocation
        {
            get
            {
                return _selectedLocation;
            }
            set
            {
                _selectedLocation = value;
                RaisePropertyChanged(() => SelectedLocation);
            }
        }

        public LocationsMapViewModel LocationsMapVm { get; set; }

        public StationsMapViewModel StationsMapVm { get; set; }

        public RouteSelectMapViewModel RouteSelectMapViewModel { get; set; }

        public NavigatingMapViewModel NavigatingMapVm { get; set; }

        public bool IsDebuggableBuild => VellelorAppContext.Instance.IsDebuggableBuild;

        private string _toastMessage;
        public string ToastMessage
        {
            get
            {
                return _toastMessage;
            }
            set
            {
                _toastMessage = value;
                RaisePropertyChanged(() => ToastMessage);
            }
        }

        private bool _shouldShowCheckoutBikePrompt;
        /// <summary>
        /// Works as a trigger rather than stored state: the setter raises the change notification
        /// and then clears the field, so the getter reads false afterwards.
        /// </summary>
        public bool ShouldShowCheckoutBikePrompt
        {
            get
            {
                return _shouldShowCheckoutBikePrompt;
            }
            set
            {
                _shouldShowCheckoutBikePrompt = value;
                RaisePropertyChanged(() => ShouldShowCheckoutBikePrompt);
                _shouldShowCheckoutBikePrompt = false;
            }
        }

        private BikeCheckoutError _bikeCheckoutError;
        public BikeCheckoutError BikeCheckoutError
        {
            get
            {
                return _bikeCheckoutError;
            }
            set
            {
                _bikeCheckoutError = value;
                RaisePropertyChanged(() => BikeCheckoutError);
            }
        }

        public AccountInfoViewModel AccountInfoVm { get; set; }

        public bool IsSignedIn
        {
            get
            {
                return VellelorSettings.Instance.IsUserLoggedIn;
            }
        }

        public string FullName
        {
            get
            {
                // Joins first and last name with a single space, read from the current user each
                // time it is accessed.
                return string.Format("{0} {1}", VellelorSettings.Instance.CurrentUser.FirstName, VellelorSettings.Instance.CurrentUser.LastName);
            }
        }

        public string UserPlan
        {
            get
            {
                return VellelorSettings.Instance.CurrentUser.SubscriptionName;
            }
        }

        public MenuNavigationViewModel NavigationViewModel
        {
            get
            {
                return MenuNavigationViewModel.Instance;
            }
        }

        /// <summary>
        /// Back steps down one level at a time: from route selection to the stations map with the
        /// pin cleared, then from a selected pin to no pin, and only after that closes the screen.
        /// </summary>
        public IMvxCommand BackButtonCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    if (CurrentVm == RouteSelectMapViewModel)
                    {
                        if (StationsMapVm.MapCameraPosition != null)
                        {
                            StationsMapVm.MapCameraPosition.ShouldAnimateImmediately = false;
                        }

                        CurrentVm = StationsMapVm;
                        StationsMapVm.SelectedMapPin = null;
                    }
                    else if (CurrentVm == StationsMapVm && StationsMapVm.SelectedMapPin != null)
                    {
                        StationsMapVm.SelectedMapPin = null;
                    }
                    else
                    {
                        Close(this);
                    }
                });
            }
        }

        public IMvxCommand GoToLocationListCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    ShowViewModel<LocationListViewModel>();
                });
            }
        }

        public IMvxCommand ViewLocationsSelectedCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    ViewLocations();
                });
            }
        }

        public IMvxCommand ShowMenuCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    ShowViewModel<MenuNavigationViewModel>();
                });
            }
        }

        /// <summary>
        /// Dash mode and dock mode share this command; the dash-bikes setting decides which
        /// checkout runs and how errors are shown.
        /// </summary>
        public IMvxCommand AttemptBikeCheckoutCommand
        {
            get
            {
                return new MvxCommand<string>(async (inputString) =>
                {
                    BikeCheckoutError = null;
                    // A null input becomes 0. Non-numeric or out-of-range text shows a checkout error.
                    int inputNum;
                    try
                    {
                        // For example, "12" gives 12, "12a" throws FormatException and a value
                        // such as "99999999999" throws OverflowException; both exceptions fall
                        // into the handler below.
                        inputNum = Convert.ToInt32(inputString);
                    }
                    catch (Exception ex) when (ex is FormatException || ex is OverflowException)
                    {
                        // In dash mode the prompt is reopened with the error; in dock mode a
                        // retryable BikeCheckoutError is set for the view instead.
                        if (VellelorSettings.Instance.AreDashBikesEnabled)
                        {
                            DisplayCheckoutAlert(false, string.Format(AppResources.GetLocalizedString("FailedToCheckoutDashBike"), inputString));
                        }
                        else
                        {
                            BikeCheckoutError = new BikeCheckoutError()
                            {
                                IsTryAgain = true,
                                Title = string.Empty,
                                ActionText = string.Empty,
                                Error = string.Format(AppResources.GetLocalizedString("FailedToCheckoutBikeAtDock"), inputString)
                            };
                        }
                        return;
                    }

                    if (VellelorSettings.Instance.AreDashBikesEnabled)
                    {
                        await AttemptDashCheckout(inputNum);
                    }
                    else
                    {
                        await AttemptStationBasedCheckout(inputNum);
                    }
                });

            }
        }

        /// <summary>
        /// Uses the selected pin's Id as the station, so a pin must already be selected. Success
        /// needs a non-null result, a blank error message and a non-null payload, in which case the
        /// success screen opens with the response's own IsSuccess copied into the bundle.
        /// </summary>
        public async Task AttemptStationBasedCheckout(int dockNum)
        {
            var isCheckoutSuccesfullyCompleted = false;
            var checkoutRequest = new CheckoutBikeDto
            {
                StationId = StationsMapVm.SelectedMapPin.Id,
                DockNumber = dockNum
            };
            var servicResult = await CheckoutBikeAsync(checkoutRequest);
            if (servicResult != null && string.IsNullOrWhiteSpace(servicResult.ErrorMessage) && servicResult.Result != null)
            {
                isCheckoutSuccesfullyCompleted = true;
                VellelorAnswers.LogCheckout(true, null);
                var result = servicResult.Result;

                var checkoutBundle = new BikeCheckoutSuccessBundle
                {
                    DockNumber = dockNum,
                    IsCheckoutSuccess = result.IsSuccess,
                    Status = result.Status,
                    TripId = result.TripId,
                    CheckoutsRemaining = result.CheckoutsRemaining,
                    NextCheckoutPrice = result.NextCheckoutPrice,
                };
                ShowViewModel<BikeCheckoutSuccessViewModel>(checkoutBundle);
            }
            else
            {
                VellelorAnswers.LogCheckout(false, servicResult?.ErrorMessage);
            }

            // Every failure path, including a null service result, ends with a retryable error
            // whose message includes the dock number.
            if (!isCheckoutSuccesfullyCompleted)
            {
                BikeCheckoutError = new BikeCheckoutError()
                {
                    IsTryAgain = true,
                    Title = string.Empty,
                    ActionText = string.Empty,
                    Error = string.Format(AppResources.GetLocalizedString(VellelorSettings.Instance.AreDashBikesEnabled ? "FailedToCheckoutDashBike" : "FailedToCheckoutBikeAtDock"), dockNum)
                };
            }
        }

        /// <summary>
        /// On a successful call the validation screen opens with the checkout Id and status, and
        /// the time is stamped only when the status is Complete.
        /// </summary>
        private async Task AttemptDashCheckout(int unlockCode)
        {
            var isCheckoutSuccesfullyCompleted = false;
            var servicResult = await CheckoutDashBikeAsync(unlockCode);

            if (servicResult != null && string.IsNullOrWhiteSpace(servicResult.ErrorMessage) && servicResult.Result != null)
            {
                isCheckoutSuccesfullyCompleted = true;
                VellelorAnswers.LogCheckout(true, null);
                var result = servicResult.Result;

                var checkoutValidationBundle = new DashCheckoutValidationBundle
                {
                    CheckoutId = result.CheckoutId,
                    Status = result.Status,
                };

                if (result.Status == DashCheckoutStatus.Complete)
                {
                    // This timestamp starts the DashBikeCheckoutErrorThreshold window that
                    // UpdateIsRiding checks to detect an unlock that did not lead to a ride.
                    VellelorAppContext.Instance.LastCheckoutDateTimeOffset = DateTimeOffset.UtcNow;
                }

                ShowViewModel<DashCheckoutValidationViewModel>(checkoutValidationBundle);
            }
            else
            {
                VellelorAnswers.LogCheckout(false, servicResult?.ErrorMessage);
            }

            if (!isCheckoutSuccesfullyCompleted)
            {
                // A failed call reopens the unlock-code prompt with an error message that includes
                // the code.
                DisplayCheckoutAlert(false, string.Format(AppResources.GetLocalizedString("FailedToCheckoutDashBike"), unlockCode));
            }
        }

        public async Task<ServiceResult<CheckoutBikeResponse>> CheckoutBikeAsync(CheckoutBikeDto dto)
        {
            // The progress flag brackets the service call so the stations map can show checkout
            // progress while it runs.
            StationsMapVm.IsCheckoutProgress = true;
            var result = await CheckoutService.CheckoutBikeAsync(dto);
            StationsMapVm.IsCheckoutProgress = false;

            return result;
        }

        public async Task<ServiceResult<CheckoutDashBikeResponse>> CheckoutDashBikeAsync(int unlockCode)
        {
            StationsMapVm.IsCheckoutProgress = true;
            var servicResult = await CheckoutService.CheckoutDashBikeAsync(unlockCode);
            StationsMapVm.IsCheckoutProgress = false;

            return servicResult;
        }

        public IMvxCommand BeginNavigationCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    // Navigation is initialised before the switch so the navigating view starts in
                    // a prepared state.
                    NavigatingMapVm.InitNavigation();
                    CurrentVm = NavigatingMapVm;
                });
            }
        }

        public IMvxCommand RefreshCommand
        {
            get
            {
                return new MvxCommand(async () => 
                {
                    try
                    {
                        // If CurrentVm is not a BaseViewModel the cast gives null, and the
                        // resulting exception is caught and logged.
                        var _currentVm = CurrentVm as BaseViewModel;
                        _currentVm.IsLoading = true;
                        await RefreshAsync(false);
                        // The extra 200 ms keeps the loading indicator up briefly after a fast
                        // refresh.
                        await Task.Delay(200);
                        _currentVm.IsLoading = false;
                   }
                    catch (Exception ex) { LogException(ex); }
                });
            }
        }

        /// <summary>
        /// Returns to the location picker: the default title is restored, the logo and station pins
        /// are cleared, and the location list is reloaded on the thread pool.
        /// </summary>
        private void ViewLocations()
        {

            Title = AppResources.GetLocalizedString("SelectALocation");
            LogoSvg = null;
            StationsMapVm.ResetPins();
            CurrentVm = LocationsMapVm;
            Task.Run(LocationsMapVm.ReloadLocations);
        }

        public override async void OnResume()
        {
            // Account-related bindings are refreshed because sign-in state may have changed while
            // the screen was paused.
            RaisePropertyChanged(() => IsSignedIn);
            RaisePropertyChanged(() => FullName);
            RaisePropertyChanged(() => UserPlan);

            // The zoom animation is skipped during route selection so the route camera is left
            // alone.
            if (CurrentVm != RouteSelectMapViewModel)
                await AnimateZoom();

            await RefreshAsync(true);
            // The checkout validation cache is refreshed before the periodic loop starts.
            CheckoutService.OnNextCheckoutValidationRefreshCache();
            _autoRefreshCancellationTokenSource = new CancellationTokenSource();
            // OnResume is async void, so awaiting the loop here does not block the caller; the
            // method simply finishes when OnPause cancels the token.
            await Task.Run(async () => await RefreshAsyncTimer(_autoRefreshCancellationTokenSource.Token));
        }

        public override void OnPause()
        {
            base.OnPause();

            // The null-conditional covers a pause that comes before any resume has created the
            // source.
            _autoRefreshCancellationTokenSource?.Cancel();
        }

        /// <summary>
        /// Decides the riding state: the UI-test fake checkout forces true, a signed-in user is
        /// asked for status (a null reply leaves IsRiding unchanged), and a signed-out user is not
        /// riding.
        /// </summary>
        private async void UpdateIsRiding(bool updateIsDocksShowing)
        {
            if (VellelorAppContext.Instance.UiTestSettings.IsFakeCheckoutEnabled)
            {
                IsRiding = true;
            }
            else if (VellelorSettings.Instance.IsUserLoggedIn)
            {
                var user = await ServiceCaller.CallService(AccountService.GetUserStatus, null, true);
                if (user != null)
                {
                    IsRiding = user.HasOpenTrip;
                    VellelorSettings.Instance.UserStatus = user;
                }
            }
            else
            {
                IsRiding = false;
            }

            // In dock mode, when asked, the bikes/docks toggle is flipped so docks show while
            // riding and bikes show otherwise.
            if (!VellelorSettings.Instance.AreDashBikesEnabled)
            {
                if (updateIsDocksShowing && StationsMapVm.IsDocksVisible != IsRiding)
                {
                    StationsMapVm.OnToggleBikesDocks.Execute();
                }
            }
            else if (!IsRiding && DateTimeOffset.UtcNow - VellelorAppContext.Instance.LastCheckoutDateTimeOffset < TimeSpan.FromSeconds(DashBikeCheckoutErrorThreshold))
            {
                VellelorAppContext.Instance.LastCheckoutDateTimeOffset = DateTimeOffset.MinValue;
                RetryingDashCheckout = true;
                DisplayCheckoutAlert(true);
            }
        }

        /// <summary>
        /// Prompt texts depend on the mode. The details line is empty only for a first dash prompt,
        /// and dock mode reuses the "EnterDockNumber" text there. The checkout and cancel commands
        /// are passed in as the prompt's callbacks.
        /// </summary>
        private void DisplayCheckoutAlert(bool isRetry = false, string errorMessage = null)
        {
            Mvx.Resolve<ICheckoutPrompterDependency>().Prompt(
                AppResources.GetLocalizedString(VellelorSettings.Instance.AreDashBikesEnabled ? "EnterDashUnlockCode" : "EnterDockNumber"),
                (VellelorSettings.Instance.AreDashBikesEnabled && !isRetry)
                    ? string.Empty
                    : AppResources.GetLocalizedString(VellelorSettings.Instance.AreDashBikesEnabled ? "DashUnlockCodeRetryDetails" : "EnterDockNumber"),
                AppResources.GetLocalizedString(VellelorSettings.Instance.AreDashBikesEnabled ? "EnterCodeHere" : "DockNumber"),
                AttemptBikeCheckoutCommand,
                BikeCheckoutCancelledCommand,
                errorMessage);
        }

        public IMvxCommand DisplayCheckoutAlertCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    DisplayCheckoutAlert(false,null);
                });
            }
        }

        /// <summary>
        /// The one-second delay gives the map time to appear before the zoom is requested.
        /// </summary>
        private async Task AnimateZoom()
        {
            await Task.Delay(1000);
            NeedsAnimateZoom = true;
        }

        private async Task UpdateLocation(LocationModel l)
        {
            // With a logo, the SVG is fetched on a separate task that is started but not awaited,
            // and the text title is blanked. Without one, the logo is emptied and the location
            // name is used as the title.
            if (!string.IsNullOrWhiteSpace(l.Logo))
            {
                new Task(async () =>
                {
                    try
                    {
                        LogoSvg = await Helpers.Instance.GetSvgFromUrl(l.Logo);
                    }
                    catch (Exception ex) { LogException(ex); }
                }).Start();
                Title = string.Empty;
            }
            else
            {
                LogoSvg = string.Empty;
                Title = l.Name;
            }

            if (!string.IsNullOrWhiteSpace(l.Name))
            {
                SelectedLocation = l.Name;
            }
            else
            {
                SelectedLocation = string.Empty;
            }

            // A null system information reply leaves the previous CurrentSystemInfo in place.
            var systemInfo = await ServiceCaller.CallService<SystemInformation>(new GbfsApiService().GetSystemInformationAsync, null, true);
            if (systemInfo != null)
            {
                VellelorAppContext.Instance.CurrentSystemInfo = new SystemInfoModel
                {
                    PhoneNumber = systemInfo.PhoneNumber,
                    Email = systemInfo.Email,
                    Url = systemInfo.Url
                };
            }
        }

        private void LogException(Exception ex)
        {
            // The crash-logging dependency is resolved again on each call.
            Mvx.Resolve<ICrashlyticsDependency>().LogException(ex);
        }
    }
}
