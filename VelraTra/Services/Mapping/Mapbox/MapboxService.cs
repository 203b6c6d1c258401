/*
 * Base for the Mapbox services. It holds the places endpoint and an API key, and it performs the
 * one HTTP GET that they share. The response becomes a ServiceResult: parsed JSON on success, the
 * raw response body as the error message on 401, and the reason phrase on any other failure.
 */
using System.Net.Http;
using System.Threading.Tasks;
using VelraTra.Classes;
using VelraTra.Models;
using VelraTra.Models.MapboxGeoJSON;
using Newtonsoft.Json;

namespace VelraTra.Services.Mapping.Mapbox
{
    public abstract class MapboxService
    {
        protected const string BasePlacesUrl = "https://api.mapbox.com/geocoding/v5/mapbox.places/";

        /// <summary>
        /// Read from VellelorAppContext when an instance is constructed, so a key changed later is
        /// not seen by existing instances.
        /// </summary>
        protected string AccessToken = VellelorAppContext.Instance.MapboxApiKey;

        protected async Task<ServiceResult<MapboxFeatureCollection>> GetMapboxFeatureCollection(string requestUrl)
        {
            // A new client is created for each call and disposed once the response body has been
            // read.
            using (var client = new HttpClient())
            {
                var response = await client.GetAsync(requestUrl);
                var responseString = await response.Content.ReadAsStringAsync();

                if (response.IsSuccessStatusCode)
                {
                    var mapboxJson = JsonConvert.DeserializeObject<MapboxFeatureCollection>(responseString);
                    return new ServiceResult<MapboxFeatureCollection> { ErrorMessage = string.Empty, Result = mapboxJson };
                }

                //token error
                if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    // Result stays null, and the response body, not the reason phrase, becomes the
                    // message.
                    return new ServiceResult<MapboxFeatureCollection> { ErrorMessage = responseString };
                }

                return new ServiceResult<MapboxFeatureCollection> { ErrorMessage = response.ReasonPhrase, Result = null };
            }
        }
    }
}
