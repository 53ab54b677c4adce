/*
 * Lists add-ins from an AddinCollection in a grouped list view, shows the selected entry in
 * read-only fields, and lets the user change its load behaviour or delete entries. Saving and
 * reloading are left to subscribers of OnChangeAddin, OnDelete and OnRefresh. The constructor
 * builds and localizes the controls. SetAddins stores the collection in _addincol and fills the
 * list, selection fills the edit fields, and btnChange_Click and Delete read _addincol back, so
 * they rely on SetAddins having run first. Defining TRACE here compiles the Trace.WriteLine calls
 * in this file.
 */
#define TRACE
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Resources;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;

using Evrefen.Common;
using Evrefen.Common.Logging;
using Evrefen.OffCommon.Data;
using SteepValley.Windows.Forms;
using Microsoft.Win32;
using Application = System.Windows.Forms.Application;
using Trace = System.Diagnostics.Trace;



namespace Evrefen.Outlook.Controls
{
	internal class Addins : System.Windows.Forms.UserControl
	{
    /// <summary>
    /// Raised after a load-type change and after a delete loop that runs to its end, so the owner
    /// can reload the list.
    /// </summary>
    internal event EventHandler OnRefresh;
    /// <summary>
    /// Carries the add-in object after btnChange_Click has written the chosen LoadBehavior into it.
    /// </summary>
    internal event AddinHandler OnChangeAddin;
    /// <summary>
    /// Carries the hovered control's tooltip text, or an empty string when the mouse leaves.
    /// </summary>
    internal event Evrefen.Common.StringReturnEventHandler OnSetStatusText;
    /// <summary>
    /// Raised once per selected item after the user has confirmed the delete.
    /// </summary>
    internal event AddinHandler OnDelete;
    Log _logger;
    /// <summary>
    /// Set by SetAddins. btnChange_Click reads it by position and Delete reads it by title string.
    /// </summary>
    AddinCollection _addincol;
    GetWindowsVersion _winver;
    /// <summary>
    /// Set only in Dispose(true), and read by GetXPListViewGroupIndex to stop group work once
    /// disposal has begun.
    /// </summary>
    bool _disposing;
    Computerinfo _computerinfo;
    private Evrefen.Onenote.Controls.CatDescription catDescription1;
    private SteepValley.Windows.Forms.XPDivider xpDivider1;
    private System.Windows.Forms.Label lblAddins;
    private System.Windows.Forms.ColumnHeader colHeadFile;
    private SteepValley.Windows.Forms.XPListView xpLVWAddins;
    private SteepValley.Windows.Forms.XPDivider xpDivider2;
    private System.Windows.Forms.Label lblEdit;
    private System.Windows.Forms.Label lblStarttype;
    private System.Windows.Forms.Label lblFile;
    private System.Windows.Forms.TextBox txtFile;
    private System.Windows.Forms.Button btnChange;
    private System.Windows.Forms.ImageList iml16;
    private System.Windows.Forms.ImageList iml32;
    private System.Windows.Forms.ColumnHeader colHeadDescription;
    private System.Windows.Forms.Label lblTitle;
    private System.Windows.Forms.Label lblDescription;
    private System.Windows.Forms.ColumnHeader colHeadTitle;
    private System.Windows.Forms.ColumnHeader colHeadLoadType;
    private System.Windows.Forms.ColumnHeader colHeadAddinType;
    private System.Windows.Forms.ComboBox cboLoadType;
    private SteepValley.Windows.Forms.XPBalloonTip xpBalloonTip1;
    private SteepValley.Windows.Forms.XPFocusProvider xpFocusProvider1;
    private System.Windows.Forms.ToolTip toolTip1;
    private System.Windows.Forms.TextBox txtTitle;
    private System.Windows.Forms.TextBox txtDescription;
    private System.Windows.Forms.TextBox txtAddinTyp;
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Created on first read. The setter lets Dispose clear it.
    /// </summary>
    private GetWindowsVersion oWinVer
    {
      set
      {
        _winver = value;
      }
      get
      {
        if (_winver == null)
        {
          _winver = new GetWindowsVersion();
        }
        return _winver;
      }
    }
    /// <summary>
    /// The major version must be exactly 5, so 5.1 and 5.2 give true, while 5.0, 6.0 or 6.1 give
    /// false.
    /// </summary>
    private bool IsWinXP
    {
      get
      {
        // Windows version 5.1 or any later 5.x minor counts as XP. List view groups are turned on
        // only in that case.
        if (oWinVer.WindowsVersionShort.Major == 5 &&
          oWinVer.WindowsVersionShort.Minor >= 1)
        {
          return true;
        }
        else
        {
          return false;
        }
      }
    }
    /// <summary>
    /// Gives code outside this control direct access to the add-in list view.
    /// </summary>
    internal XPListView XPListView
    {
      get { return xpLVWAddins; }
    }

    /// <summary>
    /// The computer info object is created on first use and then reused.
    /// </summary>
    private bool AdminRights
		{
			get
			{
				if(_computerinfo == null)
				{
					_computerinfo = new Evrefen.Common.Computerinfo();
				}
				// Only the Administrator role counts. Any other role reported by GetUserRight
				// gives false.
				if(_computerinfo.GetUserRight() == WindowsBuiltInRole.Administrator)
				{
					return true;
				}
				return false;
			}
		}
	

    /// <summary>
    /// When isInstalled is false, every direct child control is disabled and the control shows data
    /// read-only.
    /// </summary>
    internal Addins(bool isInstalled)
		{
			_logger = LogManager.GetLogger(GetType());
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// The wait cursor set here stays until SetAddins resets it in its finally block.
			MyInitializeComponent(isInstalled);
		}

    /// <summary>
    /// Any exception thrown while disposing is caught and discarded, so this method never throws.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      try
      {
        // The version helper is cleared on every dispose. Its getter would create a new one if it
        // were used again.
        oWinVer = null;
        _logger = null;
        if( disposing )
        {
          _disposing = true;
          if (components != null)
          {
            components.Dispose();
          }
        }
        base.Dispose( disposing );
      }
      catch
      {
      }
    }
		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Addins));
      this.xpLVWAddins = new SteepValley.Windows.Forms.XPListView(this.components);
      this.colHeadTitle = new System.Windows.Forms.ColumnHeader();
      this.colHeadDescription = new System.Windows.Forms.ColumnHeader();
      this.colHeadLoadType = new System.Windows.Forms.ColumnHeader();
      this.colHeadFile = new System.Windows.Forms.ColumnHeader();
      this.colHeadAddinType = new System.Windows.Forms.ColumnHeader();
      this.iml32 = new System.Windows.Forms.ImageList(this.components);
      this.iml16 = new System.Windows.Forms.ImageList(this.components);
      this.xpDivider1 = new SteepValley.Windows.Forms.XPDivider();
      this.lblAddins = new System.Windows.Forms.Label();
      this.xpDivider2 = new SteepValley.Windows.Forms.XPDivider();
      this.lblEdit = new System.Windows.Forms.Label();
      this.lblTitle = new System.Windows.Forms.Label();
      this.txtTitle = new System.Windows.Forms.TextBox();
      this.txtDescription = new System.Windows.Forms.TextBox();
      this.lblDescription = new System.Windows.Forms.Label();
      this.cboLoadType = new System.Windows.Forms.ComboBox();
      this.lblStarttype = new System.Windows.Forms.Label();
      this.lblFile = new System.Windows.Forms.Label();
      this.txtFile = new System.Windows.Forms.TextBox();
      this.btnChange = new System.Windows.Forms.Button();
      this.xpBalloonTip1 = new SteepValley.Windows.Forms.XPBalloonTip(this.components);
      this.xpFocusProvider1 = new SteepValley.Windows.Forms.XPFocusProvider(this.components);
      this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
      this.txtAddinTyp = new System.Windows.Forms.TextBox();
      this.catDescription1 = new Evrefen.Onenote.Controls.CatDescription();
      this.SuspendLayout();
      // 
      // xpLVWAddins
      // 
      this.xpLVWAddins.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
        | System.Windows.Forms.AnchorStyles.Left)
        | System.Windows.Forms.AnchorStyles.Right)));
      this.xpLVWAddins.Autosize = true;
      this.xpLVWAddins.AutosizeColumnIndex = 4;
      this.xpLVWAddins.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                   this.colHeadTitle,
                                                                                   this.colHeadDescription,
                                                                                   this.colHeadLoadType,
                                                                                   this.colHeadFile,
                                                                                   this.colHeadAddinType});
      this.xpLVWAddins.FullRowSelect = true;
      this.xpLVWAddins.HideSelection = false;
      this.xpLVWAddins.LargeImageList = this.iml32;
      this.xpLVWAddins.Location = new System.Drawing.Point(24, 104);
      this.xpLVWAddins.Name = "xpLVWAddins";
      this.xpLVWAddins.Size = new System.Drawing.Size(592, 120);
      this.xpLVWAddins.SmallImageList = this.iml16;
      this.xpLVWAddins.Sorting = System.Windows.Forms.SortOrder.Ascending;
      this.xpLVWAddins.TabIndex = 1;
      this.xpLVWAddins.TileColumns = new int[] {
                                                 1};
      this.xpLVWAddins.View = SteepValley.Windows.Forms.ExtendedView.Details;
      this.xpLVWAddins.MouseHover += new System.EventHandler(this.Mouse_Hover);
      this.xpLVWAddins.ItemHover += new SteepValley.Windows.Forms.XPListView.XPItemHoverEventHandler(this.xpLVWAddins_ItemHover);
      this.xpLVWAddins.SelectedIndexChanged += new System.EventHandler(this.xpLVWAddins_SelectedIndexChanged);
      this.xpLVWAddins.MouseLeave += new System.EventHandler(this.Mouse_Leave);
      // 
      // colHeadTitle
      // 
      this.colHeadTitle.Text = "Title";
      this.colHeadTitle.Width = 100;
      // 
      // colHeadDescription
      // 
      this.colHeadDescription.Text = "Beschreibung";
      this.colHeadDescription.Width = 200;
      // 
      // colHeadLoadType
      // 
      this.colHeadLoadType.Text = "Loadtype";
      this.colHeadLoadType.Width = 100;
      // 
      // colHeadFile
      // 
      this.colHeadFile.Text = "file";
      this.colHeadFile.Width = 100;
      // 
      // colHeadAddinType
      // 
      this.colHeadAddinType.Text = "Addintyp";
      this.colHeadAddinType.Width = 88;
      // 
      // iml32
      // 
      this.iml32.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
      this.iml32.ImageSize = new System.Drawing.Size(32, 32);
      this.iml32.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("iml32.ImageStream")));
      this.iml32.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // iml16
      // 
      this.iml16.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
      this.iml16.ImageSize = new System.Drawing.Size(16, 16);
      this.iml16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("iml16.ImageStream")));
      this.iml16.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // xpDivider1
      // 
      this.xpDivider1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
        | System.Windows.Forms.AnchorStyles.Right)));
      this.xpDivider1.Direction = SteepValley.Windows.Forms.Direction.Horizontal;
      this.xpDivider1.Location = new System.Drawing.Point(56, 84);
      this.xpDivider1.Name = "xpDivider1";
      this.xpDivider1.PointSize = new System.Drawing.Size(3, 3);
      this.xpDivider1.ShadowSize = new System.Drawing.Size(5, 5);
      this.xpDivider1.Size = new System.Drawing.Size(568, 8);
      this.xpDivider1.SpacingSize = new System.Drawing.Size(2, 2);
      this.xpDivider1.TabIndex = 2;
      // 
      // lblAddins
      // 
      this.lblAddins.AutoSize = true;
      this.lblAddins.Location = new System.Drawing.Point(16, 80);
      this.lblAddins.Name = "lblAddins";
      this.lblAddins.Size = new System.Drawing.Size(91, 16);
      this.lblAddins.TabIndex = 3;
      this.lblAddins.Text = "Add-Ins/Add-Ons";
      // 
      // xpDivider2
      // 
      this.xpDivider2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
        | System.Windows.Forms.AnchorStyles.Right)));
      this.xpDivider2.Direction = SteepValley.Windows.Forms.Direction.Horizontal;
      this.xpDivider2.Location = new System.Drawing.Point(40, 240);
      this.xpDivider2.Name = "xpDivider2";
      this.xpDivider2.PointSize = new System.Drawing.Size(3, 3);
      this.xpDivider2.ShadowSize = new System.Drawing.Size(5, 5);
      this.xpDivider2.Size = new System.Drawing.Size(584, 8);
      this.xpDivider2.SpacingSize = new System.Drawing.Size(2, 2);
      this.xpDivider2.TabIndex = 4;
      // 
      // lblEdit
      // 
      this.lblEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.lblEdit.AutoSize = true;
      this.lblEdit.Location = new System.Drawing.Point(16, 236);
      this.lblEdit.Name = "lblEdit";
      this.lblEdit.Size = new System.Drawing.Size(59, 16);
      this.lblEdit.TabIndex = 5;
      this.lblEdit.Text = "Bearbeiten";
      // 
      // lblTitle
      // 
      this.lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.lblTitle.AutoSize = true;
      this.lblTitle.Location = new System.Drawing.Point(32, 268);
      this.lblTitle.Name = "lblTitle";
      this.lblTitle.Size = new System.Drawing.Size(26, 16);
      this.lblTitle.TabIndex = 6;
      this.lblTitle.Text = "Titel";
      // 
      // txtTitle
      // 
      this.txtTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
        | System.Windows.Forms.AnchorStyles.Right)));
      this.txtTitle.Location = new System.Drawing.Point(112, 264);
      this.xpFocusProvider1.SetMargin(this.txtTitle, 0);
      this.txtTitle.Name = "txtTitle";
      this.txtTitle.ReadOnly = true;
      this.xpFocusProvider1.SetShowFocus(this.txtTitle, true);
      this.txtTitle.Size = new System.Drawing.Size(224, 20);
      this.txtTitle.TabIndex = 7;
      this.txtTitle.Text = "";
      this.txtTitle.MouseHover += new System.EventHandler(this.Mouse_Hover);
      this.txtTitle.MouseLeave += new System.EventHandler(this.Mouse_Leave);
      // 
      // txtDescription
      // 
      this.txtDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
        | System.Windows.Forms.AnchorStyles.Right)));
      this.txtDescription.Location = new System.Drawing.Point(112, 288);
      this.xpFocusProvider1.SetMargin(this.txtDescription, 0);
      this.txtDescription.Name = "txtDescription";
      this.txtDescription.ReadOnly = true;
      this.xpFocusProvider1.SetShowFocus(this.txtDescription, true);
      this.txtDescription.Size = new System.Drawing.Size(504, 20);
      this.txtDescription.TabIndex = 8;
      this.txtDescription.Text = "";
      this.txtDescription.MouseHover += new System.EventHandler(this.Mouse_Hover);
      this.txtDescription.MouseLeave += new System.EventHandler(this.Mouse_Leave);
      // 
      // lblDescription
      // 
      this.lblDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.lblDescription.AutoSize = true;
      this.lblDescription.Location = new System.Drawing.Point(32, 290);
      this.lblDescription.Name = "lblDescription";
      this.lblDescription.Size = new System.Drawing.Size(74, 16);
      this.lblDescription.TabIndex = 9;
      this.lblDescription.Text = "Beschreibung";
      // 
      // cboLoadType
      // 
      this.cboLoadType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.cboLoadType.Location = new System.Drawing.Point(424, 264);
      this.xpFocusProvider1.SetMargin(this.cboLoadType, 0);
      this.cboLoadType.Name = "cboLoadType";
      this.xpFocusProvider1.SetShowFocus(this.cboLoadType, true);
      this.cboLoadType.Size = new System.Drawing.Size(192, 21);
      this.cboLoadType.TabIndex = 10;
      this.cboLoadType.MouseHover += new System.EventHandler(this.Mouse_Hover);
      this.cboLoadType.MouseLeave += new System.EventHandler(this.Mouse_Leave);
      // 
      // lblStarttype
      // 
      this.lblStarttype.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.lblStarttype.AutoSize = true;
      this.lblStarttype.Location = new System.Drawing.Point(344, 268);
      this.lblStarttype.Name = "lblStarttype";
      this.lblStarttype.Size = new System.Drawing.Size(76, 16);
      this.lblStarttype.TabIndex = 11;
      this.lblStarttype.Text = "Ladeverhalten";
      // 
      // lblFile
      // 
      this.lblFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.lblFile.AutoSize = true;
      this.lblFile.Location = new System.Drawing.Point(32, 314);
      this.lblFile.Name = "lblFile";
      this.lblFile.Size = new System.Drawing.Size(31, 16);
      this.lblFile.TabIndex = 12;
      this.lblFile.Text = "Datei";
      // 
      // txtFile
      // 
      this.txtFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
        | System.Windows.Forms.AnchorStyles.Right)));
      this.txtFile.Location = new System.Drawing.Point(112, 312);
      this.xpFocusProvider1.SetMargin(this.txtFile, 0);
      this.txtFile.Name = "txtFile";
      this.txtFile.ReadOnly = true;
      this.xpFocusProvider1.SetShowFocus(this.txtFile, true);
      this.txtFile.Size = new System.Drawing.Size(504, 20);
      this.txtFile.TabIndex = 13;
      this.txtFile.Text = "";
      this.txtFile.MouseHover += new System.EventHandler(this.Mouse_Hover);
      this.txtFile.MouseLeave += new System.EventHandler(this.Mouse_Leave);
      // 
      // btnChange
      // 
      this.btnChange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnChange.BackColor = System.Drawing.SystemColors.Control;
      this.btnChange.Enabled = false;
      this.btnChange.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.btnChange.Location = new System.Drawing.Point(520, 336);
      this.xpFocusProvider1.SetMargin(this.btnChange, 0);
      this.btnChange.Name = "btnChange";
      this.xpFocusProvider1.SetShowFocus(this.btnChange, true);
      this.btnChange.Size = new System.Drawing.Size(96, 24);
      this.btnChange.TabIndex = 14;
      this.btnChange.Text = "Change";
      this.btnChange.Click += new System.EventHandler(this.btnChange_Click);
      this.btnChange.MouseHover += new System.EventHandler(this.Mouse_Hover);
      this.btnChange.MouseLeave += new System.EventHandler(this.Mouse_Leave);
      // 
      // xpBalloonTip1
      // 
      this.xpBalloonTip1.Enabled = true;
      // 
      // txtAddinTyp
      // 
      this.txtAddinTyp.Location = new System.Drawing.Point(112, 336);
      this.txtAddinTyp.Name = "txtAddinTyp";
      this.txtAddinTyp.ReadOnly = true;
      this.txtAddinTyp.Size = new System.Drawing.Size(128, 20);
      this.txtAddinTyp.TabIndex = 15;
      this.txtAddinTyp.Text = "";
      this.txtAddinTyp.Visible = false;
      // 
      // catDescription1
      // 
      this.catDescription1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
        | System.Windows.Forms.AnchorStyles.Right)));
      this.catDescription1.BackColor = System.Drawing.Color.White;
      this.catDescription1.Location = new System.Drawing.Point(8, 8);
      this.catDescription1.Name = "catDescription1";
      this.catDescription1.Size = new System.Drawing.Size(616, 64);
      this.catDescription1.TabIndex = 16;
      // 
      // Addins
      // 
      this.BackColor = System.Drawing.Color.White;
      this.Controls.Add(this.catDescription1);
      this.Controls.Add(this.txtAddinTyp);
      this.Controls.Add(this.btnChange);
      this.Controls.Add(this.txtFile);
      this.Controls.Add(this.lblFile);
      this.Controls.Add(this.lblStarttype);
      this.Controls.Add(this.cboLoadType);
      this.Controls.Add(this.lblDescription);
      this.Controls.Add(this.txtDescription);
      this.Controls.Add(this.txtTitle);
      this.Controls.Add(this.lblTitle);
      this.Controls.Add(this.lblEdit);
      this.Controls.Add(this.xpDivider2);
      this.Controls.Add(this.lblAddins);
      this.Controls.Add(this.xpDivider1);
      this.Controls.Add(this.xpLVWAddins);
      this.Name = "Addins";
      this.Size = new System.Drawing.Size(632, 368);
      this.ResumeLayout(false);

    }
		#endregion
		#region Übersetzung
    /// <summary>
    /// Runs after InitializeComponent, because it overwrites the texts of controls created there.
    /// Only direct children of this control are disabled, and nested controls follow through their
    /// parent's Enabled state.
    /// </summary>
    private void MyInitializeComponent(bool isInstalled)
    {
      SetCultureInfo();
    
      if(IsWinXP)
      {
        xpLVWAddins.ShowGroups = true;
      }
      if(!isInstalled)
      {
        foreach(Control con in this.Controls)
        {
          con.Enabled = false;
        }
      }
      Cursor = Cursors.WaitCursor;
    }
    /// <summary>
    /// Replaces the designer texts with localized strings looked up by number. A column header and
    /// its edit label reuse the same number, for example 40003 for the title.
    /// </summary>
    private void SetCultureInfo()
    {
      catDescription1.HeaderText = Language.GetString(40000);
      catDescription1.DetailsText = Language.GetString(40001);

      lblAddins.Text = Language.GetString(40002);
      colHeadTitle.Text = Language.GetString(40003);
      colHeadDescription.Text = Language.GetString(40004);
      colHeadLoadType.Text = Language.GetString(40005);
      // The column header strips the "&" mnemonic marker. lblFile below keeps it, so the label
      // still has an access key.
      colHeadFile.Text = Language.GetString(10000).Replace("&", string.Empty);
      colHeadAddinType.Text = Language.GetString(40011);
      lblEdit.Text = Language.GetString(10001);
      lblTitle.Text = Language.GetString(40003);
      lblDescription.Text = Language.GetString(40004);
      lblStarttype.Text = Language.GetString(40005);
      lblFile.Text = Language.GetString(10000);

      // Combo entries are compared by text in btnChange_Click, not by index. Their order only
      // affects display.
      cboLoadType.Items.Add(Language.GetString(40006));
      // These combo strings are the same ones SetAddins writes into the load-type column. Because
      // of this, selecting an item shows text that btnChange_Click can map back to a LoadType. The
      // fallback text 40014 has no combo entry and maps to nothing.
      cboLoadType.Items.Add(Language.GetString(40007));
      cboLoadType.Items.Add(Language.GetString(40008));
      cboLoadType.Items.Add(Language.GetString(40017));
      cboLoadType.Items.Add(Language.GetString(40009));
      cboLoadType.Items.Add(Language.GetString(40010));
      btnChange.Text = Language.GetString(40025);
      toolTip1.SetToolTip(btnChange, Language.GetString(40015));
      toolTip1.SetToolTip(cboLoadType, Language.GetString(40018));
      toolTip1.SetToolTip(txtTitle, Language.GetString(40019));
      toolTip1.SetToolTip(txtDescription, Language.GetString(40020));
      toolTip1.SetToolTip(txtFile, Language.GetString(40021));
    }
    #endregion
		#region Listview-Handling
    /// <summary>
    /// Rebuilds the list from addinCol. It clears the edit fields, stores the collection, and then
    /// adds one row per add-in with title, description, load-type text, file and type. The cursor
    /// is reset in every case.
    /// </summary>
    internal void SetAddins(AddinCollection addinCol)
    {
      short count=0;
      XPListViewItem  xpLvwItem=null;
      try
      {
        Cursor = Cursors.WaitCursor;
        // The edit fields are cleared and Change is disabled so no stale selection can be applied
        // to the new list.
        txtTitle.Text = null;
        txtDescription.Text = null;
        txtFile.Text = null;
        cboLoadType.Text = null;
        btnChange.Enabled = false;

        _addincol = addinCol;
        // Only the items are cleared. Groups from earlier calls stay in place and are found again
        // by their text.
        xpLVWAddins.Items.Clear();
        xpLVWAddins.SuspendLayout();
        foreach(Addin addin in addinCol)
        {
          xpLvwItem = new XPListViewItem();
          // Every row uses the first image of both image lists.
          xpLvwItem.ImageIndex = 0;
          xpLvwItem.Text = addin.FriendlyName;
          xpLvwItem.SubItems.Add(addin.Description);
          // The group is keyed by the add-in type text, so all add-ins of one type share a group.
          // A group is created on first sight of a new type.
          xpLvwItem.GroupIndex = GetXPListViewGroupIndex(addin.Addintype.ToString());
          // DoEvents keeps the UI responsive while filling. It also lets disposal happen mid-loop,
          // which is why ObjectDisposedException is caught separately.
          Application.DoEvents();
          if(addin.LoadBehavior == Addin.LoadType.Startup)
          {
            xpLvwItem.SubItems.Add(Language.GetString(40006));
          }
          else if(addin.LoadBehavior == Addin.LoadType.Disabled)
          {
            xpLvwItem.SubItems.Add(Language.GetString(40007));
          }
          else if(addin.LoadBehavior == Addin.LoadType.Requeststart)
          {
            xpLvwItem.SubItems.Add(Language.GetString(40008));
          }
          else if(addin.LoadBehavior == Addin.LoadType.FirstUse)
          {
            xpLvwItem.SubItems.Add(Language.GetString(40009));
          }
          else if(addin.LoadBehavior == Addin.LoadType.NoLoad)
          {
            xpLvwItem.SubItems.Add(Language.GetString(40017));
          }
          else if(addin.LoadBehavior == Addin.LoadType.OnDemand)
          {
            xpLvwItem.SubItems.Add(Language.GetString(40010));
          }
          else
          {
            // Any load behaviour not listed above shows a generic text. That text is not one of
            // the combo entries.
            xpLvwItem.SubItems.Add(Language.GetString(40014));
          }

          xpLvwItem.SubItems.Add(addin.FileName);
          xpLvwItem.SubItems.Add(addin.Addintype.ToString());
          // Tag holds the add-in's position in the collection passed in, starting at 0.
          xpLvwItem.Tag = count;

          xpLVWAddins.Items.Add(xpLvwItem);
          count++;
          Application.DoEvents();
        }
        // Reached only when the loop finishes. On an exception the list stays partly filled.
        xpLVWAddins.ResumeLayout();
        xpLVWAddins.Refresh();
      }
      catch(ObjectDisposedException oEx)
      {
        // Reached when the control is disposed during a DoEvents call. Only the message is traced.
        Trace.WriteLine(oEx.Message);
      }
      catch(Exception ex)
      {
        _logger.Error("SetAddins", ex);
      }
      finally
      {
        Cursor = Cursors.Default;
      }
    }
    /// <summary>
    /// Returns the index of the group whose text equals GroupName, and adds a new group when none
    /// matches.
    /// </summary>
    private int GetXPListViewGroupIndex(string GroupName)
    {
      // -1 means no group. It is returned during disposal or when an exception is caught before a
      // group is found or added.
      int groupindex =-1;
      try
      {
        // Application.DoEvents in SetAddins can let the control be disposed mid-loop. This flag
        // stops group lookups once Dispose(true) has run.
        if(_disposing)
        {
          return groupindex;
        }
        foreach(XPListViewGroup group in xpLVWAddins.Groups)
        {
          if(_disposing)
          {
            return groupindex;
          }
          // string.CompareTo uses culture-sensitive comparison. A result of 0 counts as a match.
          if(group.GroupText.CompareTo(GroupName)==0)
          {
            groupindex = group.GroupIndex;
            break;
          }
        }
        if(groupindex == -1)
        {
          // Each new group gets index Count + 1, so the new index equals the new Count. For
          // example, with two groups a new one gets 3, and 3 is returned.
          xpLVWAddins.Groups.Add(GroupName,xpLVWAddins.Groups.Count + 1);
          groupindex = xpLVWAddins.Groups.Count;
        }
      }
      catch(ObjectDisposedException oEx)
      {
        // Disposal during the lookup lands here and returns -1, which SetAddins assigns as the
        // item's group.
        Trace.WriteLine(oEx.Message);
      }
      catch(Exception ex)
      {
        // _logger is checked because Dispose sets it to null, and this method can run after that
        // during DoEvents.
        if(_logger != null)
        {
          _logger.Debug("GetXPListViewGroupIndex", ex);
        }
      }
      return groupindex;
    }

    #endregion
    #region ListView-Events
    /// <summary>
    /// Copies the first selected row into the edit fields. With several rows selected, only the
    /// first is shown.
    /// </summary>
    private void xpLVWAddins_SelectedIndexChanged(object sender, EventArgs e)
    {
      ListViewItem lvwItem=null;
      if(
        xpLVWAddins.SelectedItems == null ||
        xpLVWAddins.SelectedItems.Count == 0)
      {
        txtTitle.Text = null;
        txtDescription.Text = null;
        txtFile.Text = null;
        txtAddinTyp.Text = null;
        cboLoadType.Text = null;
        btnChange.Enabled = false;
        return;
      }
      // Reads the row from the list's own texts rather than from _addincol, so the fields show
      // what SetAddins wrote.
      lvwItem = xpLVWAddins.SelectedItems[0];
      txtTitle.Text = lvwItem.Text;
      txtDescription.Text = lvwItem.SubItems[1].Text;
      // The SubItems indexes here must match the order SetAddins adds them: 1 description, 2
      // load-type text, 3 file, 4 add-in type. Reordering either side shows the wrong field.
      txtFile.Text = lvwItem.SubItems[3].Text;
      // The combo takes the column text directly. For the fallback text this shows text that
      // matches no combo item.
      cboLoadType.Text = lvwItem.SubItems[2].Text;
      txtAddinTyp.Text = lvwItem.SubItems[4].Text;
      // Entries whose type text is exactly "Addin" are read-only here. The load type cannot be
      // edited and Change stays disabled.
      if(txtAddinTyp.Text.Equals("Addin"))
      {
        cboLoadType.Enabled = false;
        btnChange.Enabled = false;
        return;
      }
      cboLoadType.Enabled = true;
      btnChange.Enabled = true;
    }
    private void xpLVWAddins_ItemHover(object sender, XPItemHoverEventArgs e)
    {
    }
    #region Delete
    /// <summary>
    /// Sets the Selected state of every row to Value. An empty list is left as it is.
    /// </summary>
    internal void  SelectListviewItems(bool Value)
    {
      if(xpLVWAddins.Items == null || xpLVWAddins.Items.Count == 0)
      {
        return;
      }
      foreach(XPListViewItem item in xpLVWAddins.Items)
      {
        item.Selected = Value;
      }
    }
    /// <summary>
    /// Deletes the selected add-ins after one confirmation by raising OnDelete for each of them.
    /// OnRefresh is raised only after the last one.
    /// </summary>
    internal void Delete()
    {
      DialogResult dlgResult = DialogResult.No;
      Addin addin= null;
      bool alldelete = false;
      if(xpLVWAddins.SelectedItems == null || xpLVWAddins.SelectedItems.Count == 0)
      {
        return ;
      }
      foreach(XPListViewItem item in xpLVWAddins.SelectedItems)
      {
        // Add-ins are looked up by their displayed title, so two add-ins with the same title
        // resolve to the same entry.
        addin = _addincol[item.Text];
        try
        {
          // Removing a machine-wide COM add-in needs administrator rights. Without them, the
          // warning ends the whole delete, including the remaining selected items, and OnRefresh
          // is not raised.
          if(addin.Addintype == "COMAddin" && addin.MainKey == Registry.LocalMachine &&
            !AdminRights)
          {
            MessageBox.Show(
              Language.GetString(40016),Language.GetString(40022),
              MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return;
          }
          // One confirmation covers every selected item. After the first "Yes", the rest are
          // deleted without asking again.
          if(!alldelete)
          {
            dlgResult = MessageBox.Show(
              Language.GetString(40024),
              Language.GetString(20035),
              MessageBoxButtons.YesNo,
              MessageBoxIcon.Question,
              MessageBoxDefaultButton.Button2);
          }
          // Answering "No" leaves immediately, so OnRefresh is not raised.
          if(dlgResult == DialogResult.No)
          {
            return;
          }
          alldelete = true;
          if(OnDelete !=null)
          {
            OnDelete(addin);
          }
        }
        catch(Exception ex)
        {
          // An exception for one item is logged, and the loop goes on to the next selected item.
          _logger.Error("Delete", ex);
        }
      }
      // The refresh is raised only when the loop runs to the end.
      if(OnRefresh != null)
      {
        OnRefresh(null,EventArgs.Empty);
      }
    }
    #endregion
    #region OnChangeAddin
    /// <summary>
    /// Applies the load type chosen in the combo to the add-in whose title matches the title box.
    /// It then raises OnChangeAddin and OnRefresh.
    /// </summary>
    private void btnChange_Click(object sender, EventArgs e)
    {
      Addin addin = null;
      try
      {
        // Finds the first add-in whose title equals the title box. If none matches, addin holds
        // the last entry checked. A null entry stops the search.
        for(short i=0;i<_addincol.Count;i++)
        {
          addin = _addincol[i];
          if(addin == null)
          {
            break;
          }
          // string.Equals here is an exact, case-sensitive comparison of the title box with
          // FriendlyName.
          if(txtTitle.Text.Equals(addin.FriendlyName) )
          {
            // Re-reads the same index, so addin is unchanged by this line.
            addin = _addincol[i];
            break;
          }
        }
        if(addin == null)
        {
          // This is thrown when the collection is empty or holds a null entry. It is caught and
          // logged below, so no message reaches the user.
          throw new NullReferenceException(Language.GetString(40013));
        }
        // Combo text that matches none of these strings leaves LoadBehavior as it was, but the
        // change and refresh events are still raised.
        if(cboLoadType.Text.Equals(Language.GetString(40006)))
        {
          addin.LoadBehavior = Addin.LoadType.Startup;
        }
        else if(cboLoadType.Text.Equals(Language.GetString(40007)))
        {
          addin.LoadBehavior = Addin.LoadType.Disabled;
        }
        else if(cboLoadType.Text.Equals(Language.GetString(40008)))
        {
          addin.LoadBehavior = Addin.LoadType.Requeststart;
        }
        else if(cboLoadType.Text.Equals(Language.GetString(40009)))
        {
          addin.LoadBehavior = Addin.LoadType.FirstUse;
        }
        else if(cboLoadType.Text.Equals(Language.GetString(40017)))
        {
          addin.LoadBehavior = Addin.LoadType.NoLoad;
        }
        else if(cboLoadType.Text.Equals(Language.GetString(40010)))
        {
          addin.LoadBehavior = Addin.LoadType.OnDemand;
        }
        if(OnChangeAddin != null)
        {
          OnChangeAddin(addin);
        }
        if(OnRefresh != null)
        {
          OnRefresh(sender,e);
        }
      }
      catch(NullReferenceException nex)
      {
        // Both catch blocks log under the same name, so the log does not show which exception path
        // was taken.
        _logger.Error("btnChange_Click", nex);
      }
      catch(Exception ex)
      {
        _logger.Error("btnChange_Click", ex);
      }
    }
    #endregion    
    #endregion
    #region Mouse_Events
    /// <summary>
    /// Shared hover handler for the list view, the text boxes, the combo and the button.
    /// </summary>
    private void Mouse_Hover(object sender, EventArgs e)
    {
      // Text boxes show a balloon tip instead of the tooltip. The tooltip is switched off so both
      // don't appear at once, and other controls switch it back on.
      if (sender.GetType() == typeof (TextBox))
      {
        xpBalloonTip1.Show((Control) sender, toolTip1.GetToolTip((Control) sender));
        toolTip1.Active = false;
      }
      else
      {
        toolTip1.Active = true;
      }
      if (OnSetStatusText != null)
      {
        // The status text mirrors the hovered control's tooltip. Mouse_Leave clears it to empty.
        OnSetStatusText(sender, new StringReturnEventArgs(toolTip1.GetToolTip((Control) sender)));
      }
    }
    /// <summary>
    /// Hides the balloon of the control being left, and clears the status text through
    /// OnSetStatusText.
    /// </summary>
    private void Mouse_Leave(object sender, EventArgs e)
    {
      xpBalloonTip1.Hide((Control) sender);
      if (OnSetStatusText != null)
      {
        OnSetStatusText(sender, new StringReturnEventArgs(string.Empty));
      }
    }
    #endregion
	}
}
