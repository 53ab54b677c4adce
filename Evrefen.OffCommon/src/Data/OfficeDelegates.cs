/*
 * Delegate types for callbacks that pass add-ins, folder lists, security data or single flag and
 * level values between the Office parts.
 */
using Microsoft.Win32;

namespace Evrefen.OffCommon.Data
{
	public delegate void AddinHandler(Addin addin);
	public delegate void AddinsHandler(AddinCollection addCol);
	/// <summary>
	/// Returns bool, unlike most here, so the caller gets an answer back.
	/// </summary>
	public delegate bool DisabledElementsHandler(bool disabledItems, bool documentRecovery, bool startupItems);
	public delegate void EnabledHandler(bool Value);
	public delegate void ExtentedSecurityHandler(bool Value);
	public delegate void FoldersHandler(FolderCollection folderCollection);
	public delegate void RegisterNewHandler(bool delUserSettings);
	public delegate void SecurityDataHandler(SecurityDatas secDatas);
	public delegate void SecurityHandler(byte Value);
	public delegate bool StandardSettingsHandler();
}
namespace Evrefen.OffCommon
{
	public delegate void ShowControlHandler(byte Value);
}
