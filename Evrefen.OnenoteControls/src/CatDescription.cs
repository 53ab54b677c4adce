/*
 * Shows a titled description block: a bold header control that holds a details label and a small
 * divider, all anchored so they grow with the panel. Callers set the title, details text, fonts
 * and colors through pass-through properties once the constructor has built the child controls.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Evrefen.Onenote.Controls
{
	/// <summary>
	/// Titled description panel. Each property reads and writes its inner control directly, with no
	/// state of its own.
	/// </summary>
	internal class CatDescription : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label lblResultText;
		/// <summary>
		/// Stays null in the shown code; Dispose checks it before releasing anything.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private TD.Eyefinder.HeaderControl headerCtlResult;
		private SteepValley.Windows.Forms.XPDivider xpDivider1;			

		#region COM-Support

		[Description("set header text")]
		[Category("Behavior")]
		internal string HeaderText
		{
			// The title is the header control's Text.
			get{return this.headerCtlResult.Text;}
            set{this.headerCtlResult.Text = value;}
		}
		[Description("set details text")]
		[Category("Behavior")]
		internal string DetailsText
		{
			// The label is anchored on all four sides, so the area for this text grows with the
			// control's size.
			get{return this.lblResultText.Text;}
            set{this.lblResultText.Text = value;}
		}
		[Description("set header font")]
		[Category("Behavior")]
		internal Font HeaderFont
		{
			// This is the header control's Font. The title font set in InitializeComponent is the
			// separate HeaderFont property.
			get{return this.headerCtlResult.Font;}
            set{this.headerCtlResult.Font = value;}
		}
		[Description("set details font")]
		[Category("Behavior")]
		internal Font DetailsFont
		{
			get{return this.lblResultText.Font;}
            set{this.lblResultText.Font = value;}
		}
        [Description("set header forecolor")]
        [Category("Behavior")]
        internal System.Drawing.Color HeaderForecolor
        {
            get{return this.headerCtlResult.ForeColor;}
            set{this.headerCtlResult.ForeColor = value;}
        }
        [Description("set details forecolor")]
        [Category("Behavior")]
        internal System.Drawing.Color DetailsForecolor
        {
            get{return this.lblResultText.ForeColor;}
            set{this.lblResultText.ForeColor = value;}
        }

		internal CatDescription()
		{
			// Must run before any property is used, since each property dereferences a child
			// control created here.
			InitializeComponent();
		}

		protected override void Dispose(bool disposing )
		{
			// Only an explicit Dispose releases the components container; the base call then
			// disposes the child controls.
			if(disposing)
				if(components != null)
					components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// The label and divider are children of the header control, so they move and resize with
		/// it.
		/// </summary>
		private void InitializeComponent()
		{
            this.headerCtlResult = new TD.Eyefinder.HeaderControl();
            this.lblResultText = new System.Windows.Forms.Label();
            this.xpDivider1 = new SteepValley.Windows.Forms.XPDivider();
            this.headerCtlResult.SuspendLayout();
            this.SuspendLayout();

            this.headerCtlResult.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) |
                System.Windows.Forms.AnchorStyles.Left) |
                System.Windows.Forms.AnchorStyles.Right;
            this.headerCtlResult.Controls.Add(this.lblResultText);
            this.headerCtlResult.Controls.Add(this.xpDivider1);
            this.headerCtlResult.HeaderFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.headerCtlResult.HeaderStyle = TD.Eyefinder.HeaderStyle.Primary;
            this.headerCtlResult.Location = new System.Drawing.Point(0, 0);
            this.headerCtlResult.Name = "headerCtlResult";
            this.headerCtlResult.Size = new System.Drawing.Size(592, 56);
            this.headerCtlResult.TabIndex = 4;
            this.headerCtlResult.Text = "Beschreibung";

            this.lblResultText.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) |
                System.Windows.Forms.AnchorStyles.Left) |
                System.Windows.Forms.AnchorStyles.Right;
            this.lblResultText.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblResultText.Location = new System.Drawing.Point(32, 24);
            this.lblResultText.Name = "lblResultText";
            this.lblResultText.Size = new System.Drawing.Size(560, 40);
            this.lblResultText.TabIndex = 0;
            this.lblResultText.Text = "Text";

            this.xpDivider1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) |
                System.Windows.Forms.AnchorStyles.Left);
            this.xpDivider1.Location = new System.Drawing.Point(8, 24);
            this.xpDivider1.Name = "xpDivider1";
            this.xpDivider1.PointSize = new System.Drawing.Size(3, 3);
            this.xpDivider1.ShadowSize = new System.Drawing.Size(5, 5);
            this.xpDivider1.Size = new System.Drawing.Size(16, 32);
            this.xpDivider1.SpacingSize = new System.Drawing.Size(2, 2);
            this.xpDivider1.TabIndex = 4;

            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.headerCtlResult);
            this.Name = "ScanCategoryResult";
            this.Size = new System.Drawing.Size(592, 56);
            this.headerCtlResult.ResumeLayout(false);
            this.ResumeLayout(false);
		}

		#endregion
	}
}
