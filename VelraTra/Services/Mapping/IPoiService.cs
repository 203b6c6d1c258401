/*
 * Contract for searching points of interest near a latitude and longitude with a text query; it
 * returns a list inside a ServiceResult.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using VelraTra.Dependencies;
using VelraTra.Models;
using VelraTra.ViewModels.Navigation;

namespace VelraTra.Services.Mapping
{
    public interface IPoiService
    {
        Task<ServiceResult<List<PoiSearchResultViewModel>>> GetPoiForLocation(double lat, double lon, string search);
    }
}
