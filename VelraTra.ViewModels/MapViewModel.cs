/*
 * A bike-share map screen's view model: it loads the selected system's station list, tracks the
 * chosen station and its docked bikes, and decides what tapping a bike leads to. The
 * selected-system manager and the user manager push changes in through PropertyChanged handlers.
 * Those handlers start the shared MobileAutoUpdate loop, refresh the logo, purchase flag and
 * action button, and ask the view to move the map. SelectStation or GetClosestStationDetails must
 * run before NavigateCommand is used, since they build it around the current SelectedStation. The
 * view supplies the Action fields that let this class close the drawer, show pop-ups and set the
 * map span.
 */
using VelraTra.API;
using VelraTra.API.Interfaces;
using VelraTra.Core.Models;
using VelraTra.Core.Models.Bike;
using VelraTra.Core.Models.Checkout;
using VelraTra.Core.Models.Kiosk;
using VelraTra.Core.Models.System;
using VelraTra.Core.Services;
using VelraTra.ViewModels.Helpers;
using VelraTra.ViewModels.Managers;
using Componentizer;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DynamicData;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using VelraTra.Models;

namespace VelraTra.ViewModels
{
    public partial class MapViewModel : ViewModelBase
    {
        /// <summary>
        /// Injected dependencies, assigned once in the constructor and never replaced.
        /// </summary>
        private readonly IPortalRepository _portalRepository;
        private readonly ISelectedSystemManager _selectedSystemManager;
        private readonly IComponentNavigation _componentNavigation;
        private readonly IBikeTypeAndBatteryHelper _bikeTypeAndBatteryHelper;
        private readonly ISystemHelper _systemHelper;
        private readonly IRefreshHelper _refreshHelper;
        private readonly IUserManager _userManager;
        private readonly IAppConfigurationService _appConfigurationService;
        private readonly IAppResourceService _appResourceService;
        private readonly IAlertService _alertService;
        private readonly IPushRegistrationService _pushRegistrationService;
        private readonly INavigationProvider _navigationProvider;
        private readonly IAccessTokenProvider _accessTokenProvider;

        /// <summary>
        /// Rebuilt by BuildNavigateCommand on each station selection; the setter raises
        /// PropertyChanged only when a different instance is assigned, so bound controls pick up
        /// the new command.
        /// </summary>
        private ICommand navigateCommand;
        public ICommand NavigateCommand
        {
            get => navigateCommand;
            set
            {
                if (navigateCommand != value)
                {
                    navigateCommand = value;
                    OnPropertyChanged(nameof(NavigateCommand));
                }
            }
        }

        /// <summary>
        /// Re-entry guard for NavigateCommand: while one tap is still awaiting alerts, user data or
        /// navigation, further taps return at once. It is cleared on every early return and in the
        /// finally block.
        /// </summary>
        private bool _dockButtonBusy;

        /// <summary>
        /// Replaced with a new collection on every refresh rather than mutated, so bindings see a
        /// single property change.
        /// </summary>
        [ObservableProperty]
        private ObservableCollection<Station> _programStations;
        /// <summary>
        /// Starts as an empty Station rather than null, because SelectStation subscribes to it
        /// before the first real selection.
        /// </summary>
        [ObservableProperty]
        private Station? _selectedStation = new Station();

        /// <summary>
        /// Available bikes at the selected station.
        /// </summary>
        public ObservableCollection<BikeInfo> SelectedStationAvailableBikes { get; } = new();

        public static readonly string DefaultSystem = "quaravel_madison";

        [ObservableProperty]
        private bool _isLoading = false;
        [ObservableProperty]
        private bool _isUserLoggedIn = false;
        public bool IsFirstTimeVisit = true;
        [ObservableProperty]
        private string _actionButtonText;
        [ObservableProperty]
        private string _actionButtonUrl;
        [ObservableProperty]
        private bool _userInteractionLockEnabled;
        [ObservableProperty]
        private BikeInfo? _selectedBikeInfo;
        /// <summary>
        /// Holds a short time string, set either from the manager's last refresh time or from the
        /// clock after a single-station refresh.
        /// </summary>
        [ObservableProperty]
        private string _lastStationRefreshDt;
        [ObservableProperty]
        private bool _hasAvailableBikes;

        /// <summary>
        /// Assigned by the view. CloseDrawer and the three Show methods invoke them without a null
        /// check, so they must be set before those methods run; only SetMapSpan is checked.
        /// </summary>
        public Action<object, EventArgs> CloseDrawerFromViewModel;
        public Action<object, EventArgs> ShowPopUpAfterSuccessfulRegistration;
        public Action<object, EventArgs> ShowPopUpAfterSuccessfulAccountDeletion;
        public Action<object, EventArgs> ShowPopUpAfterLogin;
        public Action<object, EventArgs> SetMapSpan;


        public MapViewModel(
            IPortalRepository portalRepository,
            ISelectedSystemManager selectedSystemManager,
            IComponentNavigation componentNavigation,
            ISystemHelper systemHelper,
            IRefreshHelper refreshHelper,
            IBikeTypeAndBatteryHelper bikeTypeAndBatteryHelper,
            IUserManager userManager,
            IAppConfigurationService appConfigurationService,
            IAppResourceService appResourceService,
            IAlertService alertService,
            IPushRegistrationService pushRegistrationService,
            INavigationProvider navigationProvider,
            IAccessTokenProvider accessTokenProvider
            )
        {
            _portalRepository = portalRepository;
            _selectedSystemManager = selectedSystemManager;
            _bikeTypeAndBatteryHelper = bikeTypeAndBatteryHelper;
            _systemHelper = systemHelper;
            _refreshHelper = refreshHelper;
            // The view model reacts to system changes from here on; see
            // _selectedSystemManager_PropertyChanged.
            _selectedSystemManager.PropertyChanged += _selectedSystemManager_PropertyChanged;
            _componentNavigation = componentNavigation;
            _userManager = userManager;
            _appConfigurationService = appConfigurationService;
            _appResourceService = appResourceService;
            _alertService = alertService;
            _pushRegistrationService = pushRegistrationService;
            _navigationProvider = navigationProvider;
            _accessTokenProvider = accessTokenProvider;
            // Lets the action button follow login and logout.
            _userManager.PropertyChanged += OnLoginStatusChanged;

            // The weak registration keeps the messenger from holding this view model alive; each
            // MapInteractionLockMessage copies its flag to UserInteractionLockEnabled.
            WeakReferenceMessenger.Default.Register<MapViewModel, MapInteractionLockMessage>(this, (x, msg) =>
            {
                this.UserInteractionLockEnabled = msg.InteractionLockEnabled;
            });

            // Run once at construction so the button has text and a target before any login or
            // system event arrives.
            SetActionButton();
        }

        /// <summary>
        /// Resets the flag to false before fetching, so it ends true only if a user with a non-null
        /// UserName exists after the fetch.
        /// </summary>
        public async Task CheckUserLoggedIn()
        {
            IsUserLoggedIn = false;
            await _userManager.GetUserDataForLoggedInUser();

            if(_userManager?.LoggedInUser?.UserName != null)
            {
                IsUserLoggedIn = true;
            }
        }
        /// <summary>
        /// Begins AutoRefresh Information task
        /// </summary>
        public void StartAutoUpdateTask()
        {
            // An existing loop is replaced only once it has finished. A still-running async
            // method's task usually reports WaitingForActivation while it awaits its delay, so
            // isWaiting returns here. Once the task is RanToCompletion, Canceled or Faulted,
            // isIdle is true and a fresh loop starts.
            if (MobileAutoUpdate.Instance.AutoUpdateTask != null)
            {
                bool isIdle = MobileAutoUpdate.Instance.AutoUpdateTask.IsCompleted &&
                              MobileAutoUpdate.Instance.AutoUpdateTask.Status != TaskStatus.Running &&
                              MobileAutoUpdate.Instance.AutoUpdateTask.Status != TaskStatus.WaitingToRun;
                
                bool isWaiting = MobileAutoUpdate.Instance.AutoUpdateTask.Status == TaskStatus.WaitingForActivation;

                if (!isIdle || isWaiting)
                {
                    //If the task isn't finished or still waiting to run, exit
                    return;
                }
            }

            // Removing before adding keeps exactly one AutoUpdate subscription however often this
            // method runs.
            MobileAutoUpdate.Instance.OnAutoUpdate -= AutoUpdate;
            MobileAutoUpdate.Instance.OnAutoUpdate += AutoUpdate;

            // Each loop gets its own token source and a 60,000 ms delay between ticks.
            MobileAutoUpdate.Instance.CancellationTokenSource = new CancellationTokenSource();
            MobileAutoUpdate.Instance.TimerDelay = 60000; // 60 seconds
            MobileAutoUpdate.Instance.AutoUpdateTask = MobileAutoUpdate.Instance.StartAutoUpdate();
        }

        /// <summary>
        /// Tick handler: any exception from the refresh is written to the console instead of
        /// propagating to the caller.
        /// </summary>
        private async Task AutoUpdate()
        {
            try
            {
                await this.RefreshSystemInformation(true);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Station status refreshes on every tick; the full station list reloads only when
        /// LastFullRefresh is more than 1,800,000 ms old. Example: last full refresh at 10:00 and a
        /// tick at 10:31 gives a threshold of 10:01, so a full reload runs and the timestamp moves
        /// to 10:31.
        /// </summary>
        private async Task RefreshSystemInformation(bool forceSystems = false)
        {
            await UpdateSystemStatus(forceSystems);

            int fullRefreshDelay = 30 * 60 * 1000; // 30 minutes
            if (MobileAutoUpdate.Instance.LastFullRefresh < DateTime.Now.AddMilliseconds(-fullRefreshDelay))
            {
                await GetProgramStations(forceSystems);
                MobileAutoUpdate.Instance.LastFullRefresh = DateTime.Now;
            }
        }

        /// <summary>
        /// Refreshes the manager's system first, then copies its stations into a new collection; a
        /// null station list becomes an empty one.
        /// </summary>
        public async Task GetProgramStations(bool forceSystems = false)
        {
            await _selectedSystemManager.RefreshSelectedSystem(forceSystems);

            var stations = _selectedSystemManager.SelectedSystem.Stations;
            this.ProgramStations = new ObservableCollection<Station>(stations ?? Enumerable.Empty<Station>());
            LastStationRefreshDt = _selectedSystemManager.LastSystemRefreshDt.ToShortTimeString();
        }

        /// <summary>
        /// Update System Stations Status
        /// </summary>
        public async Task UpdateSystemStatus(bool forceSystems = false)
        {
            await _selectedSystemManager.UpdateSystemStatus(forceSystems);
            await RefreshSelectedStation();

            var stations = _selectedSystemManager.SelectedSystem.Stations;
            this.ProgramStations = new ObservableCollection<Station>(stations ?? Enumerable.Empty<Station>());
            LastStationRefreshDt = _selectedSystemManager.LastSystemRefreshDt.ToShortTimeString();
        }

        /// <summary>
        /// To update the status of currently selected station.
        /// </summary>
        [RelayCommand]
        public async Task RefreshSelectedStation()
        {
            // A null or zero KioskId marks the placeholder Station, so no request is made until a
            // real station is selected.
            if (this.SelectedStation?.KioskId is not null and not 0)
            {
                var selectedStationStatus = await _refreshHelper.RefreshStationDetails(SelectedStation);
                // The bike list is cleared and refilled in place because
                // SelectedStationAvailableBikes is a get-only collection that the view binds to
                // once.
                SelectedStationAvailableBikes.Clear();
                SelectedStationAvailableBikes.AddRange(selectedStationStatus.Status.AvailableBikes);
                this.SelectedStation.Status = selectedStationStatus.Status;
                LastStationRefreshDt = DateTime.Now.ToShortTimeString();
            }
        }

        /// <summary>
        /// Enables push notifications for a user, calls the api to Register and inserts into the user table.
        /// When a station status change gets reported to the database a notification will be sent out.
        /// </summary>
        [RelayCommand]
        public async Task RegisterPushNotifications()
        {
            // Comparing with true treats a missing user or a null opt-in value as not opted in.
            bool userExistsAndOptInPush = _userManager.LoggedInUser?.OptInPush == true;
            if (userExistsAndOptInPush)
            {
                await _pushRegistrationService.RegisterPushUser(_userManager.LoggedInUser.UserName);
            }
        }

        /// <summary>
        /// To update the current selected station using stationId
        /// </summary>
        /// <param name="stationId"></param>
        public void SelectStation(string stationId)
        {
            // The handler is attached to the station held before the swap below.
            this.SelectedStation.PropertyChanged += _selectedStation_PropertyChanged;
            // An id not found in ProgramStations, or a null list, falls back to an empty Station.
            this.SelectedStation = this.ProgramStations?.FirstOrDefault(station => station.StationId == stationId)
                ?? new Station();

            // Bikes are listed in dock-number order.
            var bikes = this.SelectedStation.Status.AvailableBikes.OrderBy(x => x.DockNumber);

            // Set the list of bikes to the selected station's available bikes.
            this.SelectedStationAvailableBikes.Clear();
            this.SelectedStationAvailableBikes.AddRange(bikes);
            HasAvailableBikes = SelectedStationAvailableBikes.Count() > 0;

            // Rebuilt so the command's checks and checkout refer to the station just selected.
            BuildNavigateCommand();
        }

        /// <summary>
        /// A SystemSummary change starts the auto-update loop and refreshes the logo binding. A
        /// SelectedSystem change re-evaluates the purchase flag and action button, and moves the
        /// map only while the manager reports a location switch.
        /// </summary>
        private async void _selectedSystemManager_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(ISelectedSystemManager.SystemSummary):
                    this.StartAutoUpdateTask();
                    OnPropertyChanged(nameof(this.SystemImageUrl));
                    break;

                case nameof(ISelectedSystemManager.SelectedSystem):
                    OnPropertyChanged(nameof(this.InAppPurchasesSupported));
                    SetActionButton();
                    if (_selectedSystemManager.IsSwitchingLocations)
                    {
                        RefreshSetMapSpan();
                    }
                    break;
            }
        }

        /// <summary>
        /// Forwards station changes under view-model property names so bindings on those names
        /// refresh; a Status change also raises AvailableBikes.
        /// </summary>
        private void _selectedStation_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(Station.Name):
                    OnPropertyChanged("Name");
                    break;
                case nameof(Station.Status):
                    OnPropertyChanged("Status");
                    OnPropertyChanged("AvailableBikes");
                    break;
                case nameof(Station.BikesAvailable):
                    OnPropertyChanged("BikesAvailable");
                    break;
                case nameof(Station.DocksAvailable):
                    OnPropertyChanged("DocksAvailable");
                    break;
            }
        }

        public string SystemImageUrl => _selectedSystemManager.SystemSummary.Logo;

        /// <summary>
        /// The comparison with true makes a null system or flag count as unsupported.
        /// </summary>
        public bool InAppPurchasesSupported => _selectedSystemManager.SelectedSystem?.StripeEnabled == true;

        /// <summary>
        /// Three outcomes. A logged-in user with any non-expired subscription gets "Unlock" and an
        /// empty URL. A logged-in user without one gets "GetAPass" and the purchase URL, as does a
        /// user who is not logged in. The purchase URL is the pass options page or the
        /// not-supported page, depending on InAppPurchasesSupported.
        /// </summary>
        public void SetActionButton()
        {
            var user = _userManager.LoggedInUser;

            bool isLoggedIn = user?.UserName != null ? true : false;
            // Counts only non-expired subscriptions; a null user counts as having none.
            bool loggedInUserHasSubscription = user != null && user.Subscriptions.Where(x => !x.IsExpired).Count() > 0 ? true : false;

            //If in app purchases are supported
            string purchaseSupportedUrl = InAppPurchasesSupported ? "/PassOptionsPage" : "/InAppPurchasesNotSupportedPage";

            if (isLoggedIn)
            {
                // If logged in
                ActionButtonText = loggedInUserHasSubscription ? _appResourceService.GetAppResourceValue("Unlock") : _appResourceService.GetAppResourceValue("GetAPass");
                ActionButtonUrl = loggedInUserHasSubscription ? string.Empty : purchaseSupportedUrl;
            }
            else
            {
                // If not logged in
                ActionButtonText = _appResourceService.GetAppResourceValue("GetAPass");
                ActionButtonUrl = purchaseSupportedUrl;
            }
        }

        /// <summary>
        /// Gets user's location.
        /// </summary>
        /// <param name="userLatitude"></param>
        /// <param name="userLongitude"></param>
        /// <returns>Closest Station Information</returns>
        public async Task<Station?> GetClosestStationDetails(double userLatitude, double userLongitude)
        {
            // Considers only installed, in-service stations with at least one bike and ranks them
            // by squared coordinate difference; the square root is skipped because it would not
            // change the order. Example: user (43.07, -89.40); A at (43.08, -89.40) scores 0.0001
            // and B at (43.07, -89.38) scores 0.0004, so A wins. With no eligible station, First
            // throws and the catch below leaves the result null.
            Station? closestStation = null;
            
            try 
            {
                var stationCoordinates = ProgramStations
                        .Where(s => s.Status.IsInstalled && s.Status.IsInService && s.Status.AvailableBikes.Count > 0)
                        .Select(s => (s.StationId, s.Latitude, s.Longitude));

                (string Id, double Latitude, double Longitude) closest = stationCoordinates
                        .OrderBy(x => (userLatitude - x.Latitude) * (userLatitude - x.Latitude)
                        + (userLongitude - x.Longitude) * (userLongitude - x.Longitude))
                        .First();

                // The winning id is looked up again to recover the full Station object.
                closestStation = this.ProgramStations.FirstOrDefault((station) =>
                {
                    return station.StationId == closest.Id;
                });

                if (closestStation == null)
                {
                    return null;
                }

                // Selecting the station also fills the bike list and rebuilds the navigate
                // command.
                SelectStation(closestStation.StationId);
                BuildNavigateCommand();
            }
            catch (Exception ex)
            {
                // Failures are logged with the coordinates, and the method returns closestStation
                // as it stood: null if the failure came before the lookup.
                Console.WriteLine("Error when Getting closest station details: " + ex.Message);
                Console.WriteLine($"Coordinates: latitude: {userLatitude}, longitude: {userLongitude}");
            }

            return closestStation;
        }
        
        /// <summary>
        /// Navigate to a beacon command. Builds and initializes the navigate command.
        /// </summary>
        public void BuildNavigateCommand()
        {
            // Relay command needs input and output to be the same type, therefore use async void to bubble up
            this.NavigateCommand = new RelayCommand<BikeInfo>(async (bikeInfo) =>
            {
                if (_dockButtonBusy)
                {
                    return;
                }

                _dockButtonBusy = true;

                try
                {

                // A station id that does not contain the user's system id means the bike is in a
                // different system. Both system names are fetched for the prompt, and the drawer
                // closes whichever button is chosen.
                if (_userManager.LoggedInUser != null && !this.SelectedStation.StationId.Contains(_userManager.LoggedInUser.SystemId))
                {
                    var userSystem = await _systemHelper.GetSystemData(_userManager.LoggedInUser.SystemId, true);
                    var programSystem = await _systemHelper.GetSystemData(this.SelectedStation.ProgramId, true);

                    var response = await _alertService.ShowAlertAsync(string.Empty,
                        string.Format(_appResourceService.GetAppResourceValue("RideInSystemPromptMessage"),
                            programSystem.Name,
                            userSystem.Name),
                        _appResourceService.GetAppResourceValue("StaySignedIn"), _appResourceService.GetAppResourceValue("Signout"));

                    if (!response)
                    {
                        // A false response is the sign-out button. SignOutUser is async void, so
                        // the next alert appears without waiting for sign-out to finish.
                        this.SignOutUser();
                        await _alertService.ShowAlertAsync(_appResourceService.GetAppResourceValue("SignOutTitle"), _appResourceService.GetAppResourceValue("SignOutMessage"),"OK");
                    }

                    _dockButtonBusy = false;
                    this.CloseDrawer();
                    return;
                }

                // User data is fetched again so the trip and subscription checks below use current
                // values.
                await _userManager.GetUserDataForLoggedInUser();

                if (_userManager.LoggedInUser == null)
                {
                    if (this.InAppPurchasesSupported)
                    {
                        await _navigationProvider.GoToAsync("/PassOptionsPage", true, new Dictionary<string, object>()
                        {
                            { "IsCasualPassesOnly", false }
                        });
                    }
                    else
                    {
                        await _navigationProvider.GoToAsync("/InAppPurchasesNotSupportedPage", true, null);
                    }
                }
                else
                {
                    // Missing trips count as zero.
                    int activeTripCount = _userManager.LoggedInUser?.ActiveTrips?.Count ?? 0;

                    // Example: MaxBikeLimit 2 with 2 active trips shows the limit alert and stops
                    // here.
                    if (activeTripCount >= _selectedSystemManager.SelectedSystem.MaxBikeLimit)
                    {
                        await _alertService.ShowAlertAsync(_appResourceService.GetAppResourceValue("BikeLimitReachedTitle"), _appResourceService.GetAppResourceValue("BikeLimitReachedMessage"), "OK");
                        _dockButtonBusy = false;
                        return;
                    }

                    // Subscriptions that are not already used by an active trip
                    int unusedSubscriptionCount = _userManager?.LoggedInUser?.Subscriptions?
                        .Where(x => !x.IsExpired)
                        .Select(x => x.SubscriptionId.ToString())
                        .Except(_userManager.LoggedInUser.ActiveTrips.Select(x => x.SubscriptionId))
                        .Count() ?? 0;

                    if (unusedSubscriptionCount > 0)
                    {
                        await ProceedUserToCheckout(bikeInfo);
                    }
                    else
                    {
                        // With no active trip the user goes straight to purchase; otherwise they
                        // first confirm unlocking another bike.
                        bool purchaseAnotherPass = true;
                        if (activeTripCount > 0)
                        {
                            purchaseAnotherPass = await ShowUnlockAdditionalBikesAlert();
                        }

                        if (purchaseAnotherPass)
                        {
                            if (this.InAppPurchasesSupported)
                            {
                                await _navigationProvider.GoToAsync("/PassOptionsPage", true, new Dictionary<string, object>()
                                {
                                    { "IsCasualPassesOnly", _userManager?.LoggedInUser?.Subscriptions?.Any(x => x.IsMember && !x.IsExpired) }
                                });
                            }
                            else
                            {
                                await _navigationProvider.GoToAsync("/InAppPurchasesNotSupportedPage", true, null);
                            }
                        }
                    }
                }

                }
                catch (Exception ex)
                {
                    // Exceptions are written to the console; the finally block always clears the
                    // busy flag.
                    Console.WriteLine(ex);
                }
                finally
                {
                    _dockButtonBusy = false;
                }
            });
        }

        /// <summary>
        /// Invokes the view-supplied action with null arguments.
        /// </summary>
        public void CloseDrawer()
        {
            this.CloseDrawerFromViewModel(null, null);
        }

        /// <summary>
        /// Only a LoggedInUser change updates the action button; other user-manager properties are
        /// ignored.
        /// </summary>
        private void OnLoginStatusChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IUserManager.LoggedInUser))
            {
                SetActionButton();
            }
        }
        /// <summary>
        /// These three methods invoke the matching view-supplied action with null arguments.
        /// </summary>
        public void ShowSuccessfulRegistrationPopUp(bool triggerPopUp)
        {
            this.ShowPopUpAfterSuccessfulRegistration(null, null);
        }
        public void ShowSuccessfulAccountDeletionPopUp(bool triggerPopUp)
        {
            this.ShowPopUpAfterSuccessfulAccountDeletion(null, null);
        }
        /// <summary>
        /// Displays a welcome back popup when the user logs back into the account.
        /// </summary>
        public void ShowLoginPopup()
        {
            this.ShowPopUpAfterLogin(null, null);
        }
        /// <summary>
        /// Does nothing until the view has assigned SetMapSpan.
        /// </summary>
        public async void RefreshSetMapSpan()
        {
            if (this.SetMapSpan == null)
            {
                return;
            }

            this.SetMapSpan(null, null);
        }

        /// <summary>
        /// Packs the selected station and tapped bike into CheckoutDetails, turning bike type and
        /// battery millivolts into one display value through the helper. It then opens the checkout
        /// drawer, passing the details under the key "CheckoutDetails".
        /// </summary>
        private async Task ProceedUserToCheckout(BikeInfo bikeInfo)
        {
            var checkoutDetails = new CheckoutDetails
            {
                StationName = SelectedStation.Name,
                DockNumber = (int)bikeInfo?.DockNumber,
                BikeTypeAndBatteryLevel = _bikeTypeAndBatteryHelper.BikeAndBatteryConverter(bikeInfo.BikeType, bikeInfo.BatteryMillivolts),
                BikeModel = bikeInfo.BikeModelId,
                StationId = SelectedStation.StationId,
                IsV3Station = SelectedStation.IsV3Station
            };

            await _componentNavigation.NavigateToAsync<CheckoutViewModel>(NavigationConstants.CheckoutDrawerComponent, new Dictionary<string, object>()
            {
                { "CheckoutDetails", checkoutDetails } 
            }, true);
        }

        /// <summary>
        /// Returns true when the user picks Yes; the message is formatted with the system's
        /// MaxBikeLimit.
        /// </summary>
        private async Task<bool> ShowUnlockAdditionalBikesAlert()
        {
            return await _alertService.ShowAlertAsync(
                _appResourceService.GetAppResourceValue("UnlockAdditionalBikesTitle"),
                string.Format(_appResourceService.GetAppResourceValue("UnlockAdditionalBikesMessage"), this._selectedSystemManager.SelectedSystem.MaxBikeLimit),
                _appResourceService.GetAppResourceValue("Yes"),
                _appResourceService.GetAppResourceValue("No"));
        }

        /// <summary>
        /// Clears stored access tokens before signing the user out of the user manager; as async
        /// void, callers cannot await completion.
        /// </summary>
        public async void SignOutUser()
        {
            await _accessTokenProvider.ClearAccessTokens();
            this._userManager.SignOutUser();
        }
    }
}
