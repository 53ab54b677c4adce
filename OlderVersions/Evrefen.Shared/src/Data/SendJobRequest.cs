/*
 * Message contract sending the Job as a required header and its payload as a streamed body.
 */
using System.IO;
using System.ServiceModel;

namespace Evrefen.Shared.Data
{
    [MessageContract]
    public class SendJobRequest
    {
        [MessageHeader(MustUnderstand = true)]
        public Job Job { get; set; }

        [MessageBodyMember(Order = 0)]
        public Stream Data { get; set; }
    }
}
