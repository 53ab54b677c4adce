/*
 * Settings page control that shows localized texts, loads an OffSettings object into its check
 * boxes, combo box and helper buttons, and passes each user change to subscribers through events.
 * The constructor builds the designer layout first, then localizes the texts and may disable the
 * controls. A host calls SetSettings to show the current values, sets IsRuning and AppName, and
 * subscribes to the events that apply changes. The two repair check boxes gate the Repair button,
 * and the click result decides whether a success message appears. The Activate button's enabled
 * state drives the helper label and the Deactivate button.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using SteepValley.Windows.Forms;

using Evrefen.Office;
using Evrefen.Office.Data;

using Evrefen.Common;
using Evrefen.Common.Logging;
using Evrefen.Onenote.Controls;

namespace Evrefen.Office.Controls
{
	/// <summary>
	/// Settings page for restoring settings, toggling menu options and the language-bar helper;
	/// each change is raised as an event and applied by the subscriber.
	/// </summary>
	internal class Cleaning : UserControl
	{
		#region Members
		/// <summary>
		/// Cleared in Dispose; used only by SetSettings to record the exceptions it catches.
		/// </summary>
		Log _logger = LogManager.GetLogger(typeof(Cleaning));
		private bool _disposed = false;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Backing delegates for the explicit events below; each raise site checks for null first,
		/// since an event with no subscriber leaves its delegate null.
		/// </summary>
		private RepairHandler repairHandler;
		private EnabledHandler changeSettingsHandler;
		private EnabledHandler activateCTFMonHandler;
		private IntegerHandler changeMenuAnimationHandler;
		private StringReturnEventHandler setStatusTextHandler;
		private System.Windows.Forms.ToolTip toolTip;
		private XPDivider xpDivider1;
		private XPDivider xpDivider2;
		private Label lblReDo;
		private CatDescription catDescription1;
		private Button btnRepair;
		private CheckBox ckbRepairAll;
		private CheckBox ckbRepairCommon;
		private Label lblGlobal;
		private CheckBox ckbAdaptivesMenu;
		private CheckBox ckbAutoExpandMenus;
		private CheckBox ckbLargeSymbols;
		private ComboBox cboMenuAnimation;
		private Label lblMenuAnimation;
		private Label lblPerformance;
		private XPDivider xpDivider3;
		private Label lblCTFMon;
		private Button btnCTFMonActivate;
		private Button btnCTFMonDeactivate;
		/// <summary>
		/// Set through IsRuning and read only by btnRepair_Click, where true makes the user confirm
		/// before repairing.
		/// </summary>
		private bool _isruning;
		/// <summary>
		/// Put in front of the localized confirmation text in btnRepair_Click.
		/// </summary>
		private string _appname;
		#endregion

		#region Events
		/// <summary>
		/// Raised by btnRepair_Click with the checked states of the All and Common boxes, in that
		/// order; a true result shows the success message and unchecks both boxes.
		/// </summary>
		internal event RepairHandler OnRepair
		{
			add
			{
				repairHandler += value;
			}
			remove
			{
				repairHandler -= value;
			}
		}

		/// <summary>
		/// Raised by the three global check boxes with the new checked state and the CommonSettings
		/// value that names which setting changed.
		/// </summary>
		internal event EnabledHandler OnChangeSettings
		{
			add
			{
				changeSettingsHandler += value;
			}
			remove
			{
				changeSettingsHandler -= value;
			}
		}

		/// <summary>
		/// Receives true from the Activate button and false from the Deactivate button.
		/// </summary>
		internal event EnabledHandler OnActivateCTFMon
		{
			add
			{
				activateCTFMonHandler += value;
			}
			remove
			{
				activateCTFMonHandler -= value;
			}
		}

		/// <summary>
		/// Receives the 0 to 4 position of the chosen animation text, or 0 when the text matches
		/// none of them.
		/// </summary>
		internal event IntegerHandler OnChangeMenuAnimation
		{
			add
			{
				changeMenuAnimationHandler += value;
			}
			remove
			{
				changeMenuAnimationHandler -= value;
			}
		}

		/// <summary>
		/// Hovering a wired control sends its tooltip text; leaving it sends an empty string.
		/// </summary>
		internal event StringReturnEventHandler OnSetStatusText
		{
			add
			{
				setStatusTextHandler += value;
			}
			remove
			{
				setStatusTextHandler -= value;
			}
		}

		#endregion

		#region Properties
		/// <summary>
		/// Lets the host read whether Repair is available; it starts false from the designer.
		/// </summary>
		internal bool RepairButtonEnabled 	{		get{ return this.btnRepair.Enabled; 	}	}
		/// <summary>
		/// Write-only; it must be set before Repair is clicked to have any effect on the
		/// confirmation prompt.
		/// </summary>
		internal bool IsRuning
		{
			set
			{
				this._isruning = value;
			}
		}
		internal string AppName
		{
			set
			{
				this._appname = value;
			}
		}
		#endregion

		#region Constructor / Destructor

		/// <summary>
		/// InitializeComponent must run first because MyInitializeComponent writes texts into
		/// controls that it creates.
		/// </summary>
		internal Cleaning(bool isInstalled)
		{
			InitializeComponent();
			MyInitializeComponent(isInstalled);
		}

		protected override void Dispose( bool disposing )
		{
			// The _disposed flag makes repeated disposing calls release components only once.
			if( disposing && !this._disposed)
			{
				this._disposed = true;
				this._logger = null;
				if(components != null)
				{
					components.Dispose();
				}
				GC.SuppressFinalize(true );		// avoid that the finilize is called after dispose
			}
			base.Dispose( disposing );
			GC.SuppressFinalize(this);  // avoid that the finilize is called after dispose

		}

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			// 
			// toolTip
			// 
			this.toolTip = new System.Windows.Forms.ToolTip( components );
			this.ckbRepairAll = new System.Windows.Forms.CheckBox();
			this.ckbRepairCommon = new System.Windows.Forms.CheckBox();
			this.btnRepair = new System.Windows.Forms.Button();
			this.xpDivider1 = new SteepValley.Windows.Forms.XPDivider();
			this.xpDivider2 = new SteepValley.Windows.Forms.XPDivider();
			this.lblReDo = new System.Windows.Forms.Label();
			this.lblGlobal = new System.Windows.Forms.Label();
			this.catDescription1 = new CatDescription();
			this.ckbAdaptivesMenu = new System.Windows.Forms.CheckBox();
			this.ckbAutoExpandMenus = new System.Windows.Forms.CheckBox();
			this.ckbLargeSymbols = new System.Windows.Forms.CheckBox();
			this.cboMenuAnimation = new System.Windows.Forms.ComboBox();
			this.lblMenuAnimation = new System.Windows.Forms.Label();
			this.lblPerformance = new System.Windows.Forms.Label();
			this.xpDivider3 = new SteepValley.Windows.Forms.XPDivider();
			this.lblCTFMon = new System.Windows.Forms.Label();
			this.btnCTFMonActivate = new System.Windows.Forms.Button();
			this.btnCTFMonDeactivate = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// ckbRepairAll
			// 
			this.ckbRepairAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ckbRepairAll.Location = new System.Drawing.Point( 24, 96 );
			this.ckbRepairAll.Name = "ckbRepairAll";
			this.ckbRepairAll.Size = new System.Drawing.Size( 232, 32 );
			this.ckbRepairAll.TabIndex = 1;
			this.ckbRepairAll.Text = "Alles";
			this.ckbRepairAll.Click += new System.EventHandler( this.CheckBoxRepair_Click );
			this.ckbRepairAll.MouseHover += new System.EventHandler(this.Mouse_Hover);
			this.ckbRepairAll.MouseLeave += new System.EventHandler(this.Mouse_Leave);
			// 
			// ckbRepairCommon
			// 
			this.ckbRepairCommon.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ckbRepairCommon.Location = new System.Drawing.Point( 264, 96 );
			this.ckbRepairCommon.Name = "ckbRepairCommon";
			this.ckbRepairCommon.Size = new System.Drawing.Size( 192, 32 );
			this.ckbRepairCommon.TabIndex = 2;
			this.ckbRepairCommon.Text = "Common";
			this.ckbRepairCommon.Click += new System.EventHandler( this.CheckBoxRepair_Click );
			this.ckbRepairCommon.MouseHover += new System.EventHandler(this.Mouse_Hover);
			this.ckbRepairCommon.MouseLeave += new System.EventHandler(this.Mouse_Leave);
			// 
			// btnRepair
			// 
			this.btnRepair.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.btnRepair.BackColor = System.Drawing.SystemColors.Control;
			this.btnRepair.Enabled = false;
			this.btnRepair.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnRepair.Location = new System.Drawing.Point( 520, 96 );
			this.btnRepair.Name = "btnRepair";
			this.btnRepair.Size = new System.Drawing.Size( 96, 23 );
			this.btnRepair.TabIndex = 30;
			this.btnRepair.Text = "Repair";
			this.btnRepair.Click += new System.EventHandler( this.btnRepair_Click );
			this.btnRepair.MouseHover += new System.EventHandler(this.Mouse_Hover);
			this.btnRepair.MouseLeave += new System.EventHandler(this.Mouse_Leave);
			// 
			// xpDivider1
			// 
			this.xpDivider1.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
				| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.xpDivider1.Direction = SteepValley.Windows.Forms.Direction.Horizontal;
			this.xpDivider1.Location = new System.Drawing.Point( 80, 84 );
			this.xpDivider1.Name = "xpDivider1";
			this.xpDivider1.PointSize = new System.Drawing.Size( 3, 3 );
			this.xpDivider1.ShadowSize = new System.Drawing.Size( 5, 5 );
			this.xpDivider1.Size = new System.Drawing.Size( 544, 8 );
			this.xpDivider1.SpacingSize = new System.Drawing.Size( 2, 2 );
			this.xpDivider1.TabIndex = 8;
			// 
			// xpDivider2
			// 
			this.xpDivider2.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
				| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.xpDivider2.Direction = SteepValley.Windows.Forms.Direction.Horizontal;
			this.xpDivider2.Location = new System.Drawing.Point( 56, 140 );
			this.xpDivider2.Name = "xpDivider2";
			this.xpDivider2.PointSize = new System.Drawing.Size( 3, 3 );
			this.xpDivider2.ShadowSize = new System.Drawing.Size( 5, 5 );
			this.xpDivider2.Size = new System.Drawing.Size( 568, 8 );
			this.xpDivider2.SpacingSize = new System.Drawing.Size( 2, 2 );
			this.xpDivider2.TabIndex = 9;
			// 
			// lblReDo
			// 
			this.lblReDo.AutoSize = true;
			this.lblReDo.Location = new System.Drawing.Point( 16, 80 );
			this.lblReDo.Name = "lblReDo";
			this.lblReDo.Size = new System.Drawing.Size( 145, 16 );
			this.lblReDo.TabIndex = 10;
			this.lblReDo.Text = "Wiederherstellung-Optionen";
			// 
			// lblGlobal
			// 
			this.lblGlobal.AutoSize = true;
			this.lblGlobal.Location = new System.Drawing.Point( 16, 136 );
			this.lblGlobal.Name = "lblGlobal";
			this.lblGlobal.Size = new System.Drawing.Size( 115, 16 );
			this.lblGlobal.TabIndex = 12;
			this.lblGlobal.Text = "Globale Einstellungen";
			// 
			// catDescription1
			// 
			this.catDescription1.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.catDescription1.BackColor = System.Drawing.Color.White;
			this.catDescription1.Location = new System.Drawing.Point( 8, 8 );
			this.catDescription1.Name = "catDescription1";
			this.catDescription1.Size = new System.Drawing.Size( 616, 64 );
			this.catDescription1.TabIndex = 27;
			// 
			// ckbAdaptivesMenu
			// 
			this.ckbAdaptivesMenu.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ckbAdaptivesMenu.Location = new System.Drawing.Point( 24, 160 );
			this.ckbAdaptivesMenu.Name = "ckbAdaptivesMenu";
			this.ckbAdaptivesMenu.Size = new System.Drawing.Size( 352, 16 );
			this.ckbAdaptivesMenu.TabIndex = 31;
			this.ckbAdaptivesMenu.Text = "AdaptivesMenu";
			this.ckbAdaptivesMenu.Click += new System.EventHandler( this.ckbAdaptivesMenu_Click );
			this.ckbAdaptivesMenu.MouseHover += new System.EventHandler(this.Mouse_Hover);
			this.ckbAdaptivesMenu.MouseLeave += new System.EventHandler(this.Mouse_Leave);
			// 
			// ckbAutoExpandMenus
			// 
			this.ckbAutoExpandMenus.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ckbAutoExpandMenus.Location = new System.Drawing.Point( 40, 184 );
			this.ckbAutoExpandMenus.Name = "ckbAutoExpandMenus";
			this.ckbAutoExpandMenus.Size = new System.Drawing.Size( 336, 16 );
			this.ckbAutoExpandMenus.TabIndex = 32;
			this.ckbAutoExpandMenus.Text = "AutoExpandMenus";
			this.ckbAutoExpandMenus.Click += new System.EventHandler( this.ckbAutoExpandMenus_Click );
			this.ckbAutoExpandMenus.MouseHover += new System.EventHandler(this.Mouse_Hover);
			this.ckbAutoExpandMenus.MouseLeave += new System.EventHandler(this.Mouse_Leave);
			// 
			// ckbLargeSymbols
			// 
			this.ckbLargeSymbols.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ckbLargeSymbols.Location = new System.Drawing.Point( 24, 208 );
			this.ckbLargeSymbols.Name = "ckbLargeSymbols";
			this.ckbLargeSymbols.Size = new System.Drawing.Size( 352, 16 );
			this.ckbLargeSymbols.TabIndex = 33;
			this.ckbLargeSymbols.Text = "LargeIcons";
			this.ckbLargeSymbols.Click += new System.EventHandler( this.ckbLargeSymbols_Click );
			this.ckbLargeSymbols.MouseHover += new System.EventHandler(this.Mouse_Hover);
			this.ckbLargeSymbols.MouseLeave += new System.EventHandler(this.Mouse_Leave);
			// 
			// cboMenuAnimation
			// 
			this.cboMenuAnimation.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.cboMenuAnimation.Location = new System.Drawing.Point( 440, 176 );
			this.cboMenuAnimation.Name = "cboMenuAnimation";
			this.cboMenuAnimation.Size = new System.Drawing.Size( 176, 21 );
			this.cboMenuAnimation.TabIndex = 34;
			this.cboMenuAnimation.MouseHover += new System.EventHandler(this.Mouse_Hover);
			this.cboMenuAnimation.SelectedIndexChanged += new System.EventHandler( this.cboMenuAnimation_SelectedIndexChanged );
			this.cboMenuAnimation.MouseLeave += new System.EventHandler(this.Mouse_Leave);
			// 
			// lblMenuAnimation
			// 
			this.lblMenuAnimation.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.lblMenuAnimation.Location = new System.Drawing.Point( 440, 160 );
			this.lblMenuAnimation.Name = "lblMenuAnimation";
			this.lblMenuAnimation.Size = new System.Drawing.Size( 176, 16 );
			this.lblMenuAnimation.TabIndex = 35;
			this.lblMenuAnimation.Text = "MenuAnimation";
			// 
			// lblPerformance
			// 
			this.lblPerformance.AutoSize = true;
			this.lblPerformance.Location = new System.Drawing.Point( 12, 232 );
			this.lblPerformance.Name = "lblPerformance";
			this.lblPerformance.Size = new System.Drawing.Size( 115, 16 );
			this.lblPerformance.TabIndex = 37;
			this.lblPerformance.Text = "Globale Einstellungen";
			// 
			// xpDivider3
			// 
			this.xpDivider3.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
				| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.xpDivider3.Direction = SteepValley.Windows.Forms.Direction.Horizontal;
			this.xpDivider3.Location = new System.Drawing.Point( 72, 236 );
			this.xpDivider3.Name = "xpDivider3";
			this.xpDivider3.PointSize = new System.Drawing.Size( 3, 3 );
			this.xpDivider3.ShadowSize = new System.Drawing.Size( 5, 5 );
			this.xpDivider3.Size = new System.Drawing.Size( 544, 8 );
			this.xpDivider3.SpacingSize = new System.Drawing.Size( 2, 2 );
			this.xpDivider3.TabIndex = 36;
			// 
			// lblCTFMon
			// 
			this.lblCTFMon.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblCTFMon.Location = new System.Drawing.Point( 32, 256 );
			this.lblCTFMon.Name = "lblCTFMon";
			this.lblCTFMon.Size = new System.Drawing.Size( 384, 40 );
			this.lblCTFMon.TabIndex = 38;
			this.lblCTFMon.Text = "label1";
			// 
			// btnCTFMonActivate
			// 
			this.btnCTFMonActivate.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.btnCTFMonActivate.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCTFMonActivate.Location = new System.Drawing.Point( 432, 256 );
			this.btnCTFMonActivate.Name = "btnCTFMonActivate";
			this.btnCTFMonActivate.Size = new System.Drawing.Size( 88, 24 );
			this.btnCTFMonActivate.TabIndex = 39;
			this.btnCTFMonActivate.Text = "Activate";
			this.btnCTFMonActivate.Click += new System.EventHandler( this.btnCTFMonActivate_Click );
			this.btnCTFMonActivate.EnabledChanged += new System.EventHandler( this.btnCTFMonActivate_EnabledChanged );
			// 
			// btnCTFMonDeactivate
			// 
			this.btnCTFMonDeactivate.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.btnCTFMonDeactivate.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCTFMonDeactivate.Location = new System.Drawing.Point( 528, 256 );
			this.btnCTFMonDeactivate.Name = "btnCTFMonDeactivate";
			this.btnCTFMonDeactivate.Size = new System.Drawing.Size( 88, 23 );
			this.btnCTFMonDeactivate.TabIndex = 0;
			this.btnCTFMonDeactivate.Text = "Deaaktiviert";
			this.btnCTFMonDeactivate.Click += new System.EventHandler( this.btnCTFMonDeactivate_Click );
			// 
			// Cleaning
			// 
			this.BackColor = Color.White;
			this.Controls.Add( this.btnCTFMonDeactivate );
			this.Controls.Add( this.btnCTFMonActivate );
			this.Controls.Add( this.lblCTFMon );
			this.Controls.Add( this.lblPerformance );
			this.Controls.Add( this.xpDivider3 );
			this.Controls.Add( this.lblMenuAnimation );
			this.Controls.Add( this.cboMenuAnimation );
			this.Controls.Add( this.ckbLargeSymbols );
			this.Controls.Add( this.ckbAutoExpandMenus );
			this.Controls.Add( this.ckbAdaptivesMenu );
			this.Controls.Add( this.lblGlobal );
			this.Controls.Add( this.lblReDo );
			this.Controls.Add( this.catDescription1 );
			this.Controls.Add( this.xpDivider2 );
			this.Controls.Add( this.xpDivider1 );
			this.Controls.Add( this.btnRepair );
			this.Controls.Add( this.ckbRepairCommon );
			this.Controls.Add( this.ckbRepairAll );
			this.Name = "Cleaning";
			this.Size = new System.Drawing.Size( 632, 312 );
			this.Tag = "";
			this.ResumeLayout( false );

		}

		#endregion

		#region My Methods

		/// <summary>
		/// When the office program is not installed, every top-level control is disabled after the
		/// texts are loaded.
		/// </summary>
		private void MyInitializeComponent(bool isInstalled)
		{
			SetCultureInfo();
			if(!isInstalled)//disable
			{
				foreach (System.Windows.Forms.Control control in this.Controls)
				{
					control.Enabled = false;
				}
			}
		}

		/// <summary>
		/// Replaces the designer placeholder texts with localized strings from fixed numeric keys.
		/// </summary>
		private void SetCultureInfo()
		{
			this.catDescription1.HeaderText = Language.GetString(40000);
			this.catDescription1.DetailsText = Language.GetString(20000);
			this.lblReDo.Text = Language.GetString(20001);
			this.ckbRepairAll.Text = Language.GetString(20002);
			this.ckbRepairCommon.Text = Language.GetString(20003);
			this.lblPerformance.Text = Language.GetString(20004);
			this.btnRepair.Text = Language.GetString(20005);
			this.lblGlobal.Text = Language.GetString(20006);
			this.ckbAdaptivesMenu.Text = Language.GetString(20007);
			this.ckbAutoExpandMenus.Text = Language.GetString(20008);
			this.ckbLargeSymbols.Text = Language.GetString(20009);
			// The items are added in order, so position i holds string 20010 + i; SetSettings
			// indexes this list with MenuAnimation, and the selection handler maps the text back
			// to the same position.
			this.cboMenuAnimation.Items.Add(Language.GetString(20010));
			this.cboMenuAnimation.Items.Add(Language.GetString(20011));
			this.cboMenuAnimation.Items.Add(Language.GetString(20012));
			this.cboMenuAnimation.Items.Add(Language.GetString(20013));
			this.cboMenuAnimation.Items.Add(Language.GetString(20014));
			// Setting Text to the first item raises no handler here because none is subscribed yet
			// during construction.
			this.cboMenuAnimation.Text = this.cboMenuAnimation.Items[0].ToString();
			this.btnCTFMonActivate.Text = Language.GetString(20015);
			this.btnCTFMonDeactivate.Text = Language.GetString(20016);
			this.lblMenuAnimation.Text = Language.GetString(20017);
			// These tooltips also feed the status text through Mouse_Hover; the helper buttons get
			// no tooltip and no hover wiring.
			this.toolTip.SetToolTip(this.ckbRepairAll,Language.GetString(20038));
			this.toolTip.SetToolTip(this.ckbRepairCommon,Language.GetString(20037));
			this.toolTip.SetToolTip(this.btnRepair,Language.GetString(20039));
			this.toolTip.SetToolTip(this.ckbAdaptivesMenu,Language.GetString(20040));
			this.toolTip.SetToolTip(this.ckbAutoExpandMenus,Language.GetString(20041));
			this.toolTip.SetToolTip(this.ckbLargeSymbols,Language.GetString(20042));
			this.toolTip.SetToolTip(this.cboMenuAnimation,Language.GetString(20043));
			this.lblCTFMon.Text = Language.GetString(20044);
		}

		/// <summary>
		/// Wired to the repair boxes, the Repair button, the three global boxes and the animation
		/// combo box.
		/// </summary>
		private void Mouse_Hover(object sender, System.EventArgs e)
		{
			if( setStatusTextHandler != null)
			{
				// The status text mirrors the tooltip of the hovered control; controls without a
				// tooltip send an empty string.
				setStatusTextHandler(sender,new StringReturnEventArgs(toolTip.GetToolTip((Control)sender)));
			}
		}

		private void Mouse_Leave(object sender, System.EventArgs e)
		{
			if( setStatusTextHandler != null)
			{
				setStatusTextHandler(sender,new StringReturnEventArgs(string.Empty));
			}
		}

		/// <summary>
		/// Repair is available when at least one box is checked; checking one box greys out the
		/// other, so both are never picked together.
		/// </summary>
		private void CheckBoxRepair_Click(object sender, System.EventArgs e)
        {
            // Example: checking All enables Repair and disables Common; unchecking All again
            // disables Repair and re-enables Common.
            if (ckbRepairAll.Checked == true || ckbRepairCommon.Checked == true)
            {
                btnRepair.Enabled = true;
            }
            else
            {
                btnRepair.Enabled = false;
            }

            if( ckbRepairCommon.Checked == true)
            {
                ckbRepairAll.Enabled = false;
            }
            else
            {
                ckbRepairAll.Enabled = true;
            }

            if( ckbRepairAll.Checked == true)
            {
                ckbRepairCommon.Enabled = false;
            }
            else
            {
                ckbRepairCommon.Enabled = true;
            }
        }

		/// <summary>
		/// A CheckBox has already toggled Checked when Click runs, so the value sent is the new
		/// state.
		/// </summary>
		private void ckbAdaptivesMenu_Click(object sender, System.EventArgs e)
		{
			if(ckbAdaptivesMenu.Checked == true)
			{
				ckbAutoExpandMenus.Enabled = false;
			}
			else
			{
				ckbAutoExpandMenus.Enabled = true;
			}

			if(changeSettingsHandler != null)
			{
				changeSettingsHandler(ckbAdaptivesMenu.Checked,CommonSettings.ADAPTIVEMENUS );
			}
		}

		/// <summary>
		/// Sends the new auto-expand state as AUTOEXPANDMENUS.
		/// </summary>
		private void ckbAutoExpandMenus_Click(object sender, System.EventArgs e)
		{
			if(changeSettingsHandler != null)
			{
				changeSettingsHandler(ckbAutoExpandMenus.Checked,CommonSettings.AUTOEXPANDMENUS );
			}
		}

		/// <summary>
		/// Sends the new large-symbol state as BTNSIZE.
		/// </summary>
		private void ckbLargeSymbols_Click(object sender, System.EventArgs e)
		{
			if(changeSettingsHandler != null)
			{
				changeSettingsHandler(ckbLargeSymbols.Checked,CommonSettings.BTNSIZE );
			}
		}

		private void cboMenuAnimation_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// With no subscriber the selection change is ignored.
			if( changeMenuAnimationHandler == null)	{
				return;
			}

			// The selection is matched by its localized text rather than its index, so the strings
			// here must stay identical to those added in SetCultureInfo; anything unmatched falls
			// back to 0.
			if( cboMenuAnimation.Text.Equals(Language.GetString(20010)) ) {
				// Example: choosing the third item makes Text equal string 20012, so 2 is sent.
				changeMenuAnimationHandler(0);
			} else if( cboMenuAnimation.Text.Equals(Language.GetString(20011)) ) {
				changeMenuAnimationHandler(1);
			} else if( cboMenuAnimation.Text.Equals(Language.GetString(20012)) ) {
				changeMenuAnimationHandler(2);
			} else if( cboMenuAnimation.Text.Equals(Language.GetString(20013)) ) {
				changeMenuAnimationHandler(3);
			} else if( cboMenuAnimation.Text.Equals(Language.GetString(20014)) ) {
				changeMenuAnimationHandler(4);
			} else {
				changeMenuAnimationHandler(0);
			}

		}

		/// <summary>
		/// Shows stored settings in the controls without raising the change-settings events,
		/// because assigning Checked does not raise Click.
		/// </summary>
		internal void SetSettings(OffSettings sett )
		{
			// A null settings object leaves every control unchanged.
			if (sett == null)	{	return; 	}
	        
			try
			{
				if(sett == null) 
				{ 
					return; 
				}
				// For version "8.0" every global setting and both helper buttons are disabled
				// instead of being loaded from the settings.
				if( sett.VersionShort.Equals("8.0" ))
				{
					this.ckbAdaptivesMenu.Enabled = false;
					this.ckbAutoExpandMenus.Enabled = false;
					this.ckbLargeSymbols.Enabled = false;
					cboMenuAnimation.Enabled = false;
					this.btnCTFMonActivate.Enabled = false;
					this.btnCTFMonDeactivate.Enabled = false;
				}
				else
				{
					// AutoExpandMenus is enabled only while adaptive menus are off, the same rule
					// that ckbAdaptivesMenu_Click applies.
					ckbAdaptivesMenu.Checked = sett.AdaptivesMenu;
					if( ckbAdaptivesMenu.Checked == true )
					{
						ckbAutoExpandMenus.Enabled = false;
					}
					else
					{
						ckbAutoExpandMenus.Enabled = true;
					}
					// Auto-expand is loaded even while disabled, so the box still shows the stored
					// value.
					ckbAutoExpandMenus.Checked = sett.AutoExpandMenus;
					ckbLargeSymbols.Checked = sett.LargeSymbols;
					// MenuAnimation is used as an index into the five combo items, so a value
					// outside 0 to 4 throws and lands in the catch below with the remaining fields
					// unset.
					cboMenuAnimation.Text = cboMenuAnimation.Items[(int)sett.MenuAnimation].ToString();

					// Exactly one of the two helper buttons is enabled: Activate when the helper
					// is off, Deactivate when it is on.
					btnCTFMonActivate.Enabled = !sett.CTFMon;	
					// Setting Activate first raises its EnabledChanged handler when the value
					// changes, which updates the label before Deactivate is set here.
					btnCTFMonDeactivate.Enabled = sett.CTFMon;	
				}
				
			}
			catch(Exception ex)
			{
				_logger.Info("SetSettings",ex);
			}
			finally 
			{ 
				sett = null;
				GC.Collect();
			}
		}

        /// <summary>
        /// Internal so the host can trigger a repair directly.
        /// </summary>
        internal void  btnRepair_Click(object sender, System.EventArgs e)
        {
			bool res = false;
			// Also reachable from outside, so the button state guards against running without a
			// selection.
			if(!btnRepair.Enabled) {return;}
			this.Cursor = Cursors.WaitCursor;
			DialogResult result = DialogResult.No;
			// While the office program runs the user must confirm; No is the default button, and
			// answering No restores the cursor and aborts.
			if(_isruning)
			{
				// The prompt is the application name followed by a localized question; the second
				// button, No, is the default.
				result = MessageBox.Show( _appname + " " + Language.GetString(20034),Language.GetString(20035),MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2);
				if(result == DialogResult.No) {	this.Cursor = Cursors.Default; return;}
			}
			if( repairHandler != null)
			{
				// With no subscriber, res stays false and the success message and box reset are
				// skipped.
				res = repairHandler(this.ckbRepairAll.Checked,this.ckbRepairCommon.Checked);
			}
			// A false result, from the handler or from no subscriber, skips the message, leaves
			// the boxes checked and only restores the cursor.
			if( res == true)
			{
				MessageBox.Show(Language.GetString(20027),Language.GetString(20028),MessageBoxButtons.OK,MessageBoxIcon.Information);
                // Unchecking here does not raise Click, so the other box stays disabled and Repair
                // stays enabled until the user clicks again.
                this.ckbRepairAll.Checked = false;
                this.ckbRepairCommon.Checked = false;
			}
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// The handler returns nothing, so the button changes state whatever the subscriber did.
		/// </summary>
		private void btnCTFMonActivate_Click(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
            if (activateCTFMonHandler != null)
			{
				// NONE is passed because the helper toggle is not tied to a specific common
				// setting.
				activateCTFMonHandler(true,CommonSettings.NONE);
			}
			// Disabling Activate runs btnCTFMonActivate_EnabledChanged, which turns the label red
			// and enables Deactivate.
			this.btnCTFMonActivate.Enabled = false;
			this.Cursor = Cursors.Default;
		}

		private void btnCTFMonDeactivate_Click(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			if(activateCTFMonHandler != null)
			{
				activateCTFMonHandler(false,CommonSettings.NONE);
			}
			// Re-enabling Activate makes its EnabledChanged handler restore the default label and
			// disable Deactivate.
			this.btnCTFMonActivate.Enabled = true;
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Enabling or disabling Activate also drives the label text, its colour and the Deactivate
		/// button, so the click handlers only need to set Activate.
		/// </summary>
		private void btnCTFMonActivate_EnabledChanged(object sender, System.EventArgs e)
		{
			// WinForms raises EnabledChanged only when the value actually changes, so setting
			// Activate to its current state leaves the label and Deactivate as they are.
			if(btnCTFMonActivate.Enabled )
			{
				this.lblCTFMon.Text =  Language.GetString(20044);
				this.lblCTFMon.ForeColor = SystemColors.ControlText;
				this.btnCTFMonDeactivate.Enabled = false;
			}
			else
			{
				this.lblCTFMon.Text = Language.GetString(20045);
				this.lblCTFMon.ForeColor = Color.Red;
				this.btnCTFMonDeactivate.Enabled = true;
			}
		}
		
		#endregion
	}


}
