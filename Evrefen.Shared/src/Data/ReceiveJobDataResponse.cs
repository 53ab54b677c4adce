/*
 * Message contract whose whole body is a single stream of job data.
 */
using System.IO;
using System.ServiceModel;

namespace Evrefen.Shared.Data
{
    [MessageContract]
    public class ReceiveJobDataResponse
    {
        [MessageBodyMember]
        public Stream JobData { get; set; }
    }
}
