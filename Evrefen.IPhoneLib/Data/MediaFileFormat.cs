namespace Evrefen.IPhoneLib.Data
{
    /// <summary>
    /// File Formats of ITunes
    /// </summary>
    public enum MediaFileFormat : byte
    {
        /// <summary>
        /// Unknown
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Apple Lossless Audio File
        /// </summary>
        AppleLosslessAudioFile = 0x01,

        /// <summary>
        /// Apple M4R Ringtone File
        /// </summary>
        Ringtone = 0x02,

        /// <summary>
        /// MPEG Audio File (.mp3)
        /// </summary>
        MPEG_AudioFile = 0x03,

        /// <summary>
        /// AAC Audio File (.m4a, .m4b, .m4p)
        /// </summary>
        AAC_AudioFile = 0x04,

        /// <summary>
        /// Purchased AAC Audio File (.m4p)
        /// </summary>
        Purchased_AAC_AudioFile = 0x05,

        /// <summary>
        /// Apple Lossless Audio File
        /// </summary>
        AppleLosslessAudioFile2 = 0x06
    }
}
