// Stand-in for Dropbox.Api.Users (space usage route).
using System.Threading.Tasks;

namespace Dropbox.Api.Users
{
    public class UsersUserRoutes
    {
        public Task<SpaceUsage> GetSpaceUsageAsync() => DropboxClient.Refuse<SpaceUsage>();
    }

    public class SpaceUsage
    {
        public ulong Used { get; set; }

        /// <summary>
        /// The allocated bytes (Allocation.AsIndividual.Value.Allocated in the library).
        /// </summary>
        public ulong Allocated { get; set; }
    }
}
