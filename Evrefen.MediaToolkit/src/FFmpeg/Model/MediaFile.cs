namespace Evrefen.MediaToolkit.FFmpeg.Model
{
    /// <summary>
    /// A media file given to the <see cref="Engine"/>.
    /// </summary>
    public sealed class MediaFile
    {
        public string Filename { get; set; }

        public Metadata Metadata { get; set; }
    }
}
