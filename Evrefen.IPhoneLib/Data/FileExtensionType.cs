namespace Evrefen.IPhoneLib.Data
{
    /// <summary>
    /// Constant as Integer that must be in the Reserved field of the unknown8 field in the MediaFile must be database record.
    /// MediaFile.Reserved_Unknown8
    /// </summary>
    public enum FileExtensionType
    {
        /// <summary>
        /// Unknown. 
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// MediaFile Extension = MP3
        /// </summary>
        MP3 = 1297101600,

        /// <summary>
        /// MediaFile Extension = M4R
        /// </summary>
        M4R = 1295274528,

        /// <summary>
        /// MediaFile Extension = M4A
        /// </summary>
        M4A = 1295270176//MP4AAudioFile
    }
}
