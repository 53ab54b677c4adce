using System;

namespace Evrefen.MediaToolkit.FFmpeg.Model
{
    /// <summary>
    /// What <see cref="Engine.GetMetadataAsync"/> reads from a media file.
    /// </summary>
    public sealed class Metadata
    {
        public TimeSpan Duration { get; set; }
    }
}
