using System.Drawing;
using System.Windows.Forms;
using Evrefen.Controls;
using Evrefen.Controls.ObjectListView;
using Evrefen.Controls.ThemedControls;

namespace Evrefen.IDeviceManager.Controls
{
    partial class RecordingControl
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecordingControl));
            this.FilesCountLabel = new System.Windows.Forms.Label();
            this.DownloadFileFromIPhoneButton = new Evrefen.Controls.GlassButton();
            this.DownloadMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.DownloadAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DownloadSelectedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.FilesListView = new Evrefen.Controls.ObjectListView.VirtualObjectListView();
            this.TitleColumn = new Evrefen.Controls.ObjectListView.OLVColumn();
            this.TimeColumn = new Evrefen.Controls.ObjectListView.OLVColumn();
            this.FileSizeColumn = new Evrefen.Controls.ObjectListView.OLVColumn();
            this.FilesContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.PreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.SendToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DesktopMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MyMusicMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.EmailToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DownloadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DownloadAllToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.DownloadSelectedToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.UploadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.RefreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DownloadFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.UploadDialog = new System.Windows.Forms.OpenFileDialog();
            this.DownloadBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.SearchTaskbox = new Evrefen.Controls.ThemedControls.TaskboxSpecial();
            this.SearchTextBox = new System.Windows.Forms.TextBox();
            this.UploadToIPhoneButton = new Evrefen.Controls.GlassButton();
            this.PlayerTaskbox = new Evrefen.Controls.ThemedControls.TaskboxSpecial();
            this.WMPlayerSmallControl = new WMPlayerSmallControl();
            this.CreateDateColumn = new Evrefen.Controls.ObjectListView.OLVColumn();
            this.DownloadMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FilesListView)).BeginInit();
            this.FilesContextMenuStrip.SuspendLayout();
            this.SearchTaskbox.SuspendLayout();
            this.PlayerTaskbox.SuspendLayout();
            this.SuspendLayout();
            // 
            // FilesCountLabel
            // 
            this.FilesCountLabel.AutoSize = true;
            this.FilesCountLabel.ForeColor = System.Drawing.Color.White;
            this.FilesCountLabel.Location = new System.Drawing.Point(1, 4);
            this.FilesCountLabel.Name = "FilesCountLabel";
            this.FilesCountLabel.Size = new System.Drawing.Size(68, 13);
            this.FilesCountLabel.TabIndex = 17;
            this.FilesCountLabel.Text = "Count of files";
            // 
            // DownloadFileFromIPhoneButton
            // 
            this.DownloadFileFromIPhoneButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.DownloadFileFromIPhoneButton.ContextMenuStrip = this.DownloadMenuStrip;
            this.DownloadFileFromIPhoneButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.DownloadFileFromIPhoneButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DownloadFileFromIPhoneButton.Location = new System.Drawing.Point(498, 397);
            this.DownloadFileFromIPhoneButton.Margin = new System.Windows.Forms.Padding(1);
            this.DownloadFileFromIPhoneButton.Name = "DownloadFileFromIPhoneButton";
            this.DownloadFileFromIPhoneButton.Padding = new System.Windows.Forms.Padding(2);
            this.DownloadFileFromIPhoneButton.Size = new System.Drawing.Size(155, 34);
            this.DownloadFileFromIPhoneButton.TabIndex = 16;
            this.DownloadFileFromIPhoneButton.Text = "» Download Files »";
            this.DownloadFileFromIPhoneButton.Click += new System.EventHandler(this.DownloadFromIPhoneButton_Click);
            // 
            // DownloadMenuStrip
            // 
            this.DownloadMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DownloadAllToolStripMenuItem,
            this.DownloadSelectedToolStripMenuItem});
            this.DownloadMenuStrip.Name = "DownloadMenuStrip";
            this.DownloadMenuStrip.Size = new System.Drawing.Size(119, 48);
            // 
            // DownloadAllToolStripMenuItem
            // 
            this.DownloadAllToolStripMenuItem.Image = Evrefen.IDeviceManager.Properties.Resources.undo16;
            this.DownloadAllToolStripMenuItem.Name = "DownloadAllToolStripMenuItem";
            this.DownloadAllToolStripMenuItem.Size = new System.Drawing.Size(118, 22);
            this.DownloadAllToolStripMenuItem.Text = "All";
            this.DownloadAllToolStripMenuItem.Click += new System.EventHandler(this.DownloadAllToolStripMenuItem_Click);
            // 
            // DownloadSelectedToolStripMenuItem
            // 
            this.DownloadSelectedToolStripMenuItem.Image = Evrefen.IDeviceManager.Properties.Resources.undo16;
            this.DownloadSelectedToolStripMenuItem.Name = "DownloadSelectedToolStripMenuItem";
            this.DownloadSelectedToolStripMenuItem.Size = new System.Drawing.Size(118, 22);
            this.DownloadSelectedToolStripMenuItem.Text = "Selected";
            this.DownloadSelectedToolStripMenuItem.Click += new System.EventHandler(this.DownloadSelectedToolStripMenuItem_Click);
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
            this.CreateDateColumn,
            this.FileSizeColumn});
            this.FilesListView.ContextMenuStrip = this.FilesContextMenuStrip;
            this.FilesListView.EmptyListMsg = "No items found";
            this.FilesListView.FullRowSelect = true;
            this.FilesListView.Location = new System.Drawing.Point(4, 19);
            this.FilesListView.Name = "FilesListView";
            this.FilesListView.ShowGroups = false;
            this.FilesListView.ShowImagesOnSubItems = true;
            this.FilesListView.ShowItemToolTips = true;
            this.FilesListView.Size = new System.Drawing.Size(650, 218);
            this.FilesListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.FilesListView.TabIndex = 15;
            this.FilesListView.UseCompatibleStateImageBehavior = false;
            this.FilesListView.View = System.Windows.Forms.View.Details;
            this.FilesListView.VirtualMode = true;
            this.FilesListView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.FilesListView_ItemDrag);
            this.FilesListView.SelectedIndexChanged += new System.EventHandler(this.FilesListView_SelectedIndexChanged);
            this.FilesListView.DragEnter += new System.Windows.Forms.DragEventHandler(this.FilesListView_DragEnter);
            this.FilesListView.DragOver += new System.Windows.Forms.DragEventHandler(this.FilesListView_DragOver);
            this.FilesListView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.FilesListView_MouseClick);
            this.FilesListView.MouseHover += new System.EventHandler(this.FilesListView_MouseHover);
            // 
            // TitleColumn
            // 
            this.TitleColumn.CellPadding = null;
            this.TitleColumn.Text = "Title";
            this.TitleColumn.Width = 300;
            // 
            // TimeColumn
            // 
            this.TimeColumn.CellPadding = null;
            this.TimeColumn.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TimeColumn.Text = "Time";
            this.TimeColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TimeColumn.Width = 80;
            this.TimeColumn.CellPadding = null;
            this.TimeColumn.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // CreateDateColumn
            // 
            this.CreateDateColumn.Text = "Create date";
            this.CreateDateColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.CreateDateColumn.Width = 120;
            // 
            // FileSizeColumn
            // 
            this.FileSizeColumn.CellPadding = null;
            this.FileSizeColumn.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.FileSizeColumn.Text = "File size";
            this.FileSizeColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.FileSizeColumn.Width = 100;
            // 
            // FilesContextMenuStrip
            // 
            this.FilesContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PreviewToolStripMenuItem,
            this.toolStripSeparator1,
            this.SendToolStripMenuItem,
            this.DownloadToolStripMenuItem,
            this.UploadToolStripMenuItem,
            this.DeleteToolStripMenuItem,
            this.toolStripSeparator2,
            this.RefreshToolStripMenuItem});
            this.FilesContextMenuStrip.Name = "FilesContextMenuStrip";
            this.FilesContextMenuStrip.Size = new System.Drawing.Size(171, 148);
            // 
            // PreviewToolStripMenuItem
            // 
            this.PreviewToolStripMenuItem.Image = Evrefen.IDeviceManager.Properties.Resources.Preview_16;
            this.PreviewToolStripMenuItem.Name = "PreviewToolStripMenuItem";
            this.PreviewToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.PreviewToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.PreviewToolStripMenuItem.Text = "Preview";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(167, 6);
            // 
            // SendToolStripMenuItem
            // 
            this.SendToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DesktopMenuItem,
            this.MyMusicMenuItem,
            this.EmailToolStripMenuItem});
            this.SendToolStripMenuItem.Name = "SendToolStripMenuItem";
            this.SendToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.SendToolStripMenuItem.Text = "Send to";
            // 
            // DesktopMenuItem
            // 
            this.DesktopMenuItem.Name = "DesktopMenuItem";
            this.DesktopMenuItem.Size = new System.Drawing.Size(117, 22);
            this.DesktopMenuItem.Text = "Desktop";
            this.DesktopMenuItem.Click += new System.EventHandler(this.DesktopMenuItem_Click);
            // 
            // MyMusicMenuItem
            // 
            this.MyMusicMenuItem.Name = "MyMusicMenuItem";
            this.MyMusicMenuItem.Size = new System.Drawing.Size(117, 22);
            this.MyMusicMenuItem.Text = "Music";
            this.MyMusicMenuItem.Click += new System.EventHandler(this.MyMusicMenuItem_Click);
            // 
            // EmailToolStripMenuItem
            // 
            this.EmailToolStripMenuItem.Name = "EmailToolStripMenuItem";
            this.EmailToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.EmailToolStripMenuItem.Text = "Email";
            this.EmailToolStripMenuItem.Click += new System.EventHandler(this.EmailToolStripMenuItem_Click);
            // 
            // DownloadToolStripMenuItem
            // 
            this.DownloadToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DownloadAllToolStripMenuItem1,
            this.DownloadSelectedToolStripMenuItem1});
            this.DownloadToolStripMenuItem.Image = Evrefen.IDeviceManager.Properties.Resources.undo16;
            this.DownloadToolStripMenuItem.Name = "DownloadToolStripMenuItem";
            this.DownloadToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D)));
            this.DownloadToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.DownloadToolStripMenuItem.Text = "Download";
            this.DownloadToolStripMenuItem.Click += new System.EventHandler(this.DownloadFromIPhoneButton_Click);
            // 
            // DownloadAllToolStripMenuItem1
            // 
            this.DownloadAllToolStripMenuItem1.Name = "DownloadAllToolStripMenuItem1";
            this.DownloadAllToolStripMenuItem1.Size = new System.Drawing.Size(118, 22);
            this.DownloadAllToolStripMenuItem1.Text = "All";
            this.DownloadAllToolStripMenuItem1.Click += new System.EventHandler(this.DownloadAllToolStripMenuItem_Click);
            // 
            // DownloadSelectedToolStripMenuItem1
            // 
            this.DownloadSelectedToolStripMenuItem1.Name = "DownloadSelectedToolStripMenuItem1";
            this.DownloadSelectedToolStripMenuItem1.Size = new System.Drawing.Size(118, 22);
            this.DownloadSelectedToolStripMenuItem1.Text = "Selected";
            this.DownloadSelectedToolStripMenuItem1.Click += new System.EventHandler(this.DownloadSelectedToolStripMenuItem_Click);
            // 
            // UploadToolStripMenuItem
            // 
            this.UploadToolStripMenuItem.Image = Evrefen.IDeviceManager.Properties.Resources.redo16;
            this.UploadToolStripMenuItem.Name = "UploadToolStripMenuItem";
            this.UploadToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.U)));
            this.UploadToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.UploadToolStripMenuItem.Text = "Upload";
            this.UploadToolStripMenuItem.Visible = false;
            // 
            // DeleteToolStripMenuItem
            // 
            this.DeleteToolStripMenuItem.Image = Evrefen.IDeviceManager.Properties.Resources.delete16;
            this.DeleteToolStripMenuItem.Name = "DeleteToolStripMenuItem";
            this.DeleteToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.DeleteToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.DeleteToolStripMenuItem.Text = "Delete";
            this.DeleteToolStripMenuItem.Visible = false;
            this.DeleteToolStripMenuItem.Click += new System.EventHandler(this.DeleteToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(167, 6);
            // 
            // RefreshToolStripMenuItem
            // 
            this.RefreshToolStripMenuItem.Image = Evrefen.IDeviceManager.Properties.Resources.refresh_16;
            this.RefreshToolStripMenuItem.Name = "RefreshToolStripMenuItem";
            this.RefreshToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.RefreshToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.RefreshToolStripMenuItem.Text = "Refresh";
            this.RefreshToolStripMenuItem.Click += new System.EventHandler(this.RefreshToolStripMenuItem_Click);
            // 
            // DownloadFileDialog
            // 
            this.DownloadFileDialog.RestoreDirectory = true;
            // 
            // UploadDialog
            // 
            this.UploadDialog.Multiselect = true;
            // 
            // SearchTaskbox
            // 
            this.SearchTaskbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SearchTaskbox.BackColor = System.Drawing.Color.Transparent;
            this.SearchTaskbox.Controls.Add(this.SearchTextBox);
            this.SearchTaskbox.DisableOnCollapse = false;
            this.SearchTaskbox.HeaderText = "Title Search";
            this.SearchTaskbox.Location = new System.Drawing.Point(3, 226);
            this.SearchTaskbox.Name = "SearchTaskbox";
            this.SearchTaskbox.Padding = new System.Windows.Forms.Padding(4, 44, 4, 4);
            this.SearchTaskbox.Size = new System.Drawing.Size(650, 80);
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
            // 
            // SearchTextBox
            // 
            this.SearchTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SearchTextBox.Location = new System.Drawing.Point(10, 48);
            this.SearchTextBox.Name = "SearchTextBox";
            this.SearchTextBox.Size = new System.Drawing.Size(633, 20);
            this.SearchTextBox.TabIndex = 0;
            this.SearchTextBox.TextChanged += new System.EventHandler(this.SearchText_Changed);
            this.SearchTextBox.Enter += new System.EventHandler(this.SearchTextBox_Enter);
            this.SearchTextBox.Leave += new System.EventHandler(this.SearchTextBox_Leave);
            // 
            // UploadToIPhoneButton
            // 
            this.UploadToIPhoneButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.UploadToIPhoneButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.UploadToIPhoneButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UploadToIPhoneButton.Location = new System.Drawing.Point(341, 397);
            this.UploadToIPhoneButton.Margin = new System.Windows.Forms.Padding(1);
            this.UploadToIPhoneButton.Name = "UploadToIPhoneButton";
            this.UploadToIPhoneButton.Padding = new System.Windows.Forms.Padding(2);
            this.UploadToIPhoneButton.Size = new System.Drawing.Size(150, 34);
            this.UploadToIPhoneButton.TabIndex = 26;
            this.UploadToIPhoneButton.Text = "» Upload Files »";
            this.UploadToIPhoneButton.Visible = false;
            // 
            // PlayerTaskbox
            // 
            this.PlayerTaskbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PlayerTaskbox.BackColor = System.Drawing.Color.Transparent;
            this.PlayerTaskbox.Controls.Add(this.WMPlayerSmallControl);
            this.PlayerTaskbox.DisableOnCollapse = false;
            this.PlayerTaskbox.HeaderText = "Player";
            this.PlayerTaskbox.Location = new System.Drawing.Point(3, 294);
            this.PlayerTaskbox.Name = "PlayerTaskbox";
            this.PlayerTaskbox.Padding = new System.Windows.Forms.Padding(4, 44, 4, 4);
            this.PlayerTaskbox.Size = new System.Drawing.Size(650, 99);
            this.PlayerTaskbox.TabIndex = 28;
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
            this.WMPlayerSmallControl.Size = new System.Drawing.Size(636, 54);
            this.WMPlayerSmallControl.TabIndex = 0;
            // 
            // RecordingControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.FilesListView);
            this.Controls.Add(this.SearchTaskbox);
            this.Controls.Add(this.PlayerTaskbox);
            this.Controls.Add(this.UploadToIPhoneButton);
            this.Controls.Add(this.FilesCountLabel);
            this.Controls.Add(this.DownloadFileFromIPhoneButton);
            this.Name = "RecordingControl";
            this.Size = new System.Drawing.Size(656, 435);
            this.Load += new System.EventHandler(this.RecordingControl_Load);
            this.DownloadMenuStrip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.FilesListView)).EndInit();
            this.FilesContextMenuStrip.ResumeLayout(false);
            this.SearchTaskbox.ResumeLayout(false);
            this.SearchTaskbox.PerformLayout();
            this.PlayerTaskbox.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label FilesCountLabel;
        private Evrefen.Controls.GlassButton DownloadFileFromIPhoneButton;
        private Evrefen.Controls.ObjectListView.VirtualObjectListView FilesListView;
        private Evrefen.Controls.ObjectListView.OLVColumn TitleColumn;
        private Evrefen.Controls.ObjectListView.OLVColumn TimeColumn;
        private Evrefen.Controls.ObjectListView.OLVColumn CreateDateColumn;
        private System.Windows.Forms.SaveFileDialog DownloadFileDialog;
        private System.Windows.Forms.ContextMenuStrip FilesContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem PreviewToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem DownloadToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DeleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem RefreshToolStripMenuItem;
        private System.Windows.Forms.OpenFileDialog UploadDialog;
        private System.Windows.Forms.FolderBrowserDialog DownloadBrowserDialog;
        private Evrefen.Controls.ObjectListView.OLVColumn FileSizeColumn;
        private Evrefen.Controls.ThemedControls.TaskboxSpecial SearchTaskbox;
        private System.Windows.Forms.TextBox SearchTextBox;
        private System.Windows.Forms.ToolStripMenuItem SendToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DesktopMenuItem;
        private System.Windows.Forms.ToolStripMenuItem MyMusicMenuItem;
        private Evrefen.Controls.GlassButton UploadToIPhoneButton;
        private System.Windows.Forms.ToolStripMenuItem UploadToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DownloadAllToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem DownloadSelectedToolStripMenuItem1;
        private System.Windows.Forms.ContextMenuStrip DownloadMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem DownloadAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DownloadSelectedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem EmailToolStripMenuItem;
        private Evrefen.Controls.ThemedControls.TaskboxSpecial PlayerTaskbox;
        private WMPlayerSmallControl WMPlayerSmallControl;
    }
}
