/*
 * Serves as a WinForms base control that raises twelve status events and offers shared helpers for
 * list views, tooltips, value formatting and usage limits. Every On* raiser walks the handler list
 * one handler at a time. When a handler's target needs it, the call is marshalled onto that
 * target's thread through ISynchronizeInvoke. Each handler's exceptions are caught separately, so
 * one failure does not stop the rest, and several raisers also switch the cursor. Most helpers
 * read Frame, which the two-argument constructor requires and the parameterless one leaves null.
 * The sorter and icon manager are created lazily per instance, while both image lists are static
 * and shared.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ID3Lib;
using Evrefen.Common;
using Evrefen.Common.ColumnSorter;
using Evrefen.Common.IconHelper;
using Evrefen.IDeviceLib;
using Evrefen.IDeviceLib.Data;
using Evrefen.IDeviceManager.Limitation;
using Evrefen.IDeviceManager.Properties;
using Evrefen.Controls.ObjectListView;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.IDeviceManager.Controls
{
    public class DependencyLessUserControl : UserControl
    {
        private ListViewColumnSorter _sorter;
        private IconListManager _iconManager;

        /// <summary>
        /// Static, so one pair of lists is shared by every instance of this class and its
        /// subclasses. Each list starts with a single OK image at index 0.
        /// </summary>
        protected static readonly ImageList _smallImages = new ImageList
                                                               {
                                                                   ColorDepth = ColorDepth.Depth32Bit,
                                                                   Images = { Properties.Resources.OK_16 }
                                                               };
        /// <summary>
        /// Large counterpart of _smallImages, and both are handed together to the one
        /// IconListManager that IconManager creates.
        /// </summary>
        protected static readonly ImageList _largeImages = new ImageList
                                                               {
                                                                   ColorDepth = ColorDepth.Depth32Bit,
                                                                   Images = { Properties.Resources.OK_32 }
                                                               };

        #region INotifyCommunication Members

        /// <summary>
        /// Each event has a matching protected raiser below, with ShowNonJailbreakWarning raised by
        /// OnShowInfoStrip and HideNonJailbreakWarning by OnHideInfoStrip.
        /// </summary>
        public event EventHandler<EventArgs<string>> Loading;
        public event EventHandler Loaded;
        public event EventHandler<EventArgs<string>> DownloadFromIPhone;
        public event EventHandler<EventArgs<string>> Moving;
        public event EventHandler<EventArgs<string>> Uploading;
        public event EventHandler Uploaded;
        public event EventHandler<EventArgs<string, ProgressEventArgs>> UploadDownloadProgress;
        public event EventHandler<EventArgs<string>> Downloading;
        public event EventHandler Downloaded;
        public event EventHandler<EventArgs<string>> ShowNonJailbreakWarning;
        public event EventHandler HideNonJailbreakWarning;
        public event EventHandler LimitReached;

        #endregion

        /// <summary>
        /// Created in InitializeComponent inside components, so disposing the control also disposes
        /// it, and FilesListView_ItemMouseHover sets its title.
        /// </summary>
        protected ToolTip ListViewItemToolTip;
        private IContainer components;
        private Point _mousePosition;

        /// <summary>
        /// Leaves Frame and ListTypes null, so IsLimited, the converters and the item-based
        /// GetListViewGroup need Frame assigned before they are used.
        /// </summary>
        public DependencyLessUserControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Throws on a null frame. Called with no list types, ListTypes becomes an empty array
        /// rather than null.
        /// </summary>
        public DependencyLessUserControl(Frame frame, params ListType[] listTypes)
            : this()
        {
            if (frame == null)
                throw new ArgumentNullException(nameof(frame), "The parameter 'frame' can not be null.");
            Frame = frame;
            ListTypes = listTypes;
        }

        public Frame Frame { get; set; }
        public ListType[] ListTypes { get; set; }

        /// <summary>
        /// Created on first read and then reused, so the sort column and order carry over from one
        /// ListView_ColumnClick call to the next.
        /// </summary>
        public ListViewColumnSorter Sorter => _sorter ?? (_sorter = new ListViewColumnSorter());

        /// <summary>
        /// Built on first read around the two static image lists and kept for the life of this
        /// instance.
        /// </summary>
        protected IconListManager IconManager => _iconManager ?? (_iconManager = new IconListManager(_smallImages, _largeImages));

        #region INotifyCommunication Implementation

        /// <summary>
        /// Sets the wait cursor once, before any handler runs and even when there are no
        /// subscribers. The later raisers instead set it per handler, and only on the direct-call
        /// path.
        /// </summary>
        protected virtual void OnLoading(EventArgs<string> e)
        {
            if (IsDisposed)
                return;
            // Copying the delegate first means a handler removed between the null check and the
            // loop cannot turn the reference null.
            EventHandler<EventArgs<string>> loading = Loading;
            Cursor = Cursors.WaitCursor;
            if (loading != null && !IsDisposed)
            {
                // Handlers are taken one at a time so each can be marshalled to its own target's
                // thread, and an exception from one does not skip the rest.
                foreach (EventHandler<EventArgs<string>> handler in loading.GetInvocationList())
                {
                    // ReSharper disable PossibleNullReferenceException
                    var synchronizeInvoke = handler.Target as ISynchronizeInvoke;

                    try
                    {
                        // ISynchronizeInvoke.Invoke runs the handler synchronously on the thread
                        // that owns the target control. A static handler (null Target) or a target
                        // that is not an ISynchronizeInvoke is called directly on the current
                        // thread.
                        if (synchronizeInvoke != null && synchronizeInvoke.InvokeRequired)
                            synchronizeInvoke.Invoke(handler, new object[] { this, e });
                        else
                            handler(this, e);
                    }
                    catch (Exception ex)
                    {
                        // Failures here go to Trace.WriteLine at Info level, whereas every other
                        // raiser in this class uses Error.
                        Trace.WriteLine(null, TraceLevel.Info, ex);
                    }
                    // ReSharper restore PossibleNullReferenceException
                }
            }
        }

        /// <summary>
        /// Restores the default cursor only on the direct-call path. If every handler is marshalled
        /// through Invoke, or there are no subscribers, the cursor stays as it was.
        /// </summary>
        protected virtual void OnLoaded(EventArgs e)
        {
            if (IsDisposed)
                return;
            EventHandler loaded = Loaded;
            if (loaded != null && !IsDisposed)
            {
                foreach (EventHandler handler in loaded.GetInvocationList())
                {
                    // ReSharper disable PossibleNullReferenceException
                    var synchronizeInvoke = handler.Target as ISynchronizeInvoke;
                    try
                    {
                        if (synchronizeInvoke != null && synchronizeInvoke.InvokeRequired)
                            synchronizeInvoke.Invoke(handler, new object[] { this, e });
                        else
                        {
                            // Set before the handler runs, so a cursor the handler sets itself
                            // takes precedence.
                            Cursor = Cursors.Default;
                            handler(this, e);
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, ex);
                    }
                    // ReSharper restore PossibleNullReferenceException
                }
            }
        }

        /// <summary>
        /// Same dispatch as OnLoading, but the wait cursor is set separately for each handler that
        /// is called directly.
        /// </summary>
        protected virtual void OnUploading(EventArgs<string> e)
        {
            if (IsDisposed)
                return;
            EventHandler<EventArgs<string>> uploading = Uploading;
            if (uploading != null && !IsDisposed)
            {
                foreach (EventHandler<EventArgs<string>> handler in uploading.GetInvocationList())
                {
                    // ReSharper disable PossibleNullReferenceException
                    var synchronizeInvoke = handler.Target as ISynchronizeInvoke;
                    try
                    {
                        if (synchronizeInvoke != null && synchronizeInvoke.InvokeRequired)
                            synchronizeInvoke.Invoke(handler, new object[] { this, e });
                        else
                        {
                            Cursor = Cursors.WaitCursor;
                            handler(this, e);
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, ex);
                    }
                    // ReSharper restore PossibleNullReferenceException
                }
            }
        }

        /// <summary>
        /// Leaves the cursor unchanged and passes e to handlers typed as plain EventHandler.
        /// </summary>
        protected virtual void OnUploaded(EventArgs<string> e)
        {
            if (IsDisposed)
                return;
            EventHandler uploaded = Uploaded;
            if (uploaded != null && !IsDisposed)
            {
                foreach (EventHandler handler in uploaded.GetInvocationList())
                {
                    // ReSharper disable PossibleNullReferenceException
                    var synchronizeInvoke = handler.Target as ISynchronizeInvoke;
                    try
                    {
                        if (synchronizeInvoke != null && synchronizeInvoke.InvokeRequired)
                            synchronizeInvoke.Invoke(handler, new object[] { this, e });
                        else
                            handler(this, e);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, ex);
                    }
                    // ReSharper restore PossibleNullReferenceException
                }
            }
        }

        /// <summary>
        /// Passes a string together with a ProgressEventArgs to each handler and does not change
        /// the cursor.
        /// </summary>
        protected virtual void OnUploadDownloadProgress(EventArgs<string, ProgressEventArgs> e)
        {
            if (IsDisposed)
                return;
            EventHandler<EventArgs<string, ProgressEventArgs>> uploadDownloadProgress = UploadDownloadProgress;
            if (uploadDownloadProgress != null && !IsDisposed)
            {
                foreach (EventHandler<EventArgs<string, ProgressEventArgs>> handler in uploadDownloadProgress.GetInvocationList())
                {
                    // ReSharper disable PossibleNullReferenceException
                    var synchronizeInvoke = handler.Target as ISynchronizeInvoke;
                    try
                    {
                        if (synchronizeInvoke != null && synchronizeInvoke.InvokeRequired)
                            synchronizeInvoke.Invoke(handler, new object[] { this, e });
                        else
                            handler(this, e);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, ex);
                    }
                    // ReSharper restore PossibleNullReferenceException
                }
            }
        }

        /// <summary>
        /// Sets the wait cursor per directly called handler, the same way OnUploading does.
        /// </summary>
        protected virtual void OnDownloading(EventArgs<string> e)
        {
            if (IsDisposed)
                return;
            EventHandler<EventArgs<string>> downloading = Downloading;
            if (downloading != null && !IsDisposed)
            {
                foreach (EventHandler<EventArgs<string>> handler in downloading.GetInvocationList())
                {
                    // ReSharper disable PossibleNullReferenceException
                    var synchronizeInvoke = handler.Target as ISynchronizeInvoke;
                    try
                    {
                        if (synchronizeInvoke != null && synchronizeInvoke.InvokeRequired)
                            synchronizeInvoke.Invoke(handler, new object[] { this, e });
                        else
                        {
                            Cursor = Cursors.WaitCursor;
                            handler(this, e);
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, ex);
                    }
                    // ReSharper restore PossibleNullReferenceException
                }
            }
        }

        /// <summary>
        /// Does not change the cursor, so any wait cursor set by OnDownloading stays until
        /// something else resets it.
        /// </summary>
        protected virtual void OnDownloaded(EventArgs e)
        {
            if (IsDisposed)
                return;
            EventHandler downloaded = Downloaded;
            if (downloaded != null && !IsDisposed)
            {
                foreach (EventHandler handler in downloaded.GetInvocationList())
                {
                    // ReSharper disable PossibleNullReferenceException
                    var synchronizeInvoke = handler.Target as ISynchronizeInvoke;
                    try
                    {
                        if (synchronizeInvoke != null && synchronizeInvoke.InvokeRequired)
                            synchronizeInvoke.Invoke(handler, new object[] { this, e });
                        else
                            handler(this, e);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, ex);
                    }
                    // ReSharper restore PossibleNullReferenceException
                }
            }
        }

        /// <summary>
        /// Same pattern as OnDownloading: the wait cursor is set just before each handler that is
        /// called directly.
        /// </summary>
        protected virtual void OnDownloadFromIPhone(EventArgs<string> e)
        {
            if (IsDisposed)
                return;
            EventHandler<EventArgs<string>> downloadFromIPhone = DownloadFromIPhone;
            if (downloadFromIPhone != null && !IsDisposed)
            {
                foreach (EventHandler<EventArgs<string>> handler in downloadFromIPhone.GetInvocationList())
                {
                    // ReSharper disable PossibleNullReferenceException
                    var synchronizeInvoke = handler.Target as ISynchronizeInvoke;
                    try
                    {
                        if (synchronizeInvoke != null && synchronizeInvoke.InvokeRequired)
                            synchronizeInvoke.Invoke(handler, new object[] { this, e });
                        else
                        {
                            Cursor = Cursors.WaitCursor;
                            handler(this, e);
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, ex);
                    }
                    // ReSharper restore PossibleNullReferenceException
                }
            }
        }

        /// <summary>
        /// Same pattern as OnDownloading, raising Moving and setting the wait cursor per directly
        /// called handler.
        /// </summary>
        protected virtual void OnMoving(EventArgs<string> e)
        {
            if (IsDisposed)
                return;
            EventHandler<EventArgs<string>> moving = Moving;
            if (moving != null && !IsDisposed)
            {
                foreach (EventHandler<EventArgs<string>> handler in moving.GetInvocationList())
                {
                    // ReSharper disable PossibleNullReferenceException
                    var synchronizeInvoke = handler.Target as ISynchronizeInvoke;
                    try
                    {
                        if (synchronizeInvoke != null && synchronizeInvoke.InvokeRequired)
                            synchronizeInvoke.Invoke(handler, new object[] { this, e });
                        else
                        {
                            Cursor = Cursors.WaitCursor;
                            handler(this, e);
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, ex);
                    }
                    // ReSharper restore PossibleNullReferenceException
                }
            }
        }

        /// <summary>
        /// Raises ShowNonJailbreakWarning and sets the wait cursor per directly called handler. It
        /// is not virtual, so subclasses cannot override it.
        /// </summary>
        protected void OnShowInfoStrip(EventArgs<string> e)
        {
            if (IsDisposed)
                return;
            EventHandler<EventArgs<string>> showNonJailbreakWarning = ShowNonJailbreakWarning;
            if (showNonJailbreakWarning != null && !IsDisposed)
            {
                foreach (EventHandler<EventArgs<string>> handler in showNonJailbreakWarning.GetInvocationList())
                {
                    // ReSharper disable PossibleNullReferenceException
                    var synchronizeInvoke = handler.Target as ISynchronizeInvoke;
                    try
                    {
                        if (synchronizeInvoke != null && synchronizeInvoke.InvokeRequired)
                            synchronizeInvoke.Invoke(handler, new object[] { this, e });
                        else
                        {
                            Cursor = Cursors.WaitCursor;
                            handler(this, e);
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, ex);
                    }
                    // ReSharper restore PossibleNullReferenceException
                }
            }
        }

        /// <summary>
        /// Raises HideNonJailbreakWarning without touching the cursor, and like OnShowInfoStrip it
        /// is not virtual.
        /// </summary>
        protected void OnHideInfoStrip(EventArgs e)
        {
            if (IsDisposed)
                return;
            EventHandler hideNonJailbreakWarning = HideNonJailbreakWarning;
            if (hideNonJailbreakWarning != null && !IsDisposed)
            {
                foreach (EventHandler handler in hideNonJailbreakWarning.GetInvocationList())
                {
                    // ReSharper disable PossibleNullReferenceException
                    var synchronizeInvoke = handler.Target as ISynchronizeInvoke;
                    try
                    {
                        if (synchronizeInvoke != null && synchronizeInvoke.InvokeRequired)
                            synchronizeInvoke.Invoke(handler, new object[] { this, e });
                        else
                            handler(this,e);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, ex);
                    }
                    // ReSharper restore PossibleNullReferenceException
                }
            }
        }

        /// <summary>
        /// Called from IsLimitReached when that method's caller passes throwLimitReachedEvent as
        /// true.
        /// </summary>
        protected void OnLimitReached(EventArgs e)
        {
            if (IsDisposed)
                return;
            EventHandler limitReached = LimitReached;
            if (limitReached != null && !IsDisposed)
            {
                foreach (EventHandler handler in limitReached.GetInvocationList())
                {
                    // ReSharper disable PossibleNullReferenceException
                    var synchronizeInvoke = handler.Target as ISynchronizeInvoke;
                    try
                    {
                        if (synchronizeInvoke != null && synchronizeInvoke.InvokeRequired)
                            synchronizeInvoke.Invoke(handler, new object[] { this, e });
                        else
                            handler(this, e);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, ex);
                    }
                    // ReSharper restore PossibleNullReferenceException
                }
            }
        }

        #endregion

        #region Limitation

        /// <summary>
        /// Reads the Default provider's IsLimited from Frame, so Frame must be set. This check
        /// gates every other limit helper.
        /// </summary>
        protected bool IsLimited()
        {
            return Frame.GetLimitProvider(LimitationType.Default).IsLimited;
        }

        /// <summary>
        /// True only when limiting is on, a Limit exists for classType under the given provider,
        /// and its AvailableCount is exactly 0. For example, AvailableCount 3 gives false, while 0
        /// gives true and first raises LimitReached if throwLimitReachedEvent is set. A missing
        /// Limit counts as not reached.
        /// </summary>
        protected bool IsLimitReached(LimitationType provider, Type classType, bool throwLimitReachedEvent)
        {
            if (IsLimited() &&
                 GetLimit(provider, classType) != null && GetLimit(provider, classType).AvailableCount == 0)
            {
                if (throwLimitReachedEvent)
                    OnLimitReached(EventArgs.Empty);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns null whenever limiting is off, so callers must handle null even for a valid
        /// provider type.
        /// </summary>
        protected DefaultLimitProvider GetLimitProvider(LimitationType provider)
        {
            return IsLimited() ? Frame.GetLimitProvider(provider) : null;
        }

        /// <summary>
        /// Returns null when limiting is off. When it is on, the Limit returned by the provider can
        /// itself be null, and IsLimitReached treats that as not reached.
        /// </summary>
        protected Limit GetLimit(LimitationType provider, Type calledClassType)
        {
            return IsLimited() ? Frame.GetLimitProvider(provider).GetLimit(calledClassType) : null;
        }



        #endregion

        /// <summary>
        /// Returns IconManager.AddFileIcon's result unchanged, and the first call also creates the
        /// icon manager.
        /// </summary>
        protected int GetImageIndexForFile(string filename)
        {
            return IconManager.AddFileIcon(filename);
        }

        /// <summary>
        /// Groups an item by the file type that Frame.GetFileType derives from its Text. A null
        /// list view or item gives null instead of a group.
        /// </summary>
        protected ListViewGroup GetListViewGroup(ListView listView, ListViewItem item)
        {
            if (listView == null || item == null)
                return null;
            return GetListViewGroup(listView, Frame.GetFileType(item.Text));
        }

        /// <summary>
        /// Finds a group by an exact, case-sensitive header match, or else creates one and adds it
        /// to the list view. For example, with groups "Audio" and "Video", "Audio" returns the
        /// existing group while "audio" adds a third. Repeated calls with the same name reuse one
        /// group.
        /// </summary>
        protected ListViewGroup GetListViewGroup(ListView listView, string groupName)
        {
            if (listView == null || groupName == null)
                return null;

            foreach (ListViewGroup group in listView.Groups)
            {
                if (group.Header.Equals(groupName))
                    return group;
            }

            var listViewGroup = new ListViewGroup(groupName);
            listView.Groups.Add(listViewGroup);
            return listViewGroup;
        }

        /// <summary>
        /// Installs the single shared Sorter on whatever list view is passed in, so every list
        /// handled through this method shares one sort state.
        /// </summary>
        protected void ListView_ColumnClick(ListView listView, ColumnClickEventArgs e)
        {
            listView.ListViewItemSorter = Sorter;
            // Clicking the current sort column flips the order, and clicking any other column
            // starts ascending. For example, when sorted by column 2 ascending, clicking 2 gives
            // descending, then clicking 4 gives column 4 ascending.
            if (e.Column == Sorter.SortColumn)
            {
                Sorter.Order = Sorter.Order == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            }
            else
            {
                Sorter.Order = SortOrder.Ascending;
            }
            Sorter.SortColumn = e.Column;
            listView.Sort();
        }

        /// <summary>
        /// Builds the hover text for a row, returning null when the row's model is not an
        /// IMediaData. Otherwise it sets the tooltip title and returns one line per filled field.
        /// </summary>
        protected string FilesListView_ItemMouseHover(OLVColumn column, object modelObject)
        {
            _mousePosition.X += 10;

            var mediaData = modelObject as IMediaData;
            if (mediaData == null)
                return null;

            // The title uses Album when IsNullOrTrimmedEmpty holds for Title, and Title otherwise,
            // both through the InformationTo format.
            ListViewItemToolTip.ToolTipTitle = mediaData.Title.IsNullOrTrimmedEmpty()
                                                   ? String.Format(Resources.Strings.InformationTo, mediaData.Album)
                                                   : String.Format(Resources.Strings.InformationTo, mediaData.Title);
            var formatString = new StringBuilder();
            // If reading a field throws, the exception is traced and the lines gathered so far are
            // kept.
            try
            {
                // Each line is label, tabs, value, then a line break, with Album getting three
                // tabs and the others two. For example, track number 5 with album "X" yields two
                // lines: the track line, then the album line.
                if (mediaData.TrackNumber.HasValue)
                {
                    formatString.AppendFormat("{0}:\t\t{1}", Resources.Strings.TrackNumber, mediaData.TrackNumber);
                    formatString.AppendLine();
                }
                if (!mediaData.Album.IsNullOrTrimmedEmpty())
                {
                    formatString.AppendFormat("{0}:\t\t\t{1}", Resources.Strings.Album, mediaData.Album);
                    formatString.AppendLine();
                }
                if (!mediaData.AlbumArtist.IsNullOrTrimmedEmpty())
                {
                    formatString.AppendFormat("{0}:\t\t{1}", Resources.Strings.AlbumArtist, mediaData.AlbumArtist);
                    formatString.AppendLine();
                }
                if (!mediaData.ComposerName.IsNullOrTrimmedEmpty())
                {
                    formatString.AppendFormat("{0}:\t\t{1}", Resources.Strings.Composer, mediaData.ComposerName);
                    formatString.AppendLine();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            // When no field was added, the text falls back to Title, or to Album when Title fails
            // the IsNullOrTrimmedEmpty test. If that value is null, Append adds nothing and an
            // empty string is returned.
            if (formatString.Length == 0)
                formatString.Append(mediaData.Title.IsNullOrTrimmedEmpty() ? mediaData.Album : mediaData.Title);

            return formatString.ToString();
        }

        protected void FilesListView_MouseMove(object sender, MouseEventArgs e)
        {
            _mousePosition = e.Location;
        }

        /// <summary>
        /// Accepts any value whose ToString parses as a ulong, such as the number 2048 or the
        /// string "2048", and passes it to Frame.GetFormatedFileSize with true. Null, negative or
        /// fractional input gives an empty string.
        /// </summary>
        protected string FileSizeToStringConverter(object value)
        {
            if (value == null)
                return string.Empty;
            ulong bites;
            return ulong.TryParse(value.ToString(), out bites) ?
                Frame.GetFormatedFileSize(bites, true) : string.Empty;
        }

        /// <summary>
        /// Round-trips through text: value.ToString() is parsed with the current culture, then
        /// formatted in the general pattern of Frame.UserSettings.CultureUIInfo. Null or
        /// unparseable values give an empty string.
        /// </summary>
        protected string DateTimeToStringConverter(object value)
        {
            if (value == null)
                return string.Empty;
            DateTime dateTime;
            return DateTime.TryParse(value.ToString(), out dateTime) ?
                dateTime.ToString(Frame.UserSettings.CultureUIInfo) :
                string.Empty;
        }

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposing components also disposes ListViewItemToolTip, because that tooltip was
            // created inside the container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            AutoScaleMode = AutoScaleMode.Font;
            ListViewItemToolTip = new ToolTip(components);
            SuspendLayout();
            // 
            // ListViewItemToolTip
            // 
            ListViewItemToolTip.BackColor = Color.AliceBlue;
            ListViewItemToolTip.ToolTipIcon = ToolTipIcon.Info;
            // 
            // DependencyLessUserControl
            // 
            Name = "DependencyLessUserControl";
            ResumeLayout(false);
        }

        #endregion
    }
}
