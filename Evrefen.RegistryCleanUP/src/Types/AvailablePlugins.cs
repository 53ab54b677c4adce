/*
 * Holds the loaded plugins in a typed list built on CollectionBase. Find returns the first entry,
 * in insertion order, whose plugin name or assembly path exactly and case-sensitively equals the
 * argument, or null.
 */
using System;
using System.Collections;

using Evrefen.Common;

namespace Evrefen.RegistryCleanUP.Types
{
	/// <summary>
	/// Summary description for AvailablePlugins.
	/// </summary>
	public class AvailablePlugins : CollectionBase
	{
		public void Add(AvailablePlugin pluginToAdd)
		{
			this.List.Add(pluginToAdd);
		}

		public void Remove(AvailablePlugin pluginToRemove)
		{
			this.List.Remove(pluginToRemove);
		}

		public AvailablePlugin Find(string pluginNameOrPath)
		{
			AvailablePlugin foundPlugin = null; 

			foreach (AvailablePlugin availablePlugin in this.List)
			{
				// Every entry must have a non-null Instance, because Name is read before the path.
				if (availablePlugin.Instance.Name.Equals(pluginNameOrPath) ||
					availablePlugin.AssemblyPath.Equals(pluginNameOrPath))
				{
					foundPlugin = availablePlugin;
					break;
				}
			}

			return foundPlugin;
		}
	}
}
