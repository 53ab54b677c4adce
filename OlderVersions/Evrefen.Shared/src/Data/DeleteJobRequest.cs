/*
 * Device identification plus the ids of the jobs to delete, sent as one data contract.
 */
using System;
using System.Runtime.Serialization;

namespace Evrefen.Shared.Data
{
    [Serializable, DataContract]
    public class DeleteJobRequest : DeviceIdent
    {
        [DataMember]
        public int[] JobIds { get; set; }
    }
}
