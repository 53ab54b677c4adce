namespace Evrefen.IPhoneExplorer.Controls
{
    partial class EmailControl
    {
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EmailControl));
            this.DateColumn = new System.Windows.Forms.ColumnHeader();
            this.SenderColumn = new System.Windows.Forms.ColumnHeader();
            this.SubjectColumn = new System.Windows.Forms.ColumnHeader();
            this.SizeColumn = new System.Windows.Forms.ColumnHeader();
            this.MessagesContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.CopyToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MicrosoftOutlookToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.HarddiskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.HarddiskOriginalEmailToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SelectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.UnselectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.RefreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MessageSplitContainer = new System.Windows.Forms.SplitContainer();
            this.AccountTreeView = new System.Windows.Forms.TreeView();
            this.MailboxesTreeContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.CopyAllToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MicrosoftOutlookAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.HarddiskAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.HarddiskOriginalEmailAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.RefreshDirsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TreeImageList = new System.Windows.Forms.ImageList(this.components);
            this.EmailListview = new Evrefen.Controls.CollapsibleListView();
            this.TreeLoadTimer = new System.Windows.Forms.Timer(this.components);
            this.MessagesCountLabel = new System.Windows.Forms.Label();
            this.DownloadFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.DownloadDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.SearchTaskbox = new Evrefen.Controls.ThemedControls.TaskboxSpecial();
            this.SenderComboBox = new System.Windows.Forms.ComboBox();
            this.ReceiverComboBox = new System.Windows.Forms.ComboBox();
            this.ResetSearchCriteriaButton = new Evrefen.Controls.GlassButton();
            this.ContactLabel = new System.Windows.Forms.Label();
            this.ContactComboBox = new System.Windows.Forms.ComboBox();
            this.BodyTextTextBox = new System.Windows.Forms.TextBox();
            this.BodyLabel = new System.Windows.Forms.Label();
            this.SendDateLabel = new System.Windows.Forms.Label();
            this.SendDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.ReceiverLabel = new System.Windows.Forms.Label();
            this.ReadCheckBox = new System.Windows.Forms.CheckBox();
            this.DeletedCheckBox = new System.Windows.Forms.CheckBox();
            this.SearchButton = new Evrefen.Controls.GlassButton();
            this.ReceiveDateLabel = new System.Windows.Forms.Label();
            this.ReceiveDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.SubjectTextBox = new System.Windows.Forms.TextBox();
            this.SubjectLabel = new System.Windows.Forms.Label();
            this.FromLabel = new System.Windows.Forms.Label();
            this.focusProvider1 = new Evrefen.Controls.Provider.FocusProvider(this.components);
            this.DownloadButton = new Evrefen.Controls.GlassButton();
            this.DownloadContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MicrosoftOutlookAllDLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.HarddiskAllDLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.HarddiskOriginalEmailAllDLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MessagesContextMenuStrip.SuspendLayout();
            this.MessageSplitContainer.Panel1.SuspendLayout();
            this.MessageSplitContainer.Panel2.SuspendLayout();
            this.MessageSplitContainer.SuspendLayout();
            this.MailboxesTreeContextMenu.SuspendLayout();
            this.SearchTaskbox.SuspendLayout();
            this.DownloadContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // ListViewItemToolTip
            // 
            this.ListViewItemToolTip.OwnerDraw = true;
            this.ListViewItemToolTip.ShowAlways = true;
            // 
            // MessagesContextMenuStrip
            // 
            this.MessagesContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CopyToToolStripMenuItem,
            this.DeleteToolStripMenuItem,
            this.SelectAllToolStripMenuItem,
            this.UnselectAllToolStripMenuItem,
            this.toolStripSeparator2,
            this.RefreshToolStripMenuItem});
            this.MessagesContextMenuStrip.Name = "FilesContextMenuStrip";
            this.MessagesContextMenuStrip.Size = new System.Drawing.Size(179, 120);
            // 
            // CopyToToolStripMenuItem
            // 
            this.CopyToToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MicrosoftOutlookToolStripMenuItem,
            this.HarddiskToolStripMenuItem,
            this.HarddiskOriginalEmailToolStripMenuItem});
            this.CopyToToolStripMenuItem.Image = global::Evrefen.IPhoneExplorer.Properties.Resources.undo16;
            this.CopyToToolStripMenuItem.Name = "CopyToToolStripMenuItem";
            this.CopyToToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.CopyToToolStripMenuItem.Text = "Copy to";
            // 
            // MicrosoftOutlookToolStripMenuItem
            // 
            this.MicrosoftOutlookToolStripMenuItem.Name = "MicrosoftOutlookToolStripMenuItem";
            this.MicrosoftOutlookToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.MicrosoftOutlookToolStripMenuItem.Size = new System.Drawing.Size(246, 22);
            this.MicrosoftOutlookToolStripMenuItem.Text = "Microsoft Outlook";
            this.MicrosoftOutlookToolStripMenuItem.Click += new System.EventHandler(this.MicrosoftOutlookToolStripMenuItem_Click);
            // 
            // HarddiskToolStripMenuItem
            // 
            this.HarddiskToolStripMenuItem.Name = "HarddiskToolStripMenuItem";
            this.HarddiskToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.HarddiskToolStripMenuItem.Size = new System.Drawing.Size(246, 22);
            this.HarddiskToolStripMenuItem.Text = "Harddisk (Copy)";
            this.HarddiskToolStripMenuItem.Click += new System.EventHandler(this.HarddiskToolStripMenuItem_Click);
            // 
            // HarddiskOriginalEmailToolStripMenuItem
            // 
            this.HarddiskOriginalEmailToolStripMenuItem.Name = "HarddiskOriginalEmailToolStripMenuItem";
            this.HarddiskOriginalEmailToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
            this.HarddiskOriginalEmailToolStripMenuItem.Size = new System.Drawing.Size(246, 22);
            this.HarddiskOriginalEmailToolStripMenuItem.Text = "Harddisk (Original email)";
            this.HarddiskOriginalEmailToolStripMenuItem.Click += new System.EventHandler(this.HarddiskOriginalEmailToolStripMenuItem_Click);
            // 
            // DeleteToolStripMenuItem
            // 
            this.DeleteToolStripMenuItem.Image = global::Evrefen.IPhoneExplorer.Properties.Resources.delete16;
            this.DeleteToolStripMenuItem.Name = "DeleteToolStripMenuItem";
            this.DeleteToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.DeleteToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.DeleteToolStripMenuItem.Text = "Delete";
            this.DeleteToolStripMenuItem.Click += new System.EventHandler(this.DeleteToolStripMenuItem_Click);
            // 
            // SelectAllToolStripMenuItem
            // 
            this.SelectAllToolStripMenuItem.Name = "SelectAllToolStripMenuItem";
            this.SelectAllToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.SelectAllToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.SelectAllToolStripMenuItem.Text = "Select All";
            this.SelectAllToolStripMenuItem.Click += new System.EventHandler(this.SelectAllToolStripMenuItem_Click);
            // 
            // UnselectAllToolStripMenuItem
            // 
            this.UnselectAllToolStripMenuItem.Name = "UnselectAllToolStripMenuItem";
            this.UnselectAllToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.U)));
            this.UnselectAllToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.UnselectAllToolStripMenuItem.Text = "Unselect All";
            this.UnselectAllToolStripMenuItem.Click += new System.EventHandler(this.UnselectAllToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(175, 6);
            // 
            // RefreshToolStripMenuItem
            // 
            this.RefreshToolStripMenuItem.Image = global::Evrefen.IPhoneExplorer.Properties.Resources.refresh_16;
            this.RefreshToolStripMenuItem.Name = "RefreshToolStripMenuItem";
            this.RefreshToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.RefreshToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.RefreshToolStripMenuItem.Text = "Refresh";
            this.RefreshToolStripMenuItem.Click += new System.EventHandler(this.RefreshToolStripMenuItem_Click);
            // 
            // MessageSplitContainer
            // 
            this.MessageSplitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.MessageSplitContainer.Location = new System.Drawing.Point(3, 20);
            this.MessageSplitContainer.Name = "MessageSplitContainer";
            // 
            // MessageSplitContainer.Panel1
            // 
            this.MessageSplitContainer.Panel1.Controls.Add(this.AccountTreeView);
            // 
            // MessageSplitContainer.Panel2
            // 
            this.MessageSplitContainer.Panel2.Controls.Add(this.EmailListview);
            this.MessageSplitContainer.Size = new System.Drawing.Size(643, 219);
            this.MessageSplitContainer.SplitterDistance = 192;
            this.MessageSplitContainer.TabIndex = 2;
            // 
            // AccountTreeView
            // 
            this.AccountTreeView.ContextMenuStrip = this.MailboxesTreeContextMenu;
            this.AccountTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AccountTreeView.FullRowSelect = true;
            this.AccountTreeView.ImageIndex = 1;
            this.AccountTreeView.ImageList = this.TreeImageList;
            this.AccountTreeView.Location = new System.Drawing.Point(0, 0);
            this.AccountTreeView.Name = "AccountTreeView";
            this.AccountTreeView.SelectedImageIndex = 1;
            this.AccountTreeView.ShowNodeToolTips = true;
            this.AccountTreeView.Size = new System.Drawing.Size(192, 219);
            this.AccountTreeView.TabIndex = 1;
            this.AccountTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.AccountTreeView_AfterSelect);
            this.AccountTreeView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AccountTreeView_KeyDown);
            this.AccountTreeView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.AccountTreeView_MouseClick);
            this.AccountTreeView.MouseHover += new System.EventHandler(this.AccountTreeView_MouseHover);
            // 
            // MailboxesTreeContextMenu
            // 
            this.MailboxesTreeContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CopyAllToToolStripMenuItem,
            this.toolStripMenuItem1,
            this.RefreshDirsToolStripMenuItem});
            this.MailboxesTreeContextMenu.Name = "DirectoryTreeContextMenu";
            this.MailboxesTreeContextMenu.Size = new System.Drawing.Size(133, 54);
            // 
            // CopyAllToToolStripMenuItem
            // 
            this.CopyAllToToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MicrosoftOutlookAllToolStripMenuItem,
            this.HarddiskAllToolStripMenuItem,
            this.HarddiskOriginalEmailAllToolStripMenuItem});
            this.CopyAllToToolStripMenuItem.Image = global::Evrefen.IPhoneExplorer.Properties.Resources.undo16;
            this.CopyAllToToolStripMenuItem.Name = "CopyAllToToolStripMenuItem";
            this.CopyAllToToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.CopyAllToToolStripMenuItem.Text = "Copy all to";
            // 
            // MicrosoftOutlookAllToolStripMenuItem
            // 
            this.MicrosoftOutlookAllToolStripMenuItem.Name = "MicrosoftOutlookAllToolStripMenuItem";
            this.MicrosoftOutlookAllToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.MicrosoftOutlookAllToolStripMenuItem.Size = new System.Drawing.Size(246, 22);
            this.MicrosoftOutlookAllToolStripMenuItem.Text = "Microsoft Outlook";
            this.MicrosoftOutlookAllToolStripMenuItem.Click += new System.EventHandler(this.MicrosoftOutlookAllToolStripMenuItem_Click);
            // 
            // HarddiskAllToolStripMenuItem
            // 
            this.HarddiskAllToolStripMenuItem.Name = "HarddiskAllToolStripMenuItem";
            this.HarddiskAllToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.HarddiskAllToolStripMenuItem.Size = new System.Drawing.Size(246, 22);
            this.HarddiskAllToolStripMenuItem.Text = "Harddisk (Copy)";
            this.HarddiskAllToolStripMenuItem.Click += new System.EventHandler(this.HarddiskAllToolStripMenuItem_Click);
            // 
            // HarddiskOriginalEmailAllToolStripMenuItem
            // 
            this.HarddiskOriginalEmailAllToolStripMenuItem.Name = "HarddiskOriginalEmailAllToolStripMenuItem";
            this.HarddiskOriginalEmailAllToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
            this.HarddiskOriginalEmailAllToolStripMenuItem.Size = new System.Drawing.Size(246, 22);
            this.HarddiskOriginalEmailAllToolStripMenuItem.Text = "Harddisk (Original email)";
            this.HarddiskOriginalEmailAllToolStripMenuItem.Click += new System.EventHandler(this.HarddiskOriginalEmailAllToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(129, 6);
            // 
            // RefreshDirsToolStripMenuItem
            // 
            this.RefreshDirsToolStripMenuItem.Image = global::Evrefen.IPhoneExplorer.Properties.Resources.refresh_16;
            this.RefreshDirsToolStripMenuItem.Name = "RefreshDirsToolStripMenuItem";
            this.RefreshDirsToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.RefreshDirsToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.RefreshDirsToolStripMenuItem.Text = "Refresh";
            this.RefreshDirsToolStripMenuItem.Click += new System.EventHandler(this.RefreshDirsToolStripMenuItem_Click);
            // 
            // TreeImageList
            // 
            this.TreeImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("TreeImageList.ImageStream")));
            this.TreeImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.TreeImageList.Images.SetKeyName(0, "user2_24.png");
            this.TreeImageList.Images.SetKeyName(1, "user_24.png");
            this.TreeImageList.Images.SetKeyName(2, "user3_16.png");
            this.TreeImageList.Images.SetKeyName(3, "delete_16.png");
            this.TreeImageList.Images.SetKeyName(4, "Mail-Import-16.png");
            this.TreeImageList.Images.SetKeyName(5, "outbox-16.png");
            this.TreeImageList.Images.SetKeyName(6, "Draft2_16.png");
            this.TreeImageList.Images.SetKeyName(7, "user_gray_16.png");
            this.TreeImageList.Images.SetKeyName(8, "EmailFolder.png");
            this.TreeImageList.Images.SetKeyName(9, "EmailDraft.png");
            this.TreeImageList.Images.SetKeyName(10, "EmailInbox.png");
            this.TreeImageList.Images.SetKeyName(11, "EmailJunk.png");
            this.TreeImageList.Images.SetKeyName(12, "EmailOutput.png");
            this.TreeImageList.Images.SetKeyName(13, "EmailRecycle.png");
            this.TreeImageList.Images.SetKeyName(14, "EmailRSS.png");
            this.TreeImageList.Images.SetKeyName(15, "EmailSent.png");
            // 
            // EmailListview
            // 
            this.EmailListview.AutoScroll = true;
            this.EmailListview.BackColor = System.Drawing.Color.DimGray;
            this.EmailListview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.EmailListview.ContextMenuStrip = this.MessagesContextMenuStrip;
            this.EmailListview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EmailListview.Location = new System.Drawing.Point(0, 0);
            this.EmailListview.Name = "EmailListview";
            this.EmailListview.ShowWaitingText = true;
            this.EmailListview.Size = new System.Drawing.Size(447, 219);
            this.EmailListview.TabIndex = 2;
            this.EmailListview.WaitingText = "Non email accout selected.";
            this.EmailListview.WaitingTextFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.EmailListview.WaitingTextForeColor = System.Drawing.Color.WhiteSmoke;
            this.EmailListview.MouseHover += new System.EventHandler(this.EmailListView_MouseHover);
            // 
            // TreeLoadTimer
            // 
            this.TreeLoadTimer.Interval = 300;
            this.TreeLoadTimer.Tick += new System.EventHandler(this.TreeLoadTimer_Tick);
            // 
            // MessagesCountLabel
            // 
            this.MessagesCountLabel.AutoSize = true;
            this.MessagesCountLabel.ForeColor = System.Drawing.Color.White;
            this.MessagesCountLabel.Location = new System.Drawing.Point(3, 4);
            this.MessagesCountLabel.Name = "MessagesCountLabel";
            this.MessagesCountLabel.Size = new System.Drawing.Size(86, 13);
            this.MessagesCountLabel.TabIndex = 3;
            this.MessagesCountLabel.Text = "EmailCountLabel";
            // 
            // SearchTaskbox
            // 
            this.SearchTaskbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SearchTaskbox.BackColor = System.Drawing.Color.Transparent;
            this.SearchTaskbox.Controls.Add(this.SenderComboBox);
            this.SearchTaskbox.Controls.Add(this.ReceiverComboBox);
            this.SearchTaskbox.Controls.Add(this.ResetSearchCriteriaButton);
            this.SearchTaskbox.Controls.Add(this.ContactLabel);
            this.SearchTaskbox.Controls.Add(this.ContactComboBox);
            this.SearchTaskbox.Controls.Add(this.BodyTextTextBox);
            this.SearchTaskbox.Controls.Add(this.BodyLabel);
            this.SearchTaskbox.Controls.Add(this.SendDateLabel);
            this.SearchTaskbox.Controls.Add(this.SendDateTimePicker);
            this.SearchTaskbox.Controls.Add(this.ReceiverLabel);
            this.SearchTaskbox.Controls.Add(this.ReadCheckBox);
            this.SearchTaskbox.Controls.Add(this.DeletedCheckBox);
            this.SearchTaskbox.Controls.Add(this.SearchButton);
            this.SearchTaskbox.Controls.Add(this.ReceiveDateLabel);
            this.SearchTaskbox.Controls.Add(this.ReceiveDateTimePicker);
            this.SearchTaskbox.Controls.Add(this.SubjectTextBox);
            this.SearchTaskbox.Controls.Add(this.SubjectLabel);
            this.SearchTaskbox.Controls.Add(this.FromLabel);
            this.SearchTaskbox.DisableOnCollapse = false;
            this.SearchTaskbox.HeaderText = "Search";
            this.SearchTaskbox.Location = new System.Drawing.Point(3, 225);
            this.SearchTaskbox.Name = "SearchTaskbox";
            this.SearchTaskbox.Padding = new System.Windows.Forms.Padding(4, 44, 4, 4);
            this.SearchTaskbox.Size = new System.Drawing.Size(643, 169);
            this.SearchTaskbox.TabIndex = 4;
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
            // SenderComboBox
            // 
            this.SenderComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.SenderComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.SenderComboBox.FormattingEnabled = true;
            this.SenderComboBox.Location = new System.Drawing.Point(10, 60);
            this.SenderComboBox.Name = "SenderComboBox";
            this.focusProvider1.SetShowFocus(this.SenderComboBox, true);
            this.SenderComboBox.Size = new System.Drawing.Size(173, 21);
            this.SenderComboBox.TabIndex = 0;
            this.SenderComboBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SenderTextBox_KeyUp);
            // 
            // ReceiverComboBox
            // 
            this.ReceiverComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.ReceiverComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.ReceiverComboBox.FormattingEnabled = true;
            this.ReceiverComboBox.Location = new System.Drawing.Point(197, 60);
            this.ReceiverComboBox.Name = "ReceiverComboBox";
            this.focusProvider1.SetShowFocus(this.ReceiverComboBox, true);
            this.ReceiverComboBox.Size = new System.Drawing.Size(173, 21);
            this.ReceiverComboBox.TabIndex = 3;
            this.ReceiverComboBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SenderTextBox_KeyUp);
            // 
            // ResetSearchCriteriaButton
            // 
            this.ResetSearchCriteriaButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ResetSearchCriteriaButton.Location = new System.Drawing.Point(543, 125);
            this.ResetSearchCriteriaButton.Name = "ResetSearchCriteriaButton";
            this.ResetSearchCriteriaButton.Size = new System.Drawing.Size(93, 33);
            this.ResetSearchCriteriaButton.TabIndex = 16;
            this.ResetSearchCriteriaButton.Text = "Reset";
            this.ResetSearchCriteriaButton.Click += new System.EventHandler(this.ResetSearchCriteriaButton_Click);
            // 
            // ContactLabel
            // 
            this.ContactLabel.AutoSize = true;
            this.ContactLabel.Location = new System.Drawing.Point(7, 83);
            this.ContactLabel.Name = "ContactLabel";
            this.ContactLabel.Size = new System.Drawing.Size(47, 13);
            this.ContactLabel.TabIndex = 18;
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
            this.ContactComboBox.TabIndex = 6;
            this.ContactComboBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SenderTextBox_KeyUp);
            // 
            // BodyTextTextBox
            // 
            this.BodyTextTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BodyTextTextBox.Location = new System.Drawing.Point(197, 99);
            this.BodyTextTextBox.Name = "BodyTextTextBox";
            this.focusProvider1.SetShowFocus(this.BodyTextTextBox, true);
            this.BodyTextTextBox.Size = new System.Drawing.Size(337, 20);
            this.BodyTextTextBox.TabIndex = 8;
            this.BodyTextTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SenderTextBox_KeyUp);
            // 
            // BodyLabel
            // 
            this.BodyLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BodyLabel.AutoSize = true;
            this.BodyLabel.Location = new System.Drawing.Point(194, 83);
            this.BodyLabel.Name = "BodyLabel";
            this.BodyLabel.Size = new System.Drawing.Size(31, 13);
            this.BodyLabel.TabIndex = 15;
            this.BodyLabel.Text = "Text:";
            // 
            // SendDateLabel
            // 
            this.SendDateLabel.AutoSize = true;
            this.SendDateLabel.Location = new System.Drawing.Point(194, 122);
            this.SendDateLabel.Name = "SendDateLabel";
            this.SendDateLabel.Size = new System.Drawing.Size(59, 13);
            this.SendDateLabel.TabIndex = 14;
            this.SendDateLabel.Text = "Send date:";
            // 
            // SendDateTimePicker
            // 
            this.SendDateTimePicker.Checked = false;
            this.SendDateTimePicker.CustomFormat = "dd.MM.yyyy";
            this.SendDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.SendDateTimePicker.Location = new System.Drawing.Point(197, 138);
            this.SendDateTimePicker.MinDate = new System.DateTime(1980, 1, 1, 0, 0, 0, 0);
            this.SendDateTimePicker.Name = "SendDateTimePicker";
            this.SendDateTimePicker.ShowCheckBox = true;
            this.focusProvider1.SetShowFocus(this.SendDateTimePicker, true);
            this.SendDateTimePicker.Size = new System.Drawing.Size(173, 20);
            this.SendDateTimePicker.TabIndex = 12;
            this.SendDateTimePicker.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SenderTextBox_KeyUp);
            // 
            // ReceiverLabel
            // 
            this.ReceiverLabel.AutoSize = true;
            this.ReceiverLabel.Location = new System.Drawing.Point(194, 44);
            this.ReceiverLabel.Name = "ReceiverLabel";
            this.ReceiverLabel.Size = new System.Drawing.Size(53, 13);
            this.ReceiverLabel.TabIndex = 12;
            this.ReceiverLabel.Text = "Receiver:";
            // 
            // ReadCheckBox
            // 
            this.ReadCheckBox.AutoSize = true;
            this.ReadCheckBox.Checked = true;
            this.ReadCheckBox.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.ReadCheckBox.Location = new System.Drawing.Point(385, 141);
            this.ReadCheckBox.Name = "ReadCheckBox";
            this.focusProvider1.SetShowFocus(this.ReadCheckBox, true);
            this.ReadCheckBox.Size = new System.Drawing.Size(52, 17);
            this.ReadCheckBox.TabIndex = 13;
            this.ReadCheckBox.Text = "Read";
            this.ReadCheckBox.UseVisualStyleBackColor = true;
            this.ReadCheckBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SenderTextBox_KeyUp);
            // 
            // DeletedCheckBox
            // 
            this.DeletedCheckBox.AutoSize = true;
            this.DeletedCheckBox.Checked = true;
            this.DeletedCheckBox.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.DeletedCheckBox.Location = new System.Drawing.Point(471, 141);
            this.DeletedCheckBox.Name = "DeletedCheckBox";
            this.focusProvider1.SetShowFocus(this.DeletedCheckBox, true);
            this.DeletedCheckBox.Size = new System.Drawing.Size(63, 17);
            this.DeletedCheckBox.TabIndex = 14;
            this.DeletedCheckBox.Text = "Deleted";
            this.DeletedCheckBox.UseVisualStyleBackColor = true;
            this.DeletedCheckBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SenderTextBox_KeyUp);
            // 
            // SearchButton
            // 
            this.SearchButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.SearchButton.Location = new System.Drawing.Point(543, 60);
            this.SearchButton.Name = "SearchButton";
            this.SearchButton.Size = new System.Drawing.Size(93, 59);
            this.SearchButton.TabIndex = 15;
            this.SearchButton.Text = "Search";
            this.SearchButton.Click += new System.EventHandler(this.SearchButton_Click);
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
            this.ReceiveDateTimePicker.MinDate = new System.DateTime(1980, 1, 1, 0, 0, 0, 0);
            this.ReceiveDateTimePicker.Name = "ReceiveDateTimePicker";
            this.ReceiveDateTimePicker.ShowCheckBox = true;
            this.focusProvider1.SetShowFocus(this.ReceiveDateTimePicker, true);
            this.ReceiveDateTimePicker.Size = new System.Drawing.Size(173, 20);
            this.ReceiveDateTimePicker.TabIndex = 10;
            this.ReceiveDateTimePicker.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SenderTextBox_KeyUp);
            // 
            // SubjectTextBox
            // 
            this.SubjectTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SubjectTextBox.Location = new System.Drawing.Point(385, 60);
            this.SubjectTextBox.Name = "SubjectTextBox";
            this.focusProvider1.SetShowFocus(this.SubjectTextBox, true);
            this.SubjectTextBox.Size = new System.Drawing.Size(149, 20);
            this.SubjectTextBox.TabIndex = 5;
            this.SubjectTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SenderTextBox_KeyUp);
            // 
            // SubjectLabel
            // 
            this.SubjectLabel.AutoSize = true;
            this.SubjectLabel.Location = new System.Drawing.Point(382, 44);
            this.SubjectLabel.Name = "SubjectLabel";
            this.SubjectLabel.Size = new System.Drawing.Size(46, 13);
            this.SubjectLabel.TabIndex = 2;
            this.SubjectLabel.Text = "Subject:";
            // 
            // FromLabel
            // 
            this.FromLabel.AutoSize = true;
            this.FromLabel.Location = new System.Drawing.Point(7, 44);
            this.FromLabel.Name = "FromLabel";
            this.FromLabel.Size = new System.Drawing.Size(44, 13);
            this.FromLabel.TabIndex = 0;
            this.FromLabel.Text = "Sender:";
            // 
            // DownloadButton
            // 
            this.DownloadButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.DownloadButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.DownloadButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DownloadButton.Location = new System.Drawing.Point(491, 397);
            this.DownloadButton.Margin = new System.Windows.Forms.Padding(1);
            this.DownloadButton.Name = "DownloadButton";
            this.DownloadButton.Padding = new System.Windows.Forms.Padding(2);
            this.DownloadButton.Size = new System.Drawing.Size(155, 34);
            this.DownloadButton.TabIndex = 5;
            this.DownloadButton.Text = "» Download »";
            this.DownloadButton.Click += new System.EventHandler(this.DownloadButton_Click);
            // 
            // DownloadContextMenuStrip
            // 
            this.DownloadContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MicrosoftOutlookAllDLToolStripMenuItem,
            this.HarddiskAllDLToolStripMenuItem,
            this.HarddiskOriginalEmailAllDLToolStripMenuItem});
            this.DownloadContextMenuStrip.Name = "DownloadContextMenuStrip";
            this.DownloadContextMenuStrip.Size = new System.Drawing.Size(207, 70);
            // 
            // MicrosoftOutlookAllDLToolStripMenuItem
            // 
            this.MicrosoftOutlookAllDLToolStripMenuItem.Name = "MicrosoftOutlookAllDLToolStripMenuItem";
            this.MicrosoftOutlookAllDLToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.MicrosoftOutlookAllDLToolStripMenuItem.Text = "Microsoft Outlook";
            this.MicrosoftOutlookAllDLToolStripMenuItem.Click += new System.EventHandler(this.MicrosoftOutlookAllDLToolStripMenuItem_Click);
            // 
            // HarddiskAllDLToolStripMenuItem
            // 
            this.HarddiskAllDLToolStripMenuItem.Name = "HarddiskAllDLToolStripMenuItem";
            this.HarddiskAllDLToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.HarddiskAllDLToolStripMenuItem.Text = "Harddisk (Copy)";
            this.HarddiskAllDLToolStripMenuItem.Click += new System.EventHandler(this.HarddiskAllDLToolStripMenuItem_Click);
            // 
            // HarddiskOriginalEmailAllDLToolStripMenuItem
            // 
            this.HarddiskOriginalEmailAllDLToolStripMenuItem.Name = "HarddiskOriginalEmailAllDLToolStripMenuItem";
            this.HarddiskOriginalEmailAllDLToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.HarddiskOriginalEmailAllDLToolStripMenuItem.Text = "Harddisk (Original email)";
            this.HarddiskOriginalEmailAllDLToolStripMenuItem.Click += new System.EventHandler(this.HarddiskOriginalEmailAllDLToolStripMenuItem_Click);
            // 
            // EmailControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.DownloadButton);
            this.Controls.Add(this.MessageSplitContainer);
            this.Controls.Add(this.SearchTaskbox);
            this.Controls.Add(this.MessagesCountLabel);
            this.Name = "EmailControl";
            this.Size = new System.Drawing.Size(649, 435);
            this.Load += new System.EventHandler(this.EmailControl_Load);
            this.SizeChanged += new System.EventHandler(this.EmailControl_SizeChanged);
            this.MessagesContextMenuStrip.ResumeLayout(false);
            this.MessageSplitContainer.Panel1.ResumeLayout(false);
            this.MessageSplitContainer.Panel2.ResumeLayout(false);
            this.MessageSplitContainer.ResumeLayout(false);
            this.MailboxesTreeContextMenu.ResumeLayout(false);
            this.SearchTaskbox.ResumeLayout(false);
            this.SearchTaskbox.PerformLayout();
            this.DownloadContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ColumnHeader SenderColumn;
        private System.Windows.Forms.ColumnHeader SizeColumn;
        private System.Windows.Forms.SplitContainer MessageSplitContainer;
        private System.Windows.Forms.TreeView AccountTreeView;
        private System.Windows.Forms.ColumnHeader SubjectColumn;
        private System.Windows.Forms.Timer TreeLoadTimer;
        private System.Windows.Forms.ImageList TreeImageList;
        private System.Windows.Forms.Label MessagesCountLabel;
        private System.Windows.Forms.SaveFileDialog DownloadFileDialog;
        private System.Windows.Forms.FolderBrowserDialog DownloadDialog;
        private System.Windows.Forms.ContextMenuStrip MessagesContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem CopyToToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DeleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem RefreshToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip MailboxesTreeContextMenu;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem RefreshDirsToolStripMenuItem;
        private System.Windows.Forms.ColumnHeader DateColumn;
        private Evrefen.Controls.CollapsibleListView EmailListview;
        private Evrefen.Controls.ThemedControls.TaskboxSpecial SearchTaskbox;
        private System.Windows.Forms.DateTimePicker ReceiveDateTimePicker;
        private System.Windows.Forms.TextBox SubjectTextBox;
        private System.Windows.Forms.Label SubjectLabel;
        private System.Windows.Forms.Label FromLabel;
        private System.Windows.Forms.Label ReceiveDateLabel;
        private Evrefen.Controls.GlassButton SearchButton;
        private System.Windows.Forms.CheckBox ReadCheckBox;
        private System.Windows.Forms.CheckBox DeletedCheckBox;
        private System.Windows.Forms.Label ReceiverLabel;
        private System.Windows.Forms.Label SendDateLabel;
        private System.Windows.Forms.DateTimePicker SendDateTimePicker;
        private Evrefen.Controls.Provider.FocusProvider focusProvider1;
        private System.Windows.Forms.ToolStripMenuItem MicrosoftOutlookToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem HarddiskToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem SelectAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem UnselectAllToolStripMenuItem;
        private Evrefen.Controls.GlassButton DownloadButton;
        private System.Windows.Forms.ContextMenuStrip DownloadContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem HarddiskOriginalEmailToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CopyAllToToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem MicrosoftOutlookAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem HarddiskAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem HarddiskOriginalEmailAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem MicrosoftOutlookAllDLToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem HarddiskAllDLToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem HarddiskOriginalEmailAllDLToolStripMenuItem;
        private System.Windows.Forms.TextBox BodyTextTextBox;
        private System.Windows.Forms.Label BodyLabel;
        private System.Windows.Forms.Label ContactLabel;
        private System.Windows.Forms.ComboBox ContactComboBox;
        private Evrefen.Controls.GlassButton ResetSearchCriteriaButton;
        private System.Windows.Forms.ComboBox ReceiverComboBox;
        private System.Windows.Forms.ComboBox SenderComboBox;
    }
}
