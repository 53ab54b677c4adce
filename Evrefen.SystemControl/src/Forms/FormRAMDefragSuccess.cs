/*
 * Modal notice shown after a memory defragmentation, reporting how many bytes of physical memory
 * became available and what share of the total that is. ShowDialog fills the message, starts a
 * fade-in through the frame's FormSlider and then blocks. The close button fades the form out
 * through the same slider and closes the form when SliderEnd fires. A ticked checkbox turns off
 * the frame's ShowRAMDefragSuccess setting.
 */
using Settings = Evrefen.SystemControl.Properties.Settings;
using Evrefen.Common;
using Evrefen.Controls.Forms;
using System;
using System.Windows.Forms;
using Evrefen.Controls.Forms.Themes;

namespace Evrefen.SystemControl.Forms
{
    internal class FormRAMDefragSuccess : FormGlass
    {
        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox ckbDontShowAgain;
        private System.Windows.Forms.Label lblMessage;
        private Evrefen.Controls.GlassButton btnClose;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ckbDontShowAgain = new System.Windows.Forms.CheckBox();
            lblMessage = new System.Windows.Forms.Label();
            btnClose = new Evrefen.Controls.GlassButton();
            SuspendLayout();
            // 
            // ckbDontShowAgain
            // 
            ckbDontShowAgain.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            ckbDontShowAgain.AutoSize = true;
            ckbDontShowAgain.ForeColor = System.Drawing.Color.White;
            ckbDontShowAgain.Location = new System.Drawing.Point(12, 84);
            ckbDontShowAgain.Name = "ckbDontShowAgain";
            ckbDontShowAgain.Size = new System.Drawing.Size(115, 17);
            ckbDontShowAgain.TabIndex = 0;
            ckbDontShowAgain.Text = "Do not show again";
            ckbDontShowAgain.UseVisualStyleBackColor = true;
            // 
            // lblMessage
            // 
            lblMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblMessage.ForeColor = System.Drawing.Color.White;
            lblMessage.Location = new System.Drawing.Point(12, 32);
            lblMessage.Name = "lblMessage";
            lblMessage.Size = new System.Drawing.Size(316, 46);
            lblMessage.TabIndex = 1;
            lblMessage.Text = "Message";
            // 
            // btnClose
            // 
            btnClose.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnClose.Location = new System.Drawing.Point(253, 81);
            btnClose.Name = "btnClose";
            btnClose.Size = new System.Drawing.Size(75, 23);
            btnClose.TabIndex = 2;
            btnClose.Text = "OK";
            btnClose.Click += new System.EventHandler(CloseButton_Click);
            // 
            // FormRAMDefragSuccess
            // 
            AcceptButton = btnClose;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = btnClose;
            ClientSize = new System.Drawing.Size(340, 116);
            Controls.Add(btnClose);
            Controls.Add(lblMessage);
            Controls.Add(ckbDontShowAgain);
            MaximizeBox = false;
            MaximumSize = new System.Drawing.Size(340, 116);
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(340, 116);
            Name = "FormRAMDefragSuccess";
            ShowIcon = false;
            ShowInTaskbar = false;
            Text = "";
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(FormDefragSuccess_FormClosing);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        /// <summary>
        /// Stays null if ShowDialog rejected its arguments; CheckCheckboxSetting tolerates that.
        /// </summary>
        private IFrame _frame;

        public FormRAMDefragSuccess()
        {
            InitializeComponent();

            // The form starts fully transparent so the fade-in begins from invisible.
            Opacity = 0;
            SetDefaultTexts(null, EventArgs.Empty);
        }

        /// <summary>
        /// Also subscribed to the frame's CultureChanged, but it never rewrites the message text.
        /// </summary>
        void SetDefaultTexts(object sender, EventArgs e)
        {
            lblMessage.ForeColor = ThemeManager.ColorSettings.HeaderTextColor;

            ckbDontShowAgain.ForeColor = ThemeManager.ColorSettings.HeaderTextColor;
            ckbDontShowAgain.Text = Resources.strings.DontShowDefragSuccessMessage;

            btnClose.Text = Resources.strings.OK;
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            CheckCheckboxSetting();

            // Removing the handler before adding it keeps a single subscription when the button is
            // clicked more than once.
            _frame.FormSlider.SliderEnd -= FormSlider_SliderEnd;
            _frame.FormSlider.SliderEnd += FormSlider_SliderEnd;
            _frame.FormSlider.StartFormSlider(this, false);
        }

        void FormSlider_SliderEnd(object sender, EventArgs e)
        {
            _frame.FormSlider.SliderEnd -= FormSlider_SliderEnd;
            Close();
        }

        public void ShowDialog(IWin32Window owner, IFrame frame, Evrefen.RAMDefrag.MemoryData memoryDataBefore, Evrefen.RAMDefrag.MemoryData memoryDataAfter)
        {
            if (frame == null || memoryDataBefore == null || memoryDataAfter == null)
            {
                // If any argument is null, the method returns without showing the form.
                return;
            }

            _frame = frame;

            lblMessage.ForeColor = ThemeManager.ColorSettings.HeaderTextColor;

            ckbDontShowAgain.ForeColor = ThemeManager.ColorSettings.HeaderTextColor;

            // The ulong difference is clamped to 0 when available memory fell. For example, before
            // 1,000,000, after 1,500,000 and total 4,000,000 give value 500,000 and percent 12.5,
            // shown as "12.50".
            ulong value = memoryDataAfter.AvailPhysicalMem > memoryDataBefore.AvailPhysicalMem ? memoryDataAfter.AvailPhysicalMem - memoryDataBefore.AvailPhysicalMem : 0;
            double percent = (double)value / (double)memoryDataAfter.TotalPhysicalMem * 100;
            lblMessage.Text = string.Format(Resources.strings.RAMDefragSuccessMessage, (value > 0 ? (long)value : 0).ToString("#,###"), percent.ToString("N2"));

            _frame.CultureChanged += SetDefaultTexts;

            // The fade-in starts before the blocking ShowDialog, and its ticks run inside the
            // modal message loop.
            _frame.FormSlider.StartFormSlider(this, true);

            ShowDialog(owner);
        }

        void FormDefragSuccess_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            CheckCheckboxSetting();
        }

        private void CheckCheckboxSetting()
        {
            // Only a ticked box writes the setting, and it writes false; an unticked box leaves
            // the stored value as it was.
            if (ckbDontShowAgain.Checked && _frame != null)
            {
                _frame.UserSettings.ShowRAMDefragSuccess = !(ckbDontShowAgain.Checked);
            }
        }
    }
}
