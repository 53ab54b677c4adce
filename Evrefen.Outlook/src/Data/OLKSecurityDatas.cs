using Evrefen.OffCommon.Data;

namespace Evrefen.Outlook.Data
{
	/// <summary>
	/// The Office security settings with what Outlook adds: its product name and whether it
	/// minimizes to the tray.
	/// </summary>
	internal class OLKSecurityDatas : SecurityDatas
	{
		internal string OfficeProductName { get; set; }
		internal bool MinToTray { get; set; }
	}
}
