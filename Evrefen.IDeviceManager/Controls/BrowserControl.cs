using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Evrefen.Common;
using Microsoft.Win32;

namespace Evrefen.IDeviceManager.Controls
{
    /// <summary>
    /// Hosts a docked WebBrowser, re-raises its Navigated and DocumentCompleted events as its own,
    /// and writes the browser-emulation registry entry for the running executable.
    /// </summary>
    public class BrowserControl : UserControl
    {
        #region Fields

        private const string BrowserEmulationKey = "Software\\Microsoft\\Internet Explorer\\Main\\FeatureControl\\FEATURE_BROWSER_EMULATION";

        private readonly Frame _frame;
        private IContainer components;
        private WebBrowser Browser;
        
        #endregion

        #region Constructors

        /// <summary>
        /// The frame supplies the application path and the registry helper used at the end of
        /// construction, so a null frame is rejected before any control is built.
        /// </summary>
        public BrowserControl(Frame frame)
        {
            if (frame == null)
            {
                throw new ArgumentNullException("frame");
            }

            _frame = frame;

            // Must run before the settings below, because it creates the Browser instance they
            // configure.
            InitializeComponent();
            
            Browser.ScrollBarsEnabled = true;
            Browser.ScriptErrorsSuppressed = false;
            Browser.WebBrowserShortcutsEnabled = false;
            Browser.AllowWebBrowserDrop = false;
            Browser.IsWebBrowserContextMenuEnabled = false;
            Browser.Navigated += (sender, args) =>
            {
                try
                {
                    // Raised with this control as sender and the inner browser's arguments; any
                    // exception thrown by a subscriber is caught and dropped here.
                    Navigated?.Invoke(this, args);
                }
                catch
                {

                }
            };
            Browser.DocumentCompleted += (sender, args) =>
            {
                try
                {
                    var browser = sender as WebBrowser;
                    if (browser != null)
                    {
                        var webBrowser = browser;
                        if (webBrowser.Document != null && (webBrowser.Document.Window != null))
                        {
                            // Marking script errors as handled stops the page's error from
                            // reaching the browser's default handling; a handler is attached to
                            // the current window on each DocumentCompleted.
                            webBrowser.Document.Window.Error += (o, eventArgs) =>
                            {
                                eventArgs.Handled = true;
                            };
                        }
                    }
                    DocumentCompleted?.Invoke(this, args);
                }
                catch
                {

                }
            };

            RegisterAppForUsingWebBrowserAsIE9();
        }
      
        #endregion

        #region Events

        public event WebBrowserNavigatedEventHandler Navigated;
        /// <summary>
        /// Raised after the inner browser's own DocumentCompleted, once the error handler has been
        /// attached.
        /// </summary>
        public event WebBrowserDocumentCompletedEventHandler DocumentCompleted;

        #endregion

        #region Properties

        public string DocumentText
        {
            get
            {
                return Browser.DocumentText;
            }
        }
        #endregion

        #region Public methods

        public void Navigate(string urlString)
        {
            try
            {
                // A relative or malformed string makes the Uri constructor throw; the exception is
                // caught, so nothing is navigated.
                Navigate(new Uri(urlString));
            }
            catch
            {
                
            }
        }

        public void Navigate(Uri url)
        {
            try
            {
                Browser.Navigate(url);
            }
            catch
            {

            }
        }

        #endregion

        #region Private methods

        private void RegisterAppForUsingWebBrowserAsIE9()
        {
            // The emulation entry is keyed by file name only, so a path ending in Tool.exe gives
            // the value name "Tool.exe".
            string fileName = Path.GetFileName(_frame.CurrentDataVersion.ApplicationPath);
            var register = _frame.RegistryFunction;
            
            // The current-user hive is written without any rights check; the machine-wide hive
            // below is written only when the process has admin rights.
            var machinekey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry32);
            register.SetRegistryValue(machinekey, BrowserEmulationKey, fileName, 9999u);

            if (Computerinfo.HasAdminRights())
            {
                machinekey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
                register.SetRegistryValue(machinekey, BrowserEmulationKey, fileName, 9999u);
            }
        }

        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.Browser = new WebBrowser();
            this.SuspendLayout();
            // 
            // Browser
            // 
            this.Browser.AllowWebBrowserDrop = false;
            this.Browser.Dock = DockStyle.Fill;
            this.Browser.Location = new Point(0, 0);
            this.Browser.MinimumSize = new Size(20, 20);
            this.Browser.Name = "Browser";
            this.Browser.Size = new Size(884, 505);
            this.Browser.TabIndex = 1;
            this.Browser.WebBrowserShortcutsEnabled = false;
            // 
            // BrowserControl
            // 
            this.Controls.Add(this.Browser);
            this.Name = "BrowserControl";
            this.Size = new Size(884, 505);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
