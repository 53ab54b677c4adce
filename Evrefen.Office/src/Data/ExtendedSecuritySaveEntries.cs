using System;

using Microsoft.Win32;
using Evrefen.Common;

namespace Evrefen.Office.Data
{
	/// <summary>
	/// Represents the extended security entries to save.
	/// </summary>
	[Serializable()]
	[Flags()]
	public enum ExtendedSecuritySaveEntries
	{
		NoVBA = 1,
		/// <summary>
		/// Each entry has a bit of its own, so a flag test with HasFlag matches only that entry,
		/// and All is 63, the union of all the bits.
		/// </summary>
		CreateVBAProjects = 2,
		LoadVBAProjectsFromText = 4,
		EnableCOMAddIns = 8,
		EventsEnabled = 16,
		Developer = 32,
		All = 63
	}
}
