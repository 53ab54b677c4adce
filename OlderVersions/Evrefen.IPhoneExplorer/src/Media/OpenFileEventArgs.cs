/*
 * Event data carrying one file name, stored as given at construction and unchangeable afterward.
 */
using System;
using Evrefen.IPhoneLib.Tools;

namespace Evrefen.IPhoneExplorer.Media {
    public class OpenFileEventArgs : EventArgs {
        public readonly string FileName;

        public OpenFileEventArgs(string filename) {
            FileName = filename;
        }
    }
}
