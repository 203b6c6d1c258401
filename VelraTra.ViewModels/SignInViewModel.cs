/*
 * Backs the sign-in and profile screen. It listens to the selected-system manager and the user
 * manager and turns their property changes into change notifications for its own computed
 * properties. Those properties read live from the managers rather than holding copies. Sign-in
 * takes two steps: GetAuthorizationUrl builds the URL for the current system and tenant, and
 * HandleAuthorizeResponse passes the response to the token provider and then loads the user's
 * data. SwitchSystemPrompt asks whether to stay signed in when the selected system differs from
 * the user's, and Signout clears the tokens and the user.
 */
using VelraTra.API;
using VelraTra.API.Interfaces;
using VelraTra.Core.Models;
using VelraTra.Core.Services;
using VelraTra.Models.Membership;
using VelraTra.ViewModels.Helpers;
using VelraTra.ViewModels.Managers;
using CommunityToolkit.Mvvm.ComponentModel;
using System.Text.RegularExpressions;

namespace VelraTra.ViewModels
{
    public partial class SignInViewModel : ViewModelBase
    {
        [ObservableProperty]
        private bool _showProfileContent = false;

        private readonly IPortalRepository _portalRepository;
        private ISelectedSystemManager _selectedSystemManager;
        private readonly IAppResourceService _appResourceService;
        private readonly IAlertService _alertService;
        private readonly ISystemHelper _systemHelper;
        private IAccessTokenProvider _accessTokenProvider;
        private IUserManager _userManager;

        /// <summary>
        /// Invoked with a null sender and null arguments when the user manager reports a
        /// UserDeletedAccount change.
        /// </summary>
        public Action<object, EventArgs>? AccountDeletedSuccessfully;

        public SignInViewModel(IPortalRepository portalRepository, ISelectedSystemManager selectedSystemManager, ISystemHelper systemHelper, IAccessTokenProvider accessTokenProvider, IUserManager userManager, IAlertService alertService, IAppResourceService appResourceService)
        {
            _selectedSystemManager = selectedSystemManager;
            _systemHelper = systemHelper;
            _accessTokenProvider = accessTokenProvider;
            _userManager = userManager;
            _appResourceService = appResourceService;
            _portalRepository = portalRepository;
            _alertService = alertService;

            // These subscriptions are the only way the computed properties below learn of changes;
            // without them, bindings would keep showing old system and user values.
            _selectedSystemManager.PropertyChanged += _selectedSystemManager_PropertyChanged;
            _userManager.PropertyChanged += _userManager_PropertyChanged;

            // Profile content is shown only when a user with a username is loaded; the same test
            // runs again whenever LoggedInUser changes.
            ShowProfileContent = _userManager?.LoggedInUser?.UserName is null ? false : true;
        }

        #region Bind-able Properties
        private void _selectedSystemManager_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // SystemName and SystemImageUrl read from SystemSummary, so only they are raised
                // here, while InAppPurchasesSupported depends on SelectedSystem.
                case nameof(_selectedSystemManager.SystemSummary):
                {
                    OnPropertyChanged(nameof(SystemName));
                    OnPropertyChanged(nameof(SystemImageUrl));
                    break;
                }

                case nameof(_selectedSystemManager.SelectedSystem):
                {
                    OnPropertyChanged(nameof(InAppPurchasesSupported));
                    break;
                }
            }
        }

        /// <summary>
        /// Returns true only when a user is signed in to a system other than the selected one and
        /// does not choose to stay signed in at the prompt. False means either there is no mismatch
        /// or the user stays. The method does not sign anyone out itself.
        /// </summary>
        public async Task<bool> SwitchSystemPrompt()
        {
            if (_userManager.LoggedInUser != null && _selectedSystemManager.SelectedSystem.SystemId != _userManager.LoggedInUser.SystemId)
            {
                var loggedInSystem = await _systemHelper.GetSystemData(_userManager.LoggedInUser.SystemId);
                var selectedSystem = await _systemHelper.GetSystemData(_selectedSystemManager.SelectedSystem.SystemId);
                // The message template receives the selected system's name first and the signed-in
                // system's name second; a false result is treated as choosing Signout.
                var staySignedIn = await _alertService.ShowAlertAsync(string.Empty, string.Format(_appResourceService.GetAppResourceValue("RideInSystemPromptMessage"), selectedSystem.Name, loggedInSystem.Name), _appResourceService.GetAppResourceValue("StaySignedIn"), _appResourceService.GetAppResourceValue("Signout"));

                if (!staySignedIn)
                {
                    return true;
                }
            }
            return false;
        }

        private async void _userManager_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(_userManager.UserDeletedAccount):
                {
                    OnAccountDeletedSuccessfully();
                    break;
                }

                // Every user-derived property bound on the profile is raised again, so one change
                // of LoggedInUser refreshes the whole profile.
                case nameof(_userManager.LoggedInUser):
                {
                    OnPropertyChanged(nameof(CreditCardLastFour));
                    OnPropertyChanged(nameof(CreditCardType));
                    OnPropertyChanged(nameof(FirstName));
                    OnPropertyChanged(nameof(LastName));
                    OnPropertyChanged(nameof(FormattedPhoneNumber));
                    OnPropertyChanged(nameof(Email));
                    OnPropertyChanged(nameof(Subscriptions));
                    OnPropertyChanged(nameof(PassCount));
                    OnPropertyChanged(nameof(PrimaryPass));
                    ShowProfileContent = _userManager?.LoggedInUser?.UserName is null ? false : true;
                    break;
                }
            }
        }

        public string SystemName => _selectedSystemManager.SystemSummary.Name;
        public string SystemImageUrl => _selectedSystemManager.SystemSummary.Logo;
        public string FirstName => _userManager.LoggedInUser?.FirstName ?? string.Empty;
        public string LastName => _userManager.LoggedInUser?.LastName ?? string.Empty;
        public string PhoneNumber => _userManager.LoggedInUser?.Phone ?? string.Empty;
        public string Email => _userManager.LoggedInUser?.Email ?? string.Empty;
        /// <summary>
        /// Each run of ten consecutive digits is reformatted; e.g. 5551234567 becomes (555)
        /// 123-4567, while 555-123-4567 has no such run and stays as it is.
        /// </summary>
        public string FormattedPhoneNumber => Regex.Replace(PhoneNumber ?? string.Empty, @"(\d{3})(\d{3})(\d{4})", "($1) $2-$3");
        public string CreditCardLastFour => _userManager.LoggedInUser?.CardLastFour ?? string.Empty;
        /// <summary>
        /// With no user the value falls back to CardType.None, so the text is "None".
        /// </summary>
        public string CreditCardType => ((CardType) (_userManager.LoggedInUser?.CardType ?? (int)CardType.None)).ToString();
        public List<Subscription>? Subscriptions => _userManager.LoggedInUser?.Subscriptions;
        /// <summary>
        /// PrimaryPass is raised when LoggedInUser changes, like the other user-derived
        /// properties.
        /// </summary>
        public Subscription PrimaryPass
        {
            get
            {
                // A placeholder holding only the localized no-active-passes plan name is returned
                // whenever no active pass is found, so the getter never returns null.
                var subscriptionPlanNotFound = new Subscription() { PlanName = _appResourceService.GetAppResourceValue("NoActivePassesMessage") };

                if (Subscriptions is null) return subscriptionPlanNotFound;

                // Expired passes are left out of both groups, and active member passes take
                // priority over casual ones.
                var activeMemberPasses = Subscriptions.Where(s => s.IsMember && !s.IsExpired);
                var activeCasualPasses = Subscriptions.Where(s => !s.IsMember && !s.IsExpired);

                if (activeMemberPasses.Any())
                {
                    // The first active member pass in list order is used, without further sorting.
                    return activeMemberPasses.FirstOrDefault() ?? subscriptionPlanNotFound;
                }
                else if (activeCasualPasses.Any()) 
                {
                    // Among casual passes, active ones come first because true sorts after false,
                    // which is why this sort is descending. Ties go to the earliest expiration;
                    // e.g. an active pass expiring later beats an inactive one expiring sooner.
                    return activeCasualPasses.OrderByDescending(x => x.IsActive).ThenBy(x => x.ExpirationDate).FirstOrDefault() ?? subscriptionPlanNotFound;
                }

                return subscriptionPlanNotFound; 
            }
        }

        /// <summary>
        /// Counts every subscription, expired ones included, and is zero when no user is loaded.
        /// </summary>
        public int PassCount => Subscriptions?.Count ?? 0;

        public bool InAppPurchasesSupported => _selectedSystemManager.SelectedSystem.StripeEnabled ?? false;
        #endregion

        public string GetAuthorizationUrl()
        {
            // The id and tenant come from SystemSummary, not from SelectedSystem.
            return _accessTokenProvider.CreateAuthorizationUrl(_selectedSystemManager.SystemSummary.SystemId, _selectedSystemManager.SystemSummary.Tenant);
        }

        public async Task HandleAuthorizeResponse(string response)
        {
            // The two steps are awaited in order, so user data is loaded only after the
            // authorization response has been handled.
            await _accessTokenProvider.HandleAuthorizeResponse(response);
            await _userManager.GetUserDataForLoggedInUser();
        }

        public async Task Signout()
        {
            await _accessTokenProvider.ClearAccessTokens();
            // The profile is hidden right away instead of waiting for the user manager's change
            // notification.
            ShowProfileContent = false;
            _userManager.SignOutUser();
        }

        public void OnAccountDeletedSuccessfully()
        {
            AccountDeletedSuccessfully.Invoke(null, null);
        }
    }
}
