/*
 * Edits the signed-in user's payment card. The bound card fields and the MM/yy expiration string
 * are first checked locally, then sent to the account repository for the selected tenant. Validate
 * gathers every failed rule into _errors and shows them together in one bulleted alert, and the
 * update runs only if none failed. After a successful update it sends a verify-account email and
 * reloads the user before the success alert. A server rejection or an exception ends in an error
 * alert and a false result.
 */
using System.Text.RegularExpressions;
using VelraTra.API.Interfaces;
using VelraTra.Core.Models.User;
using VelraTra.Core.Services;
using VelraTra.Models.User;
using VelraTra.ViewModels.Managers;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using static VelraTra.Core.Client.MobileClient;

namespace VelraTra.ViewModels.Profile;

public partial class PaymentInfoEditViewModel : ViewModelBase
{
    private readonly IAccountRepository _accountRepository;
    private readonly ISelectedSystemManager _selectedSystemManager;
    private readonly IUserManager _userManager;
    private readonly IAlertService _alertService;
    private readonly IAppResourceService _appResourceService;

    /// <summary>
    /// Shared by Validate and the server-rejection path. Each clears it before use, so messages
    /// from earlier attempts do not carry over.
    /// </summary>
    private List<string> _errors = new List<string>();

    [ObservableProperty]
    private bool _isRunning;

    [ObservableProperty]
    private MobileCardInfo _mobileCardInfo;

    [ObservableProperty]
    private string _fullExpirationDate;

    public PaymentInfoEditViewModel(IAccountRepository accountRepository, ISelectedSystemManager selectedSystemManager, IUserManager userManager, IAlertService alertService, IAppResourceService appResourceService)
    {
        _accountRepository = accountRepository;
        _selectedSystemManager = selectedSystemManager;
        _userManager = userManager;
        _alertService = alertService;
        // Starts with an empty card object so bindings and Validate can read its fields before
        // anything is entered.
        MobileCardInfo = new MobileCardInfo { };
        _appResourceService = appResourceService;

    }

    /// <summary>
    /// The attribute generates an UpdateUserCreditCardInfoCommand for binding. The method returns
    /// false on failed validation, on rejection or on an exception.
    /// </summary>
    [RelayCommand]
    public async Task<bool> UpdateUserCreditCardInfo()
    {
        var updates = new EditUserCreditCardRequest();
        string alertTitle = _appResourceService.GetAppResourceValue("ErrorTitle");
        string alertMessage = string.Empty;
        string alertCancel = "OK";
        bool success = true;

        if (!await Validate())
        {
            return false;
        }
        updates.CardInfo = MobileCardInfo;
        // FullExpirationDate has already passed the MM/yy check in Validate, and is parsed in that
        // format here.
        updates.ExpirationDate = DateTime.ParseExact(FullExpirationDate, "MM/yy", null);
        updates.UserId = _userManager.LoggedInUser.UserId;
        updates.HasExistingPaymentInfo = true;

        string tenant = _selectedSystemManager.SystemSummary.Tenant;

        try
        {
            EditUserResponse userResponse = await _accountRepository.UpdateUserCreditCardInfo(updates, tenant);

            // A null response is not treated as failure. It falls through to the success path.
            if (userResponse != null)
            {
                if (!userResponse.Result)
                {
                    _errors.Clear();
                    _errors.Add(userResponse.ReasonDescription);

                    if (userResponse.InvalidExpirationDate)
                        _errors.Add(_appResourceService.GetAppResourceValue("ExpirationDateValidation3"));

                    await _alertService.ShowAlertAsync(_appResourceService.GetAppResourceValue("ErrorTitle"), userResponse.ReasonDescription, "OK");
                    return false;
                }

            }

            // Runs only when the update was not rejected. The verify email goes to the user's
            // preferred username.
            await _accountRepository.SendVerifyAccountEmail(_userManager.LoggedInUser.PreferredUsername);
            // Reloads the logged-in user so the profile shows the saved card before success is
            // reported.
            await _userManager.GetUserDataForLoggedInUser();
            await _alertService.ShowAlertAsync(_appResourceService.GetAppResourceValue("AlertMessageCreditCardUpdateSucessTitle"), _appResourceService.GetAppResourceValue("AlertMessageCreditCardUpdateSucessMessage"), "OK");
            return success;
        }
        catch (Exception ex)
        {
            // Exceptions from the update, the email or the user reload all end here. The exception
            // message is appended to the localized text.
            alertTitle = _appResourceService.GetAppResourceValue("AlertMessageCreditCardUpdateErrorTitle");
            alertMessage = _appResourceService.GetAppResourceValue("AlertMessageCreditCardUpdateErrorMessage");
            alertMessage += ex.Message;
            await _alertService.ShowAlertAsync(alertTitle, alertMessage, alertCancel);
            return false;
        }
    }

    private async Task<bool> Validate()
    {
        _errors.Clear();
        string format = $"MM/yy";
        // TryParseExact gives the first day of the month, e.g. "05/25" gives May 1, so a card is
        // rejected once that month has passed.
        bool validDate = DateTime.TryParseExact(FullExpirationDate, format, null, System.Globalization.DateTimeStyles.None, out DateTime date);
        // Matches digits only. Empty input never reaches it, because the null-or-empty checks run
        // first.
        string onlyNumbers = @"^[0-9]+$";


        if (string.IsNullOrEmpty(MobileCardInfo.CardNumber))
        {
            _errors.Add(_appResourceService.GetAppResourceValue("CardNumberValidation1"));
        }
        else
        {
            // Spaces are stripped first, so "1234 5678 9012 3456" counts as 16 digits. Only 15 or
            // 16 digits pass.
            var mergedCardNumber = MobileCardInfo.CardNumber.Replace(" ", string.Empty);

            var isValidCardLength = mergedCardNumber.Length == 15 || mergedCardNumber.Length == 16;
            if (!Regex.IsMatch(mergedCardNumber, onlyNumbers) || !isValidCardLength)
            {
                _errors.Add(_appResourceService.GetAppResourceValue("CardNumberValidation2"));
            }
        }

        if (string.IsNullOrEmpty(FullExpirationDate))
        {
            _errors.Add(_appResourceService.GetAppResourceValue("ExpirationDateValidation1"));
        }
        else if (FullExpirationDate.Length != 5 || !validDate)
        {
            _errors.Add(_appResourceService.GetAppResourceValue("ExpirationDateValidation2"));
        }
        else if (date.AddMonths(1) <= DateTime.Today)
        {
            _errors.Add(_appResourceService.GetAppResourceValue("ExpirationDateValidation3"));
        }

        if (string.IsNullOrEmpty(MobileCardInfo.Cvc))
        {
            _errors.Add(_appResourceService.GetAppResourceValue("CVCValidation1"));
        }
        else if (!(MobileCardInfo.Cvc.Length >= 3 && MobileCardInfo.Cvc.Length <= 4) || !int.TryParse(MobileCardInfo.Cvc, out int result))
        {
            _errors.Add(_appResourceService.GetAppResourceValue("CVCValidation2"));
        }

        if (string.IsNullOrEmpty(MobileCardInfo.ZipCode))
        {
            _errors.Add(_appResourceService.GetAppResourceValue("ZipcodeValidation1"));
        }
        else if (MobileCardInfo.ZipCode.Length != 5 || !int.TryParse(MobileCardInfo.ZipCode, out int zipNumber))
        {
            _errors.Add(_appResourceService.GetAppResourceValue("ZipcodeValidation2"));
        }


        if (_errors.Any())
        {
            // Errors are joined as bullets with a blank line between them, e.g. two errors give
            // "\n• A\n\n• B".
            await _alertService.ShowAlertAsync(_appResourceService.GetAppResourceValue("ErrorTitle"), "\n• " + string.Join("\n\n• ", _errors), "OK");
            return false;
        }

        return true;
    }
}
