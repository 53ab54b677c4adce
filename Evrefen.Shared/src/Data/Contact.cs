/*
 * Contact entry of a Person, serialized through DataContract. PersonID is a plain uint, while ID
 * and LabelNr are nullable and may be absent.
 */
using System;
using System.Runtime.Serialization;

namespace Evrefen.Shared.Data
{
    [Serializable]
    [DataContract]
    public class Contact
    {
        [DataMember]
        public uint? ID { get; set; }

        [DataMember]
        public uint PersonID { get; set; }

        [DataMember]
        public int Property { get; set; }

        [DataMember]
        public int Identifier { get; set; }

        [DataMember]
        public int? LabelNr { get; set; }

        [DataMember]
        public string Address { get; set; }

        [DataMember]
        public string Label { get; set; }

        [DataMember]
        public string LabelType { get; set; }             
    }
}
