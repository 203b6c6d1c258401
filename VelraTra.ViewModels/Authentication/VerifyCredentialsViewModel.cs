/*
 * Backs a credential-verification screen. It takes a redirect URL from navigation query parameters
 * and shows the selected system's logo and the signed-in user's first name. It asks the access
 * token provider for a verify URL built from the selected system's id and tenant plus the
 * logged-in user. Signout clears stored access tokens before clearing the user through the user
 * manager.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using VelraTra.API;
using VelraTra.Core.Client;
using VelraTra.ViewModels.Managers;
using CommunityToolkit.Mvvm.ComponentModel;


namespace VelraTra.ViewModels.Authentication
{
    public partial class VerifyCredentialsViewModel : ViewModelBase, IApplyQueryParameters
    {
        private ISelectedSystemManager _selectedSystemManager;
        private IAccessTokenProvider _accessTokenProvider;
        private IUserManager _userManager;
        
        [ObservableProperty]
        private string _verifiedRedirectUrl;

        public VerifyCredentialsViewModel( ISelectedSystemManager selectedSystemManager, IAccessTokenProvider accessTokenProvider, IUserManager userManager)
        {
            _selectedSystemManager = selectedSystemManager;
            _accessTokenProvider = accessTokenProvider;
            _userManager = userManager;

        }
        /// <summary>
        /// When the key is absent, VerifiedRedirectUrl keeps its current value. A value that is not
        /// a string becomes null through the as cast.
        /// </summary>
        public void ApplyQueryAttributes(IDictionary<string, object> query)
        {
            if (query.ContainsKey("VerifiedRedirectUrl"))
                VerifiedRedirectUrl = query["VerifiedRedirectUrl"] as string;
        }


        /// <summary>
        /// Both properties read through to the managers on every access and cache nothing, so they
        /// follow the current system and user.
        /// </summary>
        public string SystemImageUrl => _selectedSystemManager.SystemSummary.Logo;

        public string UserFirstName => _userManager.LoggedInUser.FirstName;

        public string GetAuthorizationUrl()
        {
            return _accessTokenProvider.CreateVerifyUrl(_selectedSystemManager.SystemSummary.SystemId, _selectedSystemManager.SystemSummary.Tenant, _userManager.LoggedInUser);
        }

        public async Task Signout()
        {
            await _accessTokenProvider.ClearAccessTokens();
            _userManager.SignOutUser();
        }
    }
}
