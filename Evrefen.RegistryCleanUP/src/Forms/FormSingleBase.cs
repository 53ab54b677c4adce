using System;
using System.Drawing;
using System.Windows.Forms;
using Evrefen.Controls.Forms;

namespace Evrefen.RegistryCleanUP.Forms
{
    /// <summary>
    /// Window of one tool on its own (cleaner, defrag, editor): a glass form with its own frame,
    /// a start button showing the tool's image, and one content control below it.
    /// </summary>
    public abstract class FormSingleBase : FormGlass
    {
        private const int START_BUTTON_HEIGHT = 28;

        private readonly PictureBox picStartButton;
        private Control _content;

        protected FormSingleBase()
        {
            Frame = new Frame(this);

            picStartButton = new PictureBox
            {
                Name = "picStartButton",
                Dock = DockStyle.Top,
                Height = START_BUTTON_HEIGHT,
                SizeMode = PictureBoxSizeMode.Zoom,
                BackColor = Color.Transparent
            };
            Controls.Add(picStartButton);
            StartPosition = FormStartPosition.CenterScreen;
            Load += FormSingleBase_Load;
        }

        public Frame Frame { get; private set; }

        protected abstract Image StartButtonImage { get; }

        protected abstract SingleAppType CurrentSingleApp { get; }

        /// <summary>
        /// Top left corner of the area below the start button.
        /// </summary>
        protected Point ContentLocation
        {
            get { return new Point(DisplayRectangle.Left, DisplayRectangle.Top + START_BUTTON_HEIGHT); }
        }

        protected Size ContentSize
        {
            get { return new Size(DisplayRectangle.Width, Math.Max(0, DisplayRectangle.Height - START_BUTTON_HEIGHT)); }
        }

        /// <summary>
        /// Puts the control in the content area, in front of the one shown before.
        /// </summary>
        protected void ShowControl(Control control)
        {
            if (control == null)
            {
                return;
            }
            if (_content != null && _content != control)
            {
                _content.Visible = false;
            }
            _content = control;
            if (!Controls.Contains(control))
            {
                Controls.Add(control);
            }
            control.Visible = true;
            Controls.SetChildIndex(control, 0);
        }

        private void FormSingleBase_Load(object sender, EventArgs e)
        {
            picStartButton.Image = StartButtonImage;
            Text = string.Format("{0} - {1}", Frame.AppSettings.AppDisplayName, Text);
        }
    }
}
