using System;
using System.Collections;

namespace Evrefen.RegistryScan.Data
{
	/// <summary>
	/// The faulty entries of a scan, in the order found; positions are the indexes the error
	/// list keeps in its hidden column.
	/// </summary>
	public class RegKeyErrorCollection : CollectionBase, IDisposable
	{
		public RegKeyError this[int index]
		{
			get { return (RegKeyError)List[index]; }
			set { List[index] = value; }
		}

		public int Add(RegKeyError regKeyError)
		{
			return List.Add(regKeyError);
		}

		/// <summary>
		/// Writes a changed entry back in its place.
		/// </summary>
		public void Update(RegKeyError regKeyError)
		{
			int index = List.IndexOf(regKeyError);
			if (index >= 0)
			{
				List[index] = regKeyError;
			}
		}

		public void Dispose()
		{
			Clear();
		}
	}
}
