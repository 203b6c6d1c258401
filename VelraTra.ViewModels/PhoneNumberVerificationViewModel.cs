/*
 * Checks the SMS code the user types against the code held by the registration manager and moves
 * on when they match. Navigation supplies a phone number, an account-edit flag and an
 * additional-rider count, and the flag picks the next route. Requesting a new code replaces the
 * stored code, so later submissions are compared against the newest one only.
 */
using VelraTra.API.Interfaces;
using VelraTra.Core;
using VelraTra.Core.Models.Registration;
using VelraTra.Core.Services;
using VelraTra.ViewModels.Managers;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace VelraTra.ViewModels;
 
public partial class PhoneNumberVerificationViewModel : ViewModelBase, IApplyQueryParameters
{
    readonly IPortalRepository _portalRepository;
    readonly IRegistrationManager _registrationManager;
    readonly INavigationProvider _navigationProvider;
    readonly IAlertService _alertService;
    readonly ISelectedSystemManager _selectedSystemManager;
    [ObservableProperty]
    string _phoneNumber;
    [ObservableProperty]
    string? _smsCode;
    [ObservableProperty]
    string? _errorMsg;
    [ObservableProperty]
    string? _errorTitle;
    [ObservableProperty]
    ProfileInfo? _profileInfo;
    [ObservableProperty]
    bool _newCodeRequested;
    [ObservableProperty]
    bool _smsCodeError;

    /// <summary>
    /// Set only from the query; false sends a correct code on to the rider agreement page, true to
    /// the account edit page.
    /// </summary>
    bool _isAccountEdit = false;
    /// <summary>
    /// Only passed on unchanged to the rider agreement page.
    /// </summary>
    int _additionalRidersCount = 0;

    public PhoneNumberVerificationViewModel(
        IPortalRepository portalRepository,
        IRegistrationManager registrationManager,
        INavigationProvider navigationProvider,
        IAlertService alertService,
        ISelectedSystemManager selectedSystemManager
    )
    {
        _portalRepository = portalRepository;
        _registrationManager = registrationManager;
        _navigationProvider = navigationProvider;
        _alertService = alertService;
        _selectedSystemManager = selectedSystemManager;
    }

    /// <summary>
    /// PhoneNumber is the number as the phone number page hands it on, digits only.
    /// </summary>
    public void ApplyQueryAttributes(IDictionary<string, object> query)
    {
        // Each key is optional, and an absent key keeps the current value; a present value of
        // another type, such as a boxed long, makes the cast throw.
        if (query.ContainsKey("PhoneNumber"))
        {
            PhoneNumber = (string)query["PhoneNumber"];
        }

        if (query.ContainsKey("IsAccountEdit"))
        {
            _isAccountEdit = (bool)query["IsAccountEdit"];
        }

        if (query.ContainsKey("AdditionalRidersCount"))
        {
            _additionalRidersCount = (int)query["AdditionalRidersCount"];
        }
    }

    [RelayCommand]
    async Task SubmitCodeAsync()
    {
        // Plain string equality, so a null entry or extra spaces never match;
        // _registrationManager.SmsCode must already be set before this runs.
        if (_registrationManager.SmsCode.Code == SmsCode)
        {
            if (_isAccountEdit)
            {
                var data = new Dictionary<string, object>
                {
                    { "PhoneNumber", PhoneNumber }
                };

                await _navigationProvider.GoToAsync("/AccountInfoEditPage", true, data);
            }
            else
            {
                var data = new Dictionary<string, object>
                {
                    { "AdditionalRidersCount", _additionalRidersCount },
                };

                await _navigationProvider.GoToAsync("/RiderAgreementPage", true, data);
            }
        }
        else
        {
            await _alertService.ShowAlertAsync(ErrorTitle, ErrorMsg, "OK");
        }
    }

    [RelayCommand]
    async Task RequestNewCodeAsync()
    {
        NewCodeRequested = true;
        // The number comes from the registration profile, not from the PhoneNumber received in the
        // query.
        var reqVerificationCode = new RequestVerificationCode
        {
            PhoneNumber = _registrationManager.ProfileInfo.PhoneNumber,
            SystemId = _selectedSystemManager.SystemSummary.SystemId
        };

        _registrationManager.SmsCode = await _portalRepository.RequestSmsCode(reqVerificationCode, _selectedSystemManager.Tenant);
        // When ErrorList is null the lifted comparison null > 0 is false, so only a non-empty
        // message or at least one listed error sets the flag.
        SmsCodeError = !string.IsNullOrEmpty(_registrationManager.SmsCode.Message) || _registrationManager.SmsCode.ErrorList?.Length > 0;
    }
}
