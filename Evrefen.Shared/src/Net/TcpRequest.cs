/*
 * Text payload with a string Body, the type ITcpServer processors return.
 */
namespace Evrefen.Shared.Net
{
    public class TcpRequest
    {
        public string Body { get; set; }

        public TcpRequest()
        {

        }
    }
}
