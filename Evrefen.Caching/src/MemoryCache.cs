/*
 * Stores objects under string keys in the process-wide System.Runtime.Caching default cache, each
 * with an absolute expiry. The interface's sync and async members all route to three private
 * methods, and the async ones finish synchronously. A null key is rejected by each operation.
 */
using System;
using System.Threading.Tasks;

namespace Evrefen.Caching
{
    public class MemoryCache : ICache
    {
        private readonly System.Runtime.Caching.MemoryCache _cache;

        public int CacheLifetimeHours { get; set; }

        public MemoryCache()
        {
            // Default is one instance shared by the whole process, so entries are visible to every
            // instance of this class.
            _cache = System.Runtime.Caching.MemoryCache.Default;
            CacheLifetimeHours = 1;
        }

        async Task ICache.PutAsync<T>(string cacheKey, T source, DateTimeOffset? expiration)
        {
            Put(cacheKey, source, expiration);
            await Task.CompletedTask;
        }

        async Task ICache.RemoveAsync(string cacheKey)
        {
            Remove(cacheKey);
            await Task.CompletedTask;
        }

        async Task<T> ICache.GetAsync<T>(string cacheKey) => await Task.FromResult(Get<T>(cacheKey));

        void ICache.Put<T>(string cacheKey, T source, DateTimeOffset? expiration) => Put(cacheKey, source, expiration);

        void ICache.Remove(string cacheKey) => Remove(cacheKey);

        T ICache.Get<T>(string cacheKey) => Get<T>(cacheKey);

        private void Put<T>(string cacheKey, T source, DateTimeOffset? expiration)
        {
            if (cacheKey == null) throw new ArgumentNullException(nameof(cacheKey));
            // CacheLifetimeHours is read at put time, so changing it affects only later puts; with
            // the default 1, an entry put at 10:00 UTC expires at 11:00.
            if (expiration == null) expiration = DateTimeOffset.UtcNow.AddHours(CacheLifetimeHours);

            // Set replaces an existing entry under the same key, taking the new value and
            // expiry.
            _cache.Set(cacheKey, source, (DateTimeOffset) expiration);
        }

        private void Remove(string cacheKey)
        {
            if (cacheKey == null) throw new ArgumentNullException(nameof(cacheKey));

            _cache.Remove(cacheKey, System.Runtime.Caching.CacheEntryRemovedReason.Removed);
        }

        private T Get<T>(string cacheKey)
        {
            if (cacheKey == null) throw new ArgumentNullException(nameof(cacheKey));

            var result = _cache.Get(cacheKey);
            // A missing or expired key yields default(T), so Get<int> returns 0, the same as a
            // stored 0.
            if (result == null) return default(T);

            // The unboxing cast throws InvalidCastException if the entry was stored as another
            // type.
            return (T) result;
        }
    }
}
