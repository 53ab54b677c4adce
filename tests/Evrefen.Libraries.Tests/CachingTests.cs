using System;
using System.Threading;
using Evrefen.Caching;
using Xunit;

namespace Evrefen.Libraries.Tests
{
    public class CachingTests
    {
        [Fact]
        public async System.Threading.Tasks.Task MemoryCache_KeepsFirstValueUntilItExpires()
        {
            ICache cache = new MemoryCache();
            var key = Guid.NewGuid().ToString();

            await cache.PutAsync(key, "first", DateTimeOffset.UtcNow.AddMilliseconds(500));
            cache.Put(key, "second");
            Assert.Equal("first", await cache.GetAsync<string>(key));

            Thread.Sleep(1000);
            Assert.Null(cache.Get<string>(key));

            cache.Put(key, 7);
            await cache.RemoveAsync(key);
            Assert.Equal(0, cache.Get<int>(key));
        }
    }
}
