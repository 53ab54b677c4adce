using System;
using System.ComponentModel;
using System.Windows.Forms;
using Evrefen.Common.GetLicense;
using Evrefen.RegistrySearch.Forms;

namespace Evrefen.RegistrySearch
{
	/// <summary>
	/// The registry search as a licensed component: the host sets the backup folder and opens the
	/// search window; an unlicensed product only searches and browses.
	/// </summary>
	[LicenseProvider(typeof(EvrefenLicenseProvider))]
	public class Plugin : IDisposable
	{
		private EvrefenLicense _license;
		private FormSearch _formSearch;

		public Plugin()
		{
			_license = (EvrefenLicense)LicenseManager.Validate(GetType(), this);
		}

		public string BackupPath { get; set; }

		internal bool Licensed { get; private set; }

		public void ShowForm(Form parent, bool productLicensed)
		{
			if (BackupPath == null)
				throw new NullReferenceException("BackupPath must be set before the form is shown.");
			Licensed = productLicensed;
			if (_formSearch == null || _formSearch.IsDisposed)
			{
				_formSearch = new FormSearch(this);
			}
			_formSearch.MdiParent = parent;
			_formSearch.Show();
		}

		public void Dispose()
		{
			if (_formSearch != null)
				_formSearch.Dispose();
			_formSearch = null;
			if (_license != null)
				_license.Dispose();
			_license = null;
		}
	}
}
