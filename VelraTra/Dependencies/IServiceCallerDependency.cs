/*
 * Contract that runs a call returning a ServiceResult and yields T instead. Failures are reported
 * through onFailure. When allowed, it retries, three times by default.
 */
using System;
using System.Threading.Tasks;
using VelraTra.Models;

namespace VelraTra.Dependencies
{
    public interface IServiceCallerDependency
    {
        Task<T> CallService<T>(Func<Task<ServiceResult<T>>> serviceMethod, Action<string> onFailure, bool allowRetry,
            int numRetries = 3);
    }
}
