/*
 * Message contract asking for one job's data, with the job id and device id both in the body.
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
