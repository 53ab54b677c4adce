/*
 * Byte-backed enums for photo records: orientation codes, media file types, identifiers for photo
 * extras fields, and error codes for creating photo objects.
 */
using System;

namespace Evrefen.IDeviceLib.Data
{
    [Serializable]
    public enum PhotoMediaOrientation : byte
    {
        /// <summary>
        /// Codes do not follow rotation order: 180 degrees is 3, clockwise 6, anticlockwise 8.
        /// </summary>
        Exactly = 1,
        Turned90Clockwise = 6,
        Turned180 = 3,
        Turned90Anticlockwise = 8
    }

    [Serializable]
    public enum PhotoMediaType : byte
    {
        Jpeg = 0x00,

        Quicktime = 0x01,

        PNG = 0x02,

        GIF = 0x03,

        MP4 = 0x04,

        /// <summary>
        /// 0xff lies outside the 0 to 4 range of the known types.
        /// </summary>
        Unknown = 0xff
    }


    public enum PhotoExtrasIdentifier : byte
    {
        Directory = 0x01,

        FileName = 0x02,

        FileSize = 0x03,

        Number4 = 0x04,

        Number5 = 0x05,

        Number6 = 0x06,

        Number7 = 0x07,

        Number8 = 0x08,

        Number9 = 0x09,

        Orientation = 0x0a,

        Number11 = 0x0b,

        Number12 = 0x0c,

        Number13 = 0x0d,
    }

    public enum PhotoObjectCreationError : byte
    {
        /// <summary>
        /// Only None is zero, so any nonzero value signals an error.
        /// </summary>
        None = 0,

        ImageSizeDetection = 1,

        NotSupportedOSVersion = 2,

        ErrorOnPhotoSerialize = 3,

        ErrorOnPhotoExtrasSerialize = 4,

        NoSequences = 5,

        UnknownException = 6,

        ErrorOnPhotoSequenceSerialize = 7

        , FileUploadError = 8,

        ErrorOnUploadDatabase = 9
    }
}
