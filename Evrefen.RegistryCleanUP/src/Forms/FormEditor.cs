/*
 * Builds the registry editor window. After the designer setup, the constructor creates a
 * RegistryEditControl from the base form's Frame, which fills the client area through Dock. It
 * then passes the control to the base class's ShowControl.
 */
using System;

using Evrefen.RegistryCleanUP.Controls;
using Evrefen.RegistryCleanUP.Properties;


namespace Evrefen.RegistryCleanUP.Forms
{
    /// <summary>
    /// Window that hosts the registry editor inside the single-app frame provided by
    /// FormSingleBase.
    /// </summary>
    public class FormEditor : FormSingleBase
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Image shown on the base form's start button, taken from the project resources.
        /// </summary>
        protected override System.Drawing.Image StartButtonImage => Properties.Resources.registry_find_48;
        /// <summary>
        /// Tells the base form that this window is the Editor single app.
        /// </summary>
        protected override SingleAppType CurrentSingleApp { get { return SingleAppType.Editor; } }

        /// <summary>
        /// Set once in the constructor and kept for the life of the form.
        /// </summary>
        private RegistryEditControl Editor { get; set; }


        public FormEditor() : base()
        {
            // This designer setup adds no child controls, only size, icon and title, so the editor
            // created below is the form's own content.
            this.InitializeComponent();

            // Create Editor control
            this.Editor = new RegistryEditControl(this.Frame)
            {
                BackColor = System.Drawing.Color.Transparent,
                Dock      = System.Windows.Forms.DockStyle.Fill,
                Name      = "Editor",
                TabIndex  = 1,
            };

            if (this.Controls.Contains(this.Editor) == false)
            {
                this.Controls.Remove(this.Editor);
            }

            ShowControl(this.Editor);
        }


        /// <summary>
        /// The editor takes its position and size from the base form's content area.
        /// </summary>
        private void FormEditor_Load(object sender, EventArgs e)
        {
            this.Editor.Location = this.ContentLocation;
            this.Editor.Size     = this.ContentSize;
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            // The base Control.Dispose also disposes the child controls, the editor among them.
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormEditor));
            this.SuspendLayout();
            // 
            // FormEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormEditor";
            this.Text = "Registry Editor";
            this.ResumeLayout(false);
        }
    }
}
