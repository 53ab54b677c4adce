using System;
using System.IO;

namespace Evrefen.Common
{
	/// <summary>
	/// A mapped network drive of this computer.
	/// </summary>
	[Serializable]
	public class NetworkConnection : LogicalDisk
	{
		public NetworkConnection(DriveInfo drive)
			: base(drive)
		{
		}
	}
}
