/*
 * Displays a localized picture, a description and a painted heading, and on a button click runs
 * Frame.ConnectAsync between a Loading event and a Loaded event. Texts and picture are set on Load
 * and again each time Frame raises CultureChanged, which the frame constructor subscribes to.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Evrefen.IDeviceManager.Properties;
using Evrefen.IDeviceManager.Resources;

namespace Evrefen.IDeviceManager.Controls
{
    public partial class DevicePasswordProtectedControl : UserControl
    {
        /// <summary>
        /// Stays null with the parameterless constructor, yet SetImage and the button handler both
        /// read it.
        /// </summary>
        private readonly Frame _frame;

        public event EventHandler<EventArgs<string>> Loading;
        public event EventHandler Loaded;

        public DevicePasswordProtectedControl()
        {
            InitializeComponent();
        }

        public DevicePasswordProtectedControl(Frame frame)
            : this()
        {
            if (frame == null)
                throw new ArgumentNullException("frame");

            _frame = frame;

            _frame.CultureChanged += SetCultureTexts;
        }

        private void DevicePasswordProtectedControl_Load(object sender, EventArgs e)
        {
            PasswordProtectedPicturebox.BackColor = Color.Transparent;
            ForeColor = Color.White;
            SetCultureTexts(sender,e);
        }

        private void SetCultureTexts(object sender, EventArgs e)
        {
            DescriptionLabel.Text = Strings.DevicePasswordProtectedDescription;
            NextButton.Text = Strings.DoneAndNext;
            SetImage();
            Invalidate();
        }

        /// <summary>
        /// Draws the heading centred at half the width and 35 pixels above the bottom edge, which
        /// at the 739x535 designer size is (369.5, 500). The text is 20-point with a gradient
        /// running from dark gray at y 0 to white at y 30.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Add the new text.

            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            var nLinearGradientBrush = new LinearGradientBrush(
                new Point(0, 0),
                new Point(0, 30),
                Color.DarkGray,
                Color.White);
            var sf = new StringFormat(StringFormatFlags.NoWrap)
            {
                Alignment = StringAlignment.Center,
                LineAlignment = StringAlignment.Center,
                Trimming = StringTrimming.EllipsisCharacter
            };
            e.Graphics.DrawString(Strings.DevicePasswordProtected, new Font(Font.FontFamily, 20), nLinearGradientBrush, Width / 2f, Height - 35, sf);
        }

        /// <summary>
        /// Any UI language other than English gets the German picture, so fr-FR, whose two-letter
        /// code is "fr", shows the German image.
        /// </summary>
        private void SetImage()
        {
            PasswordProtectedPicturebox.Image = _frame.CurrentUICultureInfo.TwoLetterISOLanguageName.Equals("en") ?
                Properties.Resources.iphone_white_password_protection_en : Properties.Resources.iphone_white_password_protection_de;
        }

        /// <summary>
        /// The button stays disabled for the whole connect, so a second click cannot start another
        /// ConnectAsync. The sender passed to both events is the button, not this control.
        /// </summary>
        private async void NextButton_Click(object sender, EventArgs e)
        {
            NextButton.Enabled = false;
            Loading?.Invoke(sender, new EventArgs<string>(Evrefen.IDeviceManager.Resources.Strings.Connecting));
            await _frame.ConnectAsync();
            Loaded?.Invoke(sender, e);
            NextButton.Enabled = true;
        }
    }
}
