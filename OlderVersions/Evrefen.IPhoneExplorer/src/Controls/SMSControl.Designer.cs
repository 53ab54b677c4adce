namespace Evrefen.IPhoneExplorer.Controls
{
    partial class SMSControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SMSControl));
            this.DownloadButton = new Evrefen.Controls.GlassButton();
            this.DownloadContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.TextExportDLButtonMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CSVExportDLButtonMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MessageSplitContainer = new System.Windows.Forms.SplitContainer();
            this.SMSTreeView = new System.Windows.Forms.TreeView();
            this.TreeContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.DownloadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TextExportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CSVExportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SeperatorToolStripMenuItem = new System.Windows.Forms.ToolStripSeparator();
            this.CollapseAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RefreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TreeImageList = new System.Windows.Forms.ImageList(this.components);
            this.SpeechBubbleListControl = new Evrefen.Controls.SpeechBubble.SpeechBubbleListControl();
            this.ReadPictureBox = new System.Windows.Forms.PictureBox();
            this.ReadLabel = new System.Windows.Forms.Label();
            this.SenderCountryLabel = new System.Windows.Forms.Label();
            this.SMSCountryDescLabel = new System.Windows.Forms.Label();
            this.SMSMessageDetailControl = new TextMessageDetailControl();
            this.MessagesCountLabel = new System.Windows.Forms.Label();
            this.ViewModeLabel = new System.Windows.Forms.Label();
            this.ViewModeComboBox = new System.Windows.Forms.ComboBox();
            this.SearchTaskbox = new Evrefen.Controls.ThemedControls.TaskboxSpecial();
            this.ResetSearchCriteriaButton = new Evrefen.Controls.GlassButton();
            this.NumbersComboBox = new System.Windows.Forms.ComboBox();
            this.ContactLabel = new System.Windows.Forms.Label();
            this.ContactComboBox = new System.Windows.Forms.ComboBox();
            this.TextTextBox = new System.Windows.Forms.TextBox();
            this.TextLabel = new System.Windows.Forms.Label();
            this.ReadCheckBox = new System.Windows.Forms.CheckBox();
            this.SearchButton = new Evrefen.Controls.GlassButton();
            this.ReceiveDateLabel = new System.Windows.Forms.Label();
            this.ReceiveDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.FromLabel = new System.Windows.Forms.Label();
            this.LoadTimer = new System.Windows.Forms.Timer(this.components);
            this.DownloadFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.DownloadDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.focusProvider1 = new Evrefen.Controls.Provider.FocusProvider(this.components);
            this.DownloadContextMenuStrip.SuspendLayout();
            this.MessageSplitContainer.Panel1.SuspendLayout();
            this.MessageSplitContainer.Panel2.SuspendLayout();
            this.MessageSplitContainer.SuspendLayout();
            this.TreeContextMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ReadPictureBox)).BeginInit();
            this.SearchTaskbox.SuspendLayout();
            this.SuspendLayout();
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
            this.DownloadContextMenuStrip.Size = new System.Drawing.Size(153, 70);
            // 
            // TextExportDLButtonMenuItem
            // 
            this.TextExportDLButtonMenuItem.Name = "TextExportDLButtonMenuItem";
            this.TextExportDLButtonMenuItem.Size = new System.Drawing.Size(152, 22);
            this.TextExportDLButtonMenuItem.Text = "Text file";
            this.TextExportDLButtonMenuItem.Click += new System.EventHandler(this.TextExportMenuItem_Click);
            // 
            // CSVExportDLButtonMenuItem
            // 
            this.CSVExportDLButtonMenuItem.Name = "CSVExportDLButtonMenuItem";
            this.CSVExportDLButtonMenuItem.Size = new System.Drawing.Size(152, 22);
            this.CSVExportDLButtonMenuItem.Text = "CSV file";
            this.CSVExportDLButtonMenuItem.Click += new System.EventHandler(this.CSVExportMenuItem_Click);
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
            this.MessageSplitContainer.Panel1.Controls.Add(this.SMSTreeView);
            // 
            // MessageSplitContainer.Panel2
            // 
            this.MessageSplitContainer.Panel2.Controls.Add(this.SpeechBubbleListControl);
            this.MessageSplitContainer.Panel2.Controls.Add(this.ReadPictureBox);
            this.MessageSplitContainer.Panel2.Controls.Add(this.ReadLabel);
            this.MessageSplitContainer.Panel2.Controls.Add(this.SenderCountryLabel);
            this.MessageSplitContainer.Panel2.Controls.Add(this.SMSCountryDescLabel);
            this.MessageSplitContainer.Panel2.Controls.Add(this.SMSMessageDetailControl);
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
            this.SMSTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.SMSTreeView_AfterSelect);
            this.SMSTreeView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SMSTreeView_KeyDown);
            this.SMSTreeView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.SMSTreeView_MouseClick);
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
            this.DownloadToolStripMenuItem.Image = global::Evrefen.IPhoneExplorer.Properties.Resources.undo16;
            this.DownloadToolStripMenuItem.Name = "DownloadToolStripMenuItem";
            this.DownloadToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.DownloadToolStripMenuItem.Text = "Download";
            // 
            // TextExportMenuItem
            // 
            this.TextExportMenuItem.Name = "TextExportMenuItem";
            this.TextExportMenuItem.Size = new System.Drawing.Size(115, 22);
            this.TextExportMenuItem.Text = "Text file";
            this.TextExportMenuItem.Click += new System.EventHandler(this.TextExportMenuItem_Click);
            // 
            // CSVExportMenuItem
            // 
            this.CSVExportMenuItem.Name = "CSVExportMenuItem";
            this.CSVExportMenuItem.Size = new System.Drawing.Size(115, 22);
            this.CSVExportMenuItem.Text = "CSV file";
            this.CSVExportMenuItem.Click += new System.EventHandler(this.CSVExportMenuItem_Click);
            // 
            // DeleteToolStripMenuItem
            // 
            this.DeleteToolStripMenuItem.Image = global::Evrefen.IPhoneExplorer.Properties.Resources.delete16;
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
            this.RefreshToolStripMenuItem.Image = global::Evrefen.IPhoneExplorer.Properties.Resources.refresh_16;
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
            // 
            // SpeechBubbleListControl
            // 
            this.SpeechBubbleListControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SpeechBubbleListControl.AutoScroll = true;
            this.SpeechBubbleListControl.BackColor = System.Drawing.Color.White;
            this.SpeechBubbleListControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.SpeechBubbleListControl.Location = new System.Drawing.Point(0, 0);
            this.SpeechBubbleListControl.Name = "SpeechBubbleListControl";
            this.SpeechBubbleListControl.Size = new System.Drawing.Size(380, 222);
            this.SpeechBubbleListControl.TabIndex = 13;
            // 
            // ReadPictureBox
            // 
            this.ReadPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ReadPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("ReadPictureBox.Image")));
            this.ReadPictureBox.Location = new System.Drawing.Point(367, 206);
            this.ReadPictureBox.Name = "ReadPictureBox";
            this.ReadPictureBox.Size = new System.Drawing.Size(16, 16);
            this.ReadPictureBox.TabIndex = 12;
            this.ReadPictureBox.TabStop = false;
            // 
            // ReadLabel
            // 
            this.ReadLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ReadLabel.AutoEllipsis = true;
            this.ReadLabel.Location = new System.Drawing.Point(288, 206);
            this.ReadLabel.Name = "ReadLabel";
            this.ReadLabel.Size = new System.Drawing.Size(75, 13);
            this.ReadLabel.TabIndex = 11;
            this.ReadLabel.Text = "Read";
            this.ReadLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // SenderCountryLabel
            // 
            this.SenderCountryLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.SenderCountryLabel.AutoEllipsis = true;
            this.SenderCountryLabel.Location = new System.Drawing.Point(84, 206);
            this.SenderCountryLabel.Name = "SenderCountryLabel";
            this.SenderCountryLabel.Size = new System.Drawing.Size(198, 13);
            this.SenderCountryLabel.TabIndex = 10;
            this.SenderCountryLabel.Text = "Text";
            // 
            // SMSCountryDescLabel
            // 
            this.SMSCountryDescLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.SMSCountryDescLabel.AutoSize = true;
            this.SMSCountryDescLabel.Location = new System.Drawing.Point(-2, 206);
            this.SMSCountryDescLabel.Name = "SMSCountryDescLabel";
            this.SMSCountryDescLabel.Size = new System.Drawing.Size(86, 13);
            this.SMSCountryDescLabel.TabIndex = 9;
            this.SMSCountryDescLabel.Text = "Country of origin:";
            // 
            // SMSMessageDetailControl
            // 
            this.SMSMessageDetailControl.ActiveControl = this.SMSMessageDetailControl;
            this.SMSMessageDetailControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SMSMessageDetailControl.Location = new System.Drawing.Point(0, 0);
            this.SMSMessageDetailControl.Name = "SMSMessageDetailControl";
            this.SMSMessageDetailControl.ReadOnly = true;
            this.SMSMessageDetailControl.Size = new System.Drawing.Size(383, 199);
            this.SMSMessageDetailControl.TabIndex = 8;
            this.SMSMessageDetailControl.Text = "";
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
            // ViewModeLabel
            // 
            this.ViewModeLabel.AutoSize = true;
            this.ViewModeLabel.Location = new System.Drawing.Point(212, 4);
            this.ViewModeLabel.Name = "ViewModeLabel";
            this.ViewModeLabel.Size = new System.Drawing.Size(33, 13);
            this.ViewModeLabel.TabIndex = 12;
            this.ViewModeLabel.Text = "View:";
            // 
            // ViewModeComboBox
            // 
            this.ViewModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ViewModeComboBox.FormattingEnabled = true;
            this.ViewModeComboBox.Location = new System.Drawing.Point(260, 0);
            this.ViewModeComboBox.Name = "ViewModeComboBox";
            this.ViewModeComboBox.Size = new System.Drawing.Size(107, 21);
            this.ViewModeComboBox.TabIndex = 11;
            this.ViewModeComboBox.SelectedIndexChanged += new System.EventHandler(this.ViewModeComboBox_SelectedIndexChanged);
            // 
            // SearchTaskbox
            // 
            this.SearchTaskbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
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
            this.ResetSearchCriteriaButton.Location = new System.Drawing.Point(543, 125);
            this.ResetSearchCriteriaButton.Name = "ResetSearchCriteriaButton";
            this.ResetSearchCriteriaButton.Size = new System.Drawing.Size(93, 33);
            this.ResetSearchCriteriaButton.TabIndex = 17;
            this.ResetSearchCriteriaButton.Text = "Reset";
            this.ResetSearchCriteriaButton.Click += new System.EventHandler(this.ResetSearchCriteriaButton_Click);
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
            this.NumbersComboBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SenderTextBox_KeyUp);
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
            this.ContactComboBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SenderTextBox_KeyUp);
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
            this.ReadCheckBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SenderTextBox_KeyUp);
            // 
            // SearchButton
            // 
            this.SearchButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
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
            this.ReceiveDateTimePicker.TabIndex = 7;
            this.ReceiveDateTimePicker.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SenderTextBox_KeyUp);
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
            this.LoadTimer.Tick += new System.EventHandler(this.LoadTimer_Tick);
            // 
            // SMSControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.DownloadButton);
            this.Controls.Add(this.ViewModeLabel);
            this.Controls.Add(this.MessageSplitContainer);
            this.Controls.Add(this.MessagesCountLabel);
            this.Controls.Add(this.SearchTaskbox);
            this.Controls.Add(this.ViewModeComboBox);
            this.Name = "SMSControl";
            this.Size = new System.Drawing.Size(649, 435);
            this.Load += new System.EventHandler(this.SMSControl_Load);
            this.DownloadContextMenuStrip.ResumeLayout(false);
            this.MessageSplitContainer.Panel1.ResumeLayout(false);
            this.MessageSplitContainer.Panel2.ResumeLayout(false);
            this.MessageSplitContainer.Panel2.PerformLayout();
            this.MessageSplitContainer.ResumeLayout(false);
            this.TreeContextMenuStrip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ReadPictureBox)).EndInit();
            this.SearchTaskbox.ResumeLayout(false);
            this.SearchTaskbox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Evrefen.Controls.GlassButton DownloadButton;
        private System.Windows.Forms.SplitContainer MessageSplitContainer;
        private System.Windows.Forms.TreeView SMSTreeView;
        private Evrefen.Controls.ThemedControls.TaskboxSpecial SearchTaskbox;
        private System.Windows.Forms.TextBox TextTextBox;
        private System.Windows.Forms.Label TextLabel;
        private System.Windows.Forms.CheckBox ReadCheckBox;
        private Evrefen.Controls.GlassButton SearchButton;
        private System.Windows.Forms.Label ReceiveDateLabel;
        private System.Windows.Forms.DateTimePicker ReceiveDateTimePicker;
        private System.Windows.Forms.Label FromLabel;
        private System.Windows.Forms.Label MessagesCountLabel;
        private System.Windows.Forms.Timer LoadTimer;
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
        private TextMessageDetailControl SMSMessageDetailControl;
        private System.Windows.Forms.PictureBox ReadPictureBox;
        private System.Windows.Forms.Label ReadLabel;
        private System.Windows.Forms.Label SenderCountryLabel;
        private System.Windows.Forms.Label SMSCountryDescLabel;
        private Evrefen.Controls.Provider.FocusProvider focusProvider1;
        private Evrefen.Controls.GlassButton ResetSearchCriteriaButton;
        private System.Windows.Forms.ComboBox ViewModeComboBox;
        private System.Windows.Forms.Label ViewModeLabel;
        private Evrefen.Controls.SpeechBubble.SpeechBubbleListControl SpeechBubbleListControl;
        private System.Windows.Forms.ToolStripMenuItem TextExportMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CSVExportMenuItem;
        private System.Windows.Forms.ContextMenuStrip DownloadContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem TextExportDLButtonMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CSVExportDLButtonMenuItem;
    }
}
