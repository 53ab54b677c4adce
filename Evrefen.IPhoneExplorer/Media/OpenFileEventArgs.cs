/*
 * Event data that carries one file name, which is fixed at construction because the field is
 * readonly.
 */
using System;

namespace Evrefen.IPhoneExplorer.Media
{
    public class OpenFileEventArgs : EventArgs
    {
        public readonly string FileName;

        public OpenFileEventArgs(string filename)
        {
            FileName = filename;
        }
    }
}
