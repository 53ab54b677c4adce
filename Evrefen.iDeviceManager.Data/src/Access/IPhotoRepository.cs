using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Evrefen.iDeviceManager.Data.Access
{
    /// <summary>
    /// Interface that represents methods that acts an photo repository data on application database.
    /// </summary>
    public interface IPhotoRepository
    {
        /// <summary>
        /// Loads a list of all photos on database.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns>Gets a task that when it finish it contains the collection of photos on database.</returns>
        Task<IReadOnlyList<PhotoFileInfo>> LoadAsync(CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Loads an photo with id.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="token">The token.</param>
        /// <returns>Gets a task that, when resolved will contains the resulted photo.</returns>
        Task<PhotoFileInfo> LoadAsync(Guid id, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Loads a collection of photo by a collection of Ids.
        /// </summary>
        Task<IReadOnlyList<PhotoFileInfo>> LoadAsync(IEnumerable<Guid> ids, CancellationToken token);

        /// <summary>
        /// Gets a photo by local on disk path.
        /// </summary>
        /// <param name="fileName">The path.</param>
        /// <param name="token">The token.</param>
        /// <returns>Task&lt;PhotoFileInfo&gt;.</returns>
        Task<PhotoFileInfo> LoadAsync(string fileName, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Checks if the database has the item.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="token">The token.</param>
        /// <returns>
        /// Task&lt;System.Boolean&gt;.
        /// </returns>
        Task<bool> ExistsAsync(Guid id, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Saves the specified photo to database.
        /// </summary>
        /// <param name="source">The photo.</param>
        /// <param name="token">The token.</param>
        Task SaveAsync(PhotoFileInfo source, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Saves a collection of photos to database.
        /// </summary>
        /// <param name="source">The photo.</param>
        /// <param name="token">The token.</param>
        Task SaveAsync(IEnumerable<PhotoFileInfo> source, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Deletes an single item from database.
        /// </summary>
        Task DeleteAsync(PhotoFileInfo source, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Deletes an entire collection of items from photo from database.
        /// </summary>
        Task DeleteAsync(IEnumerable<PhotoFileInfo> source, CancellationToken token);

        /// <summary>
        /// Gets a task that, when resolved will delete the photo with the matching id.
        /// </summary>
        /// <param name="id">The item to be deleted.</param>
        /// <param name="token">The token.</param>
        Task DeleteAsync(Guid id, CancellationToken token = default(CancellationToken));
    }
}
