using Evrefen.Common;
using Evrefen.Common.IconHelper;
using Evrefen.Controls.Forms;
using Evrefen.Controls;
using Evrefen.SysBackup.Resources;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Evrefen.SysBackup.Forms
{
    partial class FormConfirmOverwrite
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Label TargetPathLabel;
        private PictureBox SourcePictureBox;
        private PictureBox TargetPictureBox;
        private Label SourceLastChangedLabel;
        private Label SourceSizeLabel;
        private Label TargetLastChangedLabel;
        private Label TargetSizeLabel;
        private Label SourceTextLabel;
        private Label TargetTextLabel;
        private GlassButton NoAllButton;
        private GlassButton NoButton;
        private GlassButton YesAllButton;
        private GlassButton YesButton;
        private PictureBox QuestionPictureBox;
        private Label ConfirmTextLabel;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormConfirmOverwrite));
            this.TargetPathLabel = new System.Windows.Forms.Label();
            this.SourcePictureBox = new System.Windows.Forms.PictureBox();
            this.TargetPictureBox = new System.Windows.Forms.PictureBox();
            this.SourceLastChangedLabel = new System.Windows.Forms.Label();
            this.SourceSizeLabel = new System.Windows.Forms.Label();
            this.TargetLastChangedLabel = new System.Windows.Forms.Label();
            this.TargetSizeLabel = new System.Windows.Forms.Label();
            this.SourceTextLabel = new System.Windows.Forms.Label();
            this.TargetTextLabel = new System.Windows.Forms.Label();
            this.NoAllButton = new Evrefen.Controls.GlassButton();
            this.NoButton = new Evrefen.Controls.GlassButton();
            this.YesAllButton = new Evrefen.Controls.GlassButton();
            this.YesButton = new Evrefen.Controls.GlassButton();
            this.QuestionPictureBox = new System.Windows.Forms.PictureBox();
            this.ConfirmTextLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.SourcePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TargetPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.QuestionPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // TargetPathLabel
            // 
            this.TargetPathLabel.ForeColor = System.Drawing.Color.White;
            this.TargetPathLabel.Location = new System.Drawing.Point(71, 44);
            this.TargetPathLabel.Name = "TargetPathLabel";
            this.TargetPathLabel.Size = new System.Drawing.Size(352, 32);
            this.TargetPathLabel.TabIndex = 29;
            this.TargetPathLabel.Text = "label1";
            // 
            // SourcePictureBox
            // 
            this.SourcePictureBox.Location = new System.Drawing.Point(71, 148);
            this.SourcePictureBox.Name = "SourcePictureBox";
            this.SourcePictureBox.Size = new System.Drawing.Size(32, 32);
            this.SourcePictureBox.TabIndex = 28;
            this.SourcePictureBox.TabStop = false;
            // 
            // TargetPictureBox
            // 
            this.TargetPictureBox.Location = new System.Drawing.Point(71, 92);
            this.TargetPictureBox.Name = "TargetPictureBox";
            this.TargetPictureBox.Size = new System.Drawing.Size(32, 32);
            this.TargetPictureBox.TabIndex = 27;
            this.TargetPictureBox.TabStop = false;
            // 
            // SourceLastChangedLabel
            // 
            this.SourceLastChangedLabel.ForeColor = System.Drawing.Color.White;
            this.SourceLastChangedLabel.Location = new System.Drawing.Point(119, 164);
            this.SourceLastChangedLabel.Name = "SourceLastChangedLabel";
            this.SourceLastChangedLabel.Size = new System.Drawing.Size(296, 16);
            this.SourceLastChangedLabel.TabIndex = 26;
            this.SourceLastChangedLabel.Text = "label2";
            // 
            // SourceSizeLabel
            // 
            this.SourceSizeLabel.ForeColor = System.Drawing.Color.White;
            this.SourceSizeLabel.Location = new System.Drawing.Point(119, 148);
            this.SourceSizeLabel.Name = "SourceSizeLabel";
            this.SourceSizeLabel.Size = new System.Drawing.Size(296, 16);
            this.SourceSizeLabel.TabIndex = 25;
            this.SourceSizeLabel.Text = "label1";
            // 
            // TargetLastChangedLabel
            // 
            this.TargetLastChangedLabel.ForeColor = System.Drawing.Color.White;
            this.TargetLastChangedLabel.Location = new System.Drawing.Point(119, 108);
            this.TargetLastChangedLabel.Name = "TargetLastChangedLabel";
            this.TargetLastChangedLabel.Size = new System.Drawing.Size(296, 16);
            this.TargetLastChangedLabel.TabIndex = 24;
            this.TargetLastChangedLabel.Text = "label2";
            // 
            // TargetSizeLabel
            // 
            this.TargetSizeLabel.ForeColor = System.Drawing.Color.White;
            this.TargetSizeLabel.Location = new System.Drawing.Point(119, 92);
            this.TargetSizeLabel.Name = "TargetSizeLabel";
            this.TargetSizeLabel.Size = new System.Drawing.Size(296, 16);
            this.TargetSizeLabel.TabIndex = 23;
            this.TargetSizeLabel.Text = "label1";
            // 
            // SourceTextLabel
            // 
            this.SourceTextLabel.ForeColor = System.Drawing.Color.White;
            this.SourceTextLabel.Location = new System.Drawing.Point(71, 132);
            this.SourceTextLabel.Name = "SourceTextLabel";
            this.SourceTextLabel.Size = new System.Drawing.Size(344, 16);
            this.SourceTextLabel.TabIndex = 22;
            this.SourceTextLabel.Text = "label2";
            // 
            // TargetTextLabel
            // 
            this.TargetTextLabel.ForeColor = System.Drawing.Color.White;
            this.TargetTextLabel.Location = new System.Drawing.Point(71, 76);
            this.TargetTextLabel.Name = "TargetTextLabel";
            this.TargetTextLabel.Size = new System.Drawing.Size(344, 16);
            this.TargetTextLabel.TabIndex = 21;
            this.TargetTextLabel.Text = "label1";
            // 
            // NoAllButton
            // 
            this.NoAllButton.Location = new System.Drawing.Point(335, 204);
            this.NoAllButton.Name = "NoAllButton";
            this.NoAllButton.Size = new System.Drawing.Size(80, 24);
            this.NoAllButton.TabIndex = 20;
            this.NoAllButton.Text = "No all";
            this.NoAllButton.Click += new System.EventHandler(this.NoAllButton_Click);
            // 
            // NoButton
            // 
            this.NoButton.Location = new System.Drawing.Point(247, 204);
            this.NoButton.Name = "NoButton";
            this.NoButton.Size = new System.Drawing.Size(80, 23);
            this.NoButton.TabIndex = 19;
            this.NoButton.Text = "No";
            this.NoButton.Click += new System.EventHandler(this.NoButton_Click);
            // 
            // YesAllButton
            // 
            this.YesAllButton.Location = new System.Drawing.Point(159, 204);
            this.YesAllButton.Name = "YesAllButton";
            this.YesAllButton.Size = new System.Drawing.Size(80, 23);
            this.YesAllButton.TabIndex = 18;
            this.YesAllButton.Text = "Yes all";
            this.YesAllButton.Click += new System.EventHandler(this.YesAllButton_Click);
            // 
            // YesButton
            // 
            this.YesButton.Location = new System.Drawing.Point(71, 204);
            this.YesButton.Name = "YesButton";
            this.YesButton.Size = new System.Drawing.Size(80, 23);
            this.YesButton.TabIndex = 17;
            this.YesButton.Text = "Yes";
            this.YesButton.Click += new System.EventHandler(this.YesButton_Click);
            // 
            // QuestionPictureBox
            // 
            this.QuestionPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("QuestionPictureBox.Image")));
            this.QuestionPictureBox.Location = new System.Drawing.Point(15, 28);
            this.QuestionPictureBox.Name = "QuestionPictureBox";
            this.QuestionPictureBox.Size = new System.Drawing.Size(32, 32);
            this.QuestionPictureBox.TabIndex = 16;
            this.QuestionPictureBox.TabStop = false;
            // 
            // ConfirmTextLabel
            // 
            this.ConfirmTextLabel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.ConfirmTextLabel.ForeColor = System.Drawing.Color.White;
            this.ConfirmTextLabel.Location = new System.Drawing.Point(71, 28);
            this.ConfirmTextLabel.Name = "ConfirmTextLabel";
            this.ConfirmTextLabel.Size = new System.Drawing.Size(344, 16);
            this.ConfirmTextLabel.TabIndex = 15;
            this.ConfirmTextLabel.Text = "label1";
            // 
            // FormConfirmOverwrite
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(438, 256);
            this.Controls.Add(this.TargetPathLabel);
            this.Controls.Add(this.SourcePictureBox);
            this.Controls.Add(this.TargetPictureBox);
            this.Controls.Add(this.SourceLastChangedLabel);
            this.Controls.Add(this.SourceSizeLabel);
            this.Controls.Add(this.TargetLastChangedLabel);
            this.Controls.Add(this.TargetSizeLabel);
            this.Controls.Add(this.SourceTextLabel);
            this.Controls.Add(this.TargetTextLabel);
            this.Controls.Add(this.NoAllButton);
            this.Controls.Add(this.NoButton);
            this.Controls.Add(this.YesAllButton);
            this.Controls.Add(this.YesButton);
            this.Controls.Add(this.QuestionPictureBox);
            this.Controls.Add(this.ConfirmTextLabel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormConfirmOverwrite";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Confirm";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FormConfirmOverwrite_Load);
            ((System.ComponentModel.ISupportInitialize)(this.SourcePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TargetPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.QuestionPictureBox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
