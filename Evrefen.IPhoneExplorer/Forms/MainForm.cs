/*
 * Builds the main window around a single Frame and keeps the status bar, the version label and the
 * menu texts in step with the Frame's connect, disconnect, detection, update and culture events.
 * The function summary docked on the left, the File and Favourites menus and the favourite entries
 * all reach content through ShowArea. ShowArea creates each content control once, caches it by
 * ContentType and makes it the only visible child of the content panel. OpenArea additionally
 * loads the device folders of the picture, ringtone, music and video views. The music list and the
 * ringtone maker hand songs to each other through ShowArea. Content controls report their loading
 * text to the status label through Loading and Loaded.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.IPhoneExplorer.Controls;
using Evrefen.IPhoneExplorer.Resources;
using Evrefen.IPhoneLib;
using Evrefen.IPhoneLib.Data;
using Evrefen.Web.Service.Contracts;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.IPhoneExplorer.Forms
{
    /// <summary>
    /// The program's window: creates the Frame, shows the function summary on the left and the
    /// content control of the chosen function beside it, and follows the device connection.
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// Each code becomes one entry of the Language menu; its Tag goes unchanged to
        /// Frame.SetCulture, which accepts only two- or five-character codes.
        /// </summary>
        private static readonly string[] LANGUAGES = { "en", "de", "fr", "es", "it", "pt", "tr", "ro", "ru", "sr", "zh" };

        private readonly Frame _frame;
        /// <summary>
        /// Holds at most one control per ContentType, so a view keeps its state when the user
        /// switches away and back; entries are never removed.
        /// </summary>
        private readonly Dictionary<ContentType, Control> _contentControls = new Dictionary<ContentType, Control>();

        public MainForm()
        {
            InitializeComponent();
            _frame = new Frame(this);
            _frame.IPhoneConnected += Frame_IPhoneConnected;
            _frame.IPhoneDisconnected += Frame_IPhoneDisconnected;
            _frame.Device_Detected += Frame_DeviceDetected;
            _frame.UpdateAvailable += Frame_UpdateAvailable;
            _frame.CultureChanged += Frame_CultureChanged;

            FunctionSummaryControl = new FunctionSummaryControl(_frame) { Dock = DockStyle.Left };
            FunctionSummaryControl.DisplayArea += FunctionSummaryControl_DisplayArea;
            FunctionSummaryControl.DonateClicked += FunctionSummaryControl_DonateClicked;
            Controls.Add(FunctionSummaryControl);
            // WinForms docks controls from the back of the z-order forward, so bringing the
            // fill-docked panel to the front makes it take only the space left beside the
            // left-docked summary instead of lying under it.
            ContentPanel.BringToFront();

            foreach (var language in LANGUAGES)
            {
                var item = new ToolStripMenuItem(language) { Tag = language };
                item.Click += LanguageMenuItem_Click;
                LanguageMenuItem.DropDownItems.Add(item);
            }
            // Sets the menu texts for the current culture once at startup, because the handler
            // otherwise runs only on later culture changes.
            Frame_CultureChanged(null, EventArgs.Empty);
        }

        public Frame Frame
        {
            get { return _frame; }
        }

        public FunctionSummaryControl FunctionSummaryControl { get; private set; }

        /// <summary>
        /// The content control shown now (null before the first function is chosen).
        /// </summary>
        public Control CurrentContent { get; private set; }

        /// <summary>
        /// Shows the content control of a function, creating it on first use.
        /// </summary>
        public Control ShowArea(ContentType contentType)
        {
            Control control;
            // A miss creates, docks and registers the control; a ContentType without a mapping
            // returns null before any visibility changes, so the current view stays as it is.
            if (!_contentControls.TryGetValue(contentType, out control))
            {
                control = CreateContentControl(contentType);
                if (control == null)
                    return null;
                control.Dock = DockStyle.Fill;
                // Only BaseUserControl subclasses report load progress; other controls are shown
                // without status updates.
                var baseControl = control as BaseUserControl;
                if (baseControl != null)
                {
                    baseControl.Loading += Content_Loading;
                    baseControl.Loaded += Content_Loaded;
                }
                _contentControls.Add(contentType, control);
                ContentPanel.Controls.Add(control);
            }
            // Hides every other cached view rather than removing it, so their state survives;
            // exactly one child of the panel is visible afterwards.
            foreach (Control other in ContentPanel.Controls)
                other.Visible = other == control;
            CurrentContent = control;
            return control;
        }

        private Control CreateContentControl(ContentType contentType)
        {
            // Returns null for any ContentType not listed here. Only the music list and the
            // ringtone maker get extra wiring, because they pass songs to each other through this
            // form.
            switch (contentType)
            {
                case ContentType.Picture:
                    return new PictureControl(_frame);
                case ContentType.Explorer:
                    return new ExplorerControl(_frame);
                case ContentType.Email:
                    return new EmailControl(_frame);
                case ContentType.Music:
                    var music = new Music2Control(_frame);
                    music.ConvertToRingtone += Music_ConvertToRingtone;
                    return music;
                case ContentType.Video:
                    return new Video2Control(_frame);
                case ContentType.Storage:
                    return new StorageControl(_frame);
                case ContentType.Ringtone:
                    return new RingtoneControl(_frame);
                case ContentType.SMS:
                    return new SMSControl(_frame);
                case ContentType.RingtoneMaker:
                    var ringtoneMaker = new RingtoneMakerControl(_frame);
                    ringtoneMaker.LoadFromIPhoneLibrary += RingtoneMaker_LoadFromIPhoneLibrary;
                    return ringtoneMaker;
            }
            return null;
        }

        private void RingtoneMaker_LoadFromIPhoneLibrary(object sender, EventArgs e)
        {
            // The ringtone maker takes a song of the phone's library: the music list opens in its
            // pick mode and hands the chosen song back through ConvertToRingtone.
            ((Music2Control)ShowArea(ContentType.Music)).LoadFilesForRingtoneMaker(false);
        }

        private void Music_ConvertToRingtone(object sender, EventArgs<IMediaData> e)
        {
            ((RingtoneMakerControl)ShowArea(ContentType.RingtoneMaker)).AnalysisFile(e.Value);
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // Connects to the device; the device manager raises IPhoneConnected when the phone is there.
            if (!_frame.Connect())
                SetStatus(Strings.Disconnected);
            // The asynchronous check returns at once; a newer version is reported later through
            // Frame.UpdateAvailable.
            if (_frame.UserSettings.LookForUpdates)
                _frame.CheckForUpdates(true);
        }

        private void FunctionSummaryControl_DisplayArea(object sender, EventArgs<ContentType> e)
        {
            OpenArea(e.Value);
        }

        /// <summary>
        /// Shows the content control of a function and loads the lists of its device folders.
        /// </summary>
        public Control OpenArea(ContentType contentType)
        {
            // Unlike ShowArea, this reloads the lists every time the area is opened, not only on
            // creation. Picture and ringtone views get their folder from the current device; music
            // and video load without a path; other views are only shown. A null control matches no
            // branch and null is returned.
            var control = ShowArea(contentType);
            if (control is PictureControl)
                ((PictureControl)control).LoadFiles(DeviceDirectories.GetPictureDir(_frame.IDevice));
            else if (control is RingtoneControl)
                ((RingtoneControl)control).LoadFiles(DeviceDirectories.GetRingtonesDir(_frame.IDevice));
            else if (control is Music2Control)
                ((Music2Control)control).LoadFiles();
            else if (control is Video2Control)
                ((Video2Control)control).LoadFiles();
            return control;
        }

        private void RingtonesMenuItem_Click(object sender, EventArgs e)
        {
            OpenArea(ContentType.Ringtone);
        }

        private void FunctionSummaryControl_DonateClicked(object sender, EventArgs e)
        {
            // Opens a fixed donation web page in the user's browser.
            Processing.LoadURLinBrowser("https://www.paypal.com/");
        }

        private void Frame_IPhoneConnected(object sender, ConnectEventArgs args)
        {
            SetStatus(Strings.Connected);
            // The label shows the product version after a fixed prefix, or is cleared when the
            // device reports no product version; without a SystemVersion the label keeps its old
            // text.
            if (_frame.IDevice != null && _frame.IDevice.SystemVersion != null)
                VersionStatusLabel.Text = _frame.IDevice.SystemVersion.ProductVersion != null
                    ? "iOS {0}".FormatPlaceHolders(_frame.IDevice.SystemVersion.ProductVersion)
                    : string.Empty;
        }

        private void Frame_IPhoneDisconnected(object sender, ConnectEventArgs args)
        {
            SetStatus(Strings.Disconnected);
            VersionStatusLabel.Text = string.Empty;
        }

        private void Frame_DeviceDetected(object sender, EventArgs<SystemVersion> e)
        {
            // When no version is reported the label keeps whatever text it already had.
            if (e.Value != null && e.Value.ProductVersion != null)
                VersionStatusLabel.Text = "iOS {0}".FormatPlaceHolders(e.Value.ProductVersion);
        }

        private void Frame_UpdateAvailable(object sender, EventArgs<ApplicationInfoResponse> e)
        {
            // Only tells the user; the update information passed in the event is not used here.
            MessageBox.Show(this, Strings.NewerVersionOnline, Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void Frame_CultureChanged(object sender, EventArgs e)
        {
            // Runs on every culture change, so each text set here comes from the resource strings
            // of the new UI culture.
            Text = _frame.InternalProductName;
            FavoritesMenuItem.Text = Strings.Favorites;
            ShowFavoritesMenuItem.Text = Strings.Favorites;
            LanguageMenuItem.Text = Strings.Languages;
            CheckForUpdateMenuItem.Text = Strings.CheckForUpdate;
            AboutMenuItem.Text = Strings.About.FormatPlaceHolders(_frame.InternalProductName);
            RingtonesMenuItem.Text = Strings.Ringtones;
            RunAppLauncherMenuItem.Text = Strings.RunAppLauncher;
            // The checked state follows the launcher's real install state, not the last click.
            RunAppLauncherMenuItem.Checked = IPELauncherService.IsInstalled;
            CloseMenuItem.Text = Strings.Close;
        }

        private void Content_Loading(object sender, EventArgs<string> e)
        {
            SetStatus(e.Value);
        }

        private void Content_Loaded(object sender, EventArgs e)
        {
            // Puts back the connection text that the loading message replaced, read from the
            // device's current state.
            SetStatus(_frame.IDevice != null && _frame.IDevice.IsConnected ? Strings.Connected : Strings.Disconnected);
        }

        private void SetStatus(string text)
        {
            ConnectionStatusLabel.Text = text;
        }

        private void FavoritesMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            // The favourites of the user and the system favourites, each opening the explorer there.
            while (FavoritesMenuItem.DropDownItems.Count > 2)
                FavoritesMenuItem.DropDownItems.RemoveAt(2);
            // User favourites come first, then the system favourites, both after the separator.
            AddFavoriteItems(FavoritesMenuItem.DropDownItems, _frame.UserSettings.Favorites);
            AddFavoriteItems(FavoritesMenuItem.DropDownItems, Favorites.SystemFavorites());
        }

        /// <summary>
        /// Recurses into children, so nested favourites become nested submenus to any depth.
        /// </summary>
        private void AddFavoriteItems(ToolStripItemCollection items, IEnumerable<Favorite> favorites)
        {
            foreach (var favorite in favorites)
            {
                var item = new ToolStripMenuItem(favorite.Name) { Tag = favorite };
                // Entries without a path get no click handler and act only as headers for their
                // children.
                if (favorite.AbsolutePath != null)
                    item.Click += FavoriteMenuItem_Click;
                if (favorite.HasChildrens)
                    AddFavoriteItems(item.DropDownItems, favorite.Childrens);
                items.Add(item);
            }
        }

        private void FavoriteMenuItem_Click(object sender, EventArgs e)
        {
            var favorite = (Favorite)((ToolStripItem)sender).Tag;
            OpenFavorite(favorite);
        }

        /// <summary>
        /// Shows the explorer at the favourite's folder.
        /// </summary>
        public void OpenFavorite(Favorite favorite)
        {
            var explorer = ShowArea(ContentType.Explorer) as ExplorerControl;
            // A null favourite or one without a path still switches to the explorer but leaves its
            // folder unchanged.
            if (explorer != null && favorite != null && favorite.AbsolutePath != null)
                explorer.NavigateTo(favorite.AbsolutePath);
        }

        private void ShowFavoritesMenuItem_Click(object sender, EventArgs e)
        {
            var explorer = ShowArea(ContentType.Explorer) as ExplorerControl;
            if (explorer != null)
                explorer.ToggleFavorites();
        }

        private void LanguageMenuItem_Click(object sender, EventArgs e)
        {
            _frame.SetCulture((string)((ToolStripItem)sender).Tag);
        }

        private void CheckForUpdateMenuItem_Click(object sender, EventArgs e)
        {
            // A synchronous call on the UI thread, so the window waits for the answer. A failed
            // call returns null, which NewerVersionOnline treats as no update, so being offline
            // also shows the no-update message.
            var update = _frame.CheckForUpdates(false);
            if (_frame.NewerVersionOnline(update))
                Frame_UpdateAvailable(this, new EventArgs<ApplicationInfoResponse>(update));
            else
                MessageBox.Show(this, Strings.NonUpdateAvailable, Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void AboutMenuItem_Click(object sender, EventArgs e)
        {
            using (var about = new FormAboutBox())
                about.ShowDialog(this);
        }

        private void RunAppLauncherMenuItem_Click(object sender, EventArgs e)
        {
            // The launcher starts with Windows (its Run entry) and offers the program when a device connects.
            try
            {
                // Toggles the launcher: an installed one is stopped before it is uninstalled; a
                // missing one is installed.
                if (IPELauncherService.IsInstalled)
                {
                    IPELauncherService.Stop();
                    IPELauncherService.Uninstall();
                }
                else
                {
                    IPELauncherService.Install();
                }
            }
            catch (Exception ex)
            {
                // A failure is only logged; the line below then shows whatever state the launcher
                // actually ended in.
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            RunAppLauncherMenuItem.Checked = IPELauncherService.IsInstalled;
        }

        private void CloseMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
