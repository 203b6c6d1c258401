/*
 * Searches for points of interest that match free text near a location, using Mapbox forward
 * geocoding. The escaped query forms the path, and the coordinates go in as the proximity
 * parameter. The shared fetch in MapboxService returns a feature collection, which is then turned
 * into a list of view models. Features that repeat an earlier one are dropped, and every result is
 * flagged as a search hit rather than a station.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using VelraTra.Models;
using VelraTra.Models.MapboxGeoJSON;
using Skyline.Classic.Services;
using VelraTra.ViewModels.Navigation;

namespace VelraTra.Services.Mapping.Mapbox
{
    public class MapboxPoiService : MapboxService, IPoiService
    {
        public async Task<ServiceResult<List<PoiSearchResultViewModel>>> GetPoiForLocation(double lat, double lon, string search)
        {
            // A null search becomes an empty path segment. EscapeDataString keeps the query one
            // segment, so "cafe & bar" becomes "cafe%20%26%20bar".
            var requestUrl = $"{BasePlacesUrl}{Uri.EscapeDataString(search ?? string.Empty)}.json?proximity={lon.ToString(CultureInfo.InvariantCulture)},{lat.ToString(CultureInfo.InvariantCulture)}&types=poi&access_token={AccessToken}";
            var results = await GetMapboxFeatureCollection(requestUrl);

            return ConvertMapboxResultToPoiSearchResult(results);
        }

        private ServiceResult<List<PoiSearchResultViewModel>> ConvertMapboxResultToPoiSearchResult(ServiceResult<MapboxFeatureCollection> poiResults)
        {
            var searchResult = new ServiceResult<List<PoiSearchResultViewModel>>();

            var results = new List<PoiSearchResultViewModel>();
            searchResult.ErrorMessage = poiResults.ErrorMessage;
            if (!poiResults.IsError && poiResults.Result != null)
            {
                foreach (var poi in poiResults.Result.Features)
                {
                    // Skips a feature whose address, name and center all equal those of one
                    // already added. Each check rescans the list, so the work grows with the
                    // square of the feature count.
                    if (!results.Any(p => p.Address == poi.PlaceName && p.Name == poi.Text && p.Coordinate == poi.Center))
                    {
                        results.Add(new PoiSearchResultViewModel
                        {
                            Name = poi.Text,
                            Address = poi.PlaceName,
                            IsStation = false,
                            IsSearch = true,
                            Coordinate = poi.Center
                        });
                    }
                }
            }

            // On error the result is an empty list, not null.
            searchResult.Result = results;
            return searchResult;
        }
    }
}
