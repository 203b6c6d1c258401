/*
 * Downloads the terms and conditions for the current tenant and system in the current language
 * culture. It always uses the anonymous access token, after waiting up to five seconds for that
 * token's fetch to finish. The outcomes differ in what ErrorMessage carries: empty on success, the
 * raw response body on 401, and the HTTP reason phrase otherwise.
 */
using VelraTra.Classes;
using VelraTra.Models;
using Newtonsoft.Json;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace VelraTra.Services.QuaraVel
{
    public static class EulaService
    {
        public static async Task<ServiceResult<TermsAndConditionsModel>> GetTermsAndConditions()
        {
            SpinWait.SpinUntil(() => VellelorAppContext.Instance.Auth.AnonymousAccess.IsDoneFetchingToken, 5000);


            var accessTokenResult = await VellelorAppContext.Instance.Auth.AnonymousAccess.GetAccessToken();
            // An error or a blank token returns the localized NoAccessToken message without
            // sending any request.
            if (accessTokenResult.IsError || string.IsNullOrWhiteSpace(accessTokenResult.Result))
                return new ServiceResult<TermsAndConditionsModel> { ErrorMessage = AppResources.GetLocalizedString("NoAccessToken") };

            var accessToken = accessTokenResult.Result;

            var client = new HttpClient();
            client.SetBearerToken(accessToken);
            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

            // CurrentLanguageCulture is placed in the query exactly as returned, with no escaping.
            var response = await client.GetAsync($"{VellelorAppContext.Instance.BaseGatewayUrl}/{VellelorAppContext.Instance.CurrentSystemTenant}/mobile/{VellelorAppContext.Instance.CurrentSystemId}/eula?lang={VellelorSettings.Instance.CurrentLanguageCulture}");

            var result = await response.Content.ReadAsStringAsync();

            if (response.IsSuccessStatusCode)
            {
                var modelObject = JsonConvert.DeserializeObject<TermsAndConditionsModel>(result);
                return new ServiceResult<TermsAndConditionsModel> { Result = modelObject, ErrorMessage = string.Empty };
            }
            else if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
            {
                // On 401 the server's body text is passed through unchanged as the message.
                return new ServiceResult<TermsAndConditionsModel> { ErrorMessage = result };
            }
            else
            {
                return new ServiceResult<TermsAndConditionsModel> { Result = null, ErrorMessage = response.ReasonPhrase };
            }

        }
    }
}
