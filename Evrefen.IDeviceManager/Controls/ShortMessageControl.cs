/*
 * Shows the SMS or iMessage conversations of the connected device in a WinForms control. A tree on
 * the left has one root node, contact nodes that group address nodes, and address nodes without a
 * contact; a virtual speech-bubble list on the right shows the selected conversation's messages,
 * and the control also offers search, export to text or CSV, attachment saving and deletion.
 * GetMessages runs on the UI thread: it copies the search fields into a MessageTransferContainer,
 * GetMessagesAsync builds the tree through AsyncExecution, and GetMessagesAsyncFinished attaches
 * the tree and the new combo entries. Selecting an address node loads its details the same way
 * into a shared array, which RetrieveVirtualItem reads by index. Export runs from the menu
 * handlers through both Export overloads, ExportAsync and CreateFile, and ends in
 * ExportAsyncFinished, while InAction enables or disables the inputs around each of these steps.
 */
namespace Evrefen.IDeviceManager.Controls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
    using Evrefen.Common;
    using Evrefen.Controls;
    using Evrefen.Controls.Provider;
    using Evrefen.Controls.SpeechBubble;
    using Evrefen.Controls.ThemedControls;
    using Evrefen.Controls.Forms.Themes;
    using Evrefen.IDeviceLib;
    using Evrefen.IDeviceLib.Data;
    using Limitation;
    using LumiSoft.Net.Mime.vCard;
    using Resources;
    using Trace = Evrefen.Common.Trace;
    using Application = System.Windows.Forms.Application;

    [Limitation]
    public class ShortMessageControl : BaseUserControl
    {
        /// <summary>
        /// The node under the pointer at the last mouse click in the tree, or null when the click
        /// hit empty space. Only SMSTreeView_MouseClick sets it, so selecting with the keyboard
        /// does not change what the export menus and Delete act on.
        /// </summary>
        private TreeNode _selectedTreeNode;
        /// <summary>
        /// Either SMS or iMessage, because the constructor maps any other ListType to SMS. Together
        /// with the device capabilities it decides DeviceSupported, and it also picks the search
        /// MessageType and the tracking view name.
        /// </summary>
        private readonly ListType _listType;
        /// <summary>
        /// Set only when a detail load finishes, so while a load is running it still refers to the
        /// previously shown conversation. RetrieveVirtualItem reads its IsIMessage flag to choose
        /// the outgoing bubble colors.
        /// </summary>
        private IShortMessage _selectedShortMessage;
        /// <summary>
        /// Backing store of the virtual bubble list: list item i is element i of this array. The
        /// array is replaced by every finished detail load and every sort. Its elements are set to
        /// null on a new selection and on disconnect, so any bubble requested after that produces
        /// no item.
        /// </summary>
        private IShortMessageDetail[] _messageDetailsOfSelectedShortMessage;
        /// <summary>
        /// Direction of the last date sort. The parameterless constructor starts it at Ascending.
        /// The other constructor leaves the default SortOrder.None, so there the first header click
        /// takes the else branch of SpeechBubbleListControl_ColumnClick and sorts ascending.
        /// </summary>
        private SortOrder _sortDirection;

        private IContainer components;
        private GlassButton DownloadButton;
        private System.Windows.Forms.SplitContainer MessageSplitContainer;
        private System.Windows.Forms.TreeView SMSTreeView;
        private TaskboxSpecial SearchTaskbox;
        private System.Windows.Forms.TextBox TextTextBox;
        private System.Windows.Forms.Label TextLabel;
        private System.Windows.Forms.CheckBox ReadCheckBox;
        private GlassButton SearchButton;
        private System.Windows.Forms.Label ReceiveDateLabel;
        private System.Windows.Forms.DateTimePicker ReceiveDateTimePicker;
        private System.Windows.Forms.Label FromLabel;
        private System.Windows.Forms.Label MessagesCountLabel;
        private System.Windows.Forms.ImageList TreeImageList;
        private System.Windows.Forms.SaveFileDialog DownloadFileDialog;
        private System.Windows.Forms.FolderBrowserDialog DownloadDialog;
        private System.Windows.Forms.ContextMenuStrip TreeContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem DownloadToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator SeperatorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CollapseAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DeleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem RefreshToolStripMenuItem;
        private System.Windows.Forms.Label ContactLabel;
        private System.Windows.Forms.ComboBox ContactComboBox;
        private System.Windows.Forms.ComboBox NumbersComboBox;
        private FocusProvider focusProvider1;
        private GlassButton ResetSearchCriteriaButton;
        private SpeechBubbleListControl SpeechBubbleListControl;
        private System.Windows.Forms.ToolStripMenuItem TextExportMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CSVExportMenuItem;
        private System.Windows.Forms.ContextMenuStrip DownloadContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem TextExportDLButtonMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CSVExportDLButtonMenuItem;
        private System.Windows.Forms.Timer LoadTimer;
        private System.Windows.Forms.ToolStripMenuItem OneFilePerMessageMenuItem;
        private System.Windows.Forms.ToolStripMenuItem AllInOneFileMenuItem;
        private System.Windows.Forms.ToolStripMenuItem OneFilePerMessageMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem AllInOneFileMenuItem2;

        /// <summary>
        /// Builds only the child controls. It wires no device, culture or theme events and does not
        /// subscribe RetrieveVirtualItem, so this instance's bubble list gets no items, and
        /// _listType keeps its default value.
        /// </summary>
        public ShortMessageControl()
        {
            this._sortDirection = SortOrder.Ascending;
            this.InitializeComponent();

            // InitializeComponent leaves VirtualMode false. It is switched on here with a size of
            // zero, so the list starts without bubbles.
            this.SpeechBubbleListControl.VirtualListSize = 0;
            this.SpeechBubbleListControl.VirtualMode = true;
        }

        /// <summary>
        /// Initializes a new instance of the ShortMessageControl class
        /// </summary>
        public ShortMessageControl(Frame frame, ListType listType)
            : base(frame, ListType.SMS)
        {
            // The base class always receives ListType.SMS, so only _listType tells iMessage apart.
            // Any list type other than the two message kinds falls back to SMS.
            if (listType == ListType.SMS || listType == ListType.iMessage)
            {
                this._listType = listType;
            }
            else
            {
                this._listType = ListType.SMS;
            }

            this.InitializeComponent();

            // The handler builds each bubble from _messageDetailsOfSelectedShortMessage. While
            // VirtualListSize is 0 no item is requested; the first request comes after a detail
            // load sets the size.
            this.SpeechBubbleListControl.RetrieveVirtualItem += this.SpeechBubbleListControl_RetrieveVirtualItem;

            this.SpeechBubbleListControl.VirtualListSize = 0;
            this.SpeechBubbleListControl.VirtualMode = true;

            frame.CultureChanged += this.Frame_CultureChanged;
            ThemeManager.SchemeChanged += this.ThemeManager_SchemeChanged;

            this.Frame.Device.Connected                 += this.Frame_IPhoneConnected;
            this.Frame.Device.Disconnected              += this.Frame_IPhoneDisconnected;
            // Both handlers are called once with a null sender, which applies the localized texts
            // and the theme color at once. The null sender keeps Frame_CultureChanged from
            // starting a message load before the control has loaded.
            this.Frame_CultureChanged(null, EventArgs.Empty);
            this.ThemeManager_SchemeChanged(null, EventArgs.Empty);
        }

        /// <summary>
        /// Holds the values the worker methods need, so they read the frame and the search criteria
        /// from the container and not from the controls.
        /// </summary>
        private class TransferContainerBase
        {
            public Frame Frame { get; set; }

            public ShortMessageSearchCriterias SearchCriteria { get; set; }
        }

        /// <summary>
        /// Carries a load request into GetMessagesAsync and its side results back. The worker
        /// appends newly seen raw addresses and contact names to the two lists, and
        /// GetMessagesAsyncFinished merges them into the combo boxes. Reload is cleared after the
        /// first person lookup that is not skipped.
        /// </summary>
        private class MessageTransferContainer : TransferContainerBase
        {
            private List<string> _phoneNumbers;

            private List<string> _personNames;

            public bool Reload { get; set; }

            public string FilteredPersonName { get; set; }

            public string FilteredPhoneNumber { get; set; }

            /// <summary>
            /// Both lists are created on first access, so a container built without items returns
            /// an empty list and never null.
            /// </summary>
            public List<string> PhoneNumbers => this._phoneNumbers ?? (this._phoneNumbers = new List<string>());

            public List<string> PersonNames => this._personNames ?? (this._personNames = new List<string>());
        }

        /// <summary>
        /// Describes one conversation to export: the message whose details are read, the folder to
        /// write into, the name printed in the files, and the format chosen in the menu.
        /// </summary>
        private class ExportTransferContainer : TransferContainerBase
        {
            public IShortMessage ShortMessage { get; set; }

            public string PersonName { get; set; }

            public string DestinationPath { get; set; }

            public MessageExportFormat ExportFormat { get; set; }
        }

        /// <summary>
        /// Runs when the control is loaded. It prepares the filter controls and the Delete item,
        /// then hands the first message load to the first LoadTimer tick instead of loading here.
        /// </summary>
        private void ShortMessageControl_Load(object sender, EventArgs e)
        {
            this.OnHideInfoStrip(e);
            // ContactComboBox is a DropDownList, so no text can be typed into it, and this empty
            // entry is the only way to choose "no contact filter". It is added before any names
            // exist, so GetMessages copies it into the container's PersonNames.
            this.ContactComboBox.Items.Add(string.Empty);
            this.SearchTaskbox.IsExpanded = false;

            // Delete is hidden while the WhatsApp backup is accessible. SMSTreeView_MouseClick
            // sets the visibility of the same item, index 1 of the tree menu, again on every
            // click.
            this.DeleteToolStripMenuItem.Visible = !this.Frame.Device.WhatsApp.IsBackupAccessible;

            this.DownloadButton.Enabled = this.DeviceSupported;

            // LoadTimer_Tick stops the timer on its first tick, so starting it here leads to
            // exactly one tick.
            this.LoadTimer.Start();

#pragma warning disable CS0618
            // Reports a screen view and a "Screen loaded" event under the name of the active list
            // type.
            if (this._listType == ListType.SMS)
            {
                GoogleAnalytics.EasyTracker.GetTracker().SendView("SMS");
                GoogleAnalytics.EasyTracker.GetTracker().SendEvent("Screen loaded", "SMS", null, 0);
            }
            else
            {
                GoogleAnalytics.EasyTracker.GetTracker().SendView("iMessage");
                GoogleAnalytics.EasyTracker.GetTracker().SendEvent("Screen loaded", "iMessage", null, 0);
            }
#pragma warning restore CS0612
        }

        /// <summary>
        /// The timer is stopped first so the tick does not repeat. CreateBackupIfNeeded from the
        /// base class gets a callback that loads with reload, and a load without reload follows
        /// directly after it.
        /// </summary>
        private void LoadTimer_Tick(object sender, EventArgs e)
        {
            this.LoadTimer.Stop();
            this.CreateBackupIfNeeded(() => this.GetMessages(true));
            this.GetMessages(false);
        }

        /// <summary>
        /// Starts loading the conversation tree for the current search fields. The reload flag
        /// reaches only the first person lookup of the worker. The method clears the tree, disables
        /// the inputs and hands a MessageTransferContainer to GetMessagesAsync;
        /// GetMessagesAsyncFinished restores the tree, the combo entries and the enabled state.
        /// </summary>
        private void GetMessages(bool reload)
        {
            // The method reads and changes controls, so a call from another thread is run again on
            // the UI thread through Invoke. Invoke blocks the caller until that call has finished.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<bool>(this.GetMessages), reload);
                return;
            }

            try
            {
                // The tree can be used only when the device is connected and supports the message
                // kind this control shows.
                this.SMSTreeView.Enabled = this.Frame.Device.IsConnected && this.DeviceSupported;

                // The selection is dropped because the nodes and the message it points to are
                // about to be cleared from the tree.
                this._selectedShortMessage = null;
                this._selectedTreeNode = null;

                // An unsupported device gets a notice and then InAction(true, true), which
                // disables the inputs and clears the tree. Because DeviceSupported is false,
                // InAction also keeps the default cursor.
                if (!this.DeviceSupported)
                {
                    MessageBox.Show(
                            this,
                            Strings.ERROR_NotSupportedFromDevice,
                            Strings.Info,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Asterisk);
                    this.InAction(true, true);
                    return;
                }

                // When the device is not connected, nothing is loaded and the inputs keep their
                // current state.
                if (this.Frame.Device.IsConnected)
                {
                    this.Cursor = Cursors.WaitCursor;

                    // Disables the inputs and clears the tree and the count label before the new
                    // tree is built. GetMessagesAsyncFinished enables them again when the load
                    // ends.
                    this.InAction(true, true);
                    // Messages are read only from a jailbroken device or from an existing backup.
                    // In any other case no load starts and the inputs stay disabled.
                    if (this.Frame.Device.IsJailbreak || this.Frame.Device.HasBackup)
                    {
                        // When the message store cannot be opened, an encrypted backup gets its
                        // own notice. Otherwise, if the backup is not working, the temporary
                        // database copy is deleted and an error is shown. Either way the method
                        // returns without calling InAction(false, ...), so the inputs remain
                        // disabled.
                        if (!this.Frame.Device.ShortMessage.IsAccessible)
                        {
                            if (this.Frame.Device.ShortMessage.IsBackupMode && this.Frame.Device.Backup != null && this.Frame.Device.Backup.IsEncrypted)
                            {
                                MessageBox.Show(this, Strings.BackupIsEncryptedNotPossibleShowContent, Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            else if (!this.Frame.Device.IsBackupWorking)
                            {
                                this.DeleteTempFile(this.Frame.Device.ShortMessage.CopyOfDatabaseFile);
                                MessageBox.Show(this, Strings.CouldNotConnectToDatabase, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }

                            return;
                        }

                        this.OnLoading(new EventArgs<string>(Strings.LoadingFiles));
                        this.OnDownloading(new EventArgs<string>(Strings.LoadingFiles));

                        // The container copies the search fields and the current combo entries.
                        // The worker adds only entries that are not yet in these lists, so names
                        // and numbers found by earlier loads are not added twice.
                        var transferContainer = new MessageTransferContainer
                        {
                            Frame = this.Frame,
                            Reload = reload,
                            SearchCriteria = this.SearchCriteria,
                            FilteredPersonName = this.ContactComboBox.Text,
                            FilteredPhoneNumber = this.NumbersComboBox.Text
                        };

                        foreach (var pn in this.ContactComboBox.Items)
                        {
                            transferContainer.PersonNames.Add(pn.ToString());
                        }

                        foreach (var pn in this.NumbersComboBox.Items)
                        {
                            transferContainer.PhoneNumbers.Add(pn.ToString());
                        }

                        // Starts the worker with GetMessagesAsyncFinished as its completion step.
                        // That step attaches the tree and also resets the wait cursor set above.
                        AsyncExecution.Execute<MessageTransferContainer, TreeNode>(this.GetMessagesAsync, transferContainer, this.GetMessagesAsyncFinished);

                        // Paired with EndUpdate and ResumeLayout in the finally block of
                        // GetMessagesAsyncFinished. That block runs even when the load fails.
                        this.SMSTreeView.SuspendLayout();
                        this.SMSTreeView.BeginUpdate();

                        // Empties the bubble list so messages of the previous selection are not
                        // shown next to the new tree.
                        this.ClearSpeechBubble();
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure while preparing the load is only traced. Inputs that InAction has
                // already disabled stay disabled.
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }

        /// <summary>
        /// On connect the control is enabled and loads with reload. When the device lacks a
        /// jailbreak or lacks a backup, CreateBackupIfNeeded first gets a callback that reloads;
        /// GetMessages(true) then runs in every case.
        /// </summary>
        private void Frame_IPhoneConnected(object sender, ConnectEventArgs args)
        {
            this.OnHideInfoStrip(args);
            if (!this.Frame.Device.IsJailbreak || !this.Frame.Device.HasBackup)
            {
                this.Enabled = true;
                this.CreateBackupIfNeeded(() => this.GetMessages(true));
            }

            this.GetMessages(true);
            this.Enabled = true;
        }

        /// <summary>
        /// Forgets the selected conversation and its details so no bubble reads data of the
        /// disconnected device. It then disables the whole control until the next connect.
        /// </summary>
        private void Frame_IPhoneDisconnected(object sender, ConnectEventArgs args)
        {
            this._selectedShortMessage = null;
            if (this._messageDetailsOfSelectedShortMessage != null)
            {
                // Setting the elements to null first makes RetrieveVirtualItem return without an
                // item for any index still requested while the array is being dropped.
                Array.Clear(this._messageDetailsOfSelectedShortMessage, 0, this._messageDetailsOfSelectedShortMessage.Length);
            }

            this._messageDetailsOfSelectedShortMessage = null;
            this.Enabled = false;
        }

        private void ThemeManager_SchemeChanged(object sender, EventArgs e)
        {
            // Keeps the count label in the header text color of the current theme scheme.
            this.MessagesCountLabel.ForeColor = ThemeManager.ColorSettings.HeaderTextColor;
        }

        /// <summary>
        /// A new set of criteria is built from the fields on every read. Example: with the date
        /// picker unchecked, ReadCheckBox indeterminate and an empty number field, the result has
        /// ReceivedDate null, Read null and FromPhoneNumber "", with MessageType taken from
        /// _listType. A checked picker adds only the date part of its value.
        /// </summary>
        private ShortMessageSearchCriterias SearchCriteria =>
            new ShortMessageSearchCriterias
            {
                ReceivedDate = this.ReceiveDateTimePicker.Checked ? (DateTime?)this.ReceiveDateTimePicker.Value.Date : null,
                FromPhoneNumber = this.NumbersComboBox.Text,
                Text = this.TextTextBox.Text,
                Read = this.ReadCheckBox.CheckState == CheckState.Indeterminate ? (bool?)null : this.ReadCheckBox.Checked,
                MessageType = this._listType == ListType.SMS ? MessageType.SMS : MessageType.IMessage
            };

        /// <summary>
        /// True only when the device supports the kind of message this control shows. When it is
        /// false, GetMessages shows a notice and InAction keeps every input disabled.
        /// </summary>
        private bool DeviceSupported =>
            (this.Frame.Device.SupportsSMS && this._listType == ListType.SMS) || (this.Frame.Device.SupportsiMessage && this._listType == ListType.iMessage);

        /// <summary>
        /// Applies all localized texts again. A non-null sender means a real culture change, and
        /// then the tree is reloaded without reload, so node texts built from resource strings use
        /// the new culture.
        /// </summary>
        private void Frame_CultureChanged(object sender, EventArgs e)
        {
            this.TextLabel.Text = Strings.Text;
            this.SearchTaskbox.HeaderText = Strings.MessageSearch;
            this.FromLabel.Text = Strings.Sender;
            this.TextLabel.Text = Strings.MessageTextPhrase;
            this.ContactLabel.Text = Strings.Contact;
            this.ReadCheckBox.Text = Strings.Read;
            this.ReceiveDateLabel.Text = Strings.ReceiveDate;
            this.SearchButton.Text = "» " + Strings.Search + " »";
            this.DownloadButton.Text = "» " + Strings.Download + " »";
            this.ResetSearchCriteriaButton.Text = Strings.Reset;

            this.DownloadDialog.Description = Strings.ExportFolderBrowserDialogDesc;

            this.DownloadFileDialog.Filter = Strings.TxtFileFilter;

            this.RefreshToolStripMenuItem.Text = Strings.Refresh;
            this.DownloadToolStripMenuItem.Text = Strings.Download;
            this.TextExportMenuItem.Text = Strings.TXTFile;
            this.CSVExportMenuItem.Text = Strings.CSVFile;
            this.TextExportDLButtonMenuItem.Text = Strings.TXTFile;
            this.OneFilePerMessageMenuItem.Text = Strings.TXTFileOnePerFile;
            this.AllInOneFileMenuItem.Text = Strings.TXTFileAllInOneFile;
            this.OneFilePerMessageMenuItem2.Text = Strings.TXTFileOnePerFile;
            this.AllInOneFileMenuItem2.Text = Strings.TXTFileAllInOneFile;
            this.CSVExportDLButtonMenuItem.Text = Strings.CSVFile;
            this.CollapseAllToolStripMenuItem.Text = Strings.CollapseAll;
            this.DeleteToolStripMenuItem.Text = Strings.DeleteFolder;

            this.SpeechBubbleListControl.SortHeaderText = Strings.DateTime;

            if (sender != null)
            {
                this.GetMessages(false);
            }

            // Counts the direct children of the root node, that is the contact nodes and the
            // address nodes without a contact, or 0 when the tree is empty.
            this.MessagesCountLabel.Text = Strings.FilesCount.FormatPlaceHolders(this.SMSTreeView.GetNodeCount(false) == 0 ? 0 : this.SMSTreeView.Nodes[0].GetNodeCount(false));
        }

        /// <summary>
        /// Loads the details of the selected address node. The previous details are set to null
        /// first. The root node (no parent) and contact nodes (int Tag) stop here, so after such a
        /// selection the old bubbles have nothing left to show.
        /// </summary>
        private void SMSTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (this._messageDetailsOfSelectedShortMessage != null)
            {
                Array.Clear(this._messageDetailsOfSelectedShortMessage, 0, this._messageDetailsOfSelectedShortMessage.Length);
            }

            if (e?.Node?.Parent == null)
            {
                return;
            }

            if (!(e.Node.Tag is IShortMessage))
            {
                return;
            }

            // The wait cursor is reset in GetMessageDetailsAsyncFinished and again in
            // RetrieveVirtualItem.
            this.Cursor = Cursors.WaitCursor;

            var source = (IShortMessage)e.Node.Tag;

            this.ClearSpeechBubble();

            this.SpeechBubbleListControl.Visible =true;
            // Passes the current search criteria, so the text, date and read filters also limit
            // the details that are shown. The selected message and the details array change only
            // when the load finishes.
            AsyncExecution.Execute<IShortMessage, ShortMessageSearchCriterias, Frame, IShortMessageDetail[]>(this.GetMessageDetailsAsync, source, this.SearchCriteria, this.Frame, this.GetMessageDetailsAsyncFinished);
        }

        private void DownloadButton_Click(object sender, EventArgs e)
        {
            // Opens the export menu just below the button, near its left edge. Its items call the
            // same handlers as the matching items of the tree context menu.
            this.DownloadContextMenuStrip.Show(this.DownloadButton, 20, this.DownloadButton.Height - 5);
        }

        private void TextExportMenuItem_Click(object sender, EventArgs e)
        {
            // Uses the last clicked node, or the root when no node was clicked and the tree is not
            // empty, and writes one text file per message. With no click and an empty tree the
            // node is null and Export returns at once.
            this.Export(this._selectedTreeNode == null && this.SMSTreeView.Nodes.Count > 0 ? this.SMSTreeView.Nodes[0] : this._selectedTreeNode, MessageExportFormat.TXT);
        }

        private void TextExportAllInOneFileMenuItem_Click(object sender, EventArgs e)
        {
            // Same node choice as TextExportMenuItem_Click, but all messages of a conversation are
            // appended to one text file.
            this.Export(this._selectedTreeNode == null && this.SMSTreeView.Nodes.Count > 0 ? this.SMSTreeView.Nodes[0] : this._selectedTreeNode, MessageExportFormat.TXTAllInOne);
        }

        private void CSVExportMenuItem_Click(object sender, EventArgs e)
        {
            // Same node choice, but each conversation is written as rows of one CSV file.
            this.Export(this._selectedTreeNode == null && this.SMSTreeView.Nodes.Count > 0 ? this.SMSTreeView.Nodes[0] : this._selectedTreeNode, MessageExportFormat.CSV);
        }

        private void DeleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Deletes the node last clicked in the tree. Without a clicked node, Delete returns at
            // once.
            this.Delete(this._selectedTreeNode);
        }

        private void CollapseAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.SMSTreeView.CollapseAll();
        }

        private void SMSTreeView_MouseClick(object sender, MouseEventArgs e)
        {
            // Stores the node under the pointer for the context menu. Item 1 of
            // TreeContextMenuStrip is Delete, so Delete is shown only for a right click on a node
            // other than the first visible one; the count check keeps the index valid.
            this._selectedTreeNode = this.SMSTreeView.GetNodeAt(e.Location);
            if (this.TreeContextMenuStrip.Items.Count > 2)
            {
                this.TreeContextMenuStrip.Items[1].Visible = e.Button == MouseButtons.Right && this._selectedTreeNode != this.SMSTreeView.TopNode;
            }
        }

        /// <summary>
        /// Handles both Expanded and Collapsed and moves the search box under the split panel. With
        /// the sizes from InitializeComponent (height 435, button 34, search box 169), size is
        /// 435-34-20-169+5 = 217. Expanded, the panel is 217 high and the box top is 20+217-14 =
        /// 223. Collapsed, the panel is 217+169-43 = 343 high and the box top is 435-34-43-7 = 351.
        /// </summary>
        private void SearchTaskbox_Expanded(object sender, EventArgs e)
        {
            var size = this.Height - this.DownloadButton.Height - 20 - this.SearchTaskbox.Height + 5;
            if (this.SearchTaskbox.IsExpanded)
            {
                this.NumbersComboBox.Focus();
                this.MessageSplitContainer.Height = size;
                this.SearchTaskbox.Top = this.MessageSplitContainer.Top + size - 14;
            }
            else
            {
                this.MessageSplitContainer.Height = size + this.SearchTaskbox.Height - 43;
                this.SearchTaskbox.Top = this.Height - this.DownloadButton.Height - 43 - 7;
            }

            // The search button is visible only while the search fields are shown.
            this.SearchButton.Visible = this.SearchTaskbox.IsExpanded;
        }

        private void SearchButton_Click(object sender, EventArgs e)
        {
            this.GetMessages(false);
        }

        /// <summary>
        /// KeyUp handler shared by all search fields. Return starts a search without reload.
        /// </summary>
        private void SenderTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Return)
            {
                this.SearchButton_Click(sender, e);
            }
        }

        private void RefreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.GetMessages(true);
        }

        /// <summary>
        /// Sets every filter back to "no limit" (empty texts, indeterminate read state, unchecked
        /// date) and loads with reload, so the tree shows all conversations again.
        /// </summary>
        private void ResetSearchCriteriaButton_Click(object sender, EventArgs e)
        {
            this.ContactComboBox.Text = null;
            this.NumbersComboBox.Text = null;
            this.TextTextBox.Text = null;
            this.ReadCheckBox.CheckState = CheckState.Indeterminate;
            this.ReceiveDateTimePicker.Checked = false;
            this.GetMessages(true);
        }

        private void SMSTreeView_KeyDown(object sender, KeyEventArgs e)
        {
            // F5 in the tree refreshes with reload, like the Refresh menu item.
            if (e.KeyCode == Keys.F5)
            {
                this.RefreshToolStripMenuItem_Click(sender, e);
            }
        }

        private void SMSTreeView_MouseHover(object sender, EventArgs e)
        {
            // Focusing the tree on hover lets key presses such as F5 reach it without a click
            // first.
            this.SMSTreeView.Focus();
        }

        /// <summary>
        /// Turns one node into the list of nodes to export. An address node (IShortMessage Tag) is
        /// exported alone. For the root or a contact node its direct children are taken, and each
        /// one is charged against the export limit first; the loop stops once no export is left. If
        /// each Subtract lowers the count by one, 2 remaining exports and 5 children queue 2
        /// children.
        /// </summary>
        private void Export(TreeNode node, MessageExportFormat exportFormat)
        {
            if (node?.Tag == null)
            {
                return;
            }

            try
            {
                // The limit is checked once before anything is queued. If it has been reached, the
                // export ends here.
                if (this.IsLimitReached(LimitationType.Export, this.GetType(), true))
                {
                    return;
                }

                // This method does not reset the wait cursor. InAction(false, false) in
                // ExportAsyncFinished sets it back to the default.
                this.Cursor = Cursors.WaitCursor;

                var nodesToProcess = new List<TreeNode>();

                if (node.Tag is IShortMessage)
                {
                    nodesToProcess.Add(node);
                }
                else
                {
                    foreach (TreeNode tn in node.Nodes)
                    {
                        if (this.GetLimitProvider(LimitationType.Export) != null)
                        {
                            if (this.GetLimit(LimitationType.Export, this.GetType()).AvailableCount == 0)
                            {
                                break;
                            }

                            this.GetLimitProvider(LimitationType.Export).Subtract(this.GetType());
                        }

                        nodesToProcess.Add(tn);
                    }
                }

                this.Export(nodesToProcess, exportFormat);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex);
            }
        }

        /// <summary>
        /// Asks for a target folder once and builds one ExportTransferContainer per conversation. A
        /// node with an int Tag contributes each of its address children, placed in a subfolder
        /// named after the text before '('. A single address node uses the contact's display name
        /// from the device, or the node text. Cancelling the folder dialog returns with nothing
        /// queued and no completion shown.
        /// </summary>
        private void Export(IEnumerable<TreeNode> nodes, MessageExportFormat exportFormat)
        {
            if (nodes == null)
            {
                this.ExportAsyncFinished(null);
                return;
            }

            var transferContainers = new List<ExportTransferContainer>();

            // True until the folder dialog has been shown. It is cleared at the first node that
            // needs a folder, so later nodes reuse the same SelectedPath.
            var alreadyAsked = true;
            foreach (var n in nodes)
            {
                if (n.Tag is int)
                {
                    if (alreadyAsked && this.DownloadDialog.ShowDialog(this) == DialogResult.Cancel)
                    {
                        return;
                    }

                    alreadyAsked = false;
                    foreach (TreeNode messageNode in n.Nodes)
                    {
                        if (messageNode.Tag is IShortMessage)
                        {
                            // Contact node texts have the form "Name  (3 Messages)", so the part
                            // before '(' is the name including its two trailing spaces, for
                            // example "Contact A  ". A text without '(' makes Substring throw, and
                            // the catch in Export(TreeNode) then ends the export.
                            var personName = n.Text.Substring(0, n.Text.IndexOf('('));

                            var destinationPath = CreateExportPath(this.DownloadDialog.SelectedPath, personName);

                            this.OnDownloading(new EventArgs<string>(messageNode.Text));
                            transferContainers.Add(new ExportTransferContainer
                                                   {
                                                       ShortMessage = (IShortMessage)messageNode.Tag,
                                                       DestinationPath = destinationPath,
                                                       ExportFormat = exportFormat,
                                                       PersonName = personName,
                                                       Frame = this.Frame,
                                                       SearchCriteria = this.SearchCriteria
                                                   });
                            // After each queued message the remaining export count is checked, and
                            // this contact's loop stops at zero. Nothing is subtracted here;
                            // ExportAsync charges one export per finished container.
                            if (this.GetLimitProvider(LimitationType.Export) != null)
                            {
                                if (this.GetLimit(LimitationType.Export, this.GetType()).AvailableCount == 0)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
                else if (n.Tag is IShortMessage)
                {
                    if (alreadyAsked && this.DownloadDialog.ShowDialog(this) == DialogResult.Cancel)
                    {
                        return;
                    }

                    alreadyAsked = false;
                    // The lookup passes reload false. When no contact name is found, the node text
                    // is used instead, that is the normalized address followed by the message
                    // count, and it also names the subfolder.
                    var personName = this.Frame.Device.ShortMessage.GetPersonByShortMessage((IShortMessage)n.Tag, false)?.Item1.ConcatedDisplayName;
                    if (personName.IsNullOrTrimmedEmpty())
                    {
                        personName = n.Text;
                    }

                    var destinationPath = CreateExportPath(this.DownloadDialog.SelectedPath, personName);

                    this.OnDownloading(new EventArgs<string>(n.Text));
                    transferContainers.Add(new ExportTransferContainer
                                           {
                                               ShortMessage = (IShortMessage)n.Tag,
                                               DestinationPath = destinationPath,
                                               ExportFormat = exportFormat,
                                               PersonName = personName,
                                               Frame = this.Frame,
                                               SearchCriteria = this.SearchCriteria
                                           });
                }
            }

            // With nothing queued, because every node was skipped or the limit was already zero,
            // the failure dialog is shown at once.
            if (transferContainers.Count > 0)
            {
                AsyncExecution.Execute<IEnumerable<ExportTransferContainer>, bool>(this.ExportAsync, transferContainers, this.ExportAsyncFinished);
            }
            else
            {
                this.ExportAsyncFinished(null);
            }
        }

        /// <summary>
        /// Exports the queued conversations one after another. Result starts true and turns false
        /// when any message or conversation fails, while the loop goes on with the rest. An
        /// exception outside the loop goes to result.Exception. A container without a message or
        /// without search criteria ends the whole run early and returns the result so far.
        /// </summary>
        private AsyncResult<IEnumerable<ExportTransferContainer>, bool> ExportAsync(IEnumerable<ExportTransferContainer> argument)
        {
            var result = new AsyncResult<IEnumerable<ExportTransferContainer>, bool> { Argument = argument };
            try
            {
                if (argument == null)
                {
                    return result;
                }

                result.Result = true;
                Trace.WriteLine(null, TraceLevel.Info, "Export short messages ->");
                var exportCulture = this.Frame.UserSettings.CultureUIInfo;

                foreach (var container in argument)
                {
                    if (container?.ShortMessage == null || container.SearchCriteria == null)
                    {
                        return result;
                    }

                    var messageType = container.ShortMessage.IsIMessage ? "iMessage" : "SMS";
                    try
                    {
                        // The details are read again with the stored criteria, so the export
                        // follows the search filters that were set when the export started.
                        var messageDetails = container.Frame.Device.ShortMessage.GetShortMessageDetails(container.ShortMessage, container.SearchCriteria);
                        Trace.WriteLine(null, TraceLevel.Verbose, $"Export {messageType} with {messageDetails.Length} messages of {container.ShortMessage.Address}");

                        for (var index = 0; index < messageDetails.Length; index++)
                        {
                            IShortMessageDetail messageDetail = null;
                            try
                            {
                                messageDetail = messageDetails[index];
                                if (messageDetail == null)
                                {
                                    Trace.WriteLine(null, TraceLevel.Verbose, $"Messages {index} is null");
                                    continue;
                                }

                                // Progress is reported per message as index+1 of the
                                // conversation's count, for example 1/40 up to 40/40, with the
                                // address and the message date as text.
                                this.OnUploadDownloadProgress(new EventArgs<string, ProgressEventArgs>("{0}: {1} {2}".FormatPlaceHolders(container.ShortMessage.Address, Strings.Message, messageDetail.Date), new ProgressEventArgs(index + 1, messageDetails.Length)));
                                this.CreateFile(container.ShortMessage, messageDetail, container.PersonName, container.DestinationPath, container.ExportFormat, exportCulture);
                            }
                            catch (Exception ex)
                            {
                                Trace.WriteLine(null, TraceLevel.Error, ex, "Error in message '" + messageDetail?.Text?.Shorten(20) + "' of " + container.ShortMessage.Address);
                                result.Result = false;
                            }
                        }

                        // One export is charged for each finished conversation, even when some of
                        // its messages failed.
                        if (this.GetLimitProvider(LimitationType.Export) != null)
                        {
                            this.GetLimitProvider(LimitationType.Export).Subtract(this.GetType());
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, ex, "Error on export " + messageType + " " + container.ShortMessage.Address);
                        result.Result = false;
                    }
                }
            }
            catch (Exception ex)
            {
                result.Exception = ex;
            }

            Trace.WriteLine(null, TraceLevel.Info, "Export short messages <-");
            return result;
        }

        /// <summary>
        /// Also reached directly when nothing was queued. A null result is reported as a failure.
        /// </summary>
        private void ExportAsyncFinished(AsyncResult<IEnumerable<ExportTransferContainer>, bool> result)
        {
            // Ends the download indicator and enables the inputs again before the result dialog is
            // shown.
            this.OnDownloaded(new EventArgs<string>(null));
            this.InAction(false, false);

            // Success needs a worker that completed and no failed message. Otherwise the worker's
            // exception text, or the generic error string, is shown.
            if (result != null && result.Success && result.Result)
            {
                MessageBox.Show(this, Strings.DownloadSuccessed, Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                MessageBox.Show(this, result?.Exception?.Message ?? Strings.Error, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Joins the base folder with each extra name in order, and uses the desktop when the base
        /// is null. Example: "D:\Out" with "Contact A  " gives "D:\Out\Contact A  ". As with
        /// Path.Combine, a rooted extra name replaces everything before it.
        /// </summary>
        private static string CreateExportPath(string basePath, params string[] additionalPathNames)
        {
            var path = basePath ?? Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

            if (additionalPathNames != null && additionalPathNames.Length > 0)
            {
                path = additionalPathNames.Aggregate(path, Path.Combine);
            }


            return path;
        }

        /// <summary>
        /// Writes one message into destinationPath and saves its attachments next to it. The format
        /// picks the target: CSV appends a row to "&lt;address&gt;.csv", TXTAllInOne appends a
        /// block to "&lt;address&gt;.txt", and TXT writes a new file named after the message time.
        /// A missing message or an empty path writes nothing.
        /// </summary>
        private void CreateFile(IShortMessage message, IShortMessageDetail messageDetail, string personName, string destinationPath, MessageExportFormat exportFormat, CultureInfo exportCulture)
        {
            if (message == null || destinationPath.IsNullOrTrimmedEmpty())
            {
                return;
            }

            var normalizedPhoneNumber = message.AddressNormalized;

            string fileName;
            if (exportFormat == MessageExportFormat.CSV)
            {
                fileName = "{0}.csv".FormatPlaceHolders(normalizedPhoneNumber);
            }
            else if (exportFormat == MessageExportFormat.TXTAllInOne)
            {
                fileName = "{0}.txt".FormatPlaceHolders(normalizedPhoneNumber);
            }
            else
            {
                // The date parts are not zero-padded, so a message at 9:04:07 gives a name ending
                // in "9-4-7.txt". The hour is formatted with invariant digits.
                fileName = "{0}-{1}-{2} {3}-{4}-{5}.txt".FormatPlaceHolders(messageDetail.Date.Year, messageDetail.Date.Month, messageDetail.Date.Day, messageDetail.Date.Hour.ToString(DateTimeFormatInfo.InvariantInfo), messageDetail.Date.Minute, messageDetail.Date.Second);
            }

            fileName = fileName.ReplaceInvalidFileCharacters();

            try
            {
                destinationPath = destinationPath.ReplaceInvalidPathCharacters();
                // The folder is created when missing, so a contact's subfolder appears with its
                // first written message.
                if (!Directory.Exists(destinationPath))
                {
                    Directory.CreateDirectory(destinationPath);
                }

                // Attachments are written under their own file name into the conversation folder.
                // WriteFile opens with FileMode.Create, so a later attachment with the same name
                // replaces the earlier file. A failing attachment is only traced, and the message
                // itself is still written.
                if (messageDetail.Attachment != null && messageDetail.Attachment.Length > 0)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, string.Format("Message has {0} attachments", messageDetail.Attachment.Length));
                    foreach (var a in messageDetail.Attachment)
                    {
                        try
                        {
                            if (a == null)
                            {
                                continue;
                            }

                            if (a.FileInfo.Type == FileType.FILE && !a.FileInfo.Name.IsNullOrTrimmedEmpty())
                            {
                                var attachmentFileName = Path.GetFileName(a.FileInfo.Name);
                                if (!attachmentFileName.IsNullOrTrimmedEmpty())
                                {
                                    this.WriteFile(a, Path.Combine(destinationPath, attachmentFileName));
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteLine(null, TraceLevel.Error, ex, string.Format("Error on export attachment type:'{0}' name:'{1}", a?.FileInfo?.Type, a?.FileInfo?.Name));
                        }
                    }
                }

                destinationPath = Path.Combine(destinationPath, fileName);
                var messageType = message.IsIMessage ? "iMessage" : "SMS";
                if (exportFormat == MessageExportFormat.TXT)
                {
                    // CreateNewFileName keeps an existing file, so two messages sent in the same
                    // second end up in separate files. Encoding.Unicode writes UTF-16
                    // little-endian text with a byte order mark.
                    destinationPath = this.CreateNewFileName(destinationPath);
                    Trace.WriteLine(null, TraceLevel.Verbose, "Export " + messageType + " txt single file " + destinationPath);
                    using (var streamWriter = new StreamWriter(destinationPath, false, Encoding.Unicode))
                    {
                        streamWriter.WriteLine("{0}:\t\t{1}", Strings.DateTime, messageDetail.Date.ToString(exportCulture));
                        streamWriter.WriteLine("{0}:\t\t{1}", Strings.Type, messageDetail.Mode == MessageMode.Outgoing ? Strings.OutgoingMessage : Strings.IncomingMessage);
                        streamWriter.WriteLine("{0}:\t{1} ({2})", messageDetail.Mode == MessageMode.Outgoing ? Strings.Receiver : Strings.Sender, normalizedPhoneNumber, personName);
                        if (messageDetail.CountryCulture != null)
                        {
                            streamWriter.WriteLine("{0}:\t{1}", Strings.Country, messageDetail.CountryCulture.NativeName);
                        }

                        streamWriter.WriteLine("{0}:\t{1}", Strings.Read, messageDetail.IsRead ? Strings.Yes : Strings.No);
                        streamWriter.WriteLine("{0}:\t{1}", Strings.Message, messageDetail.Text);
                    }
                }
                else if (exportFormat == MessageExportFormat.TXTAllInOne)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "Export " + messageType + " txt all in one file " + destinationPath);
                    // Checked before the writer is opened, because the append writer creates the
                    // file. A file that already existed gets three blank lines before the next
                    // message block.
                    var preExists = File.Exists(destinationPath);
                    using (var streamWriter = new StreamWriter(destinationPath, true, Encoding.Unicode))
                    {
                        if (preExists)
                        {
                            streamWriter.WriteLine();
                            streamWriter.WriteLine();
                            streamWriter.WriteLine();
                        }

                        streamWriter.WriteLine("{0}:\t\t{1}", Strings.DateTime, messageDetail.Date.ToString(exportCulture));
                        streamWriter.WriteLine("{0}:\t\t{1}", Strings.Type, messageDetail.Mode == MessageMode.Outgoing ? Strings.OutgoingMessage : Strings.IncomingMessage);
                        streamWriter.WriteLine("{0}:\t{1} ({2})", messageDetail.Mode == MessageMode.Outgoing ? Strings.Receiver : Strings.Sender, normalizedPhoneNumber, personName);
                        if (messageDetail.CountryCulture != null)
                        {
                            streamWriter.WriteLine("{0}:\t{1}", Strings.Country, messageDetail.CountryCulture.NativeName);
                        }

                        streamWriter.WriteLine("{0}:\t{1}", Strings.Read, messageDetail.IsRead ? Strings.Yes : Strings.No);
                        streamWriter.WriteLine("{0}:\t{1}", Strings.Message, messageDetail.Text);
                    }
                }
                else
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "Export " + messageType + " in " + destinationPath);
                    using (var streamWriter = new StreamWriter(destinationPath, true, Encoding.Unicode))
                    {
                        // Writes one semicolon-separated row per message: date, address, name,
                        // direction, country, read state and text. Every field except the date is
                        // wrapped in single quotes, the line ends with a semicolon, and no header
                        // row is written.
                        streamWriter.WriteLine("{0};'{1}';'{2}';'{3}';'{4}';'{5}';'{6}';", messageDetail.Date.ToString(exportCulture), normalizedPhoneNumber, personName, messageDetail.Mode == MessageMode.Outgoing ? Strings.OutgoingMessage : Strings.IncomingMessage, messageDetail.CountryCulture?.NativeName, messageDetail.IsRead ? Strings.Yes : Strings.No, messageDetail.Text);
                    }
                }
            }
            catch (IOException ioe)
            {
                // An IOException is logged here and passed on. It and any other exception reach
                // the per-message handler in ExportAsync.
                Trace.WriteLine(this, TraceLevel.Error, ioe, Strings.FileCreateError.FormatPlaceHolders(Path.Combine(destinationPath, fileName), ioe.Message));
                throw;
            }
        }

        /// <summary>
        /// Returns the path unchanged when no file exists there. Otherwise it counts the files in
        /// the folder whose names start with the base name and adds that count. Example: with only
        /// "x.txt" present the count is 1 and the result is "x (1).txt"; once "x (1).txt" exists
        /// too, the next result is "x (2).txt".
        /// </summary>
        private string CreateNewFileName(string fullFilePath)
        {
            if (File.Exists(fullFilePath))
            {
                var fileNameWithoutExtension = Path.GetFileNameWithoutExtension(fullFilePath);
                var extension = Path.GetExtension(fullFilePath);
                var directory = Path.GetDirectoryName(fullFilePath);

                var files = Directory.EnumerateFiles(directory, fileNameWithoutExtension + "*", SearchOption.TopDirectoryOnly);

                fullFilePath = Path.Combine(directory, $"{fileNameWithoutExtension} ({files.Count()}){extension}");
            }

            return fullFilePath;
        }

        private void Delete(TreeNode node)
        {
            if (node?.Tag == null)
            {
                return;
            }

            try
            {
                this.InAction(true, false);
                // A single address node counts as one deletion. For a node with an int Tag the
                // count starts at 0 and grows with each deleted address child; children that have
                // an int Tag themselves, such as contact nodes under the root, are skipped.
                var deleteCount = node.Tag is int ? 0 : 1;

                if (node.Tag is int)
                {
                    foreach (TreeNode tn in node.Nodes)
                    {
                        if (tn.Tag is IShortMessage)
                        {
                            // Failures reported through the callback are only traced. The count
                            // still grows and the node is still removed.
                            this.Frame.Device.ShortMessage.Delete((IShortMessage)tn.Tag, (ex, sourceFile, targetFile) => {if (ex != null) { Trace.WriteLine(this, TraceLevel.Error, ex);}}, this.Frame.UserSettings.CustomTempPath);
                            deleteCount++;
                        }
                    }
                }
                else if (node.Tag is IShortMessage)
                {
                    var shortMessage = (IShortMessage)node.Tag;
                    this.Frame.Device.ShortMessage.Delete(shortMessage, (ex, sourceFile, targetFile) => { if (ex != null) { Trace.WriteLine(this, TraceLevel.Error, ex); } }, this.Frame.UserSettings.CustomTempPath);
                }

                // The node leaves the tree whether or not the device calls succeeded.
                this.SMSTreeView.Nodes.Remove(node);

                MessageBox.Show(this, Strings.SMSDeleted.FormatPlaceHolders(deleteCount), Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex, Strings.SMSDeleteError);
            }
            finally
            {
                this.InAction(false, false);
            }
        }

        /// <summary>
        /// Switches all inputs together. An unsupported device always ends up disabled, whatever is
        /// requested. isReload also clears the tree and resets the address count to 0, so a new
        /// load starts from an empty tree.
        /// </summary>
        private void InAction(bool disable, bool isReload)
        {
            if (!this.DeviceSupported)
            {
                disable = true;
            }

            this.Enabled = !disable;
            this.DownloadButton.Enabled = !disable;
            this.SMSTreeView.Enabled = !disable;
            this.SearchButton.Enabled = !disable;

            this.ResetSearchCriteriaButton.Enabled = !disable;
            this.TreeContextMenuStrip.Enabled = !disable;

            this.ContactComboBox.Enabled = !disable;
            this.NumbersComboBox.Enabled = !disable;
            this.TextTextBox.Enabled = !disable;
            this.ReadCheckBox.Enabled = !disable;
            this.ReceiveDateTimePicker.Enabled = !disable;

            if (isReload)
            {
                this.MessagesCountLabel.Text = Strings.DifferentAddresses.FormatPlaceHolders(0);

                this.SMSTreeView.Nodes.Clear();
            }

            // The wait cursor is shown only while the inputs are disabled for a supported device.
            // An unsupported device keeps the default cursor even though everything is disabled.
            this.Cursor = disable && this.DeviceSupported ? Cursors.WaitCursor : Cursors.Default;
        }

        /// <summary>
        /// Saves the attachments of one bubble. A single attachment gets a save dialog filtered to
        /// its own extension. Several attachments get one folder dialog, which starts in the
        /// documents folder, and are saved under their own file names.
        /// </summary>
        private void CopyAttachment(IEnumerable<IIMessageAttachment> attachments)
        {
            if (attachments == null)
            {
                return;
            }

            Trace.WriteLine(null, TraceLevel.Info, "CopyAttachment =>");

            if (attachments.Count() == 1)
            {
                var attachment = attachments.First();
                if (attachment?.FileStream == null)
                {
                    return;
                }

                var fileType = this.Frame.GetFileType(attachment.FileInfo.Name);
                var fileExtension = Path.GetExtension(attachment.FileInfo.Name);
                var dlg = new SaveFileDialog
                          {
                              AddExtension = false,
                              FileName = Path.GetFileName(attachment.FileInfo.Name),
                              Filter = "{0}|*{1}".FormatPlaceHolders(fileType, fileExtension)
                          };

                // A new dialog has no initial directory, so this picks one from the attachment
                // kind every time: pictures, music or videos, the desktop for contact cards,
                // documents for text, and the desktop for anything else.
                if (dlg.InitialDirectory.IsNullOrTrimmedEmpty())
                {
                    if (attachment.IsImageFile)
                    {
                        dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
                    }
                    else if (attachment.IsCoreAudioFormatFile)
                    {
                        dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
                    }
                    else if (attachment.IsVideoFile)
                    {
                        dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyVideos);
                    }
                    else if (attachment.IsVCardFile)
                    {
                        dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                    }
                    else if (attachment.IsTextFile)
                    {
                        dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    }
                    else
                    {
                        dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                    }
                }

                if (dlg.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                this.CopyAttachment(attachment, dlg.FileName);
            }
            else
            {
                this.DownloadDialog.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

                if (this.DownloadDialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                // The loop returns at the first attachment without a stream and skips attachments
                // whose name has no file part.
                foreach (var a in attachments)
                {
                    if (a?.FileStream == null)
                    {
                        return;
                    }

                    var attachmentFileName = Path.GetFileName(a.FileInfo.Name);
                    if (attachmentFileName.IsNullOrTrimmedEmpty())
                    {
                        continue;
                    }

                    var fullFilePath = Path.Combine(this.DownloadDialog.SelectedPath, attachmentFileName);
                    this.CopyAttachment(a, fullFilePath);
                }
            }

            Trace.WriteLine(null, TraceLevel.Info, "CopyAttachment <=");
        }

        /// <summary>
        /// When the message store is backup-based, the file is copied from the attachment's backup
        /// path through the frame's file function. Otherwise the attachment stream is written out
        /// with WriteFile.
        /// </summary>
        private void CopyAttachment(IIMessageAttachment attachment, string targetFilePath)
        {
            if (this.Frame.Device.ShortMessage.IsBackupAccessible)
            {
                Trace.WriteLine(null, TraceLevel.Verbose,$"Copy file from backup => {attachment.FileInfo.FullFilePath} to {targetFilePath}");
                this.Frame.FileFunction.Copy(attachment.FileInfo.Path, targetFilePath);
                Trace.WriteLine(null, TraceLevel.Verbose, "Copy file from backup <=");
                return;
            }

            this.WriteFile(attachment, targetFilePath);
        }

        /// <summary>
        /// Copies the attachment stream into a new file. It returns early on a null attachment or
        /// an empty path. Any failure is traced and thrown again to the caller.
        /// </summary>
        private void WriteFile(IIMessageAttachment attachment, string targetFilePath)
        {
            if (attachment == null || targetFilePath.IsNullOrTrimmedEmpty())
            {
                return;
            }

            try
            {
                // DoEvents before and after raising OnDownloading lets pending window messages,
                // such as repaints, be handled during the copy.
                Application.DoEvents();
                this.OnDownloading(new EventArgs<string>(attachment.FileInfo.Name));

                Application.DoEvents();

                // FileMode.Create empties an existing file of the same name before writing.
                using (var targetStream = new FileStream(targetFilePath, FileMode.Create, FileAccess.Write, FileShare.Write))
                {
                    if (!targetStream.CanWrite)
                    {
                        Trace.WriteLine(null, TraceLevel.Verbose, "Can not write target file {0}".FormatPlaceHolders(targetFilePath));
                        return;
                    }

                    // The source is rewound when possible, because it may have been read before,
                    // for example by CombineBitmap for a preview or by an earlier export. A stream
                    // that cannot seek is copied from its current position.
                    if (attachment.FileStream.CanSeek)
                    {
                        attachment.FileStream.Seek(0, SeekOrigin.Begin);
                    }
                    else
                    {
                        Trace.WriteLine(null, TraceLevel.Verbose, "Can not seek source file {0}".FormatPlaceHolders(attachment.FileInfo.FullFilePath));
                    }

                    Trace.WriteLine(null, TraceLevel.Verbose, "file write");
                    // Copies in blocks of up to 4096 bytes until Read returns 0. A 10000-byte
                    // stream read in full blocks takes reads of 4096, 4096 and 1808 bytes.
                    var buffer = new byte[4096];
                    var readLen = attachment.FileStream.Read(buffer, 0, buffer.Length);
                    while (readLen > 0)
                    {
                        targetStream.Write(buffer, 0, readLen);
                        readLen = attachment.FileStream.Read(buffer, 0, buffer.Length);
                    }

                    Trace.WriteLine(null, TraceLevel.Verbose, "file written");
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
                throw;
            }
        }

        /// <summary>
        /// Builds the whole tree without touching the controls. The root node has Tag 0; contact
        /// nodes have a message count as Tag and address nodes as children; addresses without a
        /// contact sit directly under the root. New addresses and contact names are collected into
        /// the container, and a failure on one conversation is stored in result.Exception while the
        /// loop goes on.
        /// </summary>
        private AsyncResult<MessageTransferContainer, TreeNode> GetMessagesAsync(MessageTransferContainer argument)
        {
            Trace.WriteLine(null, TraceLevel.Info, "GetMessagesAsync =>");

            // The root exists before the try, so every return path hands back at least this node.
            // Its int Tag puts it, like contact nodes, on the grouping path of Export and Delete.
            var result = new AsyncResult<MessageTransferContainer, TreeNode> { Argument = argument, Result = new TreeNode(Strings.ResourceManager.GetString("AllMessages", argument.Frame.CurrentCultureInfo)) { Tag = 0, ImageIndex = 5, SelectedImageIndex = 5 } };
            try
            {
                Trace.WriteLine(null, TraceLevel.Verbose, "Get messages");
                var shortMessages = argument.Frame.Device.ShortMessage.GetMessages(argument.SearchCriteria);
                Trace.WriteLine(null, TraceLevel.Verbose, "{0} messages found".FormatPlaceHolders(shortMessages.Length));

                if (shortMessages.Length == 0)
                {
                    // With no conversations, the root is returned empty and not expanded.
                    return result;
                }

                result.Result.Expand();

                List<TreeNode> personTreeNodes = new List<TreeNode>(), unknownPersonTreeNodes = new List<TreeNode>();
                var counter = 1;
                // Conversations are sorted by Address and progress counts 1..n over them. The
                // final node order comes from the sort by Text after the loop, not from this
                // enumeration.
                var orderedShortMessages = shortMessages.OrderBy(smsMessage => smsMessage.Address);
                var messagesCount = orderedShortMessages.Count();
                foreach (var shortMessage in orderedShortMessages.AsParallel())
                {
                    try
                    {
                        var normalizesPhoneNumber = shortMessage.AddressNormalized;

                        this.OnUploadDownloadProgress(new EventArgs<string, ProgressEventArgs>(normalizesPhoneNumber.ToString(), new ProgressEventArgs(counter, messagesCount)));
                        counter++;

                        // Raw addresses, not normalized ones, are collected once each for the
                        // sender combo box.
                        if (!shortMessage.Address.IsNullOrTrimmedEmpty() && !argument.PhoneNumbers.Contains(shortMessage.Address))
                        {
                            argument.PhoneNumbers.Add(shortMessage.Address);
                        }

                        Trace.WriteLine(null, TraceLevel.Verbose, "Get person =>");
                        // argument.Reload is cleared after the first lookup that is not skipped,
                        // so only that lookup of a load receives true.
                        var personContactPair = argument.Frame.Device.ShortMessage.GetPersonByShortMessage(shortMessage, argument.Reload);
                        // A contact whose matched address is empty is skipped entirely, so its
                        // messages appear under no node.
                        if (personContactPair?.Item1 != null && personContactPair.Item2 != null && personContactPair.Item2.Address.IsNullOrTrimmedEmpty())
                        {
                            Trace.WriteLine(null, TraceLevel.Verbose, "Address of {0} is null or empty".FormatPlaceHolders(personContactPair.Item1.ConcatedDisplayName));
                            continue;
                        }

                        Trace.WriteLine(null, TraceLevel.Verbose, "Persons found: {0}".FormatPlaceHolders(personContactPair != null));
                        if (argument.Reload)
                        {
                            argument.Reload = false;
                        }

                        if (personContactPair?.Item1 != null)
                        {
                            Trace.WriteLine(null, TraceLevel.Verbose, "Display name: {0}".FormatPlaceHolders(personContactPair.Item1.ConcatedDisplayName));
                            if (!personContactPair.Item1.ConcatedDisplayName.IsNullOrTrimmedEmpty() && !argument.PersonNames.Contains(personContactPair.Item1.ConcatedDisplayName))
                            {
                                argument.PersonNames.Add(personContactPair.Item1.ConcatedDisplayName);
                            }

                            // Contact conversations are listed only when no contact filter is set
                            // or the display name equals the filter exactly, with case counting.
                            if (personContactPair.Item2 != null && (argument.FilteredPersonName.IsNullOrTrimmedEmpty() || string.Equals(argument.FilteredPersonName, personContactPair.Item1.ConcatedDisplayName)))
                            {
                                // A contact node is found again by its Name, which holds the
                                // display name. Several addresses of one contact
                                // therefore collect under one node.
                                var treeNode = personTreeNodes.Find(p => string.Equals(p.Name, personContactPair.Item1.ConcatedDisplayName));
                                var addNode = false;
                                if (treeNode == null)
                                {
                                    Trace.WriteLine(null, TraceLevel.Verbose, "New person".FormatPlaceHolders(personContactPair.Item1.ConcatedDisplayName));
                                    treeNode = new TreeNode();
                                    treeNode.Name = personContactPair.Item1.ConcatedDisplayName;
                                    // The icon comes from the contact's title, compared without
                                    // case to the localized resource words: Mr gives image 0, Mrs
                                    // gives 1, Company gives 3 and anything else gives 2, matching
                                    // the keys of TreeImageList.
                                    var iconIndex = string.Equals(personContactPair.Item1.Title, Strings.ResourceManager.GetString("Mr", argument.Frame.CurrentCultureInfo), StringComparison.InvariantCultureIgnoreCase)
                                                     ? 0
                                                     : string.Equals(personContactPair.Item1.Title, Strings.ResourceManager.GetString("Mrs", argument.Frame.CurrentCultureInfo), StringComparison.InvariantCultureIgnoreCase)
                                                       ? 1
                                                       : (string.Equals(personContactPair.Item1.Title, Strings.ResourceManager.GetString("Company", argument.Frame.CurrentCultureInfo), StringComparison.InvariantCultureIgnoreCase)
                                                           ? 3
                                                           : 2);
                                    treeNode.ImageIndex = iconIndex;
                                    treeNode.SelectedImageIndex = iconIndex;
                                    treeNode.Tag = shortMessage.MessageCount;
                                    treeNode.Text = string.Format(
                                        "{0}  ({1} {2})",
                                        personContactPair.Item1.ConcatedDisplayName,
                                        shortMessage.MessageCount,
                                        shortMessage.MessageCount == 1 ? Strings.ResourceManager.GetString("Message", argument.Frame.CurrentCultureInfo) : Strings.ResourceManager.GetString("Messages", argument.Frame.CurrentCultureInfo));

                                    addNode = true;
                                }
                                else
                                {
                                    // The text adds this address's count to the count stored in
                                    // Tag, so a first address with 3 messages followed by one with
                                    // 2 shows "(5 Messages)". The singular word is used only for
                                    // exactly 1.
                                    var messageCount = shortMessage.MessageCount + Convert.ToInt32(treeNode.Tag);
                                    treeNode.Text = string.Format(
                                        "{0}  ({1} {2})",
                                        personContactPair.Item1.ConcatedDisplayName,
                                        messageCount,
                                        messageCount == 1 ? Strings.ResourceManager.GetString("Message", argument.Frame.CurrentCultureInfo) : Strings.ResourceManager.GetString("Messages", argument.Frame.CurrentCultureInfo));
                                }

                                try
                                {
                                    if (personContactPair.Item2 != null && !personContactPair.Item2.Address.IsNullOrTrimmedEmpty())
                                    {
                                        Trace.WriteLine(null, TraceLevel.Verbose, "Contact: {0}".FormatPlaceHolders(personContactPair.Item2.Address));
                                        // The child shows the contact's normalized address, with
                                        // image 8 for e-mail, 4 for phone numbers and 5 otherwise.
                                        // Its Tag is the conversation, which selection, export and
                                        // delete all act on.
                                        var childNode = new TreeNode(personContactPair.Item2.AddressNormalized.ToString())
                                                        {
                                                            ImageIndex = shortMessage.IsEmailAddress ? 8 : shortMessage.IsPhoneNumber ? 4 : 5,
                                                            SelectedImageIndex = shortMessage.IsEmailAddress ? 8 : shortMessage.IsPhoneNumber ? 4 : 5,
                                                            Tag = shortMessage
                                                        };

                                        treeNode.Nodes.Add(childNode);
                                    }
                                    else
                                    {
                                        Trace.WriteLine(null, TraceLevel.Verbose, "No contact");
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Trace.WriteLine(null, TraceLevel.Error, ex);
                                }

                                // The contact node is expanded when the sender filter equals the
                                // raw address or the contact filter equals the name.
                                if (string.Equals(argument.FilteredPhoneNumber, shortMessage.Address) || string.Equals(argument.FilteredPersonName, personContactPair.Item1.ConcatedDisplayName))
                                {
                                    treeNode.Expand();
                                }

                                if (addNode)
                                {
                                    personTreeNodes.Add(treeNode);
                                }
                            }
                        }
                        else if (argument.FilteredPersonName.IsNullOrTrimmedEmpty() || argument.FilteredPhoneNumber.Equals(normalizesPhoneNumber.ToString()))
                        {
                            // Conversations without a contact are listed only when no contact
                            // filter is set or the sender filter equals the normalized address.
                            // They use the same icon rule as contact children, and their text is
                            // the address followed by the message count.
                            Trace.WriteLine(null, TraceLevel.Verbose, "Add address without contact: {0}".FormatPlaceHolders(shortMessage.Address));
                            var unknownPersonNode = new TreeNode
                                                    {
                                                        ImageIndex = shortMessage.IsEmailAddress ? 8 : shortMessage.IsPhoneNumber ? 4 : 5,
                                                        SelectedImageIndex = shortMessage.IsEmailAddress ? 8 : shortMessage.IsPhoneNumber ? 4 : 5,
                                                        Tag = shortMessage,
                                                        Text = string.Format("{0}  ({1} {2})", normalizesPhoneNumber, shortMessage.MessageCount, shortMessage.MessageCount == 1 ? Strings.ResourceManager.GetString("Message", argument.Frame.CurrentCultureInfo) : Strings.ResourceManager.GetString("Messages", argument.Frame.CurrentCultureInfo))
                                                    };
                            unknownPersonTreeNodes.Add(unknownPersonNode);
                        }
                    }
                    catch (Exception ex)
                    {
                        result.Exception = ex;
                    }
                }

                // Contact nodes come first and addresses without a contact after them, each group
                // sorted by its text.
                result.Result.Nodes.AddRange(personTreeNodes.OrderBy(p => p.Text).ToArray());
                result.Result.Nodes.AddRange(unknownPersonTreeNodes.OrderBy(p => p.Text).ToArray());
                result.Result.Expand();
            }
            catch (Exception ex)
            {
                result.Exception = ex;
            }
            finally
            {
                Trace.WriteLine(null, TraceLevel.Info, "GetMessagesAsync <=");
            }

            return result;
        }

        /// <summary>
        /// Runs when the tree load ends and returns at once if the control is already disposed. It
        /// merges the collected combo entries, attaches the root, and in every case ends the tree
        /// update, enables the inputs and resets the cursor.
        /// </summary>
        private void GetMessagesAsyncFinished(AsyncResult<MessageTransferContainer, TreeNode> asyncResult)
        {
            if (this.IsDisposed || this.SMSTreeView.IsDisposed)
            {
                return;
            }

            Trace.WriteLine(null, TraceLevel.Info, "GetMessagesAsyncFinished =>");
            try
            {
                Trace.WriteLine(null, TraceLevel.Verbose, "Succeeded: {0}".FormatPlaceHolders(asyncResult.Success));
                // A failed load returns here, but the finally block still ends the tree update,
                // enables the inputs and resets the cursor.
                if (!asyncResult.Success)
                {
                    Trace.WriteLine(null, TraceLevel.Error, asyncResult.Exception);
                    return;
                }

                Trace.WriteLine(null, TraceLevel.Verbose, "Add person names");
                // Names and numbers that are not yet present are added. Both combo boxes are
                // Sorted, so they stay in alphabetical order.
                foreach (var pn in asyncResult.Argument.PersonNames)
                {
                    if (!this.ContactComboBox.Items.Contains(pn))
                    {
                        this.ContactComboBox.Items.Add(pn);
                    }
                }

                Trace.WriteLine(null, TraceLevel.Verbose, "Add phone numbers");
                foreach (var pn in asyncResult.Argument.PhoneNumbers)
                {
                    if (!this.NumbersComboBox.Items.Contains(pn))
                    {
                        this.NumbersComboBox.Items.Add(pn);
                    }
                }

                // The root is added only once, into the tree that GetMessages cleared.
                if (asyncResult.Result != null && !this.SMSTreeView.Nodes.Contains(asyncResult.Result))
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "Add tree nodes");
                    this.SMSTreeView.Nodes.Add(asyncResult.Result);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            finally
            {
                // Counts the root's direct children, that is the contact nodes plus the address
                // nodes without a contact.
                var nodeCount = this.SMSTreeView.GetNodeCount(false) == 0 ? 0 : this.SMSTreeView.Nodes[0].GetNodeCount(false);
                this.MessagesCountLabel.Text = Strings.DifferentAddresses.FormatPlaceHolders(nodeCount);
                Trace.WriteLine(null, TraceLevel.Verbose, "TreeNode count: {0}".FormatPlaceHolders(nodeCount));

                this.SMSTreeView.EndUpdate();
                this.SMSTreeView.ResumeLayout();

                this.InAction(false, false);
                this.OnLoaded(EventArgs.Empty);
                this.OnDownloaded(EventArgs.Empty);

                this.Cursor = Cursors.Default;
                Trace.WriteLine(null, TraceLevel.Info, "GetMessagesAsyncFinished <=");
            }
        }

        /// <summary>
        /// Reads the details of one conversation with the given criteria. Everything it needs comes
        /// in as arguments, so it does not touch any control, and any exception goes into the
        /// result.
        /// </summary>
        private AsyncResult<IShortMessage, ShortMessageSearchCriterias, Frame, IShortMessageDetail[]> GetMessageDetailsAsync(IShortMessage source, ShortMessageSearchCriterias searchCriteria, Frame frame)
        {
            var result = new AsyncResult<IShortMessage, ShortMessageSearchCriterias, Frame, IShortMessageDetail[]>
                         {
                             Argument1 = source,
                             Argument2 = searchCriteria,
                             Argument3 = frame
                         };
            try
            {
                Trace.WriteLine(null, TraceLevel.Info, "GetMessageDetailsAsync =>");
                Trace.WriteLine(null, TraceLevel.Verbose, "Get message details for ID:{0} Address:{1}".FormatPlaceHolders(source.ID, source.Address));
                result.Result = frame.Device.ShortMessage.GetShortMessageDetails(source, searchCriteria);
                Trace.WriteLine(null, TraceLevel.Info, "GetMessageDetailsAsync <=");
            }
            catch (Exception ex)
            {
                result.Exception = ex;
            }

            return result;
        }

        /// <summary>
        /// Publishes the loaded details. The selected message and the array are replaced together,
        /// then the list size is set to the array length, so the list asks for that many bubbles
        /// through RetrieveVirtualItem. A failed load keeps the previous message and array.
        /// </summary>
        private void GetMessageDetailsAsyncFinished(AsyncResult<IShortMessage, ShortMessageSearchCriterias, Frame, IShortMessageDetail[]> asyncResult)
        {
            if (this.IsDisposed || this.SpeechBubbleListControl.IsDisposed)
            {
                return;
            }

            Trace.WriteLine(null, TraceLevel.Info, "GetMessageDetailsAsyncFinished =>");
            if (!asyncResult.Success)
            {
                Trace.WriteLine(null, TraceLevel.Error, asyncResult.Exception);
                return;
            }

            try
            {
                this._selectedShortMessage = asyncResult.Argument1;
                this._messageDetailsOfSelectedShortMessage = asyncResult.Result;

                this.SpeechBubbleListControl.VirtualListSize = asyncResult.Result.Length;
                this.SpeechBubbleListControl.Redraw();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            finally
            {
                Trace.WriteLine(null, TraceLevel.Info, "GetMessageDetailsAsyncFinished <=");
                this.Cursor = Cursors.Default;
            }
        }

        private void SpeechBubbleListControl_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs<SpeechBubbleControl> e)
        {
            try
            {
                // Without details, or for a negative index, no item is produced. A null element,
                // as left by Array.Clear, produces none either.
                if (this._messageDetailsOfSelectedShortMessage == null || e.ItemIndex < 0 || e.ItemIndex > this._messageDetailsOfSelectedShortMessage.Length)
                {
                    return;
                }

                var messageDetail = this._messageDetailsOfSelectedShortMessage[e.ItemIndex];
                if (messageDetail == null)
                {
                    return;
                }

                Trace.WriteLine(null, TraceLevel.Verbose, "Message detail ID '{0}'".FormatPlaceHolders(messageDetail.ID));

                var outgoingMessage = messageDetail.Mode == MessageMode.Outgoing;
                // The bubble text is the date in the user's UI culture, the direction, a blank
                // line and the message body. Outgoing bubbles point right and use the iMessage or
                // the green SMS scheme, depending on the selected conversation. Incoming bubbles
                // point left and use the incoming scheme.
                e.Item = new SpeechBubbleControl
                         {
                             Text = "{0}  ({1})\n\r\n\r{2}".FormatPlaceHolders(messageDetail.Date.ToString(this.Frame.UserSettings.CultureUIInfo.DateTimeFormat), outgoingMessage ? Strings.OutgoingMessage : Strings.IncomingMessage, messageDetail.Text),
                             BubbleArrowAlignment = outgoingMessage ? HorizontalAlignment.Right : HorizontalAlignment.Left,
                             BubbleScheme = outgoingMessage ? this._selectedShortMessage.IsIMessage ? SpeechBubbleColorScheme.IMessageOutgoing : SpeechBubbleColorScheme.GreenSMSOutgoing : SpeechBubbleColorScheme.IncomingSMS,
                             Width = 350,
                             Padding = new Padding(10, 10, 0, 0)
                         };

                if (messageDetail.Attachment != null && messageDetail.Attachment.Length > 0)
                {
                    Trace.WriteLine(null, TraceLevel.Verbose, "Message has attachments '{0}'".FormatPlaceHolders(messageDetail.Attachment.Length));

                    Trace.WriteLine(null, TraceLevel.Verbose, "Attach file name: {0}".FormatPlaceHolders(messageDetail.Attachment[0].FileInfo.Name));
                    e.Item.ShowRightClickArrow = true;
                    // The whole attachment array is kept in the bubble's Tag. The arrow click
                    // reads it back and passes it to CopyAttachment, which asks for a file or a
                    // folder.
                    e.Item.Tag = messageDetail.Attachment;
                    e.Item.ArrowClick += (bubbleSender, args) =>
                                         {
                                             if (!(bubbleSender is Control))
                                             {
                                                 return;
                                             }

                                             this.CopyAttachment(((Control)bubbleSender).Tag as IIMessageAttachment[]);
                                         };

                    // Only the first attachment decides the kind of preview. For images, the
                    // streams of all attachments are stacked into one background image and the
                    // save arrow is hidden.
                    if (messageDetail.Attachment[0].IsImageFile)
                    {
                        Trace.WriteLine(null, TraceLevel.Verbose, "Attachment is image file");
                        e.Item.BackgroundImage = this.CombineBitmap(messageDetail.Attachment.Select(a => a.FileStream).ToArray());
                        e.Item.ShowRightClickArrow = false;
                    }
                    else if (messageDetail.Attachment[0].IsVCardFile && messageDetail.Attachment[0].FileAsVCard != null)
                    {
                        Trace.WriteLine(null, TraceLevel.Verbose, "Attachment is vcard file");
                        e.Item.Image = Properties.Resources.vcf;
                        string personName = null;
                        // The name comes from the first card that yields one: its formatted name;
                        // otherwise first and last name with the title in front, so title "Dr",
                        // first "A" and last "B" give "Dr A B"; otherwise the organization. A card
                        // with a Name part always ends the search, so the organization is used
                        // only for cards without one.
                        foreach (vCard vCard in messageDetail.Attachment[0].FileAsVCard)
                        {
                            if (!vCard.FormattedName.IsNullOrTrimmedEmpty())
                            {
                                personName = vCard.FormattedName;
                                break;
                            }

                            if (vCard.Name != null)
                            {
                                if (!vCard.Name.FirstName.IsNullOrTrimmedEmpty())
                                {
                                    personName = vCard.Name.FirstName;
                                }

                                if (!vCard.Name.LastName.IsNullOrTrimmedEmpty())
                                {
                                    personName = "{0} {1}".FormatPlaceHolders(personName, vCard.Name.LastName);
                                }

                                if (personName.IsNullOrTrimmedEmpty() || vCard.Title.IsNullOrTrimmedEmpty())
                                {
                                    break;
                                }

                                personName = "{0} {1}".FormatPlaceHolders(vCard.Title, personName);
                                break;
                            }

                            if (vCard.Organization != null)
                            {
                                personName = vCard.Organization;
                                break;
                            }
                        }

                        // The save arrow is offered only when there is content to copy: a stream
                        // for most kinds, and the text content for text files.
                        e.Item.ShowRightClickArrow = messageDetail.Attachment[0].FileStream != null;
                        e.Item.ImageText = personName;
                    }
                    else if (messageDetail.Attachment[0].IsVideoFile)
                    {
                        Trace.WriteLine(null, TraceLevel.Verbose, "Attachment is video file");
                        e.Item.Image = Properties.Resources.mov;
                        e.Item.ImageText = Strings.Video;
                        e.Item.ShowRightClickArrow = messageDetail.Attachment[0].FileStream != null;
                    }
                    else if (messageDetail.Attachment[0].IsCoreAudioFormatFile)
                    {
                        Trace.WriteLine(null, TraceLevel.Verbose, "Attachment is caf file");
                        e.Item.Image = Properties.Resources.wav;
                        e.Item.ImageText = messageDetail.Attachment[0].FileInfo.Name;
                        e.Item.ShowRightClickArrow = messageDetail.Attachment[0].FileStream != null;
                    }
                    else if (messageDetail.Attachment[0].IsTextFile)
                    {
                        Trace.WriteLine(null, TraceLevel.Verbose, "Attachment is text file");
                        e.Item.Image = Properties.Resources.readme;
                        e.Item.ImageText = messageDetail.Attachment[0].FileInfo.Name;
                        e.Item.ShowRightClickArrow = messageDetail.Attachment[0].FileAsText != null;
                    }
                    else if (messageDetail.Attachment[0].IsVoiceMessage)
                    {
                        Trace.WriteLine(null, TraceLevel.Verbose, "Attachment is voice message file");
                        e.Item.Image = Properties.Resources.wav;
                        e.Item.ImageText = Strings.VoiceMessage;
                        e.Item.ShowRightClickArrow = messageDetail.Attachment[0].FileStream != null;
                    }
                    else if (messageDetail.Attachment[0].FileStream != null)
                    {
                        // Any other kind that has a stream gets a blank icon and keeps the arrow
                        // set earlier. Without a stream the arrow is hidden.
                        Trace.WriteLine(null, TraceLevel.Verbose, "Attachment is other file");
                        e.Item.Image = Properties.Resources.blank;
                        e.Item.ImageText = messageDetail.Attachment[0].FileInfo.Name;
                    }
                    else
                    {
                        e.Item.ShowRightClickArrow = false;
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            finally
            {
                Trace.WriteLine(null, TraceLevel.Info, " <=");
                // This cursor reset also ends the wait cursor that was set when the node was
                // selected.
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Switches the date order of the loaded details and redraws. Null elements sort as
        /// DateTime.MinValue, so they come first in ascending order and last in descending order.
        /// The sorted copy replaces the array the list reads from.
        /// </summary>
        private void SpeechBubbleListControl_ColumnClick(object sender, EventArgs e)
        {
            if (this._messageDetailsOfSelectedShortMessage == null)
            {
                return;
            }

            if (this._sortDirection == SortOrder.Ascending)
            {
                this._messageDetailsOfSelectedShortMessage = this._messageDetailsOfSelectedShortMessage.OrderByDescending(m => m?.Date ?? DateTime.MinValue).ToArray();
                this._sortDirection = SortOrder.Descending;
            }
            else
            {
                this._messageDetailsOfSelectedShortMessage = this._messageDetailsOfSelectedShortMessage.OrderBy(m => m?.Date ?? DateTime.MinValue).ToArray();
                this._sortDirection = SortOrder.Ascending;
            }

            this.SpeechBubbleListControl.Redraw();
        }

        /// <summary>
        /// Removes all bubbles. In virtual mode this is done by setting the list size to 0,
        /// otherwise by clearing the items. An ObjectDisposedException from a control that is
        /// partly disposed is ignored.
        /// </summary>
        private void ClearSpeechBubble()
        {
            if (this.SpeechBubbleListControl.IsDisposed)
            {
                return;
            }

            try
            {
                if (this.SpeechBubbleListControl.VirtualMode)
                {
                    this.SpeechBubbleListControl.VirtualListSize = 0;
                }
                else
                {
                    this.SpeechBubbleListControl.Items.Clear();
                }

                this.SpeechBubbleListControl.Redraw();
            }
            catch (ObjectDisposedException)
            {
                // control is not 100% disposed
            }
        }

        /// <summary>
        /// Stacks several images vertically into one bitmap for a bubble background. The width is
        /// the widest image, and the height adds each image height plus 2. Example: images of
        /// 100x50 and 80x30 give a 100x84 bitmap, with the images drawn at y 0 and y 52.
        /// </summary>
        private Image CombineBitmap(ICollection<Stream> source)
        {
            if (source == null)
            {
                return new Bitmap(0, 0);
            }

            if (source.Count == 1)
            {
                // A single image is read from the stream's current position without rewinding, and
                // the caller owns the returned image.
                return Image.FromStream(source.First());
            }

            var imageList = new List<Image>();
            Bitmap bitmap = null;
            try
            {
                var width = 0;
                var height = 0;
                foreach (var a in source)
                {
                    // Only readable, seekable streams that are not null are decoded; every other
                    // stream is left out of the stack.
                    if (a != null && a.CanRead && a.CanSeek)
                    {
                        a.Seek(0, SeekOrigin.Begin);
                        var image = Image.FromStream(a);
                        if (image.Width > width)
                        {
                            width = image.Width;
                        }

                        height += image.Height + 2;
                        imageList.Add(image);
                    }
                }

                // A 16-bit RGB format without an alpha channel. Each image is drawn at its own
                // size from the left edge.
                bitmap = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format16bppRgb555);
                using (var g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.Transparent);

                    var posHeight = 0;
                    foreach (var image in imageList)
                    {
                        g.DrawImage(image, new Rectangle(0, posHeight, image.Width, image.Height));
                        posHeight += image.Height + 2;
                    }
                }

                return bitmap;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
                bitmap?.Dispose();
            }
            finally
            {
                // The decoded source images are disposed whether drawing succeeded or not. The
                // bitmap holds its own drawn copy and does not depend on them.
                foreach (var image in imageList)
                {
                    image.Dispose();
                }
            }

            return new Bitmap(0, 0);
        }

        protected override void Dispose(bool disposing)
        {
            // Disposing the components container also releases the context menus, the image list,
            // the focus provider and the timer created with it.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the child controls and wires their events. Both "one file per
        /// message" items call TextExportMenuItem_Click, and Collapsed and Expanded of the search
        /// box share one handler. The tree menu's order places Delete at index 1. ReadCheckBox
        /// starts indeterminate and the date picker unchecked, so a first search has no read or
        /// date filter. VirtualMode is left false here, and the constructors switch it on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ShortMessageControl));
            this.DownloadButton = new GlassButton();
            this.DownloadContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.TextExportDLButtonMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OneFilePerMessageMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AllInOneFileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CSVExportDLButtonMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MessageSplitContainer = new System.Windows.Forms.SplitContainer();
            this.SMSTreeView = new System.Windows.Forms.TreeView();
            this.TreeContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.DownloadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TextExportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OneFilePerMessageMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.AllInOneFileMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.CSVExportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SeperatorToolStripMenuItem = new System.Windows.Forms.ToolStripSeparator();
            this.CollapseAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RefreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TreeImageList = new System.Windows.Forms.ImageList(this.components);
            this.SpeechBubbleListControl = new SpeechBubbleListControl();
            this.MessagesCountLabel = new System.Windows.Forms.Label();
            this.SearchTaskbox = new TaskboxSpecial();
            this.ResetSearchCriteriaButton = new GlassButton();
            this.NumbersComboBox = new System.Windows.Forms.ComboBox();
            this.ContactLabel = new System.Windows.Forms.Label();
            this.ContactComboBox = new System.Windows.Forms.ComboBox();
            this.TextTextBox = new System.Windows.Forms.TextBox();
            this.TextLabel = new System.Windows.Forms.Label();
            this.ReadCheckBox = new System.Windows.Forms.CheckBox();
            this.SearchButton = new GlassButton();
            this.ReceiveDateLabel = new System.Windows.Forms.Label();
            this.ReceiveDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.FromLabel = new System.Windows.Forms.Label();
            this.DownloadFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.DownloadDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.focusProvider1 = new FocusProvider(this.components);
            this.LoadTimer = new System.Windows.Forms.Timer(this.components);
            this.DownloadContextMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.MessageSplitContainer).BeginInit();
            this.MessageSplitContainer.Panel1.SuspendLayout();
            this.MessageSplitContainer.Panel2.SuspendLayout();
            this.MessageSplitContainer.SuspendLayout();
            this.TreeContextMenuStrip.SuspendLayout();
            this.SearchTaskbox.SuspendLayout();
            this.SuspendLayout();
            //
            // DownloadButton
            //
            this.DownloadButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.DownloadButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.DownloadButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.DownloadButton.Location = new System.Drawing.Point(491, 397);
            this.DownloadButton.Margin = new System.Windows.Forms.Padding(1);
            this.DownloadButton.Name = "DownloadButton";
            this.DownloadButton.Padding = new System.Windows.Forms.Padding(2);
            this.DownloadButton.Size = new System.Drawing.Size(155, 34);
            this.DownloadButton.TabIndex = 9;
            this.DownloadButton.Text = "» Download »";
            this.DownloadButton.Click += this.DownloadButton_Click;
            //
            // DownloadContextMenuStrip
            //
            this.DownloadContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.TextExportDLButtonMenuItem, this.CSVExportDLButtonMenuItem });
            this.DownloadContextMenuStrip.Name = "DownloadContextMenuStrip";
            this.DownloadContextMenuStrip.Size = new System.Drawing.Size(116, 48);
            //
            // TextExportDLButtonMenuItem
            //
            this.TextExportDLButtonMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.OneFilePerMessageMenuItem, this.AllInOneFileMenuItem });
            this.TextExportDLButtonMenuItem.Name = "TextExportDLButtonMenuItem";
            this.TextExportDLButtonMenuItem.Size = new System.Drawing.Size(115, 22);
            this.TextExportDLButtonMenuItem.Text = "Text file";
            //
            // OneFilePerMessageMenuItem
            //
            this.OneFilePerMessageMenuItem.Name = "OneFilePerMessageMenuItem";
            this.OneFilePerMessageMenuItem.Size = new System.Drawing.Size(186, 22);
            this.OneFilePerMessageMenuItem.Text = "One File Per Message";
            this.OneFilePerMessageMenuItem.Click += this.TextExportMenuItem_Click;
            //
            // AllInOneFileMenuItem
            //
            this.AllInOneFileMenuItem.Name = "AllInOneFileMenuItem";
            this.AllInOneFileMenuItem.Size = new System.Drawing.Size(186, 22);
            this.AllInOneFileMenuItem.Text = "All In One File";
            this.AllInOneFileMenuItem.Click += this.TextExportAllInOneFileMenuItem_Click;
            //
            // CSVExportDLButtonMenuItem
            //
            this.CSVExportDLButtonMenuItem.Name = "CSVExportDLButtonMenuItem";
            this.CSVExportDLButtonMenuItem.Size = new System.Drawing.Size(115, 22);
            this.CSVExportDLButtonMenuItem.Text = "CSV file";
            this.CSVExportDLButtonMenuItem.Click += this.CSVExportMenuItem_Click;
            //
            // MessageSplitContainer
            //
            this.MessageSplitContainer.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.MessageSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.MessageSplitContainer.Location = new System.Drawing.Point(3, 20);
            this.MessageSplitContainer.Name = "MessageSplitContainer";
            this.MessageSplitContainer.Panel1.Controls.Add(this.SMSTreeView);
            this.MessageSplitContainer.Panel2.Controls.Add(this.SpeechBubbleListControl);
            this.MessageSplitContainer.Size = new System.Drawing.Size(643, 219);
            this.MessageSplitContainer.SplitterDistance = 256;
            this.MessageSplitContainer.TabIndex = 6;
            //
            // SMSTreeView
            //
            this.SMSTreeView.ContextMenuStrip = this.TreeContextMenuStrip;
            this.SMSTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SMSTreeView.FullRowSelect = true;
            this.SMSTreeView.ImageIndex = 5;
            this.SMSTreeView.ImageList = this.TreeImageList;
            this.SMSTreeView.ItemHeight = 18;
            this.SMSTreeView.Location = new System.Drawing.Point(0, 0);
            this.SMSTreeView.Name = "SMSTreeView";
            this.SMSTreeView.SelectedImageIndex = 5;
            this.SMSTreeView.ShowNodeToolTips = true;
            this.SMSTreeView.Size = new System.Drawing.Size(256, 219);
            this.SMSTreeView.TabIndex = 1;
            this.SMSTreeView.AfterSelect += this.SMSTreeView_AfterSelect;
            this.SMSTreeView.KeyDown += this.SMSTreeView_KeyDown;
            this.SMSTreeView.MouseClick += this.SMSTreeView_MouseClick;
            this.SMSTreeView.MouseHover += this.SMSTreeView_MouseHover;
            //
            // TreeContextMenuStrip
            //
            this.TreeContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.DownloadToolStripMenuItem, this.DeleteToolStripMenuItem, this.SeperatorToolStripMenuItem, this.CollapseAllToolStripMenuItem, this.RefreshToolStripMenuItem });
            this.TreeContextMenuStrip.Name = "TreeContextMenuStrip";
            this.TreeContextMenuStrip.Size = new System.Drawing.Size(135, 98);
            //
            // DownloadToolStripMenuItem
            //
            this.DownloadToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.TextExportMenuItem, this.CSVExportMenuItem });
            this.DownloadToolStripMenuItem.Image = Properties.Resources.undo16;
            this.DownloadToolStripMenuItem.Name = "DownloadToolStripMenuItem";
            this.DownloadToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.DownloadToolStripMenuItem.Text = "Download";
            //
            // TextExportMenuItem
            //
            this.TextExportMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.OneFilePerMessageMenuItem2, this.AllInOneFileMenuItem2 });
            this.TextExportMenuItem.Name = "TextExportMenuItem";
            this.TextExportMenuItem.Size = new System.Drawing.Size(115, 22);
            this.TextExportMenuItem.Text = "Text file";
            //
            // OneFilePerMessageMenuItem2
            //
            this.OneFilePerMessageMenuItem2.Name = "OneFilePerMessageMenuItem2";
            this.OneFilePerMessageMenuItem2.Size = new System.Drawing.Size(186, 22);
            this.OneFilePerMessageMenuItem2.Text = "One File Per Message";
            this.OneFilePerMessageMenuItem2.Click += this.TextExportMenuItem_Click;
            //
            // AllInOneFileMenuItem2
            //
            this.AllInOneFileMenuItem2.Name = "AllInOneFileMenuItem2";
            this.AllInOneFileMenuItem2.Size = new System.Drawing.Size(186, 22);
            this.AllInOneFileMenuItem2.Text = "All In One File";
            this.AllInOneFileMenuItem2.Click += this.TextExportAllInOneFileMenuItem_Click;
            //
            // CSVExportMenuItem
            //
            this.CSVExportMenuItem.Name = "CSVExportMenuItem";
            this.CSVExportMenuItem.Size = new System.Drawing.Size(115, 22);
            this.CSVExportMenuItem.Text = "CSV file";
            this.CSVExportMenuItem.Click += this.CSVExportMenuItem_Click;
            //
            // DeleteToolStripMenuItem
            //
            this.DeleteToolStripMenuItem.Image = Properties.Resources.delete16;
            this.DeleteToolStripMenuItem.Name = "DeleteToolStripMenuItem";
            this.DeleteToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.DeleteToolStripMenuItem.Text = "Delete";
            this.DeleteToolStripMenuItem.Click += this.DeleteToolStripMenuItem_Click;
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
            this.CollapseAllToolStripMenuItem.Click += this.CollapseAllToolStripMenuItem_Click;
            //
            // RefreshToolStripMenuItem
            //
            this.RefreshToolStripMenuItem.Image = Properties.Resources.refresh_16;
            this.RefreshToolStripMenuItem.Name = "RefreshToolStripMenuItem";
            this.RefreshToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.RefreshToolStripMenuItem.Text = "Refresh";
            this.RefreshToolStripMenuItem.Click += this.RefreshToolStripMenuItem_Click;
            //
            // TreeImageList
            //
            this.TreeImageList.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("TreeImageList.ImageStream");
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
            this.SpeechBubbleListControl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.SpeechBubbleListControl.AutoScroll = true;
            this.SpeechBubbleListControl.BackColor = System.Drawing.Color.White;
            this.SpeechBubbleListControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.SpeechBubbleListControl.Location = new System.Drawing.Point(0, 0);
            this.SpeechBubbleListControl.Name = "SpeechBubbleListControl";
            this.SpeechBubbleListControl.Size = new System.Drawing.Size(383, 219);
            this.SpeechBubbleListControl.SortHeaderText = "Sort";
            this.SpeechBubbleListControl.TabIndex = 13;
            this.SpeechBubbleListControl.VirtualMode = false;
            this.SpeechBubbleListControl.ColumnClick += this.SpeechBubbleListControl_ColumnClick;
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
            this.SearchTaskbox.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.SearchTaskbox.BackColor = System.Drawing.Color.Transparent;
            this.SearchTaskbox.Controls.Add(this.ResetSearchCriteriaButton);
            this.SearchTaskbox.Controls.Add(this.NumbersComboBox);
            this.SearchTaskbox.Controls.Add(this.ContactLabel);
            this.SearchTaskbox.Controls.Add(this.ContactComboBox);
            this.SearchTaskbox.Controls.Add(this.TextTextBox);
            this.SearchTaskbox.Controls.Add(this.TextLabel);
            this.SearchTaskbox.Controls.Add(this.ReadCheckBox);
            this.SearchTaskbox.Controls.Add(this.SearchButton);
            this.SearchTaskbox.Controls.Add(this.ReceiveDateLabel);
            this.SearchTaskbox.Controls.Add(this.ReceiveDateTimePicker);
            this.SearchTaskbox.Controls.Add(this.FromLabel);
            this.SearchTaskbox.DisableOnCollapse = false;
            this.SearchTaskbox.HeaderText = "Search";
            this.SearchTaskbox.Location = new System.Drawing.Point(3, 225);
            this.SearchTaskbox.Name = "SearchTaskbox";
            this.SearchTaskbox.Padding = new System.Windows.Forms.Padding(4, 44, 4, 4);
            this.SearchTaskbox.Size = new System.Drawing.Size(643, 169);
            this.SearchTaskbox.TabIndex = 8;
            this.SearchTaskbox.Theme = ThemeStyle.Olive;
            this.SearchTaskbox.ThemeFormat.BodyColor = System.Drawing.Color.FromArgb(246, 246, 236);
            this.SearchTaskbox.ThemeFormat.BodyFont = new System.Drawing.Font("Tahoma", 8F);
            this.SearchTaskbox.ThemeFormat.BodyTextColor = System.Drawing.Color.FromArgb(150, 168, 103);
            this.SearchTaskbox.ThemeFormat.BorderColor = System.Drawing.Color.White;
            this.SearchTaskbox.ThemeFormat.ChevronDown = (System.Drawing.Bitmap)resources.GetObject("resource.ChevronDown");
            this.SearchTaskbox.ThemeFormat.ChevronDownHighlight = (System.Drawing.Bitmap)resources.GetObject("resource.ChevronDownHighlight");
            this.SearchTaskbox.ThemeFormat.ChevronUp = (System.Drawing.Bitmap)resources.GetObject("resource.ChevronUp");
            this.SearchTaskbox.ThemeFormat.ChevronUpHighlight = (System.Drawing.Bitmap)resources.GetObject("resource.ChevronUpHighlight");
            this.SearchTaskbox.ThemeFormat.HeaderFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.SearchTaskbox.ThemeFormat.HeaderTextColor = System.Drawing.Color.White;
            this.SearchTaskbox.ThemeFormat.HeaderTextHighlightColor = System.Drawing.Color.FromArgb(224, 231, 184);
            this.SearchTaskbox.ThemeFormat.LeftHeaderColor = System.Drawing.Color.FromArgb(122, 142, 67);
            this.SearchTaskbox.ThemeFormat.RightHeaderColor = System.Drawing.Color.FromArgb(150, 168, 103);
            this.SearchTaskbox.Collapsed += this.SearchTaskbox_Expanded;
            this.SearchTaskbox.Expanded += this.SearchTaskbox_Expanded;
            //
            // ResetSearchCriteriaButton
            //
            this.ResetSearchCriteriaButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.ResetSearchCriteriaButton.Location = new System.Drawing.Point(543, 125);
            this.ResetSearchCriteriaButton.Name = "ResetSearchCriteriaButton";
            this.ResetSearchCriteriaButton.Size = new System.Drawing.Size(93, 33);
            this.ResetSearchCriteriaButton.TabIndex = 17;
            this.ResetSearchCriteriaButton.Text = "Reset";
            this.ResetSearchCriteriaButton.Click += this.ResetSearchCriteriaButton_Click;
            //
            // NumbersComboBox
            //
            this.NumbersComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.NumbersComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.NumbersComboBox.FormattingEnabled = true;
            this.NumbersComboBox.Location = new System.Drawing.Point(10, 60);
            this.NumbersComboBox.Name = "NumbersComboBox";
            this.focusProvider1.SetShowFocus(this.NumbersComboBox, true);
            this.NumbersComboBox.Size = new System.Drawing.Size(173, 21);
            this.NumbersComboBox.Sorted = true;
            this.NumbersComboBox.TabIndex = 0;
            this.NumbersComboBox.KeyUp += this.SenderTextBox_KeyUp;
            //
            // ContactLabel
            //
            this.ContactLabel.AutoSize = true;
            this.ContactLabel.Location = new System.Drawing.Point(7, 83);
            this.ContactLabel.Name = "ContactLabel";
            this.ContactLabel.Size = new System.Drawing.Size(47, 13);
            this.ContactLabel.TabIndex = 14;
            this.ContactLabel.Text = "Contact:";
            //
            // ContactComboBox
            //
            this.ContactComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ContactComboBox.FormattingEnabled = true;
            this.ContactComboBox.Location = new System.Drawing.Point(10, 99);
            this.ContactComboBox.Name = "ContactComboBox";
            this.focusProvider1.SetShowFocus(this.ContactComboBox, true);
            this.ContactComboBox.Size = new System.Drawing.Size(173, 21);
            this.ContactComboBox.Sorted = true;
            this.ContactComboBox.TabIndex = 5;
            this.ContactComboBox.KeyUp += this.SenderTextBox_KeyUp;
            //
            // TextTextBox
            //
            this.TextTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.TextTextBox.Location = new System.Drawing.Point(198, 60);
            this.TextTextBox.Name = "TextTextBox";
            this.focusProvider1.SetShowFocus(this.TextTextBox, true);
            this.TextTextBox.Size = new System.Drawing.Size(336, 20);
            this.TextTextBox.TabIndex = 3;
            this.TextTextBox.KeyUp += this.SenderTextBox_KeyUp;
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
            // ReadCheckBox
            //
            this.ReadCheckBox.AutoSize = true;
            this.ReadCheckBox.Checked = true;
            this.ReadCheckBox.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.ReadCheckBox.Location = new System.Drawing.Point(198, 141);
            this.ReadCheckBox.Name = "ReadCheckBox";
            this.focusProvider1.SetShowFocus(this.ReadCheckBox, true);
            this.ReadCheckBox.Size = new System.Drawing.Size(52, 17);
            this.ReadCheckBox.TabIndex = 9;
            this.ReadCheckBox.Text = "Read";
            this.ReadCheckBox.UseVisualStyleBackColor = true;
            this.ReadCheckBox.KeyUp += this.SenderTextBox_KeyUp;
            //
            // SearchButton
            //
            this.SearchButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.SearchButton.Location = new System.Drawing.Point(543, 60);
            this.SearchButton.Name = "SearchButton";
            this.SearchButton.Size = new System.Drawing.Size(93, 59);
            this.SearchButton.TabIndex = 11;
            this.SearchButton.Text = "Search";
            this.SearchButton.Click += this.SearchButton_Click;
            //
            // ReceiveDateLabel
            //
            this.ReceiveDateLabel.AutoSize = true;
            this.ReceiveDateLabel.Location = new System.Drawing.Point(7, 122);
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
            this.ReceiveDateTimePicker.Location = new System.Drawing.Point(10, 138);
            this.ReceiveDateTimePicker.MinDate = new DateTime(1980, 1, 1, 0, 0, 0, 0);
            this.ReceiveDateTimePicker.Name = "ReceiveDateTimePicker";
            this.ReceiveDateTimePicker.ShowCheckBox = true;
            this.focusProvider1.SetShowFocus(this.ReceiveDateTimePicker, true);
            this.ReceiveDateTimePicker.Size = new System.Drawing.Size(173, 20);
            this.ReceiveDateTimePicker.TabIndex = 7;
            this.ReceiveDateTimePicker.KeyUp += this.SenderTextBox_KeyUp;
            //
            // FromLabel
            //
            this.FromLabel.AutoSize = true;
            this.FromLabel.Location = new System.Drawing.Point(7, 44);
            this.FromLabel.Name = "FromLabel";
            this.FromLabel.Size = new System.Drawing.Size(71, 13);
            this.FromLabel.TabIndex = 0;
            this.FromLabel.Text = "From number:";
            //
            // LoadTimer
            //
            this.LoadTimer.Tick += this.LoadTimer_Tick;
            //
            // ShortMessageControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.DownloadButton);
            this.Controls.Add(this.MessageSplitContainer);
            this.Controls.Add(this.MessagesCountLabel);
            this.Controls.Add(this.SearchTaskbox);
            this.Name = "ShortMessageControl";
            this.Size = new System.Drawing.Size(649, 435);
            this.Load += this.ShortMessageControl_Load;
            this.DownloadContextMenuStrip.ResumeLayout(false);
            this.MessageSplitContainer.Panel1.ResumeLayout(false);
            this.MessageSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.MessageSplitContainer).EndInit();
            this.MessageSplitContainer.ResumeLayout(false);
            this.TreeContextMenuStrip.ResumeLayout(false);
            this.SearchTaskbox.ResumeLayout(false);
            this.SearchTaskbox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
