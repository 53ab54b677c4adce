/*
 * Shows a modal dialog that asks for the current and a new password and returns both with a cancel
 * flag. ShowDialog resets the text boxes and _applyed, runs the base modal loop, then builds a
 * ChangePassword from the two texts and the negated flag. The Apply and Cancel handlers only set
 * the flag and close. Buttons and labels take localized texts from Frame_CultureChanged, which the
 * frame constructor also subscribes to the frame's CultureChanged event.
 */
namespace Evrefen.IDeviceManager.Forms
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Evrefen.Controls.Forms;
	using Controls = Evrefen.Controls;

	public class ChangePasswordForm : FormGlass
	{
		/// <summary>
		/// True only after Apply was clicked during the current showing, and read by ShowDialog
		/// once the modal loop returns; closing from the title bar keeps the false set at the start
		/// of ShowDialog.
		/// </summary>
		private bool _applyed;
		private IContainer components;
		private TextBox CurrentPasswordTextbox;
		private TextBox NewPasswordTextbox;
		private Label CurrentPasswordLabel;
		private Label NewPasswordLabel;
		private Controls.GlassButton ApplyButton;
		private Controls.GlassButton CancelDialogButton;

		public ChangePasswordForm()
		{
			this.InitializeComponent();
			// Sets the localized texts once. This constructor does not follow later culture
			// changes.
			this.Frame_CultureChanged(null, null);
		}

		public ChangePasswordForm(Frame frame)
		{
			this.InitializeComponent();
			// With a null frame the texts are set once, as in the parameterless constructor.
			if (frame != null)
				frame.CultureChanged += this.Frame_CultureChanged;

			this.Frame_CultureChanged(null, null);
		}

		/// <summary>
		/// Ignores sender and e, so the constructors can call it directly with nulls.
		/// </summary>
		private void Frame_CultureChanged(object sender, EventArgs e)
		{
			this.CancelDialogButton.Text = Resources.Strings.Cancel;
			this.ApplyButton.Text = Resources.Strings.Apply;
			this.CurrentPasswordLabel.Text = Resources.Strings.CurrentPassword;
			this.NewPasswordLabel.Text = Resources.Strings.NewPassword;
		}

		private void ApplyButton_Click(object sender, EventArgs e)
		{
			// Escape clicks CancelDialogButton through CancelButton, which stores false.
			this._applyed = true;
			this.Close();
		}

		private void CancelDialogButton_Click(object sender, EventArgs e)
		{
			this._applyed = false;
			this.Close();
		}

		/// <summary>
		/// Hides Form.ShowDialog. A call made through a Form reference reaches the base method
		/// instead.
		/// </summary>
		public new ChangePassword ShowDialog(IWin32Window owner)
		{
			// Clears any entries from an earlier showing.
			this.CurrentPasswordTextbox.Text = null;
			this.NewPasswordTextbox.Text = null;
			this._applyed = false;

			// The DialogResult is discarded, because the outcome comes from _applyed.
			base.ShowDialog(owner);

			// Both texts are returned even when cancelled, so callers must check DialogCancelled.
			return new ChangePassword
			{
				CurrentPassword = this.CurrentPasswordTextbox.Text,
				NewPassword = this.NewPasswordTextbox.Text,
				DialogCancelled = !this._applyed
			};
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
				this.components.Dispose();

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.CurrentPasswordTextbox = new TextBox();
			this.NewPasswordTextbox = new TextBox();
			this.CurrentPasswordLabel = new Label();
			this.NewPasswordLabel = new Label();
			this.ApplyButton = new Controls.GlassButton();
			this.CancelDialogButton = new Controls.GlassButton();
			this.SuspendLayout();
			// 
			// CurrentPasswordTextbox
			// 
			this.CurrentPasswordTextbox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.CurrentPasswordTextbox.Location = new System.Drawing.Point(7, 52);
			this.CurrentPasswordTextbox.Name = "CurrentPasswordTextbox";
			this.CurrentPasswordTextbox.Size = new System.Drawing.Size(282, 20);
			this.CurrentPasswordTextbox.TabIndex = 0;
			this.CurrentPasswordTextbox.UseSystemPasswordChar = true;
			// 
			// NewPasswordTextbox
			// 
			this.NewPasswordTextbox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.NewPasswordTextbox.Location = new System.Drawing.Point(7, 95);
			this.NewPasswordTextbox.Name = "NewPasswordTextbox";
			this.NewPasswordTextbox.Size = new System.Drawing.Size(282, 20);
			this.NewPasswordTextbox.TabIndex = 1;
			this.NewPasswordTextbox.UseSystemPasswordChar = true;
			this.NewPasswordTextbox.WordWrap = false;
			// 
			// CurrentPasswordLabel
			// 
			this.CurrentPasswordLabel.AutoSize = true;
			this.CurrentPasswordLabel.ForeColor = System.Drawing.Color.White;
			this.CurrentPasswordLabel.Location = new System.Drawing.Point(7, 36);
			this.CurrentPasswordLabel.Name = "CurrentPasswordLabel";
			this.CurrentPasswordLabel.Size = new System.Drawing.Size(89, 13);
			this.CurrentPasswordLabel.TabIndex = 2;
			this.CurrentPasswordLabel.Text = "Current password";
			// 
			// NewPasswordLabel
			// 
			this.NewPasswordLabel.AutoSize = true;
			this.NewPasswordLabel.ForeColor = System.Drawing.Color.White;
			this.NewPasswordLabel.Location = new System.Drawing.Point(7, 79);
			this.NewPasswordLabel.Name = "NewPasswordLabel";
			this.NewPasswordLabel.Size = new System.Drawing.Size(77, 13);
			this.NewPasswordLabel.TabIndex = 3;
			this.NewPasswordLabel.Text = "New password";
			// 
			// ApplyButton
			// 
			this.ApplyButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.ApplyButton.Location = new System.Drawing.Point(187, 123);
			this.ApplyButton.Name = "ApplyButton";
			this.ApplyButton.Size = new System.Drawing.Size(102, 28);
			this.ApplyButton.TabIndex = 5;
			this.ApplyButton.Text = "Apply";
			this.ApplyButton.Click += this.ApplyButton_Click;
			// 
			// CancelDialogButton
			// 
			this.CancelDialogButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.CancelDialogButton.DialogResult = DialogResult.Cancel;
			this.CancelDialogButton.Location = new System.Drawing.Point(79, 123);
			this.CancelDialogButton.Name = "CancelDialogButton";
			this.CancelDialogButton.Size = new System.Drawing.Size(102, 28);
			this.CancelDialogButton.TabIndex = 6;
			this.CancelDialogButton.Text = "Cancel";
			this.CancelDialogButton.Click += this.CancelDialogButton_Click;
			// 
			// ChangePasswordForm
			// 
			this.AcceptButton = this.ApplyButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.CancelDialogButton;
			this.ClientSize = new System.Drawing.Size(297, 158);
			this.Controls.Add(this.ApplyButton);
			this.Controls.Add(this.CancelDialogButton);
			this.Controls.Add(this.NewPasswordLabel);
			this.Controls.Add(this.CurrentPasswordLabel);
			this.Controls.Add(this.NewPasswordTextbox);
			this.Controls.Add(this.CurrentPasswordTextbox);
			this.Cursor = Cursors.SizeNWSE;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ChangePasswordForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Change Password";
			this.TopMost = true;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}

	/// <summary>
	/// Carries the dialog's result; DialogCancelled is true whenever the dialog closed without
	/// Apply.
	/// </summary>
	public class ChangePassword
	{
		public string CurrentPassword { get; set; }
		public string NewPassword { get; set; }
		public bool DialogCancelled { get; set; }
	}
}
