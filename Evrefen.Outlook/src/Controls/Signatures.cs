/*
 * Lists signature names from a SignatureCollection and previews the selected signature in a
 * read-only rich text box, using its RTF file, then its text file, then a message. The export,
 * import and delete buttons raise events for the host rather than doing the work themselves.
 * Export and delete pass either the whole stored collection or a new collection built from the
 * selected names. The host must call GetSignatures before selecting, exporting or deleting,
 * because _signCol is null until then. The IsRunning setter decides whether import asks for
 * confirmation first, and hovering any wired control sends its tooltip text as status text.
 */
using System;
using System.Windows.Forms;

using Evrefen.Common;
using Evrefen.Common.Logging;

using Evrefen.Outlook.Data;

namespace Evrefen.Outlook.Controls{
	/// <summary>
	/// contain all text signatures
	/// </summary>
	internal class Signatures : System.Windows.Forms.UserControl {
		
		#region class-events
		/// <summary>
		/// Carries either the stored collection or a new collection holding only the selected
		/// signatures.
		/// </summary>
		internal event SignatureHandler						OnExport;
		/// <summary>
		/// Carries a control's tooltip text on hover and an empty string on leave.
		/// </summary>
		internal event StringReturnEventHandler				OnSetStatusText;
		/// <summary>
		/// Passes on the import button's sender and event args unchanged, after any confirmation.
		/// </summary>
		internal event EventHandler							OnImport;
		/// <summary>
		/// Raised only after the user confirms the deletion, with the same whole-or-selected rule
		/// as OnExport.
		/// </summary>
		internal event SignatureHandler						OnDeleteSign;
		#endregion							
	
		#region class-members
		private Log						_logger;
		private GetWindowsVersion		_winver;
		/// <summary>
		/// Assigned by GetSignatures. The selection, export and delete handlers look it up by
		/// displayed name, and Dispose clears it and sets it to null.
		/// </summary>
		private SignatureCollection		_signCol;
		private bool					_disposed;
		/// <summary>
		/// Written only through IsRunning. It starts false, so import runs without a warning until
		/// the host sets it to true.
		/// </summary>
		private bool					_isrunning;
		/// <summary>
		/// Put in front of the import warning text, separated by a space.
		/// </summary>
		private string					_appname;
		#endregion	

		#region con-/destructors
		internal Signatures(bool isInstalled, string appName){
			_logger			= LogManager.GetLogger(typeof(Signatures));
			_appname		= appName;

			InitializeComponent();
			// Must follow InitializeComponent, because it sets texts on the controls created there
			// and may disable them.
			MyInitializeComponent(isInstalled);
		}	//	ctor

		#endregion

		#region Dispose-Pattern
		protected override void Dispose(bool disposing){
			try{
				if (disposing){	
					// GetSignatures checks this flag so it does not refill the controls after
					// disposal.
					_disposed		= true;
					_winver			= null;
					if (_signCol != null){
						_signCol.Clear();
					}
					_signCol		= null;
					_logger			= null;

					if( components != null ){
						components.Dispose();
					}
				}
				// The empty catch swallows any exception from this cleanup, including one from
				// base.Dispose.
				base.Dispose( disposing );
			}catch{}
		}//	Dispose
		#endregion

		#region Component Designer generated code

		private System.Windows.Forms.ToolTip toolTip;
		private Evrefen.Onenote.Controls.CatDescription catDescription;
		private SteepValley.Windows.Forms.XPDivider xpDivider1;
		private SteepValley.Windows.Forms.XPDivider xpDivider2;
		private System.Windows.Forms.Button btnExport;
		private System.Windows.Forms.Button btnImport;
		private System.Windows.Forms.Label lblSignatures;
		private System.Windows.Forms.Label lblSignatur;
		private System.Windows.Forms.RichTextBox rtbSignature;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.ListBox lstSignatures;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components					= new System.ComponentModel.Container();
			this.toolTip					= new System.Windows.Forms.ToolTip( this.components );
			this.catDescription				= new Evrefen.Onenote.Controls.CatDescription();
			this.xpDivider1					= new SteepValley.Windows.Forms.XPDivider();
			this.lblSignatures				= new System.Windows.Forms.Label();
			this.lblSignatur				= new System.Windows.Forms.Label();
			this.xpDivider2					= new SteepValley.Windows.Forms.XPDivider();
			this.btnExport					= new System.Windows.Forms.Button();
			this.btnImport					= new System.Windows.Forms.Button();
			this.rtbSignature				= new System.Windows.Forms.RichTextBox();
			this.btnDelete					= new System.Windows.Forms.Button();
			this.lstSignatures				= new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// catDescription
			// 
			this.catDescription.Anchor		= ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.catDescription.BackColor	= System.Drawing.Color.White;
			this.catDescription.Location	= new System.Drawing.Point(8, 8);
			this.catDescription.Name		= "catDescription";
			this.catDescription.Size		= new System.Drawing.Size(656, 64);
			this.catDescription.TabIndex	= 0;
			// 
			// xpDivider1
			// 
			this.xpDivider1.Direction		= SteepValley.Windows.Forms.Direction.Horizontal;
			this.xpDivider1.Location		= new System.Drawing.Point(56, 84);
			this.xpDivider1.Name			= "xpDivider1";
			this.xpDivider1.PointSize		= new System.Drawing.Size(3, 3);
			this.xpDivider1.ShadowSize		= new System.Drawing.Size(5, 5);
			this.xpDivider1.Size			= new System.Drawing.Size(112, 8);
			this.xpDivider1.SpacingSize		= new System.Drawing.Size(2, 2);
			this.xpDivider1.TabIndex		= 8;
			// 
			// lblSignatures
			// 
			this.lblSignatures.AutoSize		= true;
			this.lblSignatures.Location		= new System.Drawing.Point(16, 80);
			this.lblSignatures.Name			= "lblSignatures";
			this.lblSignatures.Size			= new System.Drawing.Size(59, 16);
			this.lblSignatures.TabIndex		= 10;
			this.lblSignatures.Text			= "Signaturen";
			// 
			// lblSignatur
			// 
			this.lblSignatur.AutoSize		= true;
			this.lblSignatur.Location		= new System.Drawing.Point(176, 80);
			this.lblSignatur.Name			= "lblSignatur";
			this.lblSignatur.Size			= new System.Drawing.Size(35, 16);
			this.lblSignatur.TabIndex		= 18;
			this.lblSignatur.Text			= "label1";
			// 
			// xpDivider2
			// 
			this.xpDivider2.Anchor			= ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.xpDivider2.Direction		= SteepValley.Windows.Forms.Direction.Horizontal;
			this.xpDivider2.Location		= new System.Drawing.Point(208, 84);
			this.xpDivider2.Name			= "xpDivider2";
			this.xpDivider2.PointSize		= new System.Drawing.Size(3, 3);
			this.xpDivider2.ShadowSize		= new System.Drawing.Size(5, 5);
			this.xpDivider2.Size			= new System.Drawing.Size(456, 8);
			this.xpDivider2.SpacingSize		= new System.Drawing.Size(2, 2);
			this.xpDivider2.TabIndex		= 19;
			// 
			// btnExport
			// 
			this.btnExport.Anchor			= ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnExport.FlatStyle		= System.Windows.Forms.FlatStyle.System;
			this.btnExport.Location			= new System.Drawing.Point(48, 232);
			this.btnExport.Name				= "btnExport";
			this.btnExport.Size				= new System.Drawing.Size(88, 23);
			this.btnExport.TabIndex			= 20;
			this.btnExport.Text				= "button1";
			this.btnExport.Click			+= new System.EventHandler(this.btnExport_Click);
			this.btnExport.MouseHover		+= new System.EventHandler(this.Mouse_Hover);
			this.btnExport.MouseLeave		+= new System.EventHandler(this.Mouse_Leave);
			// 
			// btnImport
			// 
			this.btnImport.Anchor			= ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnImport.FlatStyle		= System.Windows.Forms.FlatStyle.System;
			this.btnImport.Location			= new System.Drawing.Point(48, 264);
			this.btnImport.Name				= "btnImport";
			this.btnImport.Size				= new System.Drawing.Size(88, 23);
			this.btnImport.TabIndex			= 21;
			this.btnImport.Text				= "button1";
			this.btnImport.Click			+= new System.EventHandler(this.btnImport_Click);
			this.btnImport.MouseHover		+= new System.EventHandler(this.Mouse_Hover);
			this.btnImport.MouseLeave		+= new System.EventHandler(this.Mouse_Leave);
			// 
			// rtbSignature
			// 
			this.rtbSignature.Anchor		= ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.rtbSignature.Location		= new System.Drawing.Point(184, 96);
			this.rtbSignature.Name			= "rtbSignature";
			this.rtbSignature.ReadOnly		= true;
			this.rtbSignature.Size			= new System.Drawing.Size(472, 224);
			this.rtbSignature.TabIndex		= 22;
			this.rtbSignature.Text			= "";
			this.rtbSignature.MouseHover	+= new System.EventHandler(this.Mouse_Hover);
			this.rtbSignature.MouseLeave	+= new System.EventHandler(this.Mouse_Leave);
			// 
			// btnDelete
			// 
			this.btnDelete.Anchor			= ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnDelete.BackColor		= System.Drawing.SystemColors.Control;
			this.btnDelete.FlatStyle		= System.Windows.Forms.FlatStyle.System;
			this.btnDelete.Location			= new System.Drawing.Point(48, 296);
			this.btnDelete.Name				= "btnDelete";
			this.btnDelete.Size				= new System.Drawing.Size(88, 23);
			this.btnDelete.TabIndex			= 23;
			this.btnDelete.Text				= "button1";
			this.btnDelete.Click			+= new System.EventHandler(this.btnDelete_Click);
			this.btnDelete.MouseHover		+= new System.EventHandler(this.Mouse_Hover);
			this.btnDelete.MouseLeave		+= new System.EventHandler(this.Mouse_Leave);
			// 
			// lstSignatures
			// 
			this.lstSignatures.Anchor		= ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.lstSignatures.Location		= new System.Drawing.Point(24, 96);
			this.lstSignatures.Name			= "lstSignatures";
			this.lstSignatures.SelectionMode= System.Windows.Forms.SelectionMode.MultiExtended;
			this.lstSignatures.Size			= new System.Drawing.Size(136, 121);
			this.lstSignatures.Sorted		= true;
			this.lstSignatures.TabIndex		= 24;
			this.lstSignatures.MouseHover	+= new System.EventHandler(this.Mouse_Hover);
			this.lstSignatures.MouseLeave	+= new System.EventHandler(this.Mouse_Leave);
			this.lstSignatures.SelectedIndexChanged	+= new System.EventHandler(this.lstSignatures_SelectedIndexChanged);
			// 
			// Signatures
			// 
			this.BackColor					= System.Drawing.Color.White;
			this.Controls.Add(this.lstSignatures);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.rtbSignature);
			this.Controls.Add(this.btnImport);
			this.Controls.Add(this.btnExport);
			this.Controls.Add(this.lblSignatur);
			this.Controls.Add(this.xpDivider2);
			this.Controls.Add(this.lblSignatures);
			this.Controls.Add(this.xpDivider1);
			this.Controls.Add(this.catDescription);
			this.Name						= "Signatures";
			this.Size						= new System.Drawing.Size(672, 336);
			this.Tag						= "";
			this.ResumeLayout(false);

		}

		#endregion

		#region helper
		private GetWindowsVersion WinVer{
			get{
				if (_winver == null){
					_winver = new GetWindowsVersion();
				}
				return _winver;
			}
		}	//	WinVer

		/// <summary>
		/// Texts and tooltips are set even when isInstalled is false. Only afterwards are the
		/// direct child controls disabled, which leaves the panel visible but unusable.
		/// </summary>
		private void MyInitializeComponent(bool isInstalled){
			SetCultureInfo();

			if (!isInstalled){
				foreach(Control c in this.Controls){
					c.Enabled = false;
				}
			}
		}	//	MyInitializeComponent

		/// <summary>
		/// Every caption and tooltip comes from Language.GetString by numeric id. The import button
		/// uses the same id for its caption and its tooltip, so hovering it shows its own caption
		/// as status text.
		/// </summary>
		private void SetCultureInfo(){
			this.catDescription.HeaderText				= Language.GetString(40000);
			this.catDescription.DetailsText				= Language.GetString(70000);

			this.lblSignatures.Text						= Language.GetString(70001);
			this.lblSignatur.Text						= Language.GetString(70002);

			this.btnExport.Text							= Language.GetString(50003);
			this.btnImport.Text							= Language.GetString(50018);
			this.btnDelete.Text							= Language.GetString(10018);

			//
			// toolTip
			//
			this.toolTip.SetToolTip(this.lstSignatures	,	Language.GetString(70003));
			this.toolTip.SetToolTip(this.btnDelete		,	Language.GetString(70007));
			this.toolTip.SetToolTip(this.btnExport		,	Language.GetString(50004));
			this.toolTip.SetToolTip(this.btnImport		,	Language.GetString(50018));
			this.toolTip.SetToolTip(this.rtbSignature	,	Language.GetString(70006));
		}	//	SetCultureInfo
		#endregion

		#region control-events
		/// <summary>
		/// The status text mirrors the tooltip of the hovered control, so tooltip texts double as
		/// status messages.
		/// </summary>
		private void Mouse_Hover(object sender, EventArgs e){
			if (OnSetStatusText != null){
				// The cast to Control holds because this handler is wired only to controls created
				// in InitializeComponent.
				OnSetStatusText(sender, new StringReturnEventArgs(toolTip.GetToolTip((Control)sender)));
			}
		}	//	Mouse_Hover

		/// <summary>
		/// Leaving a control clears the status text.
		/// </summary>
		private void Mouse_Leave(object sender, EventArgs e){
			if (OnSetStatusText != null){
				OnSetStatusText(sender, new StringReturnEventArgs(string.Empty));
			}
		}	//	Mouse_Leave
		#endregion

		#region internal interface
		/// <summary>
		/// Stores the collection and rebuilds the list from it, with the "all signatures" entry
		/// followed by each signature name. The list is sorted, so the entries appear
		/// alphabetically.
		/// </summary>
		internal void GetSignatures(SignatureCollection sigCol){
			try{
				if (this.InvokeRequired){
					// Calls from worker threads are marshalled to the UI thread. Invoke blocks the
					// caller until the list has been refilled.
					this.Invoke(new SignatureHandler(GetSignatures), new object[]{sigCol} );
				}else{
					this.Cursor		= Cursors.WaitCursor;
					_signCol		= sigCol;

					// The collection is stored before this check, so a disposed panel still keeps
					// the reference but never touches its controls.
					if (_disposed){
						return;
					}
					this.lstSignatures.Items.Clear();
				
					// This "all signatures" entry is added before the names and is selected below.
					this.lstSignatures.Items.Add(Language.GetString(50016));
					foreach(Signature sig in _signCol){
						this.lstSignatures.Items.Add(sig.Name);
					}
					// Selecting the "all signatures" entry fires SelectedIndexChanged, so the preview pane is
					// filled as soon as the list is loaded.
					this.lstSignatures.SelectedItem	= Language.GetString(50016);	
					this.Cursor		= Cursors.Default;
				}
			}catch(Exception exc){
				// Failures are logged at Info level and the cursor is reset, so it is not left as
				// the wait cursor.
				_logger.Info("GetProfiles",	exc);
				this.Cursor		= Cursors.Default;
			}
		}	//	GetSignatures

		/// <summary>
		/// Write-only. The value is read only by btnImport_Click.
		/// </summary>
		internal bool IsRunning{
			set{
				_isrunning = value;
			}
		}	//	IsRunning
		#endregion
	
		#region control-events
		private void btnExport_Click(object sender, System.EventArgs e) {
			SignatureCollection sigCol	= null; 
			try{
				this.Cursor		= Cursors.WaitCursor;
				// The entry at index 0 is the "all signatures" text, not a signature name. It is
				// recognised by comparing text, so a signature whose name equals that text is
				// treated the same way and the whole collection is passed on.
				if (this.lstSignatures.SelectedItem.ToString().Equals( Language.GetString(50016))){
					if (OnExport != null){
						OnExport(_signCol);
					}
				}else{
					sigCol		= new SignatureCollection();
					// For example, selecting "A" and "B" builds a two-item collection from
					// _signCol["A"] and _signCol["B"], in the list's sorted order.
					for (int idx=0;  idx<this.lstSignatures.SelectedItems.Count; idx++){
						// Each selected list entry is looked up in _signCol by its displayed name,
						// so list entries and collection keys must stay identical.
						sigCol.Add(_signCol[lstSignatures.SelectedItems[idx].ToString()]);
					}
					if (OnExport != null){
						OnExport(sigCol);
					}
				}
			}catch(Exception exc){
				_logger.Info("btnExport_Click",	exc);
			}finally{
				this.Cursor		= Cursors.Default;
			}
		}

		private void btnImport_Click(object sender, System.EventArgs e) {
			DialogResult	dlgResult		= DialogResult.No;

			try{
				this.Cursor = Cursors.WaitCursor;

				// The warning is shown only after IsRunning was set to true. The default button is
				// No, so pressing Enter cancels the import.
				if (_isrunning){
					// The message is the application name, a space and the resource text, for
					// example "App " followed by the warning.
					dlgResult	= MessageBox.Show(	_appname + " " + Language.GetString(20034),
													Language.GetString(20035),
													MessageBoxButtons.YesNo,
													MessageBoxIcon.Question,
													MessageBoxDefaultButton.Button2);
					if (dlgResult == DialogResult.No){
						return;
					}
				}
				if (OnImport != null){
					OnImport(sender,e);
				}
			}catch(Exception exc){
				_logger.Info("btnImport_Click", exc);
			}finally{
				this.Cursor = Cursors.Default;
			}
		}

		private void lstSignatures_SelectedIndexChanged(object sender, System.EventArgs e) {
			Signature		currentSign		= null;

			try{
				// In a multi-selection, SelectedItem is the first selected entry, so only that
				// signature is previewed.
				currentSign			= _signCol[this.lstSignatures.SelectedItem.ToString()];
				// A lookup that gives no signature shows a fixed message instead of a file.
				if (currentSign == null){
					this.rtbSignature.Text	= Language.GetString(70008);
				}else if (System.IO.File.Exists(currentSign.Path + currentSign.RTFFile)){
					this.rtbSignature.LoadFile(	currentSign.Path + currentSign.RTFFile);
				}else if (System.IO.File.Exists(currentSign.Path + currentSign.TXTFile)){
					// The text file is read as Unicode plain text, not RTF.
					this.rtbSignature.LoadFile(	currentSign.Path + currentSign.TXTFile,RichTextBoxStreamType.UnicodePlainText);

				}else{
					// The "$" in the resource text is the placeholder for the signature name.
					this.rtbSignature.Text	= Language.GetString(50028).Replace("$", currentSign.Name);
				}
			}catch(Exception exc){
				// Unlike the other handlers, this one logs at Error level. A failed load leaves
				// the previous preview text in place.
				_logger.Error("lstSignatures_SelectedIndexChanged",	exc);
			}
		}

		private void btnDelete_Click(object sender, System.EventArgs e) {
			SignatureCollection sigCol	= null; 
			try{
				this.Cursor		= Cursors.WaitCursor;
				// Answering No leaves everything untouched. The finally block still resets the
				// cursor after this return.
				if(MessageBox.Show(Language.GetString(70005), Language.GetString(20035), MessageBoxButtons.YesNo,
					MessageBoxIcon.Question) == DialogResult.No){
					return;
				}
				// As in btnExport_Click, a selected "all signatures" entry sends the whole stored
				// collection, here to OnDeleteSign.
				if (this.lstSignatures.SelectedItem.ToString().Equals( Language.GetString(50016))){
					if (OnDeleteSign != null){
						OnDeleteSign(_signCol);
					}
				}else{
					sigCol		= new SignatureCollection();
					for (int idx=0;  idx<this.lstSignatures.SelectedItems.Count; idx++){
						// Each selected name is looked up in _signCol, so the list entries must
						// match the collection keys exactly.
						sigCol.Add(_signCol[lstSignatures.SelectedItems[idx].ToString()]);
					}
					if (OnDeleteSign != null){
						OnDeleteSign(sigCol);
					}
				}

			}catch(Exception exc){
				_logger.Info("btnDelete_Click",	exc);
			}finally{
				// Runs on every path, including the early return when the user answers No.
				this.Cursor		= Cursors.Default;
			}
		}
		#endregion		
	}	//	Signatures
}	//	Evrefen.Outlook.Controls
