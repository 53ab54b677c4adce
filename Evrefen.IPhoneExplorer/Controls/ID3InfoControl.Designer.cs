namespace Evrefen.IPhoneExplorer.Controls
{
    partial class ID3InfoControl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ID3v1GroupBox = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.GenreComboBox = new System.Windows.Forms.ComboBox();
            this.TrackTextBox = new System.Windows.Forms.TextBox();
            this.CommentTextBox = new System.Windows.Forms.TextBox();
            this.YearTextBox = new System.Windows.Forms.TextBox();
            this.AlbumTextBox = new System.Windows.Forms.TextBox();
            this.ArtistTextBox = new System.Windows.Forms.TextBox();
            this.TitleTextBox = new System.Windows.Forms.TextBox();
            this.TrackLabel = new System.Windows.Forms.Label();
            this.CommentLabel = new System.Windows.Forms.Label();
            this.TitleLabel = new System.Windows.Forms.Label();
            this.ArtistLabel = new System.Windows.Forms.Label();
            this.GenreLabel = new System.Windows.Forms.Label();
            this.YearLabel = new System.Windows.Forms.Label();
            this.AlbumLabel = new System.Windows.Forms.Label();
            this.ID3v1GroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // ID3v1GroupBox
            // 
            this.ID3v1GroupBox.Controls.Add(this.label1);
            this.ID3v1GroupBox.Controls.Add(this.GenreComboBox);
            this.ID3v1GroupBox.Controls.Add(this.TrackTextBox);
            this.ID3v1GroupBox.Controls.Add(this.CommentTextBox);
            this.ID3v1GroupBox.Controls.Add(this.YearTextBox);
            this.ID3v1GroupBox.Controls.Add(this.AlbumTextBox);
            this.ID3v1GroupBox.Controls.Add(this.ArtistTextBox);
            this.ID3v1GroupBox.Controls.Add(this.TitleTextBox);
            this.ID3v1GroupBox.Controls.Add(this.TrackLabel);
            this.ID3v1GroupBox.Controls.Add(this.CommentLabel);
            this.ID3v1GroupBox.Controls.Add(this.TitleLabel);
            this.ID3v1GroupBox.Controls.Add(this.ArtistLabel);
            this.ID3v1GroupBox.Controls.Add(this.GenreLabel);
            this.ID3v1GroupBox.Controls.Add(this.YearLabel);
            this.ID3v1GroupBox.Controls.Add(this.AlbumLabel);
            this.ID3v1GroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ID3v1GroupBox.ForeColor = System.Drawing.Color.White;
            this.ID3v1GroupBox.Location = new System.Drawing.Point(0, 0);
            this.ID3v1GroupBox.Name = "ID3v1GroupBox";
            this.ID3v1GroupBox.Size = new System.Drawing.Size(204, 215);
            this.ID3v1GroupBox.TabIndex = 2;
            this.ID3v1GroupBox.TabStop = false;
            this.ID3v1GroupBox.Text = "Song description";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 197);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(51, 13);
            this.label1.TabIndex = 13;
            this.label1.Text = "* optional";
            // 
            // GenreComboBox
            // 
            this.GenreComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GenreComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.GenreComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.GenreComboBox.FormattingEnabled = true;
            this.GenreComboBox.Location = new System.Drawing.Point(68, 123);
            this.GenreComboBox.Name = "GenreComboBox";
            this.GenreComboBox.Size = new System.Drawing.Size(125, 21);
            this.GenreComboBox.Sorted = true;
            this.GenreComboBox.TabIndex = 4;
            this.GenreComboBox.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            // 
            // TrackTextBox
            // 
            this.TrackTextBox.Location = new System.Drawing.Point(68, 19);
            this.TrackTextBox.MaxLength = 2;
            this.TrackTextBox.Name = "TrackTextBox";
            this.TrackTextBox.Size = new System.Drawing.Size(38, 20);
            this.TrackTextBox.TabIndex = 0;
            this.TrackTextBox.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            this.TrackTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(TrackTextBox_KeyPress);
            // 
            // CommentTextBox
            // 
            this.CommentTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CommentTextBox.Location = new System.Drawing.Point(68, 176);
            this.CommentTextBox.MaxLength = 28;
            this.CommentTextBox.Name = "CommentTextBox";
            this.CommentTextBox.Size = new System.Drawing.Size(125, 20);
            this.CommentTextBox.TabIndex = 6;
            this.CommentTextBox.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            // 
            // YearTextBox
            // 
            this.YearTextBox.Location = new System.Drawing.Point(68, 150);
            this.YearTextBox.MaxLength = 4;
            this.YearTextBox.Name = "YearTextBox";
            this.YearTextBox.Size = new System.Drawing.Size(40, 20);
            this.YearTextBox.TabIndex = 5;
            this.YearTextBox.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            // 
            // AlbumTextBox
            // 
            this.AlbumTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.AlbumTextBox.Location = new System.Drawing.Point(68, 97);
            this.AlbumTextBox.Name = "AlbumTextBox";
            this.AlbumTextBox.Size = new System.Drawing.Size(125, 20);
            this.AlbumTextBox.TabIndex = 3;
            this.AlbumTextBox.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            // 
            // ArtistTextBox
            // 
            this.ArtistTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ArtistTextBox.Location = new System.Drawing.Point(68, 71);
            this.ArtistTextBox.MaxLength = 30;
            this.ArtistTextBox.Name = "ArtistTextBox";
            this.ArtistTextBox.Size = new System.Drawing.Size(125, 20);
            this.ArtistTextBox.TabIndex = 2;
            this.ArtistTextBox.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            // 
            // TitleTextBox
            // 
            this.TitleTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TitleTextBox.Location = new System.Drawing.Point(68, 45);
            this.TitleTextBox.MaxLength = 30;
            this.TitleTextBox.Name = "TitleTextBox";
            this.TitleTextBox.Size = new System.Drawing.Size(125, 20);
            this.TitleTextBox.TabIndex = 1;
            this.TitleTextBox.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            // 
            // TrackLabel
            // 
            this.TrackLabel.AutoSize = true;
            this.TrackLabel.Location = new System.Drawing.Point(7, 22);
            this.TrackLabel.Name = "TrackLabel";
            this.TrackLabel.Size = new System.Drawing.Size(38, 13);
            this.TrackLabel.TabIndex = 0;
            this.TrackLabel.Text = "Track:";
            // 
            // CommentLabel
            // 
            this.CommentLabel.AutoSize = true;
            this.CommentLabel.Location = new System.Drawing.Point(7, 179);
            this.CommentLabel.Name = "CommentLabel";
            this.CommentLabel.Size = new System.Drawing.Size(51, 13);
            this.CommentLabel.TabIndex = 12;
            this.CommentLabel.Text = "Comment";
            // 
            // TitleLabel
            // 
            this.TitleLabel.AutoSize = true;
            this.TitleLabel.Location = new System.Drawing.Point(7, 48);
            this.TitleLabel.Name = "TitleLabel";
            this.TitleLabel.Size = new System.Drawing.Size(30, 13);
            this.TitleLabel.TabIndex = 2;
            this.TitleLabel.Text = "Title:";
            // 
            // ArtistLabel
            // 
            this.ArtistLabel.AutoSize = true;
            this.ArtistLabel.Location = new System.Drawing.Point(7, 74);
            this.ArtistLabel.Name = "ArtistLabel";
            this.ArtistLabel.Size = new System.Drawing.Size(33, 13);
            this.ArtistLabel.TabIndex = 4;
            this.ArtistLabel.Text = "Artist:";
            // 
            // GenreLabel
            // 
            this.GenreLabel.AutoSize = true;
            this.GenreLabel.Location = new System.Drawing.Point(7, 126);
            this.GenreLabel.Name = "GenreLabel";
            this.GenreLabel.Size = new System.Drawing.Size(39, 13);
            this.GenreLabel.TabIndex = 8;
            this.GenreLabel.Text = "Genre:";
            // 
            // YearLabel
            // 
            this.YearLabel.AutoSize = true;
            this.YearLabel.Location = new System.Drawing.Point(7, 153);
            this.YearLabel.Name = "YearLabel";
            this.YearLabel.Size = new System.Drawing.Size(32, 13);
            this.YearLabel.TabIndex = 10;
            this.YearLabel.Text = "Year:";
            // 
            // AlbumLabel
            // 
            this.AlbumLabel.AutoSize = true;
            this.AlbumLabel.Location = new System.Drawing.Point(7, 100);
            this.AlbumLabel.Name = "AlbumLabel";
            this.AlbumLabel.Size = new System.Drawing.Size(39, 13);
            this.AlbumLabel.TabIndex = 6;
            this.AlbumLabel.Text = "Album:";
            // 
            // ID3InfoControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ID3v1GroupBox);
            this.Name = "ID3InfoControl";
            this.Size = new System.Drawing.Size(204, 215);
            this.ID3v1GroupBox.ResumeLayout(false);
            this.ID3v1GroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox ID3v1GroupBox;
        private System.Windows.Forms.TextBox CommentTextBox;
        private System.Windows.Forms.TextBox YearTextBox;
        private System.Windows.Forms.TextBox AlbumTextBox;
        private System.Windows.Forms.TextBox ArtistTextBox;
        private System.Windows.Forms.TextBox TitleTextBox;
        private System.Windows.Forms.Label TrackLabel;
        private System.Windows.Forms.Label CommentLabel;
        private System.Windows.Forms.Label TitleLabel;
        private System.Windows.Forms.Label ArtistLabel;
        private System.Windows.Forms.Label GenreLabel;
        private System.Windows.Forms.Label YearLabel;
        private System.Windows.Forms.Label AlbumLabel;
        private System.Windows.Forms.TextBox TrackTextBox;
        private System.Windows.Forms.ComboBox GenreComboBox;
        private System.Windows.Forms.Label label1;
    }
}
