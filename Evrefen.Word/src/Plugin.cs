using System;
using System.ComponentModel;
using Evrefen.Common.GetLicense;

namespace Evrefen.Word
{
	/// <summary>
	/// Plug-In-Klasse für Office-Word. Only what AppProperties reads of it: the settings section.
	/// Like its siblings (Excel, Publisher) it is licensed in its constructor.
	/// </summary>
	[LicenseProvider(typeof(EvrefenLicenseProvider))]
	public class Plugin : IDisposable
	{
		private EvrefenLicense _license;
		private string _xmlmainsection;

		public string XmlMainSection { get { return _xmlmainsection; } set { _xmlmainsection = value; } }

		public Plugin()
		{
			_license = (EvrefenLicense)LicenseManager.Validate(this.GetType(), this);
		}

		public void Dispose()
		{
			if (_license != null)
				_license.Dispose();
			_license = null;
		}
	}
}
