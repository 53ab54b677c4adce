using System;
using Microsoft.Win32;

namespace Evrefen.RegistryScan.Data
{
	/// <summary>
	/// One faulty registry entry found by a check: where it is, what it holds, the scan target
	/// (category text) that found it and whether it is marked for deletion.
	/// </summary>
	public class RegKeyError
	{
		public RegistryKey MainKey { get; set; }

		public string SubKey { get; set; }

		public string KeyName { get; set; }

		public object KeyValue { get; set; }

		public Type KeyType { get; set; }

		public string KeyTarget { get; set; }

		public bool Delete { get; set; }
	}
}
