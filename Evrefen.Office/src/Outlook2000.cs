using System;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using TraceLevel = System.Diagnostics.TraceLevel;

using Evrefen.Common;
using Evrefen.Common.RegistryLib;
using Evrefen.Office.Data;
using Evrefen.Office.Helper;

namespace Evrefen.Office
{
	/// <summary>
	/// Outlook support for major version 9 and later. Add-ins and security are read lazily, then
	/// cached until Reload or a change event clears them.
	/// </summary>
	public class Outlook2000 : Outlook97, IAddinSupport, ISecuritySupport, IRepairWithInstallerSupport, IRepairSupport, IOutlookBaseSupport, IOutlookJournalSupport
	{
		#region Constants

		internal const string PSTREPAIRTOOL = "SCANPST.EXE";
		internal const string OSTREPAIRTOOL = "SCANOST.EXE";

		#endregion

		#region Static fields

		#endregion

		#region Fields

		private Addin[] _addins;
		private Security _security;

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="Outlook2000"/> class.
		/// </summary>
		public Outlook2000()
        {
			// Both constructors reject a major version below 9 or a reader for another product, so
			// later members can rely on both.
			if (base.Version.Major < 9 || base.VersionReader.Product != OfficeProducts.Outlook)
				throw new NotSupportedException(String.Format(strings.T90018, GetType().Name, System.Enum.GetName(typeof(OfficeProducts), OfficeProducts.Outlook), 9));

			SetSupportedProperties();
		}

		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="Outlook2000"/> class.
		/// </summary>
		public Outlook2000(OfficeVersionReader versionReader)
            : base(versionReader)
        {
			if (base.Version.Major < 9 || base.VersionReader.Product != OfficeProducts.Outlook)
				throw new NotSupportedException(String.Format(strings.T90018, GetType().Name, System.Enum.GetName(typeof(OfficeProducts), OfficeProducts.Outlook), 9));

			SetSupportedProperties();
        }
		/// <summary>
		/// Releases unmanaged resources and performs other cleanup operations before the
		/// <see cref="Outlook2000"/> is reclaimed by garbage collection.
		/// </summary>
		~Outlook2000()
        {
            // The finalizer runs the full Dispose, so Reload and the base cleanup also run on the
            // finalizer thread.
            Dispose();
        }

        #endregion

        #region Properties

        #region IAddinSupport Member

        /// <summary>
		/// Gets the addins.
		/// </summary>
		/// <value>The addins.</value>
		public virtual Addin[] Addins
        {
			get
			{
				// The cache is filled on first access. The COM add-in reader gets Addin_Changed,
				// which nulls the cache so the next access reads the registry again.
				if (_addins == null)
					_addins = GetAddins();
				return _addins;
			}
		}

		#endregion

		#region ISecuritySupport Member

		/// <summary>
		/// Gets the security.
		/// </summary>
		/// <value>The security.</value>
		public virtual Security Security
		{
			get
			{
				// If GetSecurity throws, it returns null and nothing is cached, so every later
				// access tries the read again.
				if (_security == null)
					_security = GetSecurity();
				return _security;
			}
		}
		#endregion

		#region Outlook Member

		/// <summary>
		/// Gets or sets a value indicating whether to use Exchange server security.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if use Exchange server security; otherwise, <c>false</c>.
		/// </value>
		public virtual bool UseExchangeServerSecurity
        {
			// Each access reads or writes the registry directly. The value is never cached.
			get { return GetExchangeSecurity(); }
			set { SetExchangeSecurity(value); }
		}

		/// <summary>
		/// Gets the E-mails.
		/// </summary>
		/// <value>The E-mails.</value>
		public EMail[] EMails
        {
			get { return EMail.Read(this); }
		}

		/// <summary>
		/// Gets the PST files.
		/// </summary>
		/// <value>The PST files.</value>
		public PSTFile[] PSTFiles
        {
			get { return PSTFile.Read(this); }
		}

		/// <summary>
		/// Gets the signatures.
		/// </summary>
		/// <value>The signatures.</value>
		public Signature[] Signatures
        {
			get { return Signature.Read(this); }
		}
		#endregion

        #region IRepairSupport Member

        /// <summary>
        /// Indicates if there is a MS Exchange account.
        /// </summary>
        public bool ExistsExchangeAccount
        {
            get
            {
                // This reads the values of one fixed MAPI profile key. A missing key, or one with
                // no values, gives false.
                RegKeyList keys = RegFunctions.GetRegistryValues(Registry.CurrentUser, @"Software\Microsoft\Windows NT\CurrentVersion\Windows Messaging Subsystem\Profiles\Outlook\13dbb0c8aa05101a9bb000aa002fc45a", false, false);
                bool exists = false;
                if (keys != null && keys.Count > 0)
                {
                    foreach (RegKey key in keys)
                    {
                        if (key.KeyName != null)
                        {
                            //MAPI Exchange server entry
                            if (key.KeyName.Equals("001e6602", StringComparison.InvariantCultureIgnoreCase) ||
                                key.KeyName.Equals("001e6608", StringComparison.InvariantCultureIgnoreCase))
                            {
                                // A match on either server value name counts only if its text
                                // contains "exchange", compared case-insensitively.
                                if (key.KeyValue != null && key.KeyValue.ToString().IndexOf("exchange", StringComparison.InvariantCultureIgnoreCase) > -1)
                                {
                                    exists = true;
                                    break;
                                }
                            }
                            // A binary value counts when its text form ends in ".ost". A local
                            // offline folder file implies an Exchange account.
                            if (key.ValueType == RegistryValueKind.Binary)
                            {
                                //OST folders
                                if (key.KeyValue != null)
                                {
                                    string buf = Evrefen.Common.RegistryLib.RegistryFunctions.ConvertByteArray2Text((key.KeyValue as byte[]));
                                    if (buf != null && buf.Trim().EndsWith(".ost", StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        exists = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                return exists;
            }
        }

        #endregion

        #endregion

        #region Methods

        #region Public

        /// <summary>
		/// Releases unmanaged and - optionally - managed resources
		/// </summary>
		
		public override void Dispose()
        {
            // Reload runs first, so the cached arrays are cleared while the base object is still
            // usable.
            Reload();
            base.Dispose();
        }

        /// <summary>
        /// Reloads this instance.
        /// </summary>
        public override void Reload()
        {
            // The array is cleared before the reference is dropped, so callers still holding it
            // see null entries rather than stale add-ins.
            if (_addins != null)
				Array.Clear(_addins, 0, _addins.Length);
			_addins = null;
			_security = null;

			base.Reload();

			// The base Reload may reset the feature flags, so the flags for this class are applied
			// again afterwards.
			SetSupportedProperties();
		}

		/// <summary>
		/// Sets the supported properties.
		/// </summary>
		protected internal override void SetSupportedProperties()
        {
			base.SetSupportedProperties();

			// OutlookAddressBar is set after SetProperties, so the general feature set cannot
			// overwrite it.
			SetProperties(new SupportedFeatures(true, false, true, false, true, true, false));

			RepairSupport.OutlookAddressBar = true;
		}

		#region IAddinSupport Member

		/// <summary>
		/// Gets the addins.
		/// </summary>
		/// <returns></returns>
		protected virtual Addin[] GetAddins()
        {
			string subKey = @"Software\Microsoft\Office\Outlook\Addins";

			return GetCOMAddins(subKey, new EventHandler(Addin_Changed));
		}
		#endregion

		#region ISecuritySupport Member

		protected virtual Security GetSecurity()
        {
			try
			{
				// Security.Read is assumed to return an object. Saved clears the cache so the next
				// access reads the settings again. High, middle and low levels are all offered
				// here.
				_security = Security.Read(this);
				_security.Saved += new EventHandler(Security_Changed);
				_security.HighSupport = true;
				_security.MiddleSupport = true;
				_security.LowSupport = true;
				
			}
			catch (Exception ex)
			{
				Trace.WriteLine(null, TraceLevel.Error, ex);
			}
			return _security;
		}
		#endregion

		#region IRepairSupport Member

		/// <summary>
		/// Returns true only when every file deletion and the registry deletion succeeded; any
		/// exception gives false.
		/// </summary>
		public override bool Repair(RepairOptions options)
        {
			bool ret = true;
			RegKeyList keys = null;
			try
			{
				if (options.FactorySettings)
				{
					// Factory settings delete every value under the settings path and all three
					// per-user files, whatever the other options say.
					keys = RegFunctions.GetRegistryValues(Registry.CurrentUser, RegistrySettingsPath, true, true);
					ret &= DeleteOUTCMDFile();
					ret &= DeleteFAVFile();
					ret &= DeleteNickFile();
				}
				else
				{
					if (options.Options)
						keys = RegFunctions.GetRegistryValues(Registry.CurrentUser, RegistrySettingsPath + @"\Options", true, true);
					if (options.Toolbars)
						ret &= DeleteOUTCMDFile();

					if (options.OutlookAddressBar)
						ret &= DeleteNickFile();

					if (options.OutlookBar)
						ret &= DeleteFAVFile();
				}
				// Without a registry option no keys were collected, and only the files count.
				if (keys != null)
					ret &= RegFunctions.DelRegistrySubKeys(keys, true);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(null, TraceLevel.Error, ex);
				ret = false;
			}
			finally
			{
				// The key list is disposed in every case, including after an exception.
				if (keys != null) keys.Dispose();
				keys = null;
			}
			return ret;
		}

		public bool RepairWithInstaller(bool delUserSettings)
        {
			// A Major of 8 cannot reach this point, because the constructors already reject any
			// version below 9.
			if (Version.Major == 8)
				throw new NotSupportedException(String.Format(strings.T90002, VersionReader.AppName));

			return Helper.RepairWithInstaller.Start(this, delUserSettings);
		}
		#endregion

		#endregion

		#region Internal

		/// <summary>
		/// Gets a value indicating whether [use exchange security].
		/// </summary>
		/// <value>
		///    <c>true</c> if [use exchange security]; otherwise, <c>false</c>.
		/// </value>
		internal bool GetExchangeSecurity()
        {
			bool exchangeSecurity = false;
			object value = null;
			try
			{
				value = RegFunctions.GetRegistryValue(Registry.CurrentUser, @"Software\Policies\Microsoft\Security", "CheckAdminSettings");
				if (value != null)
				{
					try
					{
						// Only the value 2 means Exchange security. A value that cannot be
						// converted is swallowed and counts as off.
						if (Convert.ToInt32(value) == 2)
							exchangeSecurity = true;
					}
					catch { }
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(null, TraceLevel.Error, ex);
			}

			return exchangeSecurity;
		}

		/// <summary>
		/// Sets the exchange security.
		/// </summary>
		/// <param name="useExchangeSecurity">if set to <c>true</c> then [use exchange security].</param>
		internal void SetExchangeSecurity(bool useExchangeSecurity)
        {
			// Turning this off deletes the value instead of writing another number, which matches
			// the read side, where anything except 2 counts as off.
			if (useExchangeSecurity)
				RegFunctions.SetRegistryValue(Registry.CurrentUser, @"Software\Policies\Microsoft\Security", "CheckAdminSettings", 2);
			else
				RegFunctions.DelRegistryValue(Registry.CurrentUser, @"Software\Policies\Microsoft\Security", "CheckAdminSettings");
		}

		/// <summary>
		/// Starts the PST repair tool.
		/// </summary>
		
		public virtual void StartPSTRepairTool()
        {
			// The folder under Common Program Files is named after the installed UI language's LCID,
			// and its subfolder depends on whether the system is NT-based or a 9x system.
			if (WinVer.IsNT)
				StartPSTOSTRepairTool(PSTREPAIRTOOL, Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles) + @"\System\MAPI\" + System.Globalization.CultureInfo.InstalledUICulture.LCID + @"\NT");
			else
				StartPSTOSTRepairTool(PSTREPAIRTOOL, Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles) + @"\System\MAPI\" + System.Globalization.CultureInfo.InstalledUICulture.LCID + @"\95");
		}

		/// <summary>
		/// Starts the OST repair tool.
		/// </summary>
		
		public virtual void StartOSTRepairTool()
        {
			if (WinVer.IsNT)
				StartPSTOSTRepairTool(OSTREPAIRTOOL, Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles) + @"\System\MAPI\" + System.Globalization.CultureInfo.InstalledUICulture.LCID + @"\NT");
			else
				StartPSTOSTRepairTool(OSTREPAIRTOOL, Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles) + @"\System\MAPI\" + System.Globalization.CultureInfo.InstalledUICulture.LCID + @"\95");
		}

		/// <summary>
		/// Starts the pst or ost repair tool.
		/// </summary>
		/// <param name="repairApp">The repair app.</param>
		/// <param name="toolPath">The tool path.</param>
		internal void StartPSTOSTRepairTool(string repairApp, string toolPath)
        {
			// Looks in the given folder first, then falls back to the registry. Throws
			// FileNotFoundException if neither finds the tool.
			string repairTool = null;
			RegKeyList regKeys = null;
			bool isFileFound = false;
			object value = null;
			try
			{
				// A trailing backslash is added so that toolPath and repairApp can be joined by
				// simple concatenation.
				if (toolPath != null && !toolPath.EndsWith(@"\"))
					toolPath += @"\";

				if (File.Exists(toolPath + repairApp))
				{
					Processing.ProgramStart(repairApp, toolPath);
					return;
				}
				if (WinVer.IsNT)
				{
					regKeys = RegFunctions.GetRegistryValues(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\SharedDlls", false, true);
					// On NT, the first SharedDlls value whose name contains the tool name is used
					// as the full path. Its existence on disk is not checked.
					foreach (RegKey key in regKeys)
					{
						if (key.KeyName != null && key.KeyName.IndexOf(repairApp, StringComparison.InvariantCultureIgnoreCase) != -1)
						{
							repairTool = key.KeyName;
							isFileFound = true;
							break;
						}
					}
				}
				else
				{
					// On 9x, the folder holding the help file registered for the tool is taken as
					// the tool's folder. The file must exist there.
					value = RegFunctions.GetRegistryValue(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\Help", "scanpst.hlp");
					if (value != null)
					{
						repairTool = value.ToString();
						// Appends a backslash unless the path already ends in one.
						if (repairTool.LastIndexOf(@"\") < repairTool.Length - 1)
							repairTool += @"\";
						repairTool += repairApp;
						if (File.Exists(repairTool))
							isFileFound = true;
					}
				}

				if (!isFileFound)
					throw new FileNotFoundException(String.Format(strings.T90019, repairApp));

				Processing.ProgramStart(repairTool);
			}
			finally
			{
				// Cleared in finally so the list is released even when the FileNotFoundException
				// is thrown.
				if (regKeys != null)
					regKeys.Clear();
				regKeys = null;
			}
		}

		/// <summary>
		/// Deletes the fav file.
		/// </summary>
		/// <returns></returns>
		protected virtual bool DeleteFAVFile()
        {
			// Directory.GetFiles throws if the Outlook data folder is missing. Repair catches that
			// and returns false.
			string[] files = Directory.GetFiles(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Microsoft\Outlook", "*.fav");
			return FileFunctions.Delete(files, true);
		}

		/// <summary>
		/// Deletes the OUTCMD file.
		/// </summary>
		/// <returns></returns>
		protected virtual bool DeleteOUTCMDFile()
        {
			return FileFunctions.Delete(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Microsoft\Outlook\outcmd.dat", true);
		}

		/// <summary>
		/// Deletes the OUTLOOK ADDRESSBAR file.
		/// </summary>
		/// <returns></returns>
		private bool DeleteNickFile()
        {
			string[] files = Directory.GetFiles(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Microsoft\Outlook", "*.nick");
			return FileFunctions.Delete(files, true);
		}

		#region Data

		#region Addin
		protected internal void Addin_Changed(object sender, EventArgs e)
        {
			_addins = null;
		}
		#endregion

		#region Security
		protected internal void Security_Changed(object sender, EventArgs e)
        {
			_security = null;
			// The settings are read again, and the later versions set their security options on them.
			SetSupportedProperties();
		}
		#endregion
		#endregion

		#endregion

		#endregion
	}
}
