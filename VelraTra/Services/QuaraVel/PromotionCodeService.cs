/*
 * Checks a promotion code against a membership plan and an email for the current tenant. It uses
 * the anonymous access token after waiting up to five seconds for that token's fetch to finish.
 * Success deserializes a ValidatePromotionCodeResponse. A 400 is reported as an invalid code and
 * any other failure as a general validation error, both with localized messages.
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
    public static class PromotionCodeService
    {
        public static async Task<ServiceResult<ValidatePromotionCodeResponse>> ValidatePromotionCode(string planId, string promoCode, string email)
        {
            // SpinUntil blocks the thread for up to 5000 ms and then proceeds whether or not the
            // fetch has finished.
            SpinWait.SpinUntil(() => VellelorAppContext.Instance.Auth.AnonymousAccess.IsDoneFetchingToken, 5000);


            var accessTokenResult = await VellelorAppContext.Instance.Auth.AnonymousAccess.GetAccessToken();
            if (accessTokenResult.IsError || string.IsNullOrWhiteSpace(accessTokenResult.Result))
                return new ServiceResult<ValidatePromotionCodeResponse> { ErrorMessage = AppResources.GetLocalizedString("NoAccessToken") };

            var accessToken = accessTokenResult.Result;

            var client = new HttpClient();
            client.SetBearerToken(accessToken);
            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

            // promoCode and email are escaped, with null sent as empty, while planId is inserted
            // as is; a promoCode of "A B" goes out as A%20B.
            var url = $"{VellelorAppContext.Instance.BaseGatewayUrl}/{VellelorAppContext.Instance.CurrentSystemTenant}/mobile/promocode?planId={planId}&promoCode={Uri.EscapeDataString(promoCode ?? string.Empty)}&email={Uri.EscapeDataString(email ?? string.Empty)}";
            var response = await client.GetAsync(url);

            var result = await response.Content.ReadAsStringAsync();

            if (response.IsSuccessStatusCode)
            {
                var modelObject = JsonConvert.DeserializeObject<ValidatePromotionCodeResponse>(result);
                return new ServiceResult<ValidatePromotionCodeResponse> { Result = modelObject };
            }
            else if (response.StatusCode == System.Net.HttpStatusCode.BadRequest)
            {
                // Only a 400 is treated as the code itself being rejected; every other failure
                // status falls to the general message below.
                return new ServiceResult<ValidatePromotionCodeResponse> { ErrorMessage = AppResources.GetLocalizedString("ErrorInvalidPromoCode") };
            }
            else
            {                
                return new ServiceResult<ValidatePromotionCodeResponse> { ErrorMessage = AppResources.GetLocalizedString("ErrorValidatingPromoCode") };
            }

        }
    }
}
