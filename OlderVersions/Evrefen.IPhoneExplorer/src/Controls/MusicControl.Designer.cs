namespace Evrefen.IPhoneExplorer.Controls
{
    partial class MusicControl
    {
        private System.ComponentModel.IContainer components;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MusicControl));
            this.DownloadFileFromIPhoneButton = new Evrefen.Controls.GlassButton();
            this.FilesCountLabel = new System.Windows.Forms.Label();
            this.FilesListView = new Evrefen.Controls.ListViewWithEmbeddedControls();
            this.FileNameColumn = new System.Windows.Forms.ColumnHeader();
            this.FileSizeColumn = new System.Windows.Forms.ColumnHeader();
            this.FileTypeColumn = new System.Windows.Forms.ColumnHeader();
            this.FilesContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.PreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.DownloadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ConvertToRingtoneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.RefreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.DownloadBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.LoadTimer = new System.Windows.Forms.Timer(this.components);
            this.DownloadFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.UploadDialog = new System.Windows.Forms.OpenFileDialog();
            this.MusicID3Info = new Evrefen.IPhoneExplorer.Controls.ID3InfoControl();
            this.AudioPlayer = new Evrefen.IPhoneExplorer.Controls.AudioPlayerControl();
            this.FilesContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // FilesSmallImageList
            // 
            this.FilesSmallImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("FilesSmallImageList.ImageStream")));
            this.FilesSmallImageList.Images.SetKeyName(0, "folder_16.png");
            this.FilesSmallImageList.Images.SetKeyName(1, "Config_16.png");
            this.FilesSmallImageList.Images.SetKeyName(2, "Image_16.png");
            this.FilesSmallImageList.Images.SetKeyName(3, "Mpeg_16.png");
            this.FilesSmallImageList.Images.SetKeyName(4, "Picture_16.png");
            this.FilesSmallImageList.Images.SetKeyName(5, "Quicktime_16.png");
            this.FilesSmallImageList.Images.SetKeyName(6, "Text_16.png");
            this.FilesSmallImageList.Images.SetKeyName(7, "xp_Extension16.ico");
            this.FilesSmallImageList.Images.SetKeyName(8, "find_16.png");
            this.FilesSmallImageList.Images.SetKeyName(9, "Audio_16.png");
            this.FilesSmallImageList.Images.SetKeyName(10, "mp3_16.png");
            this.FilesSmallImageList.Images.SetKeyName(11, "Xml_16.png");
            this.FilesSmallImageList.Images.SetKeyName(12, "Html_16.png");
            this.FilesSmallImageList.Images.SetKeyName(13, "Script_16.png");
            this.FilesSmallImageList.Images.SetKeyName(14, "Mail_16.png");
            // 
            // FilesLargeImageList
            // 
            this.FilesLargeImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("FilesLargeImageList.ImageStream")));
            this.FilesLargeImageList.Images.SetKeyName(0, "folder_32.png");
            this.FilesLargeImageList.Images.SetKeyName(1, "Config_32.png");
            this.FilesLargeImageList.Images.SetKeyName(2, "Image_32.png");
            this.FilesLargeImageList.Images.SetKeyName(3, "Mpeg_32.png");
            this.FilesLargeImageList.Images.SetKeyName(4, "Picture_32.png");
            this.FilesLargeImageList.Images.SetKeyName(5, "Quicktime_32.png");
            this.FilesLargeImageList.Images.SetKeyName(6, "Text_32.png");
            this.FilesLargeImageList.Images.SetKeyName(7, "find_32.png");
            this.FilesLargeImageList.Images.SetKeyName(8, "xp_Extension32.ico");
            this.FilesLargeImageList.Images.SetKeyName(9, "Audio_32.png");
            this.FilesLargeImageList.Images.SetKeyName(10, "mp3_32.png");
            this.FilesLargeImageList.Images.SetKeyName(11, "Xml_32.png");
            this.FilesLargeImageList.Images.SetKeyName(12, "Html_32.png");
            this.FilesLargeImageList.Images.SetKeyName(13, "Script_32.png");
            this.FilesLargeImageList.Images.SetKeyName(14, "Mail_32.png");
            // 
            // DownloadFileFromIPhoneButton
            // 
            this.DownloadFileFromIPhoneButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
            this.DownloadFileFromIPhoneButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.DownloadFileFromIPhoneButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DownloadFileFromIPhoneButton.Location = new System.Drawing.Point(471, 435);
            this.DownloadFileFromIPhoneButton.Margin = new System.Windows.Forms.Padding(1);
            this.DownloadFileFromIPhoneButton.Name = "DownloadFileFromIPhoneButton";
            this.DownloadFileFromIPhoneButton.Padding = new System.Windows.Forms.Padding(2);
            this.DownloadFileFromIPhoneButton.Size = new System.Drawing.Size(155, 34);
            this.DownloadFileFromIPhoneButton.TabIndex = 11;
            this.DownloadFileFromIPhoneButton.Text = "» Download Files »";
            this.DownloadFileFromIPhoneButton.Click += new System.EventHandler(this.DownloadFromIPhoneButton_Click);
            // 
            // FilesCountLabel
            // 
            this.FilesCountLabel.AutoSize = true;
            this.FilesCountLabel.ForeColor = System.Drawing.Color.White;
            this.FilesCountLabel.Location = new System.Drawing.Point(3, 4);
            this.FilesCountLabel.Name = "FilesCountLabel";
            this.FilesCountLabel.Size = new System.Drawing.Size(68, 13);
            this.FilesCountLabel.TabIndex = 12;
            this.FilesCountLabel.Text = "Count of files";
            // 
            // FilesListView
            // 
            this.FilesListView.AllowDrop = true;
            this.FilesListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.FilesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.FileNameColumn,
            this.FileSizeColumn,
            this.FileTypeColumn});
            this.FilesListView.ContextMenuStrip = this.FilesContextMenuStrip;
            this.FilesListView.LargeImageList = this.FilesLargeImageList;
            this.FilesListView.Location = new System.Drawing.Point(3, 20);
            this.FilesListView.Name = "FilesListView";
            this.FilesListView.Size = new System.Drawing.Size(406, 412);
            this.FilesListView.SmallImageList = this.FilesSmallImageList;
            this.FilesListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.FilesListView.TabIndex = 9;
            this.FilesListView.UseCompatibleStateImageBehavior = false;
            this.FilesListView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.FilesListView_MouseClick);
            this.FilesListView.SelectedIndexChanged += new System.EventHandler(this.FilesListView_SelectedIndexChanged);
            this.FilesListView.DragDrop += new System.Windows.Forms.DragEventHandler(this.FilesListView_DragDrop);
            this.FilesListView.DragEnter += new System.Windows.Forms.DragEventHandler(this.FilesListView_DragEnter);
            this.FilesListView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MusicControl_KeyUp);
            this.FilesListView.MouseHover += new System.EventHandler(this.FilesListView_MouseHover);
            this.FilesListView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.FilesListView_ItemDrag);
            this.FilesListView.DragOver += new System.Windows.Forms.DragEventHandler(this.FilesListView_DragOver);
            // 
            // FileNameColumn
            // 
            this.FileNameColumn.Text = "File name";
            this.FileNameColumn.Width = 250;
            // 
            // FileSizeColumn
            // 
            this.FileSizeColumn.Text = "Size";
            this.FileSizeColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.FileSizeColumn.Width = 120;
            // 
            // FileTypeColumn
            // 
            this.FileTypeColumn.Text = "Type";
            this.FileTypeColumn.Width = 120;
            // 
            // FilesContextMenuStrip
            // 
            this.FilesContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PreviewToolStripMenuItem,
            this.toolStripSeparator1,
            this.DownloadToolStripMenuItem,
            this.ConvertToRingtoneToolStripMenuItem,
            this.DeleteToolStripMenuItem,
            this.toolStripSeparator2,
            this.RefreshToolStripMenuItem,
            this.toolStripMenuItem2});
            this.FilesContextMenuStrip.Name = "FilesContextMenuStrip";
            this.FilesContextMenuStrip.Size = new System.Drawing.Size(221, 154);
            // 
            // PreviewToolStripMenuItem
            // 
            this.PreviewToolStripMenuItem.Image = global::Evrefen.IPhoneExplorer.Properties.Resources.Preview_16;
            this.PreviewToolStripMenuItem.Name = "PreviewToolStripMenuItem";
            this.PreviewToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control)));
            this.PreviewToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.PreviewToolStripMenuItem.Text = "Preview";
            this.PreviewToolStripMenuItem.Click += new System.EventHandler(this.PreviewButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(217, 6);
            // 
            // DownloadToolStripMenuItem
            // 
            this.DownloadToolStripMenuItem.Image = global::Evrefen.IPhoneExplorer.Properties.Resources.undo16;
            this.DownloadToolStripMenuItem.Name = "DownloadToolStripMenuItem";
            this.DownloadToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.D | System.Windows.Forms.Keys.Control)));
            this.DownloadToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.DownloadToolStripMenuItem.Text = "Download";
            this.DownloadToolStripMenuItem.Click += new System.EventHandler(this.DownloadFromIPhoneButton_Click);
            // 
            // ConvertToRingtoneToolStripMenuItem
            // 
            this.ConvertToRingtoneToolStripMenuItem.Name = "ConvertToRingtoneToolStripMenuItem";
            this.ConvertToRingtoneToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control)));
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
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(217, 6);
            // 
            // LoadTimer
            // 
            this.LoadTimer.Tick += new System.EventHandler(this.LoadTimer_Tick);
            // 
            // UploadDialog
            // 
            this.UploadDialog.Multiselect = true;
            // 
            // MusicID3Info
            // 
            this.MusicID3Info.Album = "";
            this.MusicID3Info.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.MusicID3Info.Artist = "";
            this.MusicID3Info.Frame = null;
            this.MusicID3Info.Genre = "";
            this.MusicID3Info.Location = new System.Drawing.Point(419, 14);
            this.MusicID3Info.Name = "MusicID3Info";
            this.MusicID3Info.Size = new System.Drawing.Size(207, 209);
            this.MusicID3Info.TabIndex = 13;
            this.MusicID3Info.Title = "";
            this.MusicID3Info.TrackNumber = null;
            // 
            // AudioPlayer
            // 
            this.AudioPlayer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.AudioPlayer.Frame = null;
            this.AudioPlayer.Location = new System.Drawing.Point(419, 226);
            this.AudioPlayer.Name = "AudioPlayer";
            this.AudioPlayer.Size = new System.Drawing.Size(207, 199);
            this.AudioPlayer.TabIndex = 14;
            // 
            // MusicControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.AudioPlayer);
            this.Controls.Add(this.MusicID3Info);
            this.Controls.Add(this.FilesCountLabel);
            this.Controls.Add(this.DownloadFileFromIPhoneButton);
            this.Controls.Add(this.FilesListView);
            this.Name = "MusicControl";
            this.Size = new System.Drawing.Size(629, 473);
            this.FilesContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Evrefen.Controls.GlassButton DownloadFileFromIPhoneButton;
        private System.Windows.Forms.Label FilesCountLabel;
        private Evrefen.Controls.ListViewWithEmbeddedControls FilesListView;
        private System.Windows.Forms.ColumnHeader FileNameColumn;
        private System.Windows.Forms.ColumnHeader FileSizeColumn;
        private System.Windows.Forms.ColumnHeader FileTypeColumn;
        private System.Windows.Forms.ContextMenuStrip FilesContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem PreviewToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem DownloadToolStripMenuItem;
        private System.Windows.Forms.FolderBrowserDialog DownloadBrowserDialog;
        private System.Windows.Forms.Timer LoadTimer;
        private System.Windows.Forms.SaveFileDialog DownloadFileDialog;
        private System.Windows.Forms.OpenFileDialog UploadDialog;
        private ID3InfoControl MusicID3Info;
        private AudioPlayerControl AudioPlayer;
        private System.Windows.Forms.ToolStripMenuItem ConvertToRingtoneToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem DeleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem RefreshToolStripMenuItem;
    }
}
