/*
 * Event data pairing an item's current name with its proposed new name. Both properties stay
 * writable after construction.
 */
using System;

namespace Evrefen.IPhoneLib
{
	public class RenamingEventArgs : EventArgs
	{
		public string NewName {get; set;}
		public string CurrentName {get; set;}
		public RenamingEventArgs(string currentName, string newName)
		{
			CurrentName = currentName;
			NewName = newName;
		}
	}
}
