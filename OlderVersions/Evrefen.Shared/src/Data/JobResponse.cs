/*
 * Response listing the jobs found, with success state inherited from SimpleResponse; Jobs starts
 * as an empty array, so callers can loop without a null check.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Evrefen.Shared.Data
{
    [DataContract]
    public class JobResponse : SimpleResponse
    {
        [DataMember]
        public Job[] Jobs { get; set; }

        [MessageBodyMember(Order = 1)]
        public System.IO.Stream JobsStream { get; set; }

        public JobResponse()
        {
            Jobs = new Job[0];
        }
    }
}
