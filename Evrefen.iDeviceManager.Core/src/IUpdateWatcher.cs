using System.Threading.Tasks;
using Evrefen.Net;

namespace Evrefen.iDeviceManager
{
    /// <summary>
    /// Asks the web service whether a newer version of the program is there.
    /// </summary>
    public interface IUpdateWatcher
    {
        Task<bool> HasUpdatesAsync();

        Task<ApplicationInfoResponse> GetUpdateFileInfoAsync();
    }
}
