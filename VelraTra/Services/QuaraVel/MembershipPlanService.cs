/*
 * Fetches the details of one membership plan by id for the current tenant and system. It uses the
 * anonymous access token after waiting up to five seconds for that token's fetch to finish.
 * Success deserializes a MembershipPlanResponse. A 401 returns the response body as the message,
 * and any other failure returns a fixed English message rather than a localized one.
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
    public static class MembershipPlanService
    {
        public static async Task<ServiceResult<MembershipPlanResponse>> GetMembershipPlanDetails(string planId)
        {
            SpinWait.SpinUntil(() => VellelorAppContext.Instance.Auth.AnonymousAccess.IsDoneFetchingToken, 5000);


            var accessTokenResult = await VellelorAppContext.Instance.Auth.AnonymousAccess.GetAccessToken();
            // An error or a blank token stops here with the localized NoAccessToken message,
            // before any request is sent.
            if (accessTokenResult.IsError || string.IsNullOrWhiteSpace(accessTokenResult.Result))
                return new ServiceResult<MembershipPlanResponse> { ErrorMessage = AppResources.GetLocalizedString("NoAccessToken") };

            var accessToken = accessTokenResult.Result;

            var client = new HttpClient();
            client.SetBearerToken(accessToken);
            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            
            // planId is inserted into the path as given; a null id leaves the path ending in
            // membershipplan/.
            var url = $"{VellelorAppContext.Instance.BaseGatewayUrl}/{VellelorAppContext.Instance.CurrentSystemTenant}/mobile/{VellelorAppContext.Instance.CurrentSystemId}/membershipplan/{planId}";
            var response = await client.GetAsync(url);

            // The body is read for every status because the 401 branch returns it as the error
            // text.
            var result = await response.Content.ReadAsStringAsync();

            if (response.IsSuccessStatusCode)
            {
                var modelObject = JsonConvert.DeserializeObject<MembershipPlanResponse>(result);
                return new ServiceResult<MembershipPlanResponse> { Result = modelObject };
            }
            else if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
            {
                return new ServiceResult<MembershipPlanResponse> { ErrorMessage = result };
            }
            else
            {
                return new ServiceResult<MembershipPlanResponse> { ErrorMessage = "Something went wrong retrieving membership information" };
            }

        }

    }
}
