/*
 * Titled media payload pairing a MediaType with raw bytes; Video reuses the same shape.
 */
using System;
using System.Runtime.Serialization;

namespace Evrefen.Shared.Data
{
    [DataContract]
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
