namespace Evrefen.IPhoneExplorer.Forms
{
    using System.Drawing;
    using System.Windows.Forms;
    using Evrefen.Controls.Forms;
    using Evrefen.Controls.Forms.Themes;
    using Resources;

    public partial class LoadingForm : FormGlass
    {
        private readonly Frame _frame;

        private LoadingForm()
        {
            InitializeComponent();
        }

        public LoadingForm(Frame frame) :
            this()
        {
            if (frame == null)
            {
                return;
            }

            _frame = frame;
        }

        public void Show(IWin32Window owner, string text)
        {
            LoadingLabel.Text = text;
            // Centres the popup on the owning frame's form with integer halves. A form at X=100
            // and 800 wide, with a popup 344 wide, gives Left = 100 + 400 - 172 = 328. Without a
            // frame the popup keeps its own position.
            if (_frame != null)
            {
                Left = _frame.Form.Location.X + _frame.Form.Size.Width/2 - Width/2;
                Top = _frame.Form.Location.Y + _frame.Form.Size.Height/2 - Height/2;
            }
            Show();
        }
    }
}
