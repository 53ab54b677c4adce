/*
 * Shows a top-most, borderless-icon loading message with custom text, centred over the main
 * frame's window when one was given.
 */
using System.Windows.Forms;

namespace Evrefen.IPhoneExplorer.Forms {
    public partial class LoadingForm : Evrefen.Controls.Forms.FormGlass {
        private readonly Frame _frame;
        private LoadingForm() {
            InitializeComponent();
        }

        public LoadingForm(Frame frame) 
            : this() {
            if ( frame == null )
                return;
            _frame = frame;
        }

        public void Show(IWin32Window owner, string text)
        {
            LoadingLabel.Text = text;
            if ( _frame != null ) {
                // For a frame at X 100 and width 800, this form's width of 344 gives Left = 100 +
                // 400 − 172 = 328.
                Left = _frame.Form.Location.X + _frame.Form.Size.Width / 2 - Width / 2;
                Top = _frame.Form.Location.Y + _frame.Form.Size.Height / 2 - Height / 2;
            }
            Show();
        }
    }
}
