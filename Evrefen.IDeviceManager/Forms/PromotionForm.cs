/*
 * Shows a promotional web page and keeps its Close button disabled through a countdown before the
 * user may dismiss it. Load sets the language-specific page, shows the starting count and starts
 * the once-a-second timer; each tick redraws or enables the button.
 */
using System;
using System.Windows.Forms;

namespace Evrefen.IDeviceManager.Forms
{
    public partial class PromotionForm : Form
    {
        #region Private fields

        private readonly Common.FrameBase _frame;
        private byte _closeInSeconds;

        #endregion


        #region Private properties

        private Uri Url
        {
            get
            {
                // The query carries the frame's current UI language as its two-letter ISO code,
                // such as "de".
                return
                    new Uri(string.Format("http://www.promo-vendor.example/products/iphoneexplorer/promotion.aspx?lng={0}",
                                          _frame.CurrentUICultureInfo.TwoLetterISOLanguageName));
            }
        }

        #endregion

        public PromotionForm(Common.FrameBase frame)
        {
            _frame = frame;
            InitializeComponent();
            _closeInSeconds = 10;
        }

        private void CloseTimer_Tick(object sender, EventArgs e)
        {
            // Load already showed 10, so ticks show 10 down to 1 and the eleventh tick enables the
            // button.
            if (_closeInSeconds > 0)
            {
                CloseButton.Text = string.Format("({0}) {1}", _closeInSeconds, Resources.Strings.Close);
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
            CloseButton.Text = string.Format("({0}) {1}", _closeInSeconds, Resources.Strings.Close);
            Text = Resources.Strings.Promotion;
            CloseTimer.Start();
        }

        private void PromotionForm_Resize(object sender, EventArgs e)
        {
            // Centres the button; a 640-wide form and 95-wide button give 320 - 47 = 273.
            if (Width > CloseButton.Width)
                CloseButton.Left = (Width / 2) - (CloseButton.Width / 2);
            else
                CloseButton.Left = 0;
        }
    }
}
