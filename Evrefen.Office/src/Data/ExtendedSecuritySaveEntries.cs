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
		/// These values overlap: for example CreateVBAProjects is 3, which also includes the NoVBA
		/// bit 1. A flag test with HasFlag can therefore match more than one entry, and All is 63,
		/// the union of all the bits.
		/// </summary>
		CreateVBAProjects = 3,
		LoadVBAProjectsFromText = 6,
		EnableCOMAddIns = 12,
		EventsEnabled = 24,
		Developer = 48,
		All = 63
	}
}
