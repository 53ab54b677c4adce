// Ported from Evrefen.SystemControl.Forms.FormRestorePoint (Evrefen.RegistryCleanUP WizardControl and DefragControl show it).
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Evrefen.Controls.Forms.Themes;
using Evrefen.Controls;
using Evrefen.Controls.Forms;
using Evrefen.RegistryCleanUP.Resources;

namespace Evrefen.RegistryCleanUP.Forms
{
    /// <summary>
    /// A fixed-size 391 by 62 window with no control box, showing one line that follows the theme
    /// colour and the current language. Show returns at once, so the window stays up until its
    /// caller closes it.
    /// </summary>
    public class FormRestorePoint : FormGlass
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// A Label with AutoEllipsis set, so a message wider than its 376 pixels is cut off with an
        /// ellipsis on its single 13-pixel line rather than wrapped.
        /// </summary>
        private System.Windows.Forms.Label InfoTextBox;

        public FormRestorePoint()
        {
			this.InitializeComponent();
            // Overrides the designer's fixed white text so the label follows the current theme,
            // and replaces the designer text with the localized message.
            this.InfoTextBox.ForeColor = ThemeManager.ColorSettings.HeaderTextColor;
            this.InfoTextBox.Text = strings.RestorePointCreating;
        }

        /// <summary>
        /// Form.Show(IWin32Window) is not virtual, so this method hides it: only calls made through
        /// a FormRestorePoint reference get the centring below.
        /// </summary>
        public void Show(IWin32Window owner)
        {
            if (owner is System.Windows.Forms.Form)
            {
                // The computed Location takes effect only with Manual placement.
                this.StartPosition = FormStartPosition.Manual;
                // Centres this window over an owning Form by hand, e.g. an owner at X 100 and 600
                // wide gives 100 + 300 - 195 = 205 for this 391-wide window.
                this.Location = new System.Drawing.Point((owner as Form).Location.X + (owner as Form).Width / 2 - this.Width / 2, (owner as Form).Location.Y + (owner as Form).Height / 2 - this.Height / 2);
            }
            else
            {
                // Non-Form owners have no usable bounds here, so the window defers to the
                // framework's parent centring.
                this.StartPosition = FormStartPosition.CenterParent;
            }
            // The window is modeless, so the caller keeps running while the message is shown.
            base.Show(owner);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.InfoTextBox = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // InfoTextBox
            // 
            this.InfoTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.InfoTextBox.AutoEllipsis = true;
            this.InfoTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.InfoTextBox.ForeColor = System.Drawing.Color.White;
            this.InfoTextBox.Location = new System.Drawing.Point(7, 26);
            this.InfoTextBox.Name = "InfoTextBox";
            this.InfoTextBox.Size = new System.Drawing.Size(376, 13);
            this.InfoTextBox.TabIndex = 0;
            this.InfoTextBox.Text = "A Windows Restore Point is creating. Please wait...";
            this.InfoTextBox.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // FormRestorePoint
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(391, 62);
            this.ColorScheme = Evrefen.Controls.Forms.Themes.ColorScheme.Black;
            this.ControlBox = false;
            this.Controls.Add(this.InfoTextBox);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(391, 62);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(391, 62);
            this.Name = "FormRestorePoint";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
