/*
 * Fetches GBFS JSON feeds and caches each feed's data by model type until its time-to-live runs
 * out. GetAsync looks up the static TtlTimers map. If the stored expiry is still ahead, it returns
 * the cached object. Otherwise it downloads {_baseUrl}/{suffix}.json, unwraps the GbfsSuperModel
 * envelope and refreshes the cache entry. The base URL is read once from VellelorAppContext at
 * construction, and any exception is returned as the ServiceResult's ErrorMessage.
 */
using VelraTra.Models;
using VelraTra.Models.Gbfs;
using VelraTra.Models.Gbfs.Interfaces;
using VelraTra.Services.Gbfs.Interfaces;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace VelraTra.Services.Gbfs
{
    public class BaseGbfsApiService : BaseWebService
    {
        /// <summary>
        /// Shared by every instance and keyed by model type, each entry holds an expiry time and
        /// the cached data. ResetTtlTimers empties the map, so the next call for each feed
        /// downloads again.
        /// </summary>
        public static Dictionary<Type, Tuple<DateTime, object>> TtlTimers { get; set; } = new Dictionary<Type, Tuple<DateTime, object>>();

        public static void ResetTtlTimers()
        {
            TtlTimers.Clear();
        }

        protected readonly string _baseUrl = string.Empty;

        public BaseGbfsApiService()
        {
            _baseUrl = VellelorAppContext.Instance.WebServiceBaseUrlGbfs;
        }

        protected async Task<ServiceResult<T>> GetAsync<T>(string urlSuffix) where T : class, IGbfsModel
        {
            try
            {
                if (!TtlTimers.ContainsKey(typeof(T)))
                    TtlTimers.Add(typeof(T), new Tuple<DateTime, object>(DateTime.MinValue, null));

                var ttlTimer = TtlTimers[typeof(T)];

                if (DateTime.UtcNow < ttlTimer.Item1)
                    return new ServiceResult<T>() { Result = ttlTimer.Item2 as T };

                GbfsSuperModel<T> model = null;

                using (HttpClient client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    client.Timeout = TimeSpan.FromSeconds(TimeOutSeconds);

                    var requestUrl = GetServiceUrl( urlSuffix);
                    var webapiResult = await client.GetAsync(new Uri(requestUrl));

                    using (var response = webapiResult)
                    {
                        // A non-success status throws here and ends in the catch as an
                        // ErrorMessage.
                        response.EnsureSuccessStatusCode();
                        using (var content = response.Content)
                        {
                            var result = await content.ReadAsStringAsync();
                            var settings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
                            model = JsonConvert.DeserializeObject<GbfsSuperModel<T>>(result, settings);

                            // With a TimeToLive of zero the expired entry is left as it is, so
                            // every call refetches. Otherwise expiry is LastUpdated plus the TTL:
                            // last updated at 12:00:00 with TTL 10 expires at 12:00:10. Without
                            // LastUpdated, 60 seconds from now is used.
                            if (model.TimeToLive != 0)
                            {
                                if (model.LastUpdated != default(DateTime))
                                    TtlTimers[typeof(T)] = new Tuple<DateTime, object>(model.LastUpdated.AddSeconds(model.TimeToLive), model.Data);
                                else
                                    TtlTimers[typeof(T)] = new Tuple<DateTime, object>(DateTime.UtcNow.AddSeconds(60d), model.Data);
                            }
                        }
                    }
                }
                return new ServiceResult<T>() { Result = model.Data };
            }
            catch (Exception e)
            {
                return new ServiceResult<T>() { ErrorMessage = e.Message };
            }
        }

        private string GetServiceUrl(string urlSuffix)
        {
           return $"{_baseUrl}/{urlSuffix}.json";
        }
    }
}
