/*
 * Event data holding a numeric error code and its text description, both fixed when constructed.
 */
using System;

namespace Evrefen.IPhoneExplorer.Media
{
    public class MCIErrorEventArgs : EventArgs
    {
        public readonly long ErrorCode;
        public readonly string ErrorDescription;

        public MCIErrorEventArgs(long err, string errorDescription)
        {
            ErrorCode = err;
            ErrorDescription = errorDescription;
        }
    }
}
