using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Evrefen.iDeviceManager.Data.Access
{
    /// <summary>
    /// An interface for a photo facade object.
    /// </summary>
    public interface IMobilePhotoFacade
    {
        /// <summary>
        /// Loads a list of album names on device that are containing images.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns>IReadOnlyCollection&lt;System.String&gt;.</returns>
        Task<IReadOnlyCollection<string>> LoadAlbumNamesAsync(CancellationToken token);

        /// <summary>
        /// Gets a task that when finishes contains a collection of <see cref="PhotoFileInfo" /> on device that
        /// user currently has access in read mode.
        /// </summary>
        /// <param name="deviceInfo">The device.</param>
        /// <param name="token">The token.</param>
        /// <returns>
        /// IReadOnlyCollection&lt;PhotoFileInfo&gt;.
        /// </returns>
        Task<IReadOnlyCollection<PhotoFileInfo>> LoadPhotosAsync(Evrefen.MobileDevice.DeviceInfo deviceInfo, CancellationToken token);
    }
}
