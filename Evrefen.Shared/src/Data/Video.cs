/*
 * Photo subtype that adds no members and marks a payload as video by its type.
 */
using System.Runtime.Serialization;

namespace Evrefen.Shared.Data
{     
    [DataContract]
    public class Video : Photo
    {       
    }
}
