/*
 * Describes a read-only view of one drive: its letter, names, type, readiness and optional total
 * size.
 */
using System;
using System.IO;

namespace Evrefen.Common
{
	public interface IDriveInfo
	{
		string Caption { get; }
		char DriveLetter { get; }
		string Name { get; }
		string Description { get; }
		DriveType Type { get; }
		UInt64? TotalSize { get; }
		bool IsReady { get; }
		string VolumeName { get; }
	}
}
