using System;

namespace Evrefen.MediaToolkit.FFmpeg.Options
{
    /// <summary>
    /// Options of an <see cref="Engine"/> run: the position to seek to in the input.
    /// </summary>
    public sealed class ConversionOptions
    {
        public TimeSpan? Seek { get; set; }
    }
}
