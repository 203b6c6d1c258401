/*
 * Sends every gateway request through one HttpClient. Each public verb builds a message with
 * CreateRequest and, apart from PutAsync, hands it to SendAsync. SendAsync reads the body once and
 * returns a result, returns a result with an error message, or throws. GetAsync alone keeps that
 * error message, wrapping it in a ServiceResult; the other verbs return only the deserialized
 * value. The serializer options are static and shared by every instance.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using VelraTra.API.Interfaces;
using VelraTra.Core.Models.Service;

namespace VelraTra.API.Helpers
{
    /// <summary>
    /// JSON over HTTP with System.Text.Json, as the models' attributes expect: PascalCase names
    /// out, any casing in, enums as their names. A 4xx answer whose body reads as the expected
    /// type gives that body, so the gateway's error lists reach the caller; other failures throw
    /// HttpRequestException.
    /// </summary>
    public class RequestProvider : IRequestProvider
    {
        /// <summary>
        /// Kept static because System.Text.Json caches type metadata per options instance, and an
        /// options object becomes read-only after its first use.
        /// </summary>
        private static readonly JsonSerializerOptions _jsonOptions = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true,
            Converters = { new JsonStringEnumConverter() }
        };

        private readonly HttpClient _httpClient;

        /// <summary>
        /// Creates a private HttpClient with no base address, so every uri passed in must be
        /// absolute.
        /// </summary>
        public RequestProvider() : this(new HttpClient())
        {
        }

        public RequestProvider(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<ServiceResult<T>> GetAsync<T>(string uri, string token, CancellationToken ct = default)
        {
            var (result, errorMessage) = await SendAsync<T>(HttpMethod.Get, uri, null, token, ct).ConfigureAwait(false);
            return new ServiceResult<T> { Result = result, ErrorMessage = errorMessage };
        }

        public async Task<TResult> PostAsync<TRequest, TResult>(string uri, TRequest data, string token, string path, CancellationToken ct = default)
        {
            // path is joined by plain concatenation, with nothing added between.
            return (await SendAsync<TResult>(HttpMethod.Post, uri + path, data, token, ct).ConfigureAwait(false)).result;
        }

        public async Task PutAsync<TRequest>(string uri, TRequest data, string token, CancellationToken ct = default)
        {
            // Unlike SendAsync, any non-success status throws here, 4xx included, and a success
            // body is never read.
            using var request = CreateRequest(HttpMethod.Put, uri, data, token);
            using var response = await _httpClient.SendAsync(request, ct).ConfigureAwait(false);
            if (!response.IsSuccessStatusCode)
            {
                throw await CreateException(response, ct).ConfigureAwait(false);
            }
        }

        public async Task<TResult> PatchAsync<TRequest, TResult>(string uri, TRequest data, string token, CancellationToken ct = default)
        {
            return (await SendAsync<TResult>(HttpMethod.Patch, uri, data, token, ct).ConfigureAwait(false)).result;
        }

        public async Task<T> DeleteAsync<T>(string uri, string token, CancellationToken ct = default)
        {
            return (await SendAsync<T>(HttpMethod.Delete, uri, null, token, ct).ConfigureAwait(false)).result;
        }

        public async Task<T> DeleteAsync<T>(string uri, object data, string token, string path, CancellationToken ct = default)
        {
            return (await SendAsync<T>(HttpMethod.Delete, uri + path, data, token, ct).ConfigureAwait(false)).result;
        }

        /// <summary>
        /// Returns the body read as T, with an error message when it came with a 4xx status.
        /// </summary>
        private async Task<(T result, string errorMessage)> SendAsync<T>(HttpMethod method, string uri, object data, string token, CancellationToken ct)
        {
            using var request = CreateRequest(method, uri, data, token);
            using var response = await _httpClient.SendAsync(request, ct).ConfigureAwait(false);
            // The body is read before the status is checked because the success and 4xx branches
            // both parse it and the exception quotes it.
            var body = await response.Content.ReadAsStringAsync(ct).ConfigureAwait(false);

            if (response.IsSuccessStatusCode)
            {
                // A blank success body gives default(T), which is null for reference types; a
                // success body that is not valid JSON for T throws JsonException out of this
                // method, not HttpRequestException.
                return (string.IsNullOrWhiteSpace(body) ? default : JsonSerializer.Deserialize<T>(body, _jsonOptions), null);
            }

            // Example: a 409 whose JSON body reads as T returns (that object, "409 Conflict"). A
            // 500, a blank 4xx body, a 4xx body that fails to parse, or one that reads as null all
            // fall through to the throw below.
            if ((int)response.StatusCode >= 400 && (int)response.StatusCode < 500 && !string.IsNullOrWhiteSpace(body))
            {
                try
                {
                    var result = JsonSerializer.Deserialize<T>(body, _jsonOptions);
                    if (result != null)
                    {
                        return (result, $"{(int)response.StatusCode} {response.ReasonPhrase}");
                    }
                }
                catch (JsonException)
                {
                }
            }

            // The message carries method, address, status and raw body, and StatusCode is set on
            // the exception for callers that branch on it.
            throw new HttpRequestException($"{method} {uri} failed: {(int)response.StatusCode} {response.ReasonPhrase} {body}", null, response.StatusCode);
        }

        private static HttpRequestMessage CreateRequest(HttpMethod method, string uri, object data, string token)
        {
            var request = new HttpRequestMessage(method, uri);
            request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            // A null or empty token sends the request with no Authorization header rather than
            // failing here.
            if (!string.IsNullOrEmpty(token))
            {
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            }
            if (data != null)
            {
                // Serialized by the runtime type, not the declared one, so a derived request
                // object sends all of its own properties.
                request.Content = new StringContent(JsonSerializer.Serialize(data, data.GetType(), _jsonOptions), Encoding.UTF8, "application/json");
            }
            return request;
        }

        private static async Task<HttpRequestException> CreateException(HttpResponseMessage response, CancellationToken ct)
        {
            var body = await response.Content.ReadAsStringAsync(ct).ConfigureAwait(false);
            return new HttpRequestException($"{response.RequestMessage?.Method} {response.RequestMessage?.RequestUri} failed: {(int)response.StatusCode} {response.ReasonPhrase} {body}", null, response.StatusCode);
        }
    }
}
