using System.Threading.Tasks;

namespace Evrefen.iDeviceManager
{
    /// <summary>
    /// The name of the user signed in to Windows.
    /// </summary>
    public interface IUserDetector
    {
        Task<string> GetUserNameAsync();
    }
}
