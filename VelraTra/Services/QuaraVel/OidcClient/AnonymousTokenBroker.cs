/*
 * Obtains and caches an app-level access token through the OAuth client-credentials grant, for
 * calls made without a signed-in user. GetAccessToken loads the OpenID configuration first. It
 * then requests a token only when none is held or the stored expiry has passed, and records that
 * token through SignIn from TokenBrokerBase. IsDoneFetchingToken is cleared before a request and
 * set again once it ends.
 */
using System;
using System.Threading.Tasks;
using VelraTra.Classes;
using VelraTra.Models;
using IdentityModel.Client;

namespace VelraTra.Services.QuaraVel.OidcClient
{
    public class AnonymousTokenBroker : TokenBrokerBase
    {
        public bool IsDoneFetchingToken { get; set; }

        public override bool IsSignedIn => !string.IsNullOrEmpty(AccessToken) && !(DateTime.UtcNow > AccessTokenExpirationUtc);

        public AnonymousTokenBroker(string name, string clientId, string clientSecret, string scope)
            : base(name, clientId, clientSecret, scope)
        {
        }

        public async Task<ServiceResult<string>> GetAccessToken()
        {
            await LoadConfiguration();

            if (!IsSignedIn)
            {
                IsDoneFetchingToken = false;

                var tokenResponse = await GetTokenClient(VellelorAppContext.Instance.Auth.Configuration.TokenEndpoint)
                    .RequestClientCredentialsAsync(_scope);

                if (tokenResponse != null && !tokenResponse.IsError)
                {
                    var expirationDate = DateTime.UtcNow.AddSeconds(tokenResponse.ExpiresIn);
                    // The stored expiry is five minutes early, so renewal starts before the server
                    // would reject the token. For example, ExpiresIn 3600 is kept as 55 minutes
                    // from now.
                    expirationDate = DateTime.SpecifyKind(expirationDate.AddMinutes(-5), DateTimeKind.Utc);
                    SignIn(tokenResponse.AccessToken, expirationDate);
                }

                IsDoneFetchingToken = true;
            }

            // Returns whatever token is held, which after a failed request can be the older,
            // expired one.
            if (!string.IsNullOrEmpty(AccessToken))
                return new ServiceResult<string> { Result = AccessToken };

            return new ServiceResult<string>
                {ErrorMessage = AppResources.GetLocalizedString("CantRetrieveClientAccessToken")};
        }
    }
}
