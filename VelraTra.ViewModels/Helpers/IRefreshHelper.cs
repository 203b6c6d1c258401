using System.Threading.Tasks;
using VelraTra.Core.Models.Kiosk;

namespace VelraTra.ViewModels.Helpers
{
    /// <summary>
    /// Both overloads resolve against whichever system is selected when they are called.
    /// </summary>
    public interface IRefreshHelper
    {
        /// <summary>
        /// Refreshes data for selected station
        /// </summary>
        Task<Station> RefreshStationDetails(Station selectedStation);

        /// <summary>
        /// Refreshes data for selected station by kiosk id
        /// </summary>
        Task<Station> RefreshStationDetails(int selectedKioskId);
    }
}
