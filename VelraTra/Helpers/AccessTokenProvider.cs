/*
 * Gets and keeps OAuth/OpenID Connect tokens for the app from the identity server whose base URL
 * comes from app configuration. To sign in a user, CreateAuthorizationUrl or CreateVerifyUrl
 * builds a browser URL for a code flow with PKCE and keeps the verifier in an instance field.
 * HandleAuthorizeResponse then trades the returned code for tokens. User tokens and their expiry
 * live in SecureStorage, and GetAccessToken refreshes them once they expire. A client-credentials
 * token, stored under its own keys, serves calls made without a user. LoadConfiguration caches the
 * discovery document, whose userinfo endpoint GetUserClaimsFromUserInfo needs.
 */
using VelraTra.API;
using VelraTra.Core.Models.Service;
using VelraTra.Core.Models.User;
using VelraTra.Core.Services;
using VelraTra.Models.User;
using IdentityModel.Client;
using IdentityModel;
using Microsoft.Maui.Storage;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace VelraTra.Helpers
{
    public class AccessTokenProvider : IAccessTokenProvider
    {
        IAppConfigurationService _appConfigurationService; 

        private const string _clientId = "YOUR_HYBRID_CLIENT_ID";
        private const string _clientSecret = "YOUR_HYBRID_CLIENT_SECRET";
        private const string _clientRedirectURI = "com.quaravel.mobileapp://oauth2redirect";
        /// <summary>
        /// The same scope string goes on the authorize URL, the code exchange and the refresh
        /// request, so all three ask for the same scopes.
        /// </summary>
        private const string _clientScopes = "openid profile user:read mobile:modify offline_access mobile:read trip:modify billing:modify user:modify quaravel_program registration:modify trip:read";

        private const string OidcClientCredentialFlowClientId = "YOUR_CLIENT_CREDENTIALS_CLIENT_ID";

        private const string OidcClientCredentialFlowClientSecret = "YOUR_CLIENT_CREDENTIALS_CLIENT_SECRET";

        private const string OidcClientCredentialFlowScope = "mobile:modify mobile:read registration:read user:reset_password repair_request:read repair_request:submit system:read quaravel_program";

        /// <summary>
        /// These keys are separate from the user keys "access_token", "refresh_token" and
        /// "token_expiration", so ClearAccessTokens leaves the anonymous token in place.
        /// </summary>
        private const string _anonAccessToken = "anon_access_token";
        private const string _anonAccessTokenExpiration = "anon_token_expiration";

        private readonly Lazy<HttpClient> _httpClient;

        /// <summary>
        /// This is read again on each use, so a configuration change applies to the next request.
        /// Endpoint paths are appended with no separator, so the value needs a trailing slash.
        /// </summary>
        private string _identityUrl => _appConfigurationService.GetAppConfigValue("IdentityUrl", false);
        /// <summary>
        /// Holds the PKCE verifier from the most recently built authorize URL, and
        /// HandleAuthorizeResponse sends it. The response being handled must therefore belong to
        /// the last URL built.
        /// </summary>
        private string _verifier;
        private OpenIdConfiguration _configuration;

        public AccessTokenProvider(IAppConfigurationService appConfigurationService)
        {
            _appConfigurationService = appConfigurationService;

            // Configure HttpClient
            _httpClient = new Lazy<HttpClient>(
                () => new HttpClient {
                    DefaultRequestHeaders = 
                    { 
                        Accept = { new MediaTypeWithQualityHeaderValue("application/json") } } 
                    }, 
                    LazyThreadSafetyMode.ExecutionAndPublication
                );
        }

        /// <summary>
        /// Asks for a hybrid "code id_token" response and passes the tenant and system id in
        /// acr_values. As a side effect it replaces _verifier.
        /// </summary>
        public string CreateAuthorizationUrl(string systemId, string tenant)
        {
            var authorizeUrl = new RequestUrl(_identityUrl + "connect/authorize");

            // Two GUIDs in "N" format give 64 hex characters. The verifier on the next line is
            // built the same way, and 64 characters falls inside the 43 to 128 range PKCE allows.
            var nonce = string.Concat(Guid.NewGuid().ToString("N"), Guid.NewGuid().ToString("N"));
            _verifier = string.Concat(Guid.NewGuid().ToString("N"), Guid.NewGuid().ToString("N"));

            var challenge = CreateCodeChallenge(_verifier);
            // A bool interpolates as "False", so tenant "t1" and system "s1" give "tenant:t1
            // systemid:s1 darkmode:False".
            var acrValues = $"tenant:{tenant} systemid:{systemId} darkmode:{false}";

            return authorizeUrl.CreateAuthorizeUrl(
                clientId: _clientId,
                responseType: "code id_token",
                scope: _clientScopes,
                redirectUri: _clientRedirectURI,
                nonce: nonce,
                loginHint: string.Empty,
                acrValues: acrValues,
                codeChallenge: challenge,
                codeChallengeMethod: OidcConstants.CodeChallengeMethods.Sha256);
        }

        /// <summary>
        /// Works like CreateAuthorizationUrl but is prefilled for a known user. The email becomes
        /// login_hint and the first name is added to acr_values, so user must not be null.
        /// </summary>
        public string CreateVerifyUrl(string systemId, string tenant, UserModel user)
        {
            var authorizeUrl = new RequestUrl(_identityUrl + "connect/authorize");

            var nonce = string.Concat(Guid.NewGuid().ToString("N"), Guid.NewGuid().ToString("N"));
            _verifier = string.Concat(Guid.NewGuid().ToString("N"), Guid.NewGuid().ToString("N"));

            var challenge = CreateCodeChallenge(_verifier);
            var acrValues = $"tenant:{tenant} systemid:{systemId} name:{user.FirstName} darkmode:{false}";

            return authorizeUrl.CreateAuthorizeUrl(
                clientId: _clientId,
                responseType: "code id_token",
                scope: _clientScopes,
                redirectUri: _clientRedirectURI,
                loginHint: user.Email,
                nonce: nonce,
                acrValues: acrValues,
                codeChallenge: challenge,
                codeChallengeMethod: OidcConstants.CodeChallengeMethods.Sha256);
        }

        /// <summary>
        /// The S256 challenge is the SHA-256 hash of the ASCII verifier, Base64url-encoded without
        /// padding, so the 32-byte hash always becomes 43 characters.
        /// </summary>
        private static string CreateCodeChallenge(string verifier)
        {
            var hash = SHA256.HashData(Encoding.ASCII.GetBytes(verifier));
            return Base64Url.Encode(hash);
        }

        /// <summary>
        /// If either the authorize response or the token response carries an error, nothing is
        /// stored and the Task still completes normally.
        /// </summary>
        public async Task HandleAuthorizeResponse(string response)
        {
            var authzResponse = new AuthorizeResponse(response);

            if (!authzResponse.IsError)
            {
                var httpClient = GetOrCreateHttpClient();

                var tokenRequest = new AuthorizationCodeTokenRequest
                {
                    Address = _identityUrl + "connect/token",
                    ClientId = _clientId,
                    ClientSecret = _clientSecret,
                    RedirectUri = _clientRedirectURI,
                    Code = authzResponse.Code,
                    CodeVerifier = _verifier
                };
                tokenRequest.Parameters.Add("scope", _clientScopes);

                var tokenResponse = await httpClient.RequestAuthorizationCodeTokenAsync(tokenRequest);

                if (!tokenResponse.IsError)
                {
                    await SetAccessToken(tokenResponse.AccessToken);
                    await SetRefreshToken(tokenResponse.RefreshToken);
                    await SetTokenExpiration(tokenResponse.ExpiresIn);
                }
            }
        }

        /// <summary>
        /// Refreshes only when the stored expiry has passed and a refresh token exists. Otherwise
        /// it returns the stored token, which may be expired or empty.
        /// </summary>
        public async Task<string> GetAccessToken()
        {
            var tokenExpiration = new DateTime((long)Convert.ToDouble(await SecureStorage.Default.GetAsync("token_expiration")));
            if (tokenExpiration < DateTime.UtcNow)
            {
                var refreshToken = await SecureStorage.Default.GetAsync("refresh_token");
                if (!string.IsNullOrEmpty(refreshToken))
                {
                    return await RefreshAccessToken(refreshToken);
                }
            }
            return await SecureStorage.Default.GetAsync("access_token");
        }

        /// <summary>
        /// Stores the new tokens only on success, so a failed refresh leaves the stored tokens
        /// unchanged. The value returned comes straight from the response.
        /// </summary>
        private async Task<string> RefreshAccessToken(string refreshToken)
        {
            var httpClient = GetOrCreateHttpClient();
            var request = new RefreshTokenRequest
            {
                Address = _identityUrl + "connect/token",
                ClientId = _clientId,
                ClientSecret = _clientSecret,
                Scope = _clientScopes,
                RefreshToken = refreshToken
            };

            var tokenResponse = await httpClient.RequestRefreshTokenAsync(request);
            if (!tokenResponse.IsError)
            {
                await SetAccessToken(tokenResponse.AccessToken);
                await SetRefreshToken(tokenResponse.RefreshToken);
                await SetTokenExpiration(tokenResponse.ExpiresIn);
            }

            return tokenResponse.AccessToken;
        }

        private async Task SetAccessToken(string accessToken)
        {
            await SecureStorage.Default.SetAsync("access_token", accessToken);
        }

        private async Task SetAnonAccessToken(string accessToken)
        {
            await SecureStorage.Default.SetAsync(_anonAccessToken, accessToken);
        }

        private async Task SetRefreshToken(string refreshToken)
        {
            await SecureStorage.Default.SetAsync("refresh_token", refreshToken);
        }

        private async Task SetTokenExpiration(int expiresIn)
        {
            // Stores UTC ticks for now plus the lifetime, so expiresIn 3600 gives a value one hour
            // ahead. With 0 it stores the current instant, which GetAccessToken treats as expired
            // from then on.
            var tokenExpiration = DateTime.SpecifyKind(DateTime.UtcNow.AddSeconds(expiresIn), DateTimeKind.Utc);
            await SecureStorage.Default.SetAsync("token_expiration", tokenExpiration.Ticks.ToString());
        }

        private async Task SetAnonTokenExpiration(int expiresIn)
        {
            var tokenExpiration = DateTime.SpecifyKind(DateTime.UtcNow.AddSeconds(expiresIn), DateTimeKind.Utc);
            await SecureStorage.Default.SetAsync(_anonAccessTokenExpiration, tokenExpiration.Ticks.ToString());
        }

        /// <summary>
        /// The header is set on the shared instance, so a token passed here stays on every request
        /// until the next call to this method.
        /// </summary>
        private HttpClient GetOrCreateHttpClient(string token = "")
        {
            // Reset Authorization header so it doesn't use prior token
            var httpClient = _httpClient.Value;
            if (!string.IsNullOrEmpty(token))
            {
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
            }
            else
            {
                httpClient.DefaultRequestHeaders.Authorization = null;
            }

            return httpClient;
        }

        /// <summary>
        /// Any other case, including nothing stored or a failed request, leads to a new
        /// client-credentials request. On an error response nothing is stored, so the next call
        /// asks again.
        /// </summary>
        public async Task<string> GetAnonymousAccessToken()
        {
            var tokenExpiration = await SecureStorage.Default.GetAsync(_anonAccessTokenExpiration);
            if (!string.IsNullOrEmpty(tokenExpiration))
            {
                var expirationDate = new DateTime((long)Convert.ToDouble(tokenExpiration));
                //Add a buffer so we shoot for a new token if the current one were to expire before our request was sent
                if (expirationDate > DateTime.UtcNow.AddMinutes(1))
                {
                    return await SecureStorage.Default.GetAsync(_anonAccessToken);
                }
            }

            var httpClient = GetOrCreateHttpClient();
            var request = new ClientCredentialsTokenRequest
            {
                Address = _identityUrl + "connect/token",
                ClientId = OidcClientCredentialFlowClientId,
                ClientSecret = OidcClientCredentialFlowClientSecret,
                Scope = OidcClientCredentialFlowScope
            };

            var tokenResponse = await httpClient.RequestClientCredentialsTokenAsync(request);
            if (tokenResponse != null && !tokenResponse.IsError)
            {
                await SetAnonAccessToken(tokenResponse.AccessToken);
                await SetAnonTokenExpiration(tokenResponse.ExpiresIn);
            }

            return tokenResponse.AccessToken;
        }

        /// <summary>
        /// Overwrites the user keys instead of removing them: empty tokens and an expiry of now.
        /// GetAccessToken then finds no refresh token and returns the empty string.
        /// </summary>
        public async Task ClearAccessTokens()
        {
            await SetAccessToken(string.Empty);
            await SetRefreshToken(string.Empty);
            await SetTokenExpiration(0);
        }

        /// <summary>
        /// Fetches the discovery document once. While a cached copy with a token endpoint exists,
        /// later calls succeed without a request. A 401 returns the response body as the message,
        /// and other failures or exceptions return "Error"; failures leave the cache unchanged.
        /// </summary>
        public async Task<ServiceResult<bool>> LoadConfiguration()
        {
            try
            {
                if (_configuration == null || string.IsNullOrEmpty(_configuration.TokenEndpoint))
                {
                    var url = _identityUrl + ".well-known/openid-configuration";

                    // Uses its own HttpClient, so the shared client's Authorization header does
                    // not reach this request.
                    var client = new HttpClient();
                    client.DefaultRequestHeaders.Accept.Clear();
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                    var response = await client.GetAsync(url);
                    var content = await response.Content.ReadAsStringAsync();

                    if (response.IsSuccessStatusCode)
                    {
                        _configuration = JsonConvert.DeserializeObject<OpenIdConfiguration>(content);

                        return new ServiceResult<bool>()
                        {
                            Result = true
                        };
                    }
                    else if (response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        return new ServiceResult<bool>()
                        {
                            Result = false,
                            ErrorMessage = content
                        };
                    }
                    else
                        return new ServiceResult<bool>()
                        {
                            Result = false,
                            ErrorMessage = "Error"
                        };
                }
                else
                {
                    return new ServiceResult<bool>()
                    {
                        Result = true,
                    };
                }
            }
            catch (Exception)
            {
                return new ServiceResult<bool>()
                {
                    Result = false,
                    ErrorMessage = "Error"
                };
            }
        }

        /// <summary>
        /// Returns the "sub" claim paired with the given tenant. It returns null on an error
        /// response, when no sub claim is present, or when anything throws. That includes
        /// _configuration still being null because LoadConfiguration has not succeeded.
        /// </summary>
        public async Task<UserClaims> GetUserClaimsFromUserInfo(string tenant)
        {
            UserClaims claims = null;
            var access_token = await GetAccessToken();

            try
            {
                HttpClient httpClient = GetOrCreateHttpClient(access_token);
                var tokenRequest = new UserInfoRequest()
                {
                    Address = _configuration.UserinfoEndpoint,
                    Token = access_token
                };

                var tokenResponse = await httpClient.GetUserInfoAsync(tokenRequest);
                if (!tokenResponse.IsError)
                {
                    var subject = tokenResponse.Claims.FirstOrDefault(i => i.Type == "sub");
                    if (subject != null)
                    {
                        claims = new UserClaims()
                        {
                            Subject = subject.Value,
                            Tenant = tenant
                        };
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error in getting UserClaims, returning empty claims. Exception: " + ex.Message);
            }

            return claims;
        }
    }
}
