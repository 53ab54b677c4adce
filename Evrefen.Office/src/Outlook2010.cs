using Microsoft.Win32;
using Evrefen.Common;
using System;
using System.Security.Permissions;

namespace Evrefen.Office
{
	/// <summary>
	/// Component for Outlook at major version 14 or later; the repair tools are started from the
	/// install path.
	/// </summary>
	public class Outlook2010 : Outlook2007
	{
		public override bool IsSearchDownloadPromptDisabled
		{
			get
			{
				object val = RegFunctions.GetRegistryValue(Registry.CurrentUser, @"Software\Microsoft\Office\14.0\Outlook\Search", "DisableSearchDownloadPrompt");
				// Returns true only when the value is nonzero and false when it is missing or 0. A
				// value that is not an int throws InvalidCastException.
				return val == null ? false : (int)val != 0 ? true : false;
			}
			set
			{
				// True stores 1 and false stores 0, which matches the getter.
				RegFunctions.SetRegistryValue(Registry.CurrentUser, @"Software\Microsoft\Office\14.0\Outlook\Search", "DisableSearchDownloadPrompt", value ? 1 : 0);
			}
		}

		public Outlook2010()
		{
			if ((this.Version.Major < 14) ||
				(this.VersionReader.Product != OfficeProducts.Outlook))
			{
				throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name, Enum.GetName(typeof(OfficeProducts), OfficeProducts.Outlook), 14));
			}
		}

		public Outlook2010(OfficeVersionReader versionReader)
			: base(versionReader)
		{
			if ((this.Version.Major < 14) ||
							(this.VersionReader.Product != OfficeProducts.Outlook))
			{
				throw new NotSupportedException(string.Format(strings.T90018, this.GetType().Name, Enum.GetName(typeof(OfficeProducts), OfficeProducts.Outlook), 14));
			}
		}

		~Outlook2010()
		{
			this.Dispose();
		}

		public override void StartPSTRepairTool()
		{
			base.StartPSTOSTRepairTool(PSTREPAIRTOOL, VersionReader.Installpath);
		}

		public override void StartOSTRepairTool()
		{
			base.StartPSTOSTRepairTool(OSTREPAIRTOOL, VersionReader.Installpath);
		}
	}
}
