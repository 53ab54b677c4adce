using Microsoft.Win32;

namespace Evrefen.Outlook.Data
{
	/// <summary>
	/// One mail account of an Outlook profile, as read from the profile's registry key. The last
	/// entry the reader adds carries only LoadDefaultProfile (the "pick logon profile" option).
	/// </summary>
	internal class EMail
	{
		internal string Profile { get; set; }
		internal string Name { get; set; }
		internal string Account { get; set; }
		internal string EMailAddress { get; set; }
		internal string POP3Server { get; set; }
		internal string SMTPServer { get; set; }
		/// <summary>
		/// Registry key the account was read from; export and import work on it.
		/// </summary>
		internal RegistryKey MainKey { get; set; }
		internal string SubKey { get; set; }
		internal bool DoBackup { get; set; }
		internal bool LoadDefaultProfile { get; set; }
	}
}
