/*
 * Lists the connected device's SMS messages in a tree, shows a selected conversation as speech
 * bubbles or a single message as text, and writes chosen messages to text or CSV files. Loading
 * runs through LoadTimer_Tick, which is reached from the Load event, device connection, frame
 * culture changes, searches, the view selector, refresh, reset and delete. It clears the tree with
 * InAction(true), queries the device with SearchCriteria and rebuilds the tree in FillTree. Each
 * node's Tag carries its meaning: boxed int 0 for the root, IPerson, IGrouping, an ordered
 * sequence or a single ISMSMessage. Selection, export, delete and sorting all branch on that Tag
 * type, and _selectedTreeNode, set by mouse clicks, is what the context-menu export and delete act
 * on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Globalization;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using System.ComponentModel;

using Evrefen.Serialization;
using Evrefen.Common;
using Evrefen.Controls.SpeechBubble;
using Evrefen.IPhoneLib;
using Evrefen.IPhoneLib.Data;

using Trace = Evrefen.Common.Trace;

namespace Evrefen.IPhoneExplorer.Controls
{
    public partial class SMSControl : BaseUserControl
    {
        #region Consts & Enums
        /// <summary>
        /// Chooses the writer in CreateFile. TXT writes a labelled multi-line file and CSV writes
        /// one semicolon-separated line. The value also sets the extension of file names that
        /// CreateFile generates.
        /// </summary>
        private enum ExportFormat
        {
            TXT,
            CSV
        }
        #endregion

        #region Fields
        /// <summary>
        /// Node under the pointer at the last mouse click in the tree, or null when the click hit
        /// empty space. Context-menu export and delete act on this node rather than on
        /// SelectedNode, so selecting with the keyboard does not change their target.
        /// </summary>
        private TreeNode _selectedTreeNode;
        #endregion

        #region Properties
        /// <summary>
        /// Builds a fresh criteria object on every read, so each reload queries with whatever the
        /// search controls show at that moment.
        /// </summary>
        private SMSMessageSearchCriterias SearchCriteria
        {
            get
            {
                // An unchecked date picker becomes null, meaning no date filter. The Indeterminate
                // state of the three-state Read box becomes null, meaning read or unread. Checked
                // means read only and unchecked means unread only. The contact selector is not
                // part of the criteria; FillTree applies it while building person nodes.
                return new SMSMessageSearchCriterias
                {
                    ReceivedDate = ReceiveDateTimePicker.Checked ? (DateTime?)ReceiveDateTimePicker.Value : null,
                    FromPhoneNumber = NumbersComboBox.Text,
                    Text = TextTextBox.Text,
                    Read = (ReadCheckBox.CheckState == CheckState.Indeterminate) ? (bool?)null : ReadCheckBox.Checked,
                };
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Designer constructor. It subscribes to no frame, theme or device events.
        /// </summary>
        public SMSControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Registers the control with the base class for the SMS list type, then subscribes to
        /// culture, theme and device-connect events.
        /// </summary>
        public SMSControl(Frame frame)
            : base(frame, new [] { ListType.SMS })
        {
            // The controls must exist before the handlers below set their texts and colours.
            InitializeComponent();
            frame.CultureChanged += Frame_CultureChanged;
            Evrefen.Controls.Forms.Themes.ThemeManager.SchemeChanged += ThemeManager_SchemeChanged;
            Frame.IDevice.Connect += IPhone_Connect;
            // Applies texts and colours once up front. The null sender tells Frame_CultureChanged
            // to skip its reload, because nothing has been loaded yet.
            Frame_CultureChanged(null, EventArgs.Empty);
            ThemeManager_SchemeChanged(null,EventArgs.Empty);
            // The comparer takes effect at the SMSTreeView.Sort() call at the end of FillTree.
            // Ascending puts newer messages first and person nodes ahead of other nodes.
            SMSTreeView.TreeViewNodeSorter = new SMSNodeComparer(ListSortDirection.Ascending);
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// The empty first entry lets the drop-down-only contact selector return to no filter,
        /// which FillTree treats as all persons.
        /// </summary>
        private void SMSControl_Load(object sender, EventArgs e)
        {
            ContactComboBox.Items.Add(string.Empty);
            // The search panel starts collapsed. SearchTaskbox_Expanded does the layout whenever
            // the panel later collapses or expands.
            SearchTaskbox.IsExpanded = false;
            // Loading is deferred to the timer's first tick instead of running inside Load. The
            // designer sets no interval, so the Timer default of 100 ms applies.
            LoadTimer.Start();
        }

        /// <summary>
        /// Central reload routine. It stops the one-shot timer, empties the tree, checks connection
        /// and jailbreak state, queries with the current criteria and rebuilds the tree. Besides
        /// the timer, many handlers call it directly with their own sender and arguments.
        /// </summary>
        private void LoadTimer_Tick(object sender, EventArgs e)
        {
            // Stopping first means each Start() produces exactly one load, even though Forms
            // timers repeat by default.
            LoadTimer.Stop();
            try
            {
                Cursor = Cursors.WaitCursor;

                SMSTreeView.Enabled = Frame.IDevice.IsConnected;

                if (Frame.IDevice.IsConnected)
                {
                    // Disables input and clears the tree and count label before the query. The
                    // finally block re-enables everything on every exit path, including the early
                    // return below.
                    InAction(true);

                    if (Frame.IDevice.IsJailbreak)
                    {
                        // On a jailbroken device whose message database cannot be opened, an error
                        // box is shown and the tree stays empty.
                        if (!Frame.IDevice.IsSMSServiceAccessible)
                        {
                            MessageBox.Show(this, Resources.Strings.CouldNotConnectToDatabase, Resources.Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                            
                        // Filtering by date, number, text and read state happens in the device
                        // query. FillTree only groups and displays what comes back.
                        var smsMessageArray = Frame.IDevice.GetSMSMessages(SearchCriteria);
                        FillTree(smsMessageArray);
                    }
                    else
                    {
                        // Devices that are not jailbroken get a notice and no messages.
                        ShowIfNotJailbreakedMessage();
                    }
                }
                else
                {
                    Frame.ShowNoConnectionToiPhone();
                }
            }
            catch (Exception ex)
            {
                // Errors are traced only, so a failed load leaves an empty tree with no message
                // box.
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            finally
            {
                // Runs after the early return too. InAction(false) also clears the detail pane.
                InAction(false);
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// A new connection schedules a reload through the timer instead of loading inside the
        /// device event.
        /// </summary>
        private void IPhone_Connect(object sender, ConnectEventArgs args)
        {
            LoadTimer.Start();
        }

        /// <summary>
        /// Copies the theme's header text colour onto the five informational labels. It runs once
        /// from the constructor and again on each scheme change.
        /// </summary>
        private void ThemeManager_SchemeChanged(object sender, EventArgs e)
        {
            SenderCountryLabel.ForeColor = Evrefen.Controls.Forms.Themes.ThemeManager.ColorSettings.HeaderTextColor;
            SMSCountryDescLabel.ForeColor = Evrefen.Controls.Forms.Themes.ThemeManager.ColorSettings.HeaderTextColor;
            MessagesCountLabel.ForeColor = Evrefen.Controls.Forms.Themes.ThemeManager.ColorSettings.HeaderTextColor;
            ReadLabel.ForeColor = Evrefen.Controls.Forms.Themes.ThemeManager.ColorSettings.HeaderTextColor;
            ViewModeLabel.ForeColor = Evrefen.Controls.Forms.Themes.ThemeManager.ColorSettings.HeaderTextColor;
        }

        /// <summary>
        /// Re-applies every localized text. When the frame raises it (non-null sender) it also
        /// reloads, because node captions such as the root text, dates and message-count words are
        /// built from resources and culture at fill time.
        /// </summary>
        private void Frame_CultureChanged(object sender, EventArgs e)
        {
            SMSCountryDescLabel.Text = string.Format("{0}:", Resources.Strings.Country);
            SMSCountryDescLabel.Text = Resources.Strings.Country;
            ReadLabel.Text = Resources.Strings.Read;
            TextLabel.Text = Resources.Strings.Text;

            SearchTaskbox.HeaderText = Resources.Strings.MessageSearch;
            FromLabel.Text = Resources.Strings.Sender;
            TextLabel.Text = Resources.Strings.MessageTextPhrase;
            ContactLabel.Text = Resources.Strings.Contact;
            ReadCheckBox.Text = Resources.Strings.Read;
            ReceiveDateLabel.Text = Resources.Strings.ReceiveDate;
            SearchButton.Text = string.Format("» {0} »", Resources.Strings.Search);
            DownloadButton.Text = string.Format("» {0} »", Resources.Strings.Download);
            ResetSearchCriteriaButton.Text = Resources.Strings.Reset;

            DownloadDialog.Description = Resources.Strings.ExportFolderBrowserDialogDesc;
            DownloadFileDialog.Filter = Resources.Strings.TxtFileFilter;
            RefreshToolStripMenuItem.Text = Resources.Strings.Refresh;
            DownloadToolStripMenuItem.Text = Resources.Strings.Download;
            TextExportMenuItem.Text = Resources.Strings.TXTFile;
            CSVExportMenuItem.Text = Resources.Strings.CSVFile;
            TextExportDLButtonMenuItem.Text = Resources.Strings.TXTFile;
            CSVExportDLButtonMenuItem.Text = Resources.Strings.CSVFile;
            CollapseAllToolStripMenuItem.Text = Resources.Strings.CollapseAll;
            DeleteToolStripMenuItem.Text = Resources.Strings.DeleteFolder;

            ViewModeLabel.Text = string.Format("{0}:", Resources.Strings.View);

            // The view modes by index: 0 puts each phone group as one conversation node under its
            // person, 1 adds one child node per message, and 2 lists every message flat under the
            // root. FillTree reads the index directly.
            ViewModeComboBox.Items.Clear();
            ViewModeComboBox.Items.Add(Resources.Strings.iPhoneLike);
            ViewModeComboBox.Items.Add(Resources.Strings.Categorize);
            ViewModeComboBox.Items.Add(Resources.Strings.NonCategorize);
            // The handler is detached while the index is reset to 0 so that this reset does not
            // start a reload of its own. Any reload happens just below.
            ViewModeComboBox.SelectedIndexChanged -= ViewModeComboBox_SelectedIndexChanged;
            ViewModeComboBox.SelectedIndex = 0;
            ViewModeComboBox.SelectedIndexChanged += ViewModeComboBox_SelectedIndexChanged;

            // Only frame-raised culture changes reload. The constructor's call passes a null
            // sender.
            if (sender != null)
            {
                LoadTimer_Tick(sender, e);
            }

            // Counts the direct children of the root, or 0 when the tree is empty. For example, a
            // root holding three person nodes and two number nodes shows 5.
            MessagesCountLabel.Text = Resources.Strings.FilesCount.FormatPlaceHolders(
                SMSTreeView.GetNodeCount(false) == 0 ? 0 : SMSTreeView.Nodes[0].GetNodeCount(false));
        }

        /// <summary>
        /// Fills the right-hand pane for the selected node. A date-ordered message sequence becomes
        /// a list of speech bubbles, and a single message becomes plain text with its country and
        /// read state.
        /// </summary>
        private void SMSTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The root has no parent and nothing to show, so selecting it, or a null selection,
            // only empties the detail pane.
            if (e == null || e.Node == null || e.Node.Parent == null)
            {
                ResetMessageDetails();
                return;
            }

            try
            {
                Cursor = Cursors.WaitCursor;

                // Only nodes tagged with a date-ordered sequence, which are the phone groups built
                // in view mode 0, show the bubble list. Mode 1 group nodes hold the raw grouping,
                // which is not an ordered sequence, so selecting them leaves the pane as it was.
                if (e.Node.Tag is IOrderedEnumerable<ISMSMessage>)
                {
                    var smsMessages = e.Node.Tag as IOrderedEnumerable<ISMSMessage>;
                    SpeechBubbleListControl.Items.Clear();

                    SMSMessageDetailControl.Visible = false;
                    SpeechBubbleListControl.Visible = true;

                    // Count() enumerates the deferred OrderBy query, and the foreach below
                    // enumerates it again, so the group is sorted twice.
                    var speechBubbles = new SpeechBubbleControl[smsMessages.Count()];

                    var messageIndex = 0;
                    foreach (var message in smsMessages)
                    {
                        if (message == null)
                        {
                            continue;
                        }

                        // Outgoing messages get a right-side arrow, the green scheme and a 50 px
                        // left padding, so they sit further right. Incoming messages are white,
                        // left-arrowed and padded 10 px.
                        var isOutgoing = message.Flags == SMSType.Out;

                        var speechBubble = new SpeechBubbleControl
                        {
                            Text = "{0}  ({1})\n\r\n\r{2}".FormatPlaceHolders(
                                message.Date.ToString(Frame.UserSettings.CultureUIInfo.DateTimeFormat),
                                isOutgoing ? Resources.Strings.OutgoingMessage : Resources.Strings.IncomingMessage,
                                message.Text),
                            BubbleArrowAlignment = isOutgoing ? HorizontalAlignment.Right : HorizontalAlignment.Left,
                            BubbleScheme = isOutgoing ? SpeechBubbleColorScheme.Green : SpeechBubbleColorScheme.White,
                            Width = 350,
                            Padding = new Padding(isOutgoing ? 50 : 10, 10, 0, 0)
                        };
                        speechBubbles[messageIndex] = speechBubble;

                        // Each address met while displaying is offered once in the number search
                        // box, whose items the designer keeps sorted.
                        if (!message.Address.IsNullOrTrimmedEmpty() && !NumbersComboBox.Items.Contains(message.Address))
                        {
                            NumbersComboBox.Items.Add(message.Address);
                        }

                        messageIndex++;
                    }

                    // All bubbles are added in a single AddRange after the loop rather than one by
                    // one.
                    SpeechBubbleListControl.Items.AddRange(speechBubbles);
                }
                else if(e.Node.Tag is ISMSMessage)
                {
                    var smsMessage = e.Node.Tag as ISMSMessage;

                    SpeechBubbleListControl.Visible = false;
                    SMSMessageDetailControl.Visible = true;

                    // Country stays blank when the message has no culture.
                    SenderCountryLabel.Text = smsMessage.CountryCulture != null ? smsMessage.CountryCulture.NativeName : null;
                    SMSMessageDetailControl.Text = smsMessage.Text;
                    // The read flag is shown as a checked or unchecked image next to the Read
                    // label.
                    ReadPictureBox.Image = smsMessage.Read ? Properties.Resources._checked : Properties.Resources._unchecked;
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// The button only opens a menu with Text and CSV entries. Those entries share their
        /// handlers with the tree's context-menu download items.
        /// </summary>
        private void DownloadButton_Click(object sender, EventArgs e)
        {
            // Opens the menu 20 px in from the button's left edge and 5 px above its bottom edge.
            DownloadContextMenuStrip.Show(DownloadButton, 20, DownloadButton.Height - 5);
        }

        /// <summary>
        /// Exports the node last clicked in the tree. If no node was clicked and the tree has
        /// nodes, it falls back to the root, which exports everything.
        /// </summary>
        private void TextExportMenuItem_Click(object sender, EventArgs e)
        {
            Export((_selectedTreeNode == null && SMSTreeView.Nodes.Count > 0 ? SMSTreeView.Nodes[0] : _selectedTreeNode), ExportFormat.TXT);
        }

        /// <summary>
        /// Same target choice as the text export, writing CSV files instead.
        /// </summary>
        private void CSVExportMenuItem_Click(object sender, EventArgs e)
        {
            Export((_selectedTreeNode == null && SMSTreeView.Nodes.Count > 0 ? SMSTreeView.Nodes[0] : _selectedTreeNode), ExportFormat.CSV);
        }
        
        /// <summary>
        /// Deletes the last-clicked node. The designer keeps this menu item hidden, so the handler
        /// only runs once the item is made visible.
        /// </summary>
        private void DeleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Delete(_selectedTreeNode);
        }

        private void CollapseAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SMSTreeView.CollapseAll();
        }

        /// <summary>
        /// Records the node under the pointer for any button, so the right-click that opens the
        /// context menu also sets that menu's target.
        /// </summary>
        private void SMSTreeView_MouseClick(object sender, MouseEventArgs e)
        {
            _selectedTreeNode = SMSTreeView.GetNodeAt(e.Location);
        }

        /// <summary>
        /// Handles both Collapsed and Expanded, resizing the message split container and moving the
        /// search panel below it. With the designer sizes (control 435, button 34, panel 169), the
        /// base height is 435-34-20-169+5 = 217. Expanded, the split is 217 high and the panel top
        /// is 20+217-14 = 223. Collapsed, the split is 217+169-43 = 343 and the panel top is
        /// 435-34-43-7 = 351, treating the collapsed panel as 43 px tall.
        /// </summary>
        private void SearchTaskbox_Expanded(object sender, EventArgs e)
        {
            var messageSplitContainertHeight = Height - DownloadButton.Height - 20 - SearchTaskbox.Height + 5;
            if (SearchTaskbox.IsExpanded)
            {
                // Expanding puts focus in the number field so the user can type straight away.
                NumbersComboBox.Focus();

                MessageSplitContainer.Height = messageSplitContainertHeight;
                SearchTaskbox.Top = MessageSplitContainer.Top + messageSplitContainertHeight - 14;
            }
            else
            {
                MessageSplitContainer.Height = messageSplitContainertHeight + SearchTaskbox.Height - 43;
                SearchTaskbox.Top = Height - DownloadButton.Height - 43 - 7;
            }
            // The search button shows only while the panel is expanded, but Enter in any field
            // still searches through SenderTextBox_KeyUp.
            SearchButton.Visible = SearchTaskbox.IsExpanded;
        }

        /// <summary>
        /// Refuses to search when no criterion is set: date unchecked, number, text and contact
        /// blank, and the Read box indeterminate. A contact alone counts, because FillTree filters
        /// on it even though SearchCriteria does not carry it.
        /// </summary>
        private void SearchButton_Click(object sender, EventArgs e)
        {
            if (!ReceiveDateTimePicker.Checked && 
                NumbersComboBox.Text.IsNullOrTrimmedEmpty() && TextTextBox.Text.IsNullOrTrimmedEmpty() && ContactComboBox.Text.IsNullOrTrimmedEmpty() &&
                ReadCheckBox.CheckState == CheckState.Indeterminate)
            {
                MessageBox.Show(this, Resources.Strings.NonSearchCriteria, Resources.Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            
            LoadTimer_Tick(sender, e);
        }

        /// <summary>
        /// Shared KeyUp handler for every search field. Enter runs the same check and reload as the
        /// Search button.
        /// </summary>
        private void SenderTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Enter)
            {
                SearchButton_Click(sender, e);
            }
        }
        
        /// <summary>
        /// Nothing is cached, so refresh re-queries the device with the current criteria.
        /// </summary>
        private void RefreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LoadTimer_Tick(sender, e);
        }

        /// <summary>
        /// Sets every search field back to its no-filter state, with Read indeterminate and the
        /// date unchecked, then reloads the full list.
        /// </summary>
        private void ResetSearchCriteriaButton_Click(object sender, EventArgs e)
        {
            ContactComboBox.Text = null;
            NumbersComboBox.Text = null;
            TextTextBox.Text = null;
            ReadCheckBox.CheckState = CheckState.Indeterminate;
            ReceiveDateTimePicker.Checked = false;

            LoadTimer_Tick(sender, e);
        }

        /// <summary>
        /// FillTree reads the view mode, so switching modes needs a complete reload.
        /// </summary>
        private void ViewModeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadTimer_Tick(sender, e);
        }

        /// <summary>
        /// F5 asks the device object to reload its databases; the tree is not rebuilt here.
        /// </summary>
        private void SMSTreeView_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.KeyCode == Keys.F5)
            {
                Frame.IDevice.ReloadDatabases();
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Rebuilds the tree from the queried messages. In modes 0 and 1, messages are grouped by
        /// GroupID and a group is matched to a configured person through the address of its group
        /// member. Matched groups go under person nodes; when no contact filter is set, the
        /// remaining groups go straight under the root. Mode 2 lists messages flat.
        /// lastGroupedSMSMessages keeps a group reached through several contacts or persons from
        /// being placed twice.
        /// </summary>
        private void FillTree(ISMSMessage[] smsArray)
        {
            try
            {
                // Layout and painting are suspended for the whole rebuild and resumed in finally,
                // even on the empty-input return.
                SMSTreeView.SuspendLayout();
                SMSTreeView.BeginUpdate();

                // FillTree adds a new root without removing old nodes. Its only caller,
                // LoadTimer_Tick, empties the tree beforehand through InAction(true).
                SMSMessageDetailControl.Text = null;
                SpeechBubbleListControl.Items.Clear();

                // With null or no messages, the tree stays empty and the finally block sets the
                // count label to 0.
                if (smsArray == null || smsArray.Length == 0)
                {
                    return;
                }

                // The boxed int 0 in Tag marks the root, and Export recognises it with
                // Tag.Equals(0). Index 5 is the chat icon in the designer's image list.
                var rootNode = new TreeNode(Resources.Strings.AllMessages) { Tag = 0, ImageIndex = 5, SelectedImageIndex = 5 };
                rootNode.Expand();

                if (ViewModeComboBox.SelectedIndex == 0 || ViewModeComboBox.SelectedIndex == 1)
                {
                    // Group members supply, per GroupID, the normalized address used for contact
                    // matching and for captions of unmatched groups.
                    var smsGroupMembers = Frame.IDevice.GetSMSGroupMembers();
                    // Groups are ordered by GroupID. The query is deferred, so each enumeration
                    // below groups and orders the array again.
                    var groupedSMSMessages = smsArray.GroupBy(sms => sms.GroupID).OrderBy(sms => sms.Key);
                    
                    // Groups already handled, checked by key before a group is placed, so each
                    // GroupID reaches the tree at most once.
                    var lastGroupedSMSMessages = new List<IGrouping<int, ISMSMessage>>();

                    var configuredPersons = BaseUserControl.GetPersons(Frame);

                    if (configuredPersons != null)
                    {
                        // The contact selector is filled before its text is compared with each
                        // person's display name below.
                        FillContactCombo(ContactComboBox);

                        Array.ForEach(configuredPersons, person =>
                            {
                                try
                                {
                                    int imageIndex;
                                    // Salutation picks the icon from the designer's image list: 3
                                    // for Miss, 1 for Dr, 0 for Mister and 2 otherwise.
                                    switch (person.Salutation)
                                    {
                                        case Salutation.Miss:
                                            imageIndex = 3;
                                            break;
                                        case Salutation.Dr:
                                            imageIndex = 1;
                                            break;
                                        case Salutation.Mister:
                                            imageIndex = 0;
                                            break;
                                        default:
                                            imageIndex = 2;
                                            break;
                                    }

                                    // The caption starts as the person's display name and gets the
                                    // message total appended once all contacts are processed.
                                    var personNode = new TreeNode
                                    {
                                        ImageIndex = imageIndex,
                                        SelectedImageIndex = imageIndex,
                                        Tag = person,
                                        Text = CreatePersonDisplayName(person)
                                    };

                                    // With a contact chosen, only the person whose display name
                                    // equals it is processed; a blank selector processes everyone.
                                    // A person node reaches the root only when at least one group
                                    // matches one of its contacts.
                                    if ((ContactComboBox.Text.IsNullOrTrimmedEmpty() || string.Equals(ContactComboBox.Text, personNode.Text)) && person.Contacts != null)
                                    {
                                        // Running message total across all of this person's
                                        // contacts, used in the person caption.
                                        int messagesPerPerson = 0;
                                        Array.ForEach(person.Contacts, contact =>
                                            {
                                                try
                                                {
                                                    // A group matches a contact when the contact is not
                                                    // a Twitter, Facebook, iMessage, Google Mail or
                                                    // Skype entry, and its normalized address passes
                                                    // EqualsNotNull against the address of the group
                                                    // member with the same GroupID. For example, a
                                                    // contact whose address equals group 12's member
                                                    // pulls group 12 under this person.
                                                    var filteredGroupMappings = groupedSMSMessages.Where(phoneGroup => contact.CommunicationType != CommunicationType.Twitter &&
                                                                                                                    contact.CommunicationType != CommunicationType.Facebook &&
                                                                                                                    contact.CommunicationType != CommunicationType.iMessage &&
                                                                                                                    contact.CommunicationType != CommunicationType.GoogleMail &&
                                                                                                                    contact.CommunicationType != CommunicationType.Skype &&
                                                                                                                    contact.AddressNormalized.EqualsNotNull(
                                                                                                                            Array.Find(smsGroupMembers, memberInt =>
                                                                                                                                       memberInt.GroupID == phoneGroup.Key).AddressNormalized));
                                                    // Count() runs the whole filter once, and the
                                                    // foreach below runs it again.
                                                    if (filteredGroupMappings.Count() > 0)
                                                    {
                                                        // One node per matched contact address. It is
                                                        // attached to the person only in the branch where
                                                        // the person has a display name.
                                                        var phoneGroupNode = new TreeNode(contact.AddressNormalized.ToString())
                                                        {
                                                            ImageIndex = 4,
                                                            SelectedImageIndex = 4
                                                        };

                                                        foreach (var messageGroup in filteredGroupMappings)
                                                        {
                                                            // A group already placed under an earlier contact or
                                                            // person is skipped.
                                                            if (lastGroupedSMSMessages.Exists(messageGroupInt => messageGroupInt.Key == messageGroup.Key))
                                                            {
                                                                continue;
                                                            }

                                                            var orderedMessagesByDate = messageGroup.OrderBy(sms => sms.Date);
                                                            // A person without a display name takes the GroupID
                                                            // as its caption. In mode 1 the message nodes hang
                                                            // directly under the person; in mode 0 the phone
                                                            // node's Tag is set but the node is not attached.
                                                            if (personNode.Text.IsNullOrTrimmedEmpty())
                                                            {
                                                                personNode.Text = messageGroup.Key.ToString();
                                                                if (ViewModeComboBox.SelectedIndex == 1)
                                                                {
                                                                    foreach (var message in orderedMessagesByDate)
                                                                    {
                                                                        messagesPerPerson++;
                                                                        var messageNode = new TreeNode(message.Date.ToString(Frame.UserSettings.CultureUIInfo))
                                                                        {
                                                                            ImageIndex = message.Flags == SMSType.Out ? 6 : 7,
                                                                            SelectedImageIndex = message.Flags == SMSType.Out ? 6 : 7,
                                                                            ToolTipText = message.Flags == SMSType.Out ? Resources.Strings.OutgoingMessage : Resources.Strings.IncomingMessage,
                                                                            Tag = message
                                                                        };
                                                                        personNode.Nodes.Add(messageNode);

                                                                        if (!message.Address.IsNullOrTrimmedEmpty() && !NumbersComboBox.Items.Contains(message.Address))
                                                                        {
                                                                            NumbersComboBox.Items.Add(message.Address);
                                                                        }
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    phoneGroupNode.Tag = orderedMessagesByDate;
                                                                    messagesPerPerson += orderedMessagesByDate.Count();
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // Usual case: the contact's node sits under the
                                                                // person, captioned with the address, the group's
                                                                // message count and the plural word.
                                                                personNode.Nodes.Add(phoneGroupNode);
                                                                phoneGroupNode.Text = string.Format("{0}  ({1} {2})", contact.AddressNormalized.ToString(), messageGroup.Count(), Resources.Strings.Messages);

                                                                // Mode 1 tags the contact node with the raw grouping
                                                                // and adds one child per message, dated and iconed
                                                                // by direction (6 outgoing, 7 incoming).
                                                                if (ViewModeComboBox.SelectedIndex == 1)
                                                                {
                                                                    phoneGroupNode.Tag = messageGroup;
                                                                    foreach (var message in orderedMessagesByDate)
                                                                    {
                                                                        messagesPerPerson++;
                                                                        var messageNode = new TreeNode(message.Date.ToString(Frame.UserSettings.CultureUIInfo))
                                                                        {
                                                                            ImageIndex = message.Flags == SMSType.Out ? 6 : 7,
                                                                            SelectedImageIndex = message.Flags == SMSType.Out ? 6 : 7,
                                                                            ToolTipText = message.Flags == SMSType.Out ? Resources.Strings.OutgoingMessage : Resources.Strings.IncomingMessage,
                                                                            Tag = message
                                                                        };
                                                                        phoneGroupNode.Nodes.Add(messageNode);

                                                                        if (!message.Address.IsNullOrTrimmedEmpty() && !NumbersComboBox.Items.Contains(message.Address))
                                                                        {
                                                                            NumbersComboBox.Items.Add(message.Address);
                                                                        }
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // Mode 0 tags the contact node with the date-ordered
                                                                    // sequence, so selecting it shows the conversation
                                                                    // as bubbles. The addresses still feed the number
                                                                    // search box.
                                                                    phoneGroupNode.Tag = orderedMessagesByDate;
                                                                    messagesPerPerson += orderedMessagesByDate.Count();
                                                                    foreach (var message in orderedMessagesByDate)
                                                                    {
                                                                        if (!message.Address.IsNullOrTrimmedEmpty() && !NumbersComboBox.Items.Contains(message.Address))
                                                                        {
                                                                            NumbersComboBox.Items.Add(message.Address);
                                                                        }
                                                                    }
                                                                }
                                                            }

                                                            // The person joins the root with its first placed
                                                            // group, and Contains prevents adding it again.
                                                            if (!rootNode.Nodes.Contains(personNode))
                                                            {
                                                                rootNode.Nodes.Add(personNode);
                                                            }
                                                        }
                                                        // Records every group this contact matched,
                                                        // including ones skipped above, so later contacts
                                                        // and the unmatched pass ignore them.
                                                        lastGroupedSMSMessages.AddRange(filteredGroupMappings);
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    // A failure in one contact is traced, and the
                                                    // remaining contacts are still processed.
                                                    Trace.WriteLine(null, TraceLevel.Error, ex);
                                                }
                                            });
                                        // Appends the total, using the singular word for exactly
                                        // 1. For example, three messages spread over two numbers
                                        // gives the display name followed by (3 plus the plural
                                        // word).
                                        personNode.Text = string.Format("{0}  ({1} {2})", personNode.Text, messagesPerPerson, messagesPerPerson == 1 ? Resources.Strings.Message : Resources.Strings.Messages);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A failure for one person is traced without stopping the
                                    // other persons.
                                    Trace.WriteLine(null, TraceLevel.Error, ex);
                                }
                            });

                        // The root is attached after the persons are placed, and Contains keeps it
                        // from being added twice.
                        if (!SMSTreeView.Nodes.Contains(rootNode))
                        {
                            SMSTreeView.Nodes.Add(rootNode);
                        }
                    }

                    // Groups no person claimed are shown only when no contact filter is set. With
                    // a filter, the tree holds just that person's groups.
                    if (ContactComboBox.Text.IsNullOrTrimmedEmpty())
                    {
                        foreach (var messageGroup in groupedSMSMessages)
                        {
                            try
                            {
                                if (lastGroupedSMSMessages.Exists(messageGroupInt => messageGroupInt.Key == messageGroup.Key))
                                {
                                    continue;
                                }

                                var orderedMessagesByDate = messageGroup.OrderBy(sms => sms.Date);

                                // Caption is the group member's normalized address, left empty
                                // when the GroupID has no member, then the count. A group of one
                                // message uses the singular word.
                                var groupMember = Array.Find(smsGroupMembers, memberInt => memberInt.GroupID == messageGroup.Key);
                                var phoneGroupNode = new TreeNode(string.Format("{0}  ({1} {2})", groupMember != null ? groupMember.AddressNormalized : null, orderedMessagesByDate.Count(),
                                    orderedMessagesByDate.Count() == 1 ? Resources.Strings.Message : Resources.Strings.Messages));

                                // As for contact nodes, mode 1 tags the raw grouping and adds
                                // per-message children, while mode 0 tags the ordered sequence for
                                // the bubble view.
                                if (ViewModeComboBox.SelectedIndex == 1)
                                {
                                    phoneGroupNode.Tag = messageGroup;
                                    foreach (var message in orderedMessagesByDate)
                                    {
                                        var messageNode = new TreeNode(message.Date.ToString(Frame.UserSettings.CultureUIInfo))
                                        {
                                            ImageIndex = message.Flags == SMSType.Out ? 6 : 7,
                                            SelectedImageIndex = message.Flags == SMSType.Out ? 6 : 7,
                                            ToolTipText = message.Flags == SMSType.Out ? Resources.Strings.OutgoingMessage : Resources.Strings.IncomingMessage,
                                            Tag = message
                                        };
                                        phoneGroupNode.Nodes.Add(messageNode);

                                        if (!message.Address.IsNullOrTrimmedEmpty() && !NumbersComboBox.Items.Contains(message.Address))
                                        {
                                            NumbersComboBox.Items.Add(message.Address);
                                        }
                                    }
                                }
                                else
                                {
                                    phoneGroupNode.Tag = orderedMessagesByDate;
                                    foreach (var message in orderedMessagesByDate)
                                    {
                                        if (!message.Address.IsNullOrTrimmedEmpty() && !NumbersComboBox.Items.Contains(message.Address))
                                        {
                                            NumbersComboBox.Items.Add(message.Address);
                                        }
                                    }
                                }

                                // Unmatched groups sit directly beside the person nodes under the
                                // root, and Sort later moves the persons ahead of them.
                                rootNode.Nodes.Add(phoneGroupNode);
                            }
                            catch (Exception ex)
                            {
                                Trace.WriteLine(null, TraceLevel.Error, ex);
                            }
                        }
                    }
                }
                else
                {
                    // Mode 2 adds one node per message directly under the root. The tooltip gives
                    // the direction together with the other party's normalized address.
                    Array.ForEach(smsArray, message =>
                    {
                        var node = new TreeNode(message.Date.ToString(Frame.UserSettings.CultureUIInfo))
                        {
                            ImageIndex = message.Flags == SMSType.Out ? 6 : 7,
                            SelectedImageIndex = message.Flags == SMSType.Out ? 6 : 7,
                            ToolTipText = message.Flags == SMSType.Out ? Resources.Strings.OutgoingMessageTo.FormatPlaceHolders(message.AddressNormalized) : Resources.Strings.IncomingMessageFrom.FormatPlaceHolders(message.AddressNormalized),
                            Tag = message
                        };
                        rootNode.Nodes.Add(node);

                        if (!message.Address.IsNullOrTrimmedEmpty() && !NumbersComboBox.Items.Contains(message.Address))
                        {
                            NumbersComboBox.Items.Add(message.Address);
                        }
                    });
                    SMSTreeView.Nodes.Add(rootNode);
                }
                
                // Sorts every level with SMSNodeComparer: persons first and by last name, messages
                // newest first, other nodes by caption.
                SMSTreeView.Sort();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            finally
            {
                // Runs in every case, setting the label to the number of root children: persons
                // plus unmatched groups, or messages in mode 2. An empty tree shows 0.
                MessagesCountLabel.Text = Resources.Strings.DifferentAddresses.FormatPlaceHolders(SMSTreeView.GetNodeCount(false) == 0 ? 0 : SMSTreeView.Nodes[0].GetNodeCount(false));
                SMSTreeView.EndUpdate();
                SMSTreeView.ResumeLayout();
            }
        }

        /// <summary>
        /// Exports the subtree under the given node, with behaviour chosen by the node's Tag. The
        /// root is tagged with the boxed int 0, so Tag.Equals(0) is how it is recognised. Person,
        /// grouping and ordered-sequence tags each export their own messages. A single ISMSMessage
        /// prompts for one file name instead of a folder. A null node or a node without a Tag is
        /// ignored. Failures are traced rather than thrown, so the success box only appears when no
        /// exception escaped.
        /// </summary>
        private void Export(TreeNode node, ExportFormat exportFormat)
        {
            if (node == null || node.Tag == null)
            {
                return;
            }

            try
            {
                Cursor = Cursors.WaitCursor;
                // Root export asks once for a folder, then writes each child according to its tag
                // into subfolders of the chosen path.
                if (node.Tag.Equals(0))
                {
                    if (DownloadDialog.ShowDialog(this) == DialogResult.Cancel)
                    {
                        return;
                    }
                    
                    foreach (TreeNode node1 in node.Nodes)
                    {
                        if (node1.Tag is IPerson)
                        {
                            var personName = CreatePersonDisplayName(node1.Tag as IPerson);
                            foreach (TreeNode node2 in node1.Nodes)
                            {
                                if (node2.Tag is IGrouping<int, ISMSMessage>)
                                {
                                    var messageGroup = node2.Tag as IGrouping<int, ISMSMessage>;
                                    // Mode 1 person groups go to
                                    // chosen\AllMessages\person\GroupID, one file per message.
                                    var destinationPath = CreateExportPath(DownloadDialog.SelectedPath, Resources.Strings.AllMessages, personName, messageGroup.Key.ToString());

                                    foreach (var message in messageGroup)
                                    {
                                        CreateFile(message, personName, destinationPath, null, exportFormat);
                                    }
                                }
                                else if (node2.Tag is IOrderedEnumerable<ISMSMessage>)
                                {
                                    var messages = node2.Tag as IOrderedEnumerable<ISMSMessage>;
                                    // Mode 0 person groups go to chosen\person, so all of a
                                    // person's numbers share one folder.
                                    var destinationPath = CreateExportPath(DownloadDialog.SelectedPath, personName);

                                    foreach (var message in messages)
                                    {
                                        CreateFile(message, personName, destinationPath, null, exportFormat);
                                    }
                                }
                            }
                        }
                        else if (node1.Tag is IGrouping<int, ISMSMessage>)
                        {
                            var messageGroup = node1.Tag as IGrouping<int, ISMSMessage>;
                            // Unmatched mode 1 groups go to chosen\AllMessages\GroupID.
                            // DeterminePersonRecursive walks up to the root without meeting a
                            // person tag.
                            var destinationPath = CreateExportPath(DownloadDialog.SelectedPath, Resources.Strings.AllMessages, messageGroup.Key.ToString());
                            var personName = CreatePersonDisplayName(DeterminePersonRecursive(node1));

                            foreach (var message in messageGroup)
                            {
                                CreateFile(message, personName, destinationPath, null, exportFormat);
                            }
                        }
                        else if (node1.Tag is IOrderedEnumerable<ISMSMessage>)
                        {
                            var orderedMessagesByDate = node1.Tag as IOrderedEnumerable<ISMSMessage>;
                            // Unmatched mode 0 groups are named after the first message's
                            // group-member address, or after the node caption when there is no
                            // message or member.
                            var firstMessage = orderedMessagesByDate.FirstOrDefault();
                            string destinationPath;
                            if(firstMessage != null && firstMessage.GroupMember != null)
                            {
                                destinationPath =  CreateExportPath(DownloadDialog.SelectedPath, firstMessage.GroupMember.AddressNormalized.ToString());
                            }
                            else
                            {
                                destinationPath = CreateExportPath(DownloadDialog.SelectedPath, node1.Text);
                            }
                            // Resources.Strings.Name is passed as the person name written into
                            // each of these files.
                            Export(orderedMessagesByDate, Resources.Strings.Name, destinationPath, null, exportFormat);
                        }
                    }
                }
                else if (node.Tag is IPerson)
                {
                    // Person export writes mode 1 groups into chosen\person\GroupID and mode 0
                    // sequences into chosen\person.
                    if (DownloadDialog.ShowDialog(this) == DialogResult.Cancel)
                    {
                        return;
                    }

                    var personName = CreatePersonDisplayName(node.Tag as IPerson);
                    foreach (TreeNode node1 in node.Nodes)
                    {
                        if(node1.Tag is IGrouping<int, ISMSMessage>)
                        {
                            var messageGroup = node1.Tag as IGrouping<int, ISMSMessage>;
                            var destinationPath = CreateExportPath(DownloadDialog.SelectedPath, personName, messageGroup.Key.ToString());
                            
                            Export(messageGroup, personName, destinationPath, null, exportFormat);
                        }
                        else if(node1.Tag is IOrderedEnumerable<ISMSMessage>)
                        {
                            var orderedMessagesByDate = node1.Tag as IOrderedEnumerable<ISMSMessage>;
                            var destinationPath = CreateExportPath(DownloadDialog.SelectedPath, personName);
                            Export(orderedMessagesByDate, personName, destinationPath, null, exportFormat);
                        }
                    }
                }
                else if(node.Tag is IGrouping<int, ISMSMessage>)
                {
                    if (DownloadDialog.ShowDialog(this) == DialogResult.Cancel)
                    {
                        return;
                    }

                    // The name comes from the nearest person ancestor. Without one, the node
                    // caption is used, and that caption includes the message count.
                    var personName = CreatePersonDisplayName(DeterminePersonRecursive(node));
                    if (personName.IsNullOrTrimmedEmpty())
                    {
                        personName = node.Text;
                    }
                    var destinationPath = CreateExportPath(DownloadDialog.SelectedPath, personName);
                    
                    Export((node.Tag as IGrouping<int, ISMSMessage>), personName, destinationPath, null, exportFormat);
                }
                else if(node.Tag is IOrderedEnumerable<ISMSMessage>)
                {
                    if (DownloadDialog.ShowDialog(this) == DialogResult.Cancel)
                    {
                        return;
                    }

                    // Same folder naming as the root's unmatched sequences: group-member address
                    // first, node caption otherwise.
                    var firstMessage = (node.Tag as IOrderedEnumerable<ISMSMessage>).FirstOrDefault();
                    string destinationPath;
                    if (firstMessage != null && firstMessage.GroupMember != null)
                    {
                        destinationPath = CreateExportPath(DownloadDialog.SelectedPath, firstMessage.GroupMember.AddressNormalized.ToString());
                    }
                    else
                    {
                        destinationPath = CreateExportPath(DownloadDialog.SelectedPath, node.Text);
                    }

                    Export((node.Tag as IOrderedEnumerable<ISMSMessage>), Resources.Strings.Name, destinationPath, null, exportFormat);
                }
                else if (node.Tag is ISMSMessage)
                {
                    var selectedMessage = node.Tag as ISMSMessage;
                    
                    // Proposes address_datetime.txt, stripping colons and slashes from the
                    // culture-formatted date so that it fits in a file name. The proposed
                    // extension is txt in both formats, while the content follows exportFormat.
                    DownloadFileDialog.FileName = string.Format("{0}_{1}.txt", selectedMessage.AddressNormalized, selectedMessage.Date.ToString(Frame.UserSettings.CultureUIInfo).Replace(":", string.Empty).Replace("/", string.Empty));
                    if (DownloadFileDialog.ShowDialog(this) == DialogResult.Cancel)
                    {
                        return;
                    }
                    var personName = CreatePersonDisplayName(DeterminePersonRecursive(node));
                    // The chosen path is split into folder and name, so CreateFile keeps the
                    // user's name instead of generating one.
                    CreateFile(selectedMessage, personName, Path.GetDirectoryName(DownloadFileDialog.FileName), Path.GetFileName(DownloadFileDialog.FileName), exportFormat);
                }

                MessageBox.Show(this, Resources.Strings.DownloadSuccessed, Resources.Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Writes one file per message into destinationPath. With a null fileName each file is
        /// named from its timestamp, so two messages from the same second get the same name and the
        /// later file replaces the earlier one.
        /// </summary>
        private void Export(IEnumerable<ISMSMessage> messages, string personName, string destinationPath, string fileName, ExportFormat exportFormat)
        {
            if (messages == null)
            {
                return;
            }

            foreach (var message in messages)
            {
                CreateFile(message, personName, destinationPath, fileName, exportFormat);
            }
        }

        /// <summary>
        /// Joins the base folder and each extra name in order with Path.Combine, using the desktop
        /// when basePath is null. For example, base X with names A and B gives X\A\B.
        /// </summary>
        private static string CreateExportPath(string basePath, params string[] additionalPathNames)
        {
            var destinationPath = basePath ?? Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

            if (additionalPathNames != null && additionalPathNames.Length > 0)
            {
                // As with Path.Combine, a rooted extra name discards everything before it.
                destinationPath = additionalPathNames.Aggregate(destinationPath, Path.Combine);
            }

            return destinationPath;
        }

        /// <summary>
        /// Writes one message into destinationPath, creating the folder if needed. A generated name
        /// has the form Y-M-D H-m-s.ext without zero padding, so 9 seconds appears as 9, not 09.
        /// </summary>
        private void CreateFile(ISMSMessage message, string personName, string destinationPath, string fileName, ExportFormat exportFormat)
        {
            // Nothing is written for a null message or a blank folder.
            if (message == null || destinationPath.IsNullOrTrimmedEmpty())
            {
                return;
            }

            if (fileName.IsNullOrTrimmedEmpty())
            {
                fileName = "{0}-{1}-{2} {3}-{4}-{5}.{6}".FormatPlaceHolders(message.Date.Year, message.Date.Month, message.Date.Day,
                    message.Date.Hour.ToString(DateTimeFormatInfo.InvariantInfo), message.Date.Minute, message.Date.Second, exportFormat == ExportFormat.TXT ? "txt" : "csv");
            }

            // Invalid file-name characters are replaced before combining; the folder is cleaned
            // the same way inside the try.
            fileName = fileName.ReplaceInvalidFileCharacters();

            try
            {
                destinationPath = destinationPath.ReplaceInvalidPathCharacters();

                if (!Directory.Exists(destinationPath))
                {
                    Directory.CreateDirectory(destinationPath);
                }
                destinationPath = Path.Combine(destinationPath, fileName);

                var countryName = message.CountryCulture != null ? message.CountryCulture.NativeName : null;

                // TXT layout has five tab-aligned labelled lines: date, sender with the person
                // name in brackets, country, read yes/no, and text. File.CreateText replaces any
                // existing file.
                if (exportFormat == ExportFormat.TXT)
                {
                    using (var file = File.CreateText(destinationPath))
                    {
                        file.WriteLine("{0}:\t\t{1}", Resources.Strings.DateTime, message.Date.ToString(Frame.UserSettings.CultureUIInfo));
                        file.WriteLine("{0}:\t{1} ({2})", Resources.Strings.Sender, message.AddressNormalized, personName);
                        file.WriteLine("{0}:\t{1}", Resources.Strings.Country, countryName);
                        file.WriteLine("{0}:\t{1}", Resources.Strings.Read, message.Read ? Resources.Strings.Yes : Resources.Strings.No);
                        file.WriteLine("{0}:\t{1}", Resources.Strings.Message, message.Text);
                    }
                }
                else
                {
                    // CSV layout is one line: the date unquoted, the other five fields wrapped in
                    // single quotes, separated by semicolons, and a trailing semicolon.
                    using (var file = File.CreateText(destinationPath))
                    {
                        file.WriteLine("{0};'{1}';'{2}';'{3}';'{4}';'{5}';", message.Date.ToString(Frame.UserSettings.CultureUIInfo), message.AddressNormalized, personName, countryName,
                                    (message.Read ? Resources.Strings.Yes : Resources.Strings.No), message.Text);
                    }
                }
            }
            catch (IOException ex)
            {
                // Only IO errors are caught here and traced with the intended path. Other
                // exceptions reach the node-level Export, which traces them and skips the success
                // box.
                Trace.WriteLine(this, TraceLevel.Error, ex, Resources.Strings.FileCreateError.FormatPlaceHolders(Path.Combine(destinationPath, fileName), ex.Message));
            }
        }

        /// <summary>
        /// Destroys the messages behind a phone-group node, or a single message. count starts at 1
        /// for the single-message case. Other tags still show the confirmation without deleting
        /// anything. The tree, which InAction(true) cleared, is then loaded again.
        /// </summary>
        private void Delete(TreeNode node)
        {
            if (node == null || node.Tag == null)
            {
                return;
            }

            try
            {
                // Disabling also clears the tree. The node reference still holds its Tag, so the
                // messages can be destroyed afterwards.
                InAction(true);
                int count = 1;
                // This check also matches grouping and ordered-sequence tags, and it is tested
                // before the single-message case.
                if (node.Tag is IEnumerable<ISMSMessage>)
                {
                    var messageGroup = node.Tag as IEnumerable<ISMSMessage>;
                    // The count is taken before anything is destroyed, because the ordered
                    // sequence is a deferred query over the loaded messages.
                    count = messageGroup.Count();
                    foreach (var message in messageGroup)
                    {

                        message.Destroy();
                    }
                }
                else if(node.Tag is ISMSMessage)
                {
                    (node.Tag as ISMSMessage).Destroy();
                }
                MessageBox.Show(this, Resources.Strings.SMSDeleted.FormatPlaceHolders(count), Resources.Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(this, TraceLevel.Error, ex, Resources.Strings.SMSDeleteError);
            }
            finally
            {
                InAction(false);
                // Reloading in finally runs after success and failure alike, so the tree is
                // requeried after every delete attempt.
                LoadTimer_Tick(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Disables (true) or re-enables (false) the tree, buttons, context menu and search fields
        /// together. Disabling also empties the tree, the country label and the count; enabling
        /// clears the detail pane.
        /// </summary>
        private void InAction(bool disable)
        {
            DownloadButton.Enabled = !disable;
            SMSTreeView.Enabled = !disable;
            SearchButton.Enabled = !disable;
            TreeContextMenuStrip.Enabled = !disable;
            ContactComboBox.Enabled = !disable;
            NumbersComboBox.Enabled = !disable;
            TextTextBox.Enabled = !disable;
            ReadCheckBox.Enabled = !disable;
            ReceiveDateTimePicker.Enabled = !disable;

            if (!disable)
            {
                ResetMessageDetails();
            }
            else
            {
                SenderCountryLabel.Text = null;
                MessagesCountLabel.Text = Resources.Strings.DifferentAddresses.FormatPlaceHolders(0);
                SMSTreeView.Nodes.Clear();
            }
        }

        /// <summary>
        /// Clears the text view and country and shows the unchecked read icon; the speech bubble
        /// list is left as it is.
        /// </summary>
        private void ResetMessageDetails()
        {
            SMSMessageDetailControl.Text = null;
            SenderCountryLabel.Text = null;
            ReadPictureBox.Image = Properties.Resources._unchecked;
        }

        /// <summary>
        /// Walks from node up through its parents, the node itself included, and returns the first
        /// IPerson tag, or null past the root.
        /// </summary>
        private static IPerson DeterminePersonRecursive(TreeNode node)
        {
            if (node == null)
            {
                return null;
            }

            if (node.Tag is IPerson)
            {
                return node.Tag as IPerson;
            }
            return DeterminePersonRecursive(node.Parent);
        }

        #endregion

        #region Private Classes
        /// <summary>
        /// Sort order for SMSTreeView. TreeViewNodeSorter needs the non-generic IComparer, which
        /// forwards to the generic overload where the logic lives.
        /// </summary>
        private class SMSNodeComparer : IComparer<TreeNode>, System.Collections.IComparer
        {
            private readonly ListSortDirection _direction;

            public SMSNodeComparer(ListSortDirection direction)
            {
                _direction = direction;
            }

            public int Compare(object node1, object node2)
            {
                // Arguments that are not TreeNodes become null and compare as equal.
                return Compare(node1 as TreeNode, node2 as TreeNode);
            }

            public int Compare(TreeNode node1, TreeNode node2)
            {
                if (node1 == null || node2 == null)
                {
                    return 0;
                }

                // Ascending puts messages newest first, persons ahead of non-person nodes and
                // ordered by last name, and other nodes by caption. Descending reverses the
                // message, last-name and caption order, but persons still come first.
                if (_direction == ListSortDirection.Ascending)
                {
                    if (node1.Tag is ISMSMessage && node2.Tag is ISMSMessage)
                    {
                        // A positive tick difference means node1 is later, so it sorts first. For
                        // example, a message one minute newer returns -1.
                        if ((node1.Tag as ISMSMessage).Date.Subtract((node2.Tag as ISMSMessage).Date).Ticks > 0)
                        {
                            return -1;
                        }
                        if ((node1.Tag as ISMSMessage).Date.Subtract((node2.Tag as ISMSMessage).Date).Ticks < 0)
                        {
                            return 1;
                        }
                        return 0;

                    }

                    if (node1.Tag is IPerson && node2.Tag is IPerson)
                    {
                        // string.Compare uses the current culture, and a null last name sorts
                        // before any text.
                        return string.Compare((node1.Tag as IPerson).LastName, (node2.Tag as IPerson).LastName);
                    }
                    if (node1.Tag is IPerson && !(node2.Tag is IPerson))
                    {
                        return -1;
                    }
                    if (!(node1.Tag is IPerson) && node2.Tag is IPerson)
                    {
                        return 1;
                    }

                    // Mixed or untagged pairs, such as phone-group nodes, compare by caption.
                    return string.Compare(node1.Text, node2.Text);
                }

                // Descending case: older messages first.
                if (node1.Tag is ISMSMessage && node2.Tag is ISMSMessage)
                {
                    if ((node1.Tag as ISMSMessage).Date.Subtract((node2.Tag as ISMSMessage).Date).Ticks < 0)
                    {
                        return -1;
                    }
                    if ((node1.Tag as ISMSMessage).Date.Subtract((node2.Tag as ISMSMessage).Date).Ticks > 0)
                    {
                        return 1;
                    }
                    return 0;
                }

                if (node1.Tag is IPerson && node2.Tag is IPerson)
                {
                    // Operands are swapped to reverse the last-name order.
                    return string.Compare((node2.Tag as IPerson).LastName, (node1.Tag as IPerson).LastName);
                }
                if (node1.Tag is IPerson && !(node2.Tag is IPerson))
                {
                    return -1;
                }
                if (!(node1.Tag is IPerson) && node2.Tag is IPerson)
                {
                    return 1;
                }

                // Captions are swapped as well, so other nodes run from Z to A.
                return string.Compare(node2.Text, node1.Text);
            }
        }
        #endregion
    }
}
