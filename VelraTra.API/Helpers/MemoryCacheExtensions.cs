using System;
using System.Threading.Tasks;
using Microsoft.Extensions.Caching.Memory;

namespace VelraTra.API.Helpers
{
    public static class MemoryCacheExtensions
    {
        /// <summary>
        /// Returns the value cached under key, or fetches it with populate and keeps it for
        /// expiration (and, when slidingExpiration is given, only while it is read that often).
        /// forceRefresh fetches again and replaces the entry. A null value is kept only when
        /// cacheNullResult is set. A failed fetch throws and leaves the cache as it was.
        /// </summary>
        public static async Task<T> GetCacheOrPopulateForAsync<T>(this IMemoryCache cache, string key, Func<Task<T>> populate,
            TimeSpan expiration, TimeSpan? slidingExpiration = null, bool cacheNullResult = false, bool forceRefresh = false)
        {
            if (!forceRefresh && cache.TryGetValue(key, out T cached))
            {
                return cached;
            }

            var value = await populate();
            if (value != null || cacheNullResult)
            {
                var options = new MemoryCacheEntryOptions { AbsoluteExpirationRelativeToNow = expiration };
                if (slidingExpiration.HasValue)
                {
                    options.SlidingExpiration = slidingExpiration;
                }
                cache.Set(key, value, options);
            }
            else
            {
                cache.Remove(key);
            }

            return value;
        }
    }
}
