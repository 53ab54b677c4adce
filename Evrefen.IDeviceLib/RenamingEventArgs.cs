/*
 * Carries the current name and the proposed new name for a rename event; the constructor sets
 * both, and either can be changed later through its public setter.
 */
using System;
using Evrefen.Common;
using Evrefen.Common.RegistryLib;
using Microsoft.Win32;
using System.Windows.Forms;

namespace Evrefen.IDeviceLib
{
    public class RenamingEventArgs : EventArgs
    {
        public string NewName { get; set; }
        public string CurrentName { get; set; }

        public RenamingEventArgs(string currentName, string newName)
        {
            CurrentName = currentName;
            NewName = newName;
        }
    }
}
