/*
 * Hosts one analysis control in a fixed 800x600 registry cleaner window built on the shared
 * single-app form base. The constructor first runs the designer setup, then throws away the
 * designer-made analysis control. It replaces it with one built from the inherited Frame, with
 * exception configuration and result display turned off. On load, that control is sized to the
 * base form's content area.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using Evrefen.Common;
using Evrefen.Controls.Ribbon;
using Evrefen.Lima;
using Evrefen.Registry.Data;
using Evrefen.RegistryCleanUP.Controls;

namespace Evrefen.RegistryCleanUP.Forms
{
    public class FormCleaner : FormSingleBase
    {
        /// <summary>
        /// Gives the base form the registry-fix image for its start button.
        /// </summary>
        protected override Image StartButtonImage
        {
            get
            {
                return Properties.Resources.registry_fix_24;
            }
        }

        protected override SingleAppType CurrentSingleApp
        {
            get
            {
                return SingleAppType.Cleaner;
            }
        }

        private System.ComponentModel.IContainer components;
        private AnalyseControl Analysis;

        public FormCleaner()
        {
            InitializeComponent();

            // Disposes the instance made by InitializeComponent, so only the Frame-bound control
            // created next stays in use.
            if (Analysis != null) 
            {
                Analysis.Dispose();
                Analysis = null;
            }

            Analysis = new AnalyseControl(Frame)
            {
                BackColor = Color.Transparent,
                Dock = DockStyle.Fill,
                Name = "Analysis",
                TabIndex = 1,
                CanConfigureAnalysisExceptions = false,
                CanShowAnalysisResult = false
            };

            if (!Controls.Contains(Analysis))
            {
                Controls.Remove(Analysis);
            }
            ShowControl(Analysis);
        }

        private void FormCleaner_Load(object sender, EventArgs e)
        {
            // Load runs after construction, so the base's ContentLocation and ContentSize replace
            // the designer's fixed 4,32 position and 791x564 size.
            Analysis.Location = ContentLocation;
            Analysis.Size = ContentSize;
        }

        /// <summary>
        /// Cleans up any resources being used.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCleaner));
            this.Analysis = new AnalyseControl();
            this.SuspendLayout();
            // 
            // Analysis
            // 
            this.Analysis.BackColor = System.Drawing.Color.Transparent;
            this.Analysis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Analysis.Location = new System.Drawing.Point(4, 32);
            this.Analysis.Name = "Analysis";
            this.Analysis.RegKeyExList = ((Evrefen.Registry.Data.RegKeyExList)(resources.GetObject("Analysis.RegKeyExList")));
            this.Analysis.Size = new System.Drawing.Size(791, 564);
            this.Analysis.TabIndex = 0;
            // 
            // FormCleaner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.Analysis);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(800, 600);
            this.Name = "FormCleaner";
            this.Text = "Registry Cleaner";
            this.Load += new System.EventHandler(this.FormCleaner_Load);
            this.Controls.SetChildIndex(this.Analysis, 0);
            this.ResumeLayout(false);
        }
        #endregion
    }

}
