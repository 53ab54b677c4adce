using Licenses = Evrefen.Common.GetLicense;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Evrefen.Common;
using TD.Eyefinder;

namespace Evrefen.Autorun
{
	/// <summary>
	/// The autostart manager as a plug-in of the host application. LicenseManager.Validate throws
	/// when the provider grants no licence, so a Plugin cannot be constructed without one.
	/// </summary>
	[LicenseProvider(typeof(Licenses.EvrefenLicenseProvider))]
	public class Plugin : IPlugin
	{
		public event StringReturnEventHandler OnSetStatusText;

		public event EventHandler OnExit;

		private Licenses.EvrefenLicense _license;
		private string _configpath;
		private string _backuppath;
		private string _xmlmainsection;
		private bool _licensed;
		private Forms.FormAutorun _formautorun;
		private NavigationPane _navpane;

		public Plugin()
		{
			_license = (Licenses.EvrefenLicense)LicenseManager.Validate(this.GetType(), this);
		}

		public void Dispose()
		{
			if (_license != null) _license.Dispose();
			_license = null;
			if (_formautorun != null) _formautorun.Dispose();
			_formautorun = null;
			if (_navpane != null) _navpane.Dispose();
			_navpane = null;
		}

		/// <summary>
		/// Product licence status handed over by the host in ShowForm; the form enables its edit
		/// controls only when it is true.
		/// </summary>
		internal bool Licensed
		{
			get { return _licensed; }
		}

		public string Name
		{
			get { return oFormAutorun.Text; }
		}

		public string ConfigPath
		{
			get { return _configpath; }
			set { _configpath = value; }
		}

		public string BackupPath
		{
			get { return _backuppath; }
			set { _backuppath = value; }
		}

		public string XmlMainSection
		{
			get { return _xmlmainsection; }
			set { _xmlmainsection = value; }
		}

		/// <summary>
		/// The form is created on first use; closing it clears the field so the next access
		/// builds a new one.
		/// </summary>
		private Forms.FormAutorun oFormAutorun
		{
			get
			{
				lock (this)
				{
					if (_formautorun == null)
					{
						_formautorun = new Forms.FormAutorun(this);
						_formautorun.OnStatusText += delegate(object sender, StringReturnEventArgs e)
						{
							if (OnSetStatusText != null) OnSetStatusText(sender, e);
						};
						_formautorun.Closed += delegate { _formautorun = null; };
					}
				}
				return _formautorun;
			}
		}

		public NavigationPane NavPane
		{
			get
			{
				lock (this)
				{
					if (_navpane == null)
					{
						_navpane = new NavigationPane();
						_navpane.Text = Name;
						_navpane.LargeImage = Evrefen.Common.Plugin.GetImage(ImageSize.Large);
						_navpane.SmallImage = Evrefen.Common.Plugin.GetImage(ImageSize.Small);
					}
				}
				return _navpane;
			}
		}

		public TD.SandBar.ToolBar Toolbar
		{
			get { return oFormAutorun.toolBar1; }
		}

		public FormWindowState WindowState
		{
			set { oFormAutorun.WindowState = value; }
		}

		public void ShowForm(Form parent, bool licensed)
		{
			_licensed = licensed;
			oFormAutorun.MdiParent = parent;
			oFormAutorun.Show();
		}

		public void StartMainFunction(object sender, EventArgs e)
		{
		}

		public void StopMainFunction(object sender, EventArgs e)
		{
		}
	}
}
