/*
 * Streamed message: the body is only the data stream, so Job metadata travels in a header the
 * receiver must understand.
 */
using System.IO;
using System.ServiceModel;

namespace Evrefen.Shared.Data
{
    [MessageContract]
    public class SendJobRequest
    {
        [MessageBodyMember(Order = 0)]
        public Stream Data { get; set; }

        [MessageHeader(MustUnderstand = true)]
        public Job Job { get; set; }
    }
}
