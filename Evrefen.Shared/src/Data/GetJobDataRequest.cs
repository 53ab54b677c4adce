/*
 * WCF message contract whose body pairs a job id with a device id.
 */
using System.ServiceModel;

namespace Evrefen.Shared.Data
{
    [MessageContract]
    public class GetJobDataRequest
    {
        [MessageBodyMember]
        public int JobId { get; set; }

        [MessageBodyMember]
        public string UniqueIManagerId { get; set; }
    }
}
