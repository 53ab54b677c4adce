/*
 * Builds the registry defragmenter window. The constructor runs the designer setup, replaces the
 * designer's DefragControl with one built from the base form's Frame, and hands it to the base
 * class's ShowControl. The window is fixed at 800x600 with maximize turned off.
 */
using System;
using System.Windows.Forms;

using Evrefen.RegistryCleanUP.Controls;
using Evrefen.RegistryCleanUP.Properties;


namespace Evrefen.RegistryCleanUP.Forms
{
    /// <summary>
    /// Window that hosts the registry defragmenter inside the single-app frame provided by
    /// FormSingleBase.
    /// </summary>
    public class FormDefrag : FormSingleBase
    {
        private System.ComponentModel.IContainer components;
        private DefragControl Defrag;

        /// <summary>
        /// Image shown on the base form's start button, taken from the project resources.
        /// </summary>
        protected override System.Drawing.Image StartButtonImage => Properties.Resources.registry_compress_24;
        /// <summary>
        /// Tells the base form that this window is the Defrag single app.
        /// </summary>
        protected override SingleAppType CurrentSingleApp { get { return SingleAppType.Defrag; } }


        public FormDefrag() : base()
        {
            this.InitializeComponent();

            // The designer builds a DefragControl without a frame. Disposing it also detaches it
            // from the form, so only the frame-aware instance created below stays.
            if (this.Defrag != null)
            {
                this.Defrag.Dispose();
                this.Defrag = null;
            }

            // Create Defrag control
            this.Defrag = new DefragControl(this.Frame)
            {
                BackColor = System.Drawing.Color.Transparent,
                Dock      = DockStyle.Fill,
                Name      = "Defrag",
                TabIndex  = 1,
            };

            if (this.Controls.Contains(this.Defrag) == false)
            {
                this.Controls.Remove(this.Defrag);
            }

            ShowControl(this.Defrag);
        }


        /// <summary>
        /// The defrag control takes its position and size from the base form's content area.
        /// </summary>
        private void FormDefrag_Load(object sender, EventArgs e)
        {
            // Load fires after the constructor, so these values replace the designer's location
            // (4, 59) and size (791, 537).
            this.Defrag.Location = this.ContentLocation;
            this.Defrag.Size     = this.ContentSize;
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            // The base Control.Dispose also disposes the child controls, the Defrag control among
            // them.
            base.Dispose(disposing);
        }


        /// <summary>
        /// Designer setup; the DefragControl it creates is thrown away by the constructor right
        /// after this returns.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDefrag));
            this.Defrag = new DefragControl();
            this.SuspendLayout();
            // 
            // Defrag
            // 
            this.Defrag.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.Defrag.BackColor = System.Drawing.Color.Transparent;
            this.Defrag.Location = new System.Drawing.Point(4, 59);
            this.Defrag.Name = "Defrag";
            this.Defrag.Size = new System.Drawing.Size(791, 537);
            this.Defrag.TabIndex = 1;
            // 
            // FormDefrag
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.Defrag);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(800, 600);
            this.Name = "FormDefrag";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Registry Defrag";
            this.Load += new System.EventHandler(this.FormDefrag_Load);
            this.Controls.SetChildIndex(this.Defrag, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
