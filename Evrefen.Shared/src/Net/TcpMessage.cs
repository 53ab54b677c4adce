using System.Text;

namespace Evrefen.Shared.Net
{
    /// <summary>
    /// The body of what a peer sent to a TcpServer: the part after the HTTP header when it came as an HTTP request.
    /// </summary>
    internal static class TcpMessage
    {
        internal static string GetBody(TcpResponse response, Encoding encoding)
        {
            var text = encoding.GetString(response?.ReadBytes ?? new byte[0]);
            var headerEnd = text.IndexOf("\r\n\r\n");
            return headerEnd >= 0 ? text.Substring(headerEnd + 4) : text;
        }
    }
}
