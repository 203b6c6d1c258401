/*
 * Asks the gateway whether an email is acceptable as a username for the current tenant. It waits
 * up to five seconds for the anonymous token fetch to finish. It then uses the anonymous token or
 * the logged-in user's token, depending on login state, and sends a GET with that bearer token. On
 * success it deserializes a ValidateEmailResponse. A missing token or any non-success status
 * yields a localized error message instead.
 */
using VelraTra.Classes;
using VelraTra.Models;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace VelraTra.Services.QuaraVel
{
    public static class EmailValidationService
    {
        public static async Task<ServiceResult<ValidateEmailResponse>> ValidateEmail(string email)
        {
            // SpinUntil blocks the calling thread for at most 5000 ms and then carries on whether
            // or not the fetch finished. The wait runs even for logged-in users.
            SpinWait.SpinUntil(() => VellelorAppContext.Instance.Auth.AnonymousAccess.IsDoneFetchingToken, 5000);

            string accessToken;
            if (!VellelorSettings.Instance.IsUserLoggedIn)
            {
                var accessTokenResult = await VellelorAppContext.Instance.Auth.AnonymousAccess.GetAccessToken();
                // An error or a blank token ends the call before any request is sent.
                if (accessTokenResult.IsError || string.IsNullOrWhiteSpace(accessTokenResult.Result))
                    return new ServiceResult<ValidateEmailResponse> { ErrorMessage = AppResources.GetLocalizedString("NoAccessToken") };

                accessToken = accessTokenResult.Result;
            }
            else
            {
                var accessTokenResult = await VellelorAppContext.Instance.Auth.UserAccess.GetUserAccessToken();
                if (accessTokenResult.IsError || string.IsNullOrWhiteSpace(accessTokenResult.Result))
                    return new ServiceResult<ValidateEmailResponse> { ErrorMessage = AppResources.GetLocalizedString("NoAccessToken") };

                accessToken = accessTokenResult.Result;
            }

            var client = new HttpClient();
            client.SetBearerToken(accessToken);
            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            var url = $"{VellelorAppContext.Instance.BaseGatewayUrl}/{VellelorAppContext.Instance.CurrentSystemTenant}/validation?username={Uri.EscapeDataString(email ?? string.Empty)}";
            var response = await client.GetAsync(url);

            // The body is read before the status check, but only the success branch uses it.
            var result = await response.Content.ReadAsStringAsync();

            if (response.IsSuccessStatusCode)
            {
                var modelObject = JsonConvert.DeserializeObject<ValidateEmailResponse>(result);                
                return new ServiceResult<ValidateEmailResponse> { Result = modelObject };
            }
            else
            {
                return new ServiceResult<ValidateEmailResponse> { ErrorMessage = AppResources.GetLocalizedString("ErrorValidatingEmail") };
            }
        }
    }
}
