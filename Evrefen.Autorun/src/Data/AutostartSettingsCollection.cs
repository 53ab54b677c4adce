using System;
using System.Collections;

namespace Evrefen.Autorun.Data
{
	/// <summary>
	/// Typed collection of autostart entries.
	/// </summary>
	internal class AutostartSettingsCollection : CollectionBase, IDisposable
	{
		/// <summary>
		/// Throws for an index outside 0..Count-1.
		/// </summary>
		internal AutostartSettings this[int index]
		{
			get
			{
				return (AutostartSettings)List[index];
			}
		}

		internal int Add(AutostartSettings autoset)
		{
			return List.Add(autoset);
		}

		internal void Remove(AutostartSettings autoset)
		{
			List.Remove(autoset);
		}

		internal int IndexOf(AutostartSettings autoset)
		{
			return List.IndexOf(autoset);
		}

		/// <summary>
		/// Only empties the list. The entries themselves are not disposed.
		/// </summary>
		public void Dispose()
		{
			Clear();
		}
	}
}
