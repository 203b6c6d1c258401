/*
 * Collects the first name, last name, email and password for a new registration and checks them
 * before moving on. `ApplyQueryAttributes` records an `AdditionalRidersCount` from the incoming
 * navigation query, and `NextAsync` passes that count on unchanged. `NextAsync` runs `Validate`,
 * which gathers every failure into one alert. Only when validation passes is `ProfileInfo` handed
 * to the registration manager and the app sent to the phone number page.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VelraTra.Core;
using VelraTra.Core.Services;
using VelraTra.ViewModels.Helpers;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using VelraTra.Core.Models.Registration;
using VelraTra.Models.User;
using VelraTra.ViewModels.Managers;
using VelraTra.API.Interfaces;

namespace VelraTra.ViewModels
{
    public partial class CreateProfileViewModel : ViewModelBase, IApplyQueryParameters
    {
        private readonly INavigationProvider _navigationProvider;
        private readonly IRegistrationManager _registrationManager;
        private readonly IEmailValidationHelper _emailValidationHelper;
        private readonly IAlertService _alertService;
        private readonly IAppResourceService _appResourceService;
        /// <summary>
        /// Holds a hyphen, a straight apostrophe and a curly apostrophe; a first or last name
        /// containing any one of them fails validation.
        /// </summary>
        private static readonly char[] InvalidCharacters = new char[] { '-', '\'', '’' };
        [ObservableProperty] private ProfileInfo _profileInfo;
        [ObservableProperty] bool _showPassword;
        /// <summary>
        /// Stays 0 when the query has no `AdditionalRidersCount` key; otherwise it is forwarded as
        /// received.
        /// </summary>
        private int _additionalRidersCount = 0;

        public CreateProfileViewModel(INavigationProvider navigationProvider,
                                      IRegistrationManager registrationManager,
                                      IEmailValidationHelper emailValidationHelper,
                                      IAlertService alertService,
                                      IAppResourceService appResourceService)
        {
            _navigationProvider = navigationProvider;
            _registrationManager = registrationManager;
            _emailValidationHelper = emailValidationHelper;
            _appResourceService = appResourceService;
            ProfileInfo = new ProfileInfo();
            _alertService = alertService;
        }

        public void ApplyQueryAttributes(IDictionary<string, object> query)
        {
            if (query.ContainsKey("AdditionalRidersCount"))
            {
                // The value is unboxed directly, so anything other than a boxed `int` under this
                // key throws `InvalidCastException`.
                _additionalRidersCount = (int)query["AdditionalRidersCount"];
            }
        }

        public override void OnAppearing()
        {
            
        }

        [RelayCommand]
        private void ToggleShowPassword()
        {
            ShowPassword = !ShowPassword;
        }

        [RelayCommand]
        private async Task NextAsync()
        {
            // `Validate` has already shown the alert when it returns false, so the command just
            // stops here.
            if (!await Validate(ProfileInfo)) return;

            // `EnterPhoneNumberViewModel` reads the profile back from the registration manager
            // when it is constructed, so this assignment must happen before navigating.
            _registrationManager.ProfileInfo = ProfileInfo;

            var data = new Dictionary<string, object>
            {
                { "AdditionalRidersCount", _additionalRidersCount }
            };
            await _navigationProvider.GoToAsync("/EnterPhoneNumberPage", true, data);
        }

        private async Task<bool> Validate(ProfileInfo profileInfo)
        {
            // Failures are collected rather than returned early, so the user sees every problem in
            // a single alert.
            var errorMessages = new List<string>();
            
            // First Name
            if (string.IsNullOrEmpty(profileInfo.FirstName))
            {
                errorMessages.Add(_appResourceService.GetAppResourceValue("FirstNameValidation1"));
            }
            else if (profileInfo.FirstName.Any(x => InvalidCharacters.Contains(x)))
            {
                errorMessages.Add(_appResourceService.GetAppResourceValue("FirstNameValidation2"));
            }

            // Last Name
            if (string.IsNullOrEmpty(profileInfo.LastName))
            {
                errorMessages.Add(_appResourceService.GetAppResourceValue("LastNameValidation1"));
            }
            else if (profileInfo.LastName.Any(x => InvalidCharacters.Contains(x)))
            {
                errorMessages.Add(_appResourceService.GetAppResourceValue("LastNameValidation2"));
            }

            // Email
            if (string.IsNullOrEmpty(profileInfo.Email) || !_emailValidationHelper.IsEmailValid(profileInfo.Email))
            {
                errorMessages.Add(_appResourceService.GetAppResourceValue("EmailValidation1"));
            }
            // Runs for any non-empty email, even one that already failed the format check, so both
            // email messages can appear together.
            if (!string.IsNullOrEmpty(profileInfo.Email) && ! await _emailValidationHelper.IsEmailAvailable(profileInfo.Email))
            {
                errorMessages.Add(_appResourceService.GetAppResourceValue("EmailValidation2"));
            }

            // Password
            if (string.IsNullOrEmpty(profileInfo.Password) || profileInfo.Password.Length < 5)
            {
                errorMessages.Add(_appResourceService.GetAppResourceValue("PasswordValidation1"));
            }
            else if (profileInfo.Password.All(x => InvalidCharacters.Contains(x)))
            {
                errorMessages.Add(_appResourceService.GetAppResourceValue("PasswordValidation2"));
            }


            if (errorMessages.Any())
            {
                // Messages `A` and `B` become "\n• A\n\n• B": each one is bulleted and separated
                // by a blank line.
                _alertService.ShowAlert(_appResourceService.GetAppResourceValue("ErrorTitle"), "\n• " + string.Join("\n\n• ", errorMessages), "OK");
                return false;
            }
            return true;
        }

    }
}
