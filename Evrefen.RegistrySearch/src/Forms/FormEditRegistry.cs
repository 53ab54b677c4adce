/*
 * Runs a dialog for entering or editing one registry value: its hive, sub-key path, value name,
 * type and value. The caller sets the properties before the dialog is shown, and the Load handler
 * then fills the hex/text editor from KeyValue according to its runtime type. On OK the fields are
 * parsed into a new RegKey whose value has a matching .NET type (string, byte[], string[] or
 * UInt32). That RegKey is handed to the OnFinish subscribers, and the dialog then closes unless a
 * handler set IsError. The type choice controls the editor's hex width and the form height, and
 * the key handlers send Escape to cancel and Return to OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.Common.RegistryLib;
using Evrefen.Common.Logging;

namespace Evrefen.RegistrySearch.Forms
{
	internal class FormEditRegistry : System.Windows.Forms.Form
	{
		/// <summary>
		/// Raised at most once per OK click, and only after the hive and DWORD input have passed
		/// their checks. With no subscriber the dialog simply closes.
		/// </summary>
		internal event RegistryKeyHandler OnFinish;
		private Log _logger;
		
		private bool _readonly;
		/// <summary>
		/// Only written through KeyValue, so it stays null only while KeyValue has never been set.
		/// </summary>
		private object _keyvalue;
		/// <summary>
		/// Reset to false at the start of each OK click and read right after OnFinish returns.
		/// </summary>
		private bool _iserror;

		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private SteepValley.Windows.Forms.XPDivider xpDivider1;
		private System.Windows.Forms.Label lblDescription;
		private SteepValley.Windows.Forms.XPDivider xpDivider2;
		private System.Windows.Forms.ComboBox cboMainKey;
		private System.Windows.Forms.Label lblKeyValue;
		private System.Windows.Forms.Label lblType;
		private System.Windows.Forms.ComboBox cboType;
		private System.Windows.Forms.TextBox txtKeyName;
		private System.Windows.Forms.Label lblKeyName;
		private System.Windows.Forms.TextBox txtSubKey;
		private System.Windows.Forms.Label lblSubKey;
		private System.Windows.Forms.Label lblMainKey;
		private TD.Eyefinder.HeaderControl headerRegistry;
		private TD.Eyefinder.HeaderControl headerDescription;
		private SteepValley.Windows.Forms.XPBalloonTip xpBalloonTip1;
		private SteepValley.Windows.Forms.XPFocusProvider xpFocusProvider1;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Label lblKeyValueBytes;
		private System.Windows.Forms.HelpProvider helpProvider1;
		private Evrefen.Controls.HexTextbox hexTextbox1;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Reads and writes the combo text directly. Text that is not one of the hive names is kept
		/// here and is only rejected at OK, where the hive is chosen by exact match.
		/// </summary>
		internal string MainKey
		{
			get{return this.cboMainKey.Text;}
			set{this.cboMainKey.Text = value;}
		}
		internal string SubKey
		{
			get{return this.txtSubKey.Text;}
			set{this.txtSubKey.Text = value;}
		}
		internal string KeyName
		{
			get{return this.txtKeyName.Text;}
			// A null name throws, because Equals is called on it. A name equal to string 10065
			// sets the txtKeyName field itself to null, and btnOK_Click turns a null field into an
			// empty key name.
			set
			{
				if(value.Equals(Language.GetString(10065)))
				{
					this.txtKeyName = null;
				}
				else
				{
					this.txtKeyName.Text = value;
				}
			}
		}
		internal object KeyValue
		{
			get{return this._keyvalue;}
			set
			{
				// A null value is stored as an empty string, so the Load handler shows an empty
				// editor.
				if(value == null)
					this._keyvalue = string.Empty;
				else
					this._keyvalue = value;
			}
		}
		internal string KeyType
		{
			// Returns the displayed text, which btnOK_Click compares against the language strings
			// of the four types.
			get{return this.cboType.Text;}
			set
			{
				// A null type selects the first list item, so the type list must be filled before
				// this setter is used.
				if(value == null)
					this.cboType.Text = this.cboType.Items[0].ToString();
				else
					this.cboType.Text = value;
			}
		}
		internal bool ReadOnly
		{
			get{return _readonly;}
			// Setting true also changes the title, but setting false leaves the title as it is.
			set{
				_readonly = value;
				// In read-only mode only the hive and sub-key are locked; the name, type and value
				// stay editable.
				cboMainKey.Enabled = !_readonly;
				txtSubKey.ReadOnly = _readonly;

				if(value)
					this.Text = Language.GetString(10104);

			}
		}
		internal bool IsError
		{
			// Write-only; handlers of OnFinish use it to keep the dialog open.
			set{_iserror = value;}
		}
	
		internal FormEditRegistry()
		{
			_logger = LogManager.GetLogger(typeof(FormEditRegistry));
			// Creates the controls that the culture step and MyInitializeComponent then fill.
			InitializeComponent();
	
			// The culture is set before MyInitializeComponent so the localized strings below are
			// loaded for the application culture.
			System.Threading.Thread.CurrentThread.CurrentCulture = ApplicationCulture.GetAppCulture;
			MyInitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			// Any exception thrown during disposal is swallowed.
			try
			{
				if (disposing && components != null) 
				{
					components.Dispose();
				}
				base.Dispose(disposing);
			}
			catch{}
			finally{}
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormEditRegistry));
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.headerDescription = new TD.Eyefinder.HeaderControl();
			this.lblDescription = new System.Windows.Forms.Label();
			this.xpDivider1 = new SteepValley.Windows.Forms.XPDivider();
			this.headerRegistry = new TD.Eyefinder.HeaderControl();
			this.hexTextbox1 = new Evrefen.Controls.HexTextbox();
			this.lblKeyValueBytes = new System.Windows.Forms.Label();
			this.xpDivider2 = new SteepValley.Windows.Forms.XPDivider();
			this.cboMainKey = new System.Windows.Forms.ComboBox();
			this.lblKeyValue = new System.Windows.Forms.Label();
			this.lblType = new System.Windows.Forms.Label();
			this.cboType = new System.Windows.Forms.ComboBox();
			this.txtKeyName = new System.Windows.Forms.TextBox();
			this.lblKeyName = new System.Windows.Forms.Label();
			this.txtSubKey = new System.Windows.Forms.TextBox();
			this.lblSubKey = new System.Windows.Forms.Label();
			this.lblMainKey = new System.Windows.Forms.Label();
			this.xpBalloonTip1 = new SteepValley.Windows.Forms.XPBalloonTip(this.components);
			this.xpFocusProvider1 = new SteepValley.Windows.Forms.XPFocusProvider(this.components);
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.headerDescription.SuspendLayout();
			this.headerRegistry.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(424, 304);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 13;
			this.btnCancel.Text = "button1";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.btnCancel.KeyUp +=new KeyEventHandler(Control_KeyUp);
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.BackColor = System.Drawing.SystemColors.Control;
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOK.Location = new System.Drawing.Point(336, 304);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 11;
			this.btnOK.Text = "button2";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.btnOK.KeyUp +=new KeyEventHandler(Control_KeyUp);
			// 
			// headerDescription
			// 
			this.headerDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.headerDescription.Controls.Add(this.lblDescription);
			this.headerDescription.Controls.Add(this.xpDivider1);
			this.headerDescription.HeaderFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.headerDescription.HeaderStyle = TD.Eyefinder.HeaderStyle.Blue2007;
			this.headerDescription.Location = new System.Drawing.Point(16, 8);
			this.headerDescription.Name = "headerDescription";
			this.headerDescription.Size = new System.Drawing.Size(488, 88);
			this.headerDescription.TabIndex = 12;
			this.headerDescription.Text = "headerDescription";
			// 
			// lblDescription
			// 
			this.lblDescription.Location = new System.Drawing.Point(24, 32);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(456, 56);
			this.lblDescription.TabIndex = 21;
			this.lblDescription.Text = "label1";
			// 
			// xpDivider1
			// 
			this.xpDivider1.Location = new System.Drawing.Point(8, 24);
			this.xpDivider1.Name = "xpDivider1";
			this.xpDivider1.PointSize = new System.Drawing.Size(3, 3);
			this.xpDivider1.ShadowSize = new System.Drawing.Size(5, 5);
			this.xpDivider1.Size = new System.Drawing.Size(8, 64);
			this.xpDivider1.SpacingSize = new System.Drawing.Size(2, 2);
			this.xpDivider1.TabIndex = 20;
			// 
			// headerRegistry
			// 
			this.headerRegistry.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.headerRegistry.BackColor = System.Drawing.Color.White;
			this.headerRegistry.Controls.Add(this.hexTextbox1);
			this.headerRegistry.Controls.Add(this.lblKeyValueBytes);
			this.headerRegistry.Controls.Add(this.xpDivider2);
			this.headerRegistry.Controls.Add(this.cboMainKey);
			this.headerRegistry.Controls.Add(this.lblKeyValue);
			this.headerRegistry.Controls.Add(this.lblType);
			this.headerRegistry.Controls.Add(this.cboType);
			this.headerRegistry.Controls.Add(this.txtKeyName);
			this.headerRegistry.Controls.Add(this.lblKeyName);
			this.headerRegistry.Controls.Add(this.txtSubKey);
			this.headerRegistry.Controls.Add(this.lblSubKey);
			this.headerRegistry.Controls.Add(this.lblMainKey);
			this.headerRegistry.HeaderFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.headerRegistry.HeaderStyle = TD.Eyefinder.HeaderStyle.Blue2007;
			this.headerRegistry.Location = new System.Drawing.Point(16, 104);
			this.headerRegistry.Name = "headerRegistry";
			this.headerRegistry.Size = new System.Drawing.Size(488, 192);
			this.headerRegistry.TabIndex = 13;
			this.headerRegistry.Text = "headerRegistry";
			// 
			// hexTextbox1
			// 
			this.hexTextbox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.hexTextbox1.BackColor = System.Drawing.SystemColors.Control;
			this.hexTextbox1.BackColorHex = System.Drawing.Color.WhiteSmoke;
			this.hexTextbox1.BackColorSplitter = System.Drawing.SystemColors.Control;
			this.hexTextbox1.BackColorUnicode = System.Drawing.Color.White;
			this.hexTextbox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.hexTextbox1.FontHex = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.hexTextbox1.FontUnicode = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.hexTextbox1.ForeColorHex = System.Drawing.SystemColors.WindowText;
			this.hexTextbox1.ForeColorUnicode = System.Drawing.SystemColors.WindowText;
			this.hexTextbox1.Location = new System.Drawing.Point(24, 160);
			this.hexTextbox1.Name = "hexTextbox1";
			this.hexTextbox1.Size = new System.Drawing.Size(456, 20);
			this.hexTextbox1.TabIndex = 37;
			this.hexTextbox1.WidthHex = 206;
			this.hexTextbox1.Resize += new System.EventHandler(this.hexTextbox1_Resize);
			this.hexTextbox1.MouseHover += new System.EventHandler(this.MouserHover);
			this.hexTextbox1.MouseLeave += new System.EventHandler(this.MouserLeave);
			this.hexTextbox1.KeyDownUnicode += new System.Windows.Forms.KeyEventHandler(Control_KeyUp);
			// 
			// lblKeyValueBytes
			// 
			this.lblKeyValueBytes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblKeyValueBytes.Location = new System.Drawing.Point(328, 144);
			this.lblKeyValueBytes.Name = "lblKeyValueBytes";
			this.lblKeyValueBytes.Size = new System.Drawing.Size(152, 16);
			this.lblKeyValueBytes.TabIndex = 36;
			this.lblKeyValueBytes.Text = "label1";
			this.lblKeyValueBytes.Visible = false;
			// 
			// xpDivider2
			// 
			this.xpDivider2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.xpDivider2.Location = new System.Drawing.Point(8, 24);
			this.xpDivider2.Name = "xpDivider2";
			this.xpDivider2.PointSize = new System.Drawing.Size(3, 3);
			this.xpDivider2.ShadowSize = new System.Drawing.Size(5, 5);
			this.xpDivider2.Size = new System.Drawing.Size(8, 168);
			this.xpDivider2.SpacingSize = new System.Drawing.Size(2, 2);
			this.xpDivider2.TabIndex = 34;
			// 
			// cboMainKey
			// 
			this.cboMainKey.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.cboMainKey.Location = new System.Drawing.Point(24, 40);
			this.xpFocusProvider1.SetMargin(this.cboMainKey, 0);
			this.cboMainKey.Name = "cboMainKey";
			this.xpFocusProvider1.SetShowFocus(this.cboMainKey, true);
			this.cboMainKey.Size = new System.Drawing.Size(176, 21);
			this.cboMainKey.TabIndex = 1;
			this.cboMainKey.KeyUp += new KeyEventHandler(Control_KeyUp);
			this.cboMainKey.SelectedIndexChanged += new System.EventHandler(this.cboMainKey_SelectedIndexChanged);
			// 
			// lblKeyValue
			// 
			this.lblKeyValue.Location = new System.Drawing.Point(24, 144);
			this.lblKeyValue.Name = "lblKeyValue";
			this.lblKeyValue.Size = new System.Drawing.Size(208, 16);
			this.lblKeyValue.TabIndex = 31;
			this.lblKeyValue.Text = "label1";
			// 
			// lblType
			// 
			this.lblType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblType.Location = new System.Drawing.Point(368, 104);
			this.lblType.Name = "lblType";
			this.lblType.Size = new System.Drawing.Size(112, 16);
			this.lblType.TabIndex = 30;
			this.lblType.Text = "label1";
			// 
			// cboType
			// 
			this.cboType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cboType.Location = new System.Drawing.Point(368, 120);
			this.xpFocusProvider1.SetMargin(this.cboType, 0);
			this.cboType.Name = "cboType";
			this.xpFocusProvider1.SetShowFocus(this.cboType, true);
			this.cboType.Size = new System.Drawing.Size(112, 21);
			this.cboType.TabIndex = 7;
			this.cboType.KeyUp += new KeyEventHandler(Control_KeyUp);
			this.cboType.TextChanged += new System.EventHandler(this.cboType_TextChanged);
			this.cboType.SelectedIndexChanged += new System.EventHandler(this.cboType_SelectedIndexChanged);
			// 
			// txtKeyName
			// 
			this.txtKeyName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.txtKeyName.Location = new System.Drawing.Point(24, 120);
			this.xpFocusProvider1.SetMargin(this.txtKeyName, 0);
			this.txtKeyName.MaxLength = 255;
			this.txtKeyName.Name = "txtKeyName";
			this.xpFocusProvider1.SetShowFocus(this.txtKeyName, true);
			this.txtKeyName.Size = new System.Drawing.Size(336, 20);
			this.txtKeyName.TabIndex = 5;
			this.txtKeyName.Text = "";
			this.txtKeyName.MouseHover +=new EventHandler(MouserHover);
			this.txtKeyName.MouseLeave +=new EventHandler(MouserLeave);
			this.txtKeyName.KeyUp += new KeyEventHandler(Control_KeyUp);
			// 
			// lblKeyName
			// 
			this.lblKeyName.Location = new System.Drawing.Point(24, 104);
			this.lblKeyName.Name = "lblKeyName";
			this.lblKeyName.Size = new System.Drawing.Size(192, 16);
			this.lblKeyName.TabIndex = 27;
			this.lblKeyName.Text = "label1";
			// 
			// txtSubKey
			// 
			this.txtSubKey.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.helpProvider1.SetHelpKeyword(this.txtSubKey, "");
			this.helpProvider1.SetHelpString(this.txtSubKey, "");
			this.txtSubKey.Location = new System.Drawing.Point(24, 80);
			this.xpFocusProvider1.SetMargin(this.txtSubKey, 0);
			this.txtSubKey.MaxLength = 130;
			this.txtSubKey.Name = "txtSubKey";
			this.xpFocusProvider1.SetShowFocus(this.txtSubKey, true);
			this.helpProvider1.SetShowHelp(this.txtSubKey, false);
			this.txtSubKey.Size = new System.Drawing.Size(456, 20);
			this.txtSubKey.TabIndex = 3;
			this.txtSubKey.Text = "";
			this.txtSubKey.MouseHover +=new EventHandler(MouserHover);
			this.txtSubKey.MouseLeave +=new EventHandler(MouserLeave);
			this.txtSubKey.KeyUp += new KeyEventHandler(Control_KeyUp);
			// 
			// lblSubKey
			// 
			this.lblSubKey.Location = new System.Drawing.Point(24, 64);
			this.lblSubKey.Name = "lblSubKey";
			this.lblSubKey.Size = new System.Drawing.Size(456, 16);
			this.lblSubKey.TabIndex = 25;
			this.lblSubKey.Text = "label1";
			// 
			// lblMainKey
			// 
			this.lblMainKey.Location = new System.Drawing.Point(24, 24);
			this.lblMainKey.Name = "lblMainKey";
			this.lblMainKey.Size = new System.Drawing.Size(128, 16);
			this.lblMainKey.TabIndex = 24;
			this.lblMainKey.Text = "label1";
			// 
			// xpBalloonTip1
			// 
			this.xpBalloonTip1.Enabled = true;
			// 
			// helpProvider1
			// 
			this.helpProvider1.HelpNamespace = "";
			// 
			// FormEditRegistry
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.White;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(520, 336);
			this.Controls.Add(this.headerRegistry);
			this.Controls.Add(this.headerDescription);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.HelpButton = true;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormEditRegistry";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "FormEditRegistry";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.FormEditRegistry_Load);
			this.headerDescription.ResumeLayout(false);
			this.headerRegistry.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region MyInitializeComponent

		/// <summary>
		/// A failure here is logged and the form still opens, possibly with empty combo boxes.
		/// </summary>
		private void MyInitializeComponent()
		{
			try
			{
				SetCultureInfo();
				SetComboMainKey();
				SetComboType();
			}
			catch(Exception ex)
			{
				_logger.Error("MyInitializeComponent",ex);
			}
		}

		/// <summary>
		/// Each input gets the same string id for its tooltip and its help string, so hovering and
		/// the help button show the same text.
		/// </summary>
		private void SetCultureInfo()
		{
			this.Text = Language.GetString(10107);
			this.lblDescription.Text = Language.GetString(10095);
			this.lblMainKey.Text = Language.GetString(10096);
			this.lblSubKey.Text = Language.GetString(10097);
			this.lblKeyName.Text = Language.GetString(10042);
			this.lblType.Text = Language.GetString(10043);
			this.lblKeyValue.Text = Language.GetString(10044);
			this.lblKeyValueBytes.Text = Language.GetString(10110);
			this.headerDescription.Text = Language.GetString(10029);
			this.headerRegistry.Text = Language.GetString(10098);
			this.btnOK.Text = Language.GetString(10093);
			this.btnCancel.Text = Language.GetString(10094);
			
            this.toolTip1.SetToolTip(this.cboMainKey,Language.GetString(10103));
			this.toolTip1.SetToolTip(this.cboType,Language.GetString(10101));
			this.toolTip1.SetToolTip(this.txtKeyName,Language.GetString(10100));
			this.toolTip1.SetToolTip(this.txtSubKey,Language.GetString(10099));
			this.toolTip1.SetToolTip(this.hexTextbox1,Language.GetString(10102));

			this.helpProvider1.SetHelpString(this.cboMainKey,Language.GetString(10103));
			this.helpProvider1.SetHelpString(this.cboType,Language.GetString(10101));
			this.helpProvider1.SetHelpString(this.txtKeyName,Language.GetString(10100));
			this.helpProvider1.SetHelpString(this.txtSubKey,Language.GetString(10099));
			this.helpProvider1.SetHelpString(this.hexTextbox1,Language.GetString(10102));
		}

		#endregion

		#region EventHandlers

		/// <summary>
		/// Closes without raising OnFinish, so nothing is handed back. Escape reaches this method
		/// through Control_KeyUp.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			_logger.Info("btnCancel_Click ->");
			this.Close();
			_logger.Info("btnCancel_Click <-");
		}

		/// <summary>
		/// Builds a RegKey step by step from the hive, sub-key, name, type and value. Each
		/// validation failure returns early with a warning and leaves the dialog open. This method
		/// is also run from Control_KeyUp when Return is pressed.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			RegKey rKey = null;
			uint add_int = 0;

			try
			{
				_logger.Info("btnOK_Click ->");

				this.IsError = false;

				rKey = new RegKey();

				#region MainKey

				// The hive is chosen by exact match against the names in SetComboMainKey; any
				// other text shows a warning and the dialog stays open with nothing handed back.
				if (this.cboMainKey.Text.Equals(Microsoft.Win32.Registry.ClassesRoot.Name))
					rKey.MainKey = Microsoft.Win32.Registry.ClassesRoot;
				else if (this.cboMainKey.Text.Equals(Microsoft.Win32.Registry.CurrentUser.Name))
					rKey.MainKey = Microsoft.Win32.Registry.CurrentUser;
				else if (this.cboMainKey.Text.Equals(Microsoft.Win32.Registry.LocalMachine.Name))
					rKey.MainKey = Microsoft.Win32.Registry.LocalMachine;
				else if (this.cboMainKey.Text.Equals(Microsoft.Win32.Registry.CurrentConfig.Name))
					rKey.MainKey = Microsoft.Win32.Registry.CurrentConfig;
				else if (this.cboMainKey.Text.Equals(Microsoft.Win32.Registry.Users.Name))
					rKey.MainKey = Microsoft.Win32.Registry.Users;
				else
				{
					MessageBox.Show(Language.GetString(10106),Language.GetString(10088),MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}

				#endregion MainKey
				#region SubKey

				// Taken as typed with no check, so an empty sub-key path is passed on as it is.
				rKey.SubKey = this.txtSubKey.Text;

				#endregion SubKey
				#region KeyName

				// The null test covers the case where the KeyName setter replaced the text box
				// field with null.
				if (this.txtKeyName == null || this.txtKeyName.Text.Equals(string.Empty))
				{
					rKey.KeyName = string.Empty;
				}
				else
				{
					rKey.KeyName = this.txtKeyName.Text;
				}

				#endregion KeyName
				#region KeyType

				// Type text is compared with the same language strings that SetComboType puts in
				// the list, so both must use the same string ids.
				if (this.cboType.Text.Equals(Language.GetString(10060)))
				{
					rKey.KeyType = typeof(string);
					// A string value is read from the text side of the editor.
					rKey.KeyValue = this.hexTextbox1.TextUniCode;
				}
				else if (this.cboType.Text.Equals(Language.GetString(10059)))
				{
					rKey.KeyType = typeof(byte[]);
					// A binary value is read from the hex side as raw bytes.
					rKey.KeyValue = this.hexTextbox1.TextBinary;
				}
				else if (this.cboType.Text.Equals(Language.GetString(10061)))
				{
					rKey.KeyType = typeof(string[]);
					// The multi-string value is stored one element per line: carriage returns are
					// dropped and line feeds split the entries, so "a\r\nb" is stored as { "a", "b" }.
					rKey.KeyValue = this.hexTextbox1.TextUniCode.Replace("\r","").Split('\n');
				}
				else if (this.cboType.Text.Equals(Language.GetString(10062)))
				{
					// The DWORD type is represented as an unsigned 32-bit integer.
					rKey.KeyType = typeof(System.UInt32);

					try
					{
						// Convert.ToUInt32 throws on text that is not a number or is outside 0 to
						// 4294967295, and on empty text; the catch below shows the same warning
						// for all of these and leaves the dialog open.
						add_int = Convert.ToUInt32(this.hexTextbox1.TextUniCode);

						if (add_int > UInt32.MaxValue || add_int < 0)
						{
							MessageBox.Show(Language.GetString(10109),Language.GetString(10088),MessageBoxButtons.OK,MessageBoxIcon.Warning);
							return;
						}
					}
					catch
					{
						MessageBox.Show(Language.GetString(10109),Language.GetString(10088),MessageBoxButtons.OK,MessageBoxIcon.Warning);
						return;
					}
					// For example, the typed text "42" is stored as 42u.
					rKey.KeyValue = add_int;
				}
				#endregion KeyType

				// If the type text matches none of the four strings, KeyType and KeyValue are not
				// assigned here, and OnFinish is still raised.
				if (this.OnFinish != null)
				{
					this.OnFinish(rKey);
				}

				// A handler of OnFinish can set IsError to true to keep the dialog open; the flag
				// is reset to false at the start of each OK click.
				if(!this._iserror)
					this.Close();
			}
			catch(Exception ex)
			{
				// An unexpected exception is logged, and the dialog stays open because Close is
				// skipped.
				_logger.Error("btnOK_Click",ex);
			}
			finally
			{
				// The RegKey is disposed after OnFinish returns, so a handler must copy anything
				// it needs to keep rather than hold on to the instance.
				if(rKey != null)
					rKey.Dispose();
                
				rKey = null;
				_logger.Info("btnOK_Click <-");
			}
		}

		/// <summary>
		/// Wired to txtKeyName, txtSubKey and hexTextbox1. The type test is exact, so only a sender
		/// whose runtime type is exactly TextBox gets the balloon.
		/// </summary>
		private void MouserHover(object sender, System.EventArgs e)
		{
			// Balloon tips are shown only for plain TextBox senders; the balloon replaces the
			// normal tooltip while the mouse is over the control.
			if(sender.GetType().Equals(typeof(TextBox)))
			{
				this.xpBalloonTip1.Show(sender as Control, Language.GetString(10029), this.toolTip1.GetToolTip(sender as Control), SteepValley.Windows.Forms.BalloonTipAPI.ToolTipIcon.Info);
				this.toolTip1.Active = false;
			}
		}

		/// <summary>
		/// Hides the balloon and turns the normal tooltip back on, undoing what MouserHover did.
		/// </summary>
		private void MouserLeave(object sender, System.EventArgs e)
		{
			if(sender.GetType().Equals(typeof(TextBox)))
			{
				this.xpBalloonTip1.Hide(sender as Control);
				this.toolTip1.Active = true;
			}
		}

		/// <summary>
		/// Replaces the typed text with the first item, in list order, whose name appears inside
		/// the text, compared case-insensitively.
		/// </summary>
		private void cboType_TextChanged(object sender, System.EventArgs e)
		{
			bool correct = false;
			
			// Empty text is left alone with no warning, so clearing the box does not show a
			// message.
			if(this.cboType.Text.Equals(string.Empty))
				return;

			foreach(object o in this.cboType.Items)
			{
				// The multi-string entry is accepted as typed, ahead of the substring match, so
				// its text is never replaced by another item.
				if (this.cboType.Text.Equals(Language.GetString(10061)))
				{
					correct = true;
					break;
				}
				else if(this.cboType.Text.ToLower().IndexOf(o.ToString().ToLower()) != -1)
				{
					this.cboType.Text = o.ToString();
					correct = true;
					break;
				}
			}

			if(!correct)
			{
				MessageBox.Show(Language.GetString(10105),Language.GetString(10088),MessageBoxButtons.OK,MessageBoxIcon.Warning);
				// On no match the type falls back to the second item, which SetComboType also uses
				// as the default.
				this.cboType.Text = this.cboType.Items[1].ToString();
			}
			
		}

		/// <summary>
		/// For example, a form 500 high that is switched to binary stays 500 high, while switching
		/// it to the string type sets the height to 368.
		/// </summary>
		private void cboType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The editor's hex column width and the byte label depend on the type, so they are
			// updated before the height changes.
			this.hexTextbox1_Resize(sender,e);

			if(this.cboType.Text.Equals(Language.GetString(10059)))
			{
				// The binary and multi-string types need a taller editor; the form is only grown
				// to 460, never shrunk, while other types always reset it to 368.
				if(this.Height < 460)
					this.Height = 460;
			}
			else if (this.cboType.Text.Equals(Language.GetString(10061)))
			{
				if(this.Height < 460)
					this.Height = 460;
			}
			else
			{
				this.Height = 368;
			}
		}

		/// <summary>
		/// For example, the typed text "HKEY_CURRENT_USER\Software" contains the CurrentUser hive
		/// name and becomes "HKEY_CURRENT_USER".
		/// </summary>
		private void cboMainKey_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			bool correct = false;

			if(this.cboMainKey.Text.Equals(string.Empty))
				return;

			foreach(object o in this.cboMainKey.Items)
			{
				// Typed text that contains a hive name, compared case-insensitively, is replaced
				// by the first matching hive in list order.
				if(this.cboMainKey.Text.ToLower().IndexOf(o.ToString().ToLower()) != -1)
				{
					this.cboMainKey.Text = o.ToString();
					correct = true;
					break;
				}
			}

			if(!correct)
			{
				MessageBox.Show(Language.GetString(10106),Language.GetString(10088),MessageBoxButtons.OK,MessageBoxIcon.Warning);
				// On no match the hive falls back to the second item, which SetComboMainKey also
				// uses as the default.
				this.cboMainKey.Text = this.cboMainKey.Items[1].ToString();
			}
		}

		/// <summary>
		/// The null check only matters when KeyValue was never set, because the setter turns null
		/// into an empty string.
		/// </summary>
		private void FormEditRegistry_Load(object sender, System.EventArgs e)
		{
			if(this.KeyValue == null)
				return;
				
			// The editor view follows the runtime type of the value: a byte array fills the hex
			// side, a string array is shown one entry per line, and anything else is shown through
			// ToString.
			if(this.KeyValue.GetType() == typeof(byte[]))
			{
				this.hexTextbox1.TextBinary = (byte[])this.KeyValue;
			}
			else if(this.KeyValue.GetType() == typeof(string[]))
			{
				this.hexTextbox1.TextUniCode = string.Join("\r\n", (string[])this.KeyValue);
			}
			else
			{
				this.hexTextbox1.TextUniCode = this.KeyValue.ToString();
			}

		}

		/// <summary>
		/// Also runs on every resize of the editor, which reapplies the hex width for the current
		/// type. Layout is suspended while width and visibility change together.
		/// </summary>
		private void hexTextbox1_Resize(object sender, System.EventArgs e)
		{
			this.hexTextbox1.SuspendLayout();

			if(this.cboType.Text.Equals(Language.GetString(10059)))
			{
				// A hex width of 3 leaves almost only the text side visible; binary editing widens
				// the hex side and shows the byte-count label.
				this.hexTextbox1.WidthHex = 155;
				this.lblKeyValueBytes.Visible = true;
			}
			else if(this.cboType.Text.Equals(Language.GetString(10061)))
			{
				this.hexTextbox1.WidthHex = 3;
				this.lblKeyValueBytes.Visible = false;
			}
			else
			{
				this.hexTextbox1.WidthHex = 3;
				this.lblKeyValueBytes.Visible = false;
			}

			this.hexTextbox1.ResumeLayout();
		}

		#endregion EventHandlers

		#region private methods

		/// <summary>
		/// The names come from the Registry static keys, so they match the exact comparisons in
		/// btnOK_Click.
		/// </summary>
		private void SetComboMainKey()
		{
			string[] items = null;
			items = new string[] {
				Microsoft.Win32.Registry.ClassesRoot.Name,
				Microsoft.Win32.Registry.CurrentUser.Name,
				Microsoft.Win32.Registry.LocalMachine.Name,
				Microsoft.Win32.Registry.CurrentConfig.Name,
				Microsoft.Win32.Registry.Users.Name};
					  

			this.cboMainKey.Items.AddRange(items);
			// The second hive in the list is the default selection.
			this.cboMainKey.Text = items[1];

			items = null;
		}

		/// <summary>
		/// Item order matters: the KeyType setter uses Items[0] for a null type, and
		/// cboType_TextChanged falls back to Items[1].
		/// </summary>
		private void SetComboType()
		{
			string[] items = null;
			items = new string[] {
				Language.GetString(10059),
				Language.GetString(10060),
				Language.GetString(10061),
				Language.GetString(10062)};
					  

			this.cboType.Items.AddRange(items);
			// The second type in the list is the default selection.
			this.cboType.Text = items[1];

			items = null;
		}

		#endregion private methods

		#region private control events

		/// <summary>
		/// Escape cancels from any hooked control. Return submits only for string and DWORD types,
		/// since binary and multi-string input may need the Return key.
		/// </summary>
		private void Control_KeyUp(object sender, KeyEventArgs e)
		{
			// Escape is handled for every control that has this handler attached, whatever the
			// selected type.
			if(e.KeyCode == Keys.Escape)
			{
				this.btnCancel_Click(sender,EventArgs.Empty);
			}
			else if(e.KeyCode == Keys.Return)
			{
				// Return submits only for the string and DWORD types.
				if(this.cboType.Text.Equals(Language.GetString(10060))
					|| this.cboType.Text.Equals(Language.GetString(10062)))
				this.btnOK_Click(sender,EventArgs.Empty);
			}
		}

		#endregion private control events

	}
}
