/*
 * Starts and stops a background auto-update loop for callers that only see the helper interface.
 * Starting delegates to the map view model. Stopping cancels the token source held by the
 * MobileAutoUpdate singleton. Both methods finish synchronously and return a completed task.
 */
using VelraTra.Core.Services;

namespace VelraTra.ViewModels.Helpers
{
    public class AutoUpdateTaskHelper : IAutoUpdateTaskHelper
    {
        private readonly MapViewModel _mapViewModel;

        public AutoUpdateTaskHelper(MapViewModel mapViewModel)
        {
            _mapViewModel = mapViewModel;
        }

        public Task StopAutoUpdateTask()
        {
            try
            {
                // If there is no instance or token source, this does nothing. An exception from
                // Cancel is logged and swallowed.
                MobileAutoUpdate.Instance?.CancellationTokenSource?.Cancel();
                return Task.CompletedTask;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error Stopping AutoUpdate Task: " + ex.Message);
                return Task.CompletedTask;
            }
        }

        public Task StartAutoUpdateTask()
        {
            _mapViewModel.StartAutoUpdateTask();
            return Task.CompletedTask;
        }
    }
}
