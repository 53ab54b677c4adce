using System;

namespace Evrefen.Common
{
	/// <summary>
	/// A drive as listed in a drive selection: its display name and its LogicalDisk, or, for a
	/// folder the user chose instead of a drive, no disk and the folder in AlternativeFolder.
	/// </summary>
	[Serializable]
	public class NamedDrive
	{
		public NamedDrive(string name, LogicalDisk logicalDisk)
		{
			Name = name;
			LogicalDisk = logicalDisk;
		}

		/// <summary>
		/// Display name; drive lists bind to it by the name "Name".
		/// </summary>
		public string Name { get; set; }

		public LogicalDisk LogicalDisk { get; private set; }

		public string AlternativeFolder { get; set; }

		public override string ToString()
		{
			return Name;
		}
	}
}
