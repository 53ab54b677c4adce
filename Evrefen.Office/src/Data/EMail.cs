namespace Evrefen.Office.Data
{
	using Microsoft.Win32;
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.IO;
	using System.Xml;
	using Evrefen.Common;

	/// <summary>
	/// A mail account of an Outlook profile (HKCU ...\Windows Messaging Subsystem\Profiles, from
	/// Outlook 2013 on HKCU Software\Microsoft\Office\&lt;version&gt;\Outlook\Profiles).
	/// </summary>
	[Serializable()]
	public class EMail
	{
		internal const string PROFILES_NT = @"Software\Microsoft\Windows NT\CurrentVersion\Windows Messaging Subsystem\Profiles";
		internal const string PROFILES_9X = @"Software\Microsoft\Windows Messaging Subsystem\Profiles";

		#region vars

		string _profile;
		string _subkey;
		string _account;
		string _name;
		string _emailaddress;
		string _pop3server;
		string _imapserver;
		int _imapport;
		bool _imapusessl;
		string _smtpserver;
		int _smtpport;
		bool _isdefaultprofile;

		#endregion

		#region properties

		public string Profile { get { return _profile; } }

		/// <summary>Registry key of the account below HKEY_CURRENT_USER.</summary>
		public string SubKey { get { return _subkey; } }

		public string Account { get { return _account; } }

		/// <summary>Display name of the sender.</summary>
		public string Name { get { return _name; } }

		public string EMailAddress { get { return _emailaddress; } }

		public string POP3Server { get { return _pop3server; } }

		public string IMAPServer { get { return _imapserver; } }

		public int IMAPPort { get { return _imapport; } }

		public bool IMAPUseSSL { get { return _imapusessl; } }

		public string SMTPServer { get { return _smtpserver; } }

		public int SMTPPort { get { return _smtpport; } }

		/// <summary>The account's profile is the one Outlook loads by default.</summary>
		public bool IsDefaultProfile { get { return _isdefaultprofile; } }

		#endregion

		#region Read

		/// <summary>
		/// Key holding the mail profiles of the component's Outlook version.
		/// </summary>
		internal static string GetProfilesKey(IOfficeComponent component)
		{
			// Outlook 2013 (major 15) and later keep profiles per Office version, e.g. major 16
			// gives "Software\Microsoft\Office\16.0\Outlook\Profiles".
			if (component.Version.Major >= 15)
			{
				return string.Format(@"Software\Microsoft\Office\{0}.0\Outlook\Profiles", component.Version.Major);
			}
			return Windows.IsNTOS ? PROFILES_NT : PROFILES_9X;
		}

		/// <summary>
		/// Names of all mail profiles.
		/// </summary>
		public static List<string> GetProfileList(IOfficeComponent component)
		{
			if (component == null)
			{
				throw new NullReferenceException(strings.T90005);
			}
			string[] profiles = component.RegFunctions.GetRegistrySubKeyNames(Registry.CurrentUser, GetProfilesKey(component), false);
			return profiles == null ? new List<string>() : new List<string>(profiles);
		}

		/// <summary>
		/// Reads the mail accounts of all profiles: every entry of a profile that holds an "Account Name".
		/// </summary>
		public static EMail[] Read(IOfficeComponent component)
		{
			List<EMail> emails = new List<EMail>();
			if (component == null)
			{
				throw new NullReferenceException(strings.T90005);
			}
			// Versions below 9 have no readable profiles, so the result is empty.
			if (component.Version.Major < 9)
			{
				return emails.ToArray();
			}
			try
			{
				string profilesKey = GetProfilesKey(component);
				string defaultProfile = PSTFile.ToText(component.RegFunctions.GetRegistryValue(Registry.CurrentUser, profilesKey, "DefaultProfile"));
				foreach (string profile in GetProfileList(component))
				{
					string profileKey = profilesKey + "\\" + profile;
					// A profile or service without subkeys yields null here and is treated as
					// empty.
					foreach (string service in component.RegFunctions.GetRegistrySubKeyNames(Registry.CurrentUser, profileKey, false) ?? new string[0])
					{
						foreach (string entry in component.RegFunctions.GetRegistrySubKeyNames(Registry.CurrentUser, profileKey + "\\" + service, false) ?? new string[0])
						{
							string subKey = profileKey + "\\" + service + "\\" + entry;
							string account = Text(component, subKey, "Account Name");
							// Only entries that have an "Account Name" become accounts. Other
							// service entries are skipped.
							if (account == null)
								continue;
							EMail email = new EMail();
							email._profile = profile;
							email._subkey = subKey;
							email._account = account;
							// A missing text value becomes an empty string, never null.
							email._name = Text(component, subKey, "Display Name") ?? string.Empty;
							email._emailaddress = Text(component, subKey, "Email") ?? string.Empty;
							email._pop3server = Text(component, subKey, "POP3 Server") ?? string.Empty;
							email._imapserver = Text(component, subKey, "IMAP Server") ?? string.Empty;
							email._imapport = Number(component, subKey, "IMAP Port");
							// SSL counts as on only when the value reads exactly 1.
							email._imapusessl = Number(component, subKey, "IMAP Use SSL") == 1;
							email._smtpserver = Text(component, subKey, "SMTP Server") ?? string.Empty;
							email._smtpport = Number(component, subKey, "SMTP Port");
							// Profile names are compared case-insensitively with the
							// DefaultProfile value.
							email._isdefaultprofile = string.Equals(profile, defaultProfile, StringComparison.OrdinalIgnoreCase);
							emails.Add(email);
						}
					}
				}
			}
			catch (Exception exc)
			{
				// Any failure ends reading. The accounts collected up to that point are still
				// returned.
				Evrefen.Common.Trace.WriteLine(null, TraceLevel.Error, exc);
			}
			return emails.ToArray();
		}

		#endregion

		#region Export / Import

		public static bool Export(IOfficeComponent component, List<EMail> emails, string filePath, BackupTypes backupType)
		{
			return Export(component, emails, filePath, false, backupType);
		}

		/// <summary>
		/// Writes the registry keys of the accounts, or with wholeProfile the keys of their whole
		/// profiles, with all values into an xml file.
		/// </summary>
		/// <returns>True if the file was written.</returns>
		public static bool Export(IOfficeComponent component, List<EMail> emails, string filePath, bool wholeProfile, BackupTypes backupType)
		{
			if (component == null)
			{
				throw new NullReferenceException(strings.T90005);
			}
			// Nothing to export returns false, and no file is created.
			if (emails == null || emails.Count == 0 || string.IsNullOrEmpty(filePath))
			{
				return false;
			}
			try
			{
				List<string> keys = new List<string>();
				foreach (EMail email in emails)
				{
					string key = wholeProfile ? GetProfilesKey(component) + "\\" + email.Profile : email.SubKey;
					// With wholeProfile, several accounts of one profile map to the same key. Each
					// key is written only once.
					if (!keys.Contains(key))
						keys.Add(key);
				}
				XmlWriterSettings settings = new XmlWriterSettings();
				settings.Indent = true;
				// An existing file at filePath is overwritten.
				using (XmlWriter writer = XmlWriter.Create(filePath, settings))
				{
					writer.WriteStartElement("registry");
					foreach (string key in keys)
					{
						WriteKey(writer, key);
					}
					writer.WriteEndElement();
				}
				return true;
			}
			catch (Exception exc)
			{
				Evrefen.Common.Trace.WriteLine(null, TraceLevel.Error, exc);
				return false;
			}
		}

		public static bool Import(FileInfo fileInfo, BackupTypes backupType)
		{
			return Import(fileInfo.FullName, backupType);
		}

		/// <summary>
		/// Writes the keys and values of an exported file back into HKEY_CURRENT_USER.
		/// </summary>
		public static bool Import(string filePath, BackupTypes backupType)
		{
			// A missing file throws instead of returning false.
			if (!File.Exists(filePath))
			{
				throw new FileNotFoundException(filePath, filePath);
			}
			XmlDocument doc = new XmlDocument();
			// Keeps Load from resolving external resources referenced by the file.
			doc.XmlResolver = null;
			doc.Load(filePath);
			foreach (XmlElement keyNode in doc.SelectNodes("/registry/key"))
			{
				// Names in the file are relative to HKEY_CURRENT_USER. Missing keys are created.
				using (RegistryKey key = Registry.CurrentUser.CreateSubKey(keyNode.GetAttribute("name")))
				{
					foreach (XmlElement valueNode in keyNode.SelectNodes("value"))
					{
						// The kind is the enum name written by WriteKey. An unknown name throws.
						RegistryValueKind kind = (RegistryValueKind)Enum.Parse(typeof(RegistryValueKind), valueNode.GetAttribute("kind"));
						string text = valueNode.InnerText;
						object value;
						switch (kind)
						{
							case RegistryValueKind.Binary:
								value = Convert.FromBase64String(text);
								break;
							case RegistryValueKind.DWord:
								value = int.Parse(text);
								break;
							case RegistryValueKind.QWord:
								value = long.Parse(text);
								break;
							case RegistryValueKind.MultiString:
								// Export joins multi-string parts with '\n', so the split restores
								// them.
								value = text.Split('\n');
								break;
							default:
								// String and ExpandString are stored as the raw text.
								value = text;
								break;
						}
						key.SetValue(valueNode.GetAttribute("name"), value, kind);
					}
				}
			}
			// Failures throw rather than return false. Values written before a failure stay in the
			// registry.
			return true;
		}

		static void WriteKey(XmlWriter writer, string subKey)
		{
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(subKey))
			{
				// A key that no longer exists is skipped without output.
				if (key == null)
					return;
				writer.WriteStartElement("key");
				writer.WriteAttributeString("name", subKey);
				foreach (string valueName in key.GetValueNames())
				{
					// Keeps %VAR% references unexpanded so ExpandString values are written back as
					// they were stored.
					object value = key.GetValue(valueName, null, RegistryValueOptions.DoNotExpandEnvironmentNames);
					RegistryValueKind kind = key.GetValueKind(valueName);
					writer.WriteStartElement("value");
					writer.WriteAttributeString("name", valueName);
					writer.WriteAttributeString("kind", kind.ToString());
					if (value is byte[])
						writer.WriteString(Convert.ToBase64String((byte[])value));
					else if (value is string[])
						writer.WriteString(string.Join("\n", (string[])value));
					else
						writer.WriteString(Convert.ToString(value));
					writer.WriteEndElement();
				}
				// Each key element is closed before its subkeys are written, so all keys end up as
				// flat siblings under "registry" with full paths. Import reads only /registry/key
				// and depends on this.
				writer.WriteEndElement();
				foreach (string child in key.GetSubKeyNames())
				{
					WriteKey(writer, subKey + "\\" + child);
				}
			}
		}

		#endregion

		static string Text(IOfficeComponent component, string subKey, string valueName)
		{
			return PSTFile.ToText(component.RegFunctions.GetRegistryValue(Registry.CurrentUser, subKey, valueName));
		}

		static int Number(IOfficeComponent component, string subKey, string valueName)
		{
			object value = component.RegFunctions.GetRegistryValue(Registry.CurrentUser, subKey, valueName);
			// A binary value of 4 or more bytes is read from its first four bytes in machine byte
			// order, e.g. E3 03 00 00 gives 995 on Windows.
			if (value is byte[] && ((byte[])value).Length >= 4)
				return BitConverter.ToInt32((byte[])value, 0);
			// A missing or unparsable value gives 0. This includes a binary value shorter than 4
			// bytes.
			int number = 0;
			if (value != null)
				int.TryParse(value.ToString(), out number);
			return number;
		}

		public override string ToString()
		{
			return string.Format("{0}; {1}; {2}", _profile, _account, _emailaddress);
		}
	}
}
