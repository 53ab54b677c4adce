using System;
using System.Drawing;
using System.Windows.Forms;
using Evrefen.RegistryCleanUP.Attributs;
using Evrefen.RegistryCleanUP.Resources;

namespace Evrefen.RegistryCleanUP.Forms
{
    /// <summary>
    /// Program information: name, version, copyright, the data folder, and buttons to switch
    /// logging, write an e-mail to the maker and open the homepage (the controller handles them).
    /// </summary>
    public class FormProgramInfo : Form
    {
        private readonly Controller _controller;

        private Label lblProduct;
        private Label lblVersion;
        private Label lblCopyright;
        private Label lblDataPath;
        private Button btnLogging;
        private Button btnEMail;
        private Button btnWeb;
        private Button btnClose;

        /// <summary>
        /// The form only raises these events; the subscribers do the work.
        /// </summary>
        public event EventHandler OnActivateLogging;
        public event EventHandler OnSendEMail;
        public event EventHandler OnGoToWeb;

        public FormProgramInfo(Controller controller)
        {
            _controller = controller;
            InitializeComponent();
            // Texts are set on Load, so they use the strings of the culture active when the form
            // is shown.
            Load += FormProgramInfo_Load;
        }

        private void FormProgramInfo_Load(object sender, EventArgs e)
        {
            Text = strings.Info;
            lblProduct.Text = Application.ProductName;
            lblVersion.Text = string.Format(strings.Version, Application.ProductVersion);
            lblCopyright.Text = GetAssemblyAttributs.GetCopyrightAttribut();
            // Needs a non-null controller; a null one makes Load throw.
            lblDataPath.Text = _controller.ConfigPath;
            btnLogging.Text = strings.Logging;
            btnEMail.Text = strings.EMail;
            btnWeb.Text = strings.Homepage;
            btnClose.Text = strings.Close;
        }

        private void btnLogging_Click(object sender, EventArgs e)
        {
            if (OnActivateLogging != null)
            {
                OnActivateLogging(this, e);
            }
        }

        private void btnEMail_Click(object sender, EventArgs e)
        {
            if (OnSendEMail != null)
            {
                OnSendEMail(this, e);
            }
        }

        private void btnWeb_Click(object sender, EventArgs e)
        {
            if (OnGoToWeb != null)
            {
                OnGoToWeb(this, e);
            }
        }

        private static Button NewButton(string name, int left, EventHandler click)
        {
            // All buttons sit in one row at y 130, 90 wide; lefts 12, 108, 204 and 300 leave 6
            // pixels between them.
            Button button = new Button { Name = name, Location = new Point(left, 130), Size = new Size(90, 26) };
            button.Click += click;
            return button;
        }

        /// <summary>
        /// The close button has no click handler; its DialogResult OK closes the form, and as
        /// accept and cancel button Enter and Esc close it too.
        /// </summary>
        private void InitializeComponent()
        {
            lblProduct = new Label { Name = "lblProduct", Location = new Point(12, 12), AutoSize = true, Font = new Font(Font, FontStyle.Bold) };
            lblVersion = new Label { Name = "lblVersion", Location = new Point(12, 40), AutoSize = true };
            lblCopyright = new Label { Name = "lblCopyright", Location = new Point(12, 64), AutoSize = true };
            lblDataPath = new Label { Name = "lblDataPath", Location = new Point(12, 88), AutoSize = true };
            btnLogging = NewButton("btnLogging", 12, btnLogging_Click);
            btnEMail = NewButton("btnEMail", 108, btnEMail_Click);
            btnWeb = NewButton("btnWeb", 204, btnWeb_Click);
            btnClose = NewButton("btnClose", 300, null);
            btnClose.DialogResult = DialogResult.OK;
            SuspendLayout();
            AcceptButton = btnClose;
            CancelButton = btnClose;
            ClientSize = new Size(404, 170);
            Controls.AddRange(new Control[] { lblProduct, lblVersion, lblCopyright, lblDataPath, btnLogging, btnEMail, btnWeb, btnClose });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormProgramInfo";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
