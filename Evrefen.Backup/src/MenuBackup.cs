/*
 * Side-panel user control for the backup plugin: a header titled with localized text 10090,
 * holding a multiline text box that callers fill through ShortInfo.
 */
using System;
using Evrefen.Common;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using SteepValley.Windows.Forms;
using System.Resources;
using TD.Eyefinder;



namespace Evrefen.Backup
{
	namespace Controls
	{
		internal class MenuBackup : System.Windows.Forms.UserControl
		{
			#region "Items"
		
			private TD.Eyefinder.HeaderControl headerMenu;            
			private SteepValley.Windows.Forms.XPTextBox xpBackupInfoBox;           

			private System.ComponentModel.Container components;
		
			#endregion
       
			/// <summary>
			/// Write-only; the value replaces whatever the box shows.
			/// </summary>
			internal string ShortInfo {set	{xpBackupInfoBox.Text=value;}}

			#region "Construktor & Destruktor"

			internal MenuBackup()
			{
					
				InitializeComponent();
				// Runs after InitializeComponent, because headerMenu must exist before its Text
				// can be set.
				SetCultureInfo();
			}

			///<summary>
			///Clean up any resources being used.
			///</summary>
			protected override void Dispose(bool disposing)
			{
				if (disposing)
				{
					if(components != null)
						components.Dispose();
				}
				base.Dispose(disposing);
			}
		
		
			#endregion
		
			#region "Komponenten Designer generierter Code"

			/// <summary>
			/// Required method for Designer support - do not modify
			/// the contents of this method with the code editor.
			/// </summary>
			private void InitializeComponent()
			            {
				this.headerMenu = new TD.Eyefinder.HeaderControl();
				this.xpBackupInfoBox = new SteepValley.Windows.Forms.XPTextBox();
				this.headerMenu.SuspendLayout();
				this.SuspendLayout();
				// 
				// headerMenu
				// 
				this.headerMenu.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
				this.headerMenu.Controls.Add(this.xpBackupInfoBox);
				this.headerMenu.HeaderFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
				this.headerMenu.HeaderStyle = TD.Eyefinder.HeaderStyle.System;
				this.headerMenu.Location = new System.Drawing.Point(8, 8);
				this.headerMenu.Name = "headerMenu";
				this.headerMenu.Size = new System.Drawing.Size(136, 208);
				this.headerMenu.TabIndex = 3;
				this.headerMenu.Text = "headerMenu";
				// 
				// xpBackupInfoBox
				// 
				this.xpBackupInfoBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
				this.xpBackupInfoBox.BackColor = System.Drawing.Color.White;
				this.xpBackupInfoBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				this.xpBackupInfoBox.Location = new System.Drawing.Point(0, 24);
				this.xpBackupInfoBox.Multiline = true;
				this.xpBackupInfoBox.Name = "xpBackupInfoBox";
				this.xpBackupInfoBox.PasswortChar = '\0';
				this.xpBackupInfoBox.Size = new System.Drawing.Size(136, 176);
				this.xpBackupInfoBox.TabIndex = 1;
				// 
				// MenuBackup
				// 
				this.BackColor = System.Drawing.Color.White;
				this.Controls.Add(this.headerMenu);
				this.Name = "MenuBackup";
				this.Size = new System.Drawing.Size(152, 224);
				this.headerMenu.ResumeLayout(false);
				this.ResumeLayout(false);

			}
		


			#endregion
		
			#region "interne Methoden"
			private void SetCultureInfo()
			{
				this.headerMenu.Text = Evrefen.Common.Language.GetString(10090);
			}

			#endregion

		}

	}
}
