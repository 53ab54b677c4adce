/*
 * Shows a picture preview inside a group box, scaled to fit the box while keeping the picture's
 * aspect ratio. A file path is opened as a stream and passed to the stream overload, which does
 * the scaling. The group box caption comes from the string resources and is set again whenever the
 * frame's culture changes.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Evrefen.IPhoneExplorer.Controls {
    public class PicturePreviewControl : BaseUserControl {

        private IContainer components;
        private GroupBox PreviewGroupBox;
        private PictureBox PreviewPictureBox;

        public PicturePreviewControl() {
            InitializeComponent();
            SetCultureTexts(null, EventArgs.Empty);
        }

        /// <summary>
        /// Passes ListType.Picture to the base and subscribes to the frame's culture changes; the
        /// parameterless constructor sets the caption only once.
        /// </summary>
        public PicturePreviewControl(Frame frame) : base(frame, new[] { ListType.Picture }) {
            InitializeComponent();
            frame.CultureChanged += SetCultureTexts;
            SetCultureTexts(null, EventArgs.Empty);
        }

        private void SetCultureTexts(object sender, EventArgs e) {
            PreviewGroupBox.Text = Resources.Strings.PicturePreview;
        }

        public void ShowPreview(string downloadedFile) {
            // An empty or missing path returns early and leaves the current preview as it is,
            // rather than clearing it.
            if (string.IsNullOrEmpty(downloadedFile) || !File.Exists(downloadedFile))
                return;
            // The stream is closed as soon as the thumbnail has been built.
            using (var fs = new FileStream(downloadedFile, FileMode.Open)) {
                ShowPreview(fs);
            }
        }

        public void ShowPreview(Stream imageStream) {
            try {
                if (imageStream == null) {
                    // A null stream clears the preview.
                    PreviewPictureBox.Image = null;
                    return;
                }
                using (var image = Image.FromStream(imageStream)) {
                    // The image is scaled by whichever ratio is larger, so it fits the box. For
                    // example, a 400x200 image in a 200x200 box gives pw=2 and ph=1, which selects
                    // the else branch and yields 200x100.
                    var pw = (double)image.Width / PreviewPictureBox.Width;
                    var ph = (double)image.Height / PreviewPictureBox.Height;
                    int w = 1, h = 1;
                    if (pw < ph) {
                        // Using 1 when the ratio is zero avoids dividing by zero.
                        w = Convert.ToInt32(image.Width / (ph > 0 ? ph : 1));
                        h = PreviewPictureBox.Height;
                    } else {
                        w = PreviewPictureBox.Width;
                        h = Convert.ToInt32(image.Height / (pw > 0 ? pw : 1));
                    }
                    // GetThumbnailImage returns a new image, so the source image can be disposed
                    // when the using block ends.
                    PreviewPictureBox.Image = image.GetThumbnailImage(w, h, null, IntPtr.Zero);
                }
            } catch (Exception e) {
                // Errors are logged and swallowed, so the previous preview stays visible.
                Common.Trace.WriteLine(null, TraceLevel.Error, e);
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            var resources = new ComponentResourceManager(typeof(PicturePreviewControl));
            PreviewGroupBox = new GroupBox();
            PreviewPictureBox = new PictureBox();
            PreviewGroupBox.SuspendLayout();
            ((ISupportInitialize)PreviewPictureBox).BeginInit();
            SuspendLayout();
            PreviewGroupBox.Controls.Add(PreviewPictureBox);
            PreviewGroupBox.Dock = DockStyle.Fill;
            PreviewGroupBox.ForeColor = Color.White;
            PreviewGroupBox.Location = new Point(0, 0);
            PreviewGroupBox.Name = "PreviewGroupBox";
            PreviewGroupBox.Size = new Size(215, 275);
            PreviewGroupBox.TabIndex = 0;
            PreviewGroupBox.TabStop = false;
            PreviewGroupBox.Text = "Picture";
            PreviewPictureBox.Dock = DockStyle.Fill;
            PreviewPictureBox.Location = new Point(3, 16);
            PreviewPictureBox.Name = "PreviewPictureBox";
            PreviewPictureBox.Size = new Size(209, 256);
            PreviewPictureBox.TabIndex = 0;
            PreviewPictureBox.TabStop = false;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(PreviewGroupBox);
            Name = "PicturePreviewControl";
            Size = new Size(215, 275);
            PreviewGroupBox.ResumeLayout(false);
            ((ISupportInitialize)PreviewPictureBox).EndInit();
            ResumeLayout(false);
        }
    }
}
