using System;

namespace Evrefen.Outlook
{
	/// <summary>
	/// Which way the menu moves: Forward to the previous entry, otherwise to the next.
	/// </summary>
	internal class NavigateEventArgs : EventArgs
	{
		internal bool Forward { get; private set; }

		internal NavigateEventArgs(bool forward)
		{
			Forward = forward;
		}
	}
}
