using System;
using System.Drawing;

namespace Evrefen.IPhoneLib.Data
{
    /// <summary>
    /// Interface photo.
    /// </summary>
    public interface IPhoto : ISerialize
    {
        /// <summary>
        /// Gets the id.
        /// </summary>
        /// <value>The id.</value>
        long? Id { get; }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        PhotoMediaType Type { get; set; }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        string Title { get; set; }

        /// <summary>
        /// Gets or sets the capture time.
        /// </summary>
        /// <value>The capture time.</value>
        DateTime CaptureTime { get; set; }

        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        /// <value>The width.</value>
        int Width { get; set; }

        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        /// <value>The height.</value>
        int Height { get; set; }

        /// <summary>
        /// Gets or sets the size.
        /// </summary>
        /// <value>The size.</value>
        Size Size { get; set; }

        /// <summary>
        /// UserRating is an int here, while IStatistic.UserRating is a byte.
        /// </summary>
        int UserRating { get; set; }

        PhotoMediaOrientation Orientation { get; set; }

        string Directory { get; set; }

        string FileName { get; set; }

        /// <summary>
        /// Duration is typed as DateTime rather than TimeSpan, like IMediaData.TotalTime.
        /// </summary>
        DateTime Duration { get; set; }
    }
}
