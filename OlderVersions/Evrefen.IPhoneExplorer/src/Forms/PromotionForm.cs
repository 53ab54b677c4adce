/*
 * Shows a web page in a dialog whose Close button stays disabled during a countdown. The
 * constructor builds the controls and sets the count to 10. On Load the browser gets an address
 * carrying the UI culture's two-letter language code, the caption shows the seconds left and a
 * one-second timer starts. Each tick refreshes the caption until the count runs out, then enables
 * the button, whose Cancel dialog result closes the form when it is shown modally.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Evrefen.IPhoneExplorer.Forms
{
    public class PromotionForm : Form
    {
        readonly Common.FrameBase _frame;

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private WebBrowser Browser;
        private Evrefen.Controls.GlassButton CloseButton;
        private Timer CloseTimer;
        byte _closeInSeconds;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.Browser = new System.Windows.Forms.WebBrowser();
            this.CloseButton = new Evrefen.Controls.GlassButton();
            this.CloseTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // Browser
            // 
            this.Browser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Browser.Location = new System.Drawing.Point(0, 1);
            this.Browser.MinimumSize = new System.Drawing.Size(20, 20);
            this.Browser.Name = "Browser";
            this.Browser.Size = new System.Drawing.Size(624, 406);
            this.Browser.TabIndex = 0;
            this.Browser.Url = new System.Uri("http://www.vendor.example/products/iPhoneExplorer/promotion.aspx", System.UriKind.Absolute);
            // 
            // CloseButton
            // 
            this.CloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom
            | System.Windows.Forms.AnchorStyles.Left)));
            this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CloseButton.Enabled = false;
            this.CloseButton.Location = new System.Drawing.Point(271, 414);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(95, 23);
            this.CloseButton.TabIndex = 1;
            this.CloseButton.Text = "Close";
            // 
            // CloseTimer
            // 
            this.CloseTimer.Interval = 1000;
            this.CloseTimer.Tick += new System.EventHandler(this.CloseTimer_Tick);
            // 
            // PromotionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(624, 444);
            this.ControlBox = false;
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.Browser);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(640, 480);
            this.Name = "PromotionForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Promotion";
            this.Load += new System.EventHandler(this.PromotionForm_Load);
            this.Resize += new System.EventHandler(this.PromotionForm_Resize);
            this.ResumeLayout(false);

        }
        #endregion

        Uri Url
        {
            get
            {
                // Example: under a German UI culture the query ends with lng=de.
                return new Uri(String.Format("http://www.vendor.example/products/iPhoneExplorer/promotion.aspx?lng={0}", _frame.CurrentUICultureInfo.TwoLetterISOLanguageName));
            }
        }

        public PromotionForm(Common.FrameBase frame)
        {
            _frame = frame;
            InitializeComponent();
            // Set after InitializeComponent and before Load, which reads it for the first caption.
            _closeInSeconds = 10;
        }

        #region OnLoad

        private void CloseTimer_Tick(object sender, EventArgs e)
        {
            // Counting from 10, the ticks show 10 down to 1, so the button is enabled on the
            // eleventh tick, about 11 seconds after Load.
            if (_closeInSeconds > 0)
            {
                CloseButton.Text = String.Format("({0}) {1}", _closeInSeconds, Resources.Strings.Close);
                CloseButton.Enabled = false;
            }
            else
            {
                CloseTimer.Stop();
                CloseButton.Text = Resources.Strings.Close;
                CloseButton.Enabled = true;
            }
            _closeInSeconds--;
        }

        private void PromotionForm_Load(object sender, EventArgs e)
        {
            Browser.Url = Url;
            CloseButton.Text = String.Format("({0}) {1}", _closeInSeconds, Resources.Strings.Close);
            this.Text = Resources.Strings.Promotion;
            CloseTimer.Start();
        }

        private void PromotionForm_Resize(object sender, EventArgs e)
        {
            // Centers the button on the form's outer width, and pins it to the left edge when the
            // form is narrower than the button.
            if (Width > CloseButton.Width)
                CloseButton.Left = Width / 2 - CloseButton.Width / 2;
            else
                CloseButton.Left = 0;
        }
        #endregion
    }
}
