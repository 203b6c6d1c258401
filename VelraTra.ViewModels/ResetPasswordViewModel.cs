/*
 * Drives the reset-password form. BuildViewModel loads the system summaries, fills SystemSummaries
 * in name order and preselects the system the selected-system manager points at.
 * ResetPasswordAsync first validates the entered email and the chosen system, showing every
 * problem in one alert. Only then does it send a reset request. The request carries that email,
 * the signed-in user's name if there is one, and the chosen system's id. The result is the
 * response's success flag.
 */
using VelraTra.API.Interfaces;
using VelraTra.Core.Models.System;
using VelraTra.Core.Models.User;
using VelraTra.Core.Services;
using VelraTra.ViewModels.Helpers;
using VelraTra.ViewModels.Managers;
using CommunityToolkit.Mvvm.ComponentModel;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;

namespace VelraTra.ViewModels
{
    public partial class ResetPasswordViewModel : ViewModelBase
    {
        private readonly ISelectedSystemManager _selectedSystemManager;
        private readonly IPortalRepository _portalRepository;
        private readonly IEmailValidationHelper _emailValidationHelper;
        private readonly IUserManager _userManager;
        private readonly IAlertService _alertService;
        private readonly IAppResourceService _appResourceService;

        [ObservableProperty]
        [NotNull]
        private SystemSummary? _selectedSystemForPasswordReset;
        [ObservableProperty]
        [NotNull]
        private string? _userEmailForReset;

        public bool InAppPurchasesSupported => _selectedSystemManager.SelectedSystem.StripeEnabled ?? false;
        public ObservableCollection<SystemSummary> SystemSummaries { get; } = new();

        public ResetPasswordViewModel(ISelectedSystemManager selectedSystemManager, IPortalRepository portalRepository, IEmailValidationHelper emailValidationHelper, IUserManager userManager, IAlertService alertService, IAppResourceService appResourceService)
        {
            _selectedSystemManager = selectedSystemManager;
            _portalRepository = portalRepository;
            _emailValidationHelper = emailValidationHelper;
            _userManager = userManager;
            _alertService = alertService;
            _appResourceService = appResourceService;
        }

        public async Task BuildViewModel()
        {
            var systemSummaries = await _portalRepository.GetSystemSummaries();

            //Sort systems
            var sorted = systemSummaries.OrderBy(x => x.Name);

            // Clearing first stops repeated calls from adding duplicate entries to the bound
            // collection.
            SystemSummaries.Clear();

            foreach (var system in sorted)
            {
                SystemSummaries.Add(system);
            }

            // A system is preselected only when the manager has a SystemId. If no summary has that
            // id, FirstOrDefault sets the selection to null.
            if (_selectedSystemManager?.SystemId != null)
            {
                SelectedSystemForPasswordReset = systemSummaries?.FirstOrDefault(x => x.SystemId == _selectedSystemManager.SystemId);
            }
        }

        public async Task<bool> ResetPasswordAsync()
        {
            bool validationPassed = await Validate();
            // Returns before any request is built; Validate has already shown the alert.
            if (!validationPassed) return false;
            
            var passwordResetRequest = new PasswordReset
            {
                Email = UserEmailForReset,
                Username = _userManager.LoggedInUser?.UserName,
                SystemId = _selectedSystemForPasswordReset?.SystemId,
            };

            // A new CancellationToken is never cancelled, so this request cannot be cancelled from
            // here.
            var response = await _portalRepository.PasswordReset(passwordResetRequest, _selectedSystemManager.Tenant, new CancellationToken());
            return response.IsSuccess;
        }

        private async Task<bool> Validate()
        {
            // Both checks run before anything is shown, so every problem ends up in a single
            // alert.
            var errorMessages = new List<string>();

            // An empty or null email fails here before the helper is called; a non-empty address
            // must also pass the helper's check.
            if (string.IsNullOrEmpty(UserEmailForReset) || !_emailValidationHelper.IsEmailValid(UserEmailForReset))
            {
                errorMessages.Add(_appResourceService.GetAppResourceValue("EmailValidation1"));
            }

            if (SelectedSystemForPasswordReset is null)
            {
                errorMessages.Add(_appResourceService.GetAppResourceValue("MembershipLocationValidation1"));
            }

            if (errorMessages.Any())
            {
                // Each message gets a bullet, and a blank line separates the messages; e.g. errors
                // A and B give a newline, bullet A, a blank line, then bullet B.
                await _alertService.ShowAlertAsync(_appResourceService.GetAppResourceValue("ErrorTitle"), "\n• " + string.Join("\n\n• ", errorMessages), "OK");
                return false;
            }

            return true;
        }
    }
}
