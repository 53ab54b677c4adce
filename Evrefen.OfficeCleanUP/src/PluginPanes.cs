/*
 * ArrayList of NavigationPane items whose string indexer finds a pane by part of its text.
 */
using System;
using System.Collections;
using TD.Eyefinder;
using Evrefen.Controls;

namespace Evrefen.OfficeCleanUP
{
	internal class PluginPanes : ArrayList
	{
		internal PluginPanes()
		{
		}

		internal NavigationPane this[string paneText]
		{
			get
			{
				foreach (NavigationPane pan in this)
				{
					// Case-insensitive substring match where the first pane in list order wins;
					// null when none match.
					if(pan.Text.ToLower().IndexOf(paneText.ToLower())!=-1)
					{
						return pan;
					}
				}
				return null;
			}
		}
	}
}
