/*
 * Exposes the backup feature to a host through IPlugin: a lazily built backup form, a navigation
 * pane holding the MenuBackup control, the form's toolbar and path settings. The constructor
 * validates the license, so creating a Plugin fails when none is granted. BackupPath has to be set
 * before NavPane, Toolbar, MdiParent, WindowState or ShowForm are used; each of them throws
 * NullReferenceException otherwise. The form passes its status-text events on through this
 * object's OnSetStatusText and is dropped when closed, so the next access builds a new one.
 */
using Licenses = Evrefen.Common.GetLicense;
using System;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using Evrefen.Common;
using TD.SandBar;
using TD.Eyefinder;

namespace Evrefen.Backup
{
    [LicenseProvider(typeof(Licenses.EvrefenLicenseProvider))]
    public class Plugin : IPlugin
    {
        #region "Items"

        #region "eigene Eventhandler"

        public event StringReturnEventHandler OnSetStatusText;

        public event EventHandler OnExit;

        #endregion

        #region "eigene Properties"
		private Licenses.EvrefenLicense license;
		private string  _configpath;
		private string  _backuppath;
		private string  _xmlmainsection;


		#endregion
        #region "eigene Menüpunkte"
        private Forms.FormBackup _formbackup;
        private NavigationPane   _navpane;
        private Controls.MenuBackup _menubackup;

        #endregion

        #endregion

        #region Constructor & Destructor
        public Plugin()
        {
            // LicenseManager.Validate throws LicenseException when the provider grants no valid
            // license, which aborts construction. The returned license is kept and disposed in
            // Dispose.
            license = (Licenses.EvrefenLicense)LicenseManager.Validate(this.GetType(),this);
        }
        ~Plugin()
        {
            Dispose();
        }

        /// <summary>
        /// Releases the license, menu, form and pane. Any error is swallowed, and SuppressFinalize
        /// in finally keeps the finalizer from calling this a second time.
        /// </summary>
        public void Dispose()
        {
            try
            {
               if (license != null) license.Dispose();
               license = null;
               _backuppath=null;
               // The oMenuBackup setter disposes the menu control when given null.
               oMenuBackup = null;
               if (_formbackup!=null) _formbackup.Dispose();
               _formbackup=null;
               if (_navpane != null) _navpane.Dispose();
               _navpane=null;
            }
            catch
            {
            }
            finally
            {
                GC.SuppressFinalize(this);
            }
        }
        #endregion

        #region Implementierung Interface
        #region "Properties"

        public string Name
        {
            // Reading the name builds the backup form if it does not exist yet.
            get { return this.oFormBackup.Text; }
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

        private Forms.FormBackup oFormBackup
        {
            get
            {
                // The lock makes concurrent first reads create only one form and attach the
                // handlers once.
                lock(this)
                {
                    if (_formbackup == null)
                    {
                       _formbackup = new Forms.FormBackup(this);
                        // Passes the form's status text on under this plugin's event; the null
                        // check skips it when the host has not subscribed.
                        _formbackup.OnSetStatusText += delegate(object sender, StringReturnEventArgs e)
                        {
                            if (OnSetStatusText != null) OnSetStatusText(sender, e);
                        };
                        // ClosingForm clears the field, so a closed form is never handed out
                        // again.
                        _formbackup.Closed += new EventHandler(ClosingForm);
                    }
                }
                return _formbackup;
            }
        }

        public NavigationPane NavPane
        {
            get
            {
                lock(this)
                { 
                    if (_backuppath==null) throw new System.NullReferenceException("Bevor das Property NavPane geholt werden kann, muss der Backup-Pfad hinterlegt sein.");
                    if (_navpane==null)
                    {
                        _navpane = new TD.Eyefinder.NavigationPane();
                        _navpane.Text = Language.GetString(10089);
 
                        _navpane.LargeImage = Evrefen.Common.Plugin.GetImage(ImageSize.Large);
                        _navpane.SmallImage = Evrefen.Common.Plugin.GetImage(ImageSize.Small);

                        // The pane hosts the single MenuBackup instance, which is created on first
                        // use and docked to fill.
                        _navpane.Controls.Add(this.oMenuBackup);
                    }
                }
                return _navpane;
            }
        }

        public TD.SandBar.ToolBar Toolbar
        {
            get
            {
                if (_backuppath==null) throw new System.NullReferenceException("Bevor das Property Toolbar geholt werden kann, muss der Backup-Pfad hinterlegt sein.");
                // Returns the form's toolbar, creating the form if needed.
                return this.oFormBackup.toolBar1;
            }
        }
        #endregion
        #region "Methoden"

        internal Controls.MenuBackup oMenuBackup
        {
            get
            {
                lock(this)
                { 
                    if (_menubackup==null)
                    {
                        _menubackup = new Controls.MenuBackup();
                        _menubackup.Dock=DockStyle.Fill;
                     }
                }

                return _menubackup;
            }

            set
            {
                 // Setting null disposes the current control; the next read builds a new one.
                 if (value==null && _menubackup!=null)  _menubackup.Dispose();
                 _menubackup = value;
            }
        }

        public Form MdiParent
        {
            set
            {
                lock(this)
                { 
                    if (_backuppath==null) throw new System.NullReferenceException("Bevor das Property MDIParent festgelegt werden kann, muss der Backup-Pfad hinterlegt sein.");
                	oFormBackup.MdiParent = value;
                }
            }
        }

        public FormWindowState WindowState
        {
            set
            {
                lock(this)
                { 
                  if (_backuppath == null) throw new System.NullReferenceException("Bevor das Property WindowsState festgelegt werden kann, muss der Backup-Pfad hinterlegt sein.");
                  oFormBackup.WindowState = value;
                }
            }
        }
        public void ShowForm(Form parent, bool productLicensed)
        {
             if (_backuppath==null) throw new System.NullReferenceException("Bevor das Form aufgerufen werden kann, muss der Backup-Pfad hinterlegt sein.");
             // MdiParent is assigned before Show, so the form opens as a child of parent.
             oFormBackup.MdiParent = parent;
             oFormBackup.Show();
        }


        private void ClosingForm(object sender, System.EventArgs e)
        {
                _formbackup = null;
        }

        public void StartMainFunction(object sender, EventArgs e)
        {
        }
        public void StopMainFunction(object sender, EventArgs e)
        {
        }
        #endregion

        public string XmlMainSection
        {
            get
            {
                return _xmlmainsection;
            }
            set
            {
                _xmlmainsection = value;
            }
        }

        #endregion

    }
}
