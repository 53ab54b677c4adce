namespace Evrefen.IPhoneExplorer.Forms
{
    partial class MainForm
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

        private void InitializeComponent()
        {
            this.MainMenuStrip = new System.Windows.Forms.MenuStrip();
            this.FileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RingtonesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RunAppLauncherMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CloseMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.FavoritesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ShowFavoritesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.FavoritesSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.LanguageMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.HelpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CheckForUpdateMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AboutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.StatusStrip = new System.Windows.Forms.StatusStrip();
            this.ConnectionStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.VersionStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.ContentPanel = new System.Windows.Forms.Panel();
            this.MainMenuStrip.SuspendLayout();
            this.StatusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainMenuStrip
            // 
            this.MainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FileMenuItem,
            this.FavoritesMenuItem,
            this.LanguageMenuItem,
            this.HelpMenuItem});
            this.MainMenuStrip.Name = "MainMenuStrip";
            // 
            // FileMenuItem
            // 
            this.FileMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.RingtonesMenuItem,
            this.RunAppLauncherMenuItem,
            this.CloseMenuItem});
            this.FileMenuItem.Name = "FileMenuItem";
            this.FileMenuItem.Text = "File";
            // 
            // RingtonesMenuItem
            // 
            this.RingtonesMenuItem.Name = "RingtonesMenuItem";
            this.RingtonesMenuItem.Click += new System.EventHandler(this.RingtonesMenuItem_Click);
            // 
            // RunAppLauncherMenuItem
            // 
            this.RunAppLauncherMenuItem.Name = "RunAppLauncherMenuItem";
            this.RunAppLauncherMenuItem.Click += new System.EventHandler(this.RunAppLauncherMenuItem_Click);
            // 
            // CloseMenuItem
            // 
            this.CloseMenuItem.Name = "CloseMenuItem";
            this.CloseMenuItem.Click += new System.EventHandler(this.CloseMenuItem_Click);
            // 
            // FavoritesMenuItem
            // 
            this.FavoritesMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ShowFavoritesMenuItem,
            this.FavoritesSeparator});
            this.FavoritesMenuItem.Name = "FavoritesMenuItem";
            this.FavoritesMenuItem.DropDownOpening += new System.EventHandler(this.FavoritesMenuItem_DropDownOpening);
            // 
            // ShowFavoritesMenuItem
            // 
            this.ShowFavoritesMenuItem.Name = "ShowFavoritesMenuItem";
            this.ShowFavoritesMenuItem.Click += new System.EventHandler(this.ShowFavoritesMenuItem_Click);
            // 
            // LanguageMenuItem
            // 
            this.LanguageMenuItem.Name = "LanguageMenuItem";
            // 
            // HelpMenuItem
            // 
            this.HelpMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CheckForUpdateMenuItem,
            this.AboutMenuItem});
            this.HelpMenuItem.Name = "HelpMenuItem";
            this.HelpMenuItem.Text = "?";
            // 
            // CheckForUpdateMenuItem
            // 
            this.CheckForUpdateMenuItem.Name = "CheckForUpdateMenuItem";
            this.CheckForUpdateMenuItem.Click += new System.EventHandler(this.CheckForUpdateMenuItem_Click);
            // 
            // AboutMenuItem
            // 
            this.AboutMenuItem.Name = "AboutMenuItem";
            this.AboutMenuItem.Click += new System.EventHandler(this.AboutMenuItem_Click);
            // 
            // StatusStrip
            // 
            this.StatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ConnectionStatusLabel,
            this.VersionStatusLabel});
            this.StatusStrip.Name = "StatusStrip";
            // 
            // ConnectionStatusLabel
            // 
            this.ConnectionStatusLabel.Name = "ConnectionStatusLabel";
            // 
            // VersionStatusLabel
            // 
            this.VersionStatusLabel.Name = "VersionStatusLabel";
            // 
            // ContentPanel
            // 
            this.ContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ContentPanel.Name = "ContentPanel";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 680);
            this.Controls.Add(this.ContentPanel);
            this.Controls.Add(this.StatusStrip);
            this.Controls.Add(this.MainMenuStrip);
            this.Name = "MainForm";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.MainMenuStrip.ResumeLayout(false);
            this.MainMenuStrip.PerformLayout();
            this.StatusStrip.ResumeLayout(false);
            this.StatusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private new System.Windows.Forms.MenuStrip MainMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem FileMenuItem;
        private System.Windows.Forms.ToolStripMenuItem RingtonesMenuItem;
        private System.Windows.Forms.ToolStripMenuItem RunAppLauncherMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CloseMenuItem;
        private System.Windows.Forms.ToolStripMenuItem FavoritesMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ShowFavoritesMenuItem;
        private System.Windows.Forms.ToolStripSeparator FavoritesSeparator;
        private System.Windows.Forms.ToolStripMenuItem LanguageMenuItem;
        private System.Windows.Forms.ToolStripMenuItem HelpMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CheckForUpdateMenuItem;
        private System.Windows.Forms.ToolStripMenuItem AboutMenuItem;
        private System.Windows.Forms.StatusStrip StatusStrip;
        private System.Windows.Forms.ToolStripStatusLabel ConnectionStatusLabel;
        private System.Windows.Forms.ToolStripStatusLabel VersionStatusLabel;
        private System.Windows.Forms.Panel ContentPanel;
    }
}
