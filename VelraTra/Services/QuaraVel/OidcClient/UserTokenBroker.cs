/*
 * Manages a signed-in user's tokens. It starts an authorization-code sign-in with a plain PKCE
 * challenge, exchanges the returned code for access and refresh tokens, and refreshes an expired
 * access token when refreshing is enabled. It also stores the user's subject claim and tenant in
 * app settings. The usual order is StartHybridFlow to build the sign-in URL, then SetAuthResponse
 * with the redirect's response, then GetUserAccessToken before authenticated calls. The verifier
 * and the parsed response are kept in fields that the code exchange reads, so the first two steps
 * must run on the same instance. SignIn from TokenBrokerBase holds the tokens and their expiry.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using VelraTra.Classes;
using VelraTra.Models;
using Newtonsoft.Json;
using IdentityModel;
using IdentityModel.Client;

namespace VelraTra.Services.QuaraVel.OidcClient
{
    public class UserTokenBroker : TokenBrokerBase
    {
        /// <summary>
        /// Static, so all instances share it: only one GetUserAccessToken runs at a time across
        /// every broker of this type, and two callers can't both start a refresh.
        /// </summary>
        private static readonly SemaphoreSlim _sem = new SemaphoreSlim(1);

        private string _currentUserTenantKey;
        private string _currentUserClaimsKey;

        private string _responseType;
        /// <summary>
        /// When true, a stored refresh token makes IsSignedIn true and lets GetUserAccessToken
        /// renew an expired token. It also makes a refresh token required in SetUserTokens.
        /// </summary>
        private bool _canRefresh;

        /// <summary>
        /// PKCE verifier created by StartHybridFlow and sent back with the code exchange.
        /// </summary>
        private string _verifier;
        /// <summary>
        /// Last parsed redirect response, which GetUserRefreshToken reads for its code.
        /// </summary>
        private AuthorizeResponse _authResponse;

        /// <summary>
        /// In-memory copy of the claims, loaded lazily from settings.
        /// </summary>
        private UserClaims _currentUserClaims;

        public UserTokenBroker(string name, string clientId, string clientSecret, string scope, string redirectUri, string responseType, bool canRefresh) : base(name, clientId, clientSecret, scope)
        {
            RedirectUri = redirectUri;
            _responseType = responseType;
            _canRefresh = canRefresh;
            // Keys are prefixed with the broker name, so the name "user" gives
            // "user_currentusertenant_key", and differently named brokers keep separate entries.
            _currentUserTenantKey = $"{name}_currentusertenant_key";
            _currentUserClaimsKey = $"{name}_currentuserclaims_key";
        }

        public bool IsDoneFetchingToken { get; set; }
        public string CurrentUserTenant
        {
            get
            {
                // Read straight from AppSettings on every access, giving an empty string when
                // nothing is stored.
                return AppSettings.GetValueOrDefault(_currentUserTenantKey, string.Empty);
            }
            set
            {
                AppSettings.AddOrUpdateValue(_currentUserTenantKey, value);
            }
        }

        public UserClaims CurrentUserClaims
        {
            get
            {
                if (_currentUserClaims == null)
                {
                    // Deserializing the empty default yields null, so with nothing stored this
                    // stays null and settings are read again on the next get.
                    _currentUserClaims = JsonConvert.DeserializeObject<UserClaims>(AppSettings.GetValueOrDefault(_currentUserClaimsKey, string.Empty));
                }

                return _currentUserClaims;
            }
            set
            {
                _currentUserClaims = value;
                // Setting null stores the JSON text "null", which reads back as null.
                var settings = JsonConvert.SerializeObject(_currentUserClaims);
                AppSettings.AddOrUpdateValue(_currentUserClaimsKey, settings);
            }
        }

        public override bool IsSignedIn
        {
            get
            {
                //if refresh tokens are supported and we have one, a new access token can always be requested.
                if (_canRefresh && !string.IsNullOrEmpty(RefreshToken))
                    return true;

                //if we have an auth token and we don't have an expired token, we are authenticated. everything is ok.
                return !string.IsNullOrEmpty(AccessToken) && !HasAccessTokenExpired();
            }
        }

        public string RedirectUri { get; private set; }

        #region Public Methods

        public override void SignOut()
        {
            base.SignOut();

            // Also clears the user's claims and tenant entries after the base sign-out.
            CurrentUserClaims = null;
            CurrentUserTenant = null;
        }

        /// <summary>
        /// Gets the user access token, in case there is an expired token and the app can refresh it
        /// </summary>
        /// <returns>The user access token.</returns>
        public async Task<ServiceResult<string>> GetUserAccessToken()
        {
            // Waits until any other caller, on any instance, has finished checking or refreshing.
            await _sem.WaitAsync();

            try
            {
                var loaded = true;

                //if there is no configuration, need to reload to proceed
                if (VellelorAppContext.Instance.Auth.Configuration == null)
                {
                    // The configuration is loaded only when none is held, and a false result skips
                    // straight to the error result.
                    loaded = await ServiceCaller.CallService<bool>(async () => {
                        return await LoadConfiguration();
                    }, ignoreErrors: true);
                }

                if (loaded)
                {
                    // With refreshing on, IsSignedIn is already true whenever a refresh token
                    // exists. Taken together, this holds only when a refresh token is held and a
                    // non-empty access token is past its expiry. An empty access token counts as
                    // not expired, so it is never refreshed here.
                    if (_canRefresh && IsSignedIn && HasAccessTokenExpired())
                    {
                        IsDoneFetchingToken = false;

                        var tokenResponse = await GetTokenClient(VellelorAppContext.Instance.Auth.Configuration.TokenEndpoint).RequestRefreshTokenAsync(RefreshToken);
                        if (tokenResponse != null)
                        {
                            if (tokenResponse.IsError)
                            {
                                // A rejected refresh signs the app out through Helpers. The code
                                // below then returns AccessToken only if it is still non-empty
                                // after that.
                                VellelorAnswers.LogErrorMessage($"Error occurred refreshing token: expired at [{AccessTokenExpirationUtc}]");
                                Helpers.Instance.SignOut();
                            }
                            else
                            {
                                // Stores the new tokens and expiry, and fetches the user's claims
                                // again.
                                await SetUserTokens(tokenResponse.AccessToken, tokenResponse.RefreshToken, tokenResponse.ExpiresIn);
                            }
                        }

                        IsDoneFetchingToken = true;
                    }

                    // Without refreshing, a non-empty but expired token is still returned here.
                    if (!string.IsNullOrEmpty(AccessToken))
                        return new ServiceResult<string> { Result = AccessToken };
                }

                return new ServiceResult<string>
                {ErrorMessage = AppResources.GetLocalizedString("CantRefreshHybridUserAccessToken")};
            }
            catch(Exception ex)
            {
                // Any exception, including one thrown by SetUserTokens, becomes an error result,
                // and the semaphore is still released in finally.
                VellelorAnswers.LogErrorMessage($"Unexpected error occurred getting access token: [{ex.Message}]");
                return new ServiceResult<string> { ErrorMessage = ex.Message };
            }
            finally
            {
                _sem.Release();
            }
        }

        /// <summary>
        /// Sets the access token
        /// </summary>
        /// <param name="accessToken">Access token.</param>
        /// <param name="refreshToken">Refresh token.</param>
        /// <param name="expiresInSeconds">Expires in seconds.</param>
        public async Task SetUserTokens(string accessToken, string refreshToken, long expiresInSeconds = 3600)
        {
            // An empty access token is logged and thrown before anything is stored.
            if (string.IsNullOrEmpty(accessToken))
            {
                VellelorAnswers.LogErrorMessage("ArgumentNullException: SetUserTokens-accessToken");
                throw new ArgumentNullException(nameof(accessToken));
            }

            // Only brokers that can refresh require a refresh token.
            if (_canRefresh && string.IsNullOrEmpty(refreshToken))
            {
                VellelorAnswers.LogErrorMessage("ArgumentNullException: SetUserTokens-refreshToken");
                throw new ArgumentNullException(nameof(refreshToken));
            }

            // No safety margin is taken here, unlike in AnonymousTokenBroker: expiresInSeconds
            // 3600 expires exactly one hour from now.
            var expirationDate = DateTime.UtcNow.AddSeconds(expiresInSeconds);
            expirationDate = DateTime.SpecifyKind(expirationDate, DateTimeKind.Utc);
            // Tokens are stored before claims are fetched, so a failed userinfo call still leaves
            // the user signed in with null claims.
            SignIn(accessToken, expirationDate, refreshToken);

            var claims = await GetUserClaimsFromUserInfo(accessToken);
            CurrentUserClaims = claims;
            // With null claims the tenant falls back to the app's current system tenant. With
            // claims it is the same value, since GetUserClaimsFromUserInfo sets Tenant from that
            // tenant.
            CurrentUserTenant = CurrentUserClaims?.Tenant ?? VellelorAppContext.Instance.CurrentSystemTenant;
        }

        public async Task<string> StartHybridFlow()
        {
            // LoadConfiguration runs with errors ignored and its result unchecked, so a
            // configuration must be present for the endpoint read below.
            await ServiceCaller.CallService<bool>(async () =>
            {
                return await LoadConfiguration();
            }, ignoreErrors: true);

            string state, qtenant, username = string.Empty;

            AuthorizeRequest authorizeRequest = new AuthorizeRequest(VellelorAppContext.Instance.Auth.Configuration.AuthorizationEndpoint);

            // Two dashless GUIDs give 64 hex characters, and this value is sent as the nonce
            // parameter.
            state = Guid.NewGuid().ToString("N") + Guid.NewGuid().ToString("N");
            // The verifier takes the same 64-character form, within PKCE's allowed length of 43 to
            // 128 characters.
            _verifier = Guid.NewGuid().ToString("N") + Guid.NewGuid().ToString("N");

            // With the plain method the challenge equals the verifier, so the later code exchange
            // must send this same _verifier.
            var challenge = _verifier;
            // Sent as acr_values, so tenant "abc" gives "tenant:abc".
            qtenant = $"tenant:{VellelorAppContext.Instance.CurrentSystemTenant}";

            // The stored username, when present, is sent as the login hint, and otherwise the hint
            // is empty.
            if(VellelorSettings.Instance.CurrentUser != null && !string.IsNullOrEmpty(VellelorSettings.Instance.CurrentUser.Username))
            {
                username = VellelorSettings.Instance.CurrentUser.Username;
            }

            // Only builds the URL; nothing is sent until the caller opens it.
            return authorizeRequest.CreateAuthorizeUrl(_clientId, _responseType, _scope, RedirectUri, nonce: state, loginHint: username, acrValues: qtenant, codeChallenge: challenge, codeChallengeMethod: OidcConstants.CodeChallengeMethods.Plain);
        }

        /// <summary>
        /// Processes a query string response, using the response to create the AuthorizeResponse object and grab the refresh token from the response
        /// </summary>
        public async Task<ServiceResult<bool>> SetAuthResponse(string response)
        {
            // Parses the redirect's raw response text and keeps it for GetUserRefreshToken.
            _authResponse = new AuthorizeResponse(response);

            var success = false;
            if (!_authResponse.IsError)
            {
                success = await GetUserRefreshToken();
            }

            // ErrorMessage is the provider's error when it returned one. Otherwise it is null on
            // success or the localized refresh message on failure, as when the token endpoint
            // rejects the code and Result is false.
            return new ServiceResult<bool> {Result = success, ErrorMessage = _authResponse.Error ?? (success ? null : AppResources.GetLocalizedString("CantRefreshHybridUserAccessToken"))};
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Gets the refresh and access tokens by exchanging the authorization code of the stored authorize response. Grab the result of this instance as a flag indicating validity of the tokens in the class.
        /// </summary>
        /// <returns><c>true</c>, if the tokens were retrieved, <c>false</c> otherwise.</returns>
        private async Task<bool> GetUserRefreshToken()
        {
            var isSuccessful = false;

            //if we have an authorizResponse to use, get the refresh
            if (_authResponse != null && !string.IsNullOrWhiteSpace(_authResponse.Code))
            {
                // The redirect URI and verifier must match those used in StartHybridFlow for the
                // provider to accept the code.
                var tokenResponse = await GetTokenClient(VellelorAppContext.Instance.Auth.Configuration.TokenEndpoint).RequestAuthorizationCodeAsync(_authResponse.Code, RedirectUri, codeVerifier: _verifier);

                if (!tokenResponse.IsError)
                {
                    await SetUserTokens(tokenResponse.AccessToken, tokenResponse.RefreshToken, tokenResponse.ExpiresIn);
                    isSuccessful = true;
                }
            }

            return isSuccessful;
        }

        private async Task<UserClaims> GetUserClaimsFromUserInfo(string accessToken)
        {
            UserClaims claims = null;

            // Any failure, from a null userinfo endpoint to a network error, is swallowed and
            // yields null claims.
            try
            {
                var userInfoClient = new UserInfoClient(new Uri(VellelorAppContext.Instance.Auth.Configuration.UserinfoEndpoint), accessToken);
                var response = await userInfoClient.GetAsync();

                if (!response.IsError)
                {
                    // Only the sub claim is kept, and the tenant comes from the app context rather
                    // than the response.
                    var claim = response.Claims.FirstOrDefault(i => i.Item1 == "sub");

                    if (claim != null)
                    {
                        claims = new UserClaims {Subject = claim.Item2, Tenant = VellelorAppContext.Instance.CurrentSystemTenant};
                    }
                }
            }
            catch (Exception)
            {
            }

            return claims;
        }

        /// <summary>
        /// An empty token counts as not expired, and a token expires only once the current time is
        /// strictly past the stored time.
        /// </summary>
        private bool HasAccessTokenExpired()
        {
            if (!string.IsNullOrEmpty(AccessToken))
                return DateTime.UtcNow.CompareTo(AccessTokenExpirationUtc) > 0;

            return false;
        }

        #endregion
    }
}
