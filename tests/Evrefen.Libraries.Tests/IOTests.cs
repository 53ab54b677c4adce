using System.Threading.Tasks;
using Evrefen.IO;
using Xunit;

namespace Evrefen.Libraries.Tests
{
    public class IOTests
    {
        public class LibrariesTestLimit
        {
            public int UsedCount { get; set; }
        }

        [Fact]
        public async Task LimitationRepository_SavesReadsAndDeletesInIsolatedStorage()
        {
            ILimitationRepository repository = new LimitationRepository(new IsolatedStorageRepository());

            await repository.SaveAsync(new LibrariesTestLimit { UsedCount = 5 });
            var read = await repository.ReadAsync<LibrariesTestLimit>();
            await repository.DeleteAsync<LibrariesTestLimit>();
            var afterDelete = await repository.ReadAsync<LibrariesTestLimit>();

            Assert.Equal(5, read.UsedCount);
            Assert.Equal(0, afterDelete.UsedCount);
        }
    }
}
