using System;

namespace Evrefen.IPhoneLib
{
    /// <summary>
    /// Provides information about a rename of an object by the properties 'CurrentName' and 'NewName'.
    /// </summary>
    public class RenamingEventArgs : EventArgs
    {
        /// <summary>
        /// Both names are settable, so a handler can read and change them after construction.
        /// </summary>
        public string NewName { get; set; }
        public string CurrentName { get; set; }

        /// <summary>
        /// Initializes a new instance of the RenamingEventArgs class.
        /// </summary>
        /// <param name="currentName">The current name of the notified object.</param>
        /// <param name="newName">The new name of the notified object.</param>
        public RenamingEventArgs(string currentName, string newName)
        {
            // Stored as given, without validation; either name may be null or empty.
            this.CurrentName = currentName;
            this.NewName = newName;
        }
    }
}
