using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.Services;
using Microsoft.Win32;
using Evrefen.Common;
using Evrefen.Common.ColumnSorter;
using Evrefen.Common.IconHelper;
using Evrefen.Common.Properties;
using Evrefen.Controls;
using Evrefen.IPhoneExplorer.Forms;
using Evrefen.IPhoneLib;
using Evrefen.IPhoneLib.Data;
using Evrefen.Serialization;
using Settings = Evrefen.IPhoneExplorer.Properties.Settings;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Text;
using Evrefen.IPhoneExplorer.Resources;
using MailMessage = Evrefen.IPhoneLib.Data.MailMessage;
using Form = System.Windows.Forms.Form;
using IDataAccess = Evrefen.Serialization.IDataAccess;
using Outlook = Microsoft.Office.Interop.Outlook;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.IPhoneExplorer.Controls
{
    public class BaseUserControl : UserControl, IBaseUserControl
    {
        #region Fields

        public const string DEVICE_ROOTPATH_NAME = "[root]";
        public const string DEVICE_DOWNLOAD_ROOTPATH_NAME = "[Storage]";
        private IContainer components;
        protected ToolTip ListViewItemToolTip;
        private string[] _iPhoneStartupPath;
        private ListViewColumnSorter _sorter;
        private LoadingForm _loadingForm;
        private string _copyOfLibraryDatabase,
                       _copyOfLocationDatabase,
                       _copyOfDynamicDatabase,
                       _copyOfMailDatabase,
                       _copyOfMail4ProtectedDatabase,
                       _copyOfSMSDatabase,
                       _copyOfAddressbookDatabase,
                       _copyOfPhotoDatabase;

        private Point _mousePosition = new Point(0, 0);
        private static Person[] _persons;
        private FolderNameForm _folderNameForm;
        private IconListManager _iconManager;

        protected internal static readonly ImageList _smallImages = new ImageList();
        protected internal static readonly ImageList _largeImages = new ImageList();

        private IEnumerable<MediaData> _mediaDatas;
        private const double MAX_PAGE_SIZE_FALLBACK = 100.0;

        #endregion Fields

        #region Events

        /// <summary>
        /// Loading event.
        /// </summary>
        public event EventHandler<EventArgs<string>> Loading;

        /// <summary>
        /// Loaded event.
        /// </summary>
        public event EventHandler Loaded;

        /// <summary>
        /// DownloadFromIPhone event.
        /// </summary>
        public event EventHandler<EventArgs<string>> DownloadFromIPhone;

        /// <summary>
        /// Moving event.
        /// </summary>
        public event EventHandler<EventArgs<string>> Moving;

        /// <summary>
        /// Uploading event.
        /// </summary>
        public event EventHandler<EventArgs<string>> Uploading;

        /// <summary>
        /// Uploaded event.
        /// </summary>
        public event EventHandler Uploaded;

        /// <summary>
        /// UploadDownloadProgress event.
        /// </summary>
        public event EventHandler<EventArgs<string, ProgressEventArgs>> UploadDownloadProgress;

        /// <summary>
        /// Downloading event.
        /// </summary>
        public event EventHandler<EventArgs<string>> Downloading;

        /// <summary>
        /// Downloaded event.
        /// </summary>
        public event EventHandler Downloaded;

        #endregion Events

        #region Constructors

        static BaseUserControl() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseUserControl"/> class.
        /// </summary>
        public BaseUserControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseUserControl"/> class.
        /// </summary>
        /// <param name="frame">Frame of iPhone Explorer.</param>
        /// <param name="listTypes">List types of the user control which parent is this base control.</param>
        /// <exception cref="ArgumentNullException">If arguments are null.</exception>
        public BaseUserControl(Frame frame, params ListType[] listTypes)
            : this()
        {
            if (frame == null)
                throw new ArgumentNullException("frame", "The parameter 'frame' can not be null.");
            this.Frame = frame;
            this.ListTypes = listTypes;
            frame.IPhone.RenamedFileOrDirectory += this.IPhone_RenamedFileOrDirectory;
            frame.IPhone.DeletedDirectory += this.IPhone_DeletedDirectory;
            frame.IPhone.CreatedDirectory += this.IPhone_CreatedDirectory;
            frame.IPhone.CreatedFile += this.IPhone_CreatedFile;
            frame.IPhone.Moving += this.IPhone_Moving;
            frame.IPhone.Moved += this.IPhone_Moved;
        }

        #endregion Constructors

        private void InitializeComponent()
        {
            this.components = new Container();
            this.ListViewItemToolTip = new ToolTip(this.components);
            this.SuspendLayout();
            this.ListViewItemToolTip.BackColor = Color.AliceBlue;
            this.ListViewItemToolTip.ToolTipIcon = ToolTipIcon.Info;
            this.Name = "BaseUserControl";
            this.ResumeLayout(false);
        }

        #region Private properties

        #endregion Private properties

        #region Public properties

        /// <summary>
        /// Gets or sets the current instance of the frame.
        /// </summary>
        public Frame Frame { get; set; }

        /// <summary>
        /// Gets the column sorter.
        /// </summary>
        /// <value>The column sorter.</value>
        /// <remarks>This property is never null.</remarks>
        public ListViewColumnSorter Sorter
        {
            get { return this._sorter ?? (this._sorter = new ListViewColumnSorter()); }
        }

        /// <summary>
        /// Gets or sets the path where enumeration of the files starts from.
        /// </summary>
        protected string[] IPhoneStartupPath
        {
            get { return this._iPhoneStartupPath == null ? new[] { DEVICE_ROOTPATH_NAME } : this._iPhoneStartupPath; }
            set
            {
                if (value == null || value.Length == 0)
                    this._iPhoneStartupPath = new[] { DEVICE_ROOTPATH_NAME };
                else
                    this._iPhoneStartupPath = value;
            }
        }

        /// <summary>
        /// Gets or seta value whether search files recursive or not.
        /// </summary>
        protected bool SearchFilesRecursive { get; set; }

        /// <summary>
        /// Gets an instance of the loading form.
        /// </summary>
        /// <value>The instance of the loading form.</value>
        /// <remarks>This property is never null.</remarks>
        public LoadingForm LoadingForm { get { return this._loadingForm ?? (this._loadingForm = new LoadingForm(this.Frame)); } }

        /// <summary>
        /// Gets or sets the list types of the user control.
        /// </summary>
        public ListType[] ListTypes { get; set; }

        #endregion Public properties

        #region Protected properties

        /// <summary>
        /// Gets the iphone library file path.
        /// </summary>
        protected string CopyOfMediaDatabase
        {
            get
            {
                this._copyOfLibraryDatabase = this.CopyOfLibraryDatabase;
                this._copyOfLocationDatabase = this.CopyOfLocationDatabase;
                this._copyOfDynamicDatabase = this.CopyOfDynamicDatabase;
                return this._copyOfLibraryDatabase;
            }
        }

        /// <summary>
        /// Gets the iphone library file path.
        /// </summary>
        protected string CopyOfLibraryDatabase
        {
            get
            {
                if (!this._copyOfLibraryDatabase.IsNullOrTrimmedEmpty() && File.Exists(this._copyOfLibraryDatabase))
                {
                    DateTime writeTime = File.GetLastWriteTime(this._copyOfLibraryDatabase);
                    DateTime now = DateTime.Now;
                    TimeSpan ts = writeTime.Subtract(now);
                    double minutes = ts.TotalMinutes;
                    if (minutes >= (this.Frame.UserSettings.DBRefreshInterval.GetValueOrDefault(20) * -1))
                        return this._copyOfLibraryDatabase;
                }
                this._copyOfLibraryDatabase = this.DownloadFile(this.Frame.IPhone.GetAudioLibraryDatabasePath());
                return this._copyOfLibraryDatabase;
            }
        }

        /// <summary>
        /// Gets the iphone location file path.
        /// </summary>
        protected string CopyOfLocationDatabase
        {
            get
            {
                if (!this._copyOfLocationDatabase.IsNullOrTrimmedEmpty() && File.Exists(this._copyOfLocationDatabase))
                {
                    DateTime writeTime = File.GetLastWriteTime(this._copyOfLocationDatabase);
                    DateTime now = DateTime.Now;
                    TimeSpan ts = writeTime.Subtract(now);
                    double minutes = ts.TotalMinutes;
                    if (minutes >= (this.Frame.UserSettings.DBRefreshInterval.GetValueOrDefault(20) * -1))
                        return this._copyOfLocationDatabase;
                }
                this._copyOfLocationDatabase = this.DownloadFile(this.Frame.IPhone.GetAudioLocationDatabasePath());
                return this._copyOfLocationDatabase;
            }
        }

        /// <summary>
        /// Gets the iphone dynamic file path.
        /// </summary>
        protected string CopyOfDynamicDatabase
        {
            get
            {
                if (!this._copyOfDynamicDatabase.IsNullOrTrimmedEmpty() && File.Exists(this._copyOfDynamicDatabase))
                {
                    DateTime writeTime = File.GetLastWriteTime(this._copyOfDynamicDatabase);
                    DateTime now = DateTime.Now;
                    TimeSpan ts = writeTime.Subtract(now);
                    double minutes = ts.TotalMinutes;
                    if (minutes >= (this.Frame.UserSettings.DBRefreshInterval.GetValueOrDefault(20) * -1))
                        return this._copyOfDynamicDatabase;
                }
                this._copyOfDynamicDatabase = this.DownloadFile(this.Frame.IPhone.GetDynamicDatabasePath());
                return this._copyOfDynamicDatabase;
            }
        }

        /// <summary>
        /// Gets the iphone mail file path.
        /// </summary>
        protected string CopyOfMailDatabase
        {
            get
            {
                bool refresh = true;
                if (!this._copyOfMailDatabase.IsNullOrTrimmedEmpty() && File.Exists(this._copyOfMailDatabase))
                {
                    DateTime writeTime = File.GetLastWriteTime(this._copyOfMailDatabase);
                    DateTime now = DateTime.Now;
                    TimeSpan ts = writeTime.Subtract(now);
                    double minutes = ts.TotalMinutes;
                    if (minutes >= (this.Frame.UserSettings.DBRefreshInterval.GetValueOrDefault(2) * -1))
                        refresh = false;
                }
                if (refresh)
                    this._copyOfMailDatabase = this.DownloadFile(this.Frame.IPhone.GetMailDatabasePath());
                try
                {
                    this._copyOfMail4ProtectedDatabase = this.CopyOfMail4ProtectedDatabase;
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(null, TraceLevel.Info, ex, "Cannot download Protected Index file");
                }
                return this._copyOfMailDatabase;
            }
            set { this._copyOfMailDatabase = value; }
        }

        /// <summary>
        /// Gets the iPhone protected mail index database path.
        /// </summary>
        /// <value>
        /// If there is no IPhone connection null is returned.
        /// </value>
        protected string CopyOfMail4ProtectedDatabase
        {
            get
            {
                if (!this._copyOfMail4ProtectedDatabase.IsNullOrTrimmedEmpty() && File.Exists(this._copyOfMail4ProtectedDatabase))
                {
                    DateTime writeTime = File.GetLastWriteTime(this._copyOfMail4ProtectedDatabase);
                    DateTime now = DateTime.Now;
                    TimeSpan ts = writeTime.Subtract(now);
                    double minutes = ts.TotalMinutes;
                    if (minutes >= (this.Frame.UserSettings.DBRefreshInterval.GetValueOrDefault(2) * -1))
                        return this._copyOfMail4ProtectedDatabase;
                }
                this._copyOfMail4ProtectedDatabase = this.DownloadFile(this.Frame.IPhone.GetProtectedIndexDatabasePath());
                return this._copyOfMail4ProtectedDatabase;
            }
        }

        /// <summary>
        /// Gets the iphone SMS file path.
        /// </summary>
        protected string CopyOfSMSDatabase
        {
            get
            {
                if (!this._copyOfSMSDatabase.IsNullOrTrimmedEmpty() && File.Exists(this._copyOfSMSDatabase))
                {
                    DateTime writeTime = File.GetLastWriteTime(this._copyOfSMSDatabase);
                    DateTime now = DateTime.Now;
                    TimeSpan ts = writeTime.Subtract(now);
                    double minutes = ts.TotalMinutes;
                    if (minutes >= (this.Frame.UserSettings.DBRefreshInterval.GetValueOrDefault(2) * -1))
                        return this._copyOfSMSDatabase;
                }
                this._copyOfSMSDatabase = this.DownloadFile(this.Frame.IPhone.GetSMSDatabasePath());
                return this._copyOfSMSDatabase;
            }
        }

        /// <summary>
        /// Gets the iphone addressbook file path.
        /// </summary>
        protected string CopyOfAddressbookDatabase
        {
            get
            {
                if (!this._copyOfAddressbookDatabase.IsNullOrTrimmedEmpty() && File.Exists(this._copyOfAddressbookDatabase))
                {
                    DateTime writeTime = File.GetLastWriteTime(this._copyOfAddressbookDatabase);
                    DateTime now = DateTime.Now;
                    TimeSpan ts = writeTime.Subtract(now);
                    double minutes = ts.TotalMinutes;
                    if (minutes >= (this.Frame.UserSettings.DBRefreshInterval.GetValueOrDefault(5) * -1))
                        return this._copyOfAddressbookDatabase;
                }
                this._copyOfAddressbookDatabase = this.DownloadFile(this.Frame.IPhone.GetAddressbookDatabasePath());
                return this._copyOfAddressbookDatabase;
            }
        }

        /// <summary>
        /// Gets the iphone photos file path.
        /// </summary>
        protected string CopyOfPhotoDatabase
        {
            get
            {
                if (!this._copyOfPhotoDatabase.IsNullOrTrimmedEmpty() && File.Exists(this._copyOfPhotoDatabase))
                {
                    DateTime writeTime = File.GetLastWriteTime(this._copyOfPhotoDatabase);
                    DateTime now = DateTime.Now;
                    TimeSpan ts = writeTime.Subtract(now);
                    double minutes = ts.TotalMinutes;
                    if (minutes >= (this.Frame.UserSettings.DBRefreshInterval.GetValueOrDefault(2) * -1))
                        return this._copyOfPhotoDatabase;
                }
                this._copyOfPhotoDatabase = this.DownloadFile(this.Frame.IPhone.GetPhotoDatabasePath());
                return this._copyOfPhotoDatabase;
            }
        }

        private FolderNameForm FolderNameForm { get { return this._folderNameForm ?? (this._folderNameForm = new FolderNameForm()); } }

        protected IconListManager IconManager { get { return this._iconManager ?? (this._iconManager = new IconListManager(_smallImages, _largeImages)); } }

        protected internal short PageIndex { get; set; }

        protected internal short MaxPages { get; private set; }

        protected internal short VirtualItemCount { get; private set; }

        #endregion Protected properties

        #region On event

        /// <summary>
        /// On event loading.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected virtual void OnLoading(EventArgs<string> e)
        {
            EventHandler<EventArgs<string>> handler = this.Loading;
            this.Cursor = Cursors.WaitCursor;
            if (handler != null)
                foreach (EventHandler<EventArgs<string>> item in handler.GetInvocationList())
                {
                    ISynchronizeInvoke target = item.Target as ISynchronizeInvoke;
                    try
                    {
                        if (target != null && target.InvokeRequired)
                            target.Invoke(item, new object[] { this, e });
                        else
                            item(this, e);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Info, ex);
                    }
                }
        }

        /// <summary>
        /// On event loaded.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected virtual void OnLoaded(EventArgs e)
        {
            EventHandler handler = this.Loaded;
            if (handler != null)
                foreach (EventHandler item in handler.GetInvocationList())
                {
                    ISynchronizeInvoke target = item.Target as ISynchronizeInvoke;
                    try
                    {
                        if (target != null && target.InvokeRequired)
                            target.Invoke(item, new object[] { this, e });
                        else
                        {
                            this.Cursor = Cursors.Default;
                            item(this, e);
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, ex);
                    }
                }
        }

        /// <summary>
        /// On event uploading.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected virtual void OnUploading(EventArgs<string> e)
        {
            EventHandler<EventArgs<string>> handler = this.Uploading;
            if (handler != null)
                foreach (EventHandler<EventArgs<string>> item in handler.GetInvocationList())
                {
                    ISynchronizeInvoke target = item.Target as ISynchronizeInvoke;
                    try
                    {
                        if (target != null && target.InvokeRequired)
                            target.Invoke(item, new object[] { this, e });
                        else
                        {
                            this.Cursor = Cursors.WaitCursor;
                            item(this, e);
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, ex);
                    }
                }
        }

        /// <summary>
        /// On event uploaded.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected virtual void OnUploaded(EventArgs<string> e)
        {
            EventHandler handler = this.Uploaded;
            if (handler != null)
                foreach (EventHandler item in handler.GetInvocationList())
                {
                    ISynchronizeInvoke target = item.Target as ISynchronizeInvoke;
                    try
                    {
                        if (target != null && target.InvokeRequired)
                            target.Invoke(item, new object[] { this, e });
                        else
                            item(this, e);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, ex);
                    }
                }
        }

        /// <summary>
        /// On event upload download progress.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected virtual void OnUploadDownloadProgress(EventArgs<string, ProgressEventArgs> e)
        {
            EventHandler<EventArgs<string, ProgressEventArgs>> handler = this.UploadDownloadProgress;
            if (handler != null)
                foreach (EventHandler<EventArgs<string, ProgressEventArgs>> item in handler.GetInvocationList())
                {
                    ISynchronizeInvoke target = item.Target as ISynchronizeInvoke;
                    try
                    {
                        if (target != null && target.InvokeRequired)
                            target.Invoke(item, new object[] { this, e });
                        else
                            item(this, e);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, ex);
                    }
                }
        }

        /// <summary>
        /// On event downloading.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected virtual void OnDownloading(EventArgs<string> e)
        {
            EventHandler<EventArgs<string>> handler = this.Downloading;
            if (handler != null)
                foreach (EventHandler<EventArgs<string>> item in handler.GetInvocationList())
                {
                    ISynchronizeInvoke target = item.Target as ISynchronizeInvoke;
                    try
                    {
                        if (target != null && target.InvokeRequired)
                            target.Invoke(item, new object[] { this, e });
                        else
                        {
                            this.Cursor = Cursors.WaitCursor;
                            item(this, e);
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, ex);
                    }
                }
        }

        /// <summary>
        /// On event downloaded.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected virtual void OnDownloaded(EventArgs e)
        {
            EventHandler handler = this.Downloaded;
            if (handler != null)
                foreach (EventHandler item in handler.GetInvocationList())
                {
                    ISynchronizeInvoke target = item.Target as ISynchronizeInvoke;
                    try
                    {
                        if (target != null && target.InvokeRequired)
                            target.Invoke(item, new object[] { this, e });
                        else
                            item(this, e);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, ex);
                    }
                }
        }

        /// <summary>
        /// On event download from iPhone.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected virtual void OnDownloadFromIPhone(EventArgs<string> e)
        {
            EventHandler<EventArgs<string>> handler = this.DownloadFromIPhone;
            if (handler != null)
                foreach (EventHandler<EventArgs<string>> item in handler.GetInvocationList())
                {
                    ISynchronizeInvoke target = item.Target as ISynchronizeInvoke;
                    try
                    {
                        if (target != null && target.InvokeRequired)
                            target.Invoke(item, new object[] { this, e });
                        else
                        {
                            this.Cursor = Cursors.WaitCursor;
                            item(this, e);
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, ex);
                    }
                }
        }

        /// <summary>
        /// On event moving.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected virtual void OnMoving(EventArgs<string> e)
        {
            EventHandler<EventArgs<string>> handler = this.Moving;
            if (handler != null)
                foreach (EventHandler<EventArgs<string>> item in handler.GetInvocationList())
                {
                    ISynchronizeInvoke target = item.Target as ISynchronizeInvoke;
                    try
                    {
                        if (target != null && target.InvokeRequired)
                            target.Invoke(item, new object[] { this, e });
                        else
                        {
                            this.Cursor = Cursors.WaitCursor;
                            item(this, e);
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, ex);
                    }
                }
        }

        #endregion On event

        #region Protected methods

        #region Pull from iPhone

        protected void DownloadFilesAsync(ListView.SelectedListViewItemCollection selectedItems, string destinationPath, bool overwrite, Action<TransferResult> finishedCallback = null)
        {
            if (selectedItems == null || destinationPath.IsNullOrTrimmedEmpty())
                return;
            IList<string> sourceFiles = new List<string>(selectedItems.Count);
            IDictionary<string, string> sourceToTargetFileMapping = null;
            foreach (ListViewItem item in selectedItems)
            {
                string source = this.GetSourceFile(item);
                if (!source.IsNullOrTrimmedEmpty())
                {
                    sourceFiles.Add(source);
                    if (item.Tag is MediaData)
                    {
                        if (sourceToTargetFileMapping == null)
                            sourceToTargetFileMapping = new Dictionary<string, string>(selectedItems.Count);
                        var filename = CreateFileName(item.Tag as MediaData);
                        if (filename != null && !sourceToTargetFileMapping.ContainsKey(source))
                            sourceToTargetFileMapping.Add(source, filename);
                    }
                }
            }
            this.DownloadFilesAsync(sourceFiles, destinationPath, overwrite, finishedCallback, sourceToTargetFileMapping);
        }

        protected void DownloadFilesAsync(ICollection<string> sourceFiles, string destinationPath, bool overwrite, Action<TransferResult> finishedCallback = null, IDictionary<string, string> sourceToTargetFileMapping = null)
        {
            if (sourceFiles == null || destinationPath.IsNullOrTrimmedEmpty())
                return;
            if (sourceFiles.Count == 0)
            {
                MessageBox.Show(this, Strings.NonFilesSelected, Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            Trace.WriteLine(null, TraceLevel.Verbose, "DownloadFilesAsync ->");
            try
            {
                this.DownloadFilesAsync(new TransferContainer(this.Frame.IPhone, sourceFiles, destinationPath, finishedCallback) { Overwrite = overwrite, SourceToTargetFileMapping = sourceToTargetFileMapping });
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }

        protected void DownloadFilesAsync(ListView listView, Environment.SpecialFolder specialFolder, Action<TransferResult> finishedCallback = null)
        {
            if (listView == null)
                return;
            try
            {
                if (listView.SelectedItems.Count == 0)
                {
                    MessageBox.Show(this, Strings.NonFilesSelected, Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                this.DownloadFilesAsync(listView.SelectedItems, Environment.GetFolderPath(specialFolder), false, finishedCallback);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }

        protected void DownloadFilesAsync(TransferContainer container)
        {
            if (container == null)
                throw new ArgumentNullException("container", "The argument 'container' can not be null.");
            AsyncExecutionFinishedCallback<TransferContainer, TransferContainer>.Execute(this.DownloadFilesAsyncInternal, container, this.TransferFinished);
        }

        protected void DownloadFileAsync(TransferContainer container)
        {
            if (container == null)
                throw new ArgumentNullException("container", "The argument 'container' can not be null.");
            AsyncExecutionFinishedCallback<TransferContainer, TransferContainer>.Execute(this.DownloadFilesAsyncInternal, container, this.TransferFinished);
        }

        /// <summary>
        /// Downloads an IPhone file in asynchron way and fires an OnDownloaded event when done.
        /// </summary>
        /// <param name="item">The list view item to download.</param>
        /// <param name="destinationPath">The destination path on PC where the IPhone file should be copied to.</param>
        /// <param name="overwrite">True to overwrite read total file, false otherwise.</param>
        /// <param name="finishedCallback">Callback method that is called when the all item were downloaded.</param>
        protected void DownloadFileAsync(ListViewItem item, string destinationPath, bool overwrite = false, Action<TransferResult> finishedCallback = null)
        {
            if (item == null || item.Tag == null || destinationPath.IsNullOrTrimmedEmpty())
                return;
            try
            {
                TransferContainer container = new TransferContainer(this.Frame.IPhone, new[] { this.GetSourceFile(item) }, destinationPath, finishedCallback) { Overwrite = overwrite, DestinationIsFile = System.IO.Path.HasExtension(destinationPath) };
                this.DownloadFilesAsync(container);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }

        /// <summary>
        /// Downloads an IPhone file in asynchron way and fires an OnDownloaded event when done.
        /// </summary>
        /// <param name="sourceFile">The IPhone source file to download.</param>
        /// <param name="destinationPath">The destination path on PC where the IPhone file should be copied to.</param>
        /// <param name="overwrite">True to overwrite read total file, false otherwise.</param>
        /// <param name="finishedCallback">Callback method that is called when the all item were downloaded.</param>
        protected void DownloadFileAsync(String sourceFile, string destinationPath, bool overwrite = false, Action<TransferResult> finishedCallback = null)
        {
            if (sourceFile.IsNullOrTrimmedEmpty() || destinationPath.IsNullOrTrimmedEmpty())
                return;
            try
            {
                this.DownloadFilesAsync(new[] { sourceFile }, destinationPath, overwrite, finishedCallback);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }

        /// <summary>
        /// Downloads an IPhone file of a media item in asynchron way and fires an OnDownloaded event when done.
        /// </summary>
        /// <param name="mediaData">The Mediadata item the file should be download.</param>
        /// <param name="destinationPath">The destination path on PC where the IPhone file should be copied to.</param>
        /// <param name="overwrite">True to overwrite read total file, false otherwise.</param>
        /// <param name="finishedCallback">Callback method that is called when the all item were downloaded.</param>
        protected void DownloadFileAsync(MediaData mediaData, string destinationPath, bool overwrite = false, Action<TransferResult> finishedCallback = null)
        {
            if (mediaData == null || destinationPath.IsNullOrTrimmedEmpty())
                return;
            try
            {
                this.DownloadFilesAsync(new[] { this.GetSourceFile(mediaData) }, destinationPath, overwrite, finishedCallback);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }

        private AsyncResult<TransferContainer, TransferContainer> DownloadFilesAsyncInternal(TransferContainer argument)
        {
            AsyncResult<TransferContainer, TransferContainer> result = new AsyncResult<TransferContainer, TransferContainer> { Argument = argument, Result = argument };
            if (argument == null || argument.Source == null || argument.DestinationPath == null)
                return result;
            argument.Transfer.Tag = argument.Tag;
            argument.FinishedDelegate = (Action<TransferResult>)Delegate.Combine(argument.FinishedDelegate, new Action<TransferResult>(this.AddToFileCache));
            foreach (string source in argument.Source)
            {
                try
                {
                    if (this.Frame.IPhone.Exists(source))
                    {
                        string sourceFileName;
                        if (argument.SourceToTargetFileMapping != null && argument.SourceToTargetFileMapping.ContainsKey(source))
                            sourceFileName = argument.SourceToTargetFileMapping[source];
                        else
                            sourceFileName = (source.LastIndexOf('/') > -1 && source.LastIndexOf('/') < source.Length)
                                                 ? source.Substring(source.LastIndexOf('/') + 1)
                                                 : source;
                        this.OnDownloading(new EventArgs<string>(sourceFileName));
                        string tempFile = Path.GetTempFileName();
                        bool downloaded = argument.EnableProgress ? this.Frame.IPhone.Download(source, tempFile, this.DownloadProgress)
                                                                  : this.Frame.IPhone.Download(source, tempFile);
                        string filename;
                        string basePath;
                        if (Path.HasExtension(argument.DestinationPath) || argument.DestinationIsFile)
                        {
                            filename = argument.DestinationPath;
                            basePath = Path.GetDirectoryName(argument.DestinationPath);
                        }
                        else
                        {
                            filename = Path.Combine(argument.DestinationPath, sourceFileName);
                            basePath = argument.DestinationPath;
                        }
                        if (basePath.IsNullOrTrimmedEmpty())
                            basePath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                        if (downloaded)
                        {
                            try
                            {
                                if (!Directory.Exists(basePath))
                                    Directory.CreateDirectory(basePath);
                                var tempFilename = Path.Combine(Path.GetTempPath(), Path.GetFileName(filename));
                                if (!FileFunctions.IsFileInUse(tempFilename))
                                {
                                    var tempFilenameValid = false;
                                    try
                                    {
                                        File.Copy(tempFile, tempFilename, true);
                                        tempFilenameValid = true;
                                        if (File.Exists(tempFile))
                                            File.Delete(tempFile);
                                    }
                                    catch (IOException ioEx)
                                    {
                                        Trace.WriteLine(null, TraceLevel.Info, ioEx);
                                    }
                                    if (this.Frame.FileFunction.Move(tempFilenameValid ? tempFilename : tempFile, filename, IntPtr.Zero, !argument.Overwrite))
                                    {
                                        argument.Transfer.Loaded.Add(filename);
                                    }
                                    else
                                        argument.Transfer.NotLoaded.Add(new TransferException(filename, null));
                                }
                                else
                                {
                                    Trace.WriteLine(null, TraceLevel.Info, "The file '{0}' is already in use!".FormatPlaceHolders(tempFilename));
                                    argument.Transfer.NotLoaded.Add(new TransferException(filename, new IOException("The file '{0}' is already in use!".FormatPlaceHolders(tempFilename))));
                                }
                            }
                            catch (NullReferenceException nreEx)
                            {
                                Trace.WriteLine(null, TraceLevel.Warning, nreEx);
                                argument.Transfer.NotLoaded.Add(new TransferException(filename, nreEx));
                            }
                            catch (IOException ioEx)
                            {
                                Trace.WriteLine(null, TraceLevel.Warning, ioEx);
                                argument.Transfer.NotLoaded.Add(new TransferException(filename, ioEx));
                            }
                        }
                        else
                        {
                            Trace.WriteLine(null, TraceLevel.Warning, "Source file '{0}' could not be download.".FormatPlaceHolders(source));
                            argument.Transfer.NotLoaded.Add(new TransferException(filename, new IOException(Strings.IPhoneOccursDownladError)));
                            result.Exception = new IOException(Strings.IPhoneOccursDownladError);
                        }
                    }
                    else
                    {
                        Trace.WriteLine(null, TraceLevel.Warning, "Source file '{0}' could not be found.".FormatPlaceHolders(source));
                        argument.Transfer.NotLoaded.Add(new TransferException(source, new IOException(Strings.IPhoneOccursDownladError)));
                        result.Exception = new IOException(Strings.IPhoneOccursDownladError);
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(null, TraceLevel.Error, ex);
                    result.Argument.Transfer.NotLoaded.Add(new TransferException(source, new IOException(Strings.IPhoneOccursDownladError)));
                    result.Exception = ex;
                }
            }
            return result;
        }

        protected string DownloadFile(string iPhoneFilePath, string destinationPath, bool raiseStatusEvents, bool enableDownloadProgress)
        {
            if (this.InvokeRequired)
                return (string)this.Invoke(new GenericInvoker<string>(this.DownloadFile), new object[] { iPhoneFilePath, destinationPath, raiseStatusEvents, enableDownloadProgress });
            if (iPhoneFilePath.IsNullOrTrimmedEmpty() || destinationPath.IsNullOrTrimmedEmpty())
                return null;
            string sourceFile = iPhoneFilePath;
            string targetFile = null;
            if (raiseStatusEvents)
                this.Cursor = Cursors.WaitCursor;
            Trace.WriteLine(null, TraceLevel.Verbose, "DownloadFile ->");
            try
            {
                if (!Directory.Exists(destinationPath))
                    Directory.CreateDirectory(destinationPath);
                if (!destinationPath.EndsWith(@"\"))
                    destinationPath = string.Format("{0}\\", destinationPath);
                targetFile = string.Format("{0}{1}", destinationPath, sourceFile.Substring(sourceFile.LastIndexOf('/') + 1));
                Trace.WriteLine(null, TraceLevel.Verbose, string.Format("destination file {0}", targetFile));
                if (this.Frame.IPhone.Exists(sourceFile))
                {
                    if (raiseStatusEvents)
                    {
                        this.OnDownloadFromIPhone(new EventArgs<string>(string.Format(Strings.DownloadFile, Path.GetFileName(targetFile))));
                        this.OnDownloading(new EventArgs<string>(Path.GetFileName(targetFile)));
                    }
                    Trace.WriteLine(null, TraceLevel.Verbose, "File exists on device");
                    if (File.Exists(targetFile))
                    {
                        Trace.WriteLine(null, TraceLevel.Verbose, "File {0} does already exists on PC".FormatPlaceHolders(targetFile));
                        try
                        {
                            Trace.WriteLine(null, TraceLevel.Verbose, "Delete existing file ->");
                            File.Delete(targetFile);
                            Trace.WriteLine(null, TraceLevel.Verbose, "Delete existing file <-");
                        }
                        catch (IOException ex)
                        {
                            Trace.WriteLine(null, TraceLevel.Warning, ex);
                        }
                    }
                    // Finally download the file
                    try
                    {
                        this.Frame.IPhone.Download(sourceFile, targetFile);
                    }
                    catch (IOException ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, ex, "Could not download file '{0}' > delete file".FormatPlaceHolders(sourceFile));
                        if (File.Exists(targetFile))
                            File.Delete(targetFile);
                        throw;
                    }
                    if (targetFile.StartsWith(Path.GetTempPath(), StringComparison.OrdinalIgnoreCase))
                        this.Frame.DownloadCache.Add(targetFile);
                    Trace.WriteLine(null, TraceLevel.Verbose, "File downloaded");
                }
                else
                    Trace.WriteLine(null, TraceLevel.Verbose, "File does not exists on device");
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            finally
            {
                if (raiseStatusEvents)
                {
                    this.OnDownloaded(EventArgs.Empty);
                    this.OnLoaded(EventArgs.Empty);
                    this.Cursor = Cursors.Default;
                }
            }
            Trace.WriteLine(null, TraceLevel.Verbose, "DownloadFile <-");
            return File.Exists(targetFile) ? targetFile : null;
        }

        /// <summary>
        /// Downloads an IPhone file.
        /// </summary>
        /// <param name="item">The list view item to download.</param>
        /// <returns>Absolut file path where file was downloaded to.</returns>
        protected string DownloadFile(ListViewItem item)
        {
            return this.DownloadFile(item, this.Frame.UserSettings.CustomTempPath);
        }

        /// <summary>
        /// Downloads an IPhone file.
        /// </summary>
        /// <param name="iPhoneFilePath">IPhone file path that should be downloaded.</param>
        /// <returns>Absolut file path where file was downloaded to.</returns>
        protected string DownloadFile(string iPhoneFilePath)
        {
            return this.DownloadFile(iPhoneFilePath, this.Frame.UserSettings.CustomTempPath, true, false);
        }

        /// <summary>
        /// Downloads an IPhone file.
        /// </summary>
        /// <param name="item">The list view item to download.</param>
        /// <param name="destinationPath">They destination path where the IPhone files should be copied to.</param>
        /// <returns>Absolute file path where file was downloaded to.</returns>
        protected string DownloadFile(ListViewItem item, string destinationPath)
        {
            if (item == null || item.Tag == null || destinationPath.IsNullOrTrimmedEmpty())
                return null;
            if (item.Tag is MediaData)
            {
                MediaFile file = (item.Tag as MediaData).File;
                return file == null ? string.Empty : this.DownloadFile(file.FullFilePath(this.Frame.IPhone), destinationPath, true, false);
            }
            return this.DownloadFile(item.Tag.ToString(), destinationPath, true, false);
        }

        /// <summary>
        /// Downloads the selected files.
        /// </summary>
        /// <param name="fileListView">List view with file items.</param>
        /// <returns>The selected downloaded files, otherwise empty.</returns>
        public string[] DownloadFiles(ListView fileListView)
        {
            string[] result = null;
            if (fileListView == null || fileListView.SelectedItems.Count == 0)
                return result;
            this.Cursor = Cursors.WaitCursor;
            List<string> downloadedFiles = new List<string>();
            foreach (ListViewItem item in fileListView.SelectedItems)
            {
                try
                {
                    var tempFile = this.DownloadFile(item);
                    if (!tempFile.IsNullOrTrimmedEmpty())
                    {
                        string result1;
                        if (item.Tag is MediaData)
                        {
                            if (System.IO.Path.GetDirectoryName(tempFile) == null)
                                continue;
                            var tempDestination = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(tempFile), CreateFileName(item.Tag as MediaData));
                            if (!FileFunctions.IsFileInUse(tempDestination))
                                File.Copy(tempFile, tempDestination, true);
                            else
                                throw new IOException("The file '{0}' is already in use.".FormatPlaceHolders(tempDestination));
                            result1 = tempDestination;
                        }
                        else
                            result1 = tempFile;
                        downloadedFiles.Add(result1);
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(null, TraceLevel.Error, ex);
                }
            }
            this.Cursor = Cursors.Default;
            return downloadedFiles.ToArray();
        }

        /// <summary>
        /// Downloads an IPhone directory and her sub directories asynchronly and fires an OnDownloaded event when done.
        /// </summary>
        /// <param name="deviceDirPath">The IPhone device directory path to search for files.</param>
        /// <param name="destinationPath">The destination path on PC where the directory and her sub directories should be copied to.</param>
        /// <param name="recursive">True if directory should be search in recursive way, false otherwise.</param>
        /// <param name="finishedCallback">Callback method that is called when the all item were downloaded.</param>
        protected void DownloadDirectoryAsync(string deviceDirPath, string destinationPath, bool recursive, Action<TransferResult> finishedCallback = null)
        {
            if (deviceDirPath.IsNullOrTrimmedEmpty())
                throw new ArgumentNullException("deviceDirPath", "The parameter 'deviceDirPath' can not be null.");
            if (destinationPath.IsNullOrTrimmedEmpty())
                throw new ArgumentNullException("destinationPath", "The parameter 'destinationPath' can not be null.");
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<string, string, bool, Action<TransferResult>>(this.DownloadDirectoryAsync), deviceDirPath, destinationPath, recursive, finishedCallback);
                return;
            }
            try
            {
                TransferContainer tmpSourceFile = new TransferContainer(this.Frame.IPhone, new[] { deviceDirPath }, destinationPath, recursive, finishedCallback);
                AsyncExecutionFinishedCallback<TransferContainer, TransferContainer>.Execute(this.DownloadDirectoryAsyncInternal, tmpSourceFile, this.TransferFinished);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex, Strings.IPhoneOccursDownladError);
            }
        }

        private AsyncResult<TransferContainer, TransferContainer> DownloadDirectoryAsyncInternal(TransferContainer container)
        {
            AsyncResult<TransferContainer, TransferContainer> result = new AsyncResult<TransferContainer, TransferContainer> { Argument = container, Result = container };
            if (container == null || container.Source == null)
                return result;
            foreach (string sourceDir in container.Source)
            {
                string dir = sourceDir.LastIndexOf('/') > -1 && sourceDir.LastIndexOf('/') < sourceDir.Length
                                 ? sourceDir.Substring(sourceDir.LastIndexOf('/') + 1)
                                 : sourceDir;
                string destDir = Path.Combine(container.DestinationPath, dir);
                try
                {
                    string[] files = this.Frame.IPhone.GetFiles(sourceDir);
                    if (files != null && files.Length > 0)
                    {
                        if (!Directory.Exists(destDir))
                            Directory.CreateDirectory(destDir);
                        foreach (string file in files)
                        {
                            var sourceFile = string.Format("{0}/{1}", sourceDir, file);
                            var downloadFile = this.DownloadFile(sourceFile, destDir, false, true);
                            if (!downloadFile.IsNullOrTrimmedEmpty())
                                container.Transfer.Loaded.Add(downloadFile);
                            else
                                container.Transfer.NotLoaded.Add(new TransferException(sourceFile, null));
                        }
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(null, TraceLevel.Error, ex, Strings.IPhoneOccursDownladError);
                }
                try
                {
                    if (container.Recursive)
                    {
                        string[] dirs = this.Frame.IPhone.GetDirectories(sourceDir);
                        if (dirs == null || dirs.Length == 0)
                            break;
                        foreach (string subDir in dirs)
                        {
                            AsyncResult<TransferContainer> asyncResult = this.DownloadDirectoryAsyncInternal(new TransferContainer(container.IPhone, new[] { "{0}/{1}".FormatPlaceHolders(sourceDir, subDir) }, destDir, true, null));
                            result.Result.Transfer.Loaded.AddRange(asyncResult.Result.Transfer.Loaded);
                            result.Result.Transfer.NotLoaded.AddRange(asyncResult.Result.Transfer.NotLoaded);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(null, TraceLevel.Error, ex, Strings.IPhoneOccursDownladError);
                }
            }
            return result;
        }

        protected virtual void DownloadFinished(TransferResult result)
        {
            if (result != null && result.NotLoaded.Count > 0)
                MessageBox.Show(this, Strings.IPhoneOccursDownladError, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            this.Cursor = Cursors.Default;
            this.OnDownloaded(EventArgs.Empty);
            this.OnLoaded(EventArgs.Empty);
        }

        protected virtual void DownloadForPreviewFinished(TransferResult result)
        {
            if (result != null && result.NotLoaded.Count > 0 && result.Loaded.Count == 0)
                MessageBox.Show(this, Strings.IPhoneOccursDownladError, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            if (result != null)
                result.Loaded.ForEach(file => Common.Processing.ProgramStart(file));
            this.Cursor = Cursors.Default;
            this.OnDownloaded(EventArgs.Empty);
            this.OnLoaded(EventArgs.Empty);
        }

        protected virtual void DownloadForSendAttatchedEmailFinished(TransferResult result)
        {
            if (result != null && result.NotLoaded.Count > 0)
                MessageBox.Show(this, Strings.IPhoneOccursDownladError, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            this.Cursor = Cursors.Default;
            this.OnDownloaded(EventArgs.Empty);
            this.OnLoaded(EventArgs.Empty);
            if (result == null)
                return;
            Outlook.Application outlookApp;
            if (!TryCreateOutlookApp(out outlookApp))
                return;
            if (outlookApp == null)
                return;
            Outlook._MailItem mailItem = (Outlook.MailItem)outlookApp.CreateItem(Outlook.OlItemType.olMailItem);
            StringBuilder subject = new StringBuilder(Strings.EmailSubject.FormatPlaceHolders(this.Frame.IPhone.SystemVersion.ProductName.IsNullOrTrimmedEmpty() ? Strings.MobileDevice : this.Frame.IPhone.SystemVersion.ProductName));
            subject.Append(" ");
            foreach (string file in result.Loaded)
            {
                try
                {
                    mailItem.Attachments.Add(file, Outlook.OlAttachmentType.olByValue, 1, Path.GetFileName(file));
                    subject.AppendFormat("{0},", Path.GetFileName(file));
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(null, TraceLevel.Error, ex);
                }
            }
            mailItem.Subject = subject.ToString().Substring(0, subject.ToString().Length - 1);
            mailItem.Body = subject.ToString();
            mailItem.HTMLBody = @"<html><body>{0}</body></html>".Format(subject);
            mailItem.BodyFormat = Outlook.OlBodyFormat.olFormatHTML;
            try
            {
                mailItem.Display(true);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex);
            }
        }

        private void TransferFinished(AsyncResult<TransferContainer> asyncResult)
        {
            if (asyncResult.Result.FinishedDelegate != null)
                asyncResult.Result.FinishedDelegate(asyncResult.Result.Transfer);
            this.Cursor = Cursors.Default;
            Trace.WriteLine(null, TraceLevel.Verbose, "UploadFiles / UploadDirectory / DownloadFileAsync / DownloadFilesAsync <-");
            this.OnDownloaded(new EventArgs<string>(string.Empty));
            this.OnUploaded(new EventArgs<string>(string.Empty));
            this.OnLoaded(EventArgs.Empty);
        }

        private void DownloadProgress(string fileName, ProgressEventArgs e)
        {
            this.OnUploadDownloadProgress(new EventArgs<string, ProgressEventArgs>(Path.GetFileName(fileName), e));
        }

        private void AddToFileCache(TransferResult transferResult)
        {
            if (transferResult == null || transferResult.Loaded == null)
                return;
            transferResult.Loaded.ForEach(file =>
                                              {
                                                  if (file != null && file.StartsWith(Path.GetTempPath(), StringComparison.OrdinalIgnoreCase))
                                                      this.Frame.DownloadCache.Add(file);
                                              });
        }

        /// <summary>
        /// Gets the full iPhone file path of a list view item.
        /// </summary>
        /// <param name="item">The list view item to search for the full file path.</param>
        /// <returns>The full iPhone file path.</returns>
        protected internal string GetSourceFile(ListViewItem item)
        {
            if (item == null)
                return null;
            string result = null;
            if (item.Tag is MediaData)
            {
                result = this.GetSourceFile(item.Tag as MediaData);
                item.Selected = false;
            }
            else if (item.Tag is string)
                result = item.Tag as string;
            return result;
        }

        /// <summary>
        /// Gets the full iPhone file path of a <see cref="MediaData"/>.
        /// </summary>
        /// <param name="mediaData">The media data to search for the full iPhone file path.</param>
        /// <returns>The full iPhone file path.</returns>
        protected internal string GetSourceFile(MediaData mediaData)
        {
            string result = null;
            if (mediaData != null && mediaData.File != null)
                result = mediaData.File.FullFilePath(this.Frame.IPhone);
            return result;
        }

        /// <summary>
        /// Gets the iPhone file name of a list view item.
        /// </summary>
        /// <param name="item">The list view item to search for the filename.</param>
        /// <returns>The iPhone file name.</returns>
        protected internal string GetSourceFileName(ListViewItem item)
        {
            string file = this.GetSourceFile(item);
            if (file.IsNullOrTrimmedEmpty())
                return string.Empty;
            return Path.GetFileName(file);
        }

        /// <summary>
        /// Gets the iPhone file name of a <see cref="MediaData"/>.
        /// </summary>
        /// <param name="mediaData">The media data to search for the full iPhone file name.</param>
        /// <returns>The iPhone file name.</returns>
        protected internal string GetSourceFileName(MediaData mediaData)
        {
            string file = this.GetSourceFile(mediaData);
            if (file.IsNullOrTrimmedEmpty())
                return string.Empty;
            return Path.GetFileName(file);
        }

        #endregion Pull from iPhone

        #region Push to iPhone

        /// <summary>
        /// Uploads a file directly to the iPhone.
        /// </summary>
        /// <param name="sourceFilePath">Path to file to upload.</param>
        /// <param name="destinationOnPhone">Destination on iPhone to upload the file to.</param>
        /// <returns>True if successful, false otherwise.</returns>
        protected bool UploadFile(string sourceFilePath, string destinationOnPhone, bool raiseStatusEvent, bool enableUploadProgress)
        {
            return UploadFile(sourceFilePath, destinationOnPhone, raiseStatusEvent, enableUploadProgress, false);
        }

        private bool UploadFile(string sourceFilePath, string destinationOnPhone, bool raiseStatusEvent, bool enableUploadProgress, bool callFromAsyncExecution)
        {
            if (this.InvokeRequired)
            {
                if (raiseStatusEvent)
                    return (bool)this.Invoke(new GenericInvoker<bool>(this.UploadFile), new object[] { sourceFilePath, destinationOnPhone, raiseStatusEvent, enableUploadProgress });
            }
            if (sourceFilePath.IsNullOrTrimmedEmpty() || destinationOnPhone.IsNullOrTrimmedEmpty())
                return false;
            if (!this.Frame.IPhone.IsConnected)
                return false;
            Trace.WriteLine(null, TraceLevel.Verbose, "UploadFile ->");
            if (raiseStatusEvent && !callFromAsyncExecution)
                this.Cursor = Cursors.WaitCursor;
            destinationOnPhone = this.GetIPhonePath(destinationOnPhone);
            if (destinationOnPhone.EndsWith("/") || !destinationOnPhone.EndsWith(IPhoneManager.UnfixPhoneFilename(sourceFilePath), StringComparison.OrdinalIgnoreCase))
                destinationOnPhone = string.Format("{0}/{1}", destinationOnPhone, IPhoneManager.UnfixPhoneFilename(sourceFilePath));
            bool result = false;
            Trace.WriteLine(null, TraceLevel.Verbose, string.Format("file to upload {0}", sourceFilePath));
            if (File.Exists(sourceFilePath))
            {
                try
                {
                    if (enableUploadProgress)
                        this.OnUploading(new EventArgs<string>(Strings.UploadFile.FormatPlaceHolders(sourceFilePath)));
                    result = enableUploadProgress ? this.Frame.IPhone.Upload(sourceFilePath, destinationOnPhone, DateTime.Now, this.UploadProgress)
                                                  : this.Frame.IPhone.Upload(sourceFilePath, destinationOnPhone, DateTime.Now);
                    if (!result)
                        throw new NotSupportedException(Strings.CouldNotUploadFile.FormatPlaceHolders(Path.GetFileName(sourceFilePath)));
                }
                catch (IOException ex)
                {
                    if (callFromAsyncExecution)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, ex);
                        throw;
                    }
                    Trace.WriteLine(null, TraceLevel.Error, ex);
                    MessageBox.Show(this, Strings.AccessDeniedErrorOnUpload.FormatPlaceHolders(Path.GetFileName(sourceFilePath)), Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (DeviceException dEx)
                {
                    switch (dEx.ErrorCode)
                    {
                        case 3:
                            throw new NotSupportedException(Strings.ERROR_InvalidFileCharactors, dEx);
                        default:
                            if (callFromAsyncExecution)
                            {
                                Trace.WriteLine(null, TraceLevel.Error, dEx);
                                throw;
                            }
                            Trace.WriteLine(this, TraceLevel.Error, dEx);
                            break;
                    }
                }
                catch (Exception ex)
                {
                    if (callFromAsyncExecution)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, ex);
                        throw;
                    }
                    Trace.WriteLine(this, TraceLevel.Error, ex);
                }
                finally
                {
                    if (enableUploadProgress)
                        this.OnUploaded(new EventArgs<string>(sourceFilePath));
                    if (raiseStatusEvent && !callFromAsyncExecution)
                        this.Cursor = Cursors.Default;
                }
                Trace.WriteLine(null, TraceLevel.Verbose, "UploadFile <-");
                return result;
            }
            if (raiseStatusEvent && !callFromAsyncExecution)
                this.Cursor = Cursors.Default;
            Trace.WriteLine(null, TraceLevel.Verbose, "file does not exists on PC");
            throw new FileNotFoundException(string.Format(Strings.FileNotFound, sourceFilePath), sourceFilePath);
        }

        protected void UploadFilesAsync(IEnumerable<string> sourceFiles, string destinationOnPhone, bool raiseStatusEvent, Action<TransferResult> finishedCallback = null)
        {
            if (sourceFiles == null)
                return;
            if (!this.Frame.IPhone.IsConnected)
                return;
            Trace.WriteLine(null, TraceLevel.Verbose, "UploadFiles ->");
            if (raiseStatusEvent)
                this.Cursor = Cursors.WaitCursor;
            destinationOnPhone = this.GetIPhonePath(destinationOnPhone);
            TransferContainer tmpSourceFile = new TransferContainer(this.Frame.IPhone, sourceFiles, destinationOnPhone, finishedCallback);
            AsyncExecutionFinishedCallback<TransferContainer, TransferContainer>.Execute(this.UploadFilesAsyncInternal, tmpSourceFile, this.TransferFinished);
        }

        protected void UploadFileAsync(string sourceFilePath, string destinationOnPhone, bool raiseStatusEvent, Action<TransferResult> finishedCallback = null)
        {
            if (sourceFilePath.IsNullOrTrimmedEmpty() || destinationOnPhone.IsNullOrTrimmedEmpty())
                return;
            if (!this.Frame.IPhone.IsConnected)
                return;
            Trace.WriteLine(null, TraceLevel.Verbose, "UploadFile ->");
            this.UploadFilesAsync(new[] { sourceFilePath }, destinationOnPhone, raiseStatusEvent, finishedCallback);
        }

        private AsyncResult<TransferContainer, TransferContainer> UploadFilesAsyncInternal(TransferContainer container)
        {
            AsyncResult<TransferContainer, TransferContainer> result = new AsyncResult<TransferContainer, TransferContainer> { Argument = container };
            if (container == null || container.Source == null)
                return result;
            try
            {
                foreach (string sourceFile in container.Source)
                {
                    string destFile;
                    if (container.DestinationPath.EndsWith("/"))
                        destFile = string.Format("{0}{1}", container.DestinationPath, IPhoneManager.UnfixPhoneFilename(sourceFile));
                    else
                        destFile = string.Format("{0}/{1}", container.DestinationPath, IPhoneManager.UnfixPhoneFilename(sourceFile));
                    Trace.WriteLine(null, TraceLevel.Verbose, string.Format("file to upload {0}", sourceFile));
                    if (File.Exists(sourceFile))
                    {
                        this.OnUploading(new EventArgs<string>(Strings.UploadFile.FormatPlaceHolders(sourceFile)));
                        try
                        {
                            bool uploaded = this.Frame.IPhone.Upload(sourceFile, destFile, DateTime.Now, this.UploadProgress);
                            if (uploaded)
                                container.Transfer.Loaded.Add(sourceFile);
                            else
                            {
                                container.Transfer.NotLoaded.Add(new TransferException(sourceFile, null));
                                result.Exception = new IOException("Not all files uploaded.");
                            }
                        }
                        catch (Exception ex)
                        {
                            container.Transfer.NotLoaded.Add(new TransferException(sourceFile, ex));
                            result.Exception = ex;
                        }
                    }
                    else
                    {
                        container.Transfer.NotLoaded.Add(new TransferException(sourceFile, new FileNotFoundException("The file was not found.", sourceFile)));
                        result.Exception = new IOException("Not all files uploaded.");
                    }
                }
            }
            catch (Exception ex)
            {
                result.Exception = ex;
            }
            result.Result = container;
            return result;
        }

        protected void UploadDirectoryAsync(string iPhoneDestinationRootPath, string sourceDirectory, bool uploadFiles, bool recursive, Action<TransferResult> finishedCallback)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<string, string, bool, bool, Action<TransferResult>>(this.UploadDirectoryAsync), iPhoneDestinationRootPath, sourceDirectory, uploadFiles, recursive, finishedCallback);
                return;
            }
            if (sourceDirectory.IsNullOrTrimmedEmpty())
                return;
            if (Directory.Exists(sourceDirectory))
            {
                TransferContainer tmpSourceFile = new TransferContainer(this.Frame.IPhone, sourceDirectory, iPhoneDestinationRootPath, recursive, finishedCallback);
                AsyncExecutionFinishedCallback<TransferContainer, TransferContainer>.Execute(this.UploadDirectoryAsyncInternal, tmpSourceFile, this.TransferFinished);
            }
        }

        private AsyncResult<TransferContainer, TransferContainer> UploadDirectoryAsyncInternal(TransferContainer container)
        {
            AsyncResult<TransferContainer, TransferContainer> result = new AsyncResult<TransferContainer, TransferContainer>();
            result.Argument = container;
            result.Result = container;
            bool existsDir = this.Frame.IPhone.ExistsDirectory(container.DestinationPath) || this.Frame.IPhone.CreateDirectory(container.DestinationPath);
            if (!existsDir)
            {
                result.Exception = new NotSupportedException(Strings.CouldNotCreateDirectory.FormatPlaceHolders(container.DestinationPath));
                return result;
            }
            if (container.Source != null)
                foreach (string directory in container.Source)
                {
                    string destDir = "{0}/{1}".FormatPlaceHolders(container.DestinationPath, Path.GetFileName(directory));
                    if (!this.Frame.IPhone.ExistsDirectory(destDir))
                        this.Frame.IPhone.CreateDirectory(destDir);
                    foreach (string fileName in Directory.GetFiles(directory))
                    {
                        try
                        {
                            bool uploaded = this.UploadFile(fileName, destDir, false, true, true);
                            if (uploaded)
                                result.Result.Transfer.Loaded.Add(fileName);
                            else
                                result.Result.Transfer.NotLoaded.Add(new TransferException(fileName, null));
                        }
                        catch (NotSupportedException nsEx)
                        {
                            result.Result.Transfer.NotLoaded.Add(new TransferException(fileName, nsEx));
                            result.Exception = nsEx;
                        }
                        catch (IOException ioEx)
                        {
                            result.Result.Transfer.NotLoaded.Add(new TransferException(fileName, ioEx));
                            result.Exception = ioEx;
                        }
                    }
                    if (!container.Recursive)
                        break;
                    foreach (string subDirectory in Directory.GetDirectories(directory))
                    {
                        AsyncResult<TransferContainer> asyncResult = this.UploadDirectoryAsyncInternal(new TransferContainer(container.IPhone, subDirectory, destDir, true, null));
                        result.Result.Transfer.Loaded.AddRange(asyncResult.Result.Transfer.Loaded);
                        result.Result.Transfer.NotLoaded.AddRange(asyncResult.Result.Transfer.NotLoaded);
                    }
                }
            return result;
        }

        private void UploadProgress(string fileName, ProgressEventArgs e)
        {
            this.OnUploadDownloadProgress(new EventArgs<string, ProgressEventArgs>(fileName, e));
        }

        #endregion Push to iPhone

        #region Load files

        /// <summary>
        /// Sets the view of the list view.
        /// </summary>
        /// <param name="view">The view to set.</param>
        public virtual void SetFileView(View view)
        { }

        public virtual void LoadFiles(ListView listView, bool recursive, params string[] iPhoneStartupPath)
        {
            if (listView == null)
                return;
            this.SearchFilesRecursive = recursive;
            this.IPhoneStartupPath = iPhoneStartupPath;
            listView.Items.Clear();
            listView.BeginUpdate();
            try
            {
                listView.Enabled = this.Frame.IPhone.IsConnected;
                if (this.Frame.IPhone.IsConnected)
                {
                    this.Cursor = Cursors.WaitCursor;
                    this.OnLoading(new EventArgs<string>(Strings.LoadingFiles));
                    this.LoadFilesRecursive(listView, recursive, null, iPhoneStartupPath);
                }
                else
                    this.Frame.ShowNoConnectionToiPhone();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            finally
            {
                listView.EndUpdate();
                this.Cursor = Cursors.Default;
                this.OnLoaded(EventArgs.Empty);
            }
        }

        public virtual void LoadRingtones(ListView listView, bool recursive, params string[] iPhoneStartupPath)
        {
            if (listView == null)
                return;
            this.SearchFilesRecursive = recursive;
            this.IPhoneStartupPath = iPhoneStartupPath;
            listView.Items.Clear();
            listView.BeginUpdate();
            try
            {
                listView.Enabled = this.Frame.IPhone.IsConnected;
                if (this.Frame.IPhone.IsConnected)
                {
                    this.Cursor = Cursors.WaitCursor;
                    this.OnLoading(new EventArgs<string>(Strings.LoadingFiles));
                    IDataAccess da = this.Frame.GetIPhoneDatabaseManager(this.CopyOfLibraryDatabase);
                    if (da == null)
                    {
                        MessageBox.Show(this, Strings.CouldNotConnectToDatabase, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    MediaData[] medias = MediaData.Deserialize(da, new MediaData.SearchCriterias { MediaTypes = new[] { MediaType.Ringtone } });
                    this.VirtualItemCount = (short)(medias == null ? 0 : medias.Length);
                    if (medias != null && medias.Length > 0)
                    {
                        try
                        {
                            IDataAccess dal = this.Frame.GetIPhoneDatabaseManager(this.CopyOfLocationDatabase);
                            if (dal == null)
                            {
                                MessageBox.Show(this, Strings.CouldNotConnectToDatabase, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                            IOrderedEnumerable<MediaData> sortedMedias = from media in medias orderby media.Title select media;
                            foreach (MediaData media in sortedMedias)
                            {
                                ListViewItem item = new ListViewItem(media.Title) { Group = this.GetListViewGroup(listView, Strings.UserRingtone) };
                                MediaFile file = MediaFile.Deserialize(dal, media.ID ?? 0);
                                if (file == null)
                                    return;
                                item.SubItems.Add(file.Name);
                                item.ImageIndex = this.GetImageIndexForFile(file.Name);
                                string filePath = file.FullFilePath(this.Frame.IPhone);
                                ulong iPhoneLibFilesize = this.Frame.IPhone.GetFileSize(filePath);
                                Trace.WriteLine(null, TraceLevel.Verbose, string.Format("size: {0}", iPhoneLibFilesize));
                                item.SubItems.Add(this.Frame.GetFormatedFileSize(iPhoneLibFilesize));
                                string filetype = this.Frame.GetFileType(file.Name);
                                Trace.WriteLine(null, TraceLevel.Verbose, string.Format("type: {0}", filetype));
                                item.SubItems.Add(filetype);
                                item.Tag = media;
                                listView.Items.Add(item);
                            }
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteLine(null, TraceLevel.Error, ex);
                        }
                    }
                    if (this.Frame.IPhone.IsJailbreak && iPhoneStartupPath.Length > 1)
                        this.LoadFilesRecursive(listView, recursive, null, new[] { iPhoneStartupPath[1] });
                }
                else
                    this.Frame.ShowNoConnectionToiPhone();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            finally
            {
                listView.EndUpdate();
                this.Cursor = Cursors.Default;
                this.OnLoaded(EventArgs.Empty);
            }
        }

        public virtual void LoadDatabaseTracks(ListViewWithEmbeddedControls listView, MediaData.SearchCriterias searchCriterias, string groupBy, ComboBox artistComboBox, ComboBox titleComboBox, ComboBox albumComboBox)
        {
            if (listView == null)
                return;
            // revert buggy behaviour from ListViewWithEmbedded controls ListViewItem.Tag property = EmbeddedControl object
            foreach (ListViewItem item in listView.Items)
                item.Tag = null;
            listView.ClearEmbeddedControls();
            listView.Items.Clear();
            listView.SuspendLayout();
            listView.BeginUpdate();
            try
            {
                listView.SmallImageList = _smallImages;
                listView.LargeImageList = _largeImages;
                listView.Enabled = this.Frame.IPhone.IsConnected;
                if (this.Frame.IPhone.IsConnected)
                {
                    this.OnLoading(new EventArgs<string>(Strings.LoadingFiles));
                    this.Cursor = Cursors.WaitCursor;
                    Application.DoEvents();
                    IDataAccess da = this.Frame.GetIPhoneDatabaseManager(this.CopyOfMediaDatabase);
                    if (da == null)
                    {
                        MessageBox.Show(this, Strings.CouldNotConnectToDatabase, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    MediaData[] medias = searchCriterias == null ? MediaData.Deserialize(da) : MediaData.Deserialize(da, searchCriterias);
                    this.VirtualItemCount = (short)(medias == null ? 0 : medias.Length);
                    if (medias == null)
                        return;
                    IOrderedEnumerable<MediaData> sortedMedias = from media in medias orderby media.Title select media;
                    foreach (MediaData media in sortedMedias)
                    {
                        ListViewItem item = new ListViewItem(media.Title);
                        if (titleComboBox != null && !media.Title.IsNullOrTrimmedEmpty() && !titleComboBox.Items.Contains(media.Title))
                            titleComboBox.Items.Add(media.Title);
                        if (albumComboBox != null && !media.Album.IsNullOrTrimmedEmpty() && !albumComboBox.Items.Contains(media.Album))
                            albumComboBox.Items.Add(media.Album);
                        item.Tag = media;
                        item.SubItems.Add(media.TotalTime.ToString("mm:ss"));
                        item.SubItems.Add(media.Artist);
                        if (artistComboBox != null && !media.Artist.IsNullOrTrimmedEmpty() && !artistComboBox.Items.Contains(media.Artist))
                            artistComboBox.Items.Add(media.Artist);
                        item.SubItems.Add(media.GetGenre() == null ? string.Empty : media.Genre);
                        item.SubItems.Add(media.Year > 0 && media.Year != null ? media.Year.ToString() : string.Empty);
                        item.SubItems.Add(media.Statistic == null ? "0" : media.Statistic.UserRating.ToString());
                        if (media.File != null)
                            item.SubItems.Add(media.File.Size != null ? this.Frame.GetFormatedFileSize(media.File.Size.Value, true) : string.Empty);
                        else
                            item.SubItems.Add(string.Empty);
                        if (Windows.IsXPOrLater)
                        {
                            if (groupBy.IsNullOrTrimmedEmpty() || string.Equals(groupBy, Strings.Default))
                                item.Group = this.GetListViewGroup(listView, media);
                            else if (string.Equals(groupBy, Strings.Artist))
                                item.Group = this.GetListViewGroup(listView, media.Artist);
                            else if (string.Equals(groupBy, Strings.Album))
                                item.Group = this.GetListViewGroup(listView, media.Album);
                            else if (string.Equals(groupBy, Strings.Year))
                                item.Group = this.GetListViewGroup(listView, media.Year != null ? media.Year.ToString() : string.Empty);
                        }
                        item.ImageIndex = this.GetImageIndexForFile(media.File != null ? media.File.Name : null);
                        listView.Items.Add(item);
                        PictureBox pictureBox = new PictureBox();
                        if (media.Statistic != null)
                            switch (media.Statistic.UserStars)
                            {
                                case Star.OneStar:
                                    pictureBox.Image = Properties.Resources._1Star_16;
                                    break;
                                case Star.TwoStars:
                                    pictureBox.Image = Properties.Resources._2Stars_16;
                                    break;
                                case Star.ThreeStars:
                                    pictureBox.Image = Properties.Resources._3Stars_16;
                                    break;
                                case Star.FourStars:
                                    pictureBox.Image = Properties.Resources._4Stars_16;
                                    break;
                                case Star.FiveStars:
                                    pictureBox.Image = Properties.Resources._5Stars_16;
                                    break;
                                default:
                                    pictureBox.Image = Properties.Resources._0Stars_16;
                                    break;
                            }
                        else
                            pictureBox.Image = Properties.Resources._0Stars_16;
                        pictureBox.Height = pictureBox.Image.Height;
                        pictureBox.Width = pictureBox.Image.Width;
                        listView.AddEmbeddedControl(pictureBox, 5, item.Index);
                    }
                }
                else
                    this.Frame.ShowNoConnectionToiPhone();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            finally
            {
                listView.EndUpdate();
                listView.ResumeLayout();
                this.Cursor = Cursors.Default;
                this.OnLoaded(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Loads the media tracks.
        /// </summary>
        /// <param name="listView">Listview to fill.</param>
        /// <param name="searchCriterias">Search criterias.</param>
        /// <param name="groupName">How the tracks should be grouped.</param>
        /// <param name="artistComboBox">Combo box for artist search.</param>
        /// <param name="titleComboBox">Combo box for title search.</param>
        /// <param name="albumComboBox">Combo box for album search.</param>
        /// <param name="pager"><see cref="TravelButton"/> for pagination.</param>
        /// <param name="pagerItemClick">Event that should be called on pages change.</param>
        /// <param name="reload">True if database should be reloaded even if already done, false otherwise.</param>
        public virtual void LoadMediaTracks(ListViewWithEmbeddedControls listView, MediaData.SearchCriterias searchCriterias, string groupName, ComboBox artistComboBox, ComboBox titleComboBox, ComboBox albumComboBox, TravelButton pager, EventHandler pagerItemClick, bool reload = false)
        {
            if (listView == null || searchCriterias == null)
                return;
            this.Cursor = Cursors.WaitCursor;
            listView.BeginUpdate();
            listView.ClearEmbeddedControls();
            listView.Items.Clear();
            try
            {
                listView.SmallImageList = _smallImages;
                listView.LargeImageList = _largeImages;
                listView.Enabled = this.Frame.IPhone.IsConnected;
                if (this.Frame.IPhone.IsConnected)
                {
                    this.OnLoading(new EventArgs<string>(Strings.LoadingFiles));
                    Application.DoEvents();
                    if (this._mediaDatas == null || !this._mediaDatas.Any() || reload)
                    {
                        IDataAccess da = this.Frame.GetIPhoneDatabaseManager(this.CopyOfMediaDatabase);
                        if (da == null)
                        {
                            MessageBox.Show(this, Strings.CouldNotConnectToDatabase, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        this._mediaDatas = MediaData.Deserialize(da, searchCriterias);
                        this._mediaDatas = this._mediaDatas == null ? new MediaData[0] : this._mediaDatas;
                        this.MaxPages = (short)Math.Ceiling((double)this._mediaDatas.Count() / (this.Frame.UserSettings.MaxPageSize ?? MAX_PAGE_SIZE_FALLBACK));
                        this.VirtualItemCount = (short)this._mediaDatas.Count();
                        if (pager != null && this.MaxPages > 1)
                        {
                            for (short page = 0; page < this.MaxPages; page++)
                            {
                                ToolStripButton button = new ToolStripButton(Strings.Page.Format(page + 1), null, pagerItemClick)
                                {
                                    Tag = page
                                };
                                pager.DropDownMenu.Items.Add(button);
                            }
                        }
                        else if (pager != null)
                            pager.DropDownMenu.Items.Clear();
                        foreach (MediaData media in this._mediaDatas)
                        {
                            if (titleComboBox != null && !media.Title.IsNullOrTrimmedEmpty() && !titleComboBox.Items.Contains(media.Title))
                                titleComboBox.Items.Add(media.Title);
                            if (albumComboBox != null && !media.Album.IsNullOrTrimmedEmpty() && !albumComboBox.Items.Contains(media.Album))
                                albumComboBox.Items.Add(media.Album);
                            if (artistComboBox != null && !media.Artist.IsNullOrTrimmedEmpty() && !artistComboBox.Items.Contains(media.Artist))
                                artistComboBox.Items.Add(media.Artist);
                        }
                    }
                    if (!this._mediaDatas.Any())
                        return;
                    IEnumerable<MediaData> filteredMedias = this._mediaDatas;
                    if (!searchCriterias.Album.IsNullOrTrimmedEmpty())
                        filteredMedias = filteredMedias.Where(media => media.Album != null && media.Album.IndexOf(searchCriterias.Album, StringComparison.OrdinalIgnoreCase) > -1);
                    if (!searchCriterias.Artist.IsNullOrTrimmedEmpty())
                        filteredMedias = filteredMedias.Where(media => media.Artist != null && media.Artist.IndexOf(searchCriterias.Artist, StringComparison.OrdinalIgnoreCase) > -1);
                    if (!searchCriterias.Title.IsNullOrTrimmedEmpty())
                        filteredMedias = filteredMedias.Where(media => media.Title != null && media.Title.IndexOf(searchCriterias.Title, StringComparison.OrdinalIgnoreCase) > -1);
                    if (searchCriterias.Year != null)
                        filteredMedias = filteredMedias.Where(media => searchCriterias.Year == media.Year);
                    if (searchCriterias.GenreID != null)
                        filteredMedias = filteredMedias.Where(media => searchCriterias.GenreID == media.GenreID);
                    if (searchCriterias.MediaTypes.Length > 0)
                        filteredMedias = filteredMedias.Where(media => searchCriterias.MediaTypes.Any(mediaType => mediaType == media.MediaType));
                    IOrderedEnumerable<MediaData> sortedMedias = this.Sorter.Order == SortOrder.Descending
                                                                    ? from media in filteredMedias orderby this.GetMediaDataSortObject(media) descending select media
                                                                    : from media in filteredMedias orderby this.GetMediaDataSortObject(media) select media;
                    this.FillListView(listView, sortedMedias, groupName);
                }
                else
                    this.Frame.ShowNoConnectionToiPhone();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            finally
            {
                listView.EndUpdate();
                this.Cursor = Cursors.Default;
                this.OnLoaded(EventArgs.Empty);
            }
        }

        private object GetMediaDataSortObject(MediaData media)
        {
            switch (this.Sorter.SortColumn)
            {
                case 1:
                    return media.TotalTime_Milliseconds.GetValueOrDefault();
                case 2:
                    return media.Artist ?? string.Empty;
                case 3:
                    return media.GetGenre() == null ? string.Empty : media.Genre;
                case 4:
                    return media.Year.GetValueOrDefault();
                case 5:
                    return media.Statistic == null ? 0 : media.Statistic.UserRating;
                case 6:
                    return media.File == null ? 0 : media.File.Size.GetValueOrDefault();
                default:
                    return media.Title;
            }
        }

        private void FillListView(ListViewWithEmbeddedControls listView, IEnumerable<MediaData> sortedMedias, string groupName)
        {
            try
            {
                IEnumerable<MediaData> pages = sortedMedias.Skip((this.Frame.UserSettings.MaxPageSize ?? 100) * this.PageIndex);
                foreach (MediaData media in pages.Take(this.Frame.UserSettings.MaxPageSize ?? 100))
                {
                    ListViewItem item = new ListViewItem(media.Title) { Tag = media };
                    item.SubItems.Add(media.TotalTime.ToString("mm:ss"));
                    item.SubItems.Add(media.Artist);
                    item.SubItems.Add(media.GetGenre() == null ? string.Empty : media.Genre);
                    item.SubItems.Add(media.Year > 0 && media.Year != null ? media.Year.ToString() : string.Empty);
                    item.SubItems.Add(media.Statistic == null ? "0" : media.Statistic.UserRating.ToString());
                    if (media.File != null)
                        item.SubItems.Add(media.File.Size != null ? this.Frame.GetFormatedFileSize(media.File.Size.Value, true) : string.Empty);
                    else
                        item.SubItems.Add(string.Empty);
                    if (Windows.IsXPOrLater)
                    {
                        if (groupName.IsNullOrTrimmedEmpty() || string.Equals(groupName, Strings.Default))
                            item.Group = this.GetListViewGroup(listView, media);
                        else if (string.Equals(groupName, Strings.Artist))
                            item.Group = this.GetListViewGroup(listView, media.Artist);
                        else if (string.Equals(groupName, Strings.Album))
                            item.Group = this.GetListViewGroup(listView, media.Album);
                        else if (string.Equals(groupName, Strings.Year))
                            item.Group = this.GetListViewGroup(listView, media.Year != null ? media.Year.ToString() : string.Empty);
                    }
                    item.ImageIndex = this.GetImageIndexForFile(media.File != null ? media.File.Name : null);
                    listView.Items.Add(item);
                    PictureBox pictureBox = new PictureBox();
                    if (media.Statistic != null)
                        switch (media.Statistic.UserStars)
                        {
                            case Star.OneStar:
                                pictureBox.Image = Properties.Resources._1Star_16;
                                break;
                            case Star.TwoStars:
                                pictureBox.Image = Properties.Resources._2Stars_16;
                                break;
                            case Star.ThreeStars:
                                pictureBox.Image = Properties.Resources._3Stars_16;
                                break;
                            case Star.FourStars:
                                pictureBox.Image = Properties.Resources._4Stars_16;
                                break;
                            case Star.FiveStars:
                                pictureBox.Image = Properties.Resources._5Stars_16;
                                break;
                            default:
                                pictureBox.Image = Properties.Resources._0Stars_16;
                                break;
                        }
                    else
                        pictureBox.Image = Properties.Resources._0Stars_16;
                    pictureBox.Height = pictureBox.Image.Height;
                    pictureBox.Width = pictureBox.Image.Width;
                    listView.AddEmbeddedControl(pictureBox, 5, item.Index);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }

        /// <summary>
        /// Sets the current pager item to checked.
        /// </summary>
        /// <param name="pager"></param>
        public void CheckCurrentPagerPage(TravelButton pager)
        {
            if (pager == null)
                return;
            foreach (ToolStripButton button in pager.DropDownMenu.Items)
            {
                if (button != null && button.Tag is short)
                {
                    button.Checked = this.PageIndex == (short)button.Tag;
                    button.Enabled = !button.Checked;
                }
            }
        }

        private void LoadFilesRecursive(ListView listView, bool recursive, string startupPath, IEnumerable<string> subDirs)
        {
            foreach (string subDir in subDirs)
            {
                Application.DoEvents();
                string iPhonePath = string.Format("{0}{1}{2}", startupPath, startupPath.IsNullOrTrimmedEmpty() ? null : "/", subDir);
                Trace.WriteLine(null, TraceLevel.Verbose, string.Format("Loading: {0}", iPhonePath));
                this.FillListView(listView, iPhonePath);
                if (recursive)
                    this.LoadFilesRecursive(listView, true, iPhonePath, this.Frame.IPhone.GetDirectories(iPhonePath));
            }
        }

        private void FillListView(ListView listView, string startupPath)
        {
            if (listView == null)
                return;
            Trace.WriteLine(null, TraceLevel.Verbose, "FillListView ->");
            Trace.WriteLine(null, TraceLevel.Verbose, string.Format("ListView: {0}", listView.Name));
            string iPhonePath = this.GetIPhonePath(startupPath);
            listView.SmallImageList = _smallImages;
            listView.LargeImageList = _largeImages;
            try
            {
                string[] files = this.Frame.IPhone.GetFiles(iPhonePath);
                this.VirtualItemCount = (short)(files == null ? 0 : files.Length);
                if (files == null)
                    return;
                foreach (string file in files)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, string.Format("file name: {0}", file));
                    Application.DoEvents();
                    if (this.CheckForPossibleFileExtension(file))
                    {
                        ListViewItem item;
                        if (Array.Exists(this.ListTypes, ltype => ltype == ListType.Ringtone))
                        {
                            if (!String.Equals(iPhonePath, "/Library/Ringtones", StringComparison.OrdinalIgnoreCase))
                                continue;
                            item = new ListViewItem(Path.GetFileNameWithoutExtension(file)) { Group = this.GetListViewGroup(listView, Strings.SystemRingtone) };
                            item.SubItems.Add(file);
                        }
                        else
                        {
                            item = new ListViewItem(file);
                            item.Group = this.GetListViewGroup(listView, item);
                        }
                        item.ImageIndex = this.GetImageIndexForFile(file);
                        string filePath = string.Format("{0}/{1}", iPhonePath, file);
                        ulong iPhoneLibFilesize = this.Frame.IPhone.GetFileSize(filePath);
                        Trace.WriteLine(null, TraceLevel.Verbose, string.Format("size: {0}", iPhoneLibFilesize));
                        item.SubItems.Add(this.Frame.GetFormatedFileSize(iPhoneLibFilesize));
                        string filetype = this.Frame.GetFileType(file);
                        Trace.WriteLine(null, TraceLevel.Verbose, string.Format("type: {0}", filetype));
                        item.SubItems.Add(filetype);
                        item.Tag = filePath;
                        listView.Items.Add(item);
                    }
                }
            }
            catch (IOException ioEx)
            {
                Trace.WriteLine(null, TraceLevel.Verbose, ioEx);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            Trace.WriteLine(null, TraceLevel.Verbose, "FillListView <-");
        }

        /// <summary>
        /// Converts a tree node into a iPhone specific path.
        /// </summary>
        /// <param name="node">Tree node to convert.</param>
        /// <returns>The iPhone specific path.</returns>
        public string GetIPhonePath(TreeNode node)
        {
            try
            {
                if (node != null)
                    return this.GetIPhonePath(node.FullPath);
            }
            catch (InvalidOperationException ioEx)
            {
                Trace.WriteLine(null, TraceLevel.Warning, ioEx);
            }
            return @"/";
        }

        /// <summary>
        /// Converts a file path into a iPhone specific path.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns>The iPhone specific path.</returns>
        protected string GetIPhonePath(string filePath)
        {
            if (filePath.IsNullOrTrimmedEmpty())
                return null;
            if (filePath.StartsWith(DEVICE_ROOTPATH_NAME))
                filePath = filePath.Replace(DEVICE_ROOTPATH_NAME, @"/");
            else if (filePath.StartsWith(DEVICE_DOWNLOAD_ROOTPATH_NAME))
                filePath = filePath.Replace(DEVICE_DOWNLOAD_ROOTPATH_NAME, this.Frame.IPhone.GetDownloadPath());
            if (filePath.IndexOf(@"\") > -1)
                filePath = filePath.Replace(@"\", @"/");
            if (filePath.IndexOf(@"//") > -1)
                filePath = filePath.Replace(@"//", @"/");
            return !filePath.IsNullOrTrimmedEmpty() ? filePath : @"/";
        }

        protected int GetImageIndexForFile(string filename)
        {
            return this.IconManager.AddFileIcon(filename);
        }

        protected ListViewGroup GetListViewGroup(ListView listView, MediaData track)
        {
            if (listView == null || track == null)
                return null;
            string groupName;
            switch (track.MediaType)
            {
                case MediaType.AudioBook:
                    groupName = Strings.AudioBook;
                    break;

                case MediaType.Movie:
                    groupName = Strings.Movie;
                    break;

                case MediaType.MusicVideo:
                    groupName = Strings.MusicVideo;
                    break;

                case MediaType.Podcast:
                    groupName = Strings.PodCast;
                    break;

                case MediaType.Rental:
                    groupName = Strings.Rental;
                    break;

                case MediaType.Ringtone:
                    groupName = Strings.Ringtone;
                    break;

                case MediaType.Song:
                    groupName = Strings.Song;
                    break;

                case MediaType.TVShow:
                    groupName = Strings.TVShow;
                    break;

                case MediaType.VoiceMemo:
                    groupName = Strings.VoiceMemo;
                    break;

                default:
                    groupName = Strings.Other;
                    break;
            }
            return this.GetListViewGroup(listView, groupName);
        }

        protected ListViewGroup GetListViewGroup(ListView listView, ListViewItem item)
        {
            if (listView == null || item == null)
                return null;
            return this.GetListViewGroup(listView, this.Frame.GetFileType(item.Text));
        }

        protected ListViewGroup GetListViewGroup(ListView listView, string groupName)
        {
            if (listView == null || groupName == null)
                return null;
            foreach (ListViewGroup group in listView.Groups)
            {
                if (group.Header.Equals(groupName))
                    return group;
            }
            ListViewGroup result = new ListViewGroup(groupName);
            listView.Groups.Add(result);
            return result;
        }

        protected void ListView_ColumnClick(ListView listView, ColumnClickEventArgs e)
        {
            listView.ListViewItemSorter = this.Sorter;
            if (e.Column == this.Sorter.SortColumn)
                this.Sorter.Order = this.Sorter.Order == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            else
                this.Sorter.Order = SortOrder.Ascending;
            this.Sorter.SortColumn = e.Column;
            listView.Sort();
        }

        #endregion Load files

        #region Delete files

        protected bool DeleteFile(ListView filesListView)
        {
            bool result = false;
            if (filesListView == null || filesListView.SelectedItems.Count == 0)
                return false;
            this.Cursor = Cursors.WaitCursor;
            try
            {
                Trace.WriteLine(null, TraceLevel.Verbose, "DeleteFile ->");
                bool confirmDelete = true;
                if (filesListView.SelectedItems.Count > 1)
                    confirmDelete = MessageBox.Show(this, Strings.SureToDeleteAllSelected, Strings.Question, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No;
                foreach (ListViewItem item in filesListView.SelectedItems)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, string.Format("file name: {0}", item.Tag));
                    if (item.Tag != null)
                    {
                        string filePath = item.Tag.ToString();
                        if (confirmDelete
                            &&
                            MessageBox.Show(this, string.Format(Strings.SureToDelete, item.Text), Strings.Question, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                        {
                            Trace.WriteLine(null, TraceLevel.Verbose, "User has pressed cancel button");
                            continue;
                        }
                        try
                        {
                            this.Frame.IPhone.DeleteFile(filePath);
                            Trace.WriteLine(null, TraceLevel.Verbose, "file deleted");
                            result = true;
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteLine(this, TraceLevel.Error, ex, Strings.IPhoneOccursDeleteError);
                        }
                    }
                }
                Trace.WriteLine(null, TraceLevel.Verbose, "DeleteFile <-");
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
            return result;
        }

        #endregion Delete files

        #region Files handling

        /// <summary>
        /// Checks if the file is a possible iPhone supported file.
        /// </summary>
        /// <returns>True if the list types or the extension of the file fits, false otherwise.</returns>
        protected bool CheckForPossibleFileExtension(string file)
        {
            if (file == null || Array.Exists(this.ListTypes, ltype => ltype == ListType.All || ltype == ListType.Ignore))
                return true;
            switch ((Path.GetExtension(file) ?? string.Empty).ToLower())
            {
                // All image types
                case ".png":
                case ".gif":
                case ".jpg":
                case ".jpeg":
                case ".bmp":
                case ".psd":
                case ".pdd":
                case ".eps":
                case ".jpe":
                case ".pcx":
                case ".tif":
                case ".tiff":
                    {
                        return Array.Exists(this.ListTypes, ltype => ltype == ListType.Picture);
                    }
                // All video types
                case ".mov":
                case ".avi":
                case ".mpeg":
                case ".mpg":
                    {
                        return Array.Exists(this.ListTypes, ltype => ltype == ListType.Video);
                    }
                // All ringtone types
                case ".m4r":
                    {
                        return Array.Exists(this.ListTypes, ltype => ltype == ListType.Ringtone);
                    }
                // All music file types
                case ".aiff":
                case ".amr":
                case ".aif":
                case ".caf":
                case ".m4a":
                case ".m4p":
                case ".mp3":
                case ".aac":
                    {
                        return Array.Exists(this.ListTypes, ltype => ltype == ListType.Music);
                    }
                // All email types
                case ".emlx":
                case ".eml":
                    return Array.Exists(this.ListTypes, ltype => ltype == ListType.Email);
            }
            return false;
        }

        protected ImageFormat GetImageFormat(FileInfo fileInfo, ImageFormat defaultValue)
        {
            if (fileInfo == null)
                return defaultValue;
            switch (fileInfo.Extension.ToUpper())
            {
                case ".JPG":
                case ".JEPG":
                    return ImageFormat.Jpeg;

                case ".PNG":
                    return ImageFormat.Png;

                case ".BMP":
                    return ImageFormat.Bmp;

                case ".EMF":
                    return ImageFormat.Emf;

                case ".EXIF":
                    return ImageFormat.Exif;

                case ".GIF":
                    return ImageFormat.Gif;

                case ".ICO":
                    return ImageFormat.Icon;

                case ".TIF":
                case ".TIFF":
                    return ImageFormat.Tiff;

                case ".WMF":
                    return ImageFormat.Wmf;

                default:
                    return defaultValue;
            }
        }

        protected void FilesListView_ItemMouseHover(object sender, ListViewItemMouseHoverEventArgs e)
        {
            this._mousePosition.X = this._mousePosition.X + 10;
            Evrefen.IPhoneLib.Data.MediaData track = e.Item.Tag as Evrefen.IPhoneLib.Data.MediaData;
            if (track == null)
                return;
            this.ListViewItemToolTip.ToolTipTitle = track.Title.IsNullOrTrimmedEmpty() ? string.Format(Strings.InformationTo, track.Album) : string.Format(Strings.InformationTo, track.Title);
            StringBuilder toolTipText = new StringBuilder();
            toolTipText.AppendFormat("{0}:\t\t{1}", Strings.TrackNumber, track.TrackNumber);
            toolTipText.AppendLine();
            toolTipText.AppendFormat("{0}:\t\t\t{1}", Strings.Album, track.Album);
            toolTipText.AppendLine();
            toolTipText.AppendFormat("{0}:\t\t{1}", Strings.AlbumArtist, track.AlbumArtistName);
            toolTipText.AppendLine();
            toolTipText.AppendFormat("{0}:\t\t{1}", Strings.Composer, track.ComposerName);
            toolTipText.AppendLine();
            toolTipText.AppendFormat("{0}:\t\t{1}", Strings.Creator, track.File == null ? null : (object)track.File.CreatorNr);
            this.ListViewItemToolTip.Show(toolTipText.ToString(), e.Item.ListView, this._mousePosition, 5000);
        }

        protected void FilesListView_MouseMove(object sender, MouseEventArgs e)
        {
            this._mousePosition = e.Location;
        }

        public static string CreateFileName(Evrefen.IPhoneLib.Data.MediaData track)
        {
            if (track == null)
                return null;
            string tempFileName = null;
            if (track.TrackNumber > 0 && track.TrackNumber != null && track.TrackNumber < 10)
                tempFileName = string.Format("0{0}", track.TrackNumber);
            else if (track.TrackNumber > 0 && track.TrackNumber != null && track.TrackNumber >= 10)
                tempFileName = track.TrackNumber.ToString();
            if (tempFileName.IsNullOrTrimmedEmpty() && !track.Title.IsNullOrTrimmedEmpty())
                tempFileName = track.Title;
            else if (!tempFileName.IsNullOrTrimmedEmpty() && !track.Title.IsNullOrTrimmedEmpty())
                tempFileName = string.Format("{0} - {1}", tempFileName, track.Title);
            if (tempFileName.IsNullOrTrimmedEmpty() && !track.Artist.IsNullOrTrimmedEmpty())
                tempFileName = track.Artist;
            else if (!tempFileName.IsNullOrTrimmedEmpty() && !track.Artist.IsNullOrTrimmedEmpty() && tempFileName.IndexOf(track.Artist, StringComparison.OrdinalIgnoreCase) < 0)
                tempFileName = string.Format("{0} - {1}", tempFileName, track.Artist);
            if (tempFileName.IsNullOrTrimmedEmpty() && !track.Album.IsNullOrTrimmedEmpty())
                tempFileName = track.Album;
            else if (!tempFileName.IsNullOrTrimmedEmpty() && !track.Album.IsNullOrTrimmedEmpty() && tempFileName.IndexOf(track.Album, StringComparison.OrdinalIgnoreCase) < 0)
                tempFileName = string.Format("{0} - {1}", tempFileName, track.Album);
            tempFileName += track.File != null ? track.File.Extension : null;
            return Path.GetInvalidFileNameChars().Aggregate(tempFileName, (current, invalidChar) => current.Replace(invalidChar, '_'));
        }

        #endregion Files handling

        #region Contact handling

        protected static Person[] GetPersons(Frame frame, string addressBookDatabase)
        {
            if (frame == null)
                throw new ArgumentNullException("frame");
            if (_persons == null && !addressBookDatabase.IsNullOrTrimmedEmpty())
            {
                IDataAccess da = frame.GetIPhoneDatabaseManager(addressBookDatabase);
                if (da == null)
                    MessageBox.Show(frame.Form, Strings.CouldNotConnectToDatabase, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                else
                    _persons = Person.Deserialize(da, true);
            }
            return _persons ?? new Person[0];
        }

        protected bool IsKnownContact(MailMessage message, ComboBox comboBox)
        {
            if (message == null || comboBox == null)
                return false;
            Person person = this.GetPersonFromComboBox(comboBox);
            return this.IsKnownContact(person, message.FromAddress);
        }

        protected bool IsKnownContact(MailMessage message, Person person)
        {
            if (message == null || person == null)
                return false;
            return this.IsKnownContact(person, message.FromAddress);
        }

        protected bool IsKnownContact(SMSMessage message, ComboBox comboBox)
        {
            if (message == null || comboBox == null)
                return false;
            Person person = this.GetPersonFromComboBox(comboBox);
            return this.IsKnownContact(person, message.Address);
        }

        protected bool IsKnownContact(Person person, string address)
        {
            if (person == null || address.IsNullOrTrimmedEmpty())
                return false;
            return person.Contacts != null && Array.Exists(person.Contacts, contact => String.Equals(contact.Address, address, StringComparison.OrdinalIgnoreCase));
        }

        protected Person GetPersonFromComboBox(ComboBox comboBox)
        {
            if (comboBox == null)
                return null;
            Person[] persons = GetPersons(this.Frame, this.CopyOfAddressbookDatabase);
            if (persons != null)
                return Array.Find(persons, person => String.Equals(comboBox.Text, CreatePersonDisplayName(person)));
            return null;
        }

        protected void FillContactCombo(ComboBox comboBox)
        {
            if (comboBox == null)
                return;
            Person[] persons = GetPersons(this.Frame, this.CopyOfAddressbookDatabase);
            if (persons != null)
            {
                comboBox.Items.Clear();
                comboBox.Items.Add(string.Empty);
                Array.ForEach(persons, person =>
                {
                    string displayName = CreatePersonDisplayName(person);
                    if (!displayName.IsNullOrTrimmedEmpty() && !comboBox.Items.Contains(displayName))
                        comboBox.Items.Add(displayName);
                });
            }
        }

        protected static string CreatePersonDisplayName(Person person)
        {
            if (person == null)
                return null;
            if (!person.FirstName.IsNullOrTrimmedEmpty() && !person.LastName.IsNullOrTrimmedEmpty())
                return string.Format("{0} {1}", person.LastName, person.FirstName);
            if (!person.LastName.IsNullOrTrimmedEmpty())
                return person.LastName;
            if (!person.Organization.IsNullOrTrimmedEmpty())
                return person.Organization;
            return null;
        }

        #endregion Contact handling

        #region ShowMessages

        protected void ShowIfNotJailbreakedMessage()
        {
            MessageBox.Show(this, Strings.NotJailbreakedOrBlackrainBreak, Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        #endregion ShowMessages

        #region Registry

        protected string GetFileTypeName(string fileExtension)
        {
            if (fileExtension.IsNullOrTrimmedEmpty())
                return fileExtension;
            if (!fileExtension.StartsWith("."))
                fileExtension = string.Format(".{0}", fileExtension);
            object regKey = this.Frame.RegistryFunction.GetRegistryValue(Registry.ClassesRoot, fileExtension, null);
            if (regKey == null)
                return null;
            regKey = this.Frame.RegistryFunction.GetRegistryValue(Registry.ClassesRoot, regKey.ToString(), null);
            return regKey != null ? regKey.ToString() : string.Empty;
        }

        #endregion Registry

        #region Folder management

        protected void DeleteFolder(TreeNode selectedNode, bool recursive)
        {
            if (selectedNode == null)
                return;
            this.Cursor = Cursors.WaitCursor;
            try
            {
                if (selectedNode.Text.Equals(DEVICE_DOWNLOAD_ROOTPATH_NAME))
                {
                    MessageBox.Show(this, Strings.CannotDeleteSystemFolder, Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                string fullPath = this.GetIPhonePath(selectedNode);
                string[] subDirs = this.Frame.IPhone.GetDirectories(fullPath);
                bool deleteRecursive = subDirs != null && subDirs.Length > 0;
                if (deleteRecursive
                    && MessageBox.Show(this, Strings.DeleteRecursive.FormatPlaceHolders(selectedNode.Text), Strings.Question, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    recursive = true;
                else if (MessageBox.Show(this, Strings.DeleteFolderQuestion.FormatPlaceHolders(selectedNode.Text), Strings.Question, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                    return;
                if (deleteRecursive && !recursive)
                    return;
                this.Frame.IPhone.SetCurrentDirectory(fullPath);
                this.Frame.IPhone.DeleteDirectory(fullPath, recursive);
                if (selectedNode.Parent != null && selectedNode.TreeView != null)
                    selectedNode.TreeView.SelectedNode = selectedNode.Parent;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        protected void RenameFolder(TreeNode selectedNode)
        {
            if (selectedNode == null)
                return;
            this.Cursor = Cursors.WaitCursor;
            try
            {
                string newFolderName = this.FolderNameForm.ShowDialog(this, selectedNode.Text);
                if (string.IsNullOrEmpty(newFolderName))
                    return;
                string fullPath = this.GetIPhonePath(selectedNode);
                string newFullPath = fullPath.Substring(0, fullPath.LastIndexOf('/') + 1) + newFolderName;
                this.Frame.IPhone.SetCurrentDirectory(fullPath);
                this.Frame.IPhone.Rename(fullPath, newFullPath);
                selectedNode.Text = newFolderName;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        protected void CreateNewFolder(TreeNode selectedNode)
        {
            if (selectedNode == null)
                return;
            this.Cursor = Cursors.WaitCursor;
            try
            {
                string folderName = this.FolderNameForm.ShowDialog(this, null);
                if (string.IsNullOrEmpty(folderName))
                    return;
                string fullPath = this.GetIPhonePath(selectedNode);
                string pathOfNewFolder = string.Format("{0}/{1}", fullPath, folderName);
                this.Frame.IPhone.SetCurrentDirectory(fullPath);
                this.Frame.IPhone.CreateDirectory(pathOfNewFolder);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        #endregion Folder management

        #region Move files or directories

        protected bool MoveDirectory(TreeNode sourceNode, TreeNode destinationNode)
        {
            bool result = false;
            if (sourceNode == null || destinationNode == null)
                return false;
            this.Cursor = Cursors.WaitCursor;
            try
            {
                Trace.WriteLine(null, TraceLevel.Verbose, "MoveDirectory ->");
                this.OnLoading(new EventArgs<string>(Strings.MovingStart));
                result = this.Frame.IPhone.MoveDirectory(this.GetIPhonePath(sourceNode), this.GetIPhonePath(destinationNode));
                Trace.WriteLine(null, TraceLevel.Verbose, "MoveDirectory <-");
            }
            catch (Exception ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex);
            }
            finally
            {
                this.OnLoaded(EventArgs.Empty);
                this.Cursor = Cursors.Default;
            }
            return result;
        }

        protected bool MoveFile(string iPhoneFilePath, TreeNode destinationNode)
        {
            bool result = false;
            if (iPhoneFilePath == null || destinationNode == null)
                return false;
            this.Cursor = Cursors.WaitCursor;
            try
            {
                Trace.WriteLine(null, TraceLevel.Verbose, "MoveFile ->");
                this.OnLoading(new EventArgs<string>(Strings.MovingStart));
                result = this.Frame.IPhone.MoveFile(iPhoneFilePath, this.GetIPhonePath(destinationNode));
                Trace.WriteLine(null, TraceLevel.Verbose, "MoveFile <-");
            }
            catch (Exception ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex);
            }
            finally
            {
                this.OnLoaded(EventArgs.Empty);
                this.Cursor = Cursors.Default;
            }
            return result;
        }

        #endregion Move files or directories

        #endregion Protected methods

        #region IPhone events

        protected virtual void IPhone_CreatedFile(object sender, EventArgs e)
        { }

        protected virtual void IPhone_CreatedDirectory(object sender, EventArgs e)
        { }

        protected virtual void IPhone_DeletedDirectory(object sender, EventArgs e)
        { }

        protected virtual void IPhone_RenamedFileOrDirectory(object sender, RenamedEventArgs e)
        { }

        protected virtual void IPhone_Moved(object sender, EventArgs e)
        { }

        protected virtual void IPhone_Moving(object sender, EventArgs<string> e)
        {
            this.OnMoving(new EventArgs<string>(Strings.MovingCurrentFile.FormatPlaceHolders(e.Value)));
        }

        #endregion IPhone events

        protected static Boolean TryCreateOutlookApp(out Outlook.Application outlookApp)
        {
            outlookApp = null;
            try
            {
                outlookApp = new Outlook.ApplicationClass();
                return true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Info, ex);
                return false;
            }
        }

        protected Boolean CheckOutlookInstalled()
        {
            try
            {
                bool result = this.Frame.RegistryFunction.ExistRegistryKeyName(Registry.LocalMachine, @"Software\Microsoft\Office\11.0\Outlook\InstallRoot", false);
                if (result)
                    return true;
                result = this.Frame.RegistryFunction.ExistRegistryKeyName(Registry.LocalMachine, @"Software\Wow6432Node\Microsoft\Office\11.0\Outlook\InstallRoot", false);
                if (result)
                    return true;
                result = this.Frame.RegistryFunction.ExistRegistryKeyName(Registry.LocalMachine, @"Software\Microsoft\Office\12.0\Outlook\InstallRoot", false);
                if (result)
                    return true;
                result = this.Frame.RegistryFunction.ExistRegistryKeyName(Registry.LocalMachine, @"Software\Wow6432Node\Microsoft\Office\12.0\Outlook\InstallRoot", false);
                if (result)
                    return true;
                result = this.Frame.RegistryFunction.ExistRegistryKeyName(Registry.LocalMachine, @"Software\Microsoft\Office\14.0\Outlook\InstallRoot", false);
                if (result)
                    return true;
                result = this.Frame.RegistryFunction.ExistRegistryKeyName(Registry.LocalMachine, @"Software\Wow6432Node\Microsoft\Office\14.0\Outlook\InstallRoot", false);
                if (result)
                    return true;
                result = this.Frame.RegistryFunction.ExistRegistryKeyName(Registry.LocalMachine, @"Software\Microsoft\Office\15.0\Outlook\InstallRoot", false);
                if (result)
                    return true;
                result = this.Frame.RegistryFunction.ExistRegistryKeyName(Registry.LocalMachine, @"Software\Wow6432Node\Microsoft\Office\15.0\Outlook\InstallRoot", false);
                return result;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Info, ex);
            }
            return false;
        }

        protected void SendListItemsPerEmail(ListView Listview)
        {
            if (Listview.SelectedItems.Count == 0)
            {
                MessageBox.Show(this, Strings.NonFilesSelected, Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            Outlook.Application outlookApp;
            if (TryCreateOutlookApp(out outlookApp))
            {
                IList<string> sourceFiles = new List<string>();
                foreach (ListViewItem item in Listview.SelectedItems)
                {
                    string source = this.GetSourceFile(item);
                    if (!source.IsNullOrTrimmedEmpty())
                        sourceFiles.Add(source);
                }
                TransferContainer container = new TransferContainer(this.Frame.IPhone, sourceFiles, this.Frame.UserSettings.CustomTempPath, this.DownloadForSendAttatchedEmailFinished);
                this.DownloadFilesAsync(container);
            }
            else
                MessageBox.Show(this, Strings.CannotCreateOutlookInstance, Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        protected void ReloadDatabases()
        {
            try
            {
                if (this._copyOfAddressbookDatabase != null && File.Exists(this._copyOfAddressbookDatabase))
                    File.Delete(this._copyOfAddressbookDatabase);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Warning, ex);
            }
            this._copyOfAddressbookDatabase = null;
            try
            {
                if (this._copyOfDynamicDatabase != null && File.Exists(this._copyOfDynamicDatabase))
                    File.Delete(this._copyOfDynamicDatabase);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Warning, ex);
            }
            this._copyOfDynamicDatabase = null;
            try
            {
                if (this._copyOfLibraryDatabase != null && File.Exists(this._copyOfLibraryDatabase))
                    File.Delete(this._copyOfLibraryDatabase);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Warning, ex);
            }
            this._copyOfLibraryDatabase = null;
            try
            {
                if (this._copyOfLocationDatabase != null && File.Exists(this._copyOfLocationDatabase))
                    File.Delete(this._copyOfLocationDatabase);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Warning, ex);
            }
            this._copyOfLocationDatabase = null;
            try
            {
                if (this._copyOfMail4ProtectedDatabase != null && File.Exists(this._copyOfMail4ProtectedDatabase))
                    File.Delete(this._copyOfMail4ProtectedDatabase);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Warning, ex);
            }
            this._copyOfMail4ProtectedDatabase = null;
            try
            {
                if (this._copyOfMailDatabase != null && File.Exists(this._copyOfMailDatabase))
                    File.Delete(this._copyOfMailDatabase);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Warning, ex);
            }
            this._copyOfMailDatabase = null;
            try
            {
                if (this._copyOfPhotoDatabase != null && File.Exists(this._copyOfPhotoDatabase))
                    File.Delete(this._copyOfPhotoDatabase);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Warning, ex);
            }
            this._copyOfPhotoDatabase = null;
            try
            {
                if (this._copyOfSMSDatabase != null && File.Exists(this._copyOfSMSDatabase))
                    File.Delete(this._copyOfSMSDatabase);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Warning, ex);
            }
            this._copyOfSMSDatabase = null;
        }

        /// <summary>
        /// Generates a error message based on a set of <see cref="TransferException"/>.
        /// </summary>
        /// <param name="transferExceptions">Collection of exceptions for which the error message should be generated.</param>
        /// <returns>The generated error message.</returns>
        protected string GenerateErrorMessage(IEnumerable<TransferException> transferExceptions)
        {
            if (transferExceptions == null)
                return null;
            StringBuilder errorMessage = new StringBuilder();
            transferExceptions = transferExceptions.OrderBy(err => err.GetType());
            Type lastType = null;
            foreach (TransferException error in transferExceptions)
            {
                if (error == null)
                    continue;
                if (lastType == null || lastType != error.GetType())
                {
                    if (lastType != null)
                        errorMessage.AppendLine();
                    errorMessage.AppendLine(error.Message.IsNullOrTrimmedEmpty() ? "Error without details" : error.Message);
                }
                lastType = error.GetType();
                errorMessage.AppendFormat("- {0}", error.File);
                errorMessage.AppendLine();
            }
            return errorMessage.ToString();
        }

        private delegate T GenericInvoker<out T>(string string1, string string2, bool boolean, bool boolean2);
    }
}
