/*
 * Progress event data placed in the System.IO namespace; BytesRead 512 with Length 2048 means a
 * quarter is done.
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
