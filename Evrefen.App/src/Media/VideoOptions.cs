namespace Evrefen.Media
{
    /// <summary>
    /// Options of a video conversion: encoder, quality (FFmpeg -crf, 0-63) and overwriting.
    /// </summary>
    public sealed class VideoOptions
    {
        public VideoEncoderType EncoderType { get; set; }

        public int Quality { get; set; }

        public bool OverwriteIfExists { get; set; }
    }
}
