/*
 * Hosts the publisher window as a plugin: the constructor validates a license, and the window, its
 * menu and a navigation pane are created lazily on first access under a lock on the instance. The
 * backup path must be set before NavPane, Toolbar, WindowState or ShowForm are used, otherwise
 * they throw. Once created, the window forwards its status text through OnSetStatusText and
 * selects menu items via ChangeMenuItem, while the menu's OnShowControl event drives the window's
 * ShowControl. When the window closes, that menu link is removed and the window reference cleared,
 * so the next access builds a fresh window.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

using Evrefen.Common;
using TD.Eyefinder;

using Evrefen.Publisher.Forms;
using Evrefen.Publisher.Controls;
using Evrefen.Common.GetLicense;
using Evrefen.OffCommon;

using Menu = Evrefen.Publisher.Controls.Menu;

namespace Evrefen.Publisher
{
    /// <summary>
    /// LicenseManager.Validate in the constructor uses this provider to obtain the EvrefenLicense
    /// and throws a LicenseException if no valid license is granted.
    /// </summary>
    [LicenseProvider(typeof(EvrefenLicenseProvider))]
    public class Plugin : IPlugin
    {
        /// <summary>
        /// RouteText von Datamodule aufrufen.
        /// </summary>
        public event StringReturnEventHandler OnSetStatusText;

// Event, das beim Exit aufgerufen wird
        public event System.EventHandler OnExit;

        private string _xmlmainsection;
        public string XmlMainSection 
        {
            get { return _xmlmainsection; }
            set { _xmlmainsection = value; }
        }


        #region Properties

        public string Name
        {
            // Reading the name creates the window if it does not exist yet.
            get { return oForm.Text; }
        }

        private EvrefenLicense _license;

        private string _configpath;
        public string ConfigPath 
        {
            get 
            {
                return _configpath; 
            }
            set 
            {
                _configpath = value;
            }
        }

        private string _backuppath;
        public string BackupPath
        {
            get
            {
                return _backuppath;
            }
            set
            {
                _backuppath = value;
            }
        }

        private FormPublisher _form;
        private FormPublisher oForm
        {
            get
            {
                lock (this)
                {
                    if (_form == null)
                    {
                        // _form is assigned before the handlers are attached, so the nested oForm
                        // read in the menu wiring returns this same instance, and because the lock
                        // on this is reentrant that nested read does not block.
                        _form = new FormPublisher(this);
                        _form.OnSetStatusText += delegate(object sender, StringReturnEventArgs e)
                        {
                            if (this.OnSetStatusText != null) this.OnSetStatusText(sender, e);
                        };
                        _form.OnChangeMenuItem += new ShowControlHandler(ChangeMenuItem);
                        _form.Closed += new EventHandler(this.ClosingForm);
                        // The menu switches which control the window shows; ClosingForm removes
                        // this handler again.
                        oMenu.OnShowControl += new ShowControlHandler(oForm.ShowControl);
                    }
                }
                return _form;
            }
        }

        private NavigationPane _navpane;
        public NavigationPane NavPane
        {
            get
            {
                lock (this)
                {
                    // Dispose resets the backup path to null, so after disposal this guard throws
                    // until the path is set again.
                    if (this._backuppath == null)
                        throw new System.NullReferenceException("Bevor das Property NavPane geholt werden kann, muss der " +
                                                        "Backup-Pfad hinterlegt sein.");

                    if (_navpane == null)
                    {
                        // Built once; the pane holds the shared menu instance, the same one the
                        // window's ShowControl listens to.
                        _navpane = new NavigationPane();
                        _navpane.Text = Language.GetString(10005);
                        _navpane.LargeImage = Evrefen.Common.Plugin.GetImage(ImageSize.Large);
                        _navpane.SmallImage = Evrefen.Common.Plugin.GetImage(ImageSize.Small);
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
                if (this._backuppath == null)
                    throw new System.NullReferenceException("Bevor das Property Toolbar geholt werden kann, muss der " +
                                                    "Backup-Pfad hinterlegt sein.");
                // Reading the toolbar also creates the window if needed.
                return this.oForm.toolBar1;
            }
        }

        private Menu _menu;
        internal Menu oMenu
        {
            get
            {
                lock (this)
                {
                    if (_menu == null)
                    {
                        _menu = new Menu();
                        _menu.Dock = DockStyle.Fill;
                    }
                }
                return _menu;
            }
            set
            {
                // Assigning null disposes the current menu before the field is cleared.
                if (value == null && _menu != null)
                    _menu.Dispose();
                _menu = value;
            }
        }

        public FormWindowState WindowState
        {

            set
            {
                lock (this)
                {
                    if (this._backuppath == null)
                        throw new System.NullReferenceException("Bevor das Property WindowsState festgelegt werden kann, " +
                                                     "muss der Backup-Pfad hinterlegt sein.");
                    // Setting the state creates the window if it has not been created yet.
                    this.oForm.WindowState = value;
                }
            }
        }

        #endregion Properties

        public Plugin()
        {
            _license = (EvrefenLicense)LicenseManager.Validate(this.GetType(), this);
        }

		~Plugin()
		{
			// Finalizer path; Dispose suppresses any further finalization.
			Dispose();
		}

		public void Dispose()
		{
            // Each resource is released and its field cleared; any exception is swallowed so it
            // never escapes, including when Dispose runs from the finalizer.
            try
            {
                if(this._license != null) this._license.Dispose();
                this._license = null;
                this._backuppath = null;
                // The oMenu setter disposes the menu when given null.
                this.oMenu = null;
                if (this._form != null)
                    this._form.Dispose();
                this._form = null;
                if (this._navpane != null)
                    this._navpane.Dispose();
                this._navpane = null;
            }
            catch (Exception) { }
            finally
			{
				GC.SuppressFinalize(this);
			}
		}

        public void ShowForm(Form parent, bool productLicensed)
        {
            if (this._backuppath == null)
                throw new System.NullReferenceException("Bevor das Form aufgerufen werden kann, muss der Backup-Pfad hinterlegt sein.");

            this.oForm.MdiParent = parent;

            if (!productLicensed)
            {
                // Only the window's top-level controls are disabled; in Windows Forms their child
                // controls also act disabled because Enabled is inherited.
                foreach (Control c in oForm.Controls)
                    c.Enabled = false;
            }

            this.oForm.Show();
        }

        // sets the reference to null if the form is closed directly inside the form
        // otherwise the object could use old references
        private void ClosingForm(object sender, EventArgs e)
        {
            // A new delegate for the same target and method compares equal, so this removes the
            // handler added when the window was created.
            if (_form != null)
                oMenu.OnShowControl -= new ShowControlHandler(_form.ShowControl);
            // Clearing the field makes the next oForm access create and wire a new window.
            _form = null;
        }

        private void ChangeMenuItem(byte Value)
        {
            // The byte sent by the window selects the matching tree item in the menu.
            this.oMenu.SelectTreeItem = Value;
        }

        /// <summary>
        /// Empty: starting and stopping the main function do nothing in this plugin.
        /// </summary>
        public void StartMainFunction(object sender, EventArgs e)
        {
        }

        public void StopMainFunction(object sender, EventArgs e)
        {
        }

    }
}
