/*
 * Shows and saves the logged-in user's SMS, email, push and tracking opt-ins. OnAppearing reloads
 * the four flags from the user manager, treating a missing user or an unset flag as false.
 * UpdateOptInPreferences sends the flags to the account repository for the selected tenant. After
 * a successful save the user data is reloaded and, when push permission is granted, the push
 * registration is registered or deleted to match PushOptIn.
 */
using System;
using System.Threading.Tasks;
using VelraTra.API.Interfaces;
using VelraTra.Core;
using VelraTra.Core.Services;
using VelraTra.ViewModels.Managers;
using CommunityToolkit.Mvvm.ComponentModel;

namespace VelraTra.ViewModels;

public partial class AccountSettingsViewModel : ViewModelBase
{
    private ISelectedSystemManager _selectedSystemManager { get; set; }
    private IAccountRepository _accountRepository { get; set; }
    private IUserManager _userManager { get; set; }
    private IPushRegistrationService _pushRegistrationService { get; set; }

    [ObservableProperty]
    private VelraTra.Models.User.UserModel _user;

    [ObservableProperty]
    private bool _pushOptIn;

    [ObservableProperty]
    private bool _textOptIn;

    [ObservableProperty]
    private bool _emailOptIn;

    [ObservableProperty]
    private bool _trackOptIn;

    [ObservableProperty]
    private OptInPreferences _optInPreferences;

    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    public AccountSettingsViewModel(ISelectedSystemManager selectedSystemManager, IAccountRepository accountRepository, IUserManager userManager, IPushRegistrationService pushRegistrationService)
    {
        _selectedSystemManager = selectedSystemManager;
        _accountRepository = accountRepository;
        _userManager = userManager;
        _pushRegistrationService = pushRegistrationService;
    }

    public override void OnAppearing()
    {
        base.OnAppearing();
        GetUser();
    }

    public void GetUser()
    {
        // Called on every appearance, so the switches reflect the user manager's current user each
        // time the view is shown.
        this.User = this._userManager.LoggedInUser;
        this.TextOptIn = this.User?.OptInSms ?? false;
        this.EmailOptIn= this.User?.OptInEmail ?? false;
        this.PushOptIn = this.User?.OptInPush ?? false;
        this.TrackOptIn = this.User?.OptInGpsTracking ?? false;
    }

    public async Task UpdateOptInPreferences()
    {
        // Flags are sent as bool.ToString() text, so each value is "True" or "False".
        OptInPreferences = new VelraTra.Core.OptInPreferences
        {
            OptInSms = this.TextOptIn.ToString(),
            OptInEmail = this.EmailOptIn.ToString(),
            OptInPush = this.PushOptIn.ToString(),
            OptInGpsTracking = this.TrackOptIn.ToString(),
        };

        var isSuccessful = await _accountRepository.PatchUserOptInPreferences(_selectedSystemManager.Tenant, OptInPreferences);

        // A failed patch leaves the user data and push registration untouched, and nothing is
        // shown to the user.
        if (!isSuccessful)
        {
            return;
        }

        // Since we changed the user, we should also get the user again
        await this._userManager.GetUserDataForLoggedInUser();

        // Without push permission the registration is left as it is, even if PushOptIn changed.
        if (await _pushRegistrationService.CheckPushPermission())
        {
            if (this.PushOptIn)
            {
                // Uses the User captured in GetUser; the reload above does not reassign this
                // property.
                await _pushRegistrationService.RegisterPushUser(User.UserName);
            }
            else
            {
                await _pushRegistrationService.DeletePushUser();
            }
        }
    }

}
