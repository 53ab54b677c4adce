/*
 * Runs a modal password dialog that either checks the typed text against the stored application
 * password or sets a new one. ShowDialog chooses the mode, with the first start forcing change
 * mode, then fades the form in, runs it modally and returns whether the password was accepted. On
 * load, change mode takes MaximumSize to show the repeat box and the plaintext checkbox, and
 * verify mode takes MinimumSize, which hides them. In change mode, OK requires both boxes to
 * match, then saves the password and the protection flag. The button caption switches between OK
 * and Close, and while it reads Close a click simply closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Evrefen.Controls.Forms;
using Evrefen.Controls.Forms.Themes;
using Evrefen.RegistryCleanUP.Resources;


namespace Evrefen.RegistryCleanUP.Forms
{
	public class FormProtection : FormGlass
	{
		/// <summary>
		/// Required by the public constructor; it supplies user and app settings, the fader and the
		/// culture event.
		/// </summary>
		private readonly Frame _frame;
		/// <summary>
		/// _changePassword must be set by ShowDialog before Load reads it; _passwordCorrect is what
		/// ShowDialog returns and starts as false.
		/// </summary>
		private bool _passwordCorrect, _changePassword;
		private AppProtection _appProtection;
        /// <summary>
        /// Created lazily from the app display name, so Load, the click handler and TextChanged all
        /// share one instance.
        /// </summary>
        private AppProtection AppProtection => this._appProtection ?? (this._appProtection = new AppProtection(this._frame.AppSettings.AppDisplayName));

		private System.ComponentModel.IContainer components;
		private ErrorProvider errorProvider1;
		private Label DescriptionLabel;
		private Evrefen.Controls.Ribbon.RibbonButton OKButton;
		private TextBox RepeatPasswordTextBox;
		private TextBox PasswordTextBox;
		private Label InsertPasswordHereLabel;
		private Label RepeatPasswordLabel;
		private CheckBox PlaintextCheckbox;


        /// <summary>
        /// Builds only the controls; the public constructor chains here and then adds the frame.
        /// </summary>
        private FormProtection() => this.InitializeComponent();


        public FormProtection(Frame frame) : this()
		{
			if (frame == null)
			{
				throw new ArgumentNullException(nameof (frame));
			}
			this._frame = frame;
            this._frame.CultureChanged += SetCultureTexts;
            SetCultureTexts(null, null);
		}


		private void FormProtection_Load(object sender, EventArgs e)
		{
			this.ColorScheme = ThemeManager.ColorScheme;
			ForeColor = ThemeManager.ColorSettings.HeaderTextColor;
			DescriptionLabel.ForeColor = ThemeManager.ColorSettings.HeaderTextColor;

			InsertPasswordHereLabel.ForeColor = ThemeManager.ColorSettings.HeaderTextColor;
			RepeatPasswordLabel.ForeColor = ThemeManager.ColorSettings.HeaderTextColor;
			PlaintextCheckbox.ForeColor = ThemeManager.ColorSettings.HeaderTextColor; 

			// For example, change mode gives 306x193 and verify mode gives 306x153, which cuts off
			// the repeat row.
			Size = _changePassword ? MaximumSize : MinimumSize;

			RepeatPasswordLabel.Visible = _changePassword;
			RepeatPasswordTextBox.Visible= _changePassword;
			PlaintextCheckbox.Visible = _changePassword;

			PasswordTextBox.Text = _changePassword ? this.AppProtection.Password : null;
			RepeatPasswordTextBox.Text = this.AppProtection.Password;
			// On first start no password is pre-filled in either box.
			if (_frame.UserSettings.IsFirstStart)
			{
				PasswordTextBox.Text = null;
				RepeatPasswordTextBox.Text = null;
			}

			// Both boxes share this handler, so Enter in either one submits and typing updates the
			// button.
			PasswordTextBox.KeyUp += RepeatPasswordTextBox_KeyUp;
			// Runs last, so the button caption is reset to Close even after TextChanged set it
			// during the pre-fill.
			SetCultureTexts(sender, e);
		}


		private void OKButton_Click(object sender, EventArgs e)
		{
			// Close means there is nothing to save or check, so the form closes without setting
			// _passwordCorrect.
			if (this.OKButton.Text.Equals(strings.Close))
			{
				Close();
				return;
			}

			errorProvider1.Clear();

			if (_changePassword)
			{
				// change password
				if (PasswordTextBox.Text.Equals(RepeatPasswordTextBox.Text) == false)
				{
					errorProvider1.SetError(RepeatPasswordTextBox, strings.PasswordIsNotEquals);
					return;
				}

				// An empty password turns protection off, but the empty value is still stored and
				// serialized.
				_frame.UserSettings.UseApplicationProtection = !string.IsNullOrEmpty(PasswordTextBox.Text);
				this.AppProtection.Password = PasswordTextBox.Text;
				this.AppProtection.Serialize();
                _passwordCorrect = true;
                Close();
			}
            else
            {
                // Password Check
                if (PasswordTextBox.Text.Equals(this.AppProtection.Password))
                {
                    _passwordCorrect = true;
                    Close();
                }
                else
                {
                    errorProvider1.SetError(this.PasswordTextBox, strings.InvalidPassword);
                }
            }
		}


		private void RepeatPasswordTextBox_KeyUp(object sender, KeyEventArgs e)
		{

			// In change mode the button is enabled only while both boxes match, and its caption
			// follows: OK when they match, Close when they do not.
			if (_changePassword)
			{
				OKButton.Enabled = PasswordTextBox.Text.Equals(RepeatPasswordTextBox.Text);
				OKButton.Text = OKButton.Enabled ? strings.OK : strings.Close;
			}

			if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Return)
				OKButton_Click(sender, e);
		}




		private void FormProtection_FormClosing(object sender, FormClosingEventArgs e)
		{
			// On first start, closing with an empty box counts as accepted.
			if (_frame.UserSettings.IsFirstStart && string.IsNullOrEmpty(PasswordTextBox.Text))
			{
				_passwordCorrect = true;
				return;
			}
			else
				if (_frame.UserSettings.IsFirstStart && string.IsNullOrEmpty(PasswordTextBox.Text) == false && _passwordCorrect == false)
			{
				// On first start with typed text that was not accepted, the close is blocked until
				// OK accepts it or the box is emptied.
				errorProvider1.SetError(PasswordTextBox, strings.PasswordIsNotEquals);
				e.Cancel = true;
			}
		}


		private void PlaintextCheckbox_CheckedChanged(object sender, EventArgs e)
		{
			PasswordTextBox.UseSystemPasswordChar = !PlaintextCheckbox.Checked;
			RepeatPasswordTextBox.UseSystemPasswordChar = !PlaintextCheckbox.Checked;
		}


		private void PasswordTextBox_TextChanged(object sender, EventArgs e)
		{
            // Close is shown when a first start has no input, or when change mode still holds the
            // unchanged stored password.
            if ((_frame.UserSettings.IsFirstStart && PasswordTextBox.Text.Length == 0) || (_changePassword && PasswordTextBox.Text.Equals(this.AppProtection.Password)))
			{
				OKButton.Text = strings.Close;
			}
			else
				OKButton.Text = strings.OK;
		}


		public bool ShowDialog(IWin32Window owner, bool changePassword)
		{
			Opacity = 0;
			// A first start always uses change mode, whatever the caller asked for.
			_changePassword = changePassword || _frame.UserSettings.IsFirstStart;
			_frame.FormFader.StartFormFading(this, true);
			ShowDialog(owner);
			return _passwordCorrect;
		}


		private void SetCultureTexts(object sender, EventArgs e)
		{
			DescriptionLabel.Text = _frame.UserSettings.IsFirstStart ? strings.DescriptionFormProtectionFirst : strings.DescriptionFormProtection;
			Text = strings.AppProtection;

			InsertPasswordHereLabel.Text = _frame.UserSettings.IsFirstStart ? strings.PasswordRequiredFirst : strings.PasswordRequired;
			RepeatPasswordLabel.Text = strings.RepeatPassword;
			PlaintextCheckbox.Text = strings.Plaintext;
			// The button starts as Close on every culture change, until the password text changes.
			OKButton.Text = strings.Close;
		}


		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.errorProvider1 = new ErrorProvider(this.components);
			this.DescriptionLabel = new Label();
			this.PasswordTextBox = new TextBox();
			this.RepeatPasswordTextBox = new TextBox();
			this.OKButton = new Evrefen.Controls.Ribbon.RibbonButton();
			this.InsertPasswordHereLabel = new Label();
			this.RepeatPasswordLabel = new Label();
			this.PlaintextCheckbox = new CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
			this.SuspendLayout();
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// DescriptionLabel
			// 
			this.DescriptionLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.DescriptionLabel.ForeColor = Color.White;
			this.DescriptionLabel.Location = new Point(20, 32);
			this.DescriptionLabel.Name = "DescriptionLabel";
			this.DescriptionLabel.Size = new Size(268, 62);
			this.DescriptionLabel.TabIndex = 3;
			this.DescriptionLabel.Text = "Description";
			// 
			// PasswordTextBox
			// 
			this.PasswordTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.PasswordTextBox.Location = new Point(23, 113);
			this.PasswordTextBox.MaxLength = 100;
			this.PasswordTextBox.Name = "PasswordTextBox";
			this.PasswordTextBox.Size = new Size(176, 20);
			this.PasswordTextBox.TabIndex = 4;
			this.PasswordTextBox.UseSystemPasswordChar = true;
			this.PasswordTextBox.TextChanged += new EventHandler(this.PasswordTextBox_TextChanged);
			// 
			// RepeatPasswordTextBox
			// 
			this.RepeatPasswordTextBox.Location = new Point(23, 155);
			this.RepeatPasswordTextBox.MaxLength = 100;
			this.RepeatPasswordTextBox.Name = "RepeatPasswordTextBox";
			this.RepeatPasswordTextBox.Size = new Size(176, 20);
			this.RepeatPasswordTextBox.TabIndex = 5;
			this.RepeatPasswordTextBox.UseSystemPasswordChar = true;
			this.RepeatPasswordTextBox.KeyUp += new KeyEventHandler(this.RepeatPasswordTextBox_KeyUp);
			// 
			// OKButton
			// 
			this.OKButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.OKButton.Cursor = Cursors.Hand;
			this.OKButton.Location = new Point(223, 129);
			this.OKButton.Margin = new Padding(1);
			this.OKButton.Name = "OKButton";
			this.OKButton.Padding = new Padding(2);
			this.OKButton.Size = new Size(64, 45);
			this.OKButton.TabIndex = 6;
			this.OKButton.Text = "OK";
			this.OKButton.TextAlign = ContentAlignment.MiddleCenter;
			this.OKButton.ToolTipExtender.ToolTipText = "ribbonButton1";
			this.OKButton.ToolTipExtender.ToolTipTitle = "ribbonButton1";
			this.OKButton.Click += new EventHandler(this.OKButton_Click);
			// 
			// InsertPasswordHereLabel
			// 
			this.InsertPasswordHereLabel.AutoSize = true;
			this.InsertPasswordHereLabel.ForeColor = Color.White;
			this.InsertPasswordHereLabel.Location = new Point(20, 97);
			this.InsertPasswordHereLabel.Name = "InsertPasswordHereLabel";
			this.InsertPasswordHereLabel.Size = new Size(108, 13);
			this.InsertPasswordHereLabel.TabIndex = 7;
			this.InsertPasswordHereLabel.Text = "Insert password here:";
			// 
			// RepeatPasswordLabel
			// 
			this.RepeatPasswordLabel.AutoSize = true;
			this.RepeatPasswordLabel.ForeColor = Color.White;
			this.RepeatPasswordLabel.Location = new Point(20, 139);
			this.RepeatPasswordLabel.Name = "RepeatPasswordLabel";
			this.RepeatPasswordLabel.Size = new Size(93, 13);
			this.RepeatPasswordLabel.TabIndex = 8;
			this.RepeatPasswordLabel.Text = "Repeat password:";
			// 
			// PlaintextCheckbox
			// 
			this.PlaintextCheckbox.AutoSize = true;
			this.PlaintextCheckbox.ForeColor = Color.White;
			this.PlaintextCheckbox.Location = new Point(223, 108);
			this.PlaintextCheckbox.Name = "PlaintextCheckbox";
			this.PlaintextCheckbox.Size = new Size(66, 17);
			this.PlaintextCheckbox.TabIndex = 9;
			this.PlaintextCheckbox.Text = "Plaintext";
			this.PlaintextCheckbox.UseVisualStyleBackColor = true;
			this.PlaintextCheckbox.CheckedChanged += new EventHandler(this.PlaintextCheckbox_CheckedChanged);
			// 
			// FormProtection
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(306, 193);
			this.Controls.Add(this.PlaintextCheckbox);
			this.Controls.Add(this.RepeatPasswordLabel);
			this.Controls.Add(this.InsertPasswordHereLabel);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.RepeatPasswordTextBox);
			this.Controls.Add(this.PasswordTextBox);
			this.Controls.Add(this.DescriptionLabel);
			this.MaximizeBox = false;
			this.MaximumSize = new Size(306, 193);
			this.MinimizeBox = false;
			this.MinimumSize = new Size(306, 153);
			this.Name = "FormProtection";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "FormProtection";
			this.TopMost = true;
			this.Load += new EventHandler(this.FormProtection_Load);
			this.FormClosing += new FormClosingEventHandler(this.FormProtection_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
