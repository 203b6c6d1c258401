/*
 * Reverse-geocodes a latitude/longitude pair into one address or point-of-interest description
 * through the Mapbox places endpoint. The request goes through the shared fetch in MapboxService.
 * The returned feature collection is then reduced to the first feature's center, text and place
 * name. Errors come back in ErrorMessage rather than being thrown.
 */
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using VelraTra.Models;
using VelraTra.Models.MapboxGeoJSON;

namespace VelraTra.Services.Mapping.Mapbox
{
    public class MapboxGeocodingService : MapboxService, IGeocodingService
    {
        public async Task<ServiceResult<LocationSearchResultViewModel>> GetLocationFromCoordinates(double lat, double lng)
        {
            // Longitude comes before latitude in the path. Invariant culture keeps the decimal
            // point a dot, so 12.5 stays "12.5" rather than "12,5" under a comma locale.
            var requestUrl = $"{BasePlacesUrl}{lng.ToString(CultureInfo.InvariantCulture)},{lat.ToString(CultureInfo.InvariantCulture)}.json?&types=address,poi&access_token={AccessToken}";
            var results = await GetMapboxFeatureCollection(requestUrl);

            return ConvertMapboxResultToLocationSearchResult(results);
        }

        private ServiceResult<LocationSearchResultViewModel> ConvertMapboxResultToLocationSearchResult(ServiceResult<MapboxFeatureCollection> mapboxResults)
        {
            var searchResult = new ServiceResult<LocationSearchResultViewModel>();
            
            var locationSearchResult = new LocationSearchResultViewModel();
            searchResult.ErrorMessage = mapboxResults.ErrorMessage;
            if (!mapboxResults.IsError && mapboxResults.Result != null)
            {
                // Only the first feature is used, and any further features are ignored.
                var feature = mapboxResults.Result.Features.FirstOrDefault();
                if (feature != null)
                {
                    locationSearchResult = new LocationSearchResultViewModel
                    {
                        LocationCoordinates = feature.Center,
                        LocationText = feature.Text,
                        PlaceName = feature.PlaceName
                    };
                }
            }

            // On an error or an empty feature list, Result is an empty view model rather than
            // null, so callers must check ErrorMessage or the fields.
            searchResult.Result = locationSearchResult;
            return searchResult;
        }
    }
}
