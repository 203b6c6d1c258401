/*
 * Reverse-geocoding contract: it turns a latitude and longitude into a location search result,
 * wrapped in a ServiceResult.
 */
using System.Threading.Tasks;
using VelraTra.Dependencies;
using VelraTra.Models;

namespace VelraTra.Services.Mapping
{
    public interface IGeocodingService
    {
        Task<ServiceResult<LocationSearchResultViewModel>> GetLocationFromCoordinates(double lat, double lng);
    }
}
