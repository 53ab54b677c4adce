using System;
using Evrefen.Controls;

namespace Evrefen.IDeviceManager.Forms
{
    public partial class PromotionForm
    {
        #region Member variables

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.WebBrowser Browser;
        private Evrefen.Controls.GlassButton CloseButton;
        private System.Windows.Forms.Timer CloseTimer;

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> if managed resources should be disposed; 
        /// otherwise, <c>false</c>.
        /// </param>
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
        /// Required method for Designer support 
        /// - do not modify the contents of this method with the code editor.
        /// </summary>
        private
            void InitializeComponent
            ()
        {
            components = new System.ComponentModel.Container();
            Browser = new System.Windows.Forms.WebBrowser();
            CloseButton = new Evrefen.Controls.GlassButton();
            CloseTimer = new System.Windows.Forms.Timer(components);
            SuspendLayout();
            // 
            // Browser
            // 
            Browser.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            Browser.Location = new System.Drawing.Point(0, 1);
            Browser.MinimumSize = new System.Drawing.Size(20, 20);
            Browser.Name = "Browser";
            Browser.Size = new System.Drawing.Size(624, 406);
            Browser.TabIndex = 0;
            Browser.Url = new System.Uri("http://www.promo-vendor.example/products/iphoneexplorer/promotion.aspx", System.UriKind.Absolute);
            // 
            // CloseButton
            // 
            CloseButton.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            CloseButton.Enabled = false;
            CloseButton.Location = new System.Drawing.Point(271, 414);
            CloseButton.Name = "CloseButton";
            CloseButton.Size = new System.Drawing.Size(95, 23);
            CloseButton.TabIndex = 1;
            CloseButton.Text = "Close";
            // 
            // CloseTimer
            // 
            CloseTimer.Interval = 1000;
            CloseTimer.Tick += new System.EventHandler(this.CloseTimer_Tick);
            // 
            // PromotionForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(624, 444);
            ControlBox = false;
            Controls.Add(CloseButton);
            Controls.Add(Browser);
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(640, 480);
            Name = "PromotionForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            Text = "Promotion";
            Load += new System.EventHandler(this.PromotionForm_Load);
            Resize += new System.EventHandler(this.PromotionForm_Resize);
            ResumeLayout(false);
        }
        #endregion
    }
}
