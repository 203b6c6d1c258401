/*
 * Drives the bike checkout drawer. Navigation query attributes fill the observable station, dock
 * and bike fields, and the unlock command starts a checkout through the portal repository, then
 * polls its progress once a second until a terminal status. A completed checkout opens the success
 * drawer along with whether the rider may unlock more bikes, while gateway errors pop the drawer
 * and show a localized alert. CheckoutInProgress is shared by the polling loop and
 * NavigatedFromAsync, which clears it to stop polling. The map interaction lock is taken when a
 * checkout starts and released in the finally block or when leaving the page.
 */
using VelraTra.API.Interfaces;
using VelraTra.Core;
using VelraTra.Core.Models;
using VelraTra.Core.Models.Checkout;
using VelraTra.Core.Services;
using VelraTra.ViewModels.Helpers;
using VelraTra.ViewModels.Managers;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Componentizer;

namespace VelraTra.ViewModels;

public partial class CheckoutViewModel : ViewModelBase, IComponentQueryAttributable, IComponentNavigationAware
{
    #region Private fields
    private readonly IComponentNavigation _componentNavigation;
    private readonly CheckoutProgressStatus[] _checkoutCompleteStatuses;
    private readonly IPortalRepository _portalRepository;
    private readonly ISelectedSystemManager _selectedSystemManager;
    private readonly IRefreshHelper _refreshHelper;
    private readonly IAlertService _alertService;
    private readonly IAppResourceService _appResourceService;
    private readonly IUserManager _userManager;
    #endregion

    #region Constructor
    public CheckoutViewModel(
        IComponentNavigation componentNavigation,
        IPortalRepository portalRepository,
        ISelectedSystemManager selectedSystemManager,
        IRefreshHelper refreshHelper,
        IAlertService alertService,
        IAppResourceService appResourceService,
        IUserManager userManager)
    {
        _componentNavigation = componentNavigation;
        _portalRepository = portalRepository;
        _selectedSystemManager = selectedSystemManager;
        _refreshHelper = refreshHelper;
        _alertService = alertService;
        _appResourceService = appResourceService;
        _userManager = userManager;
        // The statuses after which the gateway reports no further progress for a checkout.
        _checkoutCompleteStatuses = new[]
        {
            CheckoutProgressStatus.Completed,
            CheckoutProgressStatus.Error,
            CheckoutProgressStatus.BikeUnavailable,
            CheckoutProgressStatus.Timeout,
            CheckoutProgressStatus.RequestExpired
        };
    }
    #endregion

    #region Observable fields
    [ObservableProperty]
    private string? _stationName;

    [ObservableProperty]
    private int? _dockNumber;

    [ObservableProperty]
    private BikeTypeAndBatteryLevel? _bikeTypeAndBatteryLevel;

    [ObservableProperty]
    private CheckoutDetails? _checkoutDetails;

    [ObservableProperty]
    private CheckoutBikeResponse? _checkoutBikeResponse;

    /// <summary>
    /// Read by the polling loop's exit condition. It is cleared on success, in HandleCheckoutErrors
    /// and in NavigatedFromAsync.
    /// </summary>
    [ObservableProperty]
    private bool _checkoutInProgress;

    [ObservableProperty]
    private bool _isV3Station;
    #endregion

    #region Public functions

    /// <summary>
    /// If the query has no "CheckoutDetails" key, the previous CheckoutDetails is kept and the
    /// display fields are refilled from it. With no details at all, StationName and DockNumber
    /// become null and IsV3Station becomes false.
    /// </summary>
    public void ApplyQueryAttributes(IDictionary<string, object> query)
    {
        if (query.ContainsKey("CheckoutDetails"))
        {
            CheckoutDetails = query["CheckoutDetails"] as CheckoutDetails;
        }

        StationName = CheckoutDetails?.StationName;
        DockNumber = CheckoutDetails?.DockNumber;
        // A null bike type on the details keeps whatever value was already shown.
        BikeTypeAndBatteryLevel = CheckoutDetails?.BikeTypeAndBatteryLevel ?? BikeTypeAndBatteryLevel;
        IsV3Station = CheckoutDetails?.IsV3Station ?? false;
    }

    /// <summary>
    /// Network call to start an attempted bike checkout
    /// </summary>
    public async Task CheckoutBike()
    {
        try
        {
            CheckoutInProgress = true;

            ToggleBackgroundLock(true);

            // The request carries CheckoutDetails and the tenant of the currently selected system.
            var checkoutResponse = await _portalRepository.StartBikeCheckout(_checkoutDetails, _selectedSystemManager.Tenant);

            // The string status "Error" selects the error-code branch. Any other status starts
            // polling by CheckoutId.
            if (checkoutResponse.Status != "Error")
            {
                // This placeholder is always replaced, because the do-while body runs at least
                // once before its condition is checked.
                var checkoutProgress = new CheckoutProgressResponse();
                var delayRequest = false;

                // The first poll runs right away. Each later poll waits one second first. The loop
                // ends when the status appears in _checkoutCompleteStatuses or when leaving the
                // page clears CheckoutInProgress.
                do
                {
                    if (delayRequest)
                    {
                        await Task.Delay(1000);
                    }

                    checkoutProgress = await _portalRepository.GetCheckoutProgressStatus(checkoutResponse.CheckoutId, _selectedSystemManager.Tenant);
                    delayRequest = true;
                } while (CheckoutInProgress && !_checkoutCompleteStatuses.Contains(checkoutProgress.Status));

                // BikeUnavailable, Timeout and RequestExpired match neither branch, so for them
                // only the finally block runs.
                if (checkoutProgress.Status == CheckoutProgressStatus.Completed)
                {
                    // This must be computed before navigating, because the result is passed to the
                    // success drawer as a query parameter.
                    var canUnlockMultipleBikes = await CanUnlockMultipleBikes(checkoutResponse);

                    var queryParams = new Dictionary<string, object>
                    {
                        { "CheckoutDetails", CheckoutDetails },
                        { "CanUnlockMultipleBikes", canUnlockMultipleBikes }
                    };

                    await _componentNavigation.NavigateToAsync<CheckoutSuccessViewModel>(NavigationConstants.CheckoutDrawerComponent, queryParams, animated: true);
                    CheckoutInProgress = false;
                }
                else if (checkoutProgress.Status == CheckoutProgressStatus.Error)
                {
                    // The catch block below turns this into the generic CheckoutError alert.
                    throw new Exception("CheckoutProgress Status returned an error in CheckoutBike, in CheckoutViewModel.");
                }
            }
            else
            {

                if (checkoutResponse == null) throw new Exception("CheckoutProgress Status returned an error in CheckoutBike, in CheckoutViewModel.");

                // Each known error code maps to its own title and message resource pair. Returning
                // here still runs the finally block, which releases the map lock.
                if (checkoutResponse.CheckoutError == MobileCheckoutError.InternalProviderError)
                {
                    await HandleCheckoutErrors(_appResourceService.GetAppResourceValue("CheckoutFailed"), _appResourceService.GetAppResourceValue("CheckoutFailedMessage"));
                    return;
                }

                if (checkoutResponse.CheckoutError == MobileCheckoutError.RiderReportedDockMismatch)
                {
                    await HandleCheckoutErrors(_appResourceService.GetAppResourceValue("BikeNotAvailable"), _appResourceService.GetAppResourceValue("BikeNotAvailableMessage"));
                    return;
                }

                if (checkoutResponse.CheckoutError == MobileCheckoutError.FailedToRelayUnlockCommandToeLock)
                {
                    await HandleCheckoutErrors(_appResourceService.GetAppResourceValue("DockNotResponding"), _appResourceService.GetAppResourceValue("DockNotRespondingMessage"));
                    return;
                }

                // Error codes not listed above fall through to the generic alert in the catch
                // block.
                throw new Exception("CheckoutProgress Status returned an error in CheckoutBike, in CheckoutViewModel.");
            }

        }
        catch (Exception ex)
        {
            // Every failure, including a thrown repository call, pops the drawer and shows the
            // generic alert. Only the message is written to the console.
            await HandleCheckoutErrors(_appResourceService.GetAppResourceValue("CheckoutError"), _appResourceService.GetAppResourceValue("CheckoutErrorMessage"));
            Console.WriteLine(ex.Message);
        }
        finally
        {
            // Runs on success, on early return and after the catch block, so the map is never left
            // locked by this method.
            ToggleBackgroundLock(false);
        }
    }

    public Task NavigatedFromAsync()
    {
        // Leaving the page mid-checkout must release the map lock and the progress flag. Clearing
        // the flag also ends the polling loop.
        CheckoutInProgress = false; ToggleBackgroundLock(false);
        return Task.CompletedTask;
    }

    /// <summary>
    /// The remaining navigation hooks need no work and finish at once.
    /// </summary>
    public Task NavigatedToAsync() => Task.CompletedTask;

    public Task PoppedAsync() => Task.CompletedTask;

    public Task PoppedBackToAsync() => Task.CompletedTask;

    #endregion

    #region Commands

    /// <summary>
    /// The toolkit generates a GoToPreviousPageCommand property that wraps this method.
    /// </summary>
    [RelayCommand]
    private async Task GoToPreviousPage()
    {
        await _componentNavigation.NavigatePopAsync(NavigationConstants.CheckoutDrawerComponent, true);
    }

    /// <summary>
    /// Exposed as GoToUnlockInProgressPageCommand. The whole checkout runs inside this command.
    /// </summary>
    [RelayCommand]
    private async Task GoToUnlockInProgressPage()
    {
        await CheckoutBike();
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Broadcasts the lock state on the default weak-reference messenger, so any recipient
    /// registered for MapInteractionLockMessage enables or disables map interaction.
    /// </summary>
    private void ToggleBackgroundLock(bool enableLock)
    {
        var message = new MapInteractionLockMessage
        {
            InteractionLockEnabled = enableLock
        };
        WeakReferenceMessenger.Default.Send(message);
    }

    /// <summary>
    /// The drawer is popped first and then the alert is shown. The progress flag is cleared only
    /// after the rider dismisses or completes the alert.
    /// </summary>
    private async Task HandleCheckoutErrors(string alertTitle, string alertMessage)
    {
        await GoToPreviousPage();
        await _alertService.ShowAlertAsync(alertTitle, alertMessage, _appResourceService.GetAppResourceValue("Ok"));
        CheckoutInProgress = false;
    }

    /// <summary>
    /// Refreshes the logged-in user first, so the subscriptions and active trips are current. The
    /// subscription is matched by the SubscriptionId from the checkout response, and a missing
    /// subscription counts as not allowing multiple bikes.
    /// </summary>
    private async Task<UnlockAdditionalBikesModel> CanUnlockMultipleBikes(CheckoutBikeResponse checkoutBikeResponse)
    {
        await _userManager.GetUserDataForLoggedInUser();
        var subscriptions = _userManager?.LoggedInUser?.Subscriptions?.ToList();
        var subscription = subscriptions?.Where(x => x.SubscriptionId == checkoutBikeResponse?.SubscriptionId).FirstOrDefault();
        var hasMultipleBikesSetOn = subscription?.AllowMultipleBikes ?? false;
        var activeTrips = _userManager.LoggedInUser?.ActiveTrips?.Count;
        var systemMaxBikeLimit = _selectedSystemManager.SelectedSystem.MaxBikeLimit;

        // A MaxBikeLimit of 0 means no cap. For example, with a limit of 2 and 2 active trips the
        // answer is false. With null ActiveTrips the lifted comparison is false, so the cap check
        // is skipped.
        if (systemMaxBikeLimit != 0 && activeTrips >= systemMaxBikeLimit)
        {
            return new UnlockAdditionalBikesModel { CanUnlockAdditionalBikes = false };
        }

        // When under the cap, the answer depends only on the subscription's AllowMultipleBikes
        // flag.
        if (!hasMultipleBikesSetOn)
        {
            return new UnlockAdditionalBikesModel { CanUnlockAdditionalBikes = false };
        }

        return new UnlockAdditionalBikesModel { CanUnlockAdditionalBikes = true };
    }

    #endregion
}
