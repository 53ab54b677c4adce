/*
 * Lazily builds a project form, a navigation menu and a navigation pane, and wires them together:
 * the menu's OnShowControl drives the form's ShowControl, the form's OnChangeMenuItem selects a
 * tree item in the menu, and the form's status text is forwarded through the plugin's own
 * OnSetStatusText. NavPane, Toolbar, WindowState and ShowForm throw unless BackupPath has been set
 * first. Closing the form unhooks it so the next access builds a fresh one, and Dispose releases
 * the license, menu, form and pane.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.Common.GetLicense;
using Evrefen.OffCommon;
using Evrefen.Project.Controls;
using Evrefen.Project.Forms;
using TD.Eyefinder;
using TD.SandBar;

namespace Evrefen.Project
{
	[LicenseProviderAttribute(typeof(EvrefenLicenseProvider))]
	public class Plugin : IPlugin
	{
		#region Variablen

		private EvrefenLicense _license = null;

		public event StringReturnEventHandler OnSetStatusText;
		public event EventHandler OnExit;
		private string _configpath = null;
		private string _backuppath = null;
		private FormProject _form = null;
		private string _xmlmainsection;
		#endregion Variablen

		#region Properties
		public string XmlMainSection
		{
			get { return _xmlmainsection; }
			set { _xmlmainsection = value; }
		}
		public string Name
		{
			get { return oForm.Text; }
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
		private FormProject oForm
		{
			get
			{
				lock (this)
				{
					// The form is built on first access, and again after ClosingForm has cleared
					// _form.
					if (_form == null)
					{
						_form = new FormProject(this);
						_form.OnSetStatusText += delegate(object sender, StringReturnEventArgs e)
						{
							if (OnSetStatusText != null) OnSetStatusText(sender, e);
						};
						_form.OnChangeMenuItem += new ShowControlHandler(ChangeMenuItem);
						_form.Closed += new EventHandler(ClosingForm);
						// oForm re-enters this getter here; _form is already set and the lock is
						// reentrant for the same thread, so the new form is returned.
						oMenu.OnShowControl += new ShowControlHandler(oForm.ShowControl);
					}
				}
				return _form;
			}
		}

		private NavigationPane _navpane = null;

		/// <summary>
		/// Navigationsbar für Eyefinder
		/// </summary>
		public NavigationPane NavPane
		{
			get
			{
				lock (this)
				{
					if (_backuppath == null)
					{
						throw new NullReferenceException("Bevor das Property NavPane geholt werden kann, muss der Backup-Pfad hinterlegt sein.");
					}
					if (_navpane == null)
					{
						_navpane = new NavigationPane();
						_navpane.Text = Language.GetString(10005);
						_navpane.LargeImage = Evrefen.Common.Plugin.GetImage(ImageSize._32);
						_navpane.SmallImage = Evrefen.Common.Plugin.GetImage(ImageSize._16);
						// Reading oMenu creates the shared menu if needed, so the pane and the
						// form's ShowControl hook use the same instance.
						_navpane.Controls.Add(this.oMenu);
					}
				}
				return _navpane;
			}
		}
		public TD.SandBar.ToolBar Toolbar
		{
			get
			{
				if (_backuppath == null)
				{
					throw new NullReferenceException("Bevor das Property Toolbar geholt werden kann, muss der Backup-Pfad hinterlegt sein.");
				}
				return oForm.toolBar1;
			}
		}
		private Controls.Menu _menu = null;


		internal Controls.Menu oMenu
		{
			get
			{
				lock (this)
				{
					if (_menu == null)
					{
						_menu = new Controls.Menu();
						_menu.Dock = DockStyle.Fill;
					}
				}
				return _menu;
			}
			set
			{
				// Assigning null disposes the current menu; Dispose relies on this to release it.
				if(value == null && _menu != null)
				{
					_menu.Dispose();
				}
				_menu = value;
			}
		}

		/// <summary>
		/// Änderungen im WindowState wirken auf das eigene Forms
		/// </summary>
		public FormWindowState WindowState
		{
			set 
			{
				lock (this)
				{
					if (_backuppath == null)
					{
						throw new NullReferenceException("Bevor das Property WindowsState festgelegt werden kann, muss der Backup-Pfad hinterlegt sein.");
					}
					oForm.WindowState = value;
				}
			}
		}

		#endregion Properties

		#region Construktoren

		public Plugin()
		{
			// LicenseManager.Validate uses the provider named in the class attribute and throws a
			// LicenseException when no valid license is granted, so construction fails without
			// one.
			_license = (EvrefenLicense)LicenseManager.Validate(this.GetType(), this);
		}

		/// <summary>
		/// Destruktor
		/// </summary>
		~Plugin()
		{
			// Any exception from the cleanup is swallowed inside Dispose, so the finalizer never
			// throws.
			Dispose();
		}

		public void Dispose()
		{
			try
			{
				if (_license != null)
				{
					_license.Dispose();
				}
				_license = null;
				_backuppath = null;

				oMenu = null;

				if (_form != null)
				{
					_form.Dispose();
				}
				_form = null;

				if (_navpane != null)
				{
					_navpane.Dispose();
				}
				_navpane = null;
			}
			catch
			{
			}
			finally
			{
				// Runs even after a swallowed exception, so an explicit Dispose stops the
				// finalizer from disposing a second time.
				GC.SuppressFinalize(this);
			}
		}
		#endregion Constructors

		#region Functions
		public void ShowForm(Form parent, bool productLicensed)
		{
			if (_backuppath == null)
			{
				throw new NullReferenceException("Bevor das Form aufgerufen werden kann, muss der Backup-Pfad hinterlegt sein.");
			}
			oForm.MdiParent = parent;
			if (productLicensed == false)
			{
				// Only the form's top-level controls are disabled; the form is still shown.
				foreach (Control oControl in oForm.Controls)
				{
					oControl.Enabled = false;
				}
			}
			oForm.Show();
		}
		private void ClosingForm(object sender, EventArgs e)
		{
			if (_form != null)
				oMenu.OnShowControl -= new ShowControlHandler(_form.ShowControl);
			// Clearing _form makes the next oForm access create and wire a new form.
			_form = null;
		}
		private void ChangeMenuItem(byte Value)
		{
			this.oMenu.SelectTreeItem = Value;
		}
		public void StartMainFunction(object sender, EventArgs e)
		{
		}
		public void StopMainFunction(object sender, EventArgs e)
		{
		}
		#endregion Functions
	}
}
