/*
 * Serializable wrapper around raw image bytes, used for Person.Image.
 */
using System;
using System.Runtime.Serialization;

namespace Evrefen.Shared.Data
{
    [Serializable]
    [DataContract]
    public class Image
    {
        [DataMember]
        public byte[] Data {get;set;}
    }
}
