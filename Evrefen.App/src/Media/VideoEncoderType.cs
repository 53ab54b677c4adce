namespace Evrefen.Media
{
    /// <summary>
    /// H264 encodes with libx264; Iso encodes HEVC (libx265, hvc1 tag).
    /// </summary>
    public enum VideoEncoderType
    {
        H264,
        Iso
    }
}
