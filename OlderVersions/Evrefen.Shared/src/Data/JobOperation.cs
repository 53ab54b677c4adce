/*
 * Byte-backed enum saying whether a job creates, updates or deletes; New is 0, Update 1, Delete 2.
 */
using System;
using System.Runtime.Serialization;

namespace Evrefen.Shared.Data
{
    [Serializable, DataContract]
    public enum JobOperation : byte
    {
        [EnumMember]
        New, 

        [EnumMember]
        Update,

        [EnumMember]
        Delete
    }
}
