/*
 * Serializable data contract wrapping raw image bytes; Person carries one as its picture.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.Serialization;

namespace Evrefen.Shared.Data
{
    [Serializable, DataContract]
    public class Image
    {

        [DataMember]
        public byte[] Data { get; set; }
    }
}
