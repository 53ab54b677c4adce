/*
 * Event data giving bytes read and total length; for example, 250 of 1000 means 25 percent done.
 */
using System;

namespace System.IO
{
    public class ProgressChangedEventArgs : EventArgs
    {
        public long BytesRead { get; set; }

        public long Length { get; set; }

        public ProgressChangedEventArgs(long bytesRead, long length)
        {
            BytesRead = bytesRead;
            Length = length;
        }
    }
}
