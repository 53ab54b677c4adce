using System.Windows.Forms;
using NetFwTypeLib;

namespace Evrefen.Common
{
	public abstract partial class FrameBase
	{
		/// <summary>
		/// Lets this program through the Windows firewall (needs administrator rights).
		/// </summary>
		public bool AuthorizeThisProgram()
		{
			return WindowsFirewall.AuthorizeProgram(InternalProductName, Application.ExecutablePath,
				NET_FW_SCOPE_.NET_FW_SCOPE_ALL, NET_FW_IP_VERSION_.NET_FW_IP_VERSION_ANY);
		}

		/// <summary>
		/// Size with the largest fitting unit; without the unit only the number of bytes.
		/// </summary>
		public string GetFormatedFileSize(long fileSize, bool withUnit)
		{
			return withUnit ? GetFormatedFileSize(fileSize) : fileSize.ToString();
		}
	}
}
