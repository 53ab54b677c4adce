/*
 * Serializable media item with a title, its MediaType format and the raw bytes; Video inherits it
 * unchanged.
 */
using System;
using System.Runtime.Serialization;

namespace Evrefen.Shared.Data
{
    [Serializable, DataContract]
    public class Photo
    {
        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public MediaType Type { get; set; }

        [DataMember]
        public byte[] Data { get; set; }
    }
}
