/*
 * Races a service-result task against a delay, 20 seconds by default, and returns a result
 * carrying a localized timeout error if the delay finishes first.
 */
using System;
using System.Threading.Tasks;
using VelraTra.Classes;
using VelraTra.Models;

namespace VelraTra
{
    public static class ServiceResultExtensions
    {
        public async static Task<ServiceResult<T>> WithTimeout<T>(this Task<ServiceResult<T>> serviceResultTask, int milliseconds = 20000)
        {
            var finishedTask = await Task.WhenAny(new[] { serviceResultTask, Task.Delay(milliseconds) });
		    if (finishedTask != serviceResultTask)
		    {
			    return new ServiceResult<T>
				    {
					    ErrorMessage = AppResources.GetLocalizedString("TimeoutErrorMessage")
				    };
		    }

            // Awaiting the finished task again yields its result or rethrows its exception; after
            // a timeout, the original task is left running.
            return await serviceResultTask;
        }
    }
}
