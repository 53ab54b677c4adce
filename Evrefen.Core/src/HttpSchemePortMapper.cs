// ReSharper disable InconsistentNaming

namespace Evrefen.Core
{
    /// <summary>
    /// HTTPS://en.wikipedia.org/wiki/List_of_TCP_and_UDP_port_numbers
    /// </summary>
    public static class HttpSchemePortMapper
    {
        /// <summary>
        /// Matching is case-sensitive, so "HTTPS" gets 80, not 443.
        /// </summary>
        public static int Get(string scheme)
        {
            if (scheme == null)
            {
                return 80;
            }

            switch (scheme)
            {
                case "ftp":
                    return 21;

                case "sftp":
                    return 22;

                // Secure web sockets share port 443 with https.
                case "wss":
                case "https":
                    return 443;

                // Any unlisted scheme, such as http or ws, maps to 80.
                default:
                    return 80;
            }
        }

        /// <summary>
        /// Reverse lookup from port to scheme; 443 gives https, never wss, so the two methods are
        /// not fully inverse.
        /// </summary>
        public static string Get(int port)
        {
            switch (port)
            {
                case 21:
                    return "ftp";

                case 22:
                    return "sftp";

                case 443:
                    return "https";

                case 80:
                    return "http";

                // Callers must handle null for ports outside the four listed.
                default:
                    return null;
            }
        }
    }
}
