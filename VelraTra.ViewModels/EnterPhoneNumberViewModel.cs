/*
 * Collects and checks a phone number during registration, or while editing an existing account.
 * The constructor seeds the registration manager's profile from the logged-in user when there is
 * one, sets `IsAccountEdit`, and then takes its own `ProfileInfo` from the manager through
 * `Clone`. `NextAsync` requires at least ten digits, then writes the profile back to the manager.
 * With phone verification on, it requests an SMS code and goes to the verification page. Otherwise
 * it goes to the account edit page or the rider agreement page, depending on `IsAccountEdit`.
 */
using System.Linq;
using System.Threading.Tasks;
using VelraTra.Core;
using VelraTra.Core.Services;
using VelraTra.API.Interfaces;
using VelraTra.Core.Models.Registration;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using VelraTra.ViewModels.Managers;
using System.Collections.Generic;
using System;

namespace VelraTra.ViewModels
{
    public partial class EnterPhoneNumberViewModel : ViewModelBase, IApplyQueryParameters
    {
        private readonly INavigationProvider _navigationProvider;
        private readonly IRegistrationManager _registrationManager;
        private readonly IAlertService _alertService;
        private readonly ISelectedSystemManager _selectedSystemManager;
        private readonly IPortalRepository _portalRepository;
        private readonly IUserManager _userManager;
        private readonly IAppResourceService _appResourceService;
        [ObservableProperty] private ProfileInfo _profileInfo;
        [ObservableProperty] private string _errorMsg;
        [ObservableProperty] private string _errorTitle;
        /// <summary>
        /// Becomes true in the constructor only when a logged-in user with a user name exists; it
        /// picks the destination page in `NextAsync` and is passed along to the verification page.
        /// </summary>
        [ObservableProperty] private bool _isAccountEdit = false;
        /// <summary>
        /// Set from the navigation query and forwarded to the verification or rider agreement page;
        /// it is not sent to the account edit page.
        /// </summary>
        private int _additionalRidersCount = 0;

        public EnterPhoneNumberViewModel(INavigationProvider navigationProvider,
                                         IRegistrationManager registrationManager,
                                         IAlertService alertService,
                                         ISelectedSystemManager selectedSystemManager,
                                         IPortalRepository portalRepository,
                                         IUserManager userManager,
                                         IAppResourceService appResourceService)
        {
            _navigationProvider = navigationProvider;
            _registrationManager = registrationManager;
            _portalRepository = portalRepository;
            _appResourceService = appResourceService;
            _userManager = userManager;
            // For a logged-in user, the manager's profile is replaced with name, email and phone
            // from that user, so any profile left there earlier is dropped and the password is
            // left unset.
            if(_userManager.LoggedInUser?.UserName is not null)
            {
                var userDetails = _userManager.LoggedInUser;
                var profileInfo = new ProfileInfo();
                profileInfo.FirstName = userDetails.FirstName;
                profileInfo.LastName = userDetails.LastName;
                profileInfo.Email = userDetails.Email;
                profileInfo.PhoneNumber = userDetails.Phone;
                _registrationManager.ProfileInfo = profileInfo;
                IsAccountEdit = true;
                
            }

            // Must follow the block above so that, in account edit, the page shows the logged-in
            // user's details.
            ProfileInfo = _registrationManager.ProfileInfo.Clone();

            _alertService = alertService;
            _selectedSystemManager = selectedSystemManager;
        }

        public void ApplyQueryAttributes(IDictionary<string, object> query)
        {
            if (query.ContainsKey("AdditionalRidersCount"))
            {
                _additionalRidersCount = (int)query["AdditionalRidersCount"];
            }
        }

        public override void OnAppearing()
        {
        }

        /// <summary>
        /// A system whose setting is null is treated as having verification off.
        /// </summary>
        public bool IsPhoneVerificationOn => _selectedSystemManager.SelectedSystem.AppPhoneNumberValidation ?? false;

        [RelayCommand]
        private async Task NextAsync()
        {
            string strippedPhoneNumber = null;

            // Keeps only the digits, for example "(555) 123-4567" becomes "5551234567".
            if (ProfileInfo.PhoneNumber != null)
                strippedPhoneNumber = new string(ProfileInfo.PhoneNumber.Where(x => char.IsDigit(x)).ToArray());

            // The null check comes first, so a null `PhoneNumber` never reaches
            // `strippedPhoneNumber.Length`; the example above has 10 digits and passes.
            if (string.IsNullOrEmpty(ProfileInfo.PhoneNumber) || strippedPhoneNumber.Length < 10)
            {
                _alertService.ShowAlert(_appResourceService.GetAppResourceValue("ErrorTitle"), _appResourceService.GetAppResourceValue("PhoneNumberValidation"), "OK");
                return;
            }

            // The profile is written back to the manager only after the length check passes.
            _registrationManager.ProfileInfo = ProfileInfo;

            if (IsPhoneVerificationOn)
            {
                var reqVerificationCode = new RequestVerificationCode
                {
                    PhoneNumber = ProfileInfo.PhoneNumber,
                    SystemId = _selectedSystemManager.SystemSummary.SystemId
                };

                // The response is stored on the registration manager rather than in a local
                // variable.
                _registrationManager.SmsCode = await _portalRepository.RequestSmsCode(reqVerificationCode, _selectedSystemManager.Tenant);

                // A non-empty `Message` or at least one `ErrorList` entry counts as failure, and
                // the user stays on this page.
                if (!string.IsNullOrEmpty(_registrationManager.SmsCode.Message) || _registrationManager.SmsCode.ErrorList?.Length > 0)
                {
                    await _alertService.ShowAlertAsync(ErrorTitle, ErrorMsg, "OK");
                }
                else
                {
                    // The digits-only number is sent onward, not the formatted text the user
                    // typed.
                    var data = new Dictionary<string, object>
                    {
                        { "IsAccountEdit", IsAccountEdit},
                        { "PhoneNumber", strippedPhoneNumber },
                        { "AdditionalRidersCount", _additionalRidersCount }
                    };

                    await _navigationProvider.GoToAsync("/PhoneNumberVerificationPage", true, data);
                }
            }
            else
            {
                // Without verification, an account edit returns the number to the account edit
                // page, while a new registration continues to the rider agreement with the count.
                if (IsAccountEdit)
                {
                    var data = new Dictionary<string, object>
                    {
                        { "PhoneNumber", strippedPhoneNumber }
                    };
                    await _navigationProvider.GoToAsync("/AccountInfoEditPage", true, data);
                }
                else
                {
                    var data = new Dictionary<string, object>
                    {
                        { "AdditionalRidersCount", _additionalRidersCount }
                    };
                    await _navigationProvider.GoToAsync("/RiderAgreementPage", true, data);
                }
            }
        }

    }
}
