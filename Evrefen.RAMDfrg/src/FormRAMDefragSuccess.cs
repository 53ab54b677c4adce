using System;
using System.Windows.Forms;
using Evrefen.RAMDefrag;
using Evrefen.RAMDfrg.Resources;

namespace Evrefen.RAMDfrg
{
    /// <summary>
    /// Tells how much physical memory a defrag run freed.
    /// </summary>
    internal class FormRAMDefragSuccess : Form
    {
        private Label lblMessage;
        private Button btnClose;

        public FormRAMDefragSuccess()
        {
            lblMessage = new Label();
            btnClose = new Button();
            SuspendLayout();
            lblMessage.Location = new System.Drawing.Point(12, 20);
            lblMessage.Name = "lblMessage";
            lblMessage.Size = new System.Drawing.Size(316, 46);
            btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnClose.DialogResult = DialogResult.OK;
            btnClose.Location = new System.Drawing.Point(253, 81);
            btnClose.Name = "btnClose";
            btnClose.Size = new System.Drawing.Size(75, 23);
            btnClose.Text = strings.OK;
            AcceptButton = btnClose;
            CancelButton = btnClose;
            ClientSize = new System.Drawing.Size(340, 116);
            Controls.Add(btnClose);
            Controls.Add(lblMessage);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormRAMDefragSuccess";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = strings.cptMemoryDefrag;
            ResumeLayout(false);
        }

        public void ShowDialog(IWin32Window owner, MemoryData memoryDataBefore, MemoryData memoryDataAfter)
        {
            // Without both snapshots no dialog is shown at all.
            if (memoryDataBefore == null || memoryDataAfter == null)
            {
                return;
            }

            // The figures are unsigned, so if less memory is free after the run the difference is
            // taken as 0 rather than subtracted.
            ulong value = memoryDataAfter.AvailPhysicalMem > memoryDataBefore.AvailPhysicalMem ? memoryDataAfter.AvailPhysicalMem - memoryDataBefore.AvailPhysicalMem : 0;
            // Share of the total after the run. For example, 512 freed of 8,192 gives 6.25.
            double percent = (double)value / (double)memoryDataAfter.TotalPhysicalMem * 100;
            // The figures are shown in whatever unit both MemoryData were read in, and N2 gives
            // two decimals.
            lblMessage.Text = string.Format(strings.RAMDefragSuccessMessage, ((long)value).ToString("#,###"), percent.ToString("N2"));

            // The base ShowDialog, modal to the owner.
            ShowDialog(owner);
        }
    }
}
