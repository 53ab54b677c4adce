/*
 * Default ports and timeouts for the networking code; Communication takes ShakeHandsPort as its
 * default port.
 */
using System;

namespace Evrefen.Shared.Net
{
    public static class Defaults
    {
        public const int ShakeHandsPort = 8000;
        public const int IManagerAlivePort = 8002;
        public const int IDMAlivePort = 8004;
        public const int FileTransferPort = 8010;
        public const int TCPPortMinValue = 1024;
        public const int TCPPortMaxValue = 65534;
        /// <summary>
        /// These are static fields rather than constants, so an assignment changes the value for
        /// every later reader.
        /// </summary>
        public static TimeSpan Timeout = TimeSpan.FromSeconds(30);
        public static TimeSpan AliveTimeout = TimeSpan.FromSeconds(2);
    }
}
