using System;

namespace Evrefen.Common
{
	/// <summary>
	/// The older name of <see cref="Windows"/>; kept so callers written against it keep working.
	/// </summary>
	[Serializable]
	public class GetWindowsVersion : Windows
	{
	}
}
