namespace Evrefen.OfficeCleanUP.Forms
{
    partial class FormAboutBox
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.rbcMain = new Evrefen.Controls.Ribbon.RibbonControl();
            this.tabAbout = new Evrefen.Controls.Ribbon.RibbonTab();
            this.rbgAbout = new Evrefen.Controls.Ribbon.RibbonGroup();
            this.btnOK = new Evrefen.Controls.GlassButton();
            this.line1 = new Evrefen.Controls.Line();
            this.lnkPartnerSpecial = new System.Windows.Forms.LinkLabel();
            this.lnkPartnerLink = new System.Windows.Forms.LinkLabel();
            this.lblPartnerName = new System.Windows.Forms.Label();
            this.lblCopyright = new System.Windows.Forms.Label();
            this.lblProductVersion = new System.Windows.Forms.Label();
            this.lblProductName = new System.Windows.Forms.Label();
            this.picCompany = new System.Windows.Forms.PictureBox();
            this.logoPictureBox = new System.Windows.Forms.PictureBox();
            this.rbcMain.SuspendLayout();
            this.tabAbout.SuspendLayout();
            this.rbgAbout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picCompany)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // rbcMain
            // 
            this.rbcMain.Controls.Add(this.tabAbout);
            this.rbcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rbcMain.Location = new System.Drawing.Point(0, 0);
            this.rbcMain.Name = "rbcMain";
            this.rbcMain.SelectedIndex = 0;
            this.rbcMain.Size = new System.Drawing.Size(438, 254);
            this.rbcMain.TabIndex = 24;
            this.rbcMain.KeyDown += new System.Windows.Forms.KeyEventHandler(this.rbcMain_KeyDown);
            // 
            // tabAbout
            // 
            this.tabAbout.Controls.Add(this.rbgAbout);
            this.tabAbout.Location = new System.Drawing.Point(4, 25);
            this.tabAbout.Name = "tabAbout";
            this.tabAbout.Size = new System.Drawing.Size(430, 225);
            this.tabAbout.TabIndex = 0;
            this.tabAbout.Text = "About";
            this.tabAbout.UseVisualStyleBackColor = true;
            // 
            // rbgAbout
            // 
            this.rbgAbout.Controls.Add(this.btnOK);
            this.rbgAbout.Controls.Add(this.line1);
            this.rbgAbout.Controls.Add(this.lnkPartnerSpecial);
            this.rbgAbout.Controls.Add(this.picCompany);
            this.rbgAbout.Controls.Add(this.lnkPartnerLink);
            this.rbgAbout.Controls.Add(this.lblPartnerName);
            this.rbgAbout.Controls.Add(this.lblCopyright);
            this.rbgAbout.Controls.Add(this.lblProductVersion);
            this.rbgAbout.Controls.Add(this.lblProductName);
            this.rbgAbout.Controls.Add(this.logoPictureBox);
            this.rbgAbout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rbgAbout.Location = new System.Drawing.Point(0, 0);
            this.rbgAbout.Margin = new System.Windows.Forms.Padding(1);
            this.rbgAbout.Name = "rbgAbout";
            this.rbgAbout.Size = new System.Drawing.Size(430, 225);
            this.rbgAbout.TabIndex = 0;
            this.rbgAbout.TabStop = false;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.AnimateGlow = true;
            this.btnOK.CornerRadius = 2;
            this.btnOK.Location = new System.Drawing.Point(344, 172);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(77, 23);
            this.btnOK.TabIndex = 32;
            this.btnOK.Text = "&OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // line1
            // 
            this.line1.Location = new System.Drawing.Point(149, 70);
            this.line1.Name = "line1";
            this.line1.Size = new System.Drawing.Size(270, 10);
            this.line1.TabIndex = 31;
            // 
            // lnkPartnerSpecial
            // 
            this.lnkPartnerSpecial.AutoSize = true;
            this.lnkPartnerSpecial.Location = new System.Drawing.Point(8, 182);
            this.lnkPartnerSpecial.Name = "lnkPartnerSpecial";
            this.lnkPartnerSpecial.Size = new System.Drawing.Size(77, 13);
            this.lnkPartnerSpecial.TabIndex = 30;
            this.lnkPartnerSpecial.TabStop = true;
            this.lnkPartnerSpecial.Text = "Partner special";
            this.lnkPartnerSpecial.Click += new System.EventHandler(this.lnkPartnerSpecial_Click);
            // 
            // lnkPartnerLink
            // 
            this.lnkPartnerLink.AutoSize = true;
            this.lnkPartnerLink.Location = new System.Drawing.Point(146, 157);
            this.lnkPartnerLink.Name = "lnkPartnerLink";
            this.lnkPartnerLink.Size = new System.Drawing.Size(61, 13);
            this.lnkPartnerLink.TabIndex = 28;
            this.lnkPartnerLink.TabStop = true;
            this.lnkPartnerLink.Text = "PartnerLink";
            this.lnkPartnerLink.Click += new System.EventHandler(this.lnkPartnerLink_Click);
            // 
            // lblPartnerName
            // 
            this.lblPartnerName.AutoEllipsis = true;
            this.lblPartnerName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPartnerName.Location = new System.Drawing.Point(145, 83);
            this.lblPartnerName.Name = "lblPartnerName";
            this.lblPartnerName.Size = new System.Drawing.Size(274, 21);
            this.lblPartnerName.TabIndex = 27;
            this.lblPartnerName.Text = "PartnerName";
            // 
            // lblCopyright
            // 
            this.lblCopyright.AutoSize = true;
            this.lblCopyright.Location = new System.Drawing.Point(146, 50);
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.Size = new System.Drawing.Size(51, 13);
            this.lblCopyright.TabIndex = 26;
            this.lblCopyright.Text = "Copyright";
            // 
            // lblProductVersion
            // 
            this.lblProductVersion.AutoSize = true;
            this.lblProductVersion.Location = new System.Drawing.Point(146, 30);
            this.lblProductVersion.Name = "lblProductVersion";
            this.lblProductVersion.Size = new System.Drawing.Size(82, 13);
            this.lblProductVersion.TabIndex = 25;
            this.lblProductVersion.Text = "Product Version";
            // 
            // lblProductName
            // 
            this.lblProductName.AutoSize = true;
            this.lblProductName.Location = new System.Drawing.Point(146, 10);
            this.lblProductName.Name = "lblProductName";
            this.lblProductName.Size = new System.Drawing.Size(75, 13);
            this.lblProductName.TabIndex = 24;
            this.lblProductName.Text = "Product Name";
            // 
            // picCompany
            // 
            this.picCompany.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picCompany.Location = new System.Drawing.Point(149, 104);
            this.picCompany.Name = "picCompany";
            this.picCompany.Size = new System.Drawing.Size(270, 50);
            this.picCompany.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picCompany.TabIndex = 29;
            this.picCompany.TabStop = false;
            this.picCompany.Click += new System.EventHandler(this.lnkPartnerLink_Click);
            // 
            // logoPictureBox
            // 
            this.logoPictureBox.Image = global::Evrefen.OfficeCleanUP.Properties.Resources.Officecleanup128;
            this.logoPictureBox.Location = new System.Drawing.Point(6, 10);
            this.logoPictureBox.Name = "logoPictureBox";
            this.logoPictureBox.Size = new System.Drawing.Size(131, 117);
            this.logoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.logoPictureBox.TabIndex = 23;
            this.logoPictureBox.TabStop = false;
            this.logoPictureBox.DoubleClick += new System.EventHandler(this.logoPictureBox_DoubleClick);
            // 
            // FormAboutBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(438, 254);
            this.Controls.Add(this.rbcMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAboutBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FormAboutBox";
            this.rbcMain.ResumeLayout(false);
            this.tabAbout.ResumeLayout(false);
            this.rbgAbout.ResumeLayout(false);
            this.rbgAbout.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picCompany)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Evrefen.Controls.Ribbon.RibbonControl rbcMain;
        private Evrefen.Controls.Ribbon.RibbonTab tabAbout;
        private Evrefen.Controls.Ribbon.RibbonGroup rbgAbout;
        private Evrefen.Controls.Line line1;
        private System.Windows.Forms.LinkLabel lnkPartnerSpecial;
        private System.Windows.Forms.PictureBox picCompany;
        private System.Windows.Forms.LinkLabel lnkPartnerLink;
        private System.Windows.Forms.Label lblPartnerName;
        private System.Windows.Forms.Label lblCopyright;
        private System.Windows.Forms.Label lblProductVersion;
        private System.Windows.Forms.Label lblProductName;
        private System.Windows.Forms.PictureBox logoPictureBox;
        private Evrefen.Controls.GlassButton btnOK;
    }
}
