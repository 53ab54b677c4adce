namespace Evrefen.MobileDevice
{
    /// <summary>
    /// Other covers every file that is neither an image nor a video.
    /// </summary>
    public enum UnifiedFileType
    {
        Other,
        Image,
        Video
    }
}
