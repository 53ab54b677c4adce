namespace Evrefen.iDeviceManager.Data
{
    /// <summary>
    /// These values are stored as a single byte, and upload and download classes of one kind share
    /// a single value.
    /// </summary>
    public enum LimitationType : byte
    {
        /// <summary>
        /// For limitation on downolad or upload photos.
        /// </summary>
        Photo = 0x00,
        /// <summary>
        /// For limitation on downolad or upload videos.
        /// </summary>
        Video = 0x01,
        /// <summary>
        /// FileExplorer is used only by FileExplorerLimitation, which is a download-only cap.
        /// </summary>
        FileExplorer = 0x02,
        Contact = 0x03,
        Recording = 0x04,
        Tone = 0x05,
    }
}
