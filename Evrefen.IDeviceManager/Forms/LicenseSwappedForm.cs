/*
 * Shows a notice that the license key changed, with the frame's key in a read-only box. The form
 * starts transparent, and ShowDialog hands it to the frame's FormSlider with true before entering
 * the modal loop. A close with reason None is cancelled and handed to FormSlider with false.
 * Description and hint texts follow the frame's CultureChanged event.
 */
namespace Evrefen.IDeviceManager.Forms
{
	using System.ComponentModel;
	using System.Windows.Forms;
	using Evrefen.Controls.Forms;
	using Controls = Evrefen.Controls;

	public class LicenseSwappedForm : FormGlass
	{
		private readonly Frame _frame;
		private IContainer components;
		private Controls.GlassButton OKButton;
		private PictureBox pictureBox1;
		private Label DescriptionLabel;
		private TextBox LicenseKeyTextbox;
		private Controls.Divider divider1;
		private Label HintLabel;

		public LicenseSwappedForm()
		{
			this.InitializeComponent();
			// Starts transparent. ShowDialog calls StartFormSlider with true before showing.
			this.Opacity = 0;

			// Clears the designer placeholder key, so a form built without a frame shows an empty
			// box.
			this.LicenseKeyTextbox.Text = null;
		}

		public LicenseSwappedForm(Frame frame)
			: this()
		{
			// Only this constructor sets _frame, which ShowDialog and FormClosing dereference.
			this._frame = frame;
			this._frame.CultureChanged += (sender, args) => this.SetCultureTexts();
			this.SetCultureTexts();

			// Read once here, so later changes to LicenseChecker.LicenseKey do not reach an open
			// form.
			this.LicenseKeyTextbox.Text = this._frame.LicenseChecker.LicenseKey;
		}

		private void SetCultureTexts()
		{
			this.DescriptionLabel.Text = Resources.Strings.LicenseSwappedDescription;
			this.HintLabel.Text = Resources.Strings.LicenseSwappedDescriptionHint;
		}

		private void LicenseSwappedForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Only CloseReason.None closes are cancelled and handed to StartFormSlider with false.
			// Every other reason closes at once.
			if (e.CloseReason != CloseReason.None)
				return;

			e.Cancel = true;
			this._frame.FormSlider.StartFormSlider(this, false);
		}

		/// <summary>
		/// Hides Form.ShowDialog, so a call through a Form reference skips StartFormSlider.
		/// </summary>
		public new void ShowDialog(IWin32Window window)
		{
			this._frame.FormSlider.StartFormSlider(this, true);
			base.ShowDialog(window);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
				this.components.Dispose();

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.OKButton = new Controls.GlassButton();
			this.pictureBox1 = new PictureBox();
			this.DescriptionLabel = new Label();
			this.LicenseKeyTextbox = new TextBox();
			this.divider1 = new Controls.Divider();
			this.HintLabel = new Label();
			((ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// OKButton
			// 
			this.OKButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.OKButton.DialogResult = DialogResult.Cancel;
			this.OKButton.Location = new System.Drawing.Point(179, 184);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(96, 30);
			this.OKButton.TabIndex = 0;
			this.OKButton.Text = "OK";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = Properties.Resources.Smiley_Happy_48;
			this.pictureBox1.Location = new System.Drawing.Point(14, 35);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(48, 48);
			this.pictureBox1.TabIndex = 1;
			this.pictureBox1.TabStop = false;
			// 
			// DescriptionLabel
			// 
			this.DescriptionLabel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.DescriptionLabel.Cursor = Cursors.Default;
			this.DescriptionLabel.ForeColor = System.Drawing.Color.White;
			this.DescriptionLabel.Location = new System.Drawing.Point(68, 35);
			this.DescriptionLabel.Name = "DescriptionLabel";
			this.DescriptionLabel.Size = new System.Drawing.Size(369, 74);
			this.DescriptionLabel.TabIndex = 2;
			this.DescriptionLabel.Text = "Your license key has been updated.";
			// 
			// LicenseKeyTextbox
			// 
			this.LicenseKeyTextbox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.LicenseKeyTextbox.BackColor = System.Drawing.SystemColors.Control;
			this.LicenseKeyTextbox.BorderStyle = BorderStyle.FixedSingle;
			this.LicenseKeyTextbox.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.LicenseKeyTextbox.ForeColor = System.Drawing.Color.FromArgb(48, 48, 48);
			this.LicenseKeyTextbox.Location = new System.Drawing.Point(75, 154);
			this.LicenseKeyTextbox.Name = "LicenseKeyTextbox";
			this.LicenseKeyTextbox.ReadOnly = true;
			this.LicenseKeyTextbox.Size = new System.Drawing.Size(300, 24);
			this.LicenseKeyTextbox.TabIndex = 4;
			this.LicenseKeyTextbox.Text = "ABCDE-FGHIJ-";
			this.LicenseKeyTextbox.TextAlign = HorizontalAlignment.Center;
			// 
			// divider1
			// 
			this.divider1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.divider1.DirectionX = Evrefen.Controls.Direction.Horizontal;
			this.divider1.Location = new System.Drawing.Point(15, 133);
			this.divider1.Name = "divider1";
			this.divider1.PointColor = System.Drawing.Color.DarkGray;
			this.divider1.PointSize = new System.Drawing.Size(3, 3);
			this.divider1.ShadowColor = System.Drawing.Color.FromArgb(83, 83, 83);
			this.divider1.ShadowSize = new System.Drawing.Size(5, 5);
			this.divider1.Size = new System.Drawing.Size(423, 15);
			this.divider1.SpacingSize = new System.Drawing.Size(2, 2);
			this.divider1.TabIndex = 5;
			// 
			// HintLabel
			// 
			this.HintLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.HintLabel.AutoSize = true;
			this.HintLabel.ForeColor = System.Drawing.Color.Tomato;
			this.HintLabel.Location = new System.Drawing.Point(68, 117);
			this.HintLabel.Name = "HintLabel";
			this.HintLabel.Size = new System.Drawing.Size(40, 13);
			this.HintLabel.TabIndex = 6;
			this.HintLabel.Text = "Swapp";
			// 
			// LicenseSwappedForm
			// 
			this.AcceptButton = this.OKButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.OKButton;
			this.ClientSize = new System.Drawing.Size(454, 229);
			this.ControlBox = false;
			this.Controls.Add(this.HintLabel);
			this.Controls.Add(this.divider1);
			this.Controls.Add(this.LicenseKeyTextbox);
			this.Controls.Add(this.DescriptionLabel);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.OKButton);
			this.Cursor = Cursors.SizeNWSE;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LicenseSwappedForm";
			this.Opacity = 0.9D;
			this.ShowIcon = false;
			this.Text = "License key updated";
			this.TopMost = true;
			this.FormClosing += this.LicenseSwappedForm_FormClosing;
			((ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
