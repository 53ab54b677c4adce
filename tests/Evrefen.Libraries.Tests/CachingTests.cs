using System;
using System.Threading;
using Evrefen.Caching;
using Xunit;

namespace Evrefen.Libraries.Tests
{
    public class CachingTests
    {
        [Fact]
        public async System.Threading.Tasks.Task MemoryCache_KeepsLatestValueUntilItExpires()
        {
            ICache cache = new MemoryCache();
            var key = Guid.NewGuid().ToString();

            cache.Put(key, "first");
            // The second put replaces "first" and expires after 500 ms.
            await cache.PutAsync(key, "second", DateTimeOffset.UtcNow.AddMilliseconds(500));
            Assert.Equal("second", await cache.GetAsync<string>(key));

            // Sleeping twice the lifetime makes sure the entry has expired.
            Thread.Sleep(1000);
            Assert.Null(cache.Get<string>(key));

            cache.Put(key, 7);
            await cache.RemoveAsync(key);
            // A removed key reads as the default of the type, 0 for int.
            Assert.Equal(0, cache.Get<int>(key));
        }
    }
}
