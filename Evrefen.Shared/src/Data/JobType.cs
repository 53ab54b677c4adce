/*
 * Defines the kinds of data a job carries, as a data-contract enum whose members are each marked
 * for serialization; with no base type given, its underlying type is int.
 */
using System.Runtime.Serialization;

namespace Evrefen.Shared.Data
{
    [DataContract]
    public enum JobType
    {
        [EnumMember]
        Photo = 0,

        [EnumMember]
        Person = 1,

        [EnumMember]
        SMS = 2,

        [EnumMember]
        Calendar = 3,

        [EnumMember]
        Video = 4,

        [EnumMember]
        Note = 5,

        // Kinds of files sent to the phone app (Evrefen.iDeviceManager.Core Net/FileTransfer).
        [EnumMember]
        Image = 6,

        [EnumMember]
        VCard = 7,

        [EnumMember]
        VCalendar = 8,
    }
}
