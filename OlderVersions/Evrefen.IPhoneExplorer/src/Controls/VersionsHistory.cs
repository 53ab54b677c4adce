/*
 * Shows the application's version history, read as RTF from versionshistory.rtf when the control
 * loads. If that file is missing, it shows a file-not-found message naming the full path. With a
 * frame, the file is looked up in the frame's startup path and the control's Text follows culture
 * changes.
 */
using Evrefen.IPhoneExplorer.Resources;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
namespace Evrefen.IPhoneExplorer.Controls {
    /// <summary>
    /// This control shows the version history of the application.
    /// </summary>
    public class VersionsHistory : UserControl {
        private readonly Frame _frame;
        private IContainer components;
        private RichTextBox WhatsNewTextBox;
        private VersionsHistory() { InitializeComponent(); }
        public VersionsHistory(Frame frame) : this() {
            // A null frame still gives a working control: loading falls back to
            // Application.StartupPath, and there is no culture subscription.
            if (frame == null) return;
            _frame = frame;
            _frame.CultureChanged += Frame_CultureChanged;
        }
        private void VersionHistory_Load(object sender, EventArgs e) {
            // The path is resolved at Load rather than in the constructor, so _frame is already
            // set when it is read.
            var path = Path.Combine(_frame != null ? _frame.StartupPath : Application.StartupPath, @"versionshistory.rtf");
            if (File.Exists(path))
                using (TextReader tr = new StreamReader(path))
                    WhatsNewTextBox.Rtf = tr.ReadToEnd();
            else
                WhatsNewTextBox.Text = Strings.FileNotFound.FormatPlaceHolders(new object[] { path });
        }

        private void Frame_CultureChanged(object sender, EventArgs e) {
            // Text is set only when the culture changes, not during construction.
            Text = Strings.VersionHistory;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            WhatsNewTextBox = new RichTextBox();
            SuspendLayout();
            WhatsNewTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            WhatsNewTextBox.AutoWordSelection = true;
            WhatsNewTextBox.Location = new Point(3, 3);
            WhatsNewTextBox.Name = "WhatsNewTextBox";
            WhatsNewTextBox.ReadOnly = true;
            WhatsNewTextBox.Size = new Size(538, 442);
            WhatsNewTextBox.TabIndex = 2;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(WhatsNewTextBox);
            Name = "VersionHistory";
            Size = new Size(544, 448);
            Load += VersionHistory_Load;
            ResumeLayout(false);
        }
    }
}
