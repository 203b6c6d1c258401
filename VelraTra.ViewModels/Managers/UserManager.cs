/*
 * Holds the signed-in user and raises PropertyChanged only when the user or the account-deleted
 * flag actually changes. GetUserDataForLoggedInUser loads the token provider configuration,
 * fetches the user for the selected tenant, attaches claims from the user-info call, derives a
 * numeric id, then stores the user and saves its system id in app preferences. SignOutUser clears
 * both the user and that preference. DeleteUserAccount raises the deleted flag and clears the user
 * without touching preferences.
 */
using VelraTra.API;
using VelraTra.API.Interfaces;
using VelraTra.Core.Services;
using VelraTra.Models.User;
using System;
using System.Threading.Tasks;

namespace VelraTra.ViewModels.Managers
{
    public class UserManager : IUserManager
    {
        private readonly IAccountRepository _accountRepository;
        private readonly ISelectedSystemManager _selectedSystemManager;
        private readonly IAppPreferencesService _appPreferencesService;
        private readonly IAccessTokenProvider _accessTokenProvider;

        private UserModel _loggedInUser;
        private bool _userDeletedAccount = false;

        public bool UserDeletedAccount
        {
            get { return _userDeletedAccount; }
            set
            {
                // The equality guard stops listeners from being notified when a value is assigned
                // again unchanged.
                if (_userDeletedAccount != value)
                {
                    _userDeletedAccount = value;
                    PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(UserDeletedAccount)));
                }
            }
        }

        public UserModel LoggedInUser
        {
            get { return _loggedInUser; }
            set
            {
                if (_loggedInUser != value)
                {
                    _loggedInUser = value;
                    PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(LoggedInUser)));
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;


        public UserManager(IAccountRepository accountRepository, ISelectedSystemManager selectedSystemManager, IAppPreferencesService appPreferencesService, IAccessTokenProvider accessTokenProvider)
        {
            _accountRepository = accountRepository;
            _selectedSystemManager = selectedSystemManager;
            _appPreferencesService = appPreferencesService;
            _accessTokenProvider = accessTokenProvider;
        }

        public async Task<bool> GetUserDataForLoggedInUser()
        {
            try
            {
                // Runs first so the token provider is configured before the user and claims
                // requests below.
                await _accessTokenProvider.LoadConfiguration();

                (UserModel? loggedInUser, bool success) userResponse = await _accountRepository.GetUser(_selectedSystemManager.SystemSummary.Tenant);

                // A failed fetch returns false and leaves the current user in place.
                if (userResponse.success == false)
                {
                    return userResponse.success;
                }
                var loggedInUser = userResponse.loggedInUser;

                // A successful response with no user counts as failure only while a named user is
                // already held. Otherwise it falls through and returns true.
                if (LoggedInUser?.UserName != null && loggedInUser == null)
                {
                    return false;
                }

                // A user with a blank user name is skipped. The method still returns true and
                // leaves LoggedInUser unchanged.
                if (loggedInUser != null && !string.IsNullOrWhiteSpace(loggedInUser.UserName))
                {
                    loggedInUser.UserClaims = await _accessTokenProvider.GetUserClaimsFromUserInfo(_selectedSystemManager.SystemSummary.Tenant);
                    // Subject must parse as an int, e.g. "42" gives 42. A missing or non-numeric
                    // subject gives -1.
                    loggedInUser.UserId = int.TryParse(loggedInUser.UserClaims?.Subject, out int userId) ? userId : -1;

                    LoggedInUser = loggedInUser;
                    _appPreferencesService.SetAppPreferencesValue("logged_in_system_id", loggedInUser.SystemId);
                }
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Error in UserManager, method: {nameof(GetUserDataForLoggedInUser)}. Message: {ex.Message} Tenant: {_selectedSystemManager.SystemSummary.Tenant}");
                // Logs the tenant with the message and rethrows, so callers still receive the
                // original exception.
                throw;
            }
        }

        public void SignOutUser()
        {
            LoggedInUser = null;
            _appPreferencesService.SetAppPreferencesValue("logged_in_system_id", string.Empty);
        }
        public void DeleteUserAccount()
        {
            UserDeletedAccount = true;
            LoggedInUser = null;
        }
    }
}
