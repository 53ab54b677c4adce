using System;
using System.Drawing;
using System.Windows.Forms;
using Evrefen.IDeviceManager.Resources;

namespace Evrefen.IDeviceManager.Controls
{
    /// <summary>
    /// Shown while no device is connected: asks to connect one and offers to connect now.
    /// </summary>
    public class ConnectionMissingControl : UserControl
    {
        private readonly Frame _frame;
        private readonly Label _descriptionLabel;
        private readonly LinkLabel _connectLinkLabel;

        public ConnectionMissingControl(Frame frame)
        {
            // A null frame throws here, since every handler below uses it.
            _frame = frame ?? throw new ArgumentNullException(nameof(frame));
            _descriptionLabel = new Label { Dock = DockStyle.Top, Height = 60, TextAlign = ContentAlignment.MiddleCenter, Font = new Font(Font.FontFamily, 12f) };
            _connectLinkLabel = new LinkLabel { Dock = DockStyle.Top, Height = 30, TextAlign = ContentAlignment.MiddleCenter };
            _connectLinkLabel.LinkClicked += ConnectLinkLabel_LinkClicked;
            // With both docked to the top, the control added last sits highest, so the description
            // shows above the link.
            Controls.Add(_connectLinkLabel);
            Controls.Add(_descriptionLabel);
            BackColor = Color.White;
            SetCultureTexts();
            // Texts are set now and again on each culture change of the frame.
            _frame.CultureChanged += (sender, e) => SetCultureTexts();
        }

        public void SetCultureTexts()
        {
            _descriptionLabel.Text = Strings.ConnectToIPhoneDescription;
            _connectLinkLabel.Text = Strings.ConnectToIPhone;
        }

        /// <summary>
        /// async void, as an event handler. The UI stays responsive while connecting, so the link
        /// can be clicked again meanwhile.
        /// </summary>
        private async void ConnectLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            await _frame.ConnectAsync();
        }
    }
}
