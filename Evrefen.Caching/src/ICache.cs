using System;
using System.Threading.Tasks;

namespace Evrefen.Caching
{
    public interface ICache
    {
        Task PutAsync<T>(string cacheKey, T source, DateTimeOffset? expiration = null);

        Task RemoveAsync(string cacheKey);

        Task<T> GetAsync<T>(string cacheKey);

        void Put<T>(string cacheKey, T source, DateTimeOffset? expiration = null);

        void Remove(string cacheKey);

        T Get<T>(string cacheKey);
    }
}
