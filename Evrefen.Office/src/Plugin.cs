using System;
using System.Text;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using Evrefen.Common;
using Evrefen.Common.GetLicense;
using Evrefen.Common.Settings;
using Evrefen.OffCommon.Data;
using Evrefen.Office.Controls;
using Evrefen.Office.Forms;

using TD.Eyefinder;

namespace Evrefen.Office
{
	/// <summary>
	/// LicenseManager.Validate in the constructor uses this provider and throws LicenseException
	/// when no valid license is granted, so a Plugin cannot be created without one.
	/// </summary>
	[LicenseProvider(typeof(EvrefenLicenseProvider))]
	public class Plugin : IPlugin
	{
		#region Imports
		#endregion

		#region Member-Variablen
		private StringReturnEventHandler _setstatustext;
		private EventHandler _pluginexit;
		private EvrefenLicense _license = null;

		private string _configpath;
		private string _backuppath;

		private FormOffice _form = null;
		private NavigationPane _navpane = null;
		/// <summary>Shortcut control to the Office-Control</summary>
		private MenuOffice _menu = null;

		private string  _xmlmainsection = null;
		#endregion

		#region Events
		public event StringReturnEventHandler OnSetStatusText
		{
			// Synchronized locks on this instance, which is the same monitor the lock(this) blocks
			// below use.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				_setstatustext += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				_setstatustext -= value;
			}
		}

		public event EventHandler OnExit
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				_pluginexit += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				_pluginexit -= value;
			}
		}
		#endregion

		#region Eigenschaften
		/// <summary>Holt/Setzt die XmlMainSection</summary>
		public string XmlMainSection
		{
			get { return _xmlmainsection; }
			set { _xmlmainsection = value; }
		}

		/// <summary>Holt den Namen des Plugins</summary>
		public string Name
		{
			get { return oFormOffice.Text; }
		}

		/// <summary>Holt/Setzt den ConfigPath</summary>
		public string ConfigPath
		{
			get { return _configpath; }
			set { _configpath = value;}
		}

		/// <summary>Holt/Setzt die BackupPath</summary>
		public string BackupPath
		{
			get { return _backuppath; }
			set { _backuppath = value; }
		}

		/// <summary>Shortcut control to the _form</summary>
		private FormOffice oFormOffice
		{
			get
			{
				lock(this)
				{
					if (_form == null)
					{
						_form = new FormOffice(this);
						_form.OnSetStatusText += delegate(object sender, StringReturnEventArgs e)
						{
							if (_setstatustext != null) _setstatustext(sender, e);
						};
						_form.OnChangeMenuItem += new Evrefen.OffCommon.ShowControlHandler(ChangeMenuItem);
						// Closing drops the reference, so the next access builds a fresh form.
						_form.Closed += new EventHandler(ClosingForm);
						// _form is already assigned here, so this inner access returns it and does
						// not build a second form. The monitor is re-entrant on the same thread.
						oMenu.OnShowControl += new Evrefen.OffCommon.ShowControlHandler(oFormOffice.ShowControl);
					}
				}
				return _form;
			}
		}

		/// <summary>
		/// Stellt ein Navigationpanel bereit
		/// </summary>
		public NavigationPane NavPane
		{
			get
			{
				lock (this)
				{
					// NullReferenceException wenn der Backup-Pfad nicht gesetzt ist.
					if (_backuppath == null)
					{
						throw new System.NullReferenceException("Bevor das Property NavPane geholt werden kann, muss der Backup-Pfad hinterlegt sein.");
					}

					// NavPane erzeugen
					if (_navpane == null)
					{
						// Navigationspanel
						_navpane = new NavigationPane();
						_navpane.Text = Language.GetString(10005);
						_navpane.LargeImage = Evrefen.Common.Plugin.GetImage(ImageSize.Size32);
						_navpane.SmallImage = Evrefen.Common.Plugin.GetImage(ImageSize.Size16);

						// The menu instance is shared: the pane hosts it, and the form's
						// ShowControl listens to its OnShowControl.
						_navpane.Controls.Add(oMenu);
					}
				}
				return _navpane;
			}
		}

		/// <summary>
		/// Stellt eine Toolbar ohne Menüintegration bereit
		/// </summary>
		public TD.SandBar.ToolBar Toolbar
		{
			get
			{
				// NullReferenceException wenn der Backup-Pfad nicht gesetzt ist.
				if (_backuppath == null)
				{
					throw new System.NullReferenceException("Bevor das Property Toolbar geholt werden kann, muss der Backup-Pfad hinterlegt sein.");
				}

				// This creates the form on first use.
				return oFormOffice.toolBar1;
			}
		}

		/// <summary>Shortcut control to the _menu</summary>
		internal MenuOffice oMenu
		{
			get
			{
				lock (this)
				{
					if (_menu == null)
					{
						_menu = new MenuOffice();
						_menu.Dock = DockStyle.Fill;
					}
				}
				return _menu;
			}
			set
			{
				// Only a null assignment disposes the current menu. Assigning another menu
				// replaces it without disposing the old one.
				if (value == null && _menu != null) _menu.Dispose();
				_menu = value;
			}
		}

		/// <summary>
		/// Setzt den Window-Status des Plugin-Forms
		/// </summary>
		public FormWindowState WindowState
		{
			set
			{
				lock (this)
				{
					// NullReferenceException wenn der Backup-Pfad nicht gesetzt ist.
					if (_backuppath == null)
					{
						throw new System.NullReferenceException("Bevor das Property WindowsState festgelegt werden kann, muss der Backup-Pfad hinterlegt sein.");
					}

					oFormOffice.WindowState = value;
				}
			}
		}
		#endregion

		#region Konstruktoren
		public Plugin()
		{
			// LicensementManager hinzunehmen
			this._license = (EvrefenLicense) LicenseManager.Validate(this.GetType(), this);
		}
		#endregion

		#region Destruktoren
		~Plugin()
		{
			Dispose();
		}
		#endregion

		#region Methoden
		/// <summary>
		/// Clean all references for garbage collector
		/// </summary>
		public void Dispose()
		{
			try
			{
				if (_license != null) _license.Dispose();
				_license = null;
				_backuppath = null;
				// Assigning null goes through the setter, which disposes the menu.
				oMenu = null;
				if (_form != null) _form.Dispose();
				_form = null;
				if (_navpane != null) _navpane.Dispose();
				_navpane = null;
			}
			catch {}
			finally
			{
				// This sits in finally so finalization is suppressed even if disposing a control
				// throws.
				GC.SuppressFinalize(this);
			}
		}

		/// <summary>
		/// Zeigt das Plugin-Form im xtraForms-Modus
		/// </summary>
		/// <param name="parent">Eine Form als Mdi-Parent</param>
		/// <param name="productLicensed">Holt einen Boolsche-Wert der angibt ob die eigentliche Produktlizens OK ist</param>
		public void ShowForm(System.Windows.Forms.Form parent, bool productLicensed)
		{
			// NullReferenceException wenn der Backup-Pfad nicht gesetzt ist.
			if (_backuppath == null)
			{
				throw new System.NullReferenceException("Bevor das Form aufgerufen werden kann, muss der Backup-Pfad hinterlegt sein.");
			}

			// Die Trial Lizenz überprüfen und entsprechend anzeigen
			oFormOffice.MdiParent = parent;
			// Without a product license the form still opens, but its top-level controls are
			// disabled. Nested controls follow their disabled parent.
			if (!productLicensed)
			{
				foreach(Control item in oFormOffice.Controls) item.Enabled = false;
			}
			oFormOffice.Show();
		}

		/// <summary>
		/// Wird ausgeführt wenn das Form geschlossen wird
		/// </summary>
		/// <param name="sender">Das Aufrufende Object</param>
		/// <param name="e"></param>
		private void ClosingForm(object sender, EventArgs e)
		{
			if (_form != null)
				oMenu.OnShowControl -= new Evrefen.OffCommon.ShowControlHandler(_form.ShowControl);
			_form = null;
		}

		/// <summary>
		/// Wechselt das Panel im Menü
		/// </summary>
		/// <param name="Value">Band- Index</param>
		private void ChangeMenuItem(byte Value)
		{
			// Value is the band index sent by the form's OnChangeMenuItem.
			oMenu.SelectTreeItem = Value;
		}

		public void StartMainFunction(object sender, System.EventArgs e)
		{
		}

		public void StopMainFunction(object sender, System.EventArgs e)
		{
		}
		#endregion
		#region Ereignishandler
		#endregion
	}
}
