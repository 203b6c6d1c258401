/*
 * Exposes each GBFS feed as a typed call. Every method passes its feed name to the inherited
 * GetAsync, which builds the .json URL and applies the per-type cache. Repeated calls within a
 * feed's time-to-live therefore return the cached data without a request.
 */
using VelraTra.Models;
using VelraTra.Models.Gbfs;
using VelraTra.Services.Gbfs.Interfaces;
using System.Threading.Tasks;

namespace VelraTra.Services.Gbfs
{
    public class GbfsApiService : BaseGbfsApiService, IGbfsApiService
    {
        public async Task<ServiceResult<SystemInformation>> GetSystemInformationAsync()
        {
            return await GetAsync<SystemInformation>("system_information");
        }

        public async Task<ServiceResult<StationInformation>> GetStationInformationAsync()
        {
            return await GetAsync<StationInformation>("station_information");
        }

        public async Task<ServiceResult<StationStatus>> GetStationStatusAsync()
        {
            return await GetAsync<StationStatus>("station_status");
        }

        public async Task<ServiceResult<SystemPricingPlans>> GetSystemPricingPlans()
        {
            return await GetAsync<SystemPricingPlans>("system_pricing_plans");
        }

        public async Task<ServiceResult<FreeBikes>> GetFreeBikesAsync()
        {
            return await GetAsync<FreeBikes>("free_bike_status");
        }       
    }
}
