using System;
using System.ComponentModel;
using System.Windows.Forms;

using Evrefen.Common;
using Evrefen.Common.GetLicense;
using Evrefen.Outlook.Forms;
using TD.Eyefinder;
using TD.SandBar;
using Evrefen.Outlook.Subfunctions;
using Evrefen.Outlook.Controls;
using Evrefen.OffCommon;

namespace Evrefen.Outlook
{
	/// <summary>
	/// Klasse für das Outlook PlugIn
	/// </summary>
	[LicenseProviderAttribute(typeof(EvrefenLicenseProvider))]
	public class Plugin : IPlugin
	{
		// Ereignisse
		public event StringReturnEventHandler OnSetStatusText;
		public event EventHandler OnExit;

		// Felder
		private EvrefenLicense	_license;
		private string				_configpath;
		private string				_backuppath;
		private FormOutlook			_formoutlook;
		private TD.Eyefinder.NavigationPane	_navpane;
		private MenuOutlook			_menu;
		private string				_xmlmainsection;

		#region Properties
		/// <summary>
		/// legt die Hinterlegung des XML-Knoten fest, wo die Plugins eingetragen sind
		/// </summary>
		public	string XmlMainSection
		{
			get	{return _xmlmainsection;}
			set	{_xmlmainsection = value;}
		}

		/// <summary>
		/// holt den Namen dieses PlugIn, wird verwendet um in der Navigationsleiste die Funktion anzuzeigen
		/// </summary>
		public	string Name
		{
			// Reading Name builds the form if needed, without the backup path check.
			get {return oFormOutlook.Text;}
		}

		/// <summary>
		/// legt die Konfigurationsdatei fest
		/// </summary>
		public string ConfigPath
		{
			get {return _configpath;}
			set	{_configpath = value;}
		}

		/// <summary>
		/// legt den Pfad für die Sicherungsdateien fest
		/// </summary>
		public string BackupPath
		{
			get	{return _backuppath;}
			set	{_backuppath = value;}
		}

		/// <summary>
		/// die eigentliche Klasse für das Programm. Hier ist die gesamte Steuerung der PlugInFormulare hinterlegt.
		/// </summary>
		private FormOutlook oFormOutlook
		{
			get
			{
				lock (this)
				{
					if (_formoutlook == null)
					{
						_formoutlook = new FormOutlook(this);
						_formoutlook.OnSetStatusText += delegate(object sender, StringReturnEventArgs e)
						{
							if (OnSetStatusText != null) OnSetStatusText(sender, e);
						};
						_formoutlook.OnChangeMenuItem += new Evrefen.OffCommon.ShowControlHandler(ChangeMenuItem);
						_formoutlook.Closed += new EventHandler(ClosingForm);
						oMenu.OnShowControl += new ShowControlHandler(_formoutlook.ShowControl);
					}
				}
				return _formoutlook;
			}
		}
		
		/// <summary>
		/// holt ggfs. das NavigationPane, erzeugt es mit dem Menü
		/// </summary>
		public TD.Eyefinder.NavigationPane NavPane
		{
			get
			{
				lock(this)
				{
					// NavPane, Toolbar, WindowState and ShowForm all need BackupPath set first;
					// Dispose resets it to null, so they throw again afterwards.
					if (_backuppath == null) {throw new NullReferenceException("Bevor das Property NavPane geholt werden kann, muss der Backup-Pfad hinterlegt sein.");}

					if (_navpane == null)
					{
						_navpane = new TD.Eyefinder.NavigationPane();
						_navpane.Text = Language.GetString(10005);
						_navpane.LargeImage = Evrefen.Common.Plugin.GetImage(ImageSize.Large);
						_navpane.SmallImage = Evrefen.Common.Plugin.GetImage(ImageSize.Small);

						// Reading oMenu here creates the menu if it does not exist yet, the same
						// instance the form forwards ShowControl from.
						_navpane.Controls.Add(this.oMenu);
					}
				}
				return _navpane;
			}
		}

		/// <summary>
		/// holt die Toolbar des Programms
		/// </summary>
		public TD.SandBar.ToolBar Toolbar
		{
			get
			{
				if (_backuppath == null) {throw new NullReferenceException("Bevor das Property Toolbar geholt werden kann, muss der Backup-Pfad hinterlegt sein.");}
				return this.oFormOutlook.toolBar1;
			}
		}
	
		/// <summary>
		/// holt ggfs. das Control MenuOutlook und erstellt es
		/// </summary>
		internal MenuOutlook oMenu
		{
			get
			{
				lock(this)
				{
					if (_menu == null)
					{
						_menu = new MenuOutlook();
						_menu.Dock = DockStyle.Fill;
					}
				}
				return _menu;
			}
			set
			{
				if (value == null && _menu != null) {_menu.Dispose();}
				_menu = value;
			}
		}

		/// <summary>
		/// legt den Window-Status für die PlugIn-Form fest
		/// </summary>
		public FormWindowState WindowState
		{
			set
			{
				lock(this)
				{
					if (_backuppath == null) {throw new NullReferenceException("Bevor das Property WindowsState festgelegt werden kann, muss der Backup-Pfad hinterlegt sein.");}
					this.oFormOutlook.WindowState = value;
				}
			}
		}
		#endregion

		#region Constructor / Destructor
		/// <summary>
		/// Klassenkonstruktor
		/// </summary>
		public Plugin()
		{
			// LicenseManager.Validate throws when no valid license is granted, so construction
			// fails without one.
			this._license = (EvrefenLicense)LicenseManager.Validate(this.GetType(), this);
		}
		
		/// <summary>
		/// Destructor
		/// </summary>
		~Plugin()
		{
			// Dispose nulls every field it releases, so a second run from the finalizer after an
			// explicit Dispose finds nothing left to dispose.
			Dispose();
		}
		#endregion

		#region Methods
		/// <summary>
		/// führt das Closing / Schließen des PlugIn-Form aus. Entfernt außerdem alle Referenzen der
		/// Klasse auf globale Strukturen.
		/// </summary>
		public void Dispose()
		{
			try
			{
				if (this._license != null) {this._license.Dispose();}
				_license = null;
				_backuppath = null;
				// Assigning null through the oMenu setter disposes the current menu; a later get
				// builds a new one.
				this.oMenu = null;
				if (_formoutlook != null) {_formoutlook.Dispose();}
				_formoutlook = null;
				if (_navpane != null) {_navpane.Dispose();}
				_navpane = null;
			}
			catch
			{
			}
		}

		/// <summary>
		/// zeigt das PlugIn an
		/// </summary>
		public void ShowForm(Form parent, bool productLicensed)
		{
			if (_backuppath == null) {throw new NullReferenceException("Bevor das Form aufgerufen werden kann, muss der Backup-Pfad hinterlegt sein.");}
			// Setting MdiParent before Show opens the form as an MDI child; the parent must be an
			// MDI container.
			this.oFormOutlook.MdiParent = parent;
			if (productLicensed == false)
			{
				// notwendig, damit jede Anzeige eingeschränkt werden kann.
				foreach (Control control in this.oFormOutlook.Controls)
				{
					// Child controls follow their parent's Enabled state, so disabling the
					// top-level controls is enough.
					control.Enabled = false;
				}
			}
			this.oFormOutlook.Show();
		}

		/// <summary>
		/// Programm wird geschlossen, von Event of FormOutlook, muss das Form auf null setzen,
		/// da Closing das Form disposed, aber nicht eliminiert, dadurch würde nie ein neues Form angezeigt werden,
		/// obwohl das alte bereits freigegeben ist.
		/// </summary>
		private void ClosingForm(object sender, EventArgs e)
		{
			// The next access to oFormOutlook builds a fresh form and wires its events and the
			// menu's OnShowControl again.
			if (_formoutlook != null)
				oMenu.OnShowControl -= new ShowControlHandler(_formoutlook.ShowControl);
			_formoutlook = null;
		}

		/// <summary>
		/// ändert ggfls. die aktuell eingeblendete Maske, wird über die Hauptklasse gesteuert,
		/// wenn im Men ein anderer Punkt ausgewählt worden ist.
		/// </summary>
		private void ChangeMenuItem(byte Value)
		{
			oMenu.SelectTreeItem = Value;
		}

		/// <summary>
		/// in Outlook nicht erfoderlich, aber durch Definition in IPlugin notwending
		/// </summary>
		public void StartMainFunction(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// in Outlook nicht erfoderlich, aber durch Definition in IPlugin notwending
		/// </summary>
		public void StopMainFunction(object sender, EventArgs e)
		{
		}
		#endregion
	}
}
