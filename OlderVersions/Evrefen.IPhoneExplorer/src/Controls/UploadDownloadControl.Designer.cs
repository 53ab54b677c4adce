namespace Evrefen.IPhoneExplorer.Controls
{
  partial class UploadDownloadControl
  {
    /// <summary>
    /// Variable nécessaire au concepteur.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Nettoyage des ressources utilisées.
    /// </summary>
    /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Code généré par le Concepteur de composants

    /// <summary> 
    /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
    /// le contenu de cette méthode avec l'éditeur de code.
    /// </summary>
    private void InitializeComponent()
    {
      this.StatusProgressBar = new System.Windows.Forms.ProgressBar();
      this.FileNameLabel = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // StatusProgressBar
      // 
      this.StatusProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
      | System.Windows.Forms.AnchorStyles.Right)));
      this.StatusProgressBar.Location = new System.Drawing.Point(10, 13);
      this.StatusProgressBar.Name = "StatusProgressBar";
      this.StatusProgressBar.Size = new System.Drawing.Size(714, 23);
      this.StatusProgressBar.TabIndex = 5;
      // 
      // FileNameLabel
      // 
      this.FileNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
      | System.Windows.Forms.AnchorStyles.Right)));
      this.FileNameLabel.AutoEllipsis = true;
      this.FileNameLabel.ForeColor = System.Drawing.Color.White;
      this.FileNameLabel.Location = new System.Drawing.Point(10, -1);
      this.FileNameLabel.Name = "FileNameLabel";
      this.FileNameLabel.Size = new System.Drawing.Size(714, 13);
      this.FileNameLabel.TabIndex = 4;
      this.FileNameLabel.Text = "File name";
      // 
      // UploadDownloadControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.StatusProgressBar);
      this.Controls.Add(this.FileNameLabel);
      this.DoubleBuffered = true;
      this.Name = "UploadDownloadControl";
      this.Size = new System.Drawing.Size(730, 40);
      this.ResumeLayout(false);
    }
    #endregion

    private System.Windows.Forms.ProgressBar StatusProgressBar;
    private System.Windows.Forms.Label FileNameLabel;
  }
}
