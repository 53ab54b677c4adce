/*
 * Enum of media formats used by Photo; no member has an explicit value, so each number follows its
 * position and inserting a member shifts the later ones.
 */
using System.Runtime.Serialization;

namespace Evrefen.Shared.Data
{
    [DataContract]
    public enum MediaType
    {
        [EnumMember]
        Mpg, 

        [EnumMember]
        Mov, 

        [EnumMember]
        Png, 

        [EnumMember]
        Jpeg, 

        [EnumMember]
        M4a, 

        [EnumMember]
        M4r,

        [EnumMember]
        MP3, 

        [EnumMember]
        Aac,

        [EnumMember]
        MP4
    }
}
