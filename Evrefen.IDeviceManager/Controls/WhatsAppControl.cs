using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

using LumiSoft.Net.Mime.vCard;

using Evrefen.Common;
using Evrefen.Controls.Forms.Themes;
using Evrefen.Controls.SpeechBubble;
using Evrefen.IDeviceLib;
using Evrefen.IDeviceLib.Data;
using Evrefen.IDeviceManager.Limitation;
using Evrefen.IDeviceManager.Resources;

using GoogleAnalytics;

using Strings = Evrefen.IDeviceManager.Resources.Strings;
using Trace = Evrefen.Common.Trace;
using Application = System.Windows.Forms.Application; 

namespace Evrefen.IDeviceManager.Controls
{
    /// <summary>
    /// The Limitation attribute goes with the export limit checks below: IsLimitReached, GetLimit
    /// and GetLimitProvider are all called with this.GetType(), so the limit counts are kept for
    /// this control's type.
    /// </summary>
    [Limitation.Limitation]
    public class WhatsAppControl : BaseUserControl
    {
        #region ExportTransferContainer Classes

        /// <summary>
        /// Carries the frame, the reload flag and a criteria snapshot into the asynchronous chat
        /// load. Later edits in the search fields do not change it.
        /// </summary>
        class MessageTransferContainer
        {
            /// <summary>
            /// In the chat load this is the query passed to the device together with Reload. In an
            /// export it is the per-chat query whose ChatID ExportAsync overwrites before fetching.
            /// </summary>
            public WhatsAppSearchCriterias SearchCriteria { get; set; }

            /// <summary>
            /// The asynchronous chat load reads the device and the current culture through this
            /// reference and not through the control.
            /// </summary>
            public Frame Frame { get; set; }

            /// <summary>
            /// Handed to the device's GetMessageChats as its second argument. Refresh, reset,
            /// connect and the timer callback pass true; search, culture change and the direct
            /// timer call pass false.
            /// </summary>
            public bool Reload { get; set; }
        }

        /// <summary>
        /// One queued chat export with its target folder and format.
        /// </summary>
        class ExportTransferContainer : MessageTransferContainer
        {
            /// <summary>
            /// The chat whose messages ExportAsync fetches and writes. When it is null, ExportAsync
            /// returns at once and the containers after it are not written.
            /// </summary>
            public IWhatsAppChat Chat { get; set; }

            /// <summary>
            /// The folder picked in DownloadDialog, passed through CreateExportPath without extra
            /// names, so it is the selected path or the desktop when that path is null. CreateFile
            /// adds the chat folder or the file name.
            /// </summary>
            public string DestinationPath { get; set; }

            /// <summary>
            /// Chooses the naming and layout in CreateFile: Text writes one file per message in a
            /// chat folder, TXTAllInOne and CSV append to one file per chat.
            /// </summary>
            public MessageExportFormat ExportFormat { get; set; }
        }
        #endregion

        /// <summary>
        /// The node under the pointer at the last mouse click, set in ChatTreeView_MouseClick and
        /// read by the export and delete menu handlers. A click on empty space sets it to null, and
        /// disconnect clears it.
        /// </summary>
        private TreeNode _selectedTreeNode;
        /// <summary>
        /// The chat whose messages are shown. The SearchCriteria getter copies its ID into ChatID;
        /// AfterSelect sets it, while GetMessageChats and the disconnect handler reset it to null.
        /// </summary>
        private IWhatsAppChat _selectedChat;

        /// <summary>
        /// Backing array for the virtual bubble list; VirtualListSize follows its length.
        /// </summary>
        private IWhatsAppMessage[] _messagesOfSelectedChat;

        // saves the current sort direction
        private SortOrder _sortDirection = SortOrder.Ascending;

        #region UI Properties

        /// <summary>
        /// Example: with the picker checked on 14 March at 15:30 and a word typed in the text box,
        /// the criteria carry 14 March at 00:00, that word and the selected chat's ID, or a null
        /// ChatID when no chat is selected.
        /// </summary>
        private WhatsAppSearchCriterias SearchCriteria
        {
            get
            {
                // A new object is built on every read. The date keeps only its day part, and an
                // unchecked picker means no date filter.
                return new WhatsAppSearchCriterias
                           {
                               ReceivedDate = !ReceiveDateTimePicker.Checked ? (DateTime?)null : ReceiveDateTimePicker.Value.Date, 
                               Text = TextTextBox.Text,
                               ChatID = _selectedChat?.ID
                           };
            }
        }

        /// <summary>
        /// Each read asks the device again; nothing is cached. Load, GetMessageChats and InAction
        /// all depend on it.
        /// </summary>
        private bool DeviceSupported
        {
            // Both the database being accessible and the app being installed are required.
            get { return Frame.Device.WhatsApp.IsAccessible && Frame.Device.IsWhatsAppInstalled; }
        }
        #endregion

        /// <summary>
        /// Constructor without a frame. No device, culture or theme events are wired and no item
        /// handler is attached, so the list stays empty.
        /// </summary>
        public WhatsAppControl()
        {
            // Creates and lays out the child controls and wires their events. LoadTimer is created
            // enabled there, so the first load is scheduled from this call.
            InitializeComponent();

            SpeechBubbleListControl.VirtualListSize = 0;
            // The designer sets VirtualMode to false, so it is switched on here after
            // InitializeComponent. The size is set to 0 first so no items are requested before
            // there is data.
            SpeechBubbleListControl.VirtualMode = true;
        }

        /// <summary>
        /// Does the same list setup as the parameterless constructor, and also attaches the bubble
        /// handler and subscribes to the culture, theme and device events.
        /// </summary>
        public WhatsAppControl(Frame frame)
            : base(frame)
        {
            InitializeComponent();

            // This handler is the only place that turns stored messages into SpeechBubbleControl
            // items; without it the virtual list shows no bubbles.
            SpeechBubbleListControl.RetrieveVirtualItem += SpeechBubbleListControl_RetrieveVirtualItem;
            SpeechBubbleListControl.VirtualListSize = 0;
            SpeechBubbleListControl.VirtualMode = true;

            frame.CultureChanged += Frame_CultureChanged;
            ThemeManager.SchemeChanged += ThemeManager_SchemeChanged;

            // Connect reloads the chats and enables the control. Disconnect drops all chat state
            // and disables it.
            this.Frame.Device.Connected += Frame_IPhoneConnected;
            this.Frame.Device.Disconnected += Frame_IPhoneDisconnected;

            // Called once with a null sender to apply texts and colours. A null sender makes
            // Frame_CultureChanged skip reloading the chats.
            Frame_CultureChanged(null, EventArgs.Empty);
            ThemeManager_SchemeChanged(null, EventArgs.Empty);
        }

        /// <summary>
        /// Runs when the control loads. It enables the control only with a connected device,
        /// collapses the search box, removes the Delete item, enables Download only on a supported
        /// device and reports the screen to the analytics tracker.
        /// </summary>
        private void WhatsAppControl_Load(object sender, EventArgs e)
        {
            OnHideInfoStrip(e);

            // LoadTimer_Tick reads this value before it loads, so a control loaded without a
            // connected device skips the first load.
            Enabled=Frame.Device.IsConnected;

            SearchTaskbox.IsExpanded = false;
            // With the menu item removed, Delete cannot be reached from the tree's context menu.
            TreeContextMenuStrip.Items.Remove(DeleteToolStripMenuItem);
            // The download button stays off when the chat database is not accessible or the app is
            // not installed.
            DownloadButton.Enabled = DeviceSupported;

            // A screen view and a "Screen loaded" event are sent to the analytics tracker each
            // time the control loads.
            EasyTracker.GetTracker().SendView("WhatsApp");
            EasyTracker.GetTracker().SendEvent("Screen loaded", "WhatsApp", null, 0L);
        }

        /// <summary>
        /// Starts the first chat load. Enabled here is the value last set by the Load handler or by
        /// the device events.
        /// </summary>
        private void LoadTimer_Tick(object sender, EventArgs e)
        {
            // The timer is stopped first so the load runs only once, 200 ms after the control is
            // created.
            LoadTimer.Stop();

            if (Enabled)
            {
                // The callback handed over here reloads with reload set. The direct call below
                // loads right away with reload false.
                CreateBackupIfNeeded(delegate
                {
                    GetMessageChats(true);
                }, null, 0);


                GetMessageChats(false);
            }
        }

        /// <summary>
        /// Every chat reload ends here: search, refresh, reset, culture change, device connect and
        /// the first timer tick. It checks database access, clears the chat selection, stops with a
        /// message on an unsupported device and otherwise starts the chat query with a criteria
        /// snapshot, leaving the tree frozen until GetMessageChatsAsyncFinished runs.
        /// </summary>
        private void GetMessageChats(bool reload)
        {
            // Callbacks can arrive from other threads, so the call is marshalled to the UI thread
            // and rerun there.
            if (InvokeRequired)
            {
                // Invoke waits until the UI thread has run the call, so a caller on another thread
                // returns only after the load has been started there.
                Invoke(new Action<bool>(GetMessageChats), reload);
                return;
            }

            // With the chat database not accessible, an encrypted backup only gets an information
            // box. Otherwise, when the backup is not working, the temporary copy of the database
            // is deleted before the error is shown.
            if (!Frame.Device.WhatsApp.IsAccessible)
            {
                // For an encrypted backup the method returns before DeleteTempFile, so the
                // temporary database copy is kept in that case.
                if (Frame.Device.Contact.IsBackupMode && Frame.Device.Backup != null && Frame.Device.Backup.IsEncrypted)
                {
                    MessageBox.Show(
                        this, Strings.BackupIsEncryptedNotPossibleShowContent, Strings.Info,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);

                    return;
                }

                if (!Frame.Device.IsBackupWorking)
                {
                    DeleteTempFile(Frame.Device.WhatsApp.CopyOfDatabaseFile);

                    MessageBox.Show(this, Strings.CouldNotConnectToDatabase, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // Both branches return, so nothing below runs without an accessible database, and
                // the tree and selection keep their previous state.
                return;
            }

            try
            {
                // The tree is usable only on a connected, supported device. InAction further down
                // can disable it again.
                ChatTreeView.Enabled = Frame.Device.IsConnected && DeviceSupported;

                // The SearchCriteria getter reads _selectedChat, so clearing it first builds
                // criteria with a null ChatID. The chat list is then searched across all chats,
                // not only the last selected one.
                _selectedChat = null;
                // With the array gone, RetrieveVirtualItem returns early for every index until a
                // chat is selected again.
                _messagesOfSelectedChat = null;

                if (!DeviceSupported)
                {
                    MessageBox.Show(
                                                this, Strings.ERROR_NotSupportedFromDevice, Strings.Info,
                                                MessageBoxButtons.OK, MessageBoxIcon.Information);

                    // Passing true for both disables the controls and clears the tree and the
                    // count label.
                    InAction(true, true);
                    return;
                }

                // On a device that is not connected nothing is loaded; apart from the cleared
                // selection the tree stays as it was.
                if (Frame.Device.IsConnected)
                {
                    // The wait cursor lasts until GetMessageChatsAsyncFinished sets the default
                    // cursor in its finally block.
                    Cursor = Cursors.WaitCursor;

                    // Clears the tree and the count label and disables the inputs while the query
                    // runs; InAction(false, false) in GetMessageChatsAsyncFinished turns them back
                    // on.
                    InAction(true, true);

                    // The query runs only for a jailbroken device or one with a backup. In any
                    // other case the method ends after InAction with the tree cleared.
                    if (Frame.Device.IsJailbreak || Frame.Device.HasBackup)
                    {
                        if (!Frame.Device.WhatsApp.IsAccessible)
                        {
                            if (Frame.Device.WhatsApp.IsBackupMode && Frame.Device.Backup != null && Frame.Device.Backup.IsEncrypted)
                            {
                                MessageBox.Show(
                                                this, Strings.BackupIsEncryptedNotPossibleShowContent, Strings.Info,
                                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else if (!Frame.Device.IsBackupWorking)
                            {
                                DeleteTempFile(Frame.Device.WhatsApp.CopyOfDatabaseFile);

                                MessageBox.Show(
                                                this, Strings.CouldNotConnectToDatabase, Strings.Error,
                                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }

                            return;
                        }

                        // Both notifications carry the loading text. OnLoaded and OnDownloaded in
                        // GetMessageChatsAsyncFinished close them again.
                        OnLoading(new EventArgs<string>(Strings.LoadingFiles));
                        OnDownloading(new EventArgs<string>(Strings.LoadingFiles));

                        MessageTransferContainer argument = new MessageTransferContainer
                            {
                                Frame = Frame,
                                Reload = reload,
                                SearchCriteria = SearchCriteria
                            };

                        // SuspendLayout and BeginUpdate are balanced by EndUpdate and ResumeLayout
                        // in the finally block of GetMessageChatsAsyncFinished. Any new path that
                        // starts the chat load must also reach that callback, or the tree stays
                        // frozen.
                        AsyncExecutionFinishedCallback<MessageTransferContainer, TreeNode>.Execute(this.GetMessageChatsAsync, argument, this.GetMessageChatsAsyncFinished);

                        // After uncheck the IPhone backup the BeginUpdate doesn't work.
                        // This is the reason for using the SuspendLayout
                        ChatTreeView.SuspendLayout();
                        ChatTreeView.BeginUpdate();

                        // The bubble list is emptied because no chat is selected any more after
                        // the reload.
                        ClearSpeechBubble();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only traced here; no message box is shown to the user.
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }

        /// <summary>
        /// Handles a new device connection: it hides the info strip, reloads the chats in the cases
        /// below and enables the control.
        /// </summary>
        private void Frame_IPhoneConnected(object sender, ConnectEventArgs args)
        {
            OnHideInfoStrip(args);

            // The reload runs unless the device is both jailbroken and has a backup. In that case
            // only Enabled is set.
            if (!this.Frame.Device.IsJailbreak || !this.Frame.Device.HasBackup)
            {
                CreateBackupIfNeeded(delegate
                {
                    GetMessageChats(true);
                }, null, 0);

                // Unlike LoadTimer_Tick, the direct call here also passes true, so both loads are
                // reloads.
                GetMessageChats(true);
            }

            // Set after the reload calls, so the control is enabled whether or not chats were
            // found.
            Enabled = true;
        }

        private void Frame_IPhoneDisconnected(object sender, ConnectEventArgs args)
        {
            // Drops all chat state and the tree and disables the control until the device connects
            // again.
            _selectedChat = null;

            if (_messagesOfSelectedChat != null)
                Array.Clear(_messagesOfSelectedChat, 0, _messagesOfSelectedChat.Length);

            _messagesOfSelectedChat = null;

            _selectedTreeNode = null;
            ChatTreeView.Nodes.Clear();
            ClearSpeechBubble();

            Enabled = false;
        }

        /// <summary>
        /// Runs once from the constructor and again on every theme change, so the count label
        /// always uses the header text colour of the current scheme.
        /// </summary>
        private void ThemeManager_SchemeChanged(object sender, EventArgs e)
        {
            MessagesCountLabel.ForeColor = ThemeManager.ColorSettings.HeaderTextColor;
        }

        /// <summary>
        /// Applies every localized text. The constructor calls it with a null sender;
        /// CultureChanged calls it with a sender, and then the chats are reloaded too.
        /// </summary>
        private void Frame_CultureChanged(object sender, EventArgs e)
        {
            TextLabel.Text = Strings.Text;
            SearchTaskbox.HeaderText = Strings.MessageSearch;
            TextLabel.Text = Strings.MessageTextPhrase;
            ReceiveDateLabel.Text = Strings.ReceiveDate;

            // The buttons frame their caption with » marks on both sides, e.g. a search text of
            // Search gives "» Search »".
            SearchButton.Text = string.Format("» {0} »", Strings.Search);

            DownloadButton.Text = string.Format("» {0} »", Strings.Download);

            ResetSearchCriteriaButton.Text = Strings.Reset;

            // DownloadDialog is the folder picker that Export shows at most once per export; its
            // SelectedPath becomes the export target.
            DownloadDialog.Description = Strings.ExportFolderBrowserDialogDesc;
            DownloadFileDialog.Filter = Strings.TxtFileFilter;

            RefreshToolStripMenuItem.Text = Strings.Refresh;
            DownloadToolStripMenuItem.Text = Strings.Download;

            TextExportMenuItem.Text = Strings.TXTFile;
            CSVExportMenuItem.Text = Strings.CSVFile;

            // The download button menu repeats the tree menu's format items, so both sets get the
            // same texts.
            TextExportDLButtonMenuItem.Text = Strings.TXTFile;
            CSVExportDLButtonMenuItem.Text = Strings.CSVFile;

            OneFilePerMessageMenuItem.Text = Strings.TXTFileOnePerFile;
            AllInOneFileMenuItem.Text = Strings.TXTFileAllInOneFile;

            OneFilePerMessageMenuItem2.Text = Strings.TXTFileOnePerFile;
            AllInOneFileMenuItem2.Text = Strings.TXTFileAllInOneFile;

            CollapseAllToolStripMenuItem.Text = Strings.CollapseAll;
            DeleteToolStripMenuItem.Text = Strings.DeleteFolder;

            // The sort header shows the date caption, matching the date order that
            // SpeechBubbleListControl_ColumnClick toggles.
            SpeechBubbleListControl.SortHeaderText = Strings.DateTime;

            // Only a real culture change reloads the chats. The constructor's initial call passes
            // null.
            if (sender != null)
                GetMessageChats(false);

            // The count shows the children of the first root node, and 0 when the tree is empty.
            MessagesCountLabel.Text = Strings.FilesCount.FormatPlaceHolders(ChatTreeView.GetNodeCount(false) == 0 ? 0 : ChatTreeView.Nodes[0].GetNodeCount(false));
        }

        

        /// <summary>
        /// Loads the messages of the selected chat into the bubble list through the asynchronous
        /// helper. GetMessagesAsyncFinished stores the result and sizes the virtual list.
        /// </summary>
        private void ChatTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The entries of the previous array are nulled first, even when the new selection
            // turns out to be the root and nothing else is loaded.
            if (_messagesOfSelectedChat != null)
                Array.Clear(_messagesOfSelectedChat, 0, _messagesOfSelectedChat.Length);

            // The root has no parent and is skipped, so only chat nodes load messages.
            if (e == null || e.Node == null || e.Node.Parent == null)
                return;

            // A child node whose tag is not a chat loads nothing and leaves the previous bubbles
            // in place.
            if (!(e.Node.Tag is IWhatsAppChat)) return;

            // GetMessagesAsyncFinished and RetrieveVirtualItem both set the cursor back to the
            // default.
            Cursor = Cursors.WaitCursor;

            _selectedChat = e.Node.Tag as IWhatsAppChat;

            // The list is emptied before the fetch, so the previous chat's bubbles are not shown
            // while the new messages load.
            ClearSpeechBubble();

            // in case the last speechbubble was empty or there was no message
            // the visibility property on the speechbubble control is false
            // this would hide every new speechbubble after GetMessages
            // we set it to true again here to avoid this
            SpeechBubbleListControl.Visible = true;

            // _selectedChat is set above, so the criteria read here already carry this chat's ID.
            AsyncExecutionFinishedCallback<WhatsAppSearchCriterias, Frame, IWhatsAppMessage[]>.Execute(GetMessagesAsync, SearchCriteria, Frame, this.GetMessagesAsyncFinished);
        }

        /// <summary>
        /// The format menu opens just below the button's left part: 20 pixels in and 5 pixels above
        /// its bottom edge, which is y = 29 with the 34-pixel designer height.
        /// </summary>
        private void DownloadButton_Click(object sender, EventArgs e)
        {
            DownloadContextMenuStrip.Show(DownloadButton, 20, DownloadButton.Height - 5);
        }

        /// <summary>
        /// Wired to both One File Per Message items: one text file per message, inside a folder per
        /// chat.
        /// </summary>
        private void TextExportMenuItem_Click(object sender, EventArgs e)
        {
            // Without a clicked node the root is exported, i.e. all chats.
            Export(_selectedTreeNode == null && ChatTreeView.Nodes.Count > 0 ? ChatTreeView.Nodes[0] : _selectedTreeNode, MessageExportFormat.Text);
        }

        /// <summary>
        /// Wired to both All In One File items: one text file per chat, appended message by
        /// message.
        /// </summary>
        private void TextExportAllInOneFileMenuItem_Click(object sender, EventArgs e)
        {
            Export(_selectedTreeNode == null && ChatTreeView.Nodes.Count > 0 ? ChatTreeView.Nodes[0] : _selectedTreeNode, MessageExportFormat.TXTAllInOne);
        }

        /// <summary>
        /// Wired to both CSV items: one .csv file per chat, one row per message.
        /// </summary>
        private void CSVExportMenuItem_Click(object sender, EventArgs e)
        {
            Export(_selectedTreeNode == null && ChatTreeView.Nodes.Count > 0 ? ChatTreeView.Nodes[0] : _selectedTreeNode, MessageExportFormat.CSV);
        }

        /// <summary>
        /// Deletes the node under the last click through Delete, which handles both the root and a
        /// single chat.
        /// </summary>
        private void DeleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Delete(_selectedTreeNode);
        }

        private void CollapseAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChatTreeView.CollapseAll();
        }

        private void ChatTreeView_MouseClick(object sender, MouseEventArgs e)
        {
            // Set on every mouse click, so the context menu exports the node under the pointer.
            // That is not always the selected node.
            _selectedTreeNode = ChatTreeView.GetNodeAt(e.Location);

            // The count check makes sure index 1 exists. That item is shown only on a right click
            // on a node other than TopNode, the first visible node of the tree.
            if (TreeContextMenuStrip.Items.Count > 2)
            {
                TreeContextMenuStrip.Items[1].Visible = e.Button == MouseButtons.Right && _selectedTreeNode != ChatTreeView.TopNode;
            }
        }


        /// <summary>
        /// Handles both the Expanded and the Collapsed event and reads IsExpanded to tell which
        /// layout applies.
        /// </summary>
        private void SearchTaskbox_Expanded(object sender, EventArgs e)
        {
            // Layout with the designer sizes (control 435 high, button 34, search box 127):
            // newHeight = 435 - 34 - 20 - 127 + 5 = 259. Expanded, the split is 259 high and the
            // search box sits at 20 + 259 - 14 = 265. Collapsed, the split is 259 + 127 - 43 = 343
            // high and the search box top is 435 - 34 - 43 - 7 = 351.
            int newHeight = this.Height - DownloadButton.Height - 20 - SearchTaskbox.Height + 5;

            if (SearchTaskbox.IsExpanded)
            {
                // Focus moves to the text box, so the user can type at once; Return there starts
                // the search through the KeyUp handler.
                TextTextBox.Focus();
                MessageSplitContainer.Height = newHeight;
                SearchTaskbox.Top = MessageSplitContainer.Top + newHeight - 14;
            }
            else
            {
                MessageSplitContainer.Height = newHeight + SearchTaskbox.Height - 43;
                SearchTaskbox.Top = this.Height - DownloadButton.Height - 43 - 7;                
            }

            SearchButton.Visible = SearchTaskbox.IsExpanded;
        }

        /// <summary>
        /// Search keeps the current fields and reloads with the reload flag false.
        /// </summary>
        private void SearchButton_Click(object sender, EventArgs e)
        {
            GetMessageChats(false);
        }

        /// <summary>
        /// Wired to KeyUp of both the text box and the date picker, so Return in either field runs
        /// the same search as the button.
        /// </summary>
        private void SenderTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Return)
            {
                this.SearchButton_Click(sender, e);
            }
        }

        /// <summary>
        /// Refresh from the menu, or F5 on the tree, reloads with the reload flag set and keeps the
        /// search fields as they are.
        /// </summary>
        private void RefreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GetMessageChats(true);
        }

        /// <summary>
        /// Both filters are cleared before the reload, so the criteria read in GetMessageChats
        /// carry no date and a cleared text.
        /// </summary>
        private void ResetSearchCriteriaButton_Click(object sender, EventArgs e)
        {
            TextTextBox.Text = null;
            ReceiveDateTimePicker.Checked = false;

            GetMessageChats(true);
        }

        /// <summary>
        /// F5 on the tree acts like the Refresh menu item.
        /// </summary>
        private void SMSTreeView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                RefreshToolStripMenuItem_Click(sender, e);
            }
        }

        /// <summary>
        /// Hovering the tree gives it the focus, so F5 reaches the KeyDown handler without a click
        /// first.
        /// </summary>
        private void SMSTreeView_MouseHover(object sender, EventArgs e)
        {
            ChatTreeView.Focus();
        }

        /// <summary>
        /// Checks the export limit, then builds the node list: a chat node alone, or the root's
        /// children as far as the remaining limit allows. The list overload then shows the folder
        /// dialog and starts the export.
        /// </summary>
        private void Export(TreeNode node, MessageExportFormat exportFormat)
        {
            // With an empty tree the menu handlers pass null, and then nothing happens and no
            // dialog is shown.
            if (node == null || node.Tag == null)
                return;

            try
            {
                // When IsLimitReached reports the limit as reached, the export ends before the
                // cursor changes or any dialog opens.
                if (this.IsLimitReached(LimitationType.Export, this.GetType(), true))
                    return;

                // The wait cursor is reset by InAction in ExportAsyncFinished, which runs on every
                // path that reaches the list overload.
                this.Cursor = Cursors.WaitCursor;

                List<TreeNode> nodes = new List<TreeNode>();

                if (node.Tag is IWhatsAppChat)
                {
                    nodes.Add(node);
                }
                else
                {
                    foreach (TreeNode exportNode in node.Nodes)
                    {
                        // For the root node, one limit unit is subtracted per child. The loop
                        // stops when AvailableCount reaches 0, so only that many chats are passed
                        // on.
                        if (this.GetLimitProvider(LimitationType.Export) != null)
                        {
                            if (this.GetLimit(LimitationType.Export, this.GetType()).AvailableCount == 0)
                                break;

                            this.GetLimitProvider(LimitationType.Export).Subtract(this.GetType());
                        }

                        nodes.Add(exportNode);
                    }
                }

                // The list passed on holds only chat nodes, since root children are added one by
                // one above.
                this.Export(nodes, exportFormat);
            }
            catch (Exception ex)
            {
                // Only errors raised while the list is built end up here; errors during writing
                // are reported by ExportAsyncFinished.
                Trace.WriteLine(this, TraceLevel.Error, ex);
            }
        }

        /// <summary>
        /// Turns tree nodes into one ExportTransferContainer per chat, asks for the target folder
        /// once and starts ExportAsync with ExportAsyncFinished as its callback.
        /// </summary>
        private void Export(IEnumerable<TreeNode> nodes, MessageExportFormat exportFormat)
        {
            if (nodes == null)
            {
                // A null list still closes the download state and re-enables the controls; having
                // no result, it ends in the error box.
                ExportAsyncFinished(null);

                return;
            }

            List<ExportTransferContainer> argument = new List<ExportTransferContainer>();
            // Cleared after the first dialog, so every later node reuses
            // DownloadDialog.SelectedPath without asking again.
            bool selectPath = true;

            // A node tagged with an int is the root: every chat below it is queued. A node tagged
            // with a chat queues only that chat. The folder dialog is shown at most once per
            // export. Cancelling it returns before anything is queued or started.
            foreach (TreeNode node in nodes)
            {
                if (node.Tag is int)
                {
                    if (selectPath && DownloadDialog.ShowDialog(this) == DialogResult.Cancel)
                        return;

                    selectPath = false;

                    // The progress text names the node first and then each chat as it is queued.
                    OnDownloading(new EventArgs<string>(node.Text));

                    foreach (TreeNode chatNode in node.Nodes)
                    {
                        if (chatNode.Tag is IWhatsAppChat)
                        {
                            OnDownloading(new EventArgs<string>(chatNode.Text));

                            // No extra names are passed, so every chat gets the same selected
                            // folder; CreateFile adds the chat's own subfolder or file name.
                            string destinationPath = CreateExportPath(DownloadDialog.SelectedPath);

                            argument.Add(
                                new ExportTransferContainer
                                    {
                                        Chat = chatNode.Tag as IWhatsAppChat,
                                        DestinationPath = destinationPath,
                                        ExportFormat = exportFormat,
                                        Frame = Frame,
                                        SearchCriteria = SearchCriteria,
                                    });

                            // When a limit provider exists, queuing stops once no export count is
                            // left.
                            if (this.GetLimitProvider(LimitationType.Export) != null)
                                if (this.GetLimit(LimitationType.Export, this.GetType()).AvailableCount == 0)
                                    break;
                        }
                    }
                }
                else
                {
                    if (node.Tag is IWhatsAppChat)
                    {
                        if (selectPath && DownloadDialog.ShowDialog(this) == DialogResult.Cancel)
                            return;

                        selectPath = false;

                        OnDownloading(new EventArgs<string>(node.Text));

                        string destinationPath = CreateExportPath(DownloadDialog.SelectedPath);
                        argument.Add(
                                new ExportTransferContainer
                                {
                                    Chat = node.Tag as IWhatsAppChat,
                                    DestinationPath = destinationPath,
                                    ExportFormat = exportFormat,
                                    Frame = Frame,
                                    SearchCriteria = SearchCriteria,
                                });
                    }
                }
            }

            // With nothing queued, the finished handler still runs, so the controls are
            // re-enabled.
            if (argument.Count > 0)
                AsyncExecutionFinishedCallback<ICollection<ExportTransferContainer>, bool>.Execute(
                    ExportAsync, argument, this.ExportAsyncFinished);
            else
                ExportAsyncFinished(null);
        }

        /// <summary>
        /// Writes every queued chat: it fetches the chat's messages with the container's criteria,
        /// reports progress per message and writes each one through CreateFile. Errors are caught
        /// per chat, so one failing chat does not stop the rest, and the result keeps the last
        /// exception caught.
        /// </summary>
        private AsyncResult<ICollection<ExportTransferContainer>, bool> ExportAsync(ICollection<ExportTransferContainer> argument)
        {
            AsyncResult<ICollection<ExportTransferContainer>, bool> result
                = new AsyncResult<ICollection<ExportTransferContainer>, bool>
                      {
                          Argument = argument
                      };

            // A null list gives back a result with no exception set.
            if (argument == null)
                return result;

            foreach (ExportTransferContainer container in argument)
            {
                try
                {
                    // A container without a chat or criteria returns from the whole method here,
                    // so the chats after it are not written.
                    if (container?.Chat == null || container.SearchCriteria == null)
                        return result;

                    WhatsAppSearchCriterias searchCriteria = container.SearchCriteria;
                    // Every container got its own criteria object from the SearchCriteria getter,
                    // so setting ChatID here affects only this chat's query.
                    searchCriteria.ChatID = container.Chat.ID;

                    // The text and date filters from the search box still apply, so only matching
                    // messages of the chat are exported.
                    IWhatsAppMessage[] messages = this.Frame.Device.WhatsApp.GetMessages(searchCriteria);

                    // Progress is reported 1-based, e.g. message 3 of 10. DoEvents pumps pending
                    // window messages so the progress can be painted between files.
                    for (int i = 0; i < messages.Length; i++)
                    {
                        IWhatsAppMessage message = messages[i];

                        this.OnUploadDownloadProgress(
                            new EventArgs<string, ProgressEventArgs>(
                                @"{0}: {1} {2}".FormatPlaceHolders(message.ChatName, Strings.Message, message.Date),
                                new ProgressEventArgs(i + 1, messages.Length, 1)));

                        Application.DoEvents();

                        // CreateFile and WriteFile rethrow their errors, and the catch below
                        // records them for this chat.
                        CreateFile(container.Chat, message, container.DestinationPath, container.ExportFormat);
                    }

                    // One export unit is taken per chat that was written without an exception.
                    if (this.GetLimitProvider(LimitationType.Export) != null)
                        this.GetLimitProvider(LimitationType.Export).Subtract(this.GetType());
                }
                catch (Exception ex)
                {
                    result.Exception = ex;
                }
            }

            return result;
        }

        /// <summary>
        /// Ends every export: it closes the download state, re-enables the controls and shows
        /// success or an error. A null result, passed when nothing was queued or the list was null,
        /// leads to the error box with the generic error text.
        /// </summary>
        private void ExportAsyncFinished(AsyncResult<ICollection<ExportTransferContainer>, bool> result)
        {
            OnDownloaded(new EventArgs<string>(null));

            InAction(false, false);

            if (result != null && result.Success)
            {
                MessageBox.Show(
                    this, Strings.DownloadSuccessed, Strings.Info,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(
                    this, result?.Exception?.Message ?? Strings.Error, Strings.Error,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// A null base path falls back to the desktop. Extra names are joined in order, e.g.
        /// ("C:\Out", "a", "b") gives "C:\Out\a\b". With none, the base path is returned as is.
        /// </summary>
        private static string CreateExportPath(string basePath, params string[] additionalPathNames)
        {
            string path = basePath ?? Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

            return additionalPathNames == null || additionalPathNames.Length == 0 ?
                path : additionalPathNames.Aggregate(path, Path.Combine);
        }

        /// <summary>
        /// Writes one message of a chat in the chosen format and copies its file attachment;
        /// ExportAsync calls it once per message.
        /// </summary>
        private void CreateFile(IWhatsAppChat chat, IWhatsAppMessage message, string destinationPath, MessageExportFormat exportFormat)
        {
            // Nothing is written without a chat or a non-blank target folder.
            if (chat == null || destinationPath.IsNullOrTrimmedEmpty())
                return;

            string filename;

            // File names per format: CSV gives "<chat name>.csv" and one text file for all gives
            // "<chat name>.txt". One file per message uses the message time, e.g. 2020-03-14
            // 09:05:07 becomes "2020-03-14 09-05-07.txt".
            if (exportFormat == MessageExportFormat.CSV)
                filename = @"{0}.csv".FormatPlaceHolders(chat.ChatName);
            else if (exportFormat == MessageExportFormat.TXTAllInOne)
                filename = @"{0}.txt".FormatPlaceHolders(chat.ChatName);
            else
                filename = @"{0:yyyy-MM-dd} {0:HH-mm-ss}.txt".FormatPlaceHolders(message.Date);

            // Characters not allowed in file names are replaced by ReplaceInvalidFileCharacters
            // before the name is joined to the folder.
            filename = filename.ReplaceInvalidFileCharacters();

            try
            {
                destinationPath = destinationPath.ReplaceInvalidPathCharacters();

                // In the one-file-per-message format each chat gets its own folder and the
                // attachments go into it too. The other formats keep the data file in the chosen
                // folder and put attachments in a subfolder named after the chat.
                if (exportFormat == MessageExportFormat.Text)
                    destinationPath = Path.Combine(destinationPath, chat.ChatName);

                if (!Directory.Exists(destinationPath))
                    Directory.CreateDirectory(destinationPath);

                // Only file attachments with a name are copied next to the exported text.
                if (message.Attachment != null && message.Attachment.FileInfo.Type == FileType.File
                    && !message.Attachment.FileInfo.Name.IsNullOrTrimmedEmpty())
                {
                    string mediaPath;

                    if (exportFormat != MessageExportFormat.Text)
                    {
                        mediaPath = Path.Combine(destinationPath, chat.ChatName);

                        if (!Directory.Exists(mediaPath))
                            Directory.CreateDirectory(mediaPath);
                    }
                    else
                        mediaPath = destinationPath;

                    WriteFile(message.Attachment, Path.Combine(mediaPath, message.Attachment.FileInfo.Name));
                }

                // From here on destinationPath holds the full file path, not the folder.
                destinationPath = Path.Combine(destinationPath, filename);

                if (exportFormat == MessageExportFormat.Text)
                {
                    // Each message gets its own file opened with append false, so a second export
                    // overwrites it. Encoding.Unicode writes UTF-16 text.
                    using (StreamWriter writer = new StreamWriter(destinationPath, false, Encoding.Unicode))
                    {
                        writer.WriteLine("{0}:\t\t{1}", Strings.DateTime, message.Date.ToString(this.Frame.UserSettings.CultureUIInfo));
                        writer.WriteLine("{0}:\t\t{1}", Strings.Type, message.IsFromMe ? Strings.OutgoingMessage : Strings.IncomingMessage);
                        // Outgoing messages label the chat name as the receiver, incoming ones as
                        // the sender.
                        writer.WriteLine("{0}:\t{1}", message.IsFromMe ? Strings.Receiver : Strings.Sender, message.ChatName);

                        // Only MessageType 0 writes the message text; any other type writes the
                        // placeholder line.
                        if (message.MessageType == 0)
                            writer.WriteLine("{0}:\t{1}", Strings.Message, message.Text);
                        else
                            writer.WriteLine("{0}:\t{1} {0}", Strings.Message, Strings.None);
                    }
                }
                else if (exportFormat == MessageExportFormat.TXTAllInOne)
                {
                    bool exists = File.Exists(destinationPath);

                    // The file is opened in append mode, so every message of the chat lands in one
                    // file. When the file already existed, three blank lines separate the entries.
                    using (StreamWriter writer = new StreamWriter(destinationPath, true, Encoding.Unicode))
                    {
                        if (exists)
                        {
                            writer.WriteLine();
                            writer.WriteLine();
                            writer.WriteLine();
                        }

                        writer.WriteLine("{0}:\t\t{1}", Strings.DateTime, message.Date.ToString(this.Frame.UserSettings.CultureUIInfo));
                        writer.WriteLine("{0}:\t\t{1}", Strings.Type, message.IsFromMe ? Strings.OutgoingMessage : Strings.IncomingMessage);
                        writer.WriteLine("{0}:\t{1}", message.IsFromMe ? Strings.Receiver : Strings.Sender, message.ChatName);

                        if (message.MessageType == 0)
                            writer.WriteLine("{0}:\t{1}", Strings.Message, message.Text);
                        else
                            writer.WriteLine("{0}:\t{1} {0}", Strings.Message, Strings.None);
                    }
                }
                else
                {
                    // CSV rows are appended one per message as date;'chat
                    // name';'direction';'text'; with the text fields in single quotes. A non-text
                    // message writes a placeholder instead of its text.
                    using (StreamWriter writer = new StreamWriter(destinationPath, true, Encoding.Unicode))
                    {
                        writer.WriteLine(
                            @"{0};'{1}';'{2}';'{3}';", message.Date.ToString(this.Frame.UserSettings.CultureUIInfo),
                            message.ChatName, message.IsFromMe ? Strings.OutgoingMessage : Strings.IncomingMessage,
                            message.MessageType == 0 ? message.Text : @"{0} {1}".FormatPlaceHolders(Strings.None, Strings.Message));
                    }
                }
            }
            catch (IOException ex)
            {
                // The trace entry names the intended file and the IO message; the rethrow lets
                // ExportAsync record the error for this chat.
                Trace.WriteLine(this, TraceLevel.Error, ex, Strings.FileCreateError.FormatPlaceHolders(Path.Combine(destinationPath, filename), ex.Message));
                throw;
            }
        }

        /// <summary>
        /// Deletes a single chat, or every chat under the root, through the device's
        /// WhatsApp.Delete, removes the node from the tree and reports a count. Errors inside each
        /// delete only reach the trace through the callback.
        /// </summary>
        private void Delete(TreeNode node)
        {
            if (node == null || node.Tag == null)
                return;

            try
            {
                this.InAction(true, false);

                int deletedMessages = 1;

                if (node.Tag is int)
                {
                    foreach (TreeNode chatNode in node.Nodes)
                    {
                        if (chatNode.Tag is IWhatsAppChat)
                        {
                            this.Frame.Device.WhatsApp.Delete(
                                chatNode.Tag as IWhatsAppChat,
                                delegate(Exception ex, string sourceFile, string targetFile)
                                    {
                                        if (ex != null)
                                            Trace.WriteLine(this, TraceLevel.Error, ex);
                                    }, 
                                this.Frame.UserSettings.CustomTempPath);

                            ++deletedMessages;
                        }
                    }
                }
                else if (node.Tag is IWhatsAppChat)
                {
                    IWhatsAppChat chat = (IWhatsAppChat)node.Tag;
                    this.Frame.Device.WhatsApp.Delete(
                                chat,
                                delegate(Exception ex, string sourceFile, string targetFile)
                                    {
                                        if (ex != null)
                                            Trace.WriteLine(this, TraceLevel.Error, ex);
                                    },
                                this.Frame.UserSettings.CustomTempPath);
                }

                // The node is taken out of the top node's children or from the tree's root
                // collection.
                if (node == ChatTreeView.TopNode)
                    ChatTreeView.TopNode.Nodes.Remove(node);
                else
                    ChatTreeView.Nodes.Remove(node);

                MessageBox.Show(
                        this, Strings.WhatsAppDeleted.FormatPlaceHolders(deletedMessages), Strings.Info,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex, Strings.WhatsAppDeleteError);
            }
            finally
            {
                // Runs even after an error, so the controls are always re-enabled.
                this.InAction(false, false);
            }
        }

        /// <summary>
        /// One switch for all inputs: disable turns off the buttons, tree, context menu and search
        /// fields and empties the bubble list, while isReload also clears the tree and resets the
        /// count label.
        /// </summary>
        private void InAction(bool disable, bool isReload)
        {
            // An unsupported device always leaves the controls disabled, whatever the caller asks
            // for.
            if (!DeviceSupported)
                disable = true;

            DownloadButton.Enabled = !disable;
            ChatTreeView.Enabled = !disable;
            SearchButton.Enabled = !disable;
            ResetSearchCriteriaButton.Enabled = !disable;
            TreeContextMenuStrip.Enabled = !disable;

            TextTextBox.Enabled = !disable;
            ReceiveDateTimePicker.Enabled = !disable;

            if (disable)
                ClearSpeechBubble();

            if (isReload)
            {
                // It reset all nodes
                MessagesCountLabel.Text = Strings.DifferentAddresses.FormatPlaceHolders(0);
                ChatTreeView.Nodes.Clear();
            }

            // The wait cursor is shown only while a supported device is busy. A disabled,
            // unsupported device keeps the default cursor.
            Cursor = disable && DeviceSupported ? Cursors.WaitCursor : Cursors.Default;
        }
        
        /// <summary>
        /// Saves one attachment picked from a bubble's arrow. It asks for the target with a save
        /// dialog, then copies from the backup file or writes the attachment stream.
        /// </summary>
        private void CopyAttachment(IWhatsAppAttachment attachment)
        {            
            if (attachment == null || attachment.FileStream == null)
                return;

            Trace.WriteLine(null, TraceLevel.Info, "CopyAttachment =>");

            // The save dialog offers only the attachment's own extension. Its start folder is
            // picked by media type: pictures, music, videos, the documents folder for text, and
            // the desktop for the rest.
            string mediaTypeExtension = this.Frame.GetFileType(attachment.FileInfo.Name);
            string extension = Path.GetExtension(attachment.FileInfo.Name);

            // AddExtension is off and the filter lists only the attachment's own extension, e.g. a
            // file named clip.mp4 gives a filter ending in |*.mp4.
            SaveFileDialog dialog = new SaveFileDialog
                                        {
                                            AddExtension = false,
                                            FileName = attachment.FileInfo.Name,
                                            Filter = @"{0}|*{1}".FormatPlaceHolders(mediaTypeExtension, extension)
                                        };

            // A new SaveFileDialog starts with an empty InitialDirectory, so this branch always
            // picks a start folder by media type.
            if (dialog.InitialDirectory.IsNullOrTrimmedEmpty())
            {
                if (attachment.IsImageFile)
                    dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
                else if (attachment.IsCoreAudioFormatFile)
                    dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
                else if (attachment.IsVideoFile)
                    dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyVideos);
                else if (attachment.IsVCardFile)
                    dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                else if (attachment.IsTextFile)
                    dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                else
                    dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            }

            // Cancelling writes nothing.
            if (dialog.ShowDialog(this) != DialogResult.OK)
                return;

            // With an accessible backup the file is copied from its backup path. Otherwise the
            // attachment stream is written out.
            if (this.Frame.Device.WhatsApp.IsBackupAccessible)
            {
                Trace.WriteLine(null, TraceLevel.Verbose, @"Copy file from backup => {0} to {1}".
                    FormatPlaceHolders(attachment.FileInfo.FullFilePath, dialog.FileName));

                this.Frame.FileFunction.Copy(attachment.FileInfo.Path, dialog.FileName, false);

                Trace.WriteLine(null, TraceLevel.Verbose, "Copy file from backup <=");
            }
            else
                WriteFile(attachment, dialog.FileName);

            Trace.WriteLine(null, TraceLevel.Info, "CopyAttachment <=");
        }

        /// <summary>
        /// Copies an attachment stream to a target file. It raises the downloading event with the
        /// file name first, so the name shows during exports and copies.
        /// </summary>
        private void WriteFile(IWhatsAppAttachment attachment, string targetFilePath)
        {
            if (attachment?.FileStream == null || targetFilePath.IsNullOrTrimmedEmpty())
                return;

            try
            {
                // DoEvents before and after the event lets the window repaint the file name before
                // the copy blocks the thread.
                Application.DoEvents();

                OnDownloading(new EventArgs<string>(attachment.FileInfo.Name));

                Application.DoEvents();

                // FileMode.Create truncates an existing target, so a repeated export overwrites
                // attachments of the same name.
                using (FileStream writeStream = new FileStream(targetFilePath, FileMode.Create, FileAccess.Write, FileShare.Write))
                {
                    // When the new stream reports that it cannot be written, the method only
                    // traces and returns without copying.
                    if (!writeStream.CanWrite)
                    {
                        Trace.WriteLine(null, TraceLevel.Verbose, @"Can not write target file {0}".FormatPlaceHolders(targetFilePath));
                        return;
                    }

                    // The stream may already have been read, for example to show the attachment in
                    // a bubble. Rewinding copies it from the start when the stream allows seeking.
                    if (attachment.FileStream.CanSeek)
                        attachment.FileStream.Seek(0, SeekOrigin.Begin);
                    else
                        Trace.WriteLine(null, TraceLevel.Verbose, @"Can not seek source file {0}".FormatPlaceHolders(attachment.FileInfo.FullFilePath));

                    Trace.WriteLine(null, TraceLevel.Verbose, "file write");

                    // Copies in 4096-byte blocks until Read returns 0.
                    byte[] bytes = new byte[4096];
                    int bytesRead = attachment.FileStream.Read(bytes, 0, bytes.Length);

                    while (bytesRead > 0)
                    {
                        writeStream.Write(bytes, 0, bytesRead);
                        bytesRead = attachment.FileStream.Read(bytes, 0, bytes.Length);
                    }

                    Trace.WriteLine(null, TraceLevel.Verbose, "file written");
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
                // The error is logged and rethrown, so the caller's handler decides what happens
                // next.
                throw;
            }
        }

        /// <summary>
        /// Builds the whole chat tree away from the control: a root node with one child per chat,
        /// sorted by text. Progress is raised per chat, and an error for one chat is stored in the
        /// result while the other chats still get nodes.
        /// </summary>
        private AsyncResult<MessageTransferContainer, TreeNode> GetMessageChatsAsync(MessageTransferContainer argument)
        {
            Trace.WriteLine(null, TraceLevel.Info, "GetMessageChatsAsync =>");

            // The root gets the int tag 0, by which Export and Delete recognise it, and the image
            // keyed chat_16.png in TreeImageList.
            AsyncResult<MessageTransferContainer, TreeNode> result = new AsyncResult<MessageTransferContainer, TreeNode>
                {
                    Argument = argument,
                    Result = new TreeNode(Strings.ResourceManager.GetString("AllMessages", argument.Frame.CurrentCultureInfo)) { Tag = 0, ImageIndex = 5, SelectedImageIndex = 5 }
                };

            try
            {
                Trace.WriteLine(null, TraceLevel.Verbose, "Get messages");

                // The reload flag is passed on to the chat query together with the search
                // criteria.
                IWhatsAppChat[] chats = argument.Frame.Device.WhatsApp.GetMessageChats(argument.SearchCriteria, argument.Reload);

                Trace.WriteLine(null, TraceLevel.Verbose, @"{0} message chats found".FormatPlaceHolders(chats.Length));

                // With no chats, only the root node is returned.
                if (chats.Length == 0)
                    return result;

                // The root is expanded once here and again after its children are added at the
                // end.
                result.Result.Expand();

                // new list to sort the items by text
                List<TreeNode> newNodeList = new List<TreeNode>();

                // A foreach over a parallel query runs its body on the enumerating thread, one
                // chat at a time, so this counter and the node list need no locking.
                int processCount = 1;
                int countToProcess = chats.Count();
                
                // Enumerating a parallel query does not keep the source order. The nodes are
                // collected in a list and sorted by Text before they are added, so the order they
                // arrive in does not matter.
                foreach (IWhatsAppChat messageChat in chats.AsParallel())
                {
                    try
                    {
                        // Progress is reported before the node is built, e.g. 1 of 12 for the
                        // first chat handled. The last argument is 0 here, where ExportAsync
                        // passes 1.
                        OnUploadDownloadProgress(new EventArgs<string, ProgressEventArgs>(messageChat.ChatName, new ProgressEventArgs(processCount, countToProcess, 0)));
                        processCount++;

                        Trace.WriteLine(null, TraceLevel.Verbose, @"Display name: {0}".FormatPlaceHolders(messageChat.ChatName));
                        // The pattern is not anchored. It matches wherever a run of digits or
                        // whitespace is followed by a non-word character. For example, "+49 170
                        // 1234567" matches on "49 170" followed by the space, while "Anna Bell"
                        // has no such run. Matches get the telephone image (index 4); all other
                        // chats get the gray user image (index 2).
                        bool isPhoneNumber = Regex.IsMatch(messageChat.ChatName, @"\+*[0-9\s]+[^\w]", RegexOptions.Compiled | RegexOptions.Singleline);

                        // The node text is the chat name, two spaces, then the count with the
                        // singular resource word for exactly 1 and the plural word otherwise, both
                        // from the frame's current culture.
                        TreeNode node = new TreeNode
                                            {
                                                Tag = messageChat,
                                                ImageIndex = isPhoneNumber ? 4 : 2,
                                                SelectedImageIndex = isPhoneNumber ? 4 : 2,
                                                Text = string.Format(
                                                                            "{0}  ({1} {2})", messageChat.ChatName,
                                                                            messageChat.MessageCount,
                                                                            messageChat.MessageCount == 1 ?
                                                                            Strings.ResourceManager.GetString("Message", argument.Frame.CurrentCultureInfo) :
                                                                            Strings.ResourceManager.GetString("Messages", argument.Frame.CurrentCultureInfo))
                                            };

                        newNodeList.Add(node);

                    }
                    catch (Exception ex)
                    {
                        result.Exception = ex;
                    }
                }
                // Add all nodes to the result
                result.Result.Nodes.AddRange(newNodeList.OrderBy(p => p.Text).ToArray());

                result.Result.Expand();
            }
            catch (Exception ex)
            {
                // An error from the chat query leaves the root without children and goes back
                // through the result.
                result.Exception = ex;
            }
            finally
            {
                Trace.WriteLine(null, TraceLevel.Info, "GetMessageChatsAsync <=");
            }

            return result;
        }

        /// <summary>
        /// On success it replaces the tree with the returned root; a failure is only traced and the
        /// previous tree stays.
        /// </summary>
        private void GetMessageChatsAsyncFinished(AsyncResult<MessageTransferContainer, TreeNode> asyncResult)
        {
            Trace.WriteLine(null, TraceLevel.Info, "GetMessageChatsAsyncFinished =>");

            try
            {
                Trace.WriteLine(null, TraceLevel.Verbose, @"Succeeded: {0}".FormatPlaceHolders(asyncResult.Success));

                if (!asyncResult.Success)
                {
                    Trace.WriteLine(null, TraceLevel.Error, asyncResult.Exception);

                    return;
                }

                // On failure the method returns above this line, so the previous tree stays.
                ChatTreeView.Nodes.Clear();

                if (asyncResult.Result != null)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "Add tree nodes");

                    ChatTreeView.Nodes.Add(asyncResult.Result);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            finally
            {
                // Runs on every outcome, including failure. It balances BeginUpdate and
                // SuspendLayout from GetMessageChats, re-enables the controls and counts the chats
                // under the root.
                int messageNodeCount = ChatTreeView.GetNodeCount(false) == 0 ? 0 : ChatTreeView.Nodes[0].GetNodeCount(false);

                // This is the same count the culture handler shows, with the DifferentAddresses
                // text, e.g. a root with 12 chats shows 12.
                MessagesCountLabel.Text = Strings.DifferentAddresses.FormatPlaceHolders(messageNodeCount);

                Trace.WriteLine(null, TraceLevel.Verbose, @"TreeNode count: {0}".FormatPlaceHolders(messageNodeCount));

                ChatTreeView.EndUpdate();
                ChatTreeView.ResumeLayout();

                // InAction keeps the controls disabled when the device is not supported, even
                // though false is passed.
                InAction(false, false);

                // OnLoaded and OnDownloaded close the loading and downloading states opened in
                // GetMessageChats.
                this.OnLoaded(EventArgs.Empty);

                this.OnDownloaded(EventArgs.Empty);

                Cursor = Cursors.Default;

                Trace.WriteLine(null, TraceLevel.Info, "GetMessageChatsAsyncFinished <=");
            }
        }

        /// <summary>
        /// Fetches the messages of one chat for the bubble list, using the criteria captured when
        /// the chat was selected. Exceptions are stored in the result instead of being thrown.
        /// </summary>
        private AsyncResult<WhatsAppSearchCriterias, Frame, IWhatsAppMessage[]> GetMessagesAsync(WhatsAppSearchCriterias searchCriteria, Frame frame)
        {
            AsyncResult<WhatsAppSearchCriterias, Frame, IWhatsAppMessage[]> result = new AsyncResult<WhatsAppSearchCriterias, Frame, IWhatsAppMessage[]>
                {
                    Argument1 = searchCriteria,
                    Argument2 = frame
                };

            try
            {
                Trace.WriteLine(null, TraceLevel.Info, "GetMessagesAsync =>");
                Trace.WriteLine(null, TraceLevel.Verbose, "Get messages for chat ID:{0}; Text:{1}; Date:{2}".FormatPlaceHolders(searchCriteria.ChatID, searchCriteria.Text, searchCriteria.ReceivedDate));

                result.Result = frame.Device.WhatsApp.GetMessages(searchCriteria);

                Trace.WriteLine(null, TraceLevel.Info, "GetMessagesAsync <=");
            }
            catch (Exception ex)
            {
                result.Exception = ex;
            }

            return result;
        }

        /// <summary>
        /// Stores the fetched messages and sizes the virtual list to their count. A failed fetch is
        /// only traced, and the list stays empty from the ClearSpeechBubble call in AfterSelect.
        /// </summary>
        private void GetMessagesAsyncFinished(AsyncResult<WhatsAppSearchCriterias, Frame, IWhatsAppMessage[]> asyncResult)
        {
            Trace.WriteLine(null, TraceLevel.Info, "GetMessagesAsyncFinished =>");

            try
            {
                if (!asyncResult.Success)
                {
                    Trace.WriteLine(null, TraceLevel.Error, asyncResult.Exception);
                    return;
                }

                // The array is stored before VirtualListSize changes. The size change can trigger
                // RetrieveVirtualItem, and those calls must index the new array.
                _messagesOfSelectedChat = asyncResult.Result;
                SpeechBubbleListControl.VirtualListSize = asyncResult.Result.Length;
                SpeechBubbleListControl.Redraw();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            finally
            {
                Trace.WriteLine(null, TraceLevel.Info, "GetMessagesAsyncFinished <=");

                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Builds the bubble for one index on demand. Outgoing messages get the highlight scheme
        /// and a right arrow, incoming ones green and a left arrow; attachments then change the
        /// image, the text and the copy arrow by type.
        /// </summary>
        private void SpeechBubbleListControl_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs<SpeechBubbleControl> e)
        {
            try
            {
                // Items come only from _messagesOfSelectedChat. Array.Clear nulls its entries on
                // selection change and disconnect, so a stale request hits the null check below
                // and yields no bubble.
                if (_messagesOfSelectedChat == null || e.ItemIndex < 0 || e.ItemIndex > _messagesOfSelectedChat.Length)
                    return;

                IWhatsAppMessage message = _messagesOfSelectedChat[e.ItemIndex];

                if (message == null)
                    return;

                Trace.WriteLine(null, TraceLevel.Verbose, "Message detail ID '{0}'".FormatPlaceHolders(message.ID));

                // Direction here comes from Mode, while the export files use IsFromMe.
                bool isFromMe = message.Mode == MessageMode.Send;

                // The bubble text is the date in the user's culture format, the direction in
                // brackets, two line breaks written as \n\r, then the message text; every bubble
                // is 350 pixels wide.
                e.Item = new SpeechBubbleControl
                {
                    Text = "{0}  ({1})\n\r\n\r{2} ".FormatPlaceHolders(
                                message.Date.ToString(this.Frame.UserSettings.CultureUIInfo.DateTimeFormat),
                                isFromMe ? Strings.OutgoingMessage : Strings.IncomingMessage, message.Text),
                    BubbleArrowAlignment = isFromMe ? HorizontalAlignment.Right : HorizontalAlignment.Left,
                    BubbleScheme =
                        isFromMe
                            ? SpeechBubbleColorScheme.Highlight
                            : SpeechBubbleColorScheme.Green,
                    Width = 350,
                    Padding = new Padding(10, 10, 0, 0),
                };
                
                if (message.Attachment != null)
                {
                    // When the attachment stream is missing, the bubble keeps only its text and
                    // gets no arrow, image or copy handler.
                    if (message.Attachment.FileStream == null)
                    {
                        Trace.WriteLine(null, TraceLevel.Verbose, "Physical file {0} not found".FormatPlaceHolders(message.Attachment.FileInfo.FullFilePath));
                        return;
                    }

                    Trace.WriteLine(null, TraceLevel.Verbose, "Message has attachment'");
                    Trace.WriteLine(null, TraceLevel.Verbose, "Attach file path: {0}".FormatPlaceHolders(message.Attachment.FileInfo.FullFilePath));

                    // The arrow starts on for any attachment with a stream; the type branches
                    // below turn it off again or set it once more.
                    e.Item.ShowRightClickArrow = true;
                    // The attachment travels in the bubble's Tag, and the click handler reads it
                    // back from the sender. That way it copies whatever this bubble currently
                    // holds.
                    e.Item.Tag = message.Attachment;
                    e.Item.ArrowClick +=
                        delegate(object bubbleSender, EventArgs args)
                            {
                                if (!(bubbleSender is Control))
                                    return;

                                this.CopyAttachment(((Control)bubbleSender).Tag as IWhatsAppAttachment);
                            };

                    if (message.Attachment.IsImageFile)
                    {
                        Trace.WriteLine(null, TraceLevel.Verbose, "Attachment is image file");

                        // Images are drawn as the bubble background and have no copy arrow. The
                        // title replaces the date and direction text.
                        e.Item.BackgroundImage = message.Attachment.FileAsImage;
                        e.Item.ShowRightClickArrow = false;
                        e.Item.Text = message.Attachment.Title;
                    }
                    else if (message.Attachment.IsVCardFile && message.Attachment.FileAsVCard != null)
                    {
                        Trace.WriteLine(null, TraceLevel.Verbose, "Attachment is vcard file");

                        // This branch runs only when the attachment parsed as a card list. The
                        // bubble shows the vcf image with the name found by the loop below.
                        e.Item.Image = Properties.Resources.vcf;
                        String cardname = null;

                        // The first card that yields anything decides the name. A formatted name
                        // wins. Otherwise first and last name are used, with the title in front,
                        // e.g. Title "Dr", FirstName "Ann", LastName "Lee" gives "Dr Ann Lee". An
                        // organization is used only when the card has no Name object. A card with
                        // a Name object ends the loop even when both parts are empty.
                        foreach (vCard card in message.Attachment.FileAsVCard)
                        {
                            if (!card.FormattedName.IsNullOrTrimmedEmpty())
                            {
                                cardname = card.FormattedName;
                                break;
                            }
                            if (card.Name != null)
                            {
                                if (!card.Name.FirstName.IsNullOrTrimmedEmpty())
                                    cardname = card.Name.FirstName;
                                if (!card.Name.LastName.IsNullOrTrimmedEmpty())
                                    cardname = @"{0} {1}".FormatPlaceHolders(cardname, card.Name.LastName);

                                if (!cardname.IsNullOrTrimmedEmpty() && !card.Title.IsNullOrTrimmedEmpty())
                                    cardname = @"{0} {1}".FormatPlaceHolders(card.Title, cardname);

                                break;
                            }
                            if (card.Organization != null)
                            {
                                cardname = card.Organization;
                                break;
                            }
                        }
                        // The stream was checked before the branches, so this keeps the arrow on.
                        e.Item.ShowRightClickArrow = message.Attachment.FileStream != null;
                        e.Item.ImageText = cardname;
                    }
                    else if (message.Attachment.IsVideoFile)
                    {
                        Trace.WriteLine(null, TraceLevel.Verbose, "Attachment is video file");

                        if (message.Attachment.ThumbnailFileInfo?.FullFilePath != null)
                        {
                            // When a thumbnail exists it becomes the background and the arrow is
                            // hidden. Otherwise a generic movie icon is shown with the arrow.
                            e.Item.BackgroundImage = Image.FromFile(message.Attachment.ThumbnailFileInfo.FullFilePath);
                            e.Item.ShowRightClickArrow = false;
                        }
                        else
                        {
                            e.Item.Image = Properties.Resources.mov;
                            e.Item.ShowRightClickArrow = message.Attachment.FileStream != null;
                        }

                        // Video bubbles show the attachment title in both cases.
                        e.Item.Text = message.Attachment.Title;
                    }
                    else if (message.Attachment.IsCoreAudioFormatFile)
                    {
                        Trace.WriteLine(null, TraceLevel.Verbose, "Attachment is caf file");

                        e.Item.Image = Properties.Resources.wav;
                        e.Item.ImageText = message.Attachment.FileInfo.Name;

                        e.Item.ShowRightClickArrow = message.Attachment.FileStream != null;
                    }
                    else if (message.Attachment.IsTextFile)
                    {
                        Trace.WriteLine(null, TraceLevel.Verbose, "Attachment is text file");

                        e.Item.Image = Properties.Resources.readme;
                        e.Item.ImageText = message.Attachment.FileInfo.Name;
                        // Text attachments show the arrow only when FileAsText is not null.
                        e.Item.ShowRightClickArrow = message.Attachment.FileAsText != null;
                    }
                    else if (message.Attachment.IsVoiceMessage)
                    {
                        Trace.WriteLine(null, TraceLevel.Verbose, "Attachment is voice message file");

                        e.Item.Image = Properties.Resources.wav;
                        e.Item.ImageText = Strings.VoiceMessage;
                        e.Item.ShowRightClickArrow = message.Attachment.FileStream != null;
                    }
                    else if (message.Attachment.FileStream != null)
                    {
                        Trace.WriteLine(null, TraceLevel.Verbose, "Attachment is other file");

                        // Any other attachment that still has a stream gets the blank image and
                        // its file name.
                        e.Item.Image = Properties.Resources.blank;
                        e.Item.ImageText = message.Attachment.FileInfo.Name;
                        e.Item.ShowRightClickArrow = message.Attachment.FileStream != null;
                    }
                    else
                        e.Item.ShowRightClickArrow = false;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            finally
            {
                Trace.WriteLine(null, TraceLevel.Info, " <=");
                // The cursor returns to the default after each item, which also ends the wait
                // cursor set in AfterSelect.
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// In virtual mode a size of 0 empties the list. Otherwise the items are removed.
        /// </summary>
        private void ClearSpeechBubble()
        {
            if (SpeechBubbleListControl.VirtualMode)
                SpeechBubbleListControl.VirtualListSize = 0;
            else
                SpeechBubbleListControl.Items.Clear();

            SpeechBubbleListControl.Redraw();
        }

        private void SpeechBubbleListControl_ColumnClick(object sender, EventArgs e)
        {
            if (this._messagesOfSelectedChat == null)
                return;

            // Each click flips the order of the stored array by message date.
            if (this._sortDirection == SortOrder.Ascending)
            {
                // Null entries sort as DateTime.MinValue, so they come last here and first in
                // ascending order.
                this._messagesOfSelectedChat = this._messagesOfSelectedChat.OrderByDescending(m => m?.Date ?? DateTime.MinValue).ToArray();
                this._sortDirection = SortOrder.Descending;
            }
            else
            {
                this._messagesOfSelectedChat = this._messagesOfSelectedChat.OrderBy(m => m?.Date ?? DateTime.MinValue).ToArray();
                this._sortDirection = SortOrder.Ascending;
            }

            // Only the order changes, so the virtual list size stays as it is and a redraw is
            // enough.
            this.SpeechBubbleListControl.Redraw();
        }

        #region InitializeComponent

        // Automatic generated

        private System.ComponentModel.IContainer components;
        private Evrefen.Controls.GlassButton DownloadButton;
        private System.Windows.Forms.SplitContainer MessageSplitContainer;
        private System.Windows.Forms.TreeView ChatTreeView;
        private Evrefen.Controls.ThemedControls.TaskboxSpecial SearchTaskbox;
        private System.Windows.Forms.TextBox TextTextBox;
        private System.Windows.Forms.Label TextLabel;
        private Evrefen.Controls.GlassButton SearchButton;
        private System.Windows.Forms.Label ReceiveDateLabel;
        private System.Windows.Forms.DateTimePicker ReceiveDateTimePicker;
        private System.Windows.Forms.Label MessagesCountLabel;
        private System.Windows.Forms.ImageList TreeImageList;
        private System.Windows.Forms.SaveFileDialog DownloadFileDialog;
        /// <summary>
        /// Folder picker whose SelectedPath becomes the export target for every chat of one export.
        /// </summary>
        private System.Windows.Forms.FolderBrowserDialog DownloadDialog;
        private System.Windows.Forms.ContextMenuStrip TreeContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem DownloadToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator SeperatorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CollapseAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DeleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem RefreshToolStripMenuItem;
        private Evrefen.Controls.Provider.FocusProvider focusProvider1;
        private Evrefen.Controls.GlassButton ResetSearchCriteriaButton;
        /// <summary>
        /// Virtual list of message bubbles; its items come only from
        /// SpeechBubbleListControl_RetrieveVirtualItem.
        /// </summary>
        private Evrefen.Controls.SpeechBubble.SpeechBubbleListControl SpeechBubbleListControl;
        private System.Windows.Forms.ToolStripMenuItem TextExportMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CSVExportMenuItem;
        private System.Windows.Forms.ContextMenuStrip DownloadContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem TextExportDLButtonMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CSVExportDLButtonMenuItem;
        /// <summary>
        /// Fires once, 200 ms after creation, because LoadTimer_Tick stops it before it loads.
        /// </summary>
        private System.Windows.Forms.Timer LoadTimer;
        private System.Windows.Forms.ToolStripMenuItem OneFilePerMessageMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem AllInOneFileMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem AllInOneFileMenuItem;
        private System.Windows.Forms.ToolStripMenuItem OneFilePerMessageMenuItem;

        /// <summary>
        /// Disposing the components container also disposes everything created with it: both
        /// context menus, the image list, the focus provider and the timer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates, places and wires all child controls. VirtualMode is left false here and turned
        /// on by the constructors, and the timer starts enabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WhatsAppControl));
            this.DownloadButton = new Evrefen.Controls.GlassButton();
            this.DownloadContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.TextExportDLButtonMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OneFilePerMessageMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.AllInOneFileMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.CSVExportDLButtonMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MessageSplitContainer = new System.Windows.Forms.SplitContainer();
            this.ChatTreeView = new System.Windows.Forms.TreeView();
            this.TreeContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.DownloadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TextExportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OneFilePerMessageMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AllInOneFileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CSVExportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SeperatorToolStripMenuItem = new System.Windows.Forms.ToolStripSeparator();
            this.CollapseAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RefreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TreeImageList = new System.Windows.Forms.ImageList(this.components);
            this.SpeechBubbleListControl = new Evrefen.Controls.SpeechBubble.SpeechBubbleListControl();
            this.MessagesCountLabel = new System.Windows.Forms.Label();
            this.SearchTaskbox = new Evrefen.Controls.ThemedControls.TaskboxSpecial();
            this.ResetSearchCriteriaButton = new Evrefen.Controls.GlassButton();
            this.TextTextBox = new System.Windows.Forms.TextBox();
            this.TextLabel = new System.Windows.Forms.Label();
            this.SearchButton = new Evrefen.Controls.GlassButton();
            this.ReceiveDateLabel = new System.Windows.Forms.Label();
            this.ReceiveDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.DownloadFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.DownloadDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.focusProvider1 = new Evrefen.Controls.Provider.FocusProvider(this.components);
            this.LoadTimer = new System.Windows.Forms.Timer(this.components);
            this.DownloadContextMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MessageSplitContainer)).BeginInit();
            this.MessageSplitContainer.Panel1.SuspendLayout();
            this.MessageSplitContainer.Panel2.SuspendLayout();
            this.MessageSplitContainer.SuspendLayout();
            this.TreeContextMenuStrip.SuspendLayout();
            this.SearchTaskbox.SuspendLayout();
            this.SuspendLayout();
            // 
            // DownloadButton
            // 
            this.DownloadButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.DownloadButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.DownloadButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.DownloadButton.Location = new System.Drawing.Point(491, 397);
            this.DownloadButton.Margin = new System.Windows.Forms.Padding(1);
            this.DownloadButton.Name = "DownloadButton";
            this.DownloadButton.Padding = new System.Windows.Forms.Padding(2);
            this.DownloadButton.Size = new System.Drawing.Size(155, 34);
            this.DownloadButton.TabIndex = 9;
            this.DownloadButton.Text = "» Download »";
            this.DownloadButton.Click += new System.EventHandler(this.DownloadButton_Click);
            // 
            // DownloadContextMenuStrip
            // 
            this.DownloadContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TextExportDLButtonMenuItem,
            this.CSVExportDLButtonMenuItem});
            this.DownloadContextMenuStrip.Name = "DownloadContextMenuStrip";
            this.DownloadContextMenuStrip.Size = new System.Drawing.Size(115, 48);
            // 
            // TextExportDLButtonMenuItem
            // 
            this.TextExportDLButtonMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OneFilePerMessageMenuItem2,
            this.AllInOneFileMenuItem2});
            this.TextExportDLButtonMenuItem.Name = "TextExportDLButtonMenuItem";
            this.TextExportDLButtonMenuItem.Size = new System.Drawing.Size(114, 22);
            this.TextExportDLButtonMenuItem.Text = "Text file";
            // 
            // OneFilePerMessageMenuItem2
            // 
            this.OneFilePerMessageMenuItem2.Name = "OneFilePerMessageMenuItem2";
            this.OneFilePerMessageMenuItem2.Size = new System.Drawing.Size(186, 22);
            this.OneFilePerMessageMenuItem2.Text = "One File Per Message";
            this.OneFilePerMessageMenuItem2.Click += new System.EventHandler(this.TextExportMenuItem_Click);
            // 
            // AllInOneFileMenuItem2
            // 
            this.AllInOneFileMenuItem2.Name = "AllInOneFileMenuItem2";
            this.AllInOneFileMenuItem2.Size = new System.Drawing.Size(186, 22);
            this.AllInOneFileMenuItem2.Text = "All In One File";
            this.AllInOneFileMenuItem2.Click += new System.EventHandler(this.TextExportAllInOneFileMenuItem_Click);
            
            // 
            // CSVExportDLButtonMenuItem
            // 
            this.CSVExportDLButtonMenuItem.Name = "CSVExportDLButtonMenuItem";
            this.CSVExportDLButtonMenuItem.Size = new System.Drawing.Size(114, 22);
            this.CSVExportDLButtonMenuItem.Text = "CSV file";
            this.CSVExportDLButtonMenuItem.Click += new System.EventHandler(CSVExportMenuItem_Click);
            // 
            // MessageSplitContainer
            // 
            this.MessageSplitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.MessageSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.MessageSplitContainer.Location = new System.Drawing.Point(3, 20);
            this.MessageSplitContainer.Name = "MessageSplitContainer";
            // 
            // MessageSplitContainer.Panel1
            // 
            this.MessageSplitContainer.Panel1.Controls.Add(this.ChatTreeView);
            // 
            // MessageSplitContainer.Panel2
            // 
            this.MessageSplitContainer.Panel2.Controls.Add(this.SpeechBubbleListControl);
            this.MessageSplitContainer.Size = new System.Drawing.Size(643, 260);
            this.MessageSplitContainer.SplitterDistance = 256;
            this.MessageSplitContainer.TabIndex = 6;
            // 
            // ChatTreeView
            // 
            this.ChatTreeView.ContextMenuStrip = this.TreeContextMenuStrip;
            this.ChatTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ChatTreeView.FullRowSelect = true;
            this.ChatTreeView.ImageIndex = 5;
            this.ChatTreeView.ImageList = this.TreeImageList;
            this.ChatTreeView.ItemHeight = 18;
            this.ChatTreeView.Location = new System.Drawing.Point(0, 0);
            this.ChatTreeView.Name = "ChatTreeView";
            this.ChatTreeView.SelectedImageIndex = 5;
            this.ChatTreeView.ShowNodeToolTips = true;
            this.ChatTreeView.Size = new System.Drawing.Size(256, 260);
            this.ChatTreeView.TabIndex = 1;
            this.ChatTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.ChatTreeView_AfterSelect);
            this.ChatTreeView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SMSTreeView_KeyDown);
            this.ChatTreeView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ChatTreeView_MouseClick);
            this.ChatTreeView.MouseHover += new System.EventHandler(this.SMSTreeView_MouseHover);
            // 
            // TreeContextMenuStrip
            // 
            this.TreeContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DownloadToolStripMenuItem,
            this.DeleteToolStripMenuItem,
            this.SeperatorToolStripMenuItem,
            this.CollapseAllToolStripMenuItem,
            this.RefreshToolStripMenuItem});
            this.TreeContextMenuStrip.Name = "TreeContextMenuStrip";
            this.TreeContextMenuStrip.Size = new System.Drawing.Size(135, 98);
            // 
            // DownloadToolStripMenuItem
            // 
            this.DownloadToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TextExportMenuItem,
            this.CSVExportMenuItem});
            this.DownloadToolStripMenuItem.Image = global::Evrefen.IDeviceManager.Properties.Resources.undo16;
            this.DownloadToolStripMenuItem.Name = "DownloadToolStripMenuItem";
            this.DownloadToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.DownloadToolStripMenuItem.Text = "Download";
            // 
            // TextExportMenuItem
            // 
            this.TextExportMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OneFilePerMessageMenuItem,
            this.AllInOneFileMenuItem});
            this.TextExportMenuItem.Name = "TextExportMenuItem";
            this.TextExportMenuItem.Size = new System.Drawing.Size(114, 22);
            this.TextExportMenuItem.Text = "Text file";
            // 
            // OneFilePerMessageMenuItem
            // 
            this.OneFilePerMessageMenuItem.Name = "OneFilePerMessageMenuItem";
            this.OneFilePerMessageMenuItem.Size = new System.Drawing.Size(186, 22);
            this.OneFilePerMessageMenuItem.Text = "One File Per Message";
            this.OneFilePerMessageMenuItem.Click += new System.EventHandler(this.TextExportMenuItem_Click);
            // 
            // AllInOneFileMenuItem
            // 
            this.AllInOneFileMenuItem.Name = "AllInOneFileMenuItem";
            this.AllInOneFileMenuItem.Size = new System.Drawing.Size(186, 22);
            this.AllInOneFileMenuItem.Text = "All In One File";
            this.AllInOneFileMenuItem.Click += new System.EventHandler(this.TextExportAllInOneFileMenuItem_Click);
            
            // 
            // CSVExportMenuItem
            // 
            this.CSVExportMenuItem.Name = "CSVExportMenuItem";
            this.CSVExportMenuItem.Size = new System.Drawing.Size(114, 22);
            this.CSVExportMenuItem.Text = "CSV file";
            this.CSVExportMenuItem.Click += new System.EventHandler(this.CSVExportMenuItem_Click);
            // 
            // DeleteToolStripMenuItem
            // 
            this.DeleteToolStripMenuItem.Image = global::Evrefen.IDeviceManager.Properties.Resources.delete16;
            this.DeleteToolStripMenuItem.Name = "DeleteToolStripMenuItem";
            this.DeleteToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.DeleteToolStripMenuItem.Text = "Delete";
            this.DeleteToolStripMenuItem.Visible = false;
            this.DeleteToolStripMenuItem.Click += new System.EventHandler(this.DeleteToolStripMenuItem_Click);
            // 
            // SeperatorToolStripMenuItem
            // 
            this.SeperatorToolStripMenuItem.Name = "SeperatorToolStripMenuItem";
            this.SeperatorToolStripMenuItem.Size = new System.Drawing.Size(131, 6);

            // 
            // CollapseAllToolStripMenuItem
            // 
            this.CollapseAllToolStripMenuItem.Name = "CollapseAllToolStripMenuItem";
            this.CollapseAllToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.CollapseAllToolStripMenuItem.Text = "Collapse all";
            this.CollapseAllToolStripMenuItem.Click += new System.EventHandler(this.CollapseAllToolStripMenuItem_Click);
            // 
            // RefreshToolStripMenuItem
            // 
            this.RefreshToolStripMenuItem.Image = global::Evrefen.IDeviceManager.Properties.Resources.refresh_16;
            this.RefreshToolStripMenuItem.Name = "RefreshToolStripMenuItem";
            this.RefreshToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.RefreshToolStripMenuItem.Text = "Refresh";
            this.RefreshToolStripMenuItem.Click += new System.EventHandler(this.RefreshToolStripMenuItem_Click);
            // 
            // TreeImageList
            // 
            this.TreeImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("TreeImageList.ImageStream")));
            this.TreeImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.TreeImageList.Images.SetKeyName(0, "user_16.png");
            this.TreeImageList.Images.SetKeyName(1, "user2_16.png");
            this.TreeImageList.Images.SetKeyName(2, "user_gray_16.png");
            this.TreeImageList.Images.SetKeyName(3, "FactoryYellow2-16.png");
            this.TreeImageList.Images.SetKeyName(4, "telephone_blue-16.png");
            this.TreeImageList.Images.SetKeyName(5, "chat_16.png");
            this.TreeImageList.Images.SetKeyName(6, "Text-Bubble_16_right.png");
            this.TreeImageList.Images.SetKeyName(7, "Text-Bubble_gray_16.png");
            this.TreeImageList.Images.SetKeyName(8, "Mail_Blue_16.png");
            // 
            // SpeechBubbleListControl
            // 
            this.SpeechBubbleListControl.AlternatePosition = false;
            this.SpeechBubbleListControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.SpeechBubbleListControl.AutoScroll = true;
            this.SpeechBubbleListControl.BackColor = System.Drawing.Color.White;
            this.SpeechBubbleListControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.SpeechBubbleListControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.SpeechBubbleListControl.Location = new System.Drawing.Point(0, 0);
            this.SpeechBubbleListControl.Name = "SpeechBubbleListControl";
            this.SpeechBubbleListControl.Size = new System.Drawing.Size(383, 260);
            this.SpeechBubbleListControl.SortHeaderText = "Sort";
            this.SpeechBubbleListControl.TabIndex = 13;
            this.SpeechBubbleListControl.VirtualMode = false;
            this.SpeechBubbleListControl.ColumnClick += new System.EventHandler(this.SpeechBubbleListControl_ColumnClick);
            // 
            // MessagesCountLabel
            // 
            this.MessagesCountLabel.AutoSize = true;
            this.MessagesCountLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.MessagesCountLabel.Location = new System.Drawing.Point(3, 4);
            this.MessagesCountLabel.Name = "MessagesCountLabel";
            this.MessagesCountLabel.Size = new System.Drawing.Size(60, 13);
            this.MessagesCountLabel.TabIndex = 7;
            this.MessagesCountLabel.Text = "SMS count";
            // 
            // SearchTaskbox
            // 
            this.SearchTaskbox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.SearchTaskbox.BackColor = System.Drawing.Color.Transparent;
            this.SearchTaskbox.Controls.Add(this.ResetSearchCriteriaButton);
            this.SearchTaskbox.Controls.Add(this.TextTextBox);
            this.SearchTaskbox.Controls.Add(this.TextLabel);
            this.SearchTaskbox.Controls.Add(this.SearchButton);
            this.SearchTaskbox.Controls.Add(this.ReceiveDateLabel);
            this.SearchTaskbox.Controls.Add(this.ReceiveDateTimePicker);
            this.SearchTaskbox.DisableOnCollapse = false;
            this.SearchTaskbox.HeaderText = "Search";
            this.SearchTaskbox.Location = new System.Drawing.Point(3, 267);
            this.SearchTaskbox.Name = "SearchTaskbox";
            this.SearchTaskbox.Padding = new System.Windows.Forms.Padding(4, 44, 4, 4);
            this.SearchTaskbox.Size = new System.Drawing.Size(643, 127);
            this.SearchTaskbox.TabIndex = 8;
            this.SearchTaskbox.Theme = Evrefen.Controls.ThemedControls.ThemeStyle.Olive;
            this.SearchTaskbox.ThemeFormat.BodyColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(236)))));
            this.SearchTaskbox.ThemeFormat.BodyFont = new System.Drawing.Font("Tahoma", 8F);
            this.SearchTaskbox.ThemeFormat.BodyTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(168)))), ((int)(((byte)(103)))));
            this.SearchTaskbox.ThemeFormat.BorderColor = System.Drawing.Color.White;
            this.SearchTaskbox.ThemeFormat.ChevronDown = ((System.Drawing.Bitmap)(resources.GetObject("resource.ChevronDown")));
            this.SearchTaskbox.ThemeFormat.ChevronDownHighlight = ((System.Drawing.Bitmap)(resources.GetObject("resource.ChevronDownHighlight")));
            this.SearchTaskbox.ThemeFormat.ChevronUp = ((System.Drawing.Bitmap)(resources.GetObject("resource.ChevronUp")));
            this.SearchTaskbox.ThemeFormat.ChevronUpHighlight = ((System.Drawing.Bitmap)(resources.GetObject("resource.ChevronUpHighlight")));
            this.SearchTaskbox.ThemeFormat.HeaderFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.SearchTaskbox.ThemeFormat.HeaderTextColor = System.Drawing.Color.White;
            this.SearchTaskbox.ThemeFormat.HeaderTextHighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(231)))), ((int)(((byte)(184)))));
            this.SearchTaskbox.ThemeFormat.LeftHeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(122)))), ((int)(((byte)(142)))), ((int)(((byte)(67)))));
            this.SearchTaskbox.ThemeFormat.RightHeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(168)))), ((int)(((byte)(103)))));
            this.SearchTaskbox.Collapsed += new Evrefen.Controls.ThemedControls.Taskbox.CollapsedHandler(this.SearchTaskbox_Expanded);
            this.SearchTaskbox.Expanded += new Evrefen.Controls.ThemedControls.Taskbox.ExpandedHandler(this.SearchTaskbox_Expanded);
            // 
            // ResetSearchCriteriaButton
            // 
            this.ResetSearchCriteriaButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ResetSearchCriteriaButton.Location = new System.Drawing.Point(441, 86);
            this.ResetSearchCriteriaButton.Name = "ResetSearchCriteriaButton";
            this.ResetSearchCriteriaButton.Size = new System.Drawing.Size(93, 33);
            this.ResetSearchCriteriaButton.TabIndex = 17;
            this.ResetSearchCriteriaButton.Text = "Reset";
            this.ResetSearchCriteriaButton.Click += new System.EventHandler(this.ResetSearchCriteriaButton_Click);
            // 
            // TextTextBox
            // 
            this.TextTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TextTextBox.Location = new System.Drawing.Point(198, 60);
            this.TextTextBox.Name = "TextTextBox";
            this.focusProvider1.SetShowFocus(this.TextTextBox, true);
            this.TextTextBox.Size = new System.Drawing.Size(336, 20);
            this.TextTextBox.TabIndex = 3;
            this.TextTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SenderTextBox_KeyUp);
            // 
            // TextLabel
            // 
            this.TextLabel.AutoSize = true;
            this.TextLabel.Location = new System.Drawing.Point(195, 44);
            this.TextLabel.Name = "TextLabel";
            this.TextLabel.Size = new System.Drawing.Size(31, 13);
            this.TextLabel.TabIndex = 12;
            this.TextLabel.Text = "Text:";
            // 
            // SearchButton
            // 
            this.SearchButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SearchButton.Location = new System.Drawing.Point(543, 60);
            this.SearchButton.Name = "SearchButton";
            this.SearchButton.Size = new System.Drawing.Size(93, 59);
            this.SearchButton.TabIndex = 11;
            this.SearchButton.Text = "Search";
            this.SearchButton.Click += new System.EventHandler(this.SearchButton_Click);
            // 
            // ReceiveDateLabel
            // 
            this.ReceiveDateLabel.AutoSize = true;
            this.ReceiveDateLabel.Location = new System.Drawing.Point(7, 44);
            this.ReceiveDateLabel.Name = "ReceiveDateLabel";
            this.ReceiveDateLabel.Size = new System.Drawing.Size(74, 13);
            this.ReceiveDateLabel.TabIndex = 7;
            this.ReceiveDateLabel.Text = "Receive date:";
            // 
            // ReceiveDateTimePicker
            // 
            this.ReceiveDateTimePicker.Checked = false;
            this.ReceiveDateTimePicker.CustomFormat = "dd.MM.yyyy";
            this.ReceiveDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.ReceiveDateTimePicker.Location = new System.Drawing.Point(10, 60);
            this.ReceiveDateTimePicker.MinDate = new System.DateTime(1980, 1, 1, 0, 0, 0, 0);
            this.ReceiveDateTimePicker.Name = "ReceiveDateTimePicker";
            this.ReceiveDateTimePicker.ShowCheckBox = true;
            this.focusProvider1.SetShowFocus(this.ReceiveDateTimePicker, true);
            this.ReceiveDateTimePicker.Size = new System.Drawing.Size(173, 20);
            this.ReceiveDateTimePicker.TabIndex = 7;
            this.ReceiveDateTimePicker.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SenderTextBox_KeyUp);
            // 
            // LoadTimer
            // 
            this.LoadTimer.Interval = 200;
            this.LoadTimer.Enabled = true;
            this.LoadTimer.Tick += LoadTimer_Tick;
            // 
            // WhatsAppControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.MessageSplitContainer);
            this.Controls.Add(this.DownloadButton);
            this.Controls.Add(this.MessagesCountLabel);
            this.Controls.Add(this.SearchTaskbox);
            this.Name = "WhatsAppControl";
            this.Size = new System.Drawing.Size(649, 435);
            this.Load += new System.EventHandler(this.WhatsAppControl_Load);
            this.DownloadContextMenuStrip.ResumeLayout(false);
            this.MessageSplitContainer.Panel1.ResumeLayout(false);
            this.MessageSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.MessageSplitContainer)).EndInit();
            this.MessageSplitContainer.ResumeLayout(false);
            this.TreeContextMenuStrip.ResumeLayout(false);
            this.SearchTaskbox.ResumeLayout(false);
            this.SearchTaskbox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
