/*
 * Raw byte payload whose ReadBytes stays null until set, unlike in FileTransferPartial.
 */
namespace Evrefen.Shared.Net
{
    public class TcpResponse
    {
        public byte[] ReadBytes { get; set; }

        public TcpResponse()
        {

        }
    }
}
