/*
 * Media formats for Photo and Video, each with a fixed numeric value. Data contract enums travel
 * by member name, so renaming a member changes the wire form.
 */
using System.Runtime.Serialization;

namespace Evrefen.Shared.Data
{
    [DataContract]
    public enum MediaType
    {
        [EnumMember]
        Mpg = 0,

        [EnumMember]
        Mov = 1,

        [EnumMember]
        Png = 2,

        [EnumMember]
        Jpeg = 3,

        [EnumMember]
        M4a = 4,

        [EnumMember]
        M4r = 5,

        [EnumMember]
        MP3 = 6,

        [EnumMember]
        Aac = 7,

        [EnumMember]
        MP4 = 8,

        [EnumMember]
        Gif = 9,

        [EnumMember]
        Heic = 10,

        [EnumMember]
        Hevc = 11
    }
}
