/*
 * Presents the signed-in user's passes and their auto-renew choice. GetUser copies the user held
 * by the user manager into observable properties: the current primary subscription, the other
 * valid primary subscriptions, the additional subscriptions and the auto-renew flag.
 * UpdateAutoRenewSettings sends an edit request that repeats the user's current profile fields
 * along with the new flag. On a non-null response it reloads the user and refreshes the toggle. It
 * shows a success or error alert either way. GetUser reads LoggedInUser directly, so it expects a
 * user to be signed in when called.
 */
using VelraTra.API.Interfaces;
using VelraTra.Core.Models.User;
using VelraTra.Core.Services;
using VelraTra.Models.Membership;
using VelraTra.Models.User;
using VelraTra.ViewModels.Managers;
using CommunityToolkit.Mvvm.ComponentModel;

namespace VelraTra.ViewModels
{
    public partial class ManagePassesViewModel : ViewModelBase
    {
        private readonly ISelectedSystemManager _selectedSystemManager;
        private readonly IUserManager _userManager;
        private readonly IAccountRepository _accountRepository;
        private readonly IAlertService _alertService;
        private readonly IAppResourceService _appResourceService;

        /// <summary>
        /// True only when the selected system reports Stripe as enabled; a null flag counts as
        /// false.
        /// </summary>
        public bool InAppPurchasesSupported => _selectedSystemManager.SelectedSystem.StripeEnabled ?? false;

        [ObservableProperty]
        private UserModel? _user;

        [ObservableProperty]
        private Subscription? _primarySubscription;

        [ObservableProperty]
        private IList<Subscription>? _validPrimarySubscriptions;

        [ObservableProperty]
        private IEnumerable<Subscription>? _validAdditionalSubscriptions;

        [ObservableProperty]
        private bool _autoRenewToggled;

        /// <summary>
        /// GetUser sets this to true when at least one other valid primary subscription exists, and
        /// never sets it back to false.
        /// </summary>
        [ObservableProperty]
        private bool _hasFutureMemberships = false;

        public ManagePassesViewModel(ISelectedSystemManager selectedSystemManager, IUserManager userManager, IAccountRepository accountRepository, IAlertService alertService, IAppResourceService appResourceService)
        {
            _selectedSystemManager = selectedSystemManager;
            _userManager = userManager;
            _accountRepository = accountRepository;
            _alertService = alertService;
            _appResourceService = appResourceService;
        }

        public void GetUser()
        {
            User = _userManager.LoggedInUser;
            PrimarySubscription = User.PrimarySubscription;
            // Removes the current primary by SubscriptionId so only the others remain; e.g. valid
            // ids 1, 2 and 3 with primary 2 leave 1 and 3. A null source becomes an empty list, so
            // the Count below always has a list to count.
            ValidPrimarySubscriptions = User.ValidPrimarySubscriptions?.Where(pm => pm.SubscriptionId != PrimarySubscription?.SubscriptionId).ToList() ?? new List<Subscription>();
            if (ValidPrimarySubscriptions.Count() >= 1)
            {
                HasFutureMemberships = true;
            }
            ValidAdditionalSubscriptions = User.ValidAdditionalSubscriptions.ToList();
            AutoRenewToggled = User.OptInAutoRenew ?? false;
        }

        public async Task<bool> UpdateAutoRenewSettings(bool allowAutoRenew)
        {
            // The name, email, phone and state are copied from the current user so that they go
            // back unchanged alongside the new auto-renew value.
            var updateRequest = new EditUserRequest()
            {
                Email = _userManager.LoggedInUser?.Email,
                FirstName = _userManager.LoggedInUser?.FirstName,
                LastName = _userManager.LoggedInUser?.LastName,
                Phone = _userManager.LoggedInUser?.Phone,
                OptInAutoRenew = allowAutoRenew,
                State = _userManager.LoggedInUser.State,
                TenantName = _selectedSystemManager.Tenant
            };

            var response = await _accountRepository.UpdateUser(updateRequest);
            // Any non-null response counts as success; a null response leads to the error alert
            // and false.
            if (response != null)
            {
                // Reloading before reading the flag makes the toggle show the value the reloaded
                // user holds rather than the requested one.
                await _userManager.GetUserDataForLoggedInUser();
                User = _userManager.LoggedInUser;
                AutoRenewToggled = User.OptInAutoRenew ?? false;
                await _alertService.ShowAlertAsync(_appResourceService.GetAppResourceValue("SettingsChangeSuccessTitle"), _appResourceService.GetAppResourceValue("SettingsChangeSuccessBody"), _appResourceService.GetAppResourceValue("OK"));
                return true;
            }

            await _alertService.ShowAlertAsync(_appResourceService.GetAppResourceValue("ErrorTitle"), _appResourceService.GetAppResourceValue("SettingsChangeErrorBody"), _appResourceService.GetAppResourceValue("OK"));
            return false;
        }
    }
}
