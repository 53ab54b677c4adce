using System;
using System.Text;

namespace Evrefen.Shared.Net
{
    /// <summary>
    /// Settings shared by the socket servers and transfers: timeout, text encoding and the size of
    /// one body block read from a socket.
    /// </summary>
    public abstract class ServerBase
    {
        public TimeSpan Timeout { get; set; } = Defaults.Timeout;

        public Encoding TransferEncoding { get; set; } = Encoding.UTF8;

        public int BodyBufferSize { get; } = 4096;
    }
}
