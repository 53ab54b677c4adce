using System;
using System.ComponentModel;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.Common.Logging;
using Evrefen.Common.GetLicense;
using Evrefen.Common.Cryption;
using Evrefen.RegistryScan.Forms;
using Evrefen.RegistryScan.Controls;
using TD.SandBar;
using TD.Eyefinder;

namespace Evrefen.RegistryScan
{
 /// <summary>
 /// This Plugin is made for an MDI-SandBar application.
 /// </summary>
	[LicenseProvider(typeof(evrefenLicenseProvider))]
	public class Plugin : IPlugin
	{
		public event StringReturnEventHandler OnSetStatusText;
		public event EventHandler OnExit;

		private evrefenLicense _license;
		private string _configpath;
		private string _backuppath;
		private FormRegScan _formscan=null;
		private NavigationPane _navpane=null;
		private NavMenuRegScan _menuscan=null;
		private string _xmlmainsection;
		private bool _productlicensed;

		/// <summary>
		/// Returns whether or not the plugin should work with limited features
		/// </summary>
		internal	bool	Licensed
		{
			get{return this._productlicensed;}
		}
		
		/// <summary>
		/// This is the main section of the plugins xml-config-file.
		/// So as it was like:
		/// <registryscan>
		///		<subnodes...>...</subnodes...>
		/// </registryscan>
		/// </summary>
		public string XmlMainSection
		{
			get{return this._xmlmainsection;}
			set{this._xmlmainsection = value;}
		}

		/// <summary>
		/// The name of this plugin
		/// </summary>
		public string Name
		{
			get
			{
				// The name comes from the form's caption, so asking for Name creates the form.
				return this.oFormScan.Text;
			}
		}

		/// <summary>
		/// the path of the configfile
		/// </summary>
		public string ConfigPath
		{
			get{return this._configpath;}
			set{this._configpath = value;}
		}

		/// <summary>
		/// the path where to save the backup-file
		/// </summary>
		public string BackupPath
		{
			get{return this._backuppath;}
			set{this._backuppath = value;}
		}

		/// <summary>
		/// The InfoForm with menu, toolbar and statusbar
		/// </summary>
		private FormRegScan oFormScan
		{
			get
			{
				// Creates the form on first access and wires its events once. The next access
				// after the form closes builds a new form with fresh wiring.
				lock(this)
				{
					if(this._formscan==null)
					{
						this._formscan = new FormRegScan(this);
						this._formscan.OnStatusText += delegate(object sender, StringReturnEventArgs e)
						{
							if (OnSetStatusText != null) OnSetStatusText(sender, e);
						};
						// Reading oMenuScan here creates the navigation menu if it does not exist
						// yet. Menu and form are linked through these handlers.
						this._formscan.OnClickNavigateButton += new NavigateEventHandler(this.oMenuScan.NavigateMenuRegScanForm);
						this._formscan.FoundCategoryErrors +=new FoundCategoryErrorsHandler(this.oMenuScan.EditNodesWithErrorCount);
						this._formscan.SetDefaultNavigate +=new NavigateEventHandler(this.oMenuScan.SetDefault);
						// ClosingForm clears the field, so a closed form is never handed out
						// again.
						this._formscan.Closed +=new EventHandler(this.ClosingForm);
						// EventVerknüpfung als Pfeiler zwischen Plugin und ruf. Form.
						this._formscan.OnExit += new EventHandler(OnExit);
					
						this.oMenuScan.OnTreeItemSelect +=new StringReturnEventHandler(oMenuScan_OnTreeItemSelect);
					}
					return this._formscan;
				}
			}
		}


		/// <summary>
		/// This menu with items is added to the NavigationPane if not exist
		/// </summary>
		public NavigationPane NavPane
		{
			get
			{
				lock(this)
				{
					// BackupPath must be set before NavPane, Toolbar, MdiParent, WindowState or
					// ShowForm is used. Each of them throws while it is null.
					if(this._backuppath==null)
						throw new NullReferenceException("Bevor das Property NavPane geholt werden kann, " +
							"muss der Backup-Pfad hinterlegt sein.");

					if(this._navpane==null)
					{
						// create NavPane

						this._navpane = new TD.Eyefinder.NavigationPane();
						this._navpane.Text = Common.Language.GetString(10117);
						this._navpane.LargeImage = Common.Plugin.GetImage(ImageSize.Large);
						this._navpane.SmallImage = Common.Plugin.GetImage(ImageSize.Small);
						// add the Menu into the NavPane
						this._navpane.Controls.Add(this.oMenuScan);
					}

					return this._navpane;
				}
			}
		}

		/// <summary>
		/// The ToolBar of the WinForm
		/// </summary>
		public TD.SandBar.ToolBar Toolbar
		{
			get
			{
				if(this._backuppath==null)
					throw new NullReferenceException("Bevor das Property Toolbar geholt werden kann, " +
						"muss der Backup-Pfad hinterlegt sein.");

				// Reading this creates the form and all its event wiring if it does not exist yet.
				return this.oFormScan.toolBar1;
			}
		}

		/// <summary>
		/// For the NavPane this is the menu-control for the NavForm. 
		/// </summary>
		/// <remarks>if need changes on This (e.g. MenuPanel dispose)
		/// add this Control to the NavPane again</remarks>
		internal NavMenuRegScan oMenuScan
		{
			get
			{
				lock(this)
				{
					if(this._menuscan==null)
					{
						this._menuscan=new NavMenuRegScan();
						this._menuscan.Dock = DockStyle.Fill;
					}
					return this._menuscan;
				}
			}
			set
			{
				// Only a null assignment disposes the current menu. Replacing it with another
				// instance leaves the old one undisposed.
				if(value==null && this._menuscan!=null)
					this._menuscan.Dispose();
				this._menuscan = value;
			}
		}
		/// <summary>
		/// The parent for the MDI-Window
		/// </summary>
		public System.Windows.Forms.Form MdiParent
		{
			set
			{
				lock(this)
				{
					if(this._backuppath==null)
						throw new NullReferenceException("Bevor das Property MDIParent festgelegt werden kann, " +
							"muss der Backup-Pfad hinterlegt sein.");

					this.oFormScan.MdiParent = value;
				}
			}
		}

		/// <summary>
		/// Sets the Window state from MdiWindow
		/// </summary>
		public System.Windows.Forms.FormWindowState WindowState
		{
			set
			{
				lock(this)
				{
					if(this._backuppath==null)
						throw new NullReferenceException("Bevor das Property WindowsState festgelegt werden kann, " +
							"muss der Backup-Pfad hinterlegt sein.");

					this.oFormScan.WindowState = value;
				}
			}
		}

		public Plugin()
		{
			// LicenseManager.Validate throws when no valid license is granted, so no instance can
			// be created without one.
			this._license = (evrefenLicense)LicenseManager.Validate(this.GetType(),this);
		}
		/// <summary>
		/// Destructor
		/// </summary>
		~Plugin()
		{
			this.Dispose();
		}
		/// <summary>
		/// Dispose of all used objects
		/// </summary>
		public void Dispose()
		{
			try
			{
				if(this._license!=null)
					this._license.Dispose();
				this._license = null;

				this._backuppath = null;
				// Setting null goes through the setter, which disposes the menu.
				this.oMenuScan = null;

				if(this._formscan!=null)
					this._formscan.Dispose();
				this._formscan = null;

				if(this._navpane!=null)
					this._navpane.Dispose();
				this._navpane = null;
			}
			catch
			{}
			finally
			{
				// Runs even if a step failed, so the finalizer does not call Dispose a second
				// time.
				GC.SuppressFinalize(this);
			}
		}
		/// <summary>
		/// Creates the mdi child window
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="productLicensed"></param>
		public void ShowForm(Form parent, bool productLicensed)
		{
			if(this._backuppath==null)
				throw new NullReferenceException("Bevor das Form aufgerufen werden kann, " +
					"muss der Backup-Pfad hinterlegt sein.");

			// Licensed stays false until ShowForm is called.
			this._productlicensed = productLicensed;
			// The parent is assigned before Show so that the form opens as an MDI child.
			this.oFormScan.MdiParent=parent;
			this.oFormScan.Show();

		}
		private void ClosingForm(object sender, EventArgs e)
		{
			this._formscan = null;
			return;
		}

		private void oMenuScan_OnTreeItemSelect(object sender, StringReturnEventArgs e)
		{
			this.oFormScan.ShowInfoScreen(e.Text);
		}
		/// <summary>
		/// Start and stop entry points for the host. Both create the form if it does not exist.
		/// </summary>
		public void StartMainFunction(object sender, EventArgs e){
			this.oFormScan.mnuRegScanStart_Activate(sender, e);
		}
		public void StopMainFunction(object sender, EventArgs e){
			this.oFormScan.mnuStop_Activate(sender, e);
		}
	}
}
