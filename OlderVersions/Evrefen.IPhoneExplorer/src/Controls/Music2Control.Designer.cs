#region

using System;
using System.Windows.Forms;
using Evrefen.Controls;
using Evrefen.IPhoneExplorer.Properties;

#endregion

namespace Evrefen.IPhoneExplorer.Controls
{
    partial class Music2Control
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Music2Control));
            this.FilesCountLabel = new System.Windows.Forms.Label();
            this.DownloadFileFromIPhoneButton = new Evrefen.Controls.GlassButton();
            this.FilesListView = new Evrefen.Controls.ListViewWithEmbeddedControls();
            this.TitleColumn = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.TimeColumn = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.ArtistColumn = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.GenreColumn = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.YearColumn = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.RatingColumn = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.FileSizeColumn = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.FilesContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.PreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.SendToMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DesktopMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MyMusicMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.EmailMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DownloadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ConvertToRingtoneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.RefreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DownloadFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.LoadTimer = new System.Windows.Forms.Timer(this.components);
            this.UploadDialog = new System.Windows.Forms.OpenFileDialog();
            this.DownloadBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.SearchTaskbox = new Evrefen.Controls.ThemedControls.TaskboxSpecial();
            this.MediaTypeComboBox = new System.Windows.Forms.ComboBox();
            this.MediaTypeLabel = new System.Windows.Forms.Label();
            this.AlbumComboBox = new System.Windows.Forms.ComboBox();
            this.TitleComboBox = new System.Windows.Forms.ComboBox();
            this.ArtistComboBox = new System.Windows.Forms.ComboBox();
            this.ResetSearchCriteriaButton = new Evrefen.Controls.GlassButton();
            this.YearComboBox = new System.Windows.Forms.ComboBox();
            this.GenreComboBox = new System.Windows.Forms.ComboBox();
            this.YearLabel = new System.Windows.Forms.Label();
            this.GenreLabel = new System.Windows.Forms.Label();
            this.ArtistLabel = new System.Windows.Forms.Label();
            this.AlbumLabel = new System.Windows.Forms.Label();
            this.SearchButton = new Evrefen.Controls.GlassButton();
            this.TitleLabel = new System.Windows.Forms.Label();
            this.PlayerTaskbox = new Evrefen.Controls.ThemedControls.TaskboxSpecial();
            this.WMPlayerSmallControl = new Evrefen.IPhoneExplorer.Controls.WMPlayerSmallControl();
            this.GroupByComboBox = new System.Windows.Forms.ComboBox();
            this.GroupByLabel = new System.Windows.Forms.Label();
            this.PagerButton = new Evrefen.Controls.TravelButton();
            this.PagerMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ListCountLabel = new System.Windows.Forms.Label();
            this.FilesContextMenuStrip.SuspendLayout();
            this.SearchTaskbox.SuspendLayout();
            this.PlayerTaskbox.SuspendLayout();
            this.SuspendLayout();
            // 
            // FilesCountLabel
            // 
            this.FilesCountLabel.AutoSize = true;
            this.FilesCountLabel.ForeColor = System.Drawing.Color.White;
            this.FilesCountLabel.Location = new System.Drawing.Point(81, 2);
            this.FilesCountLabel.Name = "FilesCountLabel";
            this.FilesCountLabel.Size = new System.Drawing.Size(68, 13);
            this.FilesCountLabel.TabIndex = 17;
            this.FilesCountLabel.Text = "Count of files";
            // 
            // DownloadFileFromIPhoneButton
            // 
            this.DownloadFileFromIPhoneButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.DownloadFileFromIPhoneButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.DownloadFileFromIPhoneButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DownloadFileFromIPhoneButton.Location = new System.Drawing.Point(491, 397);
            this.DownloadFileFromIPhoneButton.Margin = new System.Windows.Forms.Padding(1);
            this.DownloadFileFromIPhoneButton.Name = "DownloadFileFromIPhoneButton";
            this.DownloadFileFromIPhoneButton.Padding = new System.Windows.Forms.Padding(2);
            this.DownloadFileFromIPhoneButton.Size = new System.Drawing.Size(155, 34);
            this.DownloadFileFromIPhoneButton.TabIndex = 16;
            this.DownloadFileFromIPhoneButton.Text = "» Download Files »";
            this.DownloadFileFromIPhoneButton.Click += new System.EventHandler(this.DownloadFromIPhoneButton_Click);
            // 
            // FilesListView
            // 
            this.FilesListView.AllowDrop = true;
            this.FilesListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.FilesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.TitleColumn,
            this.TimeColumn,
            this.ArtistColumn,
            this.GenreColumn,
            this.YearColumn,
            this.RatingColumn,
            this.FileSizeColumn});
            this.FilesListView.ContextMenuStrip = this.FilesContextMenuStrip;
            this.FilesListView.FullRowSelect = true;
            this.FilesListView.Location = new System.Drawing.Point(3, 36);
            this.FilesListView.Name = "FilesListView";
            this.FilesListView.Size = new System.Drawing.Size(643, 241);
            this.FilesListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.FilesListView.TabIndex = 15;
            this.FilesListView.UseCompatibleStateImageBehavior = false;
            this.FilesListView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.FilesListView_ItemDrag);
            this.FilesListView.SelectedIndexChanged += new System.EventHandler(this.FilesListView_SelectedIndexChanged);
            this.FilesListView.DragDrop += new System.Windows.Forms.DragEventHandler(this.FilesListView_DragDrop);
            this.FilesListView.DragEnter += new System.Windows.Forms.DragEventHandler(this.FilesListView_DragEnter);
            this.FilesListView.DragOver += new System.Windows.Forms.DragEventHandler(this.FilesListView_DragOver);
            this.FilesListView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Music2Control_KeyUp);
            this.FilesListView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.FilesListView_MouseClick);
            this.FilesListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.FilesListView_ColumnClick);
            this.FilesListView.MouseHover += new System.EventHandler(this.FilesListView_MouseHover);
            // 
            // TitleColumn
            // 
            this.TitleColumn.Text = "Title";
            this.TitleColumn.Width = 200;
            // 
            // TimeColumn
            // 
            this.TimeColumn.Text = "Time";
            this.TimeColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TimeColumn.Width = 50;
            // 
            // ArtistColumn
            // 
            this.ArtistColumn.Text = "Artist";
            this.ArtistColumn.Width = 100;
            // 
            // GenreColumn
            // 
            this.GenreColumn.Text = "Genre";
            this.GenreColumn.Width = 100;
            // 
            // YearColumn
            // 
            this.YearColumn.Text = "Year";
            this.YearColumn.Width = 40;
            // 
            // RatingColumn
            // 
            this.RatingColumn.Text = "Rating";
            this.RatingColumn.Width = 80;
            // 
            // FileSizeColumn
            // 
            this.FileSizeColumn.Text = "File size";
            this.FileSizeColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.FileSizeColumn.Width = 100;
            // 
            // FilesContextMenuStrip
            // 
            this.FilesContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PreviewToolStripMenuItem,
            this.toolStripSeparator1,
            this.SendToMenuItem,
            this.DownloadToolStripMenuItem,
            this.ConvertToRingtoneToolStripMenuItem,
            this.DeleteToolStripMenuItem,
            this.toolStripSeparator2,
            this.RefreshToolStripMenuItem});
            this.FilesContextMenuStrip.Name = "FilesContextMenuStrip";
            this.FilesContextMenuStrip.Size = new System.Drawing.Size(221, 170);
            // 
            // PreviewToolStripMenuItem
            // 
            this.PreviewToolStripMenuItem.Image = global::Evrefen.IPhoneExplorer.Properties.Resources.Preview_16;
            this.PreviewToolStripMenuItem.Name = "PreviewToolStripMenuItem";
            this.PreviewToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.PreviewToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.PreviewToolStripMenuItem.Text = "Preview";
            this.PreviewToolStripMenuItem.Click += new System.EventHandler(this.PreviewButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(217, 6);
            // 
            // SendToMenuItem
            // 
            this.SendToMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DesktopMenuItem,
            this.MyMusicMenuItem,
            this.EmailMenuItem});
            this.SendToMenuItem.Name = "SendToMenuItem";
            this.SendToMenuItem.Size = new System.Drawing.Size(220, 22);
            this.SendToMenuItem.Text = "Send to";
            // 
            // DesktopMenuItem
            // 
            this.DesktopMenuItem.Name = "DesktopMenuItem";
            this.DesktopMenuItem.Size = new System.Drawing.Size(126, 22);
            this.DesktopMenuItem.Text = "Desktop";
            this.DesktopMenuItem.Click += new System.EventHandler(this.DesktopMenuItem_Click);
            // 
            // MyMusicMenuItem
            // 
            this.MyMusicMenuItem.Name = "MyMusicMenuItem";
            this.MyMusicMenuItem.Size = new System.Drawing.Size(126, 22);
            this.MyMusicMenuItem.Text = "My Music";
            this.MyMusicMenuItem.Click += new System.EventHandler(this.MyMusicMenuItem_Click);
            // 
            // EmailMenuItem
            // 
            this.EmailMenuItem.Name = "EmailMenuItem";
            this.EmailMenuItem.Size = new System.Drawing.Size(126, 22);
            this.EmailMenuItem.Text = "Email";
            this.EmailMenuItem.Click += new System.EventHandler(this.EmailMenuItem_Click);
            // 
            // DownloadToolStripMenuItem
            // 
            this.DownloadToolStripMenuItem.Image = global::Evrefen.IPhoneExplorer.Properties.Resources.undo16;
            this.DownloadToolStripMenuItem.Name = "DownloadToolStripMenuItem";
            this.DownloadToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D)));
            this.DownloadToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.DownloadToolStripMenuItem.Text = "Download";
            this.DownloadToolStripMenuItem.Click += new System.EventHandler(this.DownloadFromIPhoneButton_Click);
            // 
            // ConvertToRingtoneToolStripMenuItem
            // 
            this.ConvertToRingtoneToolStripMenuItem.Name = "ConvertToRingtoneToolStripMenuItem";
            this.ConvertToRingtoneToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.ConvertToRingtoneToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.ConvertToRingtoneToolStripMenuItem.Text = "Convert to ringtone";
            this.ConvertToRingtoneToolStripMenuItem.Click += new System.EventHandler(this.ConvertToRingtoneToolStripMenuItem_Click);
            // 
            // DeleteToolStripMenuItem
            // 
            this.DeleteToolStripMenuItem.Image = global::Evrefen.IPhoneExplorer.Properties.Resources.delete16;
            this.DeleteToolStripMenuItem.Name = "DeleteToolStripMenuItem";
            this.DeleteToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.DeleteToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.DeleteToolStripMenuItem.Text = "Delete";
            this.DeleteToolStripMenuItem.Visible = false;
            this.DeleteToolStripMenuItem.Click += new System.EventHandler(this.DeleteToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(217, 6);
            // 
            // RefreshToolStripMenuItem
            // 
            this.RefreshToolStripMenuItem.Image = global::Evrefen.IPhoneExplorer.Properties.Resources.refresh_16;
            this.RefreshToolStripMenuItem.Name = "RefreshToolStripMenuItem";
            this.RefreshToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.RefreshToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.RefreshToolStripMenuItem.Text = "Refresh";
            this.RefreshToolStripMenuItem.Click += new System.EventHandler(this.RefreshToolStripMenuItem_Click);
            // 
            // LoadTimer
            // 
            this.LoadTimer.Tick += new System.EventHandler(this.LoadTimer_Tick);
            // 
            // UploadDialog
            // 
            this.UploadDialog.Multiselect = true;
            // 
            // SearchTaskbox
            // 
            this.SearchTaskbox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.SearchTaskbox.BackColor = System.Drawing.Color.Transparent;
            this.SearchTaskbox.Controls.Add(this.MediaTypeComboBox);
            this.SearchTaskbox.Controls.Add(this.MediaTypeLabel);
            this.SearchTaskbox.Controls.Add(this.AlbumComboBox);
            this.SearchTaskbox.Controls.Add(this.TitleComboBox);
            this.SearchTaskbox.Controls.Add(this.ArtistComboBox);
            this.SearchTaskbox.Controls.Add(this.ResetSearchCriteriaButton);
            this.SearchTaskbox.Controls.Add(this.YearComboBox);
            this.SearchTaskbox.Controls.Add(this.GenreComboBox);
            this.SearchTaskbox.Controls.Add(this.YearLabel);
            this.SearchTaskbox.Controls.Add(this.GenreLabel);
            this.SearchTaskbox.Controls.Add(this.ArtistLabel);
            this.SearchTaskbox.Controls.Add(this.AlbumLabel);
            this.SearchTaskbox.Controls.Add(this.SearchButton);
            this.SearchTaskbox.Controls.Add(this.TitleLabel);
            this.SearchTaskbox.DisableOnCollapse = false;
            this.SearchTaskbox.HeaderText = "Title Search";
            this.SearchTaskbox.IsExpanded = false;
            this.SearchTaskbox.Location = new System.Drawing.Point(3, 265);
            this.SearchTaskbox.Name = "SearchTaskbox";
            this.SearchTaskbox.Padding = new System.Windows.Forms.Padding(4, 44, 4, 4);
            this.SearchTaskbox.Size = new System.Drawing.Size(643, 40);
            this.SearchTaskbox.TabIndex = 25;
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
            this.SearchTaskbox.Expanded += new Evrefen.Controls.ThemedControls.Taskbox.ExpandedHandler(this.SearchTaskbox_Expanded);
            this.SearchTaskbox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SearchTaskbox_KeyUp);
            // 
            // MediaTypeComboBox
            // 
            this.MediaTypeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.MediaTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.MediaTypeComboBox.FormattingEnabled = true;
            this.MediaTypeComboBox.Location = new System.Drawing.Point(319, 100);
            this.MediaTypeComboBox.Name = "MediaTypeComboBox";
            this.MediaTypeComboBox.Size = new System.Drawing.Size(103, 21);
            this.MediaTypeComboBox.TabIndex = 44;
            // 
            // MediaTypeLabel
            // 
            this.MediaTypeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.MediaTypeLabel.AutoSize = true;
            this.MediaTypeLabel.Location = new System.Drawing.Point(316, 84);
            this.MediaTypeLabel.Name = "MediaTypeLabel";
            this.MediaTypeLabel.Size = new System.Drawing.Size(59, 13);
            this.MediaTypeLabel.TabIndex = 43;
            this.MediaTypeLabel.Text = "Media type";
            // 
            // AlbumComboBox
            // 
            this.AlbumComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.AlbumComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.AlbumComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.AlbumComboBox.FormattingEnabled = true;
            this.AlbumComboBox.Location = new System.Drawing.Point(193, 100);
            this.AlbumComboBox.Name = "AlbumComboBox";
            this.AlbumComboBox.Size = new System.Drawing.Size(112, 21);
            this.AlbumComboBox.Sorted = true;
            this.AlbumComboBox.TabIndex = 8;
            this.AlbumComboBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SearchTaskbox_KeyUp);
            // 
            // TitleComboBox
            // 
            this.TitleComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TitleComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.TitleComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.TitleComboBox.FormattingEnabled = true;
            this.TitleComboBox.Location = new System.Drawing.Point(10, 60);
            this.TitleComboBox.Name = "TitleComboBox";
            this.TitleComboBox.Size = new System.Drawing.Size(185, 21);
            this.TitleComboBox.Sorted = true;
            this.TitleComboBox.TabIndex = 0;
            this.TitleComboBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SearchTaskbox_KeyUp);
            // 
            // ArtistComboBox
            // 
            this.ArtistComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ArtistComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.ArtistComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.ArtistComboBox.FormattingEnabled = true;
            this.ArtistComboBox.Location = new System.Drawing.Point(210, 60);
            this.ArtistComboBox.Name = "ArtistComboBox";
            this.ArtistComboBox.Size = new System.Drawing.Size(243, 21);
            this.ArtistComboBox.Sorted = true;
            this.ArtistComboBox.TabIndex = 2;
            this.ArtistComboBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SearchTaskbox_KeyUp);
            // 
            // ResetSearchCriteriaButton
            // 
            this.ResetSearchCriteriaButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ResetSearchCriteriaButton.Location = new System.Drawing.Point(433, 96);
            this.ResetSearchCriteriaButton.Name = "ResetSearchCriteriaButton";
            this.ResetSearchCriteriaButton.Size = new System.Drawing.Size(90, 25);
            this.ResetSearchCriteriaButton.TabIndex = 12;
            this.ResetSearchCriteriaButton.Text = "Zurücksetzen";
            this.ResetSearchCriteriaButton.Click += new System.EventHandler(this.ResetSearchCriteriaButton_Click);
            // 
            // YearComboBox
            // 
            this.YearComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.YearComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.YearComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.YearComboBox.Location = new System.Drawing.Point(468, 60);
            this.YearComboBox.MaxLength = 4;
            this.YearComboBox.Name = "YearComboBox";
            this.YearComboBox.Size = new System.Drawing.Size(55, 21);
            this.YearComboBox.TabIndex = 4;
            this.YearComboBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.YearComboBox_KeyDown);
            this.YearComboBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.YearComboBox_KeyPress);
            this.YearComboBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SearchTaskbox_KeyUp);
            // 
            // GenreComboBox
            // 
            this.GenreComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.GenreComboBox.FormattingEnabled = true;
            this.GenreComboBox.Location = new System.Drawing.Point(10, 100);
            this.GenreComboBox.Name = "GenreComboBox";
            this.GenreComboBox.Size = new System.Drawing.Size(170, 21);
            this.GenreComboBox.Sorted = true;
            this.GenreComboBox.TabIndex = 6;
            this.GenreComboBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SearchTaskbox_KeyUp);
            // 
            // YearLabel
            // 
            this.YearLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.YearLabel.AutoSize = true;
            this.YearLabel.Location = new System.Drawing.Point(494, 44);
            this.YearLabel.Name = "YearLabel";
            this.YearLabel.Size = new System.Drawing.Size(29, 13);
            this.YearLabel.TabIndex = 42;
            this.YearLabel.Text = "Year";
            // 
            // GenreLabel
            // 
            this.GenreLabel.AutoSize = true;
            this.GenreLabel.Location = new System.Drawing.Point(7, 84);
            this.GenreLabel.Name = "GenreLabel";
            this.GenreLabel.Size = new System.Drawing.Size(36, 13);
            this.GenreLabel.TabIndex = 41;
            this.GenreLabel.Text = "Genre";
            // 
            // ArtistLabel
            // 
            this.ArtistLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ArtistLabel.AutoSize = true;
            this.ArtistLabel.Location = new System.Drawing.Point(207, 44);
            this.ArtistLabel.Name = "ArtistLabel";
            this.ArtistLabel.Size = new System.Drawing.Size(30, 13);
            this.ArtistLabel.TabIndex = 39;
            this.ArtistLabel.Text = "Artist";
            // 
            // AlbumLabel
            // 
            this.AlbumLabel.AutoSize = true;
            this.AlbumLabel.Location = new System.Drawing.Point(193, 84);
            this.AlbumLabel.Name = "AlbumLabel";
            this.AlbumLabel.Size = new System.Drawing.Size(36, 13);
            this.AlbumLabel.TabIndex = 37;
            this.AlbumLabel.Text = "Album";
            // 
            // SearchButton
            // 
            this.SearchButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SearchButton.Location = new System.Drawing.Point(529, 60);
            this.SearchButton.Name = "SearchButton";
            this.SearchButton.Size = new System.Drawing.Size(107, 61);
            this.SearchButton.TabIndex = 10;
            this.SearchButton.Text = "Start";
            this.SearchButton.Click += new System.EventHandler(this.SearchButton_Click);
            // 
            // TitleLabel
            // 
            this.TitleLabel.AutoSize = true;
            this.TitleLabel.Location = new System.Drawing.Point(7, 44);
            this.TitleLabel.Name = "TitleLabel";
            this.TitleLabel.Size = new System.Drawing.Size(27, 13);
            this.TitleLabel.TabIndex = 35;
            this.TitleLabel.Text = "Title";
            // 
            // PlayerTaskbox
            // 
            this.PlayerTaskbox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.PlayerTaskbox.BackColor = System.Drawing.Color.Transparent;
            this.PlayerTaskbox.Controls.Add(this.WMPlayerSmallControl);
            this.PlayerTaskbox.DisableOnCollapse = false;
            this.PlayerTaskbox.HeaderText = "Player";
            this.PlayerTaskbox.Location = new System.Drawing.Point(3, 294);
            this.PlayerTaskbox.Name = "PlayerTaskbox";
            this.PlayerTaskbox.Padding = new System.Windows.Forms.Padding(4, 44, 4, 4);
            this.PlayerTaskbox.Size = new System.Drawing.Size(643, 94);
            this.PlayerTaskbox.TabIndex = 27;
            this.PlayerTaskbox.Theme = Evrefen.Controls.ThemedControls.ThemeStyle.Olive;
            this.PlayerTaskbox.ThemeFormat.BodyColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(236)))));
            this.PlayerTaskbox.ThemeFormat.BodyFont = new System.Drawing.Font("Tahoma", 8F);
            this.PlayerTaskbox.ThemeFormat.BodyTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(168)))), ((int)(((byte)(103)))));
            this.PlayerTaskbox.ThemeFormat.BorderColor = System.Drawing.Color.White;
            this.PlayerTaskbox.ThemeFormat.ChevronDown = ((System.Drawing.Bitmap)(resources.GetObject("resource.ChevronDown1")));
            this.PlayerTaskbox.ThemeFormat.ChevronDownHighlight = ((System.Drawing.Bitmap)(resources.GetObject("resource.ChevronDownHighlight1")));
            this.PlayerTaskbox.ThemeFormat.ChevronUp = ((System.Drawing.Bitmap)(resources.GetObject("resource.ChevronUp1")));
            this.PlayerTaskbox.ThemeFormat.ChevronUpHighlight = ((System.Drawing.Bitmap)(resources.GetObject("resource.ChevronUpHighlight1")));
            this.PlayerTaskbox.ThemeFormat.HeaderFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.PlayerTaskbox.ThemeFormat.HeaderTextColor = System.Drawing.Color.White;
            this.PlayerTaskbox.ThemeFormat.HeaderTextHighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(231)))), ((int)(((byte)(184)))));
            this.PlayerTaskbox.ThemeFormat.LeftHeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(122)))), ((int)(((byte)(142)))), ((int)(((byte)(67)))));
            this.PlayerTaskbox.ThemeFormat.RightHeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(168)))), ((int)(((byte)(103)))));
            // 
            // WMPlayerSmallControl
            // 
            this.WMPlayerSmallControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.WMPlayerSmallControl.Frame = null;
            this.WMPlayerSmallControl.ListTypes = null;
            this.WMPlayerSmallControl.Location = new System.Drawing.Point(7, 38);
            this.WMPlayerSmallControl.Name = "WMPlayerSmallControl";
            this.WMPlayerSmallControl.Size = new System.Drawing.Size(629, 56);
            this.WMPlayerSmallControl.TabIndex = 0;
            // 
            // GroupByComboBox
            // 
            this.GroupByComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.GroupByComboBox.FormattingEnabled = true;
            this.GroupByComboBox.Location = new System.Drawing.Point(325, 5);
            this.GroupByComboBox.Name = "GroupByComboBox";
            this.GroupByComboBox.Size = new System.Drawing.Size(92, 21);
            this.GroupByComboBox.TabIndex = 28;
            // 
            // GroupByLabel
            // 
            this.GroupByLabel.AutoSize = true;
            this.GroupByLabel.ForeColor = System.Drawing.Color.White;
            this.GroupByLabel.Location = new System.Drawing.Point(245, 9);
            this.GroupByLabel.Name = "GroupByLabel";
            this.GroupByLabel.Size = new System.Drawing.Size(53, 13);
            this.GroupByLabel.TabIndex = 29;
            this.GroupByLabel.Text = "Group by:";
            // 
            // PagerButton
            // 
            this.PagerButton.BackEnabled = false;
            this.PagerButton.BackToolTip = null;
            this.PagerButton.DropDownMenu = this.PagerMenu;
            this.PagerButton.ForwardEnabled = false;
            this.PagerButton.ForwardToolTip = null;
            this.PagerButton.Location = new System.Drawing.Point(1, 1);
            this.PagerButton.Name = "PagerButton";
            this.PagerButton.Size = new System.Drawing.Size(74, 29);
            this.PagerButton.TabIndex = 30;
            this.PagerButton.TabStop = false;
            this.PagerButton.ItemClicked += new Evrefen.Controls.TravelButtonItemClickedEventHandler(this.PagerButton_ItemClicked);
            // 
            // PagerMenu
            // 
            this.PagerMenu.Name = "PagerMenu";
            this.PagerMenu.Size = new System.Drawing.Size(61, 4);
            // 
            // ListCountLabel
            // 
            this.ListCountLabel.AutoSize = true;
            this.ListCountLabel.ForeColor = System.Drawing.Color.White;
            this.ListCountLabel.Location = new System.Drawing.Point(81, 20);
            this.ListCountLabel.Name = "ListCountLabel";
            this.ListCountLabel.Size = new System.Drawing.Size(68, 13);
            this.ListCountLabel.TabIndex = 31;
            this.ListCountLabel.Text = "Count of files";
            // 
            // Music2Control
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ListCountLabel);
            this.Controls.Add(this.PagerButton);
            this.Controls.Add(this.FilesCountLabel);
            this.Controls.Add(this.GroupByLabel);
            this.Controls.Add(this.FilesListView);
            this.Controls.Add(this.GroupByComboBox);
            this.Controls.Add(this.SearchTaskbox);
            this.Controls.Add(this.DownloadFileFromIPhoneButton);
            this.Controls.Add(this.PlayerTaskbox);
            this.DoubleBuffered = true;
            this.Name = "Music2Control";
            this.Size = new System.Drawing.Size(649, 435);
            this.Load += new System.EventHandler(this.Music2Control_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Music2Control_KeyUp);
            this.FilesContextMenuStrip.ResumeLayout(false);
            this.SearchTaskbox.ResumeLayout(false);
            this.SearchTaskbox.PerformLayout();
            this.PlayerTaskbox.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Label FilesCountLabel;
        private GlassButton DownloadFileFromIPhoneButton;
        private ListViewWithEmbeddedControls FilesListView;
        private ColumnHeader TitleColumn;
        private ColumnHeader TimeColumn;
        private ColumnHeader ArtistColumn;
        private SaveFileDialog DownloadFileDialog;
        private ColumnHeader GenreColumn;
        private ColumnHeader RatingColumn;
        private ColumnHeader FileSizeColumn;
        private ColumnHeader YearColumn;
        private ContextMenuStrip FilesContextMenuStrip;
        private ToolStripMenuItem DownloadToolStripMenuItem;
        private ToolStripMenuItem DeleteToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem PreviewToolStripMenuItem;
        private Timer LoadTimer;
        private OpenFileDialog UploadDialog;
        private FolderBrowserDialog DownloadBrowserDialog;
        private ToolStripMenuItem ConvertToRingtoneToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private Evrefen.Controls.ThemedControls.TaskboxSpecial SearchTaskbox;
        private ComboBox YearComboBox;
        private ComboBox GenreComboBox;
        private Label YearLabel;
        private Label GenreLabel;
        private Label ArtistLabel;
        private Label AlbumLabel;
        private GlassButton SearchButton;
        private Label TitleLabel;
        private Evrefen.Controls.ThemedControls.TaskboxSpecial PlayerTaskbox;
        private ToolStripMenuItem RefreshToolStripMenuItem;
        private ComboBox GroupByComboBox;
        private Label GroupByLabel;
        private GlassButton ResetSearchCriteriaButton;
        private ComboBox ArtistComboBox;
        private ComboBox AlbumComboBox;
        private ComboBox TitleComboBox;
        private ComboBox MediaTypeComboBox;
        private Label MediaTypeLabel;
        private WMPlayerSmallControl WMPlayerSmallControl;
        private ToolStripMenuItem SendToMenuItem;
        private ToolStripMenuItem DesktopMenuItem;
        private ToolStripMenuItem MyMusicMenuItem;
        private ToolStripMenuItem EmailMenuItem;
        private TravelButton PagerButton;
        private ContextMenuStrip PagerMenu;
        private Label ListCountLabel;
    }
}
