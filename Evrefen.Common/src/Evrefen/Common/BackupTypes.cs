/*
 * Lists the backup formats or modes, each stored in a byte.
 */
using System.Xml.Serialization;
using Evrefen.Common;

namespace Evrefen.Common
{
	public enum BackupTypes : byte
	{
		XmlFormat,
		RegeditFormat,
		None,
		Normal
	}
}
