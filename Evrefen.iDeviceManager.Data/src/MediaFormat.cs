namespace Evrefen.iDeviceManager.Data
{
    /// <summary>
    /// Enumerator that describes an supported format.
    /// </summary>
    public enum MediaFormat : long
    {
        /// <summary>
        /// Jpeg <br />For more information see:link: https://en.wikipedia.org/wiki/JPEG
        /// </summary>
        Jpeg = 0,

        /// <summary>
        /// Quick Time <br />For more information see:link: https://en.wikipedia.org/wiki/Quicktime
        /// </summary>
        QuickTime = 1,

        /// <summary>
        /// Png <br />For more information see:link: https://en.wikipedia.org/wiki/Portable_Network_Graphics
        /// </summary>
        Png = 2,

        /// <summary>
        /// GIF <br />For more information see:link: https://en.wikipedia.org/wiki/GIF
        /// </summary>
        Gif = 3,

        /// <summary>
        /// Mp4 <br />For more information see:link: https://en.wikipedia.org/wiki/MPEG-4
        /// </summary>
        Mp4 = 4,

        /// <summary>
        /// HEIC <br />For more information see:link: https://en.wikipedia.org/wiki/High_Efficiency_Image_File_Format
        /// </summary>
        Heic = 5,

        /// <summary>
        /// RAW format.
        /// </summary>
        Dng = 6,

        /// <summary>
        /// Dng and Raw both stand for raw images, so a raw check has to test both values.
        /// </summary>
        Raw = 7,

        /// <summary>
        /// The AVI
        /// </summary>
        Avi = 8,

        /// <summary>
        /// The HEVC
        /// </summary>
        Hevc = 9,

        /// <summary>
        /// An unknown or unsupported format.
        /// </summary>
        Unknown = 0xFF,

        // Names the callers use for the same formats (Evrefen.iDeviceManager.Core DevicePhotoProvider, the view models).
        jpg = Jpeg,
        Jpg = Jpeg,
        mov = QuickTime,
        png = Png,
        gif = Gif,
        mp4 = Mp4,
        heic = Heic,
        Heif = Heic,
        dng = Dng,
        raw = Raw,
        avi = Avi,
        hevc = Hevc,
        unset = Unknown,

        // The kinds the photo filter offers (Evrefen.IDeviceManager UserControls/PhotoFilter): photo, high-quality (HEIF) photo, raw
        // photo, screenshot, and one "video" choice that stands for the four video formats.
        Photo = Jpeg,
        HQPhoto = Heic,
        RawPhoto = Dng,
        PNG = Png,
        Video = QuickTime,
        Slomo = Mp4,
        Timelapse = Hevc,
        Audio = Avi
    }
}
