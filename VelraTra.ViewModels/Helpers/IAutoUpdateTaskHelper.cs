using VelraTra.Core.Models.System;
using System.Threading.Tasks;

namespace VelraTra.ViewModels.Helpers
{
    /// <summary>
    /// Responsible for starting and stopping the auto update task for the app
    /// </summary>
    public interface IAutoUpdateTaskHelper
    {
        /// <summary>
        /// Stop's the auto update task and refreshes the system if data is stale
        /// </summary>
        Task StopAutoUpdateTask();
        /// <summary>
        /// Starts the auto update task
        /// </summary>
        Task StartAutoUpdateTask();
    }
}
