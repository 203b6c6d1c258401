/*
 * Drives the review step before buying a membership pass: it picks one of three flows (renewal,
 * extra passes for a logged-in user, or first-time registration), shows the pass name and total,
 * applies promo codes, and starts the purchase. The constructor picks the flow from the logged-in
 * user and the registration manager's pass. ApplyQueryAttributes then takes the rider list and
 * count from navigation and sets PassName and TotalPassPrice, which the purchase commands later
 * read. Each purchase command checks EULA acceptance and account standing and writes the chosen
 * total and promo code into the registration manager's ProfileInfo. It then charges through the
 * purchase helper or opens the payment info page. For platform payment, the authorizer returns a
 * token through its PaymentSuccess event, and ApplePayCompletePurchase sends it along the same
 * flow flags.
 */
using VelraTra.API.Interfaces;
using VelraTra.Core;
using VelraTra.Core.Models;
using VelraTra.Core.Models.Membership;
using VelraTra.Core.Models.Registration;
using VelraTra.Core.Services;
using VelraTra.ViewModels.Helpers;
using VelraTra.ViewModels.Managers;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace VelraTra.ViewModels.Purchase;

public partial class ReviewPurchaseViewModel : ViewModelBase, IApplyQueryParameters
{
    #region Global Values

    /// <summary>
    /// Injected services; the registration manager is shared state, and its ProfileInfo and Pass
    /// carry the buyer and plan between this screen and the payment pages.
    /// </summary>
    private readonly IRegistrationManager _registrationManager;
    private readonly IPortalRepository _portalRepository;
    private readonly ISelectedSystemManager _selectedSystemManager;
    private readonly IAlertService _alertService;
    private readonly INavigationProvider _navigationProvider;
    private readonly IUserManager _userManager;
    private readonly IPurchaseOrRenewHelper _purchaseOrRenewHelper;
    private readonly IPlatformPaymentAuthorizer _platformPaymentAuthorizer;

    [ObservableProperty]
    private ProfileInfo? _profileInfo;
    [ObservableProperty]
    private MembershipPlan? _membershipPlan;
    [ObservableProperty]
    private string? _promoCode;
    [ObservableProperty]
    private bool _showPromoPrice;
    [ObservableProperty]
    private string? _promoPrice;
    /// <summary>
    /// Starts at 1; ApplyPromoCode and RemovePromoCode both set it to 0.
    /// </summary>
    [ObservableProperty]
    private int _originalPriceDecorator = 1;
    /// <summary>
    /// Together with the next two flags, after the constructor exactly one of these three is true:
    /// first-time when nobody is logged in, renewal for a logged-in user on a member plan, and
    /// additional-pass purchase for a logged-in user on a non-member plan.
    /// </summary>
    [ObservableProperty]
    private bool _isRenewalFlow = false;
    [ObservableProperty]
    private bool _isFirstTimeRegistration = true;
    [ObservableProperty]
    private bool _isAdditionalPassPurchaseFlow = false;
    [ObservableProperty]
    private bool _isRunning = false;
    [ObservableProperty]
    private string? _cardOnFile;
    [ObservableProperty]
    private string _passName;
    [ObservableProperty]
    private string _totalPassPrice;
    [ObservableProperty]
    private bool _showPlatformPaymentButton;

    /// <summary>
    /// Raised with null sender and null args only when a first-time platform-payment registration
    /// returns Success; this view model then neither clears IsRunning nor shows an alert.
    /// </summary>
    public Action<object, EventArgs>? PlatformPaymentSuccessfulRegistration;

    private readonly IAppResourceService _appResourceService;
    /// <summary>
    /// Starts empty so the first-time path can read Count without a null check;
    /// ApplyQueryAttributes replaces it with the list passed in navigation.
    /// </summary>
    private List<MobileRegistrationAdditionalRiderModel> _additionalRiders = new List<MobileRegistrationAdditionalRiderModel>();

    [ObservableProperty]
    private int _additionalRidersCount = 0;

    #endregion

    #region Constructor

    public ReviewPurchaseViewModel(IRegistrationManager registrationManager,
                                   IPortalRepository portalRepository,
                                   ISelectedSystemManager selectedSystemManager,
                                   IAlertService alertService,
                                   INavigationProvider navigationProvider,
                                   IUserManager userManager,
                                   IPurchaseOrRenewHelper purchaseOrRenewHelper,
                                   IAppResourceService appResourceService,
                                   IPlatformPaymentAuthorizer platformPaymentAuthorizer)
    {
        _registrationManager = registrationManager;
        _portalRepository = portalRepository;
        _selectedSystemManager = selectedSystemManager;
        _alertService = alertService;
        _navigationProvider = navigationProvider;
        _userManager = userManager;
        _purchaseOrRenewHelper = purchaseOrRenewHelper;
        _platformPaymentAuthorizer = platformPaymentAuthorizer;

        // A non-null UserName marks a logged-in user; the shared ProfileInfo is rebuilt from the
        // account, keeping only any earlier EULA acceptance.
        if (_userManager.LoggedInUser?.UserName is not null)
        {
            var user = _userManager.LoggedInUser;

            _registrationManager.ProfileInfo = new ProfileInfo
            {
                FirstName = user.FirstName,
                LastName = user.LastName,
                Email = user.Email,
                PhoneNumber = user.Phone,
                AcceptedEula = _registrationManager.ProfileInfo?.AcceptedEula ?? false
            };

            // The stored card type is cast to the CardType enum, with None when it is missing;
            // CardOnFile becomes the enum member name, a space, then the last four digits.
            var cardType = ((CardType?) _userManager.LoggedInUser?.CardType ?? CardType.None).ToString();

            IsRenewalFlow = true;
            IsFirstTimeRegistration = false;
            CardOnFile = $"{cardType} {user.CardLastFour}";
        }

        // The screen works on the object returned by Clone(), so later steps that must reach the
        // payment pages write to _registrationManager.ProfileInfo explicitly.
        ProfileInfo = _registrationManager.ProfileInfo.Clone();
        // Assigned through the backing field, so no property-changed notification is raised for
        // MembershipPlan here.
        _membershipPlan = _registrationManager.Pass.Clone();
        // A non-member plan for a logged-in user overrides the renewal flags set above.
        if (!_membershipPlan.IsMember && _userManager.LoggedInUser?.UserName is not null)
        {
            IsRenewalFlow = false;
            IsFirstTimeRegistration = false;
            IsAdditionalPassPurchaseFlow = true;
        }

        _appResourceService = appResourceService;

        ShowPromoPrice = false;

        // GetValueOrDefault turns a missing setting into false, hiding the platform payment
        // button.
        ShowPlatformPaymentButton = _selectedSystemManager.SelectedSystem.DisplayApplePayButtonInApp.GetValueOrDefault();
    }

    #endregion

    /// <summary>
    /// Both keys are optional; a rider value that is not a List of
    /// MobileRegistrationAdditionalRiderModel becomes null through the as cast, and the count is
    /// unboxed straight to int.
    /// </summary>
    public void ApplyQueryAttributes(IDictionary<string, object> query)
    {
        if (query.ContainsKey("AdditionalRiders"))
        {
            _additionalRiders = query["AdditionalRiders"] as List<MobileRegistrationAdditionalRiderModel>;
        }

        if (query.ContainsKey("AdditionalRidersCount"))
        {
            AdditionalRidersCount = (int)query["AdditionalRidersCount"];
        }

        // The multiplier suffix appears only for more than one rider. For example, with a price of
        // 10 and a count of 3, PassName is the plan name plus "(x3)" and TotalPassPrice is 30
        // formatted as currency. A count of 0 or 1 shows the plain name and the single price.
        PassName = AdditionalRidersCount > 1 ? $"{MembershipPlan.Name + " "} (x{AdditionalRidersCount})" : MembershipPlan.Name;
        TotalPassPrice = AdditionalRidersCount > 0 ?
                                            (MembershipPlan.Price * AdditionalRidersCount).ToString("C") :
                                            MembershipPlan.Price.ToString("C");
    }

    /// <summary>
    /// Returns true only after the server accepts the code; on success the total to charge becomes
    /// PromoPrice instead of TotalPassPrice.
    /// </summary>
    public async Task<bool> ApplyPromoCode()
    {
        // A null code is refused locally with the invalid-code alert, without a server call.
        if (_promoCode is null)
        {
            await _alertService.ShowAlertAsync(_appResourceService.GetAppResourceValue("InvalidPromoCodeTitle"), _appResourceService.GetAppResourceValue("InvalidPromoCodeMessage"), "OK");
            return false;
        }

        // The code is checked against this plan, the selected tenant and the buyer's email.
        var response = await _portalRepository.ValidatePromoCode(_promoCode, _membershipPlan.PlanId, _selectedSystemManager.Tenant, _profileInfo.Email);

        if (!response.IsValid)
        {
            await _alertService.ShowAlertAsync(_appResourceService.GetAppResourceValue("InvalidPromoCodeTitle"), _appResourceService.GetAppResourceValue("InvalidPromoCodeMessage"), "OK");
            return false;
        }

        // With several riders, the discount applies to one pass only. For example, a price of 10,
        // a DiscountedPassCost of 7 and 3 riders give promoAmount 3 and a PromoPrice of 30 − 3 =
        // 27. With one rider or none, the discounted single-pass cost is shown as returned.
        if (AdditionalRidersCount > 1)
        {
            var promoAmount = MembershipPlan.Price - response.DiscountedPassCost;
            PromoPrice = ((MembershipPlan.Price * AdditionalRidersCount) - promoAmount).ToString("C");
        }
        else
        {
            PromoPrice = response.DiscountedPassCost.ToString("C");
        }

        ShowPromoPrice = true;
        OriginalPriceDecorator = 0;

        return true;
    }

    /// <summary>
    /// Purchase steps branch on ShowPromoPrice, so after this they store TotalPassPrice as the
    /// amount and skip copying the promo code.
    /// </summary>
    public void RemovePromoCode()
    {
        ShowPromoPrice = false;
        OriginalPriceDecorator = 0;
        PromoPrice = string.Empty;
    }

    [RelayCommand]
    public async Task BuyWithCard()
    {
        // Any exception inside clears the busy state and shows the generic processing error
        // instead of propagating out of the command.
        try
        {
            var isEulaChecked = await IsEulaChecked();
            if (!isEulaChecked)
            {
                return;
            }

            if (ShowPromoPrice)
            {
                // TotalPurchaseAmount holds the currency-formatted string, which BuyWithApplePay
                // later parses back to a decimal.
                _registrationManager.ProfileInfo.TotalPurchaseAmount = PromoPrice;
                _registrationManager.ProfileInfo.PromoCode = PromoCode;
                // Also written to this screen's ProfileInfo, because the requests below read
                // PromotionCode from it rather than from the manager.
                ProfileInfo.PromoCode = PromoCode;
            }
            else
            {
                _registrationManager.ProfileInfo.TotalPurchaseAmount = TotalPassPrice;
            }

            // Runs after the amounts are stored, so a blocked or delinquent user stops here with
            // the shared ProfileInfo already updated.
            if (await AlertIfUserIsBlockedOrDelinquent())
            {
                return;
            }

            if (IsRenewalFlow)
            {
                IsRunning = true;
                // IsAutoRenewing uses AutoRenew.HasValue, so it is true whenever AutoRenew holds
                // any value. The zip code comes from the logged-in account, which the renewal flow
                // guarantees is set.
                var renewalRequest = new MobileRegistrationRequestV3Model
                {
                    PlanId = MembershipPlan.PlanId,
                    PromotionCode = ProfileInfo.PromoCode,
                    IsAutoRenewing = ProfileInfo.AutoRenew.HasValue,
                    User = new MobileRegistrationUserModel
                    {
                        AcceptedEula = ProfileInfo.AcceptedEula,
                        Email = ProfileInfo.Email,
                        FirstName = ProfileInfo.FirstName,
                        LastName = ProfileInfo.LastName,
                        Password = ProfileInfo.Password,
                        Phone = ProfileInfo.PhoneNumber,
                        ZipCode = _userManager.LoggedInUser.ZipCode
                    }
                };

                var response = await _purchaseOrRenewHelper.PurchaseOrRenewMembership(renewalRequest, IsRenewalFlow);

                // On success, IsRunning is cleared, user data is refreshed, and the app goes to
                // the map tab with an absolute route before the confirmation alert; statuses other
                // than the three named ones only clear IsRunning.
                if (response == RegistrationStatus.Success)
                {
                    IsRunning = false;
                    await _userManager.GetUserDataForLoggedInUser();
                    await _navigationProvider.GoToAsync("///MapTab");
                    await _alertService.ShowAlertAsync(_appResourceService.GetAppResourceValue("SuccessLabel"), _appResourceService.GetAppResourceValue("RenewalComplete"), _appResourceService.GetAppResourceValue("Ok"));
                }
                else if (response == RegistrationStatus.ProcessingError)
                {
                    IsRunning = false;
                    await _alertService.ShowAlertAsync(_appResourceService.GetAppResourceValue("ProcessingErrorTitle"), _appResourceService.GetAppResourceValue("ProcessingErrorMessage1"), _appResourceService.GetAppResourceValue("Ok"));
                }
                else if (response == RegistrationStatus.PaymentError)
                {
                    IsRunning = false;
                    await _alertService.ShowAlertAsync(_appResourceService.GetAppResourceValue("PaymentErrorTitle"), _appResourceService.GetAppResourceValue("PaymentErrorMessage"), _appResourceService.GetAppResourceValue("Ok"));
                }
                else
                {
                    IsRunning = false;
                }

                return;
            }

            if (IsAdditionalPassPurchaseFlow)
            {
                IsRunning = true;
                // Extra passes send no user details, only the plan, promo code and the riders
                // taken from the query.
                var additionalPassPurchaseRequest = new AdditionalMemberships
                {
                    PlanId = MembershipPlan.PlanId,
                    PromotionCode = ProfileInfo.PromoCode,
                    AdditionalRiders = _additionalRiders
                };

                var response = await _purchaseOrRenewHelper.AdditionalPassPurchases(additionalPassPurchaseRequest);

                if (response == RegistrationStatus.Success)
                {
                    IsRunning = false;
                    await _userManager.GetUserDataForLoggedInUser();
                    await _navigationProvider.GoToAsync("///MapTab");
                    await _alertService.ShowAlertAsync(_appResourceService.GetAppResourceValue("SuccessLabel"), _appResourceService.GetAppResourceValue("AdditionalPassPurchaseSuccess"), _appResourceService.GetAppResourceValue("Ok"));
                }
                else if (response == RegistrationStatus.ProcessingError)
                {
                    IsRunning = false;
                    await _alertService.ShowAlertAsync(_appResourceService.GetAppResourceValue("ProcessingErrorTitle"), _appResourceService.GetAppResourceValue("ProcessingErrorMessageAdditionalPassPurchase"), _appResourceService.GetAppResourceValue("Ok"));
                }
                else if (response == RegistrationStatus.PaymentError)
                {
                    IsRunning = false;
                    await _alertService.ShowAlertAsync(_appResourceService.GetAppResourceValue("PaymentErrorTitle"), _appResourceService.GetAppResourceValue("PaymentErrorMessage"), _appResourceService.GetAppResourceValue("Ok"));
                }
                else
                {
                    IsRunning = false;
                }

                return;
            }

            // First-time registration is not charged here; the rider list goes on to the payment
            // info page, which reads the amount from the shared ProfileInfo.
            var data = new Dictionary<string, object>
            {
                { "AdditionalRiders", _additionalRiders }
            };

            await _navigationProvider.GoToAsync("/PaymentInfoPage", true, data);
        }
        catch (Exception)
        {
            IsRunning = false;
            await _alertService.ShowAlertAsync(_appResourceService.GetAppResourceValue("ProcessingErrorTitle"), _appResourceService.GetAppResourceValue("ProcessingErrorMessage2"), _appResourceService.GetAppResourceValue("Ok"));
        }
    }

    /// <summary>
    /// Checks account standing before the EULA, the reverse of BuyWithCard. It stores the amount
    /// and promo code only in the shared ProfileInfo and navigates without passing the riders.
    /// </summary>
    [RelayCommand]
    public async Task UseAnotherCard()
    {
        if (await AlertIfUserIsBlockedOrDelinquent())
        {
            return;
        }

        var isEulaChecked = await IsEulaChecked();
        if (!isEulaChecked)
        {
            return;
        }

        if (ShowPromoPrice)
        {
            _registrationManager.ProfileInfo.TotalPurchaseAmount = PromoPrice;
            _registrationManager.ProfileInfo.PromoCode = PromoCode;
        }
        else
        {
            _registrationManager.ProfileInfo.TotalPurchaseAmount = TotalPassPrice;
        }

        await _navigationProvider.GoToAsync("/PaymentInfoPage");
    }

    private async Task<bool> IsEulaChecked()
    {
        // Reads acceptance from this screen's ProfileInfo, so the EULA choice made on this screen
        // is what counts.
        if (!ProfileInfo.AcceptedEula)
        {
            await _alertService.ShowAlertAsync(string.Empty, _appResourceService.GetAppResourceValue("TermsAndConditionsMessage"), _appResourceService.GetAppResourceValue("Ok"));
            return false;
        }

        return true;
    }


    // Apple Pay Below

    [RelayCommand]
    private async Task BuyWithApplePay()
    {
        // Account standing is checked first, then ApplePayValidateAndCalculatePurchasePrice checks
        // the EULA and stores the amount to charge.
        if (await AlertIfUserIsBlockedOrDelinquent())
        {
            return;
        }

        var isPriceCalculated = await ApplePayValidateAndCalculatePurchasePrice();
        if (!isPriceCalculated)
        {
            return;
        }

        string applePayItemName = _selectedSystemManager.SelectedSystem.Name + ": " + MembershipPlan.Name;
        // Parses the stored currency string with NumberStyles.Currency under the current culture;
        // for example "$27.00" in a US culture gives 27.00. A null amount becomes an empty string,
        // which decimal.Parse rejects with a FormatException.
        decimal price = decimal.Parse(_registrationManager.ProfileInfo.TotalPurchaseAmount ?? string.Empty, System.Globalization.NumberStyles.Currency);

        _platformPaymentAuthorizer.AuthorizePayment(price, applePayItemName);

        // The purchase itself runs in this PaymentSuccess handler, which forwards the returned
        // bundle to ApplePayCompletePurchase.
        _platformPaymentAuthorizer.PaymentSuccess += async (payBundle) => await ApplePayCompletePurchase(payBundle);
    }

    /// <summary>
    /// The same preparation as in BuyWithCard, minus the account check, which the caller has
    /// already done; it returns false only when the EULA is not accepted.
    /// </summary>
    private async Task<bool> ApplePayValidateAndCalculatePurchasePrice()
    {
        var isEulaChecked = await IsEulaChecked();
        if (!isEulaChecked)
        {
            return false;
        }

        if (ShowPromoPrice)
        {
            _registrationManager.ProfileInfo.TotalPurchaseAmount = PromoPrice;
            _registrationManager.ProfileInfo.PromoCode = PromoCode;
            ProfileInfo.PromoCode = PromoCode;
        }
        else
        {
            _registrationManager.ProfileInfo.TotalPurchaseAmount = TotalPassPrice;
        }

        return true;
    }

    /// <summary>
    /// Shared result handling for platform-paid renewals and extra passes; the success message
    /// depends on IsAdditionalPassPurchaseFlow, and only the three named statuses are acted on.
    /// </summary>
    private async Task HandleResponse(RegistrationStatus response)
    {
        if (response == RegistrationStatus.Success)
        {
            await _userManager.GetUserDataForLoggedInUser();
            await _navigationProvider.GoToAsync("///MapTab");

            var successMessage = IsAdditionalPassPurchaseFlow
                                            ? _appResourceService.GetAppResourceValue("AdditionalPassPurchaseSuccess")
                                            : _appResourceService.GetAppResourceValue("RenewalComplete");

            // On success, IsRunning is cleared after the refresh and navigation, just before the
            // alert.
            IsRunning = false;
            await _alertService.ShowAlertAsync(_appResourceService.GetAppResourceValue("SuccessLabel"), successMessage, _appResourceService.GetAppResourceValue("Ok"));
        }
        else if (response == RegistrationStatus.ProcessingError)
        {
            IsRunning = false;
            await Task.Delay(1000);
            await _alertService.ShowAlertAsync(_appResourceService.GetAppResourceValue("ProcessingErrorTitle"), _appResourceService.GetAppResourceValue("ProcessingErrorMessage1"), _appResourceService.GetAppResourceValue("Ok"));
        }
        else if (response == RegistrationStatus.PaymentError)
        {
            IsRunning = false;
            await Task.Delay(1000);
            await _alertService.ShowAlertAsync(_appResourceService.GetAppResourceValue("PaymentErrorTitle"), _appResourceService.GetAppResourceValue("PaymentErrorMessage"), _appResourceService.GetAppResourceValue("Ok"));
        }
    }

    /// <summary>
    /// Called from the PaymentSuccess handler; it sends the same requests as the card path but adds
    /// the platform token as StripeTokenId, and falls through to first-time registration when
    /// neither flag is set.
    /// </summary>
    private async Task ApplePayCompletePurchase(PlatformSpecificPayBundle payBundle)
    {
        if (IsRenewalFlow)
        {
            IsRunning = true;
            var renewalRequest = new MobileRegistrationRequestV3Model
            {
                PlanId = MembershipPlan.PlanId,
                PromotionCode = ProfileInfo.PromoCode,
                IsAutoRenewing = ProfileInfo.AutoRenew.HasValue,
                User = new MobileRegistrationUserModel
                {
                    AcceptedEula = ProfileInfo.AcceptedEula,
                    Email = ProfileInfo.Email,
                    FirstName = ProfileInfo.FirstName,
                    LastName = ProfileInfo.LastName,
                    Password = ProfileInfo.Password,
                    Phone = ProfileInfo.PhoneNumber,
                    ZipCode = _userManager.LoggedInUser.ZipCode
                },
                StripeTokenId = payBundle.Token
            };

            var response = await _purchaseOrRenewHelper.PurchaseOrRenewMembership(renewalRequest, IsRenewalFlow);
            await HandleResponse(response);

            return;
        }

        if (IsAdditionalPassPurchaseFlow)
        {
            IsRunning = true;
            var additionalPassPurchaseRequest = new AdditionalMemberships
            {
                PlanId = MembershipPlan.PlanId,
                PromotionCode = ProfileInfo.PromoCode,
                AdditionalRiders = _additionalRiders,
                StripeTokenId = payBundle.Token
            };

            var response = await _purchaseOrRenewHelper.AdditionalPassPurchases(additionalPassPurchaseRequest);
            await HandleResponse(response);

            return;
        }

        await PlatformPaymentFirstTimeRegistrationPurchase(payBundle);
    }

    /// <summary>
    /// The first-time request takes its zip code from the payment bundle, since no logged-in
    /// account supplies one, and it carries the additional riders with it.
    /// </summary>
    private async Task PlatformPaymentFirstTimeRegistrationPurchase(PlatformSpecificPayBundle payBundle)
    {
        IsRunning = true;
        if (_additionalRiders.Count > 0 && !IsRenewalFlow)
        {
            _additionalRiders.RemoveAt(0); // Remove what is essentially device user
        }

        var purchaseRequest = new MobileRegistrationRequestV3Model
        {
            PlanId = MembershipPlan.PlanId,
            PromotionCode = ProfileInfo.PromoCode,
            IsAutoRenewing = ProfileInfo.AutoRenew.HasValue,
            User = new MobileRegistrationUserModel
            {
                AcceptedEula = ProfileInfo.AcceptedEula,
                Email = ProfileInfo.Email,
                FirstName = ProfileInfo.FirstName,
                LastName = ProfileInfo.LastName,
                Password = ProfileInfo.Password,
                Phone = ProfileInfo.PhoneNumber,
                ZipCode = payBundle.ZipCode
            },
            StripeTokenId = payBundle.Token,
            AdditionalRiders = _additionalRiders,
        };

        var response = await _purchaseOrRenewHelper.PurchaseOrRenewMembership(purchaseRequest, IsRenewalFlow);

        // A success only raises PlatformPaymentSuccessfulRegistration; the two error branches
        // below clear IsRunning and show their alerts after a one-second wait.
        if (response == RegistrationStatus.Success)
        {
            PlatformPaymentSuccessfulRegistration.Invoke(null, null);
        }
        if (response == RegistrationStatus.ProcessingError)
        {
            IsRunning = false;
            await Task.Delay(1000);
            await _alertService.ShowAlertAsync(_appResourceService.GetAppResourceValue("ProcessingErrorTitle"), _appResourceService.GetAppResourceValue("ProcessingErrorMessage1"), _appResourceService.GetAppResourceValue("Ok"));
        }
        else if (response == RegistrationStatus.PaymentError)
        {
            IsRunning = false;
            await Task.Delay(1000);
            await _alertService.ShowAlertAsync(_appResourceService.GetAppResourceValue("PaymentErrorTitle"), _appResourceService.GetAppResourceValue("PaymentErrorMessage"), _appResourceService.GetAppResourceValue("Ok"));
        }
    }

    /// <summary>
    /// Returns true and shows the account-problem alert only for a logged-in user whose data
    /// refresh fails or who is marked delinquent. Users who are not logged in always pass, and a
    /// passing check also leaves LoggedInUser freshly reloaded.
    /// </summary>
    private async Task<bool> AlertIfUserIsBlockedOrDelinquent()
    {
        if (_userManager?.LoggedInUser?.UserName is not null && (!await _userManager.GetUserDataForLoggedInUser() || _userManager.LoggedInUser?.IsDelinquent is true))
        {
            await _alertService.ShowAlertAsync(_appResourceService.GetAppResourceValue("ErrorTitle"), _appResourceService.GetAppResourceValue("ContactCustomerServiceAccountProblem"), "OK");
            return true;
        }

        return false;
    }
}
