/*
 * Shows a modal password dialog that either checks the entered text against the stored application
 * password or sets a new one. ShowDialog(owner, changePassword) picks the mode before the form
 * loads, and a first start always forces set mode. Load then resizes the form and shows or hides
 * the repeat-password controls to match. The OK button doubles as a Close button: the text-change
 * and key-up handlers switch its label, and a click while it reads Close just closes.
 * OKButton_Click and FormClosing decide _passwordCorrect, which ShowDialog returns once the modal
 * loop ends.
 */
using System;
using System.Windows.Forms;
using Evrefen.Controls.Forms.Themes;

namespace Evrefen.SystemControl.Forms
{
	/// <summary>
	/// Summary description for AppProtectionForm.
	/// </summary>
	public class FormProtection : Evrefen.Controls.Forms.FormGlass     
	{
		private Frame _frame;
        /// <summary>
        /// Set when a check matches, when a new password is stored, or by FormClosing on a first
        /// start with an empty box; ShowDialog returns it.
        /// </summary>
        private bool _passwordCorrect;
	    /// <summary>
	    /// Set by ShowDialog before the form is shown; true means set-password mode, with both
	    /// boxes visible.
	    /// </summary>
	    private bool _changePassword;
	    private AppProtection _appProtection;

		private System.ComponentModel.IContainer components;
        private ErrorProvider errorProvider1;
        private System.Windows.Forms.Label DescriptionLabel;
        private Evrefen.Controls.Ribbon.RibbonButton OKButton;
        private TextBox RepeatPasswordTextBox;
        private TextBox PasswordTextBox;
        private Label InsertPasswordHereLabel;
        private Label RepeatPasswordLabel;
        private CheckBox PlaintextCheckbox;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.DescriptionLabel = new System.Windows.Forms.Label();
            this.PasswordTextBox = new System.Windows.Forms.TextBox();
            this.RepeatPasswordTextBox = new System.Windows.Forms.TextBox();
            this.OKButton = new Evrefen.Controls.Ribbon.RibbonButton();
            this.InsertPasswordHereLabel = new System.Windows.Forms.Label();
            this.RepeatPasswordLabel = new System.Windows.Forms.Label();
            this.PlaintextCheckbox = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // DescriptionLabel
            // 
            this.DescriptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.DescriptionLabel.ForeColor = System.Drawing.Color.White;
            this.DescriptionLabel.Location = new System.Drawing.Point(20, 32);
            this.DescriptionLabel.Name = "DescriptionLabel";
            this.DescriptionLabel.Size = new System.Drawing.Size(268, 62);
            this.DescriptionLabel.TabIndex = 3;
            this.DescriptionLabel.Text = "Description";
            // 
            // PasswordTextBox
            // 
            this.PasswordTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.PasswordTextBox.Location = new System.Drawing.Point(23, 113);
            this.PasswordTextBox.MaxLength = 100;
            this.PasswordTextBox.Name = "PasswordTextBox";
            this.PasswordTextBox.Size = new System.Drawing.Size(176, 20);
            this.PasswordTextBox.TabIndex = 4;
            this.PasswordTextBox.UseSystemPasswordChar = true;
            this.PasswordTextBox.TextChanged += new System.EventHandler(this.PasswordTextBox_TextChanged);
            // 
            // RepeatPasswordTextBox
            // 
            this.RepeatPasswordTextBox.Location = new System.Drawing.Point(23, 155);
            this.RepeatPasswordTextBox.MaxLength = 100;
            this.RepeatPasswordTextBox.Name = "RepeatPasswordTextBox";
            this.RepeatPasswordTextBox.Size = new System.Drawing.Size(176, 20);
            this.RepeatPasswordTextBox.TabIndex = 5;
            this.RepeatPasswordTextBox.UseSystemPasswordChar = true;
            this.RepeatPasswordTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.RepeatPasswordTextBox_KeyUp);
            // 
            // OKButton
            // 
            this.OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.OKButton.Cursor = Cursors.Hand;            
            this.OKButton.Location = new System.Drawing.Point(223, 129);
            this.OKButton.Margin = new System.Windows.Forms.Padding(1);
            this.OKButton.Name = "OKButton";
            this.OKButton.Padding = new System.Windows.Forms.Padding(2);
            this.OKButton.Size = new System.Drawing.Size(64, 45);
            this.OKButton.TabIndex = 6;
            this.OKButton.Text = "OK";
            this.OKButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.OKButton.ToolTipExtender.ToolTipText = "ribbonButton1";
            this.OKButton.ToolTipExtender.ToolTipTitle = "ribbonButton1";
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // InsertPasswordHereLabel
            // 
            this.InsertPasswordHereLabel.AutoSize = true;
            this.InsertPasswordHereLabel.ForeColor = System.Drawing.Color.White;
            this.InsertPasswordHereLabel.Location = new System.Drawing.Point(20, 97);
            this.InsertPasswordHereLabel.Name = "InsertPasswordHereLabel";
            this.InsertPasswordHereLabel.Size = new System.Drawing.Size(108, 13);
            this.InsertPasswordHereLabel.TabIndex = 7;
            this.InsertPasswordHereLabel.Text = "Insert password here:";
            // 
            // RepeatPasswordLabel
            // 
            this.RepeatPasswordLabel.AutoSize = true;
            this.RepeatPasswordLabel.ForeColor = System.Drawing.Color.White;
            this.RepeatPasswordLabel.Location = new System.Drawing.Point(20, 139);
            this.RepeatPasswordLabel.Name = "RepeatPasswordLabel";
            this.RepeatPasswordLabel.Size = new System.Drawing.Size(93, 13);
            this.RepeatPasswordLabel.TabIndex = 8;
            this.RepeatPasswordLabel.Text = "Repeat password:";
            // 
            // PlaintextCheckbox
            // 
            this.PlaintextCheckbox.AutoSize = true;
            this.PlaintextCheckbox.ForeColor = System.Drawing.Color.White;
            this.PlaintextCheckbox.Location = new System.Drawing.Point(223, 108);
            this.PlaintextCheckbox.Name = "PlaintextCheckbox";
            this.PlaintextCheckbox.Size = new System.Drawing.Size(66, 17);
            this.PlaintextCheckbox.TabIndex = 9;
            this.PlaintextCheckbox.Text = "Plaintext";
            this.PlaintextCheckbox.UseVisualStyleBackColor = true;
            this.PlaintextCheckbox.CheckedChanged += new System.EventHandler(this.PlaintextCheckbox_CheckedChanged);
            // 
            // FormProtection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(306, 193);
            this.Controls.Add(this.PlaintextCheckbox);
            this.Controls.Add(this.RepeatPasswordLabel);
            this.Controls.Add(this.InsertPasswordHereLabel);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.RepeatPasswordTextBox);
            this.Controls.Add(this.PasswordTextBox);
            this.Controls.Add(this.DescriptionLabel);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(306, 193);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(306, 153);
            this.Name = "FormProtection";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "FormProtection";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FormProtection_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormProtection_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
        
	    #region Properties

        /// <summary>
        /// Created on first use from the app display name, so _frame must already be set, which the
        /// constructor taking a frame guarantees.
        /// </summary>
        private AppProtection AppProtection
	    {
	        get
	        {
                if (this._appProtection == null)
                {
                    this._appProtection = new AppProtection(this._frame.AppSettings.AppDisplayName);	                
                }
                return this._appProtection;
	        }
	    }
	    #endregion

        #region Constructor
        private FormProtection()
		{
            InitializeComponent();
		}

        /// <summary>
        /// Initializes a new instance of the FormProtection class
        /// </summary>
        public FormProtection(Frame frame)
            : this()
        {
            if (frame == null)
            {
                throw new ArgumentNullException("frame");                
            }

            this._frame = frame;
            // A culture change rewrites the texts through SetCultureTexts, which also resets the
            // OK button label to Close.
            this._frame.CultureChanged += SetCultureTexts;
        }
        #endregion

        #region Events
        private void FormProtection_Load(object sender, EventArgs e)
        {
            base.ColorScheme = ThemeManager.ColorScheme;
            this.ForeColor = ThemeManager.ColorSettings.HeaderTextColor;
            this.DescriptionLabel.ForeColor = ThemeManager.ColorSettings.HeaderTextColor;
            this.InsertPasswordHereLabel.ForeColor = ThemeManager.ColorSettings.HeaderTextColor;
            this.RepeatPasswordLabel.ForeColor = ThemeManager.ColorSettings.HeaderTextColor;
            this.PlaintextCheckbox.ForeColor = ThemeManager.ColorSettings.HeaderTextColor;

            // Check mode uses MinimumSize, 40 pixels shorter than MaximumSize (306x153 against
            // 306x193), with the repeat controls hidden.
            this.Size = (this._changePassword ? this.MaximumSize : this.MinimumSize);
            this.RepeatPasswordLabel.Visible = this._changePassword;
            this.RepeatPasswordTextBox.Visible = this._changePassword;
            this.PlaintextCheckbox.Visible = this._changePassword;
            
            // The repeat box always holds the stored password. When only checking, it is hidden.
            this.PasswordTextBox.Text = (this._changePassword ? this.AppProtection.Password : null);
            this.RepeatPasswordTextBox.Text = this.AppProtection.Password;
            
            // On a first start both boxes begin empty, so they match and protection can be left
            // off.
            if (this._frame.UserSettings.IsFirstStart)
            {
                // Clear Passwords if it is first start
                PasswordTextBox.Text = null;
                RepeatPasswordTextBox.Text = null;
            }

            // Typing in the password box runs the same check as the repeat box, so when setting a
            // password OK is enabled only while both boxes match.
            this.PasswordTextBox.KeyUp += RepeatPasswordTextBox_KeyUp;
            // Runs last so that the Close label it puts on the OK button is the starting state in
            // both modes.
            this.SetCultureTexts(sender, e);
       }

        private void OKButton_Click(object sender, System.EventArgs e)
        {
            // While the button reads Close, a click leaves the stored password and
            // _passwordCorrect unchanged.
            if (this.OKButton.Text.Equals(Resources.strings.Close))
            {
                this.Close();
                return;
            }

            this.errorProvider1.Clear();                
            
            if (this._changePassword)
            {
                // Test passwords
                if (!PasswordTextBox.Text.Equals(RepeatPasswordTextBox.Text))
                {
                    // Password's are not equal
                    this.errorProvider1.SetError(this.RepeatPasswordTextBox, Resources.strings.PasswordIsNotEquals);
                    return;
                }

                // An empty new password turns protection off and any other value turns it on. For
                // example, two empty boxes store an empty password with UseApplicationProtection
                // false.
                this._frame.UserSettings.UseApplicationProtection = !string.IsNullOrEmpty(PasswordTextBox.Text);
                this.AppProtection.Password = PasswordTextBox.Text;
                this.AppProtection.Serialize();

                // Change is valid
                this._passwordCorrect = true;
                this.Close();
                return;
            }
            
            // Check mode: the typed text must equal the stored password exactly under an ordinal,
            // case-sensitive comparison.
            if (PasswordTextBox.Text.Equals(this.AppProtection.Password))
            {
                // Password is correct
                this._passwordCorrect = true;
                this.Close();
                return;
            }
            
            // Incorrect password
            this.errorProvider1.SetError(this.PasswordTextBox, Resources.strings.InvalidPassword);
        }

        private void RepeatPasswordTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            // In set mode OK is enabled only while both boxes match; when they differ, the button
            // is disabled and labelled Close.
            if (this._changePassword)
            {
                this.OKButton.Enabled = this.PasswordTextBox.Text.Equals(this.RepeatPasswordTextBox.Text);
                this.OKButton.Text = this.OKButton.Enabled ? Resources.strings.OK : Resources.strings.Close;
            }
            
            // Enter submits from either box, because Load also hooks this handler to the password
            // box.
            if (e.KeyCode == Keys.Enter || e.KeyData == Keys.Return)
            {
                this.OKButton_Click(sender, e);
            }
        }
        
        private void FormProtection_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A first start with an empty password box closes as a success and leaves protection
            // unset.
            if (this._frame.UserSettings.IsFirstStart && string.IsNullOrEmpty(this.PasswordTextBox.Text))
            {
                // Password can stay empty, if it is first start
                this._passwordCorrect = true;
                return;
            }

            // A first start with typed text that was never accepted blocks closing, so the user
            // must confirm matching boxes or clear the text.
            if (this._frame.UserSettings.IsFirstStart
                && !string.IsNullOrEmpty(this.PasswordTextBox.Text) 
                && !this._passwordCorrect)
            {
                this.errorProvider1.SetError(this.PasswordTextBox, Resources.strings.PasswordIsNotEquals);
                e.Cancel = true;
            }
        }

        private void PlaintextCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            this.PasswordTextBox.UseSystemPasswordChar = !this.PlaintextCheckbox.Checked;
            this.RepeatPasswordTextBox.UseSystemPasswordChar = !this.PlaintextCheckbox.Checked;
        }

        private void PasswordTextBox_TextChanged(object sender, EventArgs e)
        {
            // Close is shown when nothing would change: an empty box on a first start, or in set
            // mode a value equal to the stored password. Any other text shows OK.
            if ((this._frame.UserSettings.IsFirstStart && this.PasswordTextBox.Text.Length == 0)
                || (this._changePassword && this.PasswordTextBox.Text.Equals(this.AppProtection.Password)))
            {
                this.OKButton.Text = Resources.strings.Close;
                return;
            }

            this.OKButton.Text = Resources.strings.OK;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Shows an AppProtectionForm and returns if the user has enterd the correct password or 
        /// changed the password correctly
        /// </summary>
        /// <param name="owner">The owner window</param>
        /// <param name="changePassword">True to set a new password</param>
        public bool ShowDialog(IWin32Window owner, bool changePassword)
        {
            this.Opacity = 0;
            // A first start always uses set mode, whatever the caller passes.
            this._changePassword = changePassword || this._frame.UserSettings.IsFirstStart;            
            this._frame.FormSlider.StartFormSlider(this,true);
            // Blocks until the dialog closes; by then OKButton_Click or FormClosing has set
            // _passwordCorrect.
            this.ShowDialog(owner);

            return this._passwordCorrect;
        }

        private void SetCultureTexts(object sender, EventArgs e)
        {
            this.DescriptionLabel.Text = this._frame.UserSettings.IsFirstStart ? Resources.strings.DescriptionFormProtectionFirst : Resources.strings.DescriptionFormProtection;
            this.Text = Resources.strings.AppProtection;
            this.InsertPasswordHereLabel.Text = this._frame.UserSettings.IsFirstStart ? Resources.strings.PasswordRequiredFirst : Resources.strings.PasswordRequired;
            this.RepeatPasswordLabel.Text = Resources.strings.RepeatPassword;
            this.PlaintextCheckbox.Text = Resources.strings.Plaintext;
            this.OKButton.Text = Resources.strings.Close;
        }
		#endregion

    }
}
