/*
 * Static entry point that runs a service call through the registered IServiceCallerDependency. It
 * passes on the call, the failure callback and the retry flag, and fixes the retry count at 3.
 */
using System;
using MvvmCross.Platform;
using VelraTra.Dependencies;
using System.Threading.Tasks;
using VelraTra.Models;

namespace VelraTra.Classes
{
    public class ServiceCaller
    {
        /// <summary>
        /// Resolution waits until the first CallService, so the dependency must be registered with
        /// Mvx before then.
        /// </summary>
        private static Lazy<IServiceCallerDependency> _dependency = new Lazy<IServiceCallerDependency>(() => Mvx.Resolve<IServiceCallerDependency>());

        public static Task<T> CallService<T>
        (
            Func<Task<ServiceResult<T>>> serviceMethod,
            Action<string> onFailure = null,
            bool allowRetry = true
        )
        {
            return _dependency.Value.CallService(serviceMethod, onFailure, allowRetry, retryCount: 3);
        }
    }
}
