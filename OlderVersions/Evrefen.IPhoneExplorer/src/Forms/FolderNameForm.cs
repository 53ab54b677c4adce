/*
 * Modal dialog that asks for a folder name. ShowDialog puts a starting value in the text box,
 * clears the cancelled flag, blocks until a button handler closes the form, then returns the box
 * text or null. Only the Cancel handler sets the flag; OK, which is also the AcceptButton, just
 * closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Evrefen.IPhoneExplorer.Resources;
using Evrefen.Controls;
using Evrefen.Controls.Forms;
using Evrefen.Controls.Forms.Themes;

namespace Evrefen.IPhoneExplorer.Forms
{
	public class FolderNameForm : FormGlass
	{
		private System.ComponentModel.IContainer components;
		private GlassButton CancelButton;
        private Label NewFolderLabel;
		private TextBox NewFolderNameTextBox;
		private GlassButton OKButton;
		/// <summary>
		/// Reset on every ShowDialog call, so reusing the form does not carry over an earlier
		/// cancel.
		/// </summary>
		private bool cancelled;

		public FolderNameForm()
			: base()
		{
			this.InitializeComponent();

			// Replaces the designer placeholder texts, such as "OKButton", with the localized
			// strings.
			this.OKButton.Text = Strings.OK;
			this.CancelButton.Text = Strings.Cancel;
            this.NewFolderLabel.Text = Strings.NewFolderName;
		}

		/// <summary>
		/// Returns the text box contents after the dialog closes, or null when Cancel was clicked;
		/// callers tell a cancel apart by checking for null.
		/// </summary>
		public string ShowDialog(IWin32Window owner, string textValue)
		{
			this.NewFolderNameTextBox.Text = textValue;
			this.cancelled = false;
			base.ShowDialog(owner);

			// For example, opening with "New Folder", typing "Photos" and clicking OK returns
			// "Photos"; clicking Cancel returns null.
			return this.cancelled ? null : this.NewFolderNameTextBox.Text;
		}

		private void OKButton_Click(object sender, EventArgs e)
		{
			// The box is left unchanged, so ShowDialog returns what the user typed.
			this.Close();
		}

		private void CancelButton_Click(object sender, EventArgs e)
		{
			// Marked as cancelled so that ShowDialog returns null and the caller can tell the
			// dialog was cancelled.
			this.cancelled = true;
			this.NewFolderNameTextBox.Text = null;
			this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so the null check is needed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.CancelButton = new Evrefen.Controls.GlassButton();
            this.NewFolderLabel = new System.Windows.Forms.Label();
            this.NewFolderNameTextBox = new System.Windows.Forms.TextBox();
            this.OKButton = new Evrefen.Controls.GlassButton();
            this.SuspendLayout();
            // 
            // CancelButton
            // 
            this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelButton.Location = new System.Drawing.Point(249, 71);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(75, 23);
            this.CancelButton.TabIndex = 2;
            this.CancelButton.Text = "Cancel";
            this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // NewFolderLabel
            // 
            this.NewFolderLabel.AutoSize = true;
            this.NewFolderLabel.ForeColor = System.Drawing.Color.White;
            this.NewFolderLabel.Location = new System.Drawing.Point(10, 19);
            this.NewFolderLabel.Name = "NewFolderLabel";
            this.NewFolderLabel.Size = new System.Drawing.Size(87, 13);
            this.NewFolderLabel.TabIndex = 1;
            this.NewFolderLabel.Text = "New folder name";
            // 
            // NewFolderNameTextBox
            // 
            this.NewFolderNameTextBox.Location = new System.Drawing.Point(13, 35);
            this.NewFolderNameTextBox.Name = "NewFolderNameTextBox";
            this.NewFolderNameTextBox.Size = new System.Drawing.Size(311, 20);
            this.NewFolderNameTextBox.TabIndex = 0;
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(166, 71);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 1;
            this.OKButton.Text = "OKButton";
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // FolderNameForm
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(332, 101);
            this.ColorScheme = Evrefen.Controls.Forms.Themes.ColorScheme.VistaGrey;
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.NewFolderNameTextBox);
            this.Controls.Add(this.NewFolderLabel);
            this.Controls.Add(this.CancelButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FolderNameForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();

        }
	}
}
