/*
 * Defines small serializable enumerations for help file formats, serialization formats, restore
 * point event and type codes, and shutdown reason flags.
 */
using System;

namespace Evrefen.Common
{
	[Serializable]
	public enum HelpfileFormat : byte
	{
		PDF,
		CHM
	}
	[Serializable]
	public enum SerializedFormats : byte
	{
		Binary,
		Document,
		/// <summary>
		/// Xml has the same value as Document, so the two names compare equal.
		/// </summary>
		Xml = Document
	}

	[Serializable]
	public enum RestorePointEventType : byte
	{
		BEGIN_SYSTEM_CHANGE = 100,
		END_SYSTEM_CHANGE = 101,
		BEGIN_NESTED_SYSTEM_CHANGE = 102,
		END_NESTED_SYSTEM_CHANGE = 103,
	}
	[Serializable]
	public enum RestorePointType : byte
	{
		APPLICATION_INSTALL = 0,
		APPLICATION_UNINSTALL = 1,
		DEVICE_DRIVER_INSTALL = 10,
		MODIFY_SETTINGS = 12,
		/// <summary>
		/// This alias has the same value, 12, as MODIFY_SETTINGS.
		/// </summary>
		ModifySettings = MODIFY_SETTINGS,
		CANCELLED_OPERATION = 13,
	}

	[Serializable]
	public enum ShutdownReasonFlags : uint
	{
		Hardware = 0x00010000,
		LegacyAPI = 0x00070000,
		Other = 0x00000000,
		Power = 0x00060000,
		Software = 0x00030000,
		System = 0x00050000,
		Application = 0x00040000,
		OperationSystem = 0x00020000
	}
}
