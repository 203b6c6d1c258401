/*
 * Collects and checks card number, expiry, CVC and zip code, then submits them with the
 * registration profile and plan as one membership purchase or renewal. The constructor takes
 * copies of the registration manager's profile and pass, and picks renewal mode when a logged-in
 * user has a user name. ApplyQueryAttributes can then supply the additional riders.
 * CompletePurchase splits the expiry on "/" and indexes its second part, so it relies on
 * ValidateCardDetailsAsync having accepted an "MM/yy" date first. It sends the request through the
 * purchase helper and maps the returned status to alerts or a user data refresh, setting IsRunning
 * around the work.
 */
using VelraTra.Core.Models;
using VelraTra.Core.Models.Membership;
using VelraTra.Core.Models.Registration;
using VelraTra.Core;
using VelraTra.Core.Services;
using VelraTra.ViewModels.Helpers;
using VelraTra.ViewModels.Managers;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.Text.RegularExpressions;
using System.Globalization;

namespace VelraTra.ViewModels.Purchase;

public partial class PaymentInfoViewModel : ViewModelBase, IApplyQueryParameters
{
    private readonly IAlertService _alertService;
    private readonly IRegistrationManager _registrationManager;
    private readonly IPushRegistrationService _pushRegistrationService;
    private readonly IUserManager _userManager;
    private readonly IAppResourceService _appResourceService;
    private IPurchaseOrRenewHelper _purchaseOrRenewHelper;
    
    [ObservableProperty]
    private string _creditCardNumber;
    
    [ObservableProperty]
    private string _creditCardExpirationDate;
    
    [ObservableProperty]
    private string _cvcNumber;
    
    [ObservableProperty]
    private string _zipCode;
    
    [ObservableProperty]
    private bool _isRunning = false;
    
    [ObservableProperty]
    private ProfileInfo _profileInfo;
    
    [ObservableProperty]
    private MembershipPlan _membershipPlan;

    [ObservableProperty]
    private string _totalAmount;
        
    /// <summary>
    /// Holds the messages from the latest Validate run; cleared at its start so failures from
    /// earlier attempts are not shown again.
    /// </summary>
    private List<string> _errors = new();
    
    [ObservableProperty]
    private bool _isRenewalFlow = false;

    /// <summary>
    /// Starts empty so CompletePurchase can read Count when no riders were passed in the query.
    /// </summary>
    private List<MobileRegistrationAdditionalRiderModel> _additionalRiders = new();

    #region ---- ctor ----
    public PaymentInfoViewModel(
        IRegistrationManager registrationManager,
        IPurchaseOrRenewHelper purchaseOrRenewHelper,
        IAlertService alertService,
        IPushRegistrationService pushRegistrationService,
        IUserManager userManager,
        IAppResourceService appResourceService)
    {
        _alertService = alertService;
        _purchaseOrRenewHelper = purchaseOrRenewHelper;
        _registrationManager = registrationManager;
        _userManager = userManager;
        _pushRegistrationService = pushRegistrationService;
        // Renewal versus purchase is decided only by login state, once, at construction.
        if (_userManager.LoggedInUser?.UserName is not null)
        {
            IsRenewalFlow = true;
        }
        // ProfileInfo must be assigned before TotalAmount, which is read from it at the end of the
        // constructor.
        ProfileInfo = _registrationManager.ProfileInfo.Clone();
        MembershipPlan = _registrationManager.Pass.Clone();
        _appResourceService = appResourceService;
        TotalAmount = ProfileInfo.TotalPurchaseAmount;
    }
    #endregion

    #region ---- Implementation of IApplyQueryParameters ----

    public void ApplyQueryAttributes(IDictionary<string, object> query)
    {
        // Without the key the current list, empty by default, is kept.
        if(query.ContainsKey("AdditionalRiders"))
        {
            _additionalRiders = query["AdditionalRiders"] as List<MobileRegistrationAdditionalRiderModel>;
        }
    }

    #endregion
    
    #region ---- Public methods ----
    /// <summary>
    /// Lets the view check the inputs before it triggers the purchase command.
    /// </summary>
    public async Task<bool> ValidateCardDetailsAsync()
    {
        return await Validate();
    }

    #endregion

    #region Commands
    
    [RelayCommand]
    public async Task<RegistrationStatus> CompletePurchase()
    {
        try
        {
            IsRunning = true;
            // With "08/27" this gives month "08" and year "2027".
            var creditCardMonthAndYear = CreditCardExpirationDate.Split("/");
            var cardMonth = creditCardMonthAndYear[0];
            var cardYear = $"20{creditCardMonthAndYear[1]}";
            
            // remove the user itself from riders
            var riders = _additionalRiders;
            // For example, with three entries GetRange(1, 2) keeps the last two. Renewals send the
            // list unchanged.
            if (_additionalRiders.Count > 0 && !IsRenewalFlow)
            {
                riders = _additionalRiders.GetRange(1, _additionalRiders.Count - 1);
            }

            var purchaseRequest = new MobileRegistrationRequestV3Model
            {
                PlanId = MembershipPlan.PlanId,
                PromotionCode = ProfileInfo.PromoCode,
                IsAutoRenewing = ProfileInfo.AutoRenew ?? false,
                User = new MobileRegistrationUserModel
                {
                    AcceptedEula = ProfileInfo.AcceptedEula,
                    Email = ProfileInfo.Email,
                    FirstName = ProfileInfo.FirstName,
                    LastName = ProfileInfo.LastName,
                    Password = ProfileInfo.Password,
                    Phone = ProfileInfo.PhoneNumber,
                    ZipCode = ZipCode
                },
                MobileCardInfo = new MobileCardInfoModel
                {
                    CardNumber = CreditCardNumber,
                    ExpirationMonth = cardMonth,
                    ExpirationYear = cardYear,
                    Cvc = CvcNumber,
                    ZipCode = ZipCode,
                    CardFullName = ProfileInfo.FirstName + " " + ProfileInfo.LastName
                },
                AdditionalRiders = riders,
            };
            // Any exception from building or sending the request is handled by the catch below and
            // reported as Error.
            var response = await _purchaseOrRenewHelper.PurchaseOrRenewMembership(purchaseRequest, IsRenewalFlow);

            if (response == RegistrationStatus.Successful) //success
            {
                // IsRunning is cleared before the user data refresh, so the busy state ends while
                // that call is still running.
                IsRunning = false;
                await _userManager.GetUserDataForLoggedInUser();
                return response;
            }

            if (response == RegistrationStatus.Error) //error
            {
                IsRunning = false;
                await _alertService.ShowAlertAsync(_appResourceService.GetAppResourceValue("ProcessingErrorTitle"), _appResourceService.GetAppResourceValue("ProcessingErrorMessage1"), _appResourceService.GetAppResourceValue("Ok"));
                return response;
            }

            if (response == RegistrationStatus.Declined) //declined
            {
                IsRunning = false;
                await _alertService.ShowAlertAsync(_appResourceService.GetAppResourceValue("PaymentErrorTitle"), _appResourceService.GetAppResourceValue("PaymentErrorMessage"), _appResourceService.GetAppResourceValue("Ok"));
                return response;
            }

            // Any other status returns without showing an alert.
            IsRunning = false;
            return response;
        }
        catch (Exception)
        {
            IsRunning = false;
            // Uses a different message key from the Error status path, so the two failure routes
            // can be told apart.
            await _alertService.ShowAlertAsync(_appResourceService.GetAppResourceValue("ProcessingErrorTitle"), _appResourceService.GetAppResourceValue("ProcessingErrorMessage2"), _appResourceService.GetAppResourceValue("Ok"));

            return RegistrationStatus.Error;
        }
    }
    #endregion

    #region -- Private Helpers --
    /// <summary>
    /// Checks every field instead of stopping at the first failure, and shows all problems in one
    /// alert. It returns true only when no message was added.
    /// </summary>
    private async Task<bool> Validate()
    {
        _errors.Clear();

        string format = "MM/yy";
        // A null provider means the current culture is used. On success date is the first day of
        // that month, so "08/27" becomes 1 August 2027.
        bool validDate =
            DateTime.TryParseExact(CreditCardExpirationDate, format, null, DateTimeStyles.None, out var date);

        string onlyNumbers = @"^[0-9]+$";

        if (String.IsNullOrEmpty(CreditCardNumber))
        {
            _errors.Add(_appResourceService.GetAppResourceValue("CardNumberValidation1"));
        }
        else
        {
            // Spaces are removed before checking, so "1234 5678 9012 3456" counts as 16 digits.
            // Only 15 or 16 digits are accepted.
            string mergedCardNumber = CreditCardNumber.Replace(" ", string.Empty);
            var isValidCardLength = mergedCardNumber.Length == 15
                                            || mergedCardNumber.Length == 16;

            if (!Regex.IsMatch(mergedCardNumber, onlyNumbers) || !isValidCardLength)
            {
                _errors.Add(_appResourceService.GetAppResourceValue("CardNumberValidation2"));
            }
        }

        if (String.IsNullOrEmpty(CreditCardExpirationDate))
        {
            _errors.Add(_appResourceService.GetAppResourceValue("ExpirationDateValidation1"));
        }
        else if (CreditCardExpirationDate.Length != 5 || !validDate)
        {
            // Input must be exactly five characters and parse as "MM/yy".
            _errors.Add(_appResourceService.GetAppResourceValue("ExpirationDateValidation2"));
        }
        else if (date.AddMonths(1) <= DateTime.Today)
        {
            // The card stays valid through its expiry month. Adding one month gives the first of
            // the next month, so "08/27" counts as expired from 1 September 2027.
            _errors.Add(_appResourceService.GetAppResourceValue("ExpirationDateValidation3"));
        }

        if (String.IsNullOrEmpty(CvcNumber))
        {
            _errors.Add(_appResourceService.GetAppResourceValue("CVCValidation1"));
        }
        else if (CvcNumber.Length < 3
                 || CvcNumber.Length > 4
                 || !int.TryParse(CvcNumber, out int result))
        {
            // The CVC must be 3 or 4 characters that int.TryParse accepts.
            _errors.Add(_appResourceService.GetAppResourceValue("CVCValidation2"));
        }

        if (String.IsNullOrEmpty(ZipCode))
        {
            _errors.Add(_appResourceService.GetAppResourceValue("ZipcodeValidation1"));
        }
        else if (ZipCode.Length != 5 || !int.TryParse(ZipCode, out int zipNumber))
        {
            // The zip code must be exactly five characters that parse as an integer.
            _errors.Add(_appResourceService.GetAppResourceValue("ZipcodeValidation2"));
        }

        if (_errors.Any())
        {
            // Each message gets its own bullet with a blank line between them. The leading "\n• "
            // puts a bullet before the first message too.
            await _alertService.ShowAlertAsync(_appResourceService.GetAppResourceValue("ErrorTitle"), "\n• " + string.Join("\n\n• ", _errors), "OK");
            return false;
        }

        return true;
    }
    #endregion

}
