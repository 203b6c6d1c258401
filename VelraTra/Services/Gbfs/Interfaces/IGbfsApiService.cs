/*
 * Contract for fetching GBFS system information, station information and station status, each
 * wrapped in a ServiceResult and returned asynchronously.
 */
using System.Threading.Tasks;
using VelraTra.Models;
using VelraTra.Models.Gbfs;

namespace VelraTra.Services.Gbfs.Interfaces
{
    public interface IGbfsApiService
    {
        Task<ServiceResult<SystemInformation>> GetSystemInformationAsync();

        Task<ServiceResult<StationInformation>> GetStationInformationAsync();

        Task<ServiceResult<StationStatus>> GetStationStatusAsync();
    }
}
