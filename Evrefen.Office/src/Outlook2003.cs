using System;
using System.Collections.Generic;
using System.Linq;
using Evrefen.Common;
using Evrefen.Office.Abstract;
using Evrefen.Office.Data;

namespace Evrefen.Office
{
	/// <summary>
	/// Class implementing Office 2003 generic settings for Outlook.
	/// </summary>
	/// <remarks>
	/// The object isolates Outlook VBA security settings when this
	/// is supported, so the macro execution is granted while this
	/// object is alive.
	/// </remarks>
	public class Outlook2003 : Outlook2002
	{
		#region [ Constructor ]
		/// <summary>
		/// Initialize object support for Microsoft Outlook 2003 generic settings.
		/// </summary>
		/// <exception cref="System.NotSupportedException">Office version is too old.</exception>
		public Outlook2003()
		{
			// The check runs after the Outlook2002 constructor. A major version below 11 or a
			// non-Outlook reader throws.
			if (this.Version.Major < 11 || this.VersionReader.Product != OfficeProducts.Outlook)
				throw new System.NotSupportedException(string.Format(strings.T90018, this.GetType().Name, System.Enum.GetName(typeof(OfficeProducts), OfficeProducts.Outlook), 11));
			SetSupportedProperties();
		}
		/// <summary>
		/// Initialize object support for Microsoft Outlook 2003 generic settings.
		/// </summary>
		/// <param name="versionReader">Version reader descriptor.</param>
		/// <exception cref="System.NotSupportedException">Office version is too old.</exception>
		public Outlook2003(OfficeVersionReader versionReader) : base(versionReader)
		{
			if (this.Version.Major < 11 || this.VersionReader.Product != OfficeProducts.Outlook)
				throw new System.NotSupportedException(string.Format(strings.T90018, this.GetType().Name, System.Enum.GetName(typeof(OfficeProducts), OfficeProducts.Outlook), 11));
			SetSupportedProperties();
		}
		#endregion
		#region [ Destructor ]
		/// <summary>
		/// Destroy the object and frees all resources.
		/// </summary>
		~Outlook2003()
        {
			Dispose();
        }
		#endregion
		#region [ Public methods ]
		/// <summary>
		/// Starts Microsoft Outlook 2003 PST repair tool.
		/// </summary>
		public override void StartPSTRepairTool()
		{
			// The repair tool is started from the language subfolder under
			// CommonProgramFiles\System\MSMAPI.
			StartPSTOSTRepairTool(PSTREPAIRTOOL, GetMapiToolFolder(PSTREPAIRTOOL));
		}
		/// <summary>
		/// Starts Microsoft Outlook 2003 OST repair tool.
		/// </summary>
		public override void StartOSTRepairTool()
		{
			// The OST tool is looked up the same way as the PST tool.
			StartPSTOSTRepairTool(OSTREPAIRTOOL, GetMapiToolFolder(OSTREPAIRTOOL));
		}
		/// <summary>
		/// Returns the MSMAPI language subfolder that contains the given tool.
		/// </summary>
		private static string GetMapiToolFolder(string tool)
		{
			string root = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonProgramFiles) + "\\System\\MSMAPI";
			string folder = root + "\\" + System.Globalization.CultureInfo.InstalledUICulture.LCID;
			if (System.IO.File.Exists(System.IO.Path.Combine(folder, tool)) || !System.IO.Directory.Exists(root))
				return folder;
			foreach (string dir in System.IO.Directory.GetDirectories(root))
				if (System.IO.File.Exists(System.IO.Path.Combine(dir, tool)))
					return dir;
			return folder;
		}
		/// <summary>
		/// Reload information about Microsoft Outlook and its settings
		/// </summary>
		public override void Reload()
		{
			base.Reload();
			SetSupportedProperties();
		}
		#endregion
		#region [ Protected/internal methods ]
		/// <summary>
		/// Sets the supported properties for this object
		/// </summary>
		protected internal override void SetSupportedProperties()
		{
			//setting the supported properties base on the Microsoft Office Version
			base.SetSupportedProperties();

			// Both flags are set after the base call so they override the 2002 defaults.
			if (this.Security != null)
			{
				this.Security.VeryHighSupport = true;
				this.Security.DontTrustInstalledFilesSupport = true;
			}
		}

		/// <summary>Repairs option settings. </summary>
		/// <param name="options">The options to repair. </param>
		/// <exception cref="System.Exception">Inner exception description.</exception>
		public override bool Repair(RepairOptions options)
		{
			bool ret = false;

			try
			{
				// A null options argument throws inside the try block, so it is logged and returns
				// false.
				if (options.FactorySettings)
				{
					ret = DeleteFAVFile();
				}
				else
				{
					if (options.OutlookBar)
						ret = DeleteFAVFile();
				}
				/* Initiate standard outlook repair */
				ret = base.Repair(options);
			}

			catch (System.Exception ex)
			{
				Evrefen.Common.Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
				ret = false;
			}

			return ret;
		}
		/// <summary>
		/// Deletes xml files in the microsoft user folder on application data
		/// </summary>
		protected override bool DeleteFAVFile()
		{
			Evrefen.Common.Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "XML files");
			List<string> favFiles = new List<string>();
			// There is one favourites file per mail profile, named after the profile.
			List<string> mailBoxes = EMail.GetProfileList(this);
			Evrefen.Common.Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, string.Format("Profiles {0}", mailBoxes.Count));
			foreach (string mb in mailBoxes)
			{

				// For a profile named "Work" this gives "<AppData>\Microsoft\Outlook\Work.xml".
				string favFile = string.Format("{0}\\Microsoft\\Outlook\\{1}.xml", System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), mb);
				Evrefen.Common.Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, favFile);
				// Only files that exist are passed on, so profiles without a file are skipped.
				if (System.IO.File.Exists(favFile))
				{
					favFiles.Add(favFile);
				}
			}
			// With no profiles or no existing files, an empty array is passed to Delete.
			return FileFunctions.Delete(favFiles.ToArray(), true);

		}
		#endregion
    }
}
