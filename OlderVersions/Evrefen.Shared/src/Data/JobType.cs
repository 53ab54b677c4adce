/*
 * Enum of job kinds with fixed values 0 to 5, so a stored or sent number keeps its meaning if
 * members are reordered.
 */
using System.Diagnostics.CodeAnalysis;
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
        Note = 5
    }
}
