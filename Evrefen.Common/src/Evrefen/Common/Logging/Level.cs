using System;

namespace Evrefen.Common.Logging
{
	/// <summary>
	/// the logging level
	/// </summary>
	[Obsolete("Please use the new class Evrefen.Common.Trace to log application informations.")]
	public enum Level : byte
	{
		/// <summary>DEBUG - only debug messages will be written in the protokoll file.</summary>
		DEBUG,
		/// <summary>INFO - only info messages will be written in the protokoll file.</summary>
		INFO,
		/// <summary>WARN - only warnings will be written in the protokoll file.</summary>
		WARN,
		/// <summary>ERROR - only errors will be written in the protokoll file.</summary>
		ERROR,
		/// <summary>FATAL - only fatal errors will be written in the protokoll file.</summary>
		FATAL,
		// Nothing is logged: above every level.
		OFF,
		// Everything is logged: the lowest level, same as DEBUG.
		ALL = DEBUG
	}
}
