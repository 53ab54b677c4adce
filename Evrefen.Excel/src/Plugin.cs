/*
 * Hosts an Excel plugin that validates a license when constructed, then builds its main form, menu
 * control and navigation pane on first access, each under a lock on the instance. The form's
 * status text is relayed through this class's own OnSetStatusText event. Menu and form are wired
 * both ways: a menu choice shows a control on the form, and a form change selects a menu tree
 * item. BackupPath must be set before NavPane, Toolbar, WindowState or ShowForm are used, or they
 * throw.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Evrefen.Common;
using Evrefen.Common.GetLicense;
using Evrefen.Excel.Forms;


namespace Evrefen.Excel
{
	using Evrefen.OffCommon;
	using Evrefen.Excel.Controls;
	/// <summary>
	/// Plug-In-Klasse für Office-Excel
	/// </summary>
	[LicenseProviderAttribute(typeof(EvrefenLicenseProvider))]
	public class Plugin :IPlugin
	{
		#region Events

		public event StringReturnEventHandler OnSetStatusText;
		public event EventHandler OnExit;

		#endregion

		#region Member-Variable
		private EvrefenLicense _license;
		private string  _configpath;
		private string _backuppath;
		private string _xmlmainsection;
		private FormExcel _formexcel;
		private TD.Eyefinder.NavigationPane _navpane;
		private MenuExcel _menu;
		#endregion

		#region Public Properties
		public string XmlMainSection { get{return _xmlmainsection;} set{_xmlmainsection=value;} }
		public string Name{get{return this.oFormExcel.Text;}}
		public string ConfigPath { get{return _configpath;} set{_configpath=value;}}
		public string BackupPath { get{return _backuppath;} set{_backuppath=value;}}
		private FormExcel oFormExcel
		{
			get
			{
				lock (this)
				{
					if(_formexcel==null)
					{
						_formexcel = new FormExcel(this);
						_formexcel.OnSetStatusText+=delegate(object sender, StringReturnEventArgs e)
						{
							// The status text is forwarded only when a subscriber exists, so an
							// unobserved form raises nothing here.
							if(this.OnSetStatusText!=null) this.OnSetStatusText(sender, e);
						};
						_formexcel.OnChangeMenuItem+=new ShowControlHandler(this.ChangeMenuItem);
						_formexcel.Closed+=new EventHandler(this.ClosingForm);
						// This reads oFormExcel again from inside its own getter. Because
						// _formexcel is already assigned and lock(this) is re-entrant on the same
						// thread, the call returns the form just built instead of creating a
						// second one.
						oMenu.OnShowControl+=new ShowControlHandler(this.oFormExcel.ShowControl);
					}
				}
				return _formexcel;
			}
		}

		public TD.Eyefinder.NavigationPane NavPane
		{
			get
			{
				lock (this)
				{
					// The path check happens inside the lock, before the pane is created.
					if (_backuppath == null)
						throw new System.NullReferenceException("Bevor das Property NavPane geholt werden kann, muss der Backup-Pfad hinterlegt sein.");
					if(_navpane==null)
					{
						_navpane = new TD.Eyefinder.NavigationPane();
						_navpane.Text=Language.GetString(10005);
						_navpane.LargeImage=global::Evrefen.Common.Plugin.GetImage(ImageSize.Large);
						_navpane.SmallImage=global::Evrefen.Common.Plugin.GetImage(ImageSize.Small);
						// The menu becomes the pane's content, so the pane and the form share one
						// menu instance.
						_navpane.Controls.Add(oMenu);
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
					throw new System.NullReferenceException("Bevor das Property Toolbar geholt werden kann, muss der Backup-Pfad hinterlegt sein.");
				return this.oFormExcel.toolBar1;
			}
		}
		internal MenuExcel oMenu
		{
			get
			{
				lock (this)
				{
					if(_menu==null)
					{
						_menu = new MenuExcel();
						_menu.Dock=DockStyle.Fill;
					}
				}
				return _menu;
			}
			set
			{
				// Assigning null disposes the current menu, and the next read of oMenu then builds
				// a fresh one.
				if((value == null ) && (_menu != null))
					_menu.Dispose();
				_menu=value;
			}
		}
		public FormWindowState WindowState
		{
			set
			{
				lock (this)
				{
					if (_backuppath == null)
						throw new System.NullReferenceException("Bevor das Property WindowsState festgelegt werden kann, muss der Backup-Pfad hinterlegt sein.");
					this.oFormExcel.WindowState=value;
				}
			}
		}

		#endregion

		#region Konstruktor/Destruktor
		public Plugin()
		{
			// LicenseManager.Validate throws when the license provider rejects this type, so
			// construction fails without a valid license.
			_license=(EvrefenLicense)LicenseManager.Validate(this.GetType(),this);
		}
		~Plugin()
		{
			this.Dispose();
		}
		#endregion

		#region Public Funktion
		public void Dispose()
		{
			try
			{
				if(_license!=null)
					_license.Dispose();
				_license=null;
				_backuppath=null;
				// This goes through the oMenu setter, so it also disposes the menu.
				oMenu=null;
				if(this._formexcel!=null)
					this._formexcel.Dispose();
				_formexcel=null;
				if(_navpane!=null)
					this._navpane.Dispose();
				_navpane=null;
			}
			catch
			{}
			finally
			{
				// This sits in finally, so the finalizer is suppressed even when a disposal above
				// throws and the catch swallows the error.
				GC.SuppressFinalize(this);
			}
		}
		/// <summary>
		/// Ruft das Haupt-Windows auf. Hier ist auch die Zuweisung FormularParent/FormularChild sinnvoll.
		/// </summary>
		/// <param name="parent">Der Parent des Forms. Meistens wird hier das Client-Form übergeben.</param>
		/// <param name="productLicensed">Sagt aus, ob der Benutzer das Produkt gekauft hat.</param>
		public void ShowForm(Form parent,bool productLicensed)
		{
			if (_backuppath == null)
				throw new System.NullReferenceException("Bevor das Form aufgerufen werden kann, muss der Backup-Pfad hinterlegt sein.");
			oFormExcel.MdiParent=parent;
			if(!productLicensed)
			{
				// Only the form's direct child controls are disabled, and the form is still shown.
				foreach(Control oc in this.oFormExcel.Controls)
				{
					oc.Enabled=false;
				}
			}
			this.oFormExcel.Show();
		}
		/// <summary>
		/// Gibt die Formular-Referenz nach dem Schließen des Formulars frei
		/// </summary>
		private void ClosingForm(object sender,EventArgs e)
		{
			if((_formexcel!=null) && (_menu!=null))
				_menu.OnShowControl-=new ShowControlHandler(_formexcel.ShowControl);
			// Dropping the reference makes the next oFormExcel access build and wire a new form.
			_formexcel=null;
		}
		private void ChangeMenuItem(byte Value)
		{
			oMenu.SelectTreeItem=Value;
		}
		public void StartMainFunction(object sender,EventArgs e)
		{
		}
		public void StopMainFunction(object sender,EventArgs e)
		{
		}
		#endregion
	}

}
