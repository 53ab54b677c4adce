/*
 * Shows a device's mail accounts and folders in a tree, lists their messages, searches them,
 * deletes them, and exports them as text files, as Outlook items, or as copies of the original
 * message files. Loading runs from Load through the timer tick into BindAccounts and AddAccounts,
 * which build the tree from the lazily loaded Mailboxes cache. Selecting a node filters that cache
 * by URL prefix and passes the result through the two FillListView overloads. Every longer
 * operation wraps itself in InAction(true) and InAction(false) and a wait cursor. Tree
 * context-menu exports prefer the node last right-clicked, kept in _selectedTreeNode.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Evrefen.Controls;

#region Using
using System.IO;
using Microsoft.Office.Interop.Outlook;
using Evrefen.Serialization;
using Evrefen.Util;
using Application=Microsoft.Office.Interop.Outlook.Application;
using Directory=System.IO.Directory;
using MessageBox=System.Windows.Forms.MessageBox;
using Evrefen.Common;
using Evrefen.Controls.Forms.Themes;
using TreeView=System.Windows.Forms.TreeView;
using Evrefen.IPhoneLib.Data;
using DateTimePicker=System.Windows.Forms.DateTimePicker;
using Message=Evrefen.IPhoneLib.Data.MailMessage;
using Evrefen.IPhoneExplorer.Resources;
using Evrefen.IPhoneLib;
using Evrefen.Serialization.Exceptions;
using Exception=System.Exception;
using TraceLevel=System.Diagnostics.TraceLevel;
#endregion

namespace Evrefen.IPhoneExplorer.Controls
{
    public partial class EmailControl : BaseUserControl
    {
        #region Private members

        /// <summary>
        /// Picks the route in the ExportEmails overloads. Text_Format writes a message file through
        /// System.Net.Mail.MailMessage, Microsoft_Outlook creates Outlook mail items through
        /// interop, and File_Copy downloads the message's own file from the device.
        /// </summary>
        private enum ExportFormat : byte
        {
            Text_Format,
            Microsoft_Outlook,
            File_Copy
        }

        /// <summary>
        /// Both detail controls are created on demand by their properties and then reused for
        /// whichever list item was clicked last, so each kind has at most one live instance at a
        /// time.
        /// </summary>
        private TextMessageDetailControl _mailMessageDetailControl;
        private HtmlMessageDetailControl _htmlMessageDetailControl;
        /// <summary>
        /// Set on every right-click in the tree, to the node under the mouse or to null on empty
        /// space. The tree menu handlers use it before SelectedNode, so they act on the clicked
        /// node even when the selection is elsewhere.
        /// </summary>
        private System.Windows.Forms.TreeNode _selectedTreeNode;
        /// <summary>
        /// Null means not loaded yet. The Mailboxes getter fills it from the database copy on first
        /// access, and setting Mailboxes to null forces a reload.
        /// </summary>
        private Mailbox[] _mailboxes;

        #region Properties

        private Mailbox[] Mailboxes
        {
            get
            {
                if (_mailboxes == null)
                {
                    // The database manager is opened on the local copy named by
                    // CopyOfMailDatabase. When none can be opened, an error box is shown and
                    // nothing is cached, so the next access tries again and shows the box again.
                    IDataAccess db = Frame.GetIPhoneDatabaseManager(CopyOfMailDatabase);
                    if (db == null)
                    {
                        MessageBox.Show(Frame.Form, Strings.CouldNotConnectToDatabase, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        // This assignment goes through the setter. The value is not null, so the
                        // setter only stores it without clearing anything.
                        _mailboxes = Mailboxes = Mailbox.Deserialize(db);
                    }
                }

                // Callers never get null. A failed load yields an empty array, so Array.FindAll
                // and foreach over Mailboxes still work and simply find nothing.
                return _mailboxes ?? new Mailbox[0];
            }
            set
            {
                // Only a reset to null clears the old array's elements before it is dropped.
                // Replacing one array with another leaves the old one as it was.
                if (value == null && _mailboxes != null)
                {
                    Array.Clear(_mailboxes, 0, _mailboxes.Length);
                }

                _mailboxes = value;
            }
        }

        private TextMessageDetailControl TextMailMessageDetailControl
        {
            get
            {
                // A disposed instance is replaced with a new one, so callers of this property
                // never receive a disposed control.
                if (_mailMessageDetailControl == null || _mailMessageDetailControl.IsDisposed)
                {
                    // The text view is read-only and uses the control's own font family at 10
                    // points.
                    _mailMessageDetailControl = new TextMessageDetailControl
                    {
                        ReadOnly = true,
                        Font = new Font(Font.FontFamily, 10f)
                    };
                }

                return _mailMessageDetailControl;
            }
        }

        private HtmlMessageDetailControl HtmlMailMessageDetailControl
        {
            get
            {
                // This follows the same rule as the text detail control: a missing or disposed
                // instance is rebuilt, here with a 10-point font only.
                if (_htmlMessageDetailControl == null || _htmlMessageDetailControl.IsDisposed)
                {
                    _htmlMessageDetailControl = new HtmlMessageDetailControl
                        {
                            Font = new Font(Font.FontFamily, 10f)
                        };
                }

                return _htmlMessageDetailControl;
            }
        }

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// Without a frame there is no device, culture or theme to follow, so only the mouse-move
        /// handler is wired.
        /// </summary>
        public EmailControl()
        {
            InitializeComponent();

            #region Events
            EmailListview.MouseMove += FilesListView_MouseMove;
            #endregion
        }

        /// <summary>
        /// Passes ListType.Email to the base control. It then subscribes to device connect and
        /// disconnect, culture and theme changes, so the tree rebuilds and the texts and colours
        /// update whenever these change.
        /// </summary>
        public EmailControl(Frame frame)
            : base(frame, ListType.Email)
        {
            InitializeComponent();

            #region Events
            
            EmailListview.MouseMove += FilesListView_MouseMove;
            Frame.IPhone.Connect += Frame_IPhoneConnectionChanged;
            Frame.IPhone.Disconnect += Frame_IPhoneConnectionChanged;
            Frame.CultureChanged += Frame_CultureChanged;
            // The search panel starts collapsed, and SearchTaskbox_Expanded lays the split
            // container out again when it opens or closes.
            SearchTaskbox.Collapse();
            ThemeManager.SchemeChanged += ThemeManager_SchemeChanged;
            
            #endregion
        }

        #endregion

        #region UserControl Events

        /// <summary>
        /// Only the designer's components container is disposed here before the base class runs its
        /// own disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Control Events

        private void EmailControl_Load(object sender, EventArgs e)
        {
            // Texts are applied first. The account tree is then loaded on the timer's first tick,
            // not inside Load itself.
            Frame_CultureChanged(sender, e);
            TreeLoadTimer.Start();
        }

        private void TreeLoadTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                // The timer is stopped at the start of the tick, so the load runs once for each
                // Start.
                TreeLoadTimer.Stop();

                //  Load mailboxes
                if (Frame.IPhone.IsConnected)
                {
                    EmailListview.WaitingText = Strings.LoadEmailAccounts;
                    // The contact combo is filled before the accounts are bound, so a contact
                    // filter is available when messages are listed.
                    FillContactCombo(ContactComboBox);
                    BindAccounts();
                }
                else
                {
                    Frame.ShowNoConnectionToiPhone();
                }
            }
            catch (Exception ex)
            {
                // Load failures are traced only at Info level and show no message to the user.
                Trace.WriteLine(null, TraceLevel.Info, ex, "Error on loading mailboxes");
            }
            finally
            {
                // The finally always puts back the idle waiting text and cursor, whether the
                // device was connected or the load failed.
                EmailListview.WaitingText = Strings.NonMessageAccountSelected;
                Cursor = Cursors.Default;
            }
        }

        private void ThemeManager_SchemeChanged(object sender, EventArgs e)
        {
            EmailListview.BackColor = ThemeManager.ColorSettings.BackColor;
            EmailListview.WaitingTextForeColor = ThemeManager.ColorSettings.HeaderTextColor;
        }

        private void AccountTreeView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                // Inputs stay disabled while the list fills, and the finally re-enables them even
                // when an exception is traced.
                InAction(true);

                // A node with a parent and a tag is a mailbox or Exchange folder node. The root
                // node has no parent, and an untagged folder node shows nothing.
                if (e.Node.Parent != null && e.Node.Tag != null)
                {
                    Mailbox mailbox = null;
                    // Exchange folder nodes hide the three original-file export items, so only
                    // text and Outlook export are offered for them.
                    if (e.Node.Tag is ExchangeHelper)
                    {
                        HarddiskOriginalEmailAllToolStripMenuItem.Visible = false;
                        HarddiskOriginalEmailToolStripMenuItem.Visible = false;
                        HarddiskOriginalEmailAllDLToolStripMenuItem.Visible = false;
                        mailbox = ((ExchangeHelper)e.Node.Tag).MailBox;
                    }
                    else if (e.Node.Tag is Mailbox)
                    {
                        HarddiskOriginalEmailAllToolStripMenuItem.Visible = true;
                        HarddiskOriginalEmailToolStripMenuItem.Visible = true;
                        HarddiskOriginalEmailAllDLToolStripMenuItem.Visible = true;
                        mailbox = (Mailbox)e.Node.Tag;
                    }

                    // Selecting a node lists its mailbox and every mailbox whose URL begins with
                    // that mailbox's URL. For example, an account URL ending in "/" also pulls in
                    // that account's "…/INBOX" and "…/Sent" mailboxes. An Exchange helper with no
                    // MailBox assigned lists nothing.
                    Mailbox[] mailboxes = mailbox != null
                                              ? Array.FindAll(Mailboxes,
                                                              (mailboxInt =>
                                                               mailboxInt.Url.StartsWith(mailbox.Url)))
                                              : new Mailbox[0];

                    FillListView(mailboxes);
                    // The count shown is the number of list items after the contact filter, not
                    // the number of messages read.
                    MessagesCountLabel.Text = Strings.MessagesFound.FormatPlaceHolders(EmailListview.Items.Count);
                }
                else
                {
                    if (e.Node.Parent != null && e.Node.Tag is ExchangeHelper)
                    {
                        ExchangeHelper helper = e.Node.Tag as ExchangeHelper;
                        Mailbox[] mailboxes = Array.FindAll(Mailboxes,
                                                            mailboxInt =>
                                                            mailboxInt.Url.StartsWith(helper.MailBox.Url));

                        FillListView(mailboxes);
                        MessagesCountLabel.Text = Strings.MessagesFound.FormatPlaceHolders(EmailListview.Items.Count);
                    }
                    else
                    {
                        // The root node and untagged folder nodes empty the list and show the "no
                        // account selected" text.
                        EmailListview.Items.Clear();
                        MessagesCountLabel.Text = Strings.NonMessageAccountSelected;
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            finally
            {
                InAction(false);
                Cursor = Cursors.Default;
            }
        }

        #region ListView, Combobox & Textbox Events

        /// <summary>
        /// Called when culture changes
        /// </summary>
        private void Frame_CultureChanged(object sender, EventArgs e)
        {
            // Called directly from Load as well as on culture change, so every text, including
            // theme colours, is set from here.
            SenderColumn.Text = Strings.Sender;
            SubjectColumn.Text = Strings.Subject;
            SizeColumn.Text = Strings.Size;
            RefreshDirsToolStripMenuItem.Text = Strings.Refresh;

            RefreshToolStripMenuItem.Text = Strings.Refresh;
            DeleteToolStripMenuItem.Text = Strings.DeleteFolder;
            SelectAllToolStripMenuItem.Text = Strings.SelectAll;
            UnselectAllToolStripMenuItem.Text = Strings.UnselectAll;
            CopyToToolStripMenuItem.Text = Strings.CopyTo;
            MicrosoftOutlookToolStripMenuItem.Text = Strings.MicrosoftOutlook;
            HarddiskToolStripMenuItem.Text = Strings.HarddiskCopy;
            HarddiskOriginalEmailToolStripMenuItem.Text = Strings.HarddiskOriginal;
            CopyAllToToolStripMenuItem.Text = Strings.CopyAllTo;
            MicrosoftOutlookAllToolStripMenuItem.Text = Strings.MicrosoftOutlook;
            HarddiskAllToolStripMenuItem.Text = Strings.HarddiskCopy;
            HarddiskOriginalEmailAllToolStripMenuItem.Text = Strings.HarddiskOriginal;
            MicrosoftOutlookAllDLToolStripMenuItem.Text = Strings.MicrosoftOutlook;
            HarddiskAllDLToolStripMenuItem.Text = Strings.HarddiskCopy;
            HarddiskOriginalEmailAllDLToolStripMenuItem.Text = Strings.HarddiskOriginal;

            //  Mail
            EmailListview.WaitingText = Strings.NonMessageAccountSelected;
            EmailListview.BackColor = ThemeManager.ColorSettings.BackColor;
            EmailListview.WaitingTextForeColor = ThemeManager.ColorSettings.HeaderTextColor;

            //  Search taskbox
            MessagesCountLabel.Text = null;
            SearchTaskbox.HeaderText = Strings.MessageSearch;
            FromLabel.Text = Strings.Sender;
            ReceiverLabel.Text = Strings.Receiver;
            SubjectLabel.Text = Strings.Subject;
            ReadCheckBox.Text = Strings.Read;
            DeletedCheckBox.Text = Strings.Deleted;
            ReceiveDateLabel.Text = Strings.ReceiveDate;
            SendDateLabel.Text = Strings.SendDate;
            BodyLabel.Text = Strings.Text;
            ContactLabel.Text = Strings.Contact;
            // The search and download buttons get the localized word framed by "»" marks, for
            // example "» Search »".
            SearchButton.Text = string.Format("» {0} »", Strings.Search);
            DownloadButton.Text = string.Format("» {0} »", Strings.Download);
            ResetSearchCriteriaButton.Text = Strings.Reset;
            DownloadDialog.Description = Strings.ExportFolderBrowserDialogDesc;
            DownloadFileDialog.Filter = Strings.EmailFilter;
            // This count line replaces the null that MessagesCountLabel received earlier in this
            // method.
            MessagesCountLabel.Text = Strings.FilesCount.FormatPlaceHolders(EmailListview.Items.Count);
        }

        /// <summary>
        /// Called when iPhone connects or disconnects
        /// </summary>
        private void Frame_IPhoneConnectionChanged(object sender, ConnectEventArgs e)
        {
            // BindAccounts checks the connection itself, so connect and disconnect share this
            // handler. A disconnect clears the tree and list, and a connect rebuilds them.
            BindAccounts();
        }

        private void EmailListView_MouseHover(object sender, EventArgs e)
        {
            // Hovering moves focus to the list, so keyboard input reaches it without a click.
            EmailListview.Focus();
        }

        private void AccountTreeView_MouseHover(object sender, EventArgs e)
        {
            // Focus on hover lets the tree receive F5, which AccountTreeView_KeyDown turns into a
            // database reload.
            AccountTreeView.Focus();
        }

        private void RefreshDirsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Dropping the database copy reference and the mailbox cache makes the rebuild below
            // read Mailboxes again. Setting Mailboxes to null also clears the old array's
            // elements.
            CopyOfMailDatabase = null;
            Mailboxes = null;

            BindAccounts();
        }

        private void RefreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                InAction(true);

                #region Refresh selected account

                // Only a node tagged with a Mailbox is refreshed. Exchange folder nodes and the
                // root return here, and the finally still re-enables the inputs.
                Mailbox mailbox = AccountTreeView.SelectedNode.Tag as Mailbox;
                if (mailbox == null)
                {
                    return;
                }

                // This uses the same URL-prefix rule as selection, so the refresh lists the
                // mailbox together with its sub-mailboxes.
                Mailbox[] mailboxes = Array.FindAll(Mailboxes,
                                                    mailboxInt => mailboxInt.Url.StartsWith(mailbox.Url));

                FillListView(mailboxes);

                #endregion
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            finally
            {
                InAction(false);
                Cursor = Cursors.Default;
            }
        }

        private void SearchTaskbox_Expanded(object sender, EventArgs e)
        {
            // Computes the split container height that leaves room for the download button, a
            // 20-pixel gap and the task box. For example, Height 600, DownloadButton 30 and
            // SearchTaskbox 200 give 600 − 30 − 20 − 200 + 5 = 355.
            int calculatedHeight = Height - DownloadButton.Height - 20 - SearchTaskbox.Height + 5;
            if (SearchTaskbox.IsExpanded)
            {
                SenderComboBox.Focus();
                MessageSplitContainer.Height = calculatedHeight;
                // When expanded, the task box is placed 14 pixels above the bottom of the
                // shortened split container, overlapping it slightly.
                SearchTaskbox.Top = MessageSplitContainer.Top + calculatedHeight - 14;
            }
            else
            {
                // When collapsed, the split container grows by the task box height minus 43, and
                // the task box moves to 50 pixels above the download button's top row.
                MessageSplitContainer.Height = calculatedHeight + SearchTaskbox.Height - 43;
                SearchTaskbox.Top = Height - DownloadButton.Height - 43 - 7;
            }

            // The search button is visible only while the criteria panel is open.
            SearchButton.Visible = SearchTaskbox.IsExpanded;
        }

        /// <summary>
        /// Makes the search
        /// </summary>
        private void SearchButton_Click(object sender, EventArgs e)
        {
            try
            {
                // A search needs at least one criterion. Unchecked date pickers, blank text fields
                // and indeterminate check boxes all count as "not set".
                if (!ReceiveDateTimePicker.Checked && !SendDateTimePicker.Checked && SenderComboBox.Text.IsNullOrTrimmedEmpty()
                    && ContactComboBox.Text.IsNullOrTrimmedEmpty() && SubjectTextBox.Text.IsNullOrTrimmedEmpty() && BodyTextTextBox.Text.IsNullOrTrimmedEmpty()
                    && ReadCheckBox.CheckState == CheckState.Indeterminate && DeletedCheckBox.CheckState == CheckState.Indeterminate && ReceiverComboBox.Text.IsNullOrTrimmedEmpty())
                {
                    MessageBox.Show(this, Strings.NonSearchCriteria, Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                Cursor = Cursors.WaitCursor;
                InAction(true);

                Mailbox mailbox = null;
                if (AccountTreeView.SelectedNode != null && AccountTreeView.SelectedNode.Tag != null)
                {
                    // The search scope is the selected node's Mailbox. The root node, whose tag is
                    // false, and Exchange nodes pass null instead.
                    mailbox = AccountTreeView.SelectedNode.Tag as Mailbox;
                }
                // Indeterminate check boxes become null, meaning "either", and checked or
                // unchecked become true or false. Unchecked date pickers also give null.
                var criterias = new Message.SearchCriterias(mailbox)
                                    {
                                        ReceivedDate = ReceiveDateTimePicker.Checked ? ReceiveDateTimePicker.Value : new DateTime?(),
                                        Sender = SenderComboBox.Text,
                                        SentDate = SendDateTimePicker.Checked ? SendDateTimePicker.Value : new DateTime?(),
                                        Subject = SubjectTextBox.Text,
                                        Deleted = DeletedCheckBox.CheckState == CheckState.Indeterminate ? null : new bool?(DeletedCheckBox.Checked),
                                        Read = ReadCheckBox.CheckState == CheckState.Indeterminate ? null : new bool?(ReadCheckBox.Checked),
                                        To = ReceiverComboBox.Text,
                                        Body = BodyTextTextBox.Text
                                    };

                Message[] messages = null;
                // A fresh database manager is requested for every search. On failure an error box
                // is shown and the list is filled with an empty array.
                var db = Frame.GetIPhoneDatabaseManager(CopyOfMailDatabase);
                if (db == null)
                {
                    MessageBox.Show(this, Strings.CouldNotConnectToDatabase, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    messages = Message.Deserialize(db, criterias, true);
                }
                // multiUpdate is false, so this FillListView call clears the list and manages the
                // update, progress and counts itself.
                FillListView(messages ?? new Message[0], false);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            finally
            {
                InAction(false);
                Cursor = Cursors.Default;
            }
        }

        private void SenderTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Pressing Enter in a criteria field runs the same search as the button.
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Enter)
            {
                SearchButton_Click(sender, e);
            }
        }

        /// <summary>
        /// Shows the email detail content in the searchResult detail area (multicontrol)
        /// </summary>
        private void EmailListItem_ItemClicked(object sender, CollapsibleListItemEventArgs e)
        {
            // Only items that carry a message tag get a detail view. Other items are ignored.
            if (e.GroupListItem == null || e.GroupListItem.Tag == null)
            {
                return;
            }

            Message message = e.GroupListItem.Tag as Message;
            if (message == null)
            {
                return;
            }

            if (TextMailMessageDetailControl.IsDisposed)
            {
                _mailMessageDetailControl = null;
            }

            // A body is shown as HTML only if it contains "<body" or "<BODY" exactly. Mixed case
            // such as "<Body>", or an empty body, takes the plain-text path.
            if (message.Body.IsNullOrTrimmedEmpty() || (!message.Body.Contains("<body") && !message.Body.Contains("<BODY")))
            {
                #region Text message

                string bodyText = message.Body;

                if (!bodyText.IsNullOrTrimmedEmpty())
                {
                    #region Clear the header

                    // Drops everything up to the last "X-Apple-Content-Length:" marker plus 6 more
                    // characters. For example, with the marker at index 100 the text starts at 100
                    // + 23 + 6 = 129. A marker at index 0 is not stripped, because the test
                    // requires lastPos > 0.
                    int lastPos = bodyText.LastIndexOf("X-Apple-Content-Length:",
                                                       StringComparison.InvariantCultureIgnoreCase);
                    if (lastPos > 0)
                    {
                        bodyText = bodyText.Substring(lastPos + "X-Apple-Content-Length:".Length + 6);
                    }

                    #endregion
                }

                // For Plain and QPrintable encodings, the body is placed inside the
                // ERROR_EmailContentEncoded resource text instead of being shown on its own.
                if (message.ContentEncoding == ContentEncoding.Plain || message.ContentEncoding == ContentEncoding.QPrintable)
                {
                    bodyText = Strings.ERROR_EmailContentEncoded.FormatPlaceHolders(bodyText);
                }

                TextMailMessageDetailControl.Text = bodyText;
                // The shared text control is attached to the clicked item, so a click on another
                // item moves it there.
                e.GroupListItem.DetailsContainer = TextMailMessageDetailControl;

                #endregion
            }
            else
            {
                #region Html message

                // Both searches ignore case. bodyStart is never −1 here, because this branch
                // requires "<body" or "<BODY" in the text.
                int bodyStart = message.Body.IndexOf("<body", StringComparison.InvariantCultureIgnoreCase);
                int bodyEnd = message.Body.LastIndexOf("</body>", StringComparison.InvariantCultureIgnoreCase);

                // Keeps the part from "<body" through the end of the last "</body>", wrapped in
                // html tags. For "<p>x<body>y</body>z", start 4 and end 11 give length 11 − 4 + 7
                // = 14, which is "<body>y</body>", so text outside is dropped. With no closing
                // tag, the rest of the body is taken and "</body>" is added.
                HtmlMailMessageDetailControl.DocumentText = bodyEnd >= bodyStart
                                                     ? "<html>{0}</html>".FormatPlaceHolders(message.Body.Substring(bodyStart, bodyEnd - bodyStart + "</body>".Length))
                                                     : "<html>{0}</body></html>".FormatPlaceHolders(message.Body.Substring(bodyStart));

                e.GroupListItem.DetailsContainer = HtmlMailMessageDetailControl;

                #endregion
            }
        }

        #region ContextMenu control events

        /// <summary>
        /// The export handlers have no catch. The checked-items ExportEmails overload catches its
        /// own errors, and the finally only restores the UI.
        /// </summary>
        private void HarddiskToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                InAction(true);

                // Exports the checked list items, not the selected ones, as text.
                ExportEmails(EmailListview.CheckedItems, ExportFormat.Text_Format);
            }
            finally
            {
                InAction(false);
                Cursor = Cursors.Default;
            }
        }

        private void MicrosoftOutlookToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                InAction(true);

                // Exports the checked items to Outlook. The Outlook application and folder dialog
                // are created inside CreateMSOLK_Mails.
                ExportEmails(EmailListview.CheckedItems, ExportFormat.Microsoft_Outlook);
            }
            finally
            {
                InAction(false);
                Cursor = Cursors.Default;
            }
        }

        private void UnselectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Sets every list item's check box to unchecked, whether or not it is visible in the
            // list.
            CheckListItems(CheckState.Unchecked);
        }

        private void SelectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CheckListItems(CheckState.Checked);
        }

        private void DownloadButton_Click(object sender, EventArgs e)
        {
            // The download menu opens 20 pixels in from the button's left edge and 5 pixels above
            // its bottom.
            DownloadContextMenuStrip.Show(DownloadButton, 20, DownloadButton.Height - 5);
        }

        #region Tree view context menu

        private void HarddiskOriginalEmailAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                InAction(true);

                // Exports the right-clicked node, or the selected node when the last right-click
                // hit empty space, as original files, overwriting existing ones.
                ExportEmails(_selectedTreeNode ?? AccountTreeView.SelectedNode, ExportFormat.File_Copy, true);
            }
            finally
            {
                InAction(false);
                Cursor = Cursors.Default;
            }
        }

        private void HarddiskAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                InAction(true);

                // Exports the whole node as text. A root node exports every mailbox, each into its
                // own address and folder subdirectory.
                ExportEmails(_selectedTreeNode ?? AccountTreeView.SelectedNode, ExportFormat.Text_Format, true);
            }
            finally
            {
                InAction(false);
                Cursor = Cursors.Default;
            }
        }

        private void MicrosoftOutlookAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                InAction(true);

                // Exports the whole node to Outlook, with one Outlook session and one destination
                // folder choice shared by all its mailboxes.
                ExportEmails(_selectedTreeNode ?? AccountTreeView.SelectedNode, ExportFormat.Microsoft_Outlook, true);
            }
            finally
            {
                InAction(false);
                Cursor = Cursors.Default;
            }
        }

        #endregion

        #region Message context menu

        private void HarddiskOriginalEmailToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                InAction(true);

                // Copies the checked list items as original files. Messages whose file is gone
                // each get their own message box.
                ExportEmails(EmailListview.CheckedItems, ExportFormat.File_Copy);
            }
            finally
            {
                InAction(false);
                Cursor = Cursors.Default;
            }
        }

        private void MicrosoftOutlookAllDLToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Any listed item, checked or not, routes to the checked-items export, which shows the
            // "nothing selected" box when none are checked. Only an empty list exports the whole
            // tree node.
            if (EmailListview.Items.Count > 0)
            {
                MicrosoftOutlookToolStripMenuItem_Click(sender, e);
                return;
            }

            MicrosoftOutlookAllToolStripMenuItem_Click(sender, e);
        }

        private void HarddiskAllDLToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // This uses the same routing as the Outlook download item, for text export.
            if (EmailListview.Items.Count > 0)
            {
                HarddiskToolStripMenuItem_Click(sender, e);
                return;
            }

            HarddiskAllToolStripMenuItem_Click(sender, e);
        }

        private void HarddiskOriginalEmailAllDLToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // This uses the same routing, for original-file copies.
            if (EmailListview.Items.Count > 0)
            {
                HarddiskOriginalEmailToolStripMenuItem_Click(sender, e);
                return;
            }

            HarddiskOriginalEmailAllToolStripMenuItem_Click(sender, e);
        }

        #endregion

        #endregion

        private void AccountTreeView_MouseClick(object sender, MouseEventArgs e)
        {
            // Only right-clicks are recorded. Left-clicks leave _selectedTreeNode as it was.
            if (e.Button == MouseButtons.Right)
            {
                _selectedTreeNode = AccountTreeView.GetNodeAt(e.Location);
            }
        }

        private void DeleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Deletion acts only on checked items, and with none checked it stops at an info box.
            if (EmailListview.CheckedItems.Count == 0)
            {
                MessageBox.Show(this, Strings.NonItemsToDelete, Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            try
            {
                Cursor = Cursors.WaitCursor;
                InAction(true);

                #region Delete searchResult

                // Layout and painting stay suspended for the whole delete loop. The finally
                // resumes both even if the loop fails.
                EmailListview.SuspendLayout();
                EmailListview.BeginUpdate();
                // The loop runs from the last checked index down. Items are removed inside the
                // loop, so the lower indexes still left to visit stay valid if the checked
                // collection shrinks.
                for (int i = EmailListview.CheckedItems.Count - 1; i >= 0; i--)
                {
                    CollapsibleListItem item = EmailListview.CheckedItems[i];
                    if (item != null)
                    {
                        var message = item.Tag as Message;
                        if (message != null)
                        {
                            // OnLoading reports each message ID as it is deleted.
                            OnLoading(new EventArgs<string>(Strings.DeleteMessage.FormatPlaceHolders(message.ID)));

                            try
                            {
                                //  delete tdata
                                message.Destroy();
                                // The database record is destroyed first and the list entry
                                // removed next. Only then is the device file looked up, so a
                                // missing mailbox skips only the file deletion.
                                EmailListview.Items.Remove(item);

                                //  delete physical email file
                                Mailbox mailbox = Array.Find(Mailboxes, mailboxInt => mailboxInt.ID == message.MailboxID);
                                if (mailbox == null)
                                {
                                    continue;
                                }

                                string mailboxDir = mailbox.GetMailboxMessagesPath(Frame.IPhone);

                                // The device file is the message ID plus ".emlx" in the mailbox's
                                // messages directory. For example, directory "X" and ID 42 give
                                // "X/42.emlx".
                                string mailFile = string.Format("{0}/{1}.emlx", mailboxDir, message.ID);
                                if (Frame.IPhone.Exists(mailFile))
                                {
                                    Frame.IPhone.DeleteFile(mailFile);
                                }
                            }
                            catch (DBException exc)
                            {
                                Trace.WriteLine(null, TraceLevel.Error, exc);
                            }
                        }
                    }
                }

                //  Update iPhones Mail-database
                OnLoading(new EventArgs<string>(Strings.UpdateIPhoneMessageDatabase));
                // Cuts the device database path at its last '/' to get the folder to upload into.
                // For example, "/a/b/c" becomes "/a/b".
                string mailDatabasePath = IPhoneDirectories.GetMailDatabasePath(Frame.IPhone);
                mailDatabasePath = mailDatabasePath.Substring(0, mailDatabasePath.LastIndexOf('/'));

                string sourceFile = null;
                try
                {
                    // A fixed-name temp subfolder is emptied and recreated, so each delete starts
                    // from a clean folder. The copy keeps the local database file's name.
                    var directory = Path.Combine(Frame.UserSettings.CustomTempPath, "$$$TMP123");
                    if (Directory.Exists(directory))
                    {
                        Directory.Delete(directory, true);
                    }

                    Directory.CreateDirectory(directory);
                    sourceFile = Path.Combine(directory, Path.GetFileName(CopyOfMailDatabase) ?? string.Empty);
                    File.Copy(CopyOfMailDatabase, sourceFile);

                    // The modified local database copy is uploaded so that the device sees the
                    // deletions.
                    UploadFile(sourceFile, mailDatabasePath, false, false);
                    // The temp folder is removed only after a successful upload. On an IOException
                    // it stays, and the next delete removes it.
                    Directory.Delete(directory, true);
                }
                catch (NotSupportedException exc)
                {
                    Trace.WriteLine(this, TraceLevel.Error, exc);
                }
                catch (IOException ex)
                {
                    Trace.WriteLine(this, TraceLevel.Error, ex, Strings.ErrorOnEmailDBUpload.FormatPlaceHolders(CopyOfMailDatabase, sourceFile));
                }
                #endregion
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            finally
            {
                // OnLoaded is raised in the finally, so listeners always get the end of the
                // loading state started by OnLoading.
                OnLoaded(EventArgs.Empty);
                EmailListview.ResumeLayout();
                EmailListview.EndUpdate();
                InAction(false);
                Cursor = Cursors.Default;
            }
        }

        #region Email list view

        private void CollapsibleItem_ItemHover(object sender, CollapsibleListItemEventArgs e)
        {
            // Only items tagged with a message get a tooltip.
            if (e == null || e.GroupListItem == null || e.GroupListItem.Tag is Message == false)
            {
                return;
            }

            // The tooltip is built once per item and then kept. Later hovers return here without
            // querying the device again.
            if (!e.GroupListItem.ToolTipText.IsNullOrTrimmedEmpty())
            {
                return;
            }

            Message message = e.GroupListItem.Tag as Message;
            // Sixteen placeholders: label and value pairs for ID, date, sender, receiver, subject
            // and size, then the optional "not" word, the visibility text and the file-exists
            // text.
            string format = "{0}:\t\t{1}\n" + "{2}:\t\t{3} {4}\n" + "{5}:\t{6}\n" + "{7}:\t{8}\n" + "{9}:\t\t{10}\n" + "{11}:\t\t{12}\n{13}{14}\n\n{15}";

            if (Frame.CurrentUICultureInfo.TwoLetterISOLanguageName.Equals("EN", StringComparison.InvariantCultureIgnoreCase))
            {
                // The English layout uses double tabs after the Sender and Receiver labels as
                // well. The default layout uses single tabs there.
                format = "{0}:\t\t{1}\n" + "{2}:\t\t{3} {4}\n" + "{5}:\t\t{6}\n" + "{7}:\t\t{8}\n" + "{9}:\t\t{10}\n" + "{11}:\t\t{12}\n{13}{14}\n\n{15}";
            }

            // The receiver falls back to the sender when ToAddress is blank. Deleted messages get
            // the Strings.Not word and a space before the visibility text. The last line asks the
            // device whether the message file exists.
            e.GroupListItem.ToolTipText = string.Format(format,
                                                        Strings.ID, message.ID,
                                                        Strings.DateTime, message.ReceivedDate.ToLongDateString(), message.ReceivedDate.ToShortTimeString(),
                                                        Strings.Sender, message.Sender,
                                                        Strings.Receiver, message.ToAddress.IsNullOrTrimmedEmpty() ? message.Sender : message.ToAddress,
                                                        Strings.Subject, message.Subject,
                                                        Strings.Size, Frame.GetFormatedFileSize(message.Size),
                                                        message.Deleted ? "{0} ".FormatPlaceHolders(Strings.Not) : null,
                                                        Strings.VisibleOnIPhone,
                                                        Frame.IPhone.Exists(message.GetMessageFilePath(Frame.IPhone)) ? Strings.PhysicalMessageExists : Strings.PhysicalMessageNotExists);

        }

        #endregion

        /// <summary>
        /// Reset the search criterias
        /// </summary>
        private void ResetSearchCriteriaButton_Click(object sender, EventArgs e)
        {
            // Indeterminate and unchecked states put every criterion back to "not set", matching
            // the test in SearchButton_Click.
            ReadCheckBox.CheckState = CheckState.Indeterminate;
            DeletedCheckBox.CheckState = CheckState.Indeterminate;
            ReceiveDateTimePicker.Checked = false;
            SendDateTimePicker.Checked = false;
            SubjectTextBox.Text = null;
            ReceiverComboBox.Text = null;
            ContactComboBox.Text = null;
            BodyTextTextBox.Text = null;
            SenderComboBox.Text = null;

            // After the reset, the whole load runs again through the timer tick, which rebuilds
            // the tree and empties the list.
            TreeLoadTimer_Tick(sender, e);
        }

        private void EmailControl_SizeChanged(object sender, EventArgs e)
        {
            // Only the selected item's detail area is resized. With nothing selected this does
            // nothing.
            ResizeCollapsibleItemContainer();
        }

        private void AccountTreeView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                // F5 on the tree calls ReloadDatabases, a base control member, instead of the
                // local refresh.
                ReloadDatabases();
            }
        }

        #endregion

        #endregion

        #region Private methods

        /// <summary>
        /// Loads all mail accounts from the mail database
        /// </summary>
        private void BindAccounts()
        {
            try
            {
                // The tree and list are enabled only while connected. The finally's
                // InAction(false) re-enables the tree and other inputs but not the list.
                AccountTreeView.Enabled = Frame.IPhone.IsConnected;
                EmailListview.Enabled = Frame.IPhone.IsConnected;
                if (!Frame.IPhone.IsConnected)
                {
                    // Without a connection the cache, tree and list are cleared, and the
                    // no-connection notice is shown.
                    Mailboxes = null;
                    AccountTreeView.Nodes.Clear();
                    EmailListview.Items.Clear();
                    Frame.ShowNoConnectionToiPhone();
                    return;
                }

                InAction(true);
                AccountTreeView.Nodes.Clear();
                AccountTreeView.Focus();

                // Without jailbreak the tree is left empty after the notice. The finally still
                // re-enables the inputs.
                if (!Frame.IPhone.IsJailbreak)
                {
                    ShowIfNotJailbreakedMessage();
                    return;
                }

                // With no protected database copy, devices reporting major system version 4 or
                // higher get an error box. The database copy reference is cleared and the device
                // reconnected. Older versions go on with the plain copy.
                if (CopyOfMail4ProtectedDatabase == null)
                {
                    if (Frame.IPhone.SystemVersion.ProductVersion.Major >= 4)
                    {
                        MessageBox.Show(Strings.AccessDeniedErrorOnGetProtectedIndexDB, Strings.Error, MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                        CopyOfMailDatabase = null;
                        Frame.IPhone.ReConnect();
                        return;
                    }
                }

                // The root uses image index 2. AddAccounts fills it, and selecting it raises
                // AfterSelect, which clears the list because the root has no parent.
                var rootNode = new System.Windows.Forms.TreeNode(Strings.Accounts) { ImageIndex = 2, SelectedImageIndex = 2 };
                AccountTreeView.Nodes.Add(rootNode);

                AddAccounts(rootNode);
                rootNode.Expand();
                AccountTreeView.SelectedNode = rootNode;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex);
            }
            finally
            {
                InAction(false);

                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Adds accounts to trees's root node
        /// </summary>
        /// <param name="rootNode">Root node to start with</param>
        private void AddAccounts(System.Windows.Forms.TreeNode rootNode)
        {
            try
            {
                if (rootNode == null)
                {
                    return;
                }

                Cursor = Cursors.WaitCursor;
                // Layout and updates stay suspended while nodes are added. The finally sorts and
                // resumes them even after an error.
                AccountTreeView.SuspendLayout();
                AccountTreeView.BeginUpdate();

                rootNode.Nodes.Clear();

                string currentMail = null;
                System.Windows.Forms.TreeNode accountNameNode = null;
                // Maps each Exchange address to the folder helpers scanned once from its mailbox
                // directory. Later mailboxes with the same address are matched against those
                // helpers.
                var fullExchangesDict = new Dictionary<string, ExchangeHelper[]>();

                // The order of Mailboxes matters. Non-Exchange boxes attach to accountNameNode,
                // the account node created most recently by any branch.
                foreach (Mailbox box in Mailboxes)
                {
                    // Mailboxes without an address are not shown in the tree.
                    if (box.EmailAddress.IsNullOrTrimmedEmpty())
                    {
                        continue;
                    }

                    #region iPhone 4

                    if (box.AccountType == MailboxAccountType.Mobile_Me)
                    {
                        // A URL ending in "/" creates the account node. Any other URL becomes a
                        // subfolder of the latest account node, so the "/" entry has to come
                        // first.
                        if (box.Url.EndsWith("/"))
                        {
                            // The label is the address plus "(TypeName)" when Protocol is set.
                            // Without a protocol it is the address followed by a space. The node's
                            // Name is the mailbox path on the device.
                            accountNameNode = new System.Windows.Forms.TreeNode("{0} {1}".FormatPlaceHolders(box.EmailAddress, box.Protocol.IsNullOrTrimmedEmpty() ? null : "({0})".FormatPlaceHolders(box.TypeName)))
                            {
                                Name = box.GetMailboxPath(Frame.IPhone),
                                Tag = box
                            };

                            rootNode.Nodes.Add(accountNameNode);
                        }
                        else
                        {
                            AddAccountSubFolder(box, accountNameNode);
                        }
                    }

                    #endregion

                    #region Microsoft Exchange

                    else if (box.AccountType == MailboxAccountType.Exchange)
                    {
                        // Only the first mailbox seen for an Exchange address creates the account
                        // node and scans that address's device folders.
                        if (!fullExchangesDict.ContainsKey(box.EmailAddress))
                        {
                            accountNameNode = new System.Windows.Forms.TreeNode("{0} {1}".FormatPlaceHolders(box.EmailAddress, box.Protocol.IsNullOrTrimmedEmpty() ? null : "({0})".FormatPlaceHolders(box.TypeName)))
                            {
                                Name = box.GetMailboxPath(Frame.IPhone),
                                Tag = box
                            };
                            rootNode.Nodes.Add(accountNameNode);

                            fullExchangesDict.Add(box.EmailAddress, InitializeExchangeFolders(accountNameNode, box.GetMailboxPath(Frame.IPhone)));

                        }

                        if (fullExchangesDict.ContainsKey(box.EmailAddress))
                        {
                            foreach (ExchangeHelper helper in fullExchangesDict[box.EmailAddress])
                            {
                                // A numeric match, with both IDs set and equal, assigns the box
                                // and stops. The name match below assigns without stopping, so one
                                // box can land on several helpers.
                                if (helper.ExchangeUid.HasValue
                                    && box.ExchangeFolderNr.HasValue
                                    && helper.ExchangeUid == box.ExchangeFolderNr)
                                {
                                    helper.MailBox = box;
                                    break;
                                }
                                if (!helper.ExchangeUid.HasValue
                                    && !box.ExchangeFolderNr.HasValue
                                    && MatchedFolderMailbox(helper, box))
                                {
                                    helper.MailBox = box;
                                }
                            }
                        }
                    }

                    #endregion

                    #region Default account

                    else
                    {
                        // A new account node starts whenever the address differs from the previous
                        // box's. The same address appearing again later, not next in order, gets a
                        // second node.
                        if (currentMail != box.EmailAddress)
                        {
                            accountNameNode = new System.Windows.Forms.TreeNode(string.Format("{0} {1}", box.EmailAddress, (box.Protocol.IsNullOrTrimmedEmpty() ? null : string.Format("({0})", box.TypeName))))
                            {
                                Name = box.GetMailboxPath(Frame.IPhone),
                                Tag = box
                            };
                            rootNode.Nodes.Add(accountNameNode);

                            currentMail = box.EmailAddress;
                        }

                        AddAccountSubFolder(box, accountNameNode);
                    }

                    #endregion
                }

                // The root is tagged with false instead of a Mailbox, so every "as Mailbox" or "is
                // Mailbox" test treats it as no mailbox.
                rootNode.Tag = false;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            finally
            {
                // Sorting without a custom sorter orders the nodes by text. It runs in the
                // finally, so a partly built tree is also sorted.
                AccountTreeView.Sort();
                AccountTreeView.EndUpdate();
                AccountTreeView.ResumeLayout();

                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Matches an Exchange folder helper to a mailbox by name when neither has a numeric folder
        /// ID.
        /// </summary>
        private static bool MatchedFolderMailbox(ExchangeHelper box, Mailbox mailbox)
        {
            if (box == null || mailbox == null)
            {
                return false;
            }

            // Improved compatibility with iPhone OS 4.0
            if (!box.ExchangeUidAsString.IsNullOrTrimmedEmpty()
                && box.ExchangeUidAsString.EndsWith("DEFAULT", StringComparison.InvariantCultureIgnoreCase)
                && !mailbox.Folder.IsNullOrTrimmedEmpty()
                && mailbox.Folder.EndsWith("all", StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }

            // Otherwise the strings must be equal, with case counted. Two null strings also count
            // as equal.
            return string.Equals(box.ExchangeUidAsString, mailbox.Folder);
        }

        /// <summary>
        /// Adds a sub folder of an account
        /// </summary>
        /// <param name="mailbox">Current account</param>
        /// <param name="accountNameNode">Account name node</param>
        private void AddAccountSubFolder(Mailbox mailbox, System.Windows.Forms.TreeNode accountNameNode)
        {
            // The first matching URL suffix, ignoring case, picks the label and icon. For example,
            // a URL ending in "Sent Messages" gets the SendMessages label and image 15.
            if (mailbox.Url.EndsWith("inbox", StringComparison.InvariantCultureIgnoreCase) || mailbox.Url.EndsWith("Mail:Default", StringComparison.InvariantCultureIgnoreCase))
            {
                var mailboxNode = new System.Windows.Forms.TreeNode(Strings.Inbox)
                {
                    Name = mailbox.GetMailboxPath(Frame.IPhone),
                    ImageIndex = 10,
                    SelectedImageIndex = 10,
                    Tag = mailbox
                };
                accountNameNode.Nodes.Add(mailboxNode);

            }
            else if (mailbox.Url.EndsWith("draft", StringComparison.InvariantCultureIgnoreCase) || mailbox.Url.EndsWith("drafts", StringComparison.InvariantCultureIgnoreCase) || mailbox.Url.EndsWith("Mail:^r", StringComparison.InvariantCultureIgnoreCase))
            {
                var mailboxNode = new System.Windows.Forms.TreeNode(Strings.Draft)
                {
                    Name = mailbox.GetMailboxPath(Frame.IPhone),
                    ImageIndex = 9,
                    SelectedImageIndex = 9,
                    Tag = mailbox
                };
                accountNameNode.Nodes.Add(mailboxNode);

            }
            else if (mailbox.Url.EndsWith("deleted messages", StringComparison.InvariantCultureIgnoreCase) || mailbox.Url.EndsWith("trash", StringComparison.InvariantCultureIgnoreCase) || mailbox.Url.EndsWith("Mail:^k", StringComparison.InvariantCultureIgnoreCase))
            {
                var mailboxNode = new System.Windows.Forms.TreeNode(Strings.Trash)
                {
                    Name = mailbox.GetMailboxPath(Frame.IPhone),
                    ImageIndex = 13,
                    SelectedImageIndex = 13,
                    Tag = mailbox
                };
                accountNameNode.Nodes.Add(mailboxNode);

            }
            else if (mailbox.Url.EndsWith("send messages", StringComparison.InvariantCultureIgnoreCase) || mailbox.Url.EndsWith("sent messages", StringComparison.InvariantCultureIgnoreCase) || mailbox.Url.EndsWith("Mail:^f", StringComparison.InvariantCultureIgnoreCase))
            {
                var mailboxNode = new System.Windows.Forms.TreeNode(Strings.SendMessages)
                {
                    Name = mailbox.GetMailboxPath(Frame.IPhone),
                    ImageIndex = 15,
                    SelectedImageIndex = 15,
                    Tag = mailbox
                };
                accountNameNode.Nodes.Add(mailboxNode);

            }
            else if (mailbox.Url.EndsWith("spam", StringComparison.InvariantCultureIgnoreCase) || mailbox.Url.EndsWith("junk", StringComparison.InvariantCultureIgnoreCase) || mailbox.Url.EndsWith("Mail:^s", StringComparison.InvariantCultureIgnoreCase))
            {

                var mailboxNode = new System.Windows.Forms.TreeNode(Strings.olFolderJunk)
                {
                    Name = mailbox.GetMailboxPath(Frame.IPhone),
                    ImageIndex = 11,
                    SelectedImageIndex = 11,
                    Tag = mailbox
                };
                accountNameNode.Nodes.Add(mailboxNode);

            }
            else
            {
                // A URL with no known suffix keeps the mailbox's own folder name, with the generic
                // folder image 8.
                var mailboxNode = new System.Windows.Forms.TreeNode(mailbox.Folder)
                {
                    Name = mailbox.GetMailboxPath(Frame.IPhone),
                    ImageIndex = 8,
                    SelectedImageIndex = 8,
                    Tag = mailbox
                };
                accountNameNode.Nodes.Add(mailboxNode);
            }
        }

        /// <summary>
        /// Fills the list view with emails
        /// </summary>
        /// <param name="mailboxes">The mailboxes to process</param>
        private void FillListView(IEnumerable<Mailbox> mailboxes)
        {
            Trace.WriteLine(null, TraceLevel.Verbose, "FillListView EmailListView1 ->");
            Trace.WriteLine(null, TraceLevel.Verbose, string.Format("ListView: {0}", EmailListview.Name));

            try
            {
                // The return still runs the finally, which updates the count label and raises
                // OnLoaded.
                if (mailboxes == null)
                {
                    return;
                }

                Cursor = Cursors.WaitCursor;
                // The list is cleared before updates are suspended, and DoEvents below lets the
                // waiting text paint before loading starts.
                EmailListview.Items.Clear();
                EmailListview.SuspendLayout();
                EmailListview.BeginUpdate();
                EmailListview.WaitingText = Strings.LoadingMailMessages;
                EmailListview.ShowWaitingText = true;
                System.Windows.Forms.Application.DoEvents();
                EmailListview.LoadingProgress.Visible = true;
                OnLoading(new EventArgs<string>(Strings.LoadingMailMessages));

                GC.Collect();
                foreach (Mailbox mail in mailboxes)
                {
                    // multiUpdate is true, so each inner call appends without clearing and leaves
                    // the finishing steps to this method's finally.
                    FillListView(mail.GetMailMessages(true), true);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            finally
            {
                EmailListview.LoadingProgress.Visible = false;
                EmailListview.EndUpdate();
                EmailListview.ResumeLayout();
                MessagesCountLabel.Text = Strings.MessagesFound.FormatPlaceHolders(EmailListview.Items.Count);
                // With items present, the waiting text is hidden. With none, the last mailbox's
                // "no emails" state stays, or the loading text if there were no mailboxes at all.
                if (EmailListview.Items.Count > 0)
                {
                    EmailListview.WaitingText = Strings.NonMessageAccountSelected;
                    EmailListview.ShowWaitingText = false;
                }
                OnLoaded(EventArgs.Empty);

                Cursor = Cursors.Default;
            }

            Trace.WriteLine(null, TraceLevel.Verbose, "FillListView EmailListView1 <-");
        }

        /// <summary>
        /// Fills the list view with emails
        /// </summary>
        /// <param name="messages">The emails to shwo</param>
        /// <param name="multiUpdate">Set to true if the listview was manipulated by a caller</param>
        private void FillListView(Message[] messages, bool multiUpdate)
        {
            Trace.WriteLine(null, TraceLevel.Verbose, "FillListView EmailListView2 ->");
            Trace.WriteLine(null, TraceLevel.Verbose, string.Format("ListView: {0}", EmailListview.Name));

            try
            {
                // Only a standalone call prepares the list. Under multiUpdate the caller has
                // already cleared it and suspended updates.
                if (!multiUpdate)
                {
                    Cursor = Cursors.WaitCursor;

                    EmailListview.SuspendLayout();
                    EmailListview.BeginUpdate();
                    EmailListview.Items.Clear();

                    EmailListview.LoadingProgress.Visible = true;
                    EmailListview.WaitingText = Strings.LoadingMailMessages;
                    EmailListview.ShowWaitingText = true;
                    System.Windows.Forms.Application.DoEvents();

                    OnLoading(new EventArgs<string>(Strings.LoadingMailMessages));

                    GC.Collect();
                }
                // An empty or null array shows the "no emails" waiting text and returns. Under
                // multiUpdate a later mailbox with messages turns it off again.
                EmailListview.ShowWaitingText = messages == null || messages.Length == 0;
                if (messages == null || messages.Length == 0)
                {
                    EmailListview.WaitingText = Strings.NoEmailsFound;
                    return;
                }

                // The contact is read once per fill. With a blank contact box every message is
                // listed, and otherwise IsKnownContact decides.
                Person contact = GetPersonFromComboBox(ContactComboBox);
                for (int i = 0; i < messages.Length; i++)
                {
                    System.Windows.Forms.Application.DoEvents();

                    // The progress value steps from 0 to Length − 1 against a maximum of Length.
                    EmailListview.LoadingProgress.Value = i;
                    EmailListview.LoadingProgress.Maximum = messages.Length;

                    Message message = messages[i];
                    Trace.WriteLine(null, TraceLevel.Verbose, string.Format("message: {0}: {1}", message.ID, message.To));
                    System.Windows.Forms.Application.DoEvents();

                    //  Fill message address combo boxes
                    if (message.FromAddress != null && !SenderComboBox.Items.Contains(message.FromAddress))
                    {
                        SenderComboBox.Items.Add(message.FromAddress);
                    }
                    if (message.ToAddress != null && !ReceiverComboBox.Items.Contains(message.ToAddress))
                    {
                        ReceiverComboBox.Items.Add(message.ToAddress);
                    }

                    if (ContactComboBox.Text.IsNullOrTrimmedEmpty() || IsKnownContact(message, contact))
                    {
                        var item = new CollapsibleListItem();

                        // This bold font is replaced two lines below, where the font is rebuilt as
                        // bold or regular from Read, in the same family and size.
                        if (!message.Read)
                        {
                            item.Font = new Font(item.Font, FontStyle.Bold);
                        }

                        // Layout: "date time - sender - (not visible)", then a "\n\r" break and
                        // the subject. Subjects shorter than 50 characters stay whole. Longer ones
                        // keep 50 characters plus "...", so 60 characters become 53.
                        item.Text = string.Format("{0}: {1} {2} - {3}: {4}  -  ({5}{6})\n\r{7}: {8}",
                                                  Strings.DateTime, message.ReceivedDate.ToShortDateString(), message.ReceivedDate.ToShortTimeString(),
                                                  Strings.Sender, message.FromAddress.IsNullOrTrimmedEmpty() ? message.Sender : message.FromAddress,
                                                  message.Deleted ? "{0} ".FormatPlaceHolders(Strings.Not) : null,
                                                  Strings.VisibleOnIPhone,
                                                  Strings.Subject, message.Subject.IsNullOrTrimmedEmpty() || message.Subject.Length < 50 ? message.Subject : string.Format("{0}...", message.Subject.Substring(0, 50)));

                        item.Font = new Font(item.Font.FontFamily, item.Font.Size, message.Read ? FontStyle.Regular : FontStyle.Bold);
                        item.Tag = message;
                        // Each new item gets its own hover, click and collapse or expand handlers,
                        // which build tooltips, show details and resize the item.
                        item.ItemHover += CollapsibleItem_ItemHover;
                        item.ItemClicked += EmailListItem_ItemClicked;
                        item.Collapsed += CollapsibleItem_CollapsedOrExpanded;
                        item.Expanded += CollapsibleItem_CollapsedOrExpanded;

                        Trace.WriteLine(null, TraceLevel.Verbose, "Add item to listview");
                        EmailListview.Items.Add(item);
                    }
                }

                //  Update sorting
                Sorter.SortColumn = 1;
                Sorter.Order = SortOrder.Descending;
            }
            catch (IOException ex)
            {
                // IO failures are traced as warnings and other failures as errors. Items added
                // before the failure stay in the list.
                Trace.WriteLine(null, TraceLevel.Warning, ex);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            finally
            {
                // Only a standalone call finishes the update. Under multiUpdate the outer
                // FillListView does it once for all mailboxes.
                if (!multiUpdate)
                {
                    EmailListview.LoadingProgress.Visible = false;
                    EmailListview.EndUpdate();
                    EmailListview.ResumeLayout();
                    MessagesCountLabel.Text = Strings.MessagesFound.FormatPlaceHolders(EmailListview.Items.Count);
                    if (EmailListview.Items.Count > 0)
                    {
                        EmailListview.WaitingText = Strings.NonMessageAccountSelected;
                        EmailListview.ShowWaitingText = false;
                    }
                    OnLoaded(EventArgs.Empty);
                    Cursor = Cursors.Default;
                }
            }

            Trace.WriteLine(null, TraceLevel.Verbose, "FillListView EmailListView2 <-");
        }

        private void CollapsibleItem_CollapsedOrExpanded(object sender, CollapsibleListItemEventArgs e)
        {
            // Collapsing or expanding an item resizes the selected item's detail area to the
            // window.
            ResizeCollapsibleItemContainer();
        }

        /// <summary>
        /// Exports the e-mails to a given format
        /// </summary>
        /// <param name="node">The current node (account)</param>
        /// <param name="format">Destination format</param>
        /// <param name="overwrite">gets or sets if existing destination files should be overwritten</param>
        private void ExportEmails(System.Windows.Forms.TreeNode node, ExportFormat format, bool overwrite)
        {
            if (node == null)
            {
                return;
            }

            // The node's mailbox comes from a Mailbox tag or from an Exchange helper's MailBox.
            // The root's false tag gives null, which means every mailbox.
            var selectedMailbox = node.Tag as Mailbox ?? (node.Tag is ExchangeHelper ? ((ExchangeHelper)node.Tag).MailBox : null);
            // This uses the same URL-prefix rule as listing, so a node exports its mailbox and
            // every sub-mailbox.
            Mailbox[] mailboxes = selectedMailbox == null ? Mailboxes : Array.FindAll(Mailboxes,
                                                                                      mailboxInt =>
                                                                                      mailboxInt.Url.StartsWith(
                                                                                          selectedMailbox.Url));
            string path = string.Empty;
            // File-based formats ask for a target folder first, and cancelling ends the export.
            if (format != ExportFormat.Microsoft_Outlook)
            {
                if (DownloadDialog.ShowDialog(this) == DialogResult.OK)
                {
                    path = DownloadDialog.SelectedPath;
                }
                else
                {
                    return;
                }
            }

            // For Outlook, one application and one folder choice serve every mailbox.
            Application app = null;
            NameSpace ns = null;
            // Outbox is only the starting value. For Outlook it is replaced by the folder dialog's
            // result.
            var destinationFolder = new Forms.MSOutlookExportForm.OutlookFolder
                                        {
                                            Folder = OlDefaultFolders.olFolderOutbox
                                        };
            if (format == ExportFormat.Microsoft_Outlook)
            {
                try
                {
                    // One Outlook application and MAPI namespace are shared by all mailboxes. A
                    // failure here, or a cancelled dialog, ends the export.
                    app = new Application();
                    ns = app.GetNamespace("MAPI");

                    var frm = new Forms.MSOutlookExportForm(Frame);
                    destinationFolder = frm.ShowDialog(this);
                    if (frm.DialogResult != DialogResult.OK)
                    {
                        return;
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(this, TraceLevel.Error, ex);
                    return;
                }
            }

            try
            {
                foreach (Mailbox box in mailboxes)
                {
                    if (box.EmailAddress.IsNullOrTrimmedEmpty())
                    {
                        continue;
                    }

                    string destinationDir = selectedMailbox == null
                                                ? Path.Combine(Path.Combine(path, box.EmailAddress),
                                                               box.Folder ?? string.Empty)
                                                : Path.Combine(path, box.Folder ?? string.Empty);

                    ExportEmails(box, format, destinationDir, overwrite, app, ns, destinationFolder);
                }

                // The success box appears once the loop ends. The per-mailbox overload traces its
                // own failures, so it also appears after partial failures.
                MessageBox.Show(this, Strings.DownloadSuccessed, Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (ArgumentNullException exc)
            {
                Trace.WriteLine(this, TraceLevel.Warning, exc);
            }
        }

        /// <summary>
        /// Exports the e-mails to a given format
        /// </summary>
        /// <param name="mailbox">The current mailbox</param>
        /// <param name="format">Destination format</param>
        /// <param name="destinationDir">The destination directory</param>
        /// <param name="overwrite">gets or sets if existing destinationfiles should be overwritten</param>
        private void ExportEmails(Mailbox mailbox, ExportFormat format, string destinationDir, bool? overwrite, Application app, NameSpace ns, Forms.MSOutlookExportForm.OutlookFolder destinationFolder)
        {
            if (mailbox == null)
            {
                return;
            }

            try
            {
                // File formats need a target directory. This throw is caught and traced by this
                // method's own catch.
                if (format != ExportFormat.Microsoft_Outlook && destinationDir.IsNullOrTrimmedEmpty())
                {
                    throw new ArgumentNullException("destinationDir", Strings.SelectDestinationFolder);
                }

                Message[] messages = mailbox.GetMailMessages(false);
                if (messages == null)
                {
                    return;
                }

                // An exception from one message ends this mailbox's export. CreateMSOLK_Mail and
                // CreateText_Mail catch their own errors, but CopyOriginal_Mail does not.
                foreach (Message message in messages)
                {
                    if (format == ExportFormat.Microsoft_Outlook)
                    {
                        CreateMSOLK_Mail(message, app, ns, destinationFolder);
                    }
                    else if (format == ExportFormat.Text_Format)
                    {
                        // A null overwrite flag means existing files are kept.
                        CreateText_Mail(message, destinationDir, null, overwrite ?? false);
                    }
                    else
                    {
                        // multiCopy is true, so a missing device file is skipped silently instead
                        // of showing a box for each message.
                        CopyOriginal_Mail(mailbox, message, destinationDir, true);
                    }

                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex);
            }
        }

        /// <summary>
        /// Exports the e-mails to a given format
        /// </summary>
        /// <param name="emailItems">E-mails to process</param>
        /// <param name="format">Destination format</param>
        private void ExportEmails(ICollection<CollapsibleListItem> emailItems, ExportFormat format)
        {
            // A null collection throws, while an empty one shows an info box and exports nothing.
            if (emailItems == null)
            {
                throw new ArgumentNullException("emailItems", "The parameter 'emailItems' can not be null.");
            }

            if (emailItems.Count == 0)
            {
                MessageBox.Show(this, Strings.NonFilesSelected, Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            try
            {
                if (format == ExportFormat.Microsoft_Outlook)
                {
                    CreateMSOLK_Mails(emailItems);
                }
                else if (format == ExportFormat.Text_Format)
                {
                    CreateText_Mails(emailItems);
                }
                else
                {
                    CopyOriginal_Mails(emailItems);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex);
            }
        }

        private void CreateMSOLK_Mails(IEnumerable<CollapsibleListItem> emailItems)
        {
            try
            {
                // Every call starts an Outlook application and asks for the destination folder
                // once for all items.
                var app = new Application();
                NameSpace ns = app.GetNamespace("MAPI");
                var frm = new Forms.MSOutlookExportForm(Frame);

                Forms.MSOutlookExportForm.OutlookFolder destinationFolder = frm.ShowDialog(this);
                if (frm.DialogResult != DialogResult.OK)
                {
                    return;
                }

                // Each message is created in its own try, so one failure does not stop the rest.
                foreach (CollapsibleListItem item in emailItems)
                {
                    var message = item.Tag as Message;
                    if (message != null)
                    {
                        try
                        {
                            CreateMSOLK_Mail(message, app, ns, destinationFolder);
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteLine(this, TraceLevel.Error, ex);
                        }
                    }
                }
            }
            catch (System.Runtime.InteropServices.InvalidComObjectException ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex);
                return;
            }
        }

        private void CreateMSOLK_Mail(Message message, Application olkApp, NameSpace olkNamespace, Forms.MSOutlookExportForm.OutlookFolder destinationFolder)
        {
            if (message == null)
            {
                return;
            }

            try
            {
                // Missing Outlook objects are created here, so a caller may pass null. A namespace
                // that is still null ends the export quietly.
                if (olkApp == null)
                {
                    olkApp = new Application();
                }
                if (olkNamespace == null)
                {
                    olkNamespace = olkApp.GetNamespace("MAPI");
                }

                if (olkNamespace == null)
                {
                    return;
                }

                // Builds a plain-text mail item from the receiver, subject and body, with its read
                // state taken from the dialog. It is then moved into the default Outlook folder of
                // the chosen kind.
                Microsoft.Office.Interop.Outlook.MailItem mailItem = (MailItem)olkApp.CreateItem(OlItemType.olMailItem);
                mailItem.To = message.ToAddress;
                mailItem.Subject = message.Subject;
                mailItem.Body = message.Body;
                mailItem.BodyFormat = OlBodyFormat.olFormatPlain;
                mailItem.UnRead = !destinationFolder.IsRead;
                mailItem.Move(olkNamespace.GetDefaultFolder(destinationFolder.Folder));
            }
            catch (Exception ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex);
            }
        }

        private void CreateText_Mails(ICollection<CollapsibleListItem> emailItems)
        {
            string path;
            string file = null;

            DownloadFileDialog.Filter = Strings.EmailFilter;
            DownloadFileDialog.FileName = "EmailExport.eml";
            // One item opens a file dialog and uses the chosen name, by default "EmailExport.eml".
            // Several items open a folder dialog and get generated names. A cancelled dialog
            // returns.
            if (emailItems.Count == 1 && DownloadFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                path = Path.GetDirectoryName(DownloadFileDialog.FileName);
                file = Path.GetFileName(DownloadFileDialog.FileName);
            }
            else if (emailItems.Count > 1 && DownloadDialog.ShowDialog(this) == DialogResult.OK)
            {
                path = DownloadDialog.SelectedPath;
            }
            else
            {
                return;
            }

            foreach (CollapsibleListItem item in emailItems)
            {
                // Existing files are overwritten. Items without a message tag pass null, which
                // CreateText_Mail skips.
                CreateText_Mail(item.Tag as Message, path, file, true);
            }
        }

        private void CreateText_Mail(Message message, string destinationDir, string destinationFile, bool? overwrite)
        {
            // A null message or a blank directory returns quietly. The directory is created
            // outside the try, so errors creating it reach the caller.
            if (message == null || destinationDir.IsNullOrTrimmedEmpty())
            {
                return;
            }

            if (!Directory.Exists(destinationDir))
            {
                Directory.CreateDirectory(destinationDir);
            }

            try
            {
                // Uses the sender when there is no From address and the To field when there is no
                // ToAddress. A malformed address raises FormatException, traced below as a
                // warning.
                var mailMessage = new System.Net.Mail.MailMessage(message.FromAddress ?? message.Sender, message.ToAddress ?? message.To, message.Subject, message.Body);

                if (!message.Cc.IsNullOrTrimmedEmpty())
                {
                    mailMessage.CC.Add(message.Cc);
                }

                if (!message.Encoding.IsNullOrTrimmedEmpty())
                {
                    // The encoding is looked up by its stored name. An unknown name throws, and
                    // the final catch traces it.
                    mailMessage.BodyEncoding = Encoding.GetEncoding(message.Encoding);
                }

                if (destinationFile == null)
                {
                    // Builds date_time.ms.txt from the received time with two-digit parts, for
                    // example month 3 as "03". Millisecond is 0 to 999, so the first test never
                    // holds and the part is always "0" plus the value: 7 gives "07" and 123 gives
                    // "0123".
                    destinationFile = "{0}{1}{2}_{3}{4}{5}.{6}.txt".FormatPlaceHolders(
                        message.ReceivedDate.Year,
                        message.ReceivedDate.Month >= 10 ? message.ReceivedDate.Month.ToString() : "0{0}".FormatPlaceHolders(message.ReceivedDate.Month),
                        message.ReceivedDate.Day >= 10 ? message.ReceivedDate.Day.ToString() : "0{0}".FormatPlaceHolders(message.ReceivedDate.Day),
                        message.ReceivedDate.Hour >= 10 ? message.ReceivedDate.Hour.ToString() : "0{0}".FormatPlaceHolders(message.ReceivedDate.Hour),
                        message.ReceivedDate.Minute >= 10 ? message.ReceivedDate.Minute.ToString() : "0{0}".FormatPlaceHolders(message.ReceivedDate.Minute),
                        message.ReceivedDate.Second >= 10 ? message.ReceivedDate.Second.ToString() : "0{0}".FormatPlaceHolders(message.ReceivedDate.Second),
                        (message.ReceivedDate.Millisecond >= 1000
                        ? (message.ReceivedDate.Millisecond >= 100
                            ? (message.ReceivedDate.Millisecond >= 10 ? message.ReceivedDate.Millisecond.ToString() : "000{0}".FormatPlaceHolders(message.ReceivedDate.Millisecond))
                            : "00{0}".FormatPlaceHolders(message.ReceivedDate.Millisecond))
                        : "0{0}".FormatPlaceHolders(message.ReceivedDate.Millisecond)));
                }

                // A file name given by the caller, such as the dialog's choice, is used unchanged.
                // Without an overwrite flag, existing files are kept.
                mailMessage.Save(Path.Combine(destinationDir, destinationFile), overwrite ?? false);
            }
            catch (IOException ex)
            {
                Trace.WriteLine(this, TraceLevel.Warning, ex);
            }
            catch (FormatException ex)
            {
                Trace.WriteLine(null, TraceLevel.Warning, ex, Strings.WrongEmailFormat.FormatPlaceHolders(message.Sender));
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }

        private void CopyOriginal_Mails(IEnumerable<CollapsibleListItem> emailItems)
        {
            DownloadFileDialog.Filter = Strings.EmailFilter;
            string path;
            // Original copies always go to a chosen folder, even for a single item, which is
            // created if missing.
            if (DownloadDialog.ShowDialog(this) == DialogResult.OK)
            {
                path = DownloadDialog.SelectedPath;
            }
            else
            {
                return;
            }

            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            Mailbox mailbox = null;
            foreach (CollapsibleListItem item in emailItems)
            {
                var message = item.Tag as Message;

                if (message != null)
                {
                    // The mailbox is looked up again only when the message's mailbox ID differs
                    // from the previous one, so runs from one mailbox reuse it.
                    if (mailbox == null || mailbox.ID != message.MailboxID)
                    {
                        mailbox = Array.Find(Mailboxes, mailboxInt => mailboxInt.ID == message.MailboxID);
                    }

                    // multiCopy is false here, so every message whose device file is missing shows
                    // its own info box.
                    CopyOriginal_Mail(mailbox, message, path, false);
                }
            }
        }

        private void CopyOriginal_Mail(Mailbox mailbox, Message message, string destinationDir, bool multiCopy)
        {
            // A message whose mailbox is not in Mailboxes is skipped without notice.
            if (message == null || mailbox == null)
            {
                return;
            }

            string mailFile = message.GetMessageFilePath(Frame.IPhone, mailbox);
            if (Frame.IPhone.Exists(mailFile))
            {
                // Downloads the message file only if the device still has it. The file's path is
                // built from the message and its mailbox.
                DownloadFile(mailFile, destinationDir, true, true);
            }
            else if (!multiCopy)
            {
                MessageBox.Show(this, Strings.EmailNoLongerOnIPhone.FormatPlaceHolders(message.ReceivedDate.ToShortDateString(), message.ReceivedDate.ToShortTimeString()), Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Checks or unchecks all list view items
        /// </summary>
        private void CheckListItems(CheckState state)
        {
            // Sets the check state on every list item, including items the current filter left
            // collapsed.
            foreach (CollapsibleListItem item in EmailListview.Items)
            {
                item.CheckboxCheckState = state;
            }
        }

        /// <summary>
        /// Disable or enable controls when working is in action
        /// </summary>
        private void InAction(bool disable)
        {
            // Toggles the inputs that could start another operation. The list and the tree's node
            // contents are left as they are.
            DownloadButton.Enabled = !disable;
            AccountTreeView.Enabled = !disable;
            SearchButton.Enabled = !disable;
            ResetSearchCriteriaButton.Enabled = !disable;
            MessagesContextMenuStrip.Enabled = !disable;
            MailboxesTreeContextMenu.Enabled = !disable;
            ReadCheckBox.Enabled = !disable;
            DeletedCheckBox.Enabled = !disable;
            ReceiveDateTimePicker.Enabled = !disable;
            SendDateTimePicker.Enabled = !disable;
            SubjectTextBox.Enabled = !disable;
            ReceiverComboBox.Enabled = !disable;
            ContactComboBox.Enabled = !disable;
            BodyTextTextBox.Enabled = !disable;
            SenderComboBox.Enabled = !disable;
        }

        /// <summary>
        /// Resizes the searchResult container
        /// </summary>
        private void ResizeCollapsibleItemContainer()
        {
            // Only the first selected item is resized. With no selection nothing changes.
            if (EmailListview.SelectedItems == null || EmailListview.SelectedItems.Count == 0)
            {
                return;
            }

            int freeContainerHeight;
            if (Frame.Form.Height <= 600)
            {
                // Windows up to 600 pixels tall get a fixed 280-pixel detail area. Taller ones
                // grow it by the extra height minus 20, so 800 gives 280 + 800 − 600 − 20 = 460
                // and 610 gives 270.
                freeContainerHeight = 280;
            }
            else
            {
                freeContainerHeight = 280 + Frame.Form.Height - 600 - 20;
            }

            EmailListview.SelectedItems[0].Height = freeContainerHeight;
            EmailListview.SelectedItems[0].Refresh();
        }


        /// <summary>
        /// Scans an Exchange account's device folders recursively, adds a tree node for each, and
        /// returns a flat array of helpers, one for each ".mbox" folder found at any depth.
        /// </summary>
        private ExchangeHelper[] InitializeExchangeFolders(System.Windows.Forms.TreeNode rootNode, string directoryPath)
        {
            var list = new List<ExchangeHelper>();
            string[] dirs = Frame.IPhone.GetDirectories(directoryPath);
            // A path with no subdirectories yields an empty array, so the caller's dictionary
            // still gets an entry.
            if (dirs == null || dirs.Length == 0)
            {
                return list.ToArray();
            }

            foreach (string dir in dirs)
            {
                if (dir.IsNullOrTrimmedEmpty())
                {
                    continue;
                }

                string displayName;
                if (dir.EndsWith(".mbox", StringComparison.InvariantCultureIgnoreCase))
                {
                    // Names exactly 36 or 41 characters long are labelled Inbox. Other ".mbox"
                    // names lose the extension before the Apple-to-Windows text conversion.
                    displayName = EncodingConverter.ConvertAppleToWindows(dir.Length == 36
                                                                          || dir.Length == 41
                                                                              ? Strings.Inbox
                                                                              : dir.Substring(0,
                                                                                              dir.LastIndexOf(
                                                                                                  ".mbox",
                                                                                                  StringComparison.
                                                                                                      InvariantCultureIgnoreCase)));
                }
                else
                {
                    // Folders without ".mbox" are mapped through ConvertFromGoogleMailAccountName
                    // unless their length is 36 or 41.
                    displayName = EncodingConverter.ConvertAppleToWindows(dir.Length == 36 || dir.Length == 41 ? Strings.Inbox : ConvertFromGoogleMailAccountName(dir));
                }

                var currentFullPath = string.Format("{0}/{1}", directoryPath, dir);
                var node = new System.Windows.Forms.TreeNode(displayName);

                // The first keyword rule that matches, ignoring case, picks the icon: drafts 9,
                // inbox 10, junk or spam 11, outgoing 12, deleted items 13, RSS 14, sent 15,
                // otherwise 8. For example, "Sent Items" gets 15.
                if (displayName.StartsWith("draft", StringComparison.InvariantCultureIgnoreCase) || (displayName.StartsWith("entwr", StringComparison.InvariantCultureIgnoreCase) && displayName.EndsWith("rfe", StringComparison.InvariantCultureIgnoreCase)))
                {
                    node.ImageIndex = 9;
                }
                else if (string.Equals(displayName, Strings.Inbox) || displayName.StartsWith("inbox", StringComparison.InvariantCultureIgnoreCase))
                {
                    node.ImageIndex = 10;
                }
                else if (displayName.IndexOf("junk", StringComparison.InvariantCultureIgnoreCase) > -1 || displayName.IndexOf("spam", StringComparison.InvariantCultureIgnoreCase) > -1)
                {
                    node.ImageIndex = 11;
                }
                else if (displayName.IndexOf("output", StringComparison.InvariantCultureIgnoreCase) > -1 || displayName.IndexOf("ausgang", StringComparison.InvariantCultureIgnoreCase) > -1)
                {
                    node.ImageIndex = 12;
                }
                else if (displayName.IndexOf("recycle", StringComparison.InvariantCultureIgnoreCase) > -1 || displayName.IndexOf("schte objekte", StringComparison.InvariantCultureIgnoreCase) > -1 || displayName.IndexOf("papierkorb", StringComparison.InvariantCultureIgnoreCase) > -1)
                {
                    node.ImageIndex = 13;
                }
                else if (displayName.IndexOf("rss", StringComparison.InvariantCultureIgnoreCase) > -1)
                {
                    node.ImageIndex = 14;
                }
                else if (displayName.IndexOf("sent", StringComparison.InvariantCultureIgnoreCase) > -1 || displayName.IndexOf("gesendete objekte", StringComparison.InvariantCultureIgnoreCase) > -1)
                {
                    node.ImageIndex = 15;
                }
                else
                {
                    node.ImageIndex = 8;
                }

                node.SelectedImageIndex = node.ImageIndex;
                rootNode.Nodes.Add(node);

                //  Mailbox path
                bool setMailbox = false;
                // Each ".mbox" folder gets a helper, kept both in the returned list and on its
                // node.
                if (dir.EndsWith(".mbox", StringComparison.InvariantCultureIgnoreCase))
                {
                    var helper = new ExchangeHelper(Frame.IPhone)
                                     {
                                         MailboxPath = currentFullPath,
                                         Name = displayName
                                     };
                    list.Add(helper);
                    node.Tag = helper;

                    // Looks back through the siblings for an untagged node with children and the
                    // same text, meaning a plain folder of that name scanned earlier. That node
                    // takes the helper and the ".mbox" node is removed, so "Work" and "Work.mbox"
                    // merge into one node.
                    for (int i = rootNode.Nodes.Count - 1; i >= 0; i--)
                    {
                        System.Windows.Forms.TreeNode item = rootNode.Nodes[i];
                        if (item != null && item.Tag == null && item.Nodes.Count != 0 && string.Equals(item.Text, displayName))
                        {
                            item.Tag = helper;
                            setMailbox = true;
                            break;
                        }
                    }

                    if (setMailbox)
                    {
                        rootNode.Nodes.Remove(node);
                    }
                }

                //  Sub folders
                if (Frame.IPhone.HasSubDirectories(currentFullPath) && !dir.EndsWith(".mbox", StringComparison.InvariantCultureIgnoreCase))
                {
                    list.AddRange(InitializeExchangeFolders(node, currentFullPath));
                }
            }

            return list.ToArray();
        }

        /// <summary>
        /// Maps special folder suffixes such as "Mail:Default" or "Mail:^f" to localized names.
        /// Blank or unknown names come back unchanged.
        /// </summary>
        private static string ConvertFromGoogleMailAccountName(string folderName)
        {
            if (folderName.IsNullOrTrimmedEmpty())
            {
                return folderName;
            }

            if (folderName.EndsWith("Mail:Default", StringComparison.InvariantCultureIgnoreCase))
            {
                return Strings.Inbox;
            }

            if (folderName.EndsWith("Mail:^f", StringComparison.InvariantCultureIgnoreCase))
            {
                return Strings.SentMessages;
            }

            if (folderName.EndsWith("Mail:^k", StringComparison.InvariantCultureIgnoreCase))
            {
                return Strings.Trash;
            }

            if (folderName.EndsWith("Mail:^s", StringComparison.InvariantCultureIgnoreCase))
            {
                return Strings.olFolderJunk;
            }

            if (folderName.EndsWith("Mail:^r", StringComparison.InvariantCultureIgnoreCase))
            {
                return Strings.Draft;
            }

            return folderName;
        }

        #endregion
    }
}
