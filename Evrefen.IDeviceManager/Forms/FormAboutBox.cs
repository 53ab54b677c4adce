using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Evrefen.IDeviceManager.Resources;

namespace Evrefen.IDeviceManager.Forms
{
    /// <summary>
    /// The about box: product name, version and copyright; it slides in and out through the
    /// frame's FormSlider.
    /// </summary>
    public class FormAboutBox : Form
    {
        /// <summary>
        /// Null until Show gets a frame, in which case CloseInternal falls back to a plain Close.
        /// </summary>
        private Frame _frame;
        private readonly Label lblProductName;
        private readonly Label lblProductVersion;
        private readonly Label lblCopyright;
        private readonly Button btnOK;

        public FormAboutBox()
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            Size = new Size(360, 200);
            lblProductName = new Label { Dock = DockStyle.Top, Height = 40, Font = new Font(Font.FontFamily, 14f, FontStyle.Bold) };
            lblProductVersion = new Label { Dock = DockStyle.Top, Height = 25 };
            lblCopyright = new Label { Dock = DockStyle.Top, Height = 25 };
            btnOK = new Button { Dock = DockStyle.Bottom, Height = 30 };
            btnOK.Click += (sender, e) => CloseInternal();
            // Lets the form see Return and Escape before the focused button does.
            KeyPreview = true;
            KeyDown += (sender, e) =>
            {
                if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Escape)
                    CloseInternal();
            };
            lblProductName.DoubleClick += lblProductName_DoubleClick;
            Controls.Add(lblCopyright);
            Controls.Add(lblProductVersion);
            Controls.Add(lblProductName);
            Controls.Add(btnOK);
            // Shown only through the frame's slider.
            Opacity = 0;
        }

        private static string AssemblyCopyright
        {
            get
            {
                var attribute = (AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyCopyrightAttribute));
                return attribute == null ? string.Empty : attribute.Copyright;
            }
        }

        public void Show(IWin32Window owner, Frame frame)
        {
            _frame = frame;
            if (_frame == null)
                return;
            _frame.CultureChanged += (sender, e) => SetDefaultTexts();
            SetDefaultTexts();
            Show(owner);
            _frame.FormSlider.StartFormSlider(this, true);
        }

        private void SetDefaultTexts()
        {
            Text = string.Format(Strings.About, Application.ProductName);
            lblProductName.Text = Application.ProductName;
            lblProductVersion.Text = string.Format(Strings.Version, Application.ProductVersion);
            lblCopyright.Text = AssemblyCopyright;
            btnOK.Text = Strings.OK;
        }

        private void CloseInternal()
        {
            // With a frame, closing is done by sliding out (false) instead of closing at once.
            if (_frame != null)
                _frame.FormSlider.StartFormSlider(this, false);
            else
                Close();
        }

        /// <summary>
        /// Switches the detailed log on and off.
        /// </summary>
        private void lblProductName_DoubleClick(object sender, EventArgs e)
        {
            // Verbose becomes Warning, and any other level becomes Verbose; the new level is
            // stored in the user settings and applied to the trace switch.
            bool verbose = _frame.UserSettings.TraceLevel != TraceLevel.Verbose;
            _frame.UserSettings.TraceLevel = verbose ? TraceLevel.Verbose : TraceLevel.Warning;
            _frame.TraceSwitch.Level = _frame.UserSettings.TraceLevel;
            MessageBox.Show(_frame.Form, verbose ? Strings.LoggingEnabled : Strings.LoggingDisabled, _frame.Form.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
    }
}
