using System;
using System.Collections.Generic;

namespace Evrefen.Common
{
	/// <summary>
	/// Drives looked up by name: "C", "C:" and "C:\" all find drive C.
	/// </summary>
	[Serializable]
	public class DriveCollection<T> : List<T> where T : IDriveInfo
	{
		public T this[string drive]
		{
			get { return Find(drive); }
		}

		public T Find(string drive)
		{
			if (string.IsNullOrEmpty(drive))
				return default(T);
			string caption = drive.TrimEnd('\\', '/');
			return Find(d => string.Equals(d.Name.TrimEnd('\\', '/'), caption, StringComparison.InvariantCultureIgnoreCase)
				|| (caption.Length == 1 && char.ToUpperInvariant(caption[0]) == d.DriveLetter));
		}

		public bool Contains(string drive)
		{
			return Find(drive) != null;
		}
	}
}
