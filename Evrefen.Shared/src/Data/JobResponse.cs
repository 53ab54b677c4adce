/*
 * SimpleResponse that also carries a job list and a stream.
 */
using System.IO;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Evrefen.Shared.Data
{
    [DataContract]
    public class JobResponse: SimpleResponse
    {
        [DataMember]
        public Job[] Jobs { get; set;}

        [MessageBodyMember(Order = 1)]
        public Stream JobsStream { get; set; }

        public JobResponse()
        {
            // Starts as an empty array, so Jobs can be enumerated without a null check.
            Jobs = new Job[0];
        }
    }  
}
