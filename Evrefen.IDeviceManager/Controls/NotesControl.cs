/*
 * Shows the notes read from a connected device in a grouped, searchable list, with a preview pane
 * and export to text files. A load runs through LoadNotes, which checks the device and then hands
 * GetNotesAsync to an async helper; GetNotesAsyncFinished then fills _noteAccounts and _noteItems,
 * binds the account combo box and shows every note. The search box, the account combo box and the
 * group key getter all read those two lists, and ResetControl sets _noteAccounts back to null when
 * the device disconnects or a reload starts. Export, the download menus and drag-and-drop all pass
 * through CreateFileName, CreateFileNameIfExists and CreateFile, which write one text file per
 * note and copy its attachments beside it.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.Controls;
using Evrefen.Controls.ObjectListView;
using Evrefen.Controls.ThemedControls;
using Evrefen.IDeviceLib;
using Evrefen.IDeviceLib.Data;
using Evrefen.IDeviceManager.Limitation;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.IDeviceManager.Controls
{
    [Limitation]
    public class NotesControl : BaseUserControl
    {
        /// <summary>
        /// Extension for every exported or dragged note file. It is also the default extension of
        /// the save dialog.
        /// </summary>
        private const string NOTE_FILE_EXTENSION = ".txt";

        /// <summary>
        /// The gray fore colour marks the search box as showing the placeholder text.
        /// SearchText_Changed ignores changes while this colour is set, so the placeholder is never
        /// used as a filter.
        /// </summary>
        private readonly Color SEARCH_DEFAULT_COLOR = Color.Gray;

        /// <summary>
        /// Null means nothing is loaded. After a load, index 0 is a DummyNote whose items are the
        /// combined items of every other account.
        /// </summary>
        private List<INoteAccount> _noteAccounts;
        /// <summary>
        /// Every loaded note, newest modification first. The search filter and the "no account"
        /// view always read from this list.
        /// </summary>
        private List<INote> _noteItems;
        /// <summary>
        /// Placeholder shown in the search box while it is empty and unfocused. Enter and Leave
        /// compare the box text against it.
        /// </summary>
        private readonly string _searchBoxPreviewText;

        private IContainer components;
        private Label NoteAccountLabel;
        private ComboBox NoteAccountComboBox;
        private TaskboxSpecial SearchTaskbox;
        private TextBox SearchTextBox;
        private VirtualObjectListView NoteItemsListView;
        private OLVColumn TitleColumn;
        private SplitContainer splitContainer1;
        private ContextMenuStrip NotesContextMenuStrip;
        private ToolStripMenuItem ExportMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem RefreshMenuItem;
        private WebBrowser NoteText;
        private CaptionPane2 NoteCaption;
        private SaveFileDialog DownloadFileDialog;
        private FolderBrowserDialog DownloadBrowserDialog;
        private GlassButton DownloadFileFromIPhoneButton;
        private ContextMenuStrip DownloadMenuStrip;
        private ToolStripMenuItem DownloadAllToolStripMenuItem;
        private ToolStripMenuItem DownloadSelectedToolStripMenuItem;
        private ToolStripMenuItem DownloadAllToolStripMenuItem1;
        private ToolStripMenuItem DownloadSelectedToolStripMenuItem1;
        private OLVColumn DateColumn;

        #region Constructors

        /// <summary>
        /// Only builds the controls. It subscribes to no device events and does not configure the
        /// list the way the Frame overload does.
        /// </summary>
        public NotesControl()
        {
            InitializeComponent();

            SearchTaskbox.IsCollapsible = false;
        }

        /// <summary>
        /// Wires culture and connect/disconnect events and sets up the virtual list with grouping
        /// by account. It also hides the date column and shows the placeholder in the search box.
        /// </summary>
        public NotesControl(Frame frame)
            : base(frame)
        {
            InitializeComponent();

            NoteCaption.Header.Text = null;

            SearchTaskbox.IsCollapsible = false;

            Frame.CultureChanged += SetCultureTexts;
            Frame.Device.Connected += Frame_IPhoneConnected;
            Frame.Device.Disconnected += Frame_IPhoneDisconnected;

            // Grouping on a virtual list needs this strategy; the group keys come from GetGroup
            // through TitleColumn.GroupKeyGetter.
            NoteItemsListView.GroupingStrategy = new VirtualListGroupingStrategy();
            NoteItemsListView.ShowGroups = true;
            NoteItemsListView.EmptyListMsg = Resources.Strings.NoItems;
            NoteItemsListView.View = View.Details;
            NoteItemsListView.PrimarySortColumn = TitleColumn;
            NoteItemsListView.Sorting = SortOrder.Ascending;

            NoteItemsListView.MouseMove += FilesListView_MouseMove;
            NoteItemsListView.CellToolTipGetter += FilesListView_ItemMouseHover;

            TitleColumn.GroupKeyGetter += GetGroup;
            TitleColumn.AspectGetter += rowObject => GetRowText(rowObject, TitleColumn);

            //remove date column, merge with title column
            TitleColumn.Width += DateColumn.Width;
            // The date column is removed from the view but kept as a field. Its width is first
            // added to the title column, so the total width stays the same: with the designer's
            // widths, 150 + 85 gives a 235 px title column.
            NoteItemsListView.Columns.Remove(DateColumn);
            DateColumn.IsVisible = false;

            if (string.Equals(_searchBoxPreviewText, SearchTextBox.Text) || SearchTextBox.Text.IsNullOrTrimmedEmpty())
            {
                SearchTextBox.ForeColor = SEARCH_DEFAULT_COLOR;
                // Builds the placeholder from the localized "part of" word followed by the three
                // searchable fields separated by slashes. Both branches build the same text; only
                // this branch also displays it in gray.
                _searchBoxPreviewText = "{0} {1} / {2} / {3}".FormatPlaceHolders(Resources.Strings.PartOf,
                    Resources.Strings.DateTime, Resources.Strings.Title, Resources.Strings.Description);
                SearchTextBox.Text = _searchBoxPreviewText;
            }
            else
            {
                _searchBoxPreviewText = "{0} {1} / {2} / {3}".FormatPlaceHolders(Resources.Strings.PartOf,
                    Resources.Strings.DateTime, Resources.Strings.Title, Resources.Strings.Description);
            }
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Enables the control only when a device is connected and applies the localized texts. A
        /// device whose major product version is below 6 gets a not-supported message and nothing
        /// is loaded.
        /// </summary>
        private void NotesControl_Load(object sender, EventArgs e)
        {
            Enabled = Frame.Device.IsConnected;
            SetCultureTexts(sender, e);

            if (Enabled && Frame.Device.ProductVersion.Major < 6)
            {
                MessageBox.Show(this, Resources.Strings.ERROR_NotSupportedFromDevice, Resources.Strings.Info,
                    MessageBoxButtons.OK);
                return;
            }

            if (Enabled)
            {
                // The backup callback reloads the notes once a backup becomes ready. The direct
                // LoadNotes(false) below reads whatever is available right now.
                CreateBackupIfNeeded(() => LoadNotes(true));
                LoadNotes(false);
            }

            // Records a screen view and a load event with the analytics tracker, whether or not a
            // device is connected.
            GoogleAnalytics.EasyTracker.GetTracker().SendView("Notes");
            GoogleAnalytics.EasyTracker.GetTracker().SendEvent("Screen loaded", "Notes", null, 0);
        }

        /// <summary>
        /// Reapplies every localized caption. It also runs on Frame.CultureChanged, so it must
        /// cover all visible texts, including both copies of the download menu items.
        /// </summary>
        private void SetCultureTexts(object sender, EventArgs eventArgs)
        {
            NoteAccountLabel.Text = Resources.Strings.Notes;

            RefreshMenuItem.Text = Resources.Strings.Refresh;
            ExportMenuItem.Text = Resources.Strings.Download;

            TitleColumn.Text = Resources.Strings.Title;
            DateColumn.Text = Resources.Strings.ModifiedDate;

            SearchTaskbox.HeaderText = Resources.Strings.Search;

            // The button caption is the localized download word framed by » on both sides.
            DownloadFileFromIPhoneButton.Text = "» " + Resources.Strings.Download + " »";
            DownloadAllToolStripMenuItem.Text = Resources.Strings.DownloadAllItems;
            DownloadAllToolStripMenuItem1.Text = Resources.Strings.DownloadAllItems;
            DownloadSelectedToolStripMenuItem.Text = Resources.Strings.DownloadSelectedItem;
            DownloadSelectedToolStripMenuItem1.Text = Resources.Strings.DownloadSelectedItem;
        }

        #region ContextMenuStrip

        private void RefreshMenuItem_Click(object sender, EventArgs e)
        {
            LoadNotes(true);
        }

        private void NotesControl_KeyUp(object sender, KeyEventArgs e)
        {
            // F5 forces a full reload, the same as the Refresh menu item.
            if (e.KeyCode == Keys.F5)
                LoadNotes(true);
        }

        #endregion

        #region Connected && Disconnected

        /// <summary>
        /// Runs on device connect. Notes are loaded here only if nothing was loaded before
        /// (_noteAccounts is null), in addition to the reload the backup callback may trigger.
        /// </summary>
        private void Frame_IPhoneConnected(object sender, ConnectEventArgs args)
        {
            //notify listeners
            OnHideInfoStrip(args);

            //load from backup - if enabled
            CreateBackupIfNeeded(() => LoadNotes(true));

            if (_noteAccounts == null)
                LoadNotes(true);

            Enabled = true;
        }

        /// <summary>
        /// Clears all loaded data and the preview, then disables the control until the next
        /// connect.
        /// </summary>
        private void Frame_IPhoneDisconnected(object sender, ConnectEventArgs args)
        {
            ResetControl();
            Enabled = false;
        }

        #endregion

        #region Searching

        /// <summary>
        /// Switches to normal text colour on focus and clears the box when it holds only the
        /// placeholder, so typing starts from empty.
        /// </summary>
        private void SearchTextBox_Enter(object sender, EventArgs e)
        {
            SearchTextBox.ForeColor = SystemColors.WindowText;
            if (_searchBoxPreviewText == SearchTextBox.Text)
                SearchTextBox.Text = null;
        }

        /// <summary>
        /// Restores the gray placeholder when the user leaves the box empty, blank or unchanged.
        /// </summary>
        private void SearchTextBox_Leave(object sender, EventArgs e)
        {
            if (_searchBoxPreviewText == SearchTextBox.Text || SearchTextBox.Text.IsNullOrTrimmedEmpty())
            {
                SearchTextBox.ForeColor = SEARCH_DEFAULT_COLOR;
                SearchTextBox.Text = _searchBoxPreviewText;
            }
        }

        /// <summary>
        /// Filters case-insensitively over all loaded notes by title, content, or creation date
        /// formatted in the current UI culture. For example, "meet" matches a note titled
        /// "Meeting", and a date fragment matches that date's formatted text. The selected account
        /// is not applied. If nothing is loaded yet, a load is started instead.
        /// </summary>
        private void SearchText_Changed(object sender, EventArgs e)
        {
            if (SearchTextBox.ForeColor == SEARCH_DEFAULT_COLOR)
                return;

            if (_noteAccounts != null)
                NoteItemsListView.VirtualListDataSource = new VirtualListDataSource<INote>(NoteItemsListView,
                    _noteItems.FindAll(m =>
                        (m.Title?.IndexOf(SearchTextBox.Text, StringComparison.InvariantCultureIgnoreCase) > -1) ||
                        (m.Content?.IndexOf(SearchTextBox.Text, StringComparison.InvariantCultureIgnoreCase) >
                         -1) ||
                        (m.CreationDate != null && m.CreationDate.Value
                             .ToString(Frame.CurrentUICultureInfo)
                             .IndexOf(SearchTextBox.Text, StringComparison.InvariantCultureIgnoreCase) > -1)));
            else
                LoadNotes(false);
        }

        #endregion

        #region Exporting

        /// <summary>
        /// Opens the download menu just below the button, offset 5 px from its left edge and 5 px
        /// up from its bottom edge.
        /// </summary>
        private void DownloadFileFromIPhoneButton_Click(object sender, EventArgs e)
        {
            DownloadFileFromIPhoneButton.ContextMenuStrip.Show(DownloadFileFromIPhoneButton,
                new Point(5, DownloadFileFromIPhoneButton.Height - 5));
        }

        /// <summary>
        /// Exports every object currently in the list. After a search, that is only the filtered
        /// notes.
        /// </summary>
        private void DownloadAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Export(NoteItemsListView.Objects.OfType<INote>().ToArray());
        }

        private void DownloadSelectedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Export(NoteItemsListView.SelectedObjects.OfType<INote>().ToArray());
        }

        #endregion

        /// <summary>
        /// Shows the items of the chosen account. Choosing the DummyNote entry at index 0 shows all
        /// notes with grouping.
        /// </summary>
        private void NoteAccountComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedNoteAccount = NoteAccountComboBox.SelectedItem as INoteAccount;
            FillNotesListView(selectedNoteAccount);
        }

        /// <summary>
        /// Updates the caption and the HTML preview for the single selected note. With no
        /// selection, both are cleared.
        /// </summary>
        private void NoteItemsListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            var noteItem = NoteItemsListView.SelectedObject as INote;
            if (noteItem == null)
            {
                NoteCaption.Header.Text = null;
                NoteText.DocumentText = null;

                return;
            }

            // The caption is limited in length. If the first shortening yields nothing, a second
            // form with a "..." suffix is used.
            var caption = noteItem.Title.Shorten(40, true, null);
            if (string.IsNullOrEmpty(caption))
                caption = noteItem.Title.Shorten(37, false, "...");

            NoteCaption.Header.Text = caption;

            // HTML notes are shown as they are. Plain-text notes are turned into HTML, with
            // attachments placed where their marker character appears in the text.
            if (noteItem.IsHtmlContent)
                NoteText.DocumentText = noteItem.Content;
            else if (noteItem.Content != null)
            {
                //generate html
                var str = new StringBuilder();
                if (noteItem.Attachments.Length > 0)
                {
                    // Splits the content at the marker character so that attachment i follows text
                    // segment i. For example, content "a" marker "b" with one attachment gives
                    // "a<img>b".
                    var lines = noteItem.Content.Split(new[] {"￼"}, StringSplitOptions.None);
                    // With at least as many segments as attachments, each attachment goes after
                    // its segment. Otherwise, the leftover attachments are appended after the last
                    // segment: two segments and three attachments give seg0 img0 seg1 img1 img2.
                    if (lines.Length >= noteItem.Attachments.Length)
                    {
                        for (var i = 0; i < lines.Length; i++)
                        {
                            var line = lines[i];

                            str.Append(line);
                            if (i < noteItem.Attachments.Length)
                            {
                                var attachment = noteItem.Attachments[i];
                                str.Append(CreateImgTag(attachment));
                            }
                        }
                    }
                    else
                    {
                        int i;
                        for (i = 0; i < lines.Length; i++)
                        {
                            var line = lines[i];

                            str.Append(line);
                            if (i < noteItem.Attachments.Length)
                            {
                                var attachment = noteItem.Attachments[i];
                                str.Append(CreateImgTag(attachment));
                            }
                        }

                        for (var y = i; y < noteItem.Attachments.Length; y++)
                        {
                            var attachment = noteItem.Attachments[y];
                            str.Append(CreateImgTag(attachment));
                        }
                    }
                }
                else
                {
                    str.Append(noteItem.Content);
                }

                // Wraps the result in a body that uses the control's font family and its point
                // size rounded down. For example, a 8.25 pt font becomes 8pt. Newlines become
                // <br/>, so the plain-text line breaks stay visible.
                NoteText.DocumentText = "<html><body style=\"font-family:{0};font-size:{1}pt\">{2}</body></html>"
                    .FormatPlaceHolders(Font.FontFamily.Name, Math.Floor(Font.SizeInPoints),
                        str.Replace("\n", "<br/>"));
            }
        }

        /// <summary>
        /// Returns an image tag for an attachment whose local file exists, and null otherwise. A
        /// null value appends nothing to the StringBuilder. Missing sizes count as 0, and for
        /// vertical orientation the width and height are swapped before use.
        /// </summary>
        private string CreateImgTag(INoteAttachment attachment)
        {
            if (attachment?.FileInfo != null && File.Exists(attachment.FileInfo.FullFilePath))
            {
                var height = attachment.Height ?? 0;
                var width = attachment.Width ?? 0;
                if (attachment.Orientation == Orientation.Vertical)
                {
                    var temp = height;
                    height = width;
                    width = temp;
                }

                var fullFilePath = attachment.FileInfo.FullFilePath;

                return string.Format("<img src=\"{0}\" style=\"width:{1}px;height={2}px\"><br/>", fullFilePath, width,
                    height);
            }

            return null;
        }

        #region Auto focus control

        /// <summary>
        /// Gives the list focus when the mouse rests over it.
        /// </summary>
        private void NoteItemsListView_MouseHover(object sender, EventArgs e)
        {
            NoteItemsListView.Focus();
        }

        private void NoteCaption_MouseHover(object sender, EventArgs e)
        {
            NoteCaption.Focus();
        }

        #endregion

        #region Drag & Drop

        /// <summary>
        /// Starts a copy drag of the selected notes. The note files are staged in a temporary
        /// folder under the user's custom temp path, and the export limit is checked first.
        /// </summary>
        private void NoteItemsListView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            //Do the DragDrop only if the drag started on an item
            if (!(e?.Item is ListViewItem))
                return;

            if (IsLimitReached(LimitationType.Export, GetType(), true))
                return;

            try
            {
                OnLoading(new EventArgs<string>(Resources.Strings.LoadingFiles));

                var tempPath = Path.Combine(Frame.UserSettings.CustomTempPath, "$IDM_TEMP");
                var dataObject = GetDragDropData(tempPath);
                // DoDragDrop does not return until the drop ends, so deleting the staging folder
                // right after it is done only after the target has taken the files.
                DoDragDrop(dataObject, DragDropEffects.Copy);

                try
                {
                    // A failure to delete the staging folder is only logged. The next drag
                    // recreates the folder anyway.
                    if (Directory.Exists(tempPath))
                        Directory.Delete(tempPath, true);
                }
                catch (IOException ioe)
                {
                    Trace.WriteLine(null, TraceLevel.Warning, ioe);
                }
            }
            finally
            {
                OnLoaded(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Accepts a drop over the list only when the data is a file drop carried by
        /// FileDragDropHelper. Any other drag shows no drop effect.
        /// </summary>
        private void NoteItemsListView_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop) && e.Data is FileDragDropHelper)
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Builds the drag data. The file list holds a staged path for each selected note, and the
        /// callback writes a note's file on demand when given a path that ends with one of the
        /// registered file names.
        /// </summary>
        private FileDragDropHelper GetDragDropData(string tempPath)
        {
            var fileDropList = new StringCollection();
            IDictionary<string, INote> files = new Dictionary<string, INote>();

            var fileDropHelper = new FileDragDropHelper(temporaryFile =>
            {
                if (temporaryFile.IsNullOrTrimmedEmpty())
                    return;

                // Matches the requested path to a note by its file-name suffix. The keys are bare
                // file names made unique by CreateFileNameIfExists.
                var file = files.FirstOrDefault(val => temporaryFile.EndsWith(val.Key));
                if (file.Value != null)
                    CreateFile(file.Value, temporaryFile);
            });

            try
            {
                //recreate data
                if (tempPath.IsNullOrTrimmedEmpty())
                    tempPath = Path.Combine(Frame.UserSettings.CustomTempPath, "$IDM_TEMP");

                try
                {
                    // Empties any earlier staging folder so that leftover files from a previous
                    // drag are not offered again.
                    if (Directory.Exists(tempPath))
                        Directory.Delete(tempPath, true);

                    Directory.CreateDirectory(tempPath);
                }
                catch (IOException ioe)
                {
                    Trace.WriteLine(null, TraceLevel.Warning, ioe);
                }

                foreach (INote noteItem in NoteItemsListView.SelectedObjects)
                {
                    try
                    {
                        if (noteItem == null)
                            return fileDropHelper;

                        var createFileNameIfExists =
                            CreateFileNameIfExists(files, CreateFileName(noteItem, 255 - tempPath.Length));

                        fileDropList.Add(Path.Combine(tempPath, createFileNameIfExists));
                        files.Add(createFileNameIfExists, noteItem);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, ex);
                    }
                }

                fileDropHelper.SetFileDropList(fileDropList);
            }
            catch (Exception f)
            {
                Trace.WriteLine(this, TraceLevel.Error, f);
            }

            return fileDropHelper;
        }

        #endregion

        #endregion

        #region Notes management

        /// <summary>
        /// Loads accounts and notes. Calls from another thread are marshalled onto the UI thread
        /// first. When the note store is not accessible, it shows either an encrypted-backup
        /// message or a database error, and in the latter case deletes the temporary database copy.
        /// </summary>
        private void LoadNotes(bool reload)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<bool>(LoadNotes), reload);
                return;
            }

            if (!Frame.Device.IsConnected)
                return;

            if (!Frame.Device.Note.IsAccessible)
            {
                if (Frame.Device.Contact.IsBackupMode && Frame.Device.Backup != null && Frame.Device.Backup.IsEncrypted)
                {
                    MessageBox.Show(this, Resources.Strings.BackupIsEncryptedNotPossibleShowContent,
                        Resources.Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else if (!Frame.Device.IsBackupWorking)
                {
                    DeleteTempFile(Frame.Device.Note.CopyOfDatabaseFile);
                    MessageBox.Show(this, Resources.Strings.CouldNotConnectToDatabase, Resources.Strings.Error,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                return;
            }

            // A reload first clears the current data and preview so that stale notes are not shown
            // during the load.
            if (reload)
                ResetControl();

            Cursor = Cursors.WaitCursor;
            NoteItemsListView.EmptyListMsg = Resources.Strings.LoadingNotes;
            OnLoading(new EventArgs<string>(Resources.Strings.LoadingNotes));
            // The control stays disabled and the wait cursor stays on until GetNotesAsyncFinished
            // restores both in its finally block.
            Enabled = false;

            // Captures the culture, the device and the reload flag in one container, so the async
            // step reads these values instead of the control's fields.
            var container = new AsyncLoadContainer
            {
                CurrentUICulture = Frame.CurrentUICultureInfo,
                Device = Frame.Device,
                Reload = reload
            };
            AsyncExecutionFinishedCallback<AsyncLoadContainer, Tuple<INoteAccount[], INote[]>>.Execute(GetNotesAsync, container,
                GetNotesAsyncFinished);
        }

        /// <summary>
        /// Reads accounts and all notes from the device, ordered by creation date. Any exception is
        /// stored in the result rather than thrown, so the finish step always runs.
        /// </summary>
        private AsyncResult<AsyncLoadContainer, Tuple<INoteAccount[], INote[]>> GetNotesAsync(
            AsyncLoadContainer argument)
        {
            var result = new AsyncResult<AsyncLoadContainer, Tuple<INoteAccount[], INote[]>> {Argument = argument};

            try
            {
                INoteAccount[] accounts = argument.Device.Note.GetNoteAccounts(argument.Reload);
                INote[] notes = argument.Device.Note.GetAllNoteItems(argument.Reload)
                    .OrderBy(c => c.CreationDate)
                    .ToArray();

                result.Result = new Tuple<INoteAccount[], INote[]>(accounts, notes);
            }
            catch (Exception ex)
            {
                result.Exception = ex;
            }

            return result;
        }

        /// <summary>
        /// Builds the account list with an aggregate entry first, binds the combo box, and shows
        /// all notes. Whatever happens, the finally block restores the empty-list text, the loading
        /// state, the cursor and the enabled state.
        /// </summary>
        private void GetNotesAsyncFinished(AsyncResult<AsyncLoadContainer, Tuple<INoteAccount[], INote[]>> result)
        {
            try
            {
                _noteAccounts = new List<INoteAccount>();
                // No result, an error result or no accounts at all means the control is reset and
                // stays empty.
                if (result?.Result == null || result.Result.Item1 == null || result.Result.Item1.Length == 0)
                {
                    ResetControl();
                    return;
                }

                //first one is the summary of all note accounts
                _noteAccounts = new List<INoteAccount> {new DummyNote()};

                // Only non-null accounts that have items are listed. Each one's items are appended
                // to the aggregate entry: accounts with 2, 0 and 3 items give an aggregate of 5
                // and a list of [aggregate, first, third].
                foreach (INoteAccount note in result.Result.Item1.Where(c => c != null && c.Items.Length > 0))
                {
                    List<INote> items = new List<INote>(_noteAccounts[0].Items);
                    items.AddRange(note.Items);
                    ((DummyNote) _noteAccounts[0]).Items = items.ToArray();

                    _noteAccounts.Add(note);
                }

                _noteItems = new List<INote>();
                // Reorders the notes by newest modification date, replacing the creation-date
                // order from GetNotesAsync.
                _noteItems.AddRange(result.Result.Item2.OrderByDescending(n => n.ModificationDate));

                // The handler is detached while binding, because setting DataSource can raise
                // SelectedIndexChanged. Without this, FillNotesListView would run once more for
                // the first account before the explicit call below.
                NoteAccountComboBox.SelectedIndexChanged -= NoteAccountComboBox_SelectedIndexChanged;
                NoteAccountComboBox.DataSource = _noteAccounts;
                NoteAccountComboBox.DisplayMember = "Name";
                NoteAccountComboBox.SelectedIndexChanged += NoteAccountComboBox_SelectedIndexChanged;

                FillNotesListView(null);

                NoteItemsListView.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex);
            }
            finally
            {
                NoteItemsListView.EmptyListMsg = Resources.Strings.NoItems;
                OnLoaded(EventArgs.Empty);
                Cursor = Cursors.Default;
                Enabled = true;
            }
        }

        /// <summary>
        /// Groups the list only for the aggregate view or no account at all. For a real account, it
        /// shows that account's items, matched by Id. When no account matches, it falls back to all
        /// notes.
        /// </summary>
        private void FillNotesListView(INoteAccount selectedNoteAccount)
        {
            NoteItemsListView.ShowGroups =
                selectedNoteAccount == null || selectedNoteAccount.GetType() == typeof(DummyNote);

            if (selectedNoteAccount == null)
            {
                NoteItemsListView.VirtualListDataSource = new VirtualListDataSource<INote>(NoteItemsListView, _noteItems);
            }
            else if (_noteAccounts != null)
            {
                var toSet = _noteAccounts.FirstOrDefault(c => c.Id == selectedNoteAccount.Id);

                NoteItemsListView.VirtualListDataSource = new VirtualListDataSource<INote>(NoteItemsListView,
                    toSet != null ? toSet.Items.ToList() : _noteItems);
            }
        }

        /// <summary>
        /// Supplies the title cell text. It returns an empty string for non-note rows, for other
        /// columns, or while the device is disconnected.
        /// </summary>
        private string GetRowText(object noteItemObject, OLVColumn column)
        {
            if (!(noteItemObject is INote) || !Frame.Device.IsConnected)
                return string.Empty;

            var item = (INote) noteItemObject;
            if (column == TitleColumn)
                return item.Title;
            return string.Empty;
        }

        /// <summary>
        /// Returns the modification date, else the creation date, else DateTime.MinValue. The same
        /// minimum is returned for non-note rows, other columns, or a disconnected device.
        /// </summary>
        private DateTime GetRowDate(object noteItemObject, OLVColumn column)
        {
            if (!(noteItemObject is INote) || !Frame.Device.IsConnected)
                return DateTime.MinValue;

            var item = (INote) noteItemObject;
            return column == DateColumn
                ? (item.ModificationDate ?? item.CreationDate) ?? DateTime.MinValue
                : DateTime.MinValue;
        }

        /// <summary>
        /// Clears the account list to null and empties the preview and the list. _noteItems is left
        /// as it is, but it is no longer searched because _noteAccounts is null.
        /// </summary>
        private void ResetControl()
        {
            _noteAccounts?.Clear();
            _noteAccounts = null;

            NoteCaption.Header.Text = null;
            NoteText.DocumentText = null;

            NoteItemsListView.VirtualListDataSource = null;
        }

        /// <summary>
        /// Group key for a note. The key is the name of the account whose DefaultStoreId or Id
        /// equals the note's AccountId, or whose Id equals its Folder. A missing or empty name, or
        /// the local-notes account name, uses the localized default label instead. With no matching
        /// account, the note has no group.
        /// </summary>
        private string GetGroup(object rowObject)
        {
            var item = rowObject as INote;
            if (item == null || _noteAccounts == null || !Frame.Device.IsConnected)
                return null;

            var noteAccount = _noteAccounts.FirstOrDefault(a =>
                a.DefaultStoreId == item.AccountId || a.Id == item.AccountId || a.Id == item.Folder);
            if (noteAccount == null)
                return null;

            if (!noteAccount.Name.IsNullOrTrimmedEmpty() &&
                !noteAccount.Name.Equals("LOCAL_NOTES_ACCOUNT", StringComparison.InvariantCultureIgnoreCase))
                return noteAccount.Name;

            return Resources.Strings.Default;
        }

        /// <summary>
        /// Exports notes to text files. Several notes go into a chosen folder, and a single note
        /// goes into a chosen file. Each write is counted against the export limit, and progress
        /// and download events are raised per file.
        /// </summary>
        private void Export(IList<INote> items)
        {
            if (items == null)
                return;

            try
            {
                if (IsLimitReached(LimitationType.Export, GetType(), true))
                    return;

                if (items.Count > 1) //multiple note items => choose a folder
                {
                    if (DownloadBrowserDialog.SelectedPath.IsNullOrTrimmedEmpty())
                        DownloadBrowserDialog.SelectedPath =
                            Environment.GetFolderPath(Environment.SpecialFolder.Personal);

                    if (DownloadBrowserDialog.ShowDialog(this) == DialogResult.Cancel)
                        return;

                    Cursor = Cursors.WaitCursor;

                    IDictionary<string, INote> files = new Dictionary<string, INote>();
                    // Collision names are tracked only within this export, not against files
                    // already on disk. Two notes titled "List" become "List.txt" and
                    // "List(1).txt", and either may overwrite an existing file.
                    for (int i = 0; i < items.Count; i++)
                    {
                        var noteItem = items[i];
                        if (noteItem == null)
                            continue;

                        var selectedPath = DownloadBrowserDialog.SelectedPath;
                        var filename = CreateFileName(noteItem, 255 - selectedPath.Length);
                        OnDownloading(new EventArgs<string>(filename));
                        OnUploadDownloadProgress(new EventArgs<string, ProgressEventArgs>(filename,
                            new ProgressEventArgs(i + 1, items.Count, 0)));

                        var fullFilePath = Path.Combine(selectedPath, filename);
                        var availableFilePath = CreateFileNameIfExists(files, fullFilePath);
                        files[availableFilePath] = noteItem;
                        CreateFile(noteItem, availableFilePath);

                        // When a limit provider exists, the loop stops once the available count
                        // reaches 0. Otherwise one unit is subtracted after each written file, so
                        // a count of 2 allows files 1 and 2 and stops after file 3 is checked.
                        if (GetLimitProvider(LimitationType.Export) != null)
                        {
                            if (GetLimit(LimitationType.Export, GetType()).AvailableCount == 0)
                                break;

                            GetLimitProvider(LimitationType.Export).Subtract(GetType());
                        }
                    }
                }
                else if (items.Count == 1) //one note item => choose a file
                {
                    var item = items.FirstOrDefault();
                    if (item == null)
                        return;

                    if (DownloadFileDialog.InitialDirectory.IsNullOrTrimmedEmpty())
                        DownloadFileDialog.InitialDirectory =
                            Environment.GetFolderPath(Environment.SpecialFolder.Personal);

                    // The title is the suggested file name, and the dialog asks before overwriting
                    // an existing file.
                    DownloadFileDialog.FileName = item.Title;
                    DownloadFileDialog.DefaultExt = NOTE_FILE_EXTENSION;
                    DownloadFileDialog.Filter = Resources.Strings.TxtFileFilter;
                    DownloadFileDialog.OverwritePrompt = true;
                    DownloadFileDialog.InitialDirectory = Path.GetDirectoryName(DownloadFileDialog.FileName);

                    if (DownloadFileDialog.ShowDialog(this) == DialogResult.Cancel)
                        return;

                    Cursor = Cursors.WaitCursor;
                    OnDownloading(new EventArgs<string>(DownloadFileDialog.FileName));
                    OnUploadDownloadProgress(new EventArgs<string, ProgressEventArgs>(DownloadFileDialog.FileName,
                        new ProgressEventArgs(1, 1, 0)));

                    IDictionary<string, INote> files = new Dictionary<string, INote>();
                    // The dictionary is empty, so the chosen name comes back unchanged.
                    string absoluteFilePath = CreateFileNameIfExists(files, DownloadFileDialog.FileName);
                    CreateFile(item, absoluteFilePath);

                    if (GetLimitProvider(LimitationType.Export) != null)
                        GetLimitProvider(LimitationType.Export).Subtract(GetType());
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex);
            }
            finally
            {
                OnDownloaded(EventArgs.Empty);
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Writes the note's content as UTF-16 text with HTML tags and &amp;nbsp; entities removed.
        /// The file's creation, write and access times are set from the note, and existing
        /// attachment files are copied into the same folder under their own file names.
        /// </summary>
        private void CreateFile(INote note, string absoluteFilePath)
        {
            if (note == null || absoluteFilePath.IsNullOrTrimmedEmpty())
                return;

            try
            {
                using (var sw = new StreamWriter(absoluteFilePath, false, Encoding.Unicode))
                {
                    if (!note.Content.IsNullOrTrimmedEmpty())
                        sw.WriteLine(note.Content.RemoveHTMLTags().Replace("&nbsp;", string.Empty).Trim());
                }

                var noteCreateDate = (note.CreationDate ?? DateTime.Now);
                // The modification time falls back to the creation date, and then to the current
                // time. The creation time falls back directly to the current time.
                var noteModifiedDate = ((note.ModificationDate ?? note.CreationDate) ?? DateTime.Now);

                File.SetCreationTime(absoluteFilePath, noteCreateDate);
                File.SetLastWriteTime(absoluteFilePath, noteModifiedDate);
                File.SetLastAccessTime(absoluteFilePath, noteModifiedDate);

                if (note.Attachments.Length > 0)
                {
                    var directoryName = Path.GetDirectoryName(absoluteFilePath);

                    var fileFunctions = new FileFunctions();
                    foreach (var noteAttachment in note.Attachments)
                    {
                        string destFilePath = null;
                        try
                        {
                            if (directoryName == null || noteAttachment.FileInfo?.FullFilePath == null ||
                                !File.Exists(noteAttachment.FileInfo.FullFilePath))
                                continue;

                            // Only the file-name part of the attachment name is used, and "." or
                            // ".." is skipped, so a copy cannot land outside the export folder.
                            var attachmentFileName = Path.GetFileName(noteAttachment.FileName);
                            if (attachmentFileName.IsNullOrTrimmedEmpty() || attachmentFileName == "." ||
                                attachmentFileName == "..")
                                continue;

                            destFilePath = Path.Combine(directoryName, attachmentFileName);

                            try
                            {
                                // Inside the temp path, an existing file of the same name is
                                // deleted first, so the copy below does not meet a leftover from
                                // an earlier drag.
                                if (destFilePath.Contains(Frame.UserSettings.CustomTempPath))
                                    File.Delete(destFilePath);
                            }
                            catch (Exception ex)
                            {
                                Trace.WriteLine(null, TraceLevel.Warning, ex,
                                    "Can not delete file " + destFilePath);
                            }

                            // When the library copy reports failure, a direct copy that overwrites
                            // the target is tried. An IOException is logged, and the loop goes on
                            // with the next attachment.
                            if (!fileFunctions.Copy(noteAttachment.FileInfo.FullFilePath, destFilePath, this, false))
                                File.Copy(noteAttachment.FileInfo.FullFilePath, destFilePath, true);
                        }
                        catch (IOException ioe)
                        {
                            Trace.WriteLine(null, TraceLevel.Warning, ioe,
                                Resources.Strings.FileCreateError.FormatPlaceHolders(destFilePath, ioe.Message));
                        }
                    }
                }
            }
            catch (IOException ioe)
            {
                Trace.WriteLine(this, TraceLevel.Error, ioe,
                    Resources.Strings.FileCreateError.FormatPlaceHolders(absoluteFilePath, ioe.Message));
            }
        }

        /// <summary>
        /// Builds "&lt;title&gt;.txt" from the trimmed title, cut to maxLength characters before
        /// invalid file characters are replaced. A missing or blank title gives "NoName.txt".
        /// </summary>
        private string CreateFileName(INote item, int maxLength)
        {
            if (item == null || item.Title.IsNullOrTrimmedEmpty())
                return "NoName{0}".FormatPlaceHolders(NOTE_FILE_EXTENSION);

            var s = item.Title.Trim();

            if (s.Length > maxLength)
                s = s.Remove(maxLength);

            return "{0}{1}".FormatPlaceHolders(s.ReplaceInvalidFileCharacters().Trim(), NOTE_FILE_EXTENSION);
        }

        /// <summary>
        /// Returns the path unchanged unless it is already a key in source. Otherwise, "(n)" is
        /// added before the extension, and the call recurses with the increased index until the
        /// name is free. For example, "a.txt" with "a(1).txt" also taken gives "a(2).txt". A bare
        /// file name has an empty directory part, which is not null, so it works here too.
        /// </summary>
        private string CreateFileNameIfExists(IDictionary<string, INote> source, string absoluteFilePath,
            ushort index = 0)
        {
            if (absoluteFilePath.IsNullOrTrimmedEmpty())
                return absoluteFilePath;

            if (source.ContainsKey(absoluteFilePath))
            {
                var directoryName = Path.GetDirectoryName(absoluteFilePath);
                var fileName = Path.GetFileNameWithoutExtension(absoluteFilePath).ReplaceInvalidFileCharacters();
                var extension = Path.GetExtension(absoluteFilePath);
                if (directoryName != null)
                {
                    var newAbsoluteFilePath =
                        Path.Combine(directoryName, "{0}({1}){2}".FormatPlaceHolders(fileName, ++index, extension));

                    if (source.ContainsKey(newAbsoluteFilePath))
                        newAbsoluteFilePath = CreateFileNameIfExists(source, absoluteFilePath, index);

                    return newAbsoluteFilePath;
                }
            }

            return absoluteFilePath;
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Disposes the designer components container along with the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the child controls and the two menus. It also wires most event
        /// handlers, including the combo box handler that GetNotesAsyncFinished detaches and
        /// reattaches while it binds data.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(NotesControl));
            NoteAccountLabel = new Label();
            NoteAccountComboBox = new ComboBox();
            SearchTaskbox = new TaskboxSpecial();
            SearchTextBox = new TextBox();
            NoteItemsListView = new VirtualObjectListView();
            TitleColumn = new OLVColumn();
            NotesContextMenuStrip = new ContextMenuStrip(components);
            ExportMenuItem = new ToolStripMenuItem();
            DownloadAllToolStripMenuItem1 = new ToolStripMenuItem();
            DownloadSelectedToolStripMenuItem1 = new ToolStripMenuItem();
            toolStripMenuItem1 = new ToolStripSeparator();
            RefreshMenuItem = new ToolStripMenuItem();
            splitContainer1 = new SplitContainer();
            NoteText = new WebBrowser();
            NoteCaption = new CaptionPane2();
            DownloadFileDialog = new SaveFileDialog();
            DownloadBrowserDialog = new FolderBrowserDialog();
            DownloadFileFromIPhoneButton = new GlassButton();
            DownloadMenuStrip = new ContextMenuStrip(components);
            DownloadAllToolStripMenuItem = new ToolStripMenuItem();
            DownloadSelectedToolStripMenuItem = new ToolStripMenuItem();
            DateColumn = new OLVColumn();
            SearchTaskbox.SuspendLayout();
            ((ISupportInitialize) NoteItemsListView).BeginInit();
            NotesContextMenuStrip.SuspendLayout();
            ((ISupportInitialize) splitContainer1).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            DownloadMenuStrip.SuspendLayout();
            SuspendLayout();
            // 
            // NoteAccountLabel
            // 
            NoteAccountLabel.AutoSize = true;
            NoteAccountLabel.ForeColor = Color.White;
            NoteAccountLabel.Location = new Point(3, 3);
            NoteAccountLabel.Name = "NoteAccountLabel";
            NoteAccountLabel.Size = new Size(35, 13);
            NoteAccountLabel.TabIndex = 31;
            NoteAccountLabel.Text = "Notes";
            // 
            // NoteAccountComboBox
            // 
            NoteAccountComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            NoteAccountComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            NoteAccountComboBox.FormattingEnabled = true;
            NoteAccountComboBox.Location = new Point(4, 19);
            NoteAccountComboBox.Name = "NoteAccountComboBox";
            NoteAccountComboBox.Size = new Size(255, 21);
            NoteAccountComboBox.TabIndex = 30;
            NoteAccountComboBox.SelectedIndexChanged += NoteAccountComboBox_SelectedIndexChanged;
            // 
            // SearchTaskbox
            // 
            SearchTaskbox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            SearchTaskbox.BackColor = Color.Transparent;
            SearchTaskbox.Controls.Add(SearchTextBox);
            SearchTaskbox.DisableOnCollapse = false;
            SearchTaskbox.HeaderText = "Search";
            SearchTaskbox.Location = new Point(4, 452);
            SearchTaskbox.Name = "SearchTaskbox";
            SearchTaskbox.Padding = new Padding(4, 44, 4, 4);
            SearchTaskbox.Size = new Size(785, 78);
            SearchTaskbox.TabIndex = 33;
            SearchTaskbox.Theme = ThemeStyle.Custom;
            SearchTaskbox.ThemeFormat.BodyColor = Color.FromArgb(246, 246, 236);
            SearchTaskbox.ThemeFormat.BodyFont = new Font("Tahoma", 8F);
            SearchTaskbox.ThemeFormat.BodyTextColor = Color.FromArgb(150, 168, 103);
            SearchTaskbox.ThemeFormat.BorderColor = Color.White;
            SearchTaskbox.ThemeFormat.ChevronDown = (Bitmap) resources.GetObject("resource.ChevronDown");
            SearchTaskbox.ThemeFormat.ChevronDownHighlight = (Bitmap) resources.GetObject("resource.ChevronDownHighlight");
            SearchTaskbox.ThemeFormat.ChevronUp = (Bitmap) resources.GetObject("resource.ChevronUp");
            SearchTaskbox.ThemeFormat.ChevronUpHighlight = (Bitmap) resources.GetObject("resource.ChevronUpHighlight");
            SearchTaskbox.ThemeFormat.HeaderFont = new Font("Tahoma", 8F, FontStyle.Bold);
            SearchTaskbox.ThemeFormat.HeaderTextColor = Color.White;
            SearchTaskbox.ThemeFormat.HeaderTextHighlightColor = Color.FromArgb(224, 231, 184);
            SearchTaskbox.ThemeFormat.LeftHeaderColor = Color.FromArgb(122, 142, 67);
            SearchTaskbox.ThemeFormat.RightHeaderColor = Color.FromArgb(150, 168, 103);
            // 
            // SearchTextBox
            // 
            SearchTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            SearchTextBox.Location = new Point(10, 48);
            SearchTextBox.Name = "SearchTextBox";
            SearchTextBox.Size = new Size(767, 20);
            SearchTextBox.TabIndex = 0;
            SearchTextBox.TextChanged += SearchText_Changed;
            SearchTextBox.Enter += SearchTextBox_Enter;
            SearchTextBox.Leave += SearchTextBox_Leave;
            // 
            // NoteItemsListView
            // 
            NoteItemsListView.AllowDrop = true;
            NoteItemsListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            NoteItemsListView.Columns.AddRange(new ColumnHeader[] {TitleColumn, DateColumn});
            NoteItemsListView.ContextMenuStrip = NotesContextMenuStrip;
            NoteItemsListView.FullRowSelect = true;
            NoteItemsListView.Location = new Point(0, 46);
            NoteItemsListView.Name = "NoteItemsListView";
            NoteItemsListView.ShowGroups = false;
            NoteItemsListView.ShowItemToolTips = true;
            NoteItemsListView.Size = new Size(261, 416);
            NoteItemsListView.Sorting = SortOrder.Ascending;
            NoteItemsListView.TabIndex = 32;
            NoteItemsListView.UseCompatibleStateImageBehavior = false;
            NoteItemsListView.View = View.Details;
            NoteItemsListView.VirtualMode = true;
            NoteItemsListView.ItemDrag += NoteItemsListView_ItemDrag;
            NoteItemsListView.SelectedIndexChanged += NoteItemsListView_SelectedIndexChanged;
            NoteItemsListView.DragOver += NoteItemsListView_DragOver;
            NoteItemsListView.MouseHover += NoteItemsListView_MouseHover;
            // 
            // TitleColumn
            // 
            TitleColumn.CellPadding = null;
            TitleColumn.Text = "Title";
            TitleColumn.Width = 150;
            // 
            // NotesContextMenuStrip
            // 
            NotesContextMenuStrip.Items.AddRange(new ToolStripItem[] {ExportMenuItem, toolStripMenuItem1, RefreshMenuItem});
            NotesContextMenuStrip.Name = "contextMenuStrip1";
            NotesContextMenuStrip.Size = new Size(133, 54);
            // 
            // ExportMenuItem
            // 
            ExportMenuItem.DropDownItems.AddRange(new ToolStripItem[]
                {DownloadAllToolStripMenuItem1, DownloadSelectedToolStripMenuItem1});
            ExportMenuItem.Image = Properties.Resources.undo16;
            ExportMenuItem.Name = "ExportMenuItem";
            ExportMenuItem.Size = new Size(132, 22);
            ExportMenuItem.Text = "Export";
            // 
            // DownloadAllToolStripMenuItem1
            // 
            DownloadAllToolStripMenuItem1.Name = "DownloadAllToolStripMenuItem1";
            DownloadAllToolStripMenuItem1.Size = new Size(118, 22);
            DownloadAllToolStripMenuItem1.Text = "All";
            DownloadAllToolStripMenuItem1.Click += DownloadAllToolStripMenuItem_Click;
            // 
            // DownloadSelectedToolStripMenuItem1
            // 
            DownloadSelectedToolStripMenuItem1.Name = "DownloadSelectedToolStripMenuItem1";
            DownloadSelectedToolStripMenuItem1.Size = new Size(118, 22);
            DownloadSelectedToolStripMenuItem1.Text = "Selected";
            DownloadSelectedToolStripMenuItem1.Click += DownloadSelectedToolStripMenuItem_Click;
            // 
            // toolStripMenuItem1
            // 
            toolStripMenuItem1.Name = "toolStripMenuItem1";
            toolStripMenuItem1.Size = new Size(129, 6);
            toolStripMenuItem1.Visible = false;
            // 
            // RefreshMenuItem
            // 
            RefreshMenuItem.Image = Properties.Resources.refresh_16;
            RefreshMenuItem.Name = "RefreshMenuItem";
            RefreshMenuItem.ShortcutKeys = Keys.F5;
            RefreshMenuItem.Size = new Size(132, 22);
            RefreshMenuItem.Text = "Refresh";
            RefreshMenuItem.Click += RefreshMenuItem_Click;
            // 
            // splitContainer1
            // 
            splitContainer1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            splitContainer1.Location = new Point(4, 3);
            splitContainer1.Name = "splitContainer1";
            splitContainer1.Panel1.Controls.Add(NoteItemsListView);
            splitContainer1.Panel1.Controls.Add(NoteAccountComboBox);
            splitContainer1.Panel1.Controls.Add(NoteAccountLabel);
            splitContainer1.Panel2.Controls.Add(NoteText);
            splitContainer1.Panel2.Controls.Add(NoteCaption);
            splitContainer1.Size = new Size(785, 462);
            splitContainer1.SplitterDistance = 261;
            splitContainer1.TabIndex = 35;
            // 
            // NoteText
            // 
            NoteText.AllowWebBrowserDrop = false;
            NoteText.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            NoteText.IsWebBrowserContextMenuEnabled = false;
            NoteText.Location = new Point(2, 46);
            NoteText.MinimumSize = new Size(20, 20);
            NoteText.Name = "NoteText";
            NoteText.Size = new Size(515, 412);
            NoteText.TabIndex = 0;
            NoteText.WebBrowserShortcutsEnabled = false;
            // 
            // NoteCaption
            // 
            NoteCaption.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            NoteCaption.Location = new Point(0, 17);
            NoteCaption.Name = "NoteCaption";
            NoteCaption.Size = new Size(520, 443);
            NoteCaption.TabIndex = 1;
            NoteCaption.MouseHover += NoteCaption_MouseHover;
            // 
            // DownloadFileFromIPhoneButton
            // 
            DownloadFileFromIPhoneButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            DownloadFileFromIPhoneButton.ContextMenuStrip = DownloadMenuStrip;
            DownloadFileFromIPhoneButton.Cursor = Cursors.Hand;
            DownloadFileFromIPhoneButton.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            DownloadFileFromIPhoneButton.Location = new Point(635, 534);
            DownloadFileFromIPhoneButton.Margin = new Padding(1);
            DownloadFileFromIPhoneButton.Name = "DownloadFileFromIPhoneButton";
            DownloadFileFromIPhoneButton.Padding = new Padding(2);
            DownloadFileFromIPhoneButton.Size = new Size(155, 34);
            DownloadFileFromIPhoneButton.TabIndex = 36;
            DownloadFileFromIPhoneButton.Text = "» Download Files »";
            DownloadFileFromIPhoneButton.Click += DownloadFileFromIPhoneButton_Click;
            // 
            // DownloadMenuStrip
            // 
            DownloadMenuStrip.Items.AddRange(new ToolStripItem[]
                {DownloadAllToolStripMenuItem, DownloadSelectedToolStripMenuItem});
            DownloadMenuStrip.Name = "DownloadMenuStrip";
            DownloadMenuStrip.Size = new Size(119, 48);
            // 
            // DownloadAllToolStripMenuItem
            // 
            DownloadAllToolStripMenuItem.Image = Properties.Resources.undo16;
            DownloadAllToolStripMenuItem.Name = "DownloadAllToolStripMenuItem";
            DownloadAllToolStripMenuItem.Size = new Size(118, 22);
            DownloadAllToolStripMenuItem.Text = "All";
            DownloadAllToolStripMenuItem.Click += DownloadAllToolStripMenuItem_Click;
            // 
            // DownloadSelectedToolStripMenuItem
            // 
            DownloadSelectedToolStripMenuItem.Image = Properties.Resources.undo16;
            DownloadSelectedToolStripMenuItem.Name = "DownloadSelectedToolStripMenuItem";
            DownloadSelectedToolStripMenuItem.Size = new Size(118, 22);
            DownloadSelectedToolStripMenuItem.Text = "Selected";
            DownloadSelectedToolStripMenuItem.Click += DownloadSelectedToolStripMenuItem_Click;
            // 
            // DateColumn
            // 
            DateColumn.Text = "Date";
            DateColumn.TextAlign = HorizontalAlignment.Right;
            DateColumn.Width = 85;
            // 
            // NotesControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(DownloadFileFromIPhoneButton);
            Controls.Add(splitContainer1);
            Controls.Add(SearchTaskbox);
            Name = "NotesControl";
            Size = new Size(792, 572);
            Load += NotesControl_Load;
            KeyUp += NotesControl_KeyUp;
            SearchTaskbox.ResumeLayout(false);
            SearchTaskbox.PerformLayout();
            ((ISupportInitialize) NoteItemsListView).EndInit();
            NotesContextMenuStrip.ResumeLayout(false);
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel1.PerformLayout();
            splitContainer1.Panel2.ResumeLayout(false);
            ((ISupportInitialize) splitContainer1).EndInit();
            splitContainer1.ResumeLayout(false);
            DownloadMenuStrip.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
