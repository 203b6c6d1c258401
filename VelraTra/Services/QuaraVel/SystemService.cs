using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using IdentityModel.Client;
using VelraTra.Classes;
using VelraTra.Models;
using Newtonsoft.Json;

namespace VelraTra.Services.QuaraVel
{
    /// <summary>
    /// Both methods follow the same sequence: wait briefly for the anonymous token fetch, get the
    /// token, send an authenticated JSON GET, then return a ServiceResult with either Result or
    /// ErrorMessage set.
    /// </summary>
    public static class SystemService
    {
        /// <summary>
        /// Get the full list of QuaraVel locations.
        /// </summary>
        /// <returns>A list of QuaraVel locations.</returns>
        public static async Task<ServiceResult<List<LocationModel>>> GetLocationsList()
        {
            // Polls the flag for at most 5000 ms and blocks the calling thread while it waits; the
            // timeout result is ignored, so the token check below decides whether to go on.
            SpinWait.SpinUntil(() => VellelorAppContext.Instance.Auth.AnonymousAccess.IsDoneFetchingToken, 5000);
            var accessToken = await VellelorAppContext.Instance.Auth.AnonymousAccess.GetAccessToken();
            // A failed or blank token returns early with a localized message, and no HTTP request
            // is sent.
            if (accessToken.IsError || string.IsNullOrWhiteSpace(accessToken.Result))
            {
                return new ServiceResult<List<LocationModel>> { ErrorMessage = AppResources.GetLocalizedString("NoAccessToken") };
            }
            var token = accessToken.Result;
            var client = new HttpClient();
            // Adds an "Authorization: Bearer <token>" header to every request this client sends.
            client.SetBearerToken(token);
            // Clearing first leaves application/json as the only Accept value.
            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

            var response = await client.GetAsync(VellelorAppContext.Instance.BikeShareSystemsUrl);
            // The body is read before the status is checked so it can serve either as the JSON
            // payload or as the error text for a 401.
            var message = await response.Content.ReadAsStringAsync();
            if (response.IsSuccessStatusCode)
            {
                List<LocationModel> locationList = JsonConvert.DeserializeObject<List<LocationModel>>(message);
                if (VellelorAppContext.Instance.IsDashFieldTrialBuild)
                {
                    // Field-trial builds keep only the entry whose Id is exactly
                    // "quaravel_startbikejh"; entries with a null Id are dropped rather than
                    // throwing.
                    locationList = locationList.FindAll(l => l.Id?.Equals("quaravel_startbikejh") ?? false);
                }
                return new ServiceResult<List<LocationModel>> { Result = locationList };
            }
            // On 401 the server's body text is passed back as the error; other failures fall
            // through to the reason phrase.
            if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
            {
                return new ServiceResult<List<LocationModel>> { ErrorMessage = message };
            }
            // For example, a 404 response yields the ErrorMessage "Not Found".
            return new ServiceResult<List<LocationModel>> { ErrorMessage = response.ReasonPhrase };
        }
        /// <summary>
        /// Get the specified location.
        /// </summary>
        /// <param name="systemId">The location id.</param>
        /// <returns>The location.</returns>
        public static async Task<ServiceResult<LocationModel>> GetLocation(string systemId)
        {
            SpinWait.SpinUntil(() => VellelorAppContext.Instance.Auth.AnonymousAccess.IsDoneFetchingToken, 5000);
            var accessToken = await VellelorAppContext.Instance.Auth.AnonymousAccess.GetAccessToken();
            if (accessToken.IsError || string.IsNullOrWhiteSpace(accessToken.Result))
            {
                return new ServiceResult<LocationModel> { ErrorMessage = AppResources.GetLocalizedString("NoAccessToken") };
            }
            var token = accessToken.Result;
            var client = new HttpClient();
            client.SetBearerToken(token);
            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

            // The single-system URL is the base with the id appended, e.g. base ".../systems" and
            // id "abc" give ".../systems/abc"; a null id formats as empty and leaves a trailing
            // slash.
            var response = await client.GetAsync(string.Format("{0}/{1}", VellelorAppContext.Instance.BikeShareSystemUrl, systemId));
            var message = await response.Content.ReadAsStringAsync();
            if (response.IsSuccessStatusCode)
            {
                var systemModel = JsonConvert.DeserializeObject<LocationModel>(message);
                return new ServiceResult<LocationModel> { Result = systemModel };
            }
            // Errors are mapped the same way as in GetLocationsList: the body for 401, the reason
            // phrase otherwise.
            if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
            {
                return new ServiceResult<LocationModel> { ErrorMessage = message };
            }
            return new ServiceResult<LocationModel> { ErrorMessage = response.ReasonPhrase };
        }
    }
}
