using Evrefen.Controls;

namespace Evrefen.SystemControl.Controls
{
  partial class RestoreControl
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.RestoreHeader = new Evrefen.Controls.Caption();
      this.InformationPanel = new Evrefen.Controls.BorderPanel();
      this.CancelButton = new Evrefen.Controls.GlassButton();
      this.BackButton = new Evrefen.Controls.GlassButton();
      this.StartRestoreButton = new Evrefen.Controls.GlassButton();
      this.InformationPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // RestoreHeader
      // 
      this.RestoreHeader.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.RestoreHeader.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
      this.RestoreHeader.HeaderStyle = ((Evrefen.Controls.CaptionHeaderStyle)(0));
      this.RestoreHeader.Location = new System.Drawing.Point(4, 5);
      this.RestoreHeader.Name = "RestoreHeader";
      this.RestoreHeader.Size = new System.Drawing.Size(716, 22);
      this.RestoreHeader.TabIndex = 11;
      this.RestoreHeader.Text = "Restore files and folders";
      // 
      // InformationPanel
      // 
      this.InformationPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.InformationPanel.BackColor = System.Drawing.Color.WhiteSmoke;
      this.InformationPanel.BottomBorderSize = 1;
      this.InformationPanel.Controls.Add(this.CancelButton);
      this.InformationPanel.Controls.Add(this.BackButton);
      this.InformationPanel.Controls.Add(this.StartRestoreButton);
      this.InformationPanel.LeftBorderSize = 1;
      this.InformationPanel.Location = new System.Drawing.Point(4, 28);
      this.InformationPanel.Name = "InformationPanel";
      this.InformationPanel.RightBorderSize = 1;
      this.InformationPanel.Size = new System.Drawing.Size(716, 458);
      this.InformationPanel.TabIndex = 12;
      this.InformationPanel.TopBorderSize = 1;
      // 
      // CancelButton
      // 
      this.CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.CancelButton.Cursor = System.Windows.Forms.Cursors.Hand;
      this.CancelButton.Enabled = false;
      this.CancelButton.Location = new System.Drawing.Point(617, 396);
      this.CancelButton.Name = "CancelButton";
      this.CancelButton.ShowSpecialSymbol = true;
      this.CancelButton.Size = new System.Drawing.Size(86, 55);
      this.CancelButton.SpecialSymbol = Evrefen.Controls.GlassButton.SpecialSymbols.Failure;
      this.CancelButton.TabIndex = 87;
      this.CancelButton.Text = "Cancel";
      this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
      // 
      // BackButton
      // 
      this.BackButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.BackButton.Cursor = System.Windows.Forms.Cursors.Hand;
      this.BackButton.Location = new System.Drawing.Point(13, 396);
      this.BackButton.Name = "BackButton";
      this.BackButton.Size = new System.Drawing.Size(86, 55);
      this.BackButton.TabIndex = 86;
      this.BackButton.Text = "< Back";
      this.BackButton.Click += new System.EventHandler(this.BackButton_Click);
      // 
      // StartRestoreButton
      // 
      this.StartRestoreButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.StartRestoreButton.Cursor = System.Windows.Forms.Cursors.Hand;
      this.StartRestoreButton.Enabled = false;
      this.StartRestoreButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.StartRestoreButton.Location = new System.Drawing.Point(105, 396);
      this.StartRestoreButton.Name = "StartRestoreButton";
      this.StartRestoreButton.Size = new System.Drawing.Size(505, 55);
      this.StartRestoreButton.TabIndex = 63;
      this.StartRestoreButton.Tag = "";
      this.StartRestoreButton.Text = "Start restore";
      this.StartRestoreButton.UseCompatibleTextRendering = true;
      this.StartRestoreButton.Click += new System.EventHandler(this.StartRestoreButton_Click);
      // 
      // RestoreControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.RestoreHeader);
      this.Controls.Add(this.InformationPanel);
      this.Name = "RestoreControl";
      this.Size = new System.Drawing.Size(725, 491);
      this.Load += new System.EventHandler(this.RestoreControl_Load);
      this.InformationPanel.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion

    private Evrefen.Controls.Caption RestoreHeader;
    private Evrefen.Controls.BorderPanel InformationPanel;
    private Evrefen.Controls.GlassButton StartRestoreButton;
    private Evrefen.Controls.GlassButton CancelButton;
    private Evrefen.Controls.GlassButton BackButton;

  }
}
