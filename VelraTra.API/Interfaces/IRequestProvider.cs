using System.Threading;
using System.Threading.Tasks;
using VelraTra.Core.Models.Service;

namespace VelraTra.API.Interfaces
{
    /// <summary>
    /// Sends JSON requests to the gateway with a bearer token. An error status whose body reads
    /// as the expected type gives that body; any other error status throws HttpRequestException.
    /// </summary>
    public interface IRequestProvider
    {
        /// <summary>
        /// ErrorMessage is set when the body came with an error status.
        /// </summary>
        Task<ServiceResult<T>> GetAsync<T>(string uri, string token, CancellationToken ct = default);
        /// <summary>
        /// path is appended to uri; pass string.Empty when uri is complete.
        /// </summary>
        Task<TResult> PostAsync<TRequest, TResult>(string uri, TRequest data, string token, string path, CancellationToken ct = default);
        Task PutAsync<TRequest>(string uri, TRequest data, string token, CancellationToken ct = default);
        Task<TResult> PatchAsync<TRequest, TResult>(string uri, TRequest data, string token, CancellationToken ct = default);
        Task<T> DeleteAsync<T>(string uri, string token, CancellationToken ct = default);
        /// <summary>
        /// A null data sends no body.
        /// </summary>
        Task<T> DeleteAsync<T>(string uri, object data, string token, string path, CancellationToken ct = default);
    }
}
