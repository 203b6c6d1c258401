/*
 * Edits the logged-in user's account details. The constructor fills an EditUserRequest from the
 * user manager's current user, and navigation can replace its phone through ApplyQueryAttributes.
 * UpdateAccountInfo validates the request, sends it to the account repository with the selected
 * tenant and reloads the user on success. Validation and server failures are reported through
 * alerts rather than exceptions, and the command's bool result says whether the save went through.
 * IsRunning stays true for the whole save and is cleared on every exit.
 */
using VelraTra.API.Interfaces;
using VelraTra.Core.Models;
using VelraTra.Core.Models.Registration;
using VelraTra.Core.Models.User;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Componentizer;
using VelraTra.Models.User;
using VelraTra.ViewModels.Managers;
using VelraTra.ViewModels.Helpers;
using System.Diagnostics.CodeAnalysis;
using VelraTra.Core.Services;
using VelraTra.Core;

namespace VelraTra.ViewModels;

public partial class AccountInfoEditViewModel : ViewModelBase, IComponentQueryAttributable, IApplyQueryParameters
{
    private readonly IAccountRepository _accountRepository;

    private readonly ISelectedSystemManager _selectedSystemManager;

    private readonly IRegistrationManager _registrationManager;

    private readonly IUserManager _userManager;

    private readonly IEmailValidationHelper _emailValidationHelper;

    private readonly IAlertService _alertService;
    private readonly IAppResourceService _appResourceService;

    [ObservableProperty]
    private ProfileInfo _profileInfo;

    [ObservableProperty, NotNull]
    private EditUserRequest _userRequest;

    [ObservableProperty]
    private UserModel _user;

    [ObservableProperty]
    private bool _showPassword;

    [ObservableProperty]
    private bool _isRunning;

    /// <summary>
    /// Characters rejected anywhere in a first or last name. A password is rejected only when it
    /// consists entirely of these, so "--'-'" fails but "ab-cd" passes.
    /// </summary>
    private static readonly char[] InvalidCharacters = { '-', '\'' };

    /// <summary>
    /// Reused across Validate calls and cleared at the start of each, so messages from an earlier
    /// attempt are not shown again.
    /// </summary>
    private List<string> _errors = new List<string>();

    [RelayCommand] private void ToggleShowPassword() => ShowPassword = !ShowPassword;

    public AccountInfoEditViewModel(
        ISelectedSystemManager selectedSystemManager,
        IRegistrationManager registrationManager,
        IAccountRepository accountRepository,
        IUserManager userManager,
        IEmailValidationHelper emailValidationHelper,
        IAlertService alertService,
        IAppResourceService appResourceService)
    {
        this._registrationManager = registrationManager;
        this._accountRepository = accountRepository;
        this._userManager = userManager;
        this._emailValidationHelper = emailValidationHelper;
        UserRequest = new EditUserRequest();

        // LoggedInUser must be non-null here, since its members are read without a check; each
        // nullable opt-in flag falls back to false.
        User = _userManager.LoggedInUser;
        UserRequest.FirstName = User.FirstName;
        UserRequest.LastName = User.LastName;
        UserRequest.Email = User.Email;
        UserRequest.Phone = User.Phone;
        UserRequest.OptInEmail = User.OptInEmail.GetValueOrDefault();
        UserRequest.OptInPush = User.OptInPush.GetValueOrDefault();
        UserRequest.OptInSms = User.OptInSms.GetValueOrDefault();
        UserRequest.IsAutoRenew = User.OptInAutoRenew.GetValueOrDefault();

        // ProfileInfo is left null when the registration manager has none.
        if (_registrationManager.ProfileInfo is not null)
        {
            this.ProfileInfo = _registrationManager.ProfileInfo.Clone();
        }

        this._selectedSystemManager = selectedSystemManager;
        _alertService = alertService;
        _appResourceService = appResourceService;
    }


    public void ApplyQueryAttributes(IDictionary<string, object> query)
    {
        if (query.ContainsKey("PhoneNumber"))
        {
            // A value that is not a string sets Phone to null.
            UserRequest.Phone = query["PhoneNumber"] as string;
            // Phone is assigned on the nested request rather than by setting UserRequest, so the
            // change for UserRequest is raised here for bindings to pick up the new number.
            OnPropertyChanged("UserRequest"); 
        }
    }

    private async Task<bool> Validate()
    {
        _errors.Clear();

        // The fields are checked independently so every problem is gathered into one alert. For
        // each name, the empty check takes precedence over the character check.
        if (string.IsNullOrEmpty(UserRequest.FirstName))
        {
            _errors.Add(_appResourceService.GetAppResourceValue("FirstNameValidation1"));
        }
        else if (UserRequest.FirstName.Any(x => InvalidCharacters.Contains(x)))
        {
            _errors.Add(_appResourceService.GetAppResourceValue("FirstNameValidation2"));
        }
        if (string.IsNullOrEmpty(UserRequest.LastName))
        {
            _errors.Add(_appResourceService.GetAppResourceValue("LastNameValidation1"));
        }
        else if (UserRequest.LastName.Any(x => InvalidCharacters.Contains(x)))
        {
            _errors.Add(_appResourceService.GetAppResourceValue("LastNameValidation2"));
        }
        if (string.IsNullOrEmpty(UserRequest.Email) || _emailValidationHelper.IsEmailValid(UserRequest.Email) == false)
        {
            _errors.Add(_appResourceService.GetAppResourceValue("EmailValidation1"));
        }
        // An empty password is allowed and skips both checks. A 4-character password gets
        // PasswordValidation1, and a 5-character one moves on to the character check.
        if (!string.IsNullOrEmpty(UserRequest.Password))
        {
            if (UserRequest.Password.Length < 5)
            {
                _errors.Add(_appResourceService.GetAppResourceValue("PasswordValidation1"));
            }
            else if (UserRequest.Password.All(x => InvalidCharacters.Contains(x)))
            {
                _errors.Add(_appResourceService.GetAppResourceValue("PasswordValidation2"));
            }
        }
        if (_errors.Any())
        {
            // Errors are shown as bullets, so two messages A and B become "\n• A\n\n• B".
            await _alertService.ShowAlertAsync(_appResourceService.GetAppResourceValue("ErrorTitle"), "\n• " + string.Join($"\n\n• ", _errors), "OK");
            return false;
        }

        return true;
    }


    [RelayCommand]
    public async Task<bool> UpdateAccountInfo()
    {
        try
        {
            this.IsRunning = true;

            var tenant = this._selectedSystemManager.Tenant;

            var validationPassed = await Validate();

            if (validationPassed == false)
            {
                return false;
            }
           
            var response = await this._accountRepository.EditUserInformation(tenant, this.UserRequest);

            // A null response gets the generic failure alert.
            if (response == null)
            {
                await _alertService.ShowAlertAsync(_appResourceService.GetAppResourceValue("ErrorTitle"), _appResourceService.GetAppResourceValue("ProfileUpdateFailedMessage"), _appResourceService.GetAppResourceValue("Ok"));
                return false;
            }

            // Only EmailExists has its own message; any other error code falls back to the generic
            // failure text.
            if (response.EditUserError.HasValue)
            {
                if (response.EditUserError.Value == EditUserErrors.EmailExists)
                {
                    await _alertService.ShowAlertAsync(_appResourceService.GetAppResourceValue("ErrorTitle"), _appResourceService.GetAppResourceValue("EmailValidation2"), _appResourceService.GetAppResourceValue("Ok"));
                }
                else
                {
                    await _alertService.ShowAlertAsync(_appResourceService.GetAppResourceValue("ErrorTitle"), _appResourceService.GetAppResourceValue("ProfileUpdateFailedMessage"), _appResourceService.GetAppResourceValue("Ok"));
                }

                return false;
            }

            // The logged-in user is reloaded before the success alert so later reads of
            // LoggedInUser see the saved values.
            await _userManager.GetUserDataForLoggedInUser();
            await _alertService.ShowAlertAsync(_appResourceService.GetAppResourceValue("SuccessLabel"), _appResourceService.GetAppResourceValue("ProfileUpdateSuccessMessage"), _appResourceService.GetAppResourceValue("Ok"));

            return true;
        }
        finally
        {
            // Runs on every return and when an exception is thrown, so IsRunning does not stay
            // true after a failed save.
            this.IsRunning = false;
        }

    }

}
