/*
 * Shows the registry scan findings of one category in a user control: a title header with the
 * category's icon and row count, a summary panel, a checkable and grouped list of entries, and a
 * detail box for the selected row. FillErrorListView runs on the list's UI thread. It stores the
 * given collection and category id, then adds a row for each entry whose target matches the
 * category's localized text, unless the category is the not-found error codes one. Each row keeps
 * the entry's position in the collection in its last column. The check handler reads that position
 * back to set the entry's Delete flag and call Update on the collection, and the selection handler
 * reads it to fill the detail box. The _filllist flag is true while filling, so the check handler
 * does not write back the states set from the stored flags.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;

using System.Data;
using System.Windows.Forms;

using Evrefen.RegistryScan.Data;

using System.Diagnostics;


namespace Evrefen.RegistryScan.Controls
{
    /// <summary>
    /// The control locks on itself both for event subscription and while the list is being filled.
    /// </summary>
    internal class ScanCategoryDetails : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Backing delegate for OnStatusText. It stays null while nobody subscribes, so the hover
        /// and leave handlers test it before invoking.
        /// </summary>
        private Evrefen.Common.StringReturnEventHandler _onStatusText;
        internal event Evrefen.Common.StringReturnEventHandler OnStatusText
        {
            // Subscribing and unsubscribing take the control's lock, so concurrent changes to the
            // handler list do not overwrite each other.
            add { lock(this) _onStatusText += value; }
            remove { lock(this) _onStatusText -= value; }
        }

        /// <summary>
        /// Created in the constructor before any other step, so the catch blocks that log can rely
        /// on it.
        /// </summary>
        private Evrefen.Common.Logging.Log _logger;
        /// <summary>
        /// Lazily built category list, reached through oCategoryCol. It is used to find the header
        /// icon by the category's localized name.
        /// </summary>
        private CategoryCollection _categorycol;
        private ReadScanTargets _readscantargets;
        /// <summary>
        /// The collection the list rows point into. FillErrorListView assigns it directly, and the
        /// check and selection handlers index it by the position stored in column 5.
        /// </summary>
        private RegKeyErrorCollection _regkeyerrcol;
        /// <summary>
        /// Holds a language resource id. Its text is the category title, and the same id plus 100
        /// gives the description.
        /// </summary>
        private int _categoryid;
        /// <summary>
        /// True only during FillErrorListView, from before the rows are added until the finally
        /// block.
        /// </summary>
        private bool _filllist;


        /// <summary>
        /// Top title bar. FillErrorListView sets its text and image for the current category.
        /// </summary>
        private TD.Eyefinder.HeaderControl headerControl1;

        /// <summary>
        /// Small icons for the list rows, indexed 0 to 2 by value type.
        /// </summary>
        private System.Windows.Forms.ImageList iml16;
        /// <summary>
        /// Large icons with the same order as iml16. It serves the large-icon view and the detail
        /// picture.
        /// </summary>
        private System.Windows.Forms.ImageList iml32;
        /// <summary>
        /// Category icons, indexed by the Icon_ID of the matching category entry.
        /// </summary>
        private System.Windows.Forms.ImageList imlHeader32;
        /// <summary>
        /// Exposes the list control itself, so callers can change it directly.
        /// </summary>
        internal System.Windows.Forms.ListView oXPListView
        {
            get 
            {
                return this.xpLVWErrors;
            }
        }
        private ReadScanTargets oReadScanTarget
        {
            get
            {
                // Created on first read. The instance is then reused until the setter drops it.
                if (this._readscantargets == null)
                {
                    this._readscantargets = new ReadScanTargets();
                }
                return this._readscantargets;
            }
            set
            {
                // Every assignment drops the cached instance. Only null also disposes the old one,
                // and a non-null value is not stored.
                if (value == null)
                {
                    if (this._readscantargets != null)
                        this._readscantargets.Dispose();
                }
                this._readscantargets = null;
            }
        }
        /// <summary>
        /// On first use, the category list is created and filled through ReadScanTargets.
        /// </summary>
        private CategoryCollection oCategoryCol
        {
            get
            {
                if (this._categorycol == null)
                {
                    this._categorycol = new CategoryCollection();
                    // The new, empty collection is passed by reference so that ReadScanTargets can
                    // fill it before it is returned.
                    this.oReadScanTarget.GetCategory(ref this._categorycol);
                }
                return this._categorycol;
            }
            set
            {
                // Assigning null empties the old list before it is released.
                if (value == null)
                {
                    if (this._categorycol != null)
                        this._categorycol.Clear();
                }
                this._categorycol = value;
            }
        }
        internal RegKeyErrorCollection oRegKeyErrCol
        {
            get
            {
                // Never returns null. Without a prior assignment, an empty collection is created
                // and kept.
                if (this._regkeyerrcol == null)
                {
                    this._regkeyerrcol = new RegKeyErrorCollection();
                }
                return this._regkeyerrcol;
            }
            set
            {
                // Assigning null disposes the old collection. A non-null value replaces it without
                // disposing.
                if (value == null)
                {
                    if (this._regkeyerrcol != null)
                        this._regkeyerrcol.Dispose();
                }
                this._regkeyerrcol = value;

            }
        }
        /// <summary>
        /// Set by FillErrorListView from its argument, and read back there as a language string id.
        /// </summary>
        internal int CategoryID
        {
            get { return this._categoryid; }
            set { this._categoryid = value; }
        }
        /// <summary>
        /// Write-only. Showing the box and hiding it resize the key list in opposite directions.
        /// </summary>
        internal bool ShowKeyDetailBox
        {
            set
            {
                this.headerKeyDetails.Visible = value;
                if (value == true)
                {
                    // With the designer layout, Top 360 and Height 96 give 360 - 96 - 40 = 224,
                    // which is the list header's designed height.
                    this.headerKeys.Height = this.headerKeyDetails.Top - this.headerKeyDetails.Height - 40;
                }
                else
                {
                    // Hiding the detail box gives its height to the key list. Repeated hides keep
                    // adding to the height.
                    this.headerKeys.Height += this.headerKeyDetails.Height;
                }
            }
        }

        internal ScanCategoryDetails()
        {
            //
            // Required for Windows Form Designer support
            //
            this._logger = Evrefen.Common.Logging.LogManager.GetLogger(typeof(ScanCategoryDetails));
            // The designer controls must exist before MyInitializeComponent assigns their
            // localized texts.
            this.InitializeComponent();

            // The application culture is set on this thread before the localized texts are loaded
            // in MyInitializeComponent.
            System.Threading.Thread.CurrentThread.CurrentCulture = Common.ApplicationCulture.GetAppCulture;
            this.MyInitializeComponent();
        }


        protected override void Dispose(bool disposing)
        {
            // Any exception during disposal, including from the base class, is swallowed.
            try
            {
                if (disposing)
                {
                    if (this.components != null)
                    {
                        this.components.Dispose();
                    }
                    // Each assignment of null goes through the property setters, which dispose or
                    // clear the cached objects.
                    this.oReadScanTarget = null;
                    this.oCategoryCol = null;
                    this.oRegKeyErrCol = null;
                }
                base.Dispose(disposing);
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
        ///
        private System.Windows.Forms.ColumnHeader headMainKey;
        private System.Windows.Forms.ColumnHeader headSubKey;
        private System.Windows.Forms.ColumnHeader headVariable;
        private System.Windows.Forms.ColumnHeader headValue;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip toolTip1;
        private SteepValley.Windows.Forms.XPDivider xpDivider2;
        private System.Windows.Forms.Label lblMainkey;
        private System.Windows.Forms.Label lblSubkey;
        private System.Windows.Forms.Label lblVariable;
        private System.Windows.Forms.Label lblVariVal;
        private System.Windows.Forms.Label lblKeyType;
        private System.Windows.Forms.PictureBox picKeyDetails;
        private System.Windows.Forms.ColumnHeader headType;
        /// <summary>
        /// Sixth column of the list. Its header text stays empty because MyInitializeComponent sets
        /// no text for it.
        /// </summary>
        private System.Windows.Forms.ColumnHeader headPositionInCollection;
        private TD.Eyefinder.HeaderControl headerKeyDetails;
        private System.Windows.Forms.TextBox txtMainkeyValue;
        private System.Windows.Forms.TextBox txtSubkeyValue;
        private System.Windows.Forms.TextBox txtVariableValue;
        private System.Windows.Forms.TextBox txtVariValValue;
        private System.Windows.Forms.TextBox txtKeyTypeValue;
        internal System.Windows.Forms.ListView xpLVWErrors;
        /// <summary>
        /// Hidden at design time. FillErrorListView shows it only while rows are being added.
        /// </summary>
        private System.Windows.Forms.ProgressBar progressFillList;
        private ScanCategoryResult scanCategoryResult1;
        private TD.Eyefinder.HeaderControl headerKeys;
        /// <summary>
        /// Builds the layout. The title bar is at the top, the summary panel at y 32, the key list
        /// panel at y 120 holding the list and the progress bar, and the detail box at y 360. The
        /// list has six columns: main key, subkey, value name, type, value and the position column.
        /// Click and SelectedIndexChanged share one handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScanCategoryDetails));
            this.iml16 = new System.Windows.Forms.ImageList(this.components);
            this.iml32 = new System.Windows.Forms.ImageList(this.components);
            this.headerControl1 = new TD.Eyefinder.HeaderControl();
            this.imlHeader32 = new System.Windows.Forms.ImageList(this.components);
            this.progressFillList = new System.Windows.Forms.ProgressBar();
            this.xpLVWErrors = new System.Windows.Forms.ListView();
            this.headMainKey = new System.Windows.Forms.ColumnHeader();
            this.headSubKey = new System.Windows.Forms.ColumnHeader();
            this.headVariable = new System.Windows.Forms.ColumnHeader();
            this.headType = new System.Windows.Forms.ColumnHeader();
            this.headValue = new System.Windows.Forms.ColumnHeader();
            this.headPositionInCollection = new System.Windows.Forms.ColumnHeader();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.headerKeyDetails = new TD.Eyefinder.HeaderControl();
            this.txtKeyTypeValue = new System.Windows.Forms.TextBox();
            this.txtVariValValue = new System.Windows.Forms.TextBox();
            this.txtVariableValue = new System.Windows.Forms.TextBox();
            this.txtSubkeyValue = new System.Windows.Forms.TextBox();
            this.txtMainkeyValue = new System.Windows.Forms.TextBox();
            this.picKeyDetails = new System.Windows.Forms.PictureBox();
            this.lblKeyType = new System.Windows.Forms.Label();
            this.lblVariVal = new System.Windows.Forms.Label();
            this.lblVariable = new System.Windows.Forms.Label();
            this.lblSubkey = new System.Windows.Forms.Label();
            this.lblMainkey = new System.Windows.Forms.Label();
            this.xpDivider2 = new SteepValley.Windows.Forms.XPDivider();
            this.headerKeys = new TD.Eyefinder.HeaderControl();
            this.scanCategoryResult1 = new Evrefen.RegistryScan.Controls.ScanCategoryResult();
            this.headerKeyDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picKeyDetails)).BeginInit();
            this.headerKeys.SuspendLayout();
            this.SuspendLayout();
            // 
            // iml16
            // 
            this.iml16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("iml16.ImageStream")));
            this.iml16.TransparentColor = System.Drawing.Color.Empty;
            this.iml16.Images.SetKeyName(0, "");
            this.iml16.Images.SetKeyName(1, "");
            this.iml16.Images.SetKeyName(2, "");
            // 
            // iml32
            // 
            this.iml32.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("iml32.ImageStream")));
            this.iml32.TransparentColor = System.Drawing.Color.Empty;
            this.iml32.Images.SetKeyName(0, "");
            this.iml32.Images.SetKeyName(1, "");
            this.iml32.Images.SetKeyName(2, "");
            // 
            // headerControl1
            // 
            this.headerControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.headerControl1.HeaderFont = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.headerControl1.Location = new System.Drawing.Point(0, 0);
            this.headerControl1.Name = "headerControl1";
            this.headerControl1.Size = new System.Drawing.Size(688, 24);
            this.headerControl1.TabIndex = 2;
            this.headerControl1.Text = "headerControl1";
            // 
            // imlHeader32
            // 
            this.imlHeader32.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlHeader32.ImageStream")));
            this.imlHeader32.TransparentColor = System.Drawing.Color.Transparent;
            this.imlHeader32.Images.SetKeyName(0, "");
            this.imlHeader32.Images.SetKeyName(1, "");
            this.imlHeader32.Images.SetKeyName(2, "");
            this.imlHeader32.Images.SetKeyName(3, "");
            this.imlHeader32.Images.SetKeyName(4, "");
            this.imlHeader32.Images.SetKeyName(5, "");
            this.imlHeader32.Images.SetKeyName(6, "");
            this.imlHeader32.Images.SetKeyName(7, "");
            this.imlHeader32.Images.SetKeyName(8, "");
            this.imlHeader32.Images.SetKeyName(9, "");
            this.imlHeader32.Images.SetKeyName(10, "");
            this.imlHeader32.Images.SetKeyName(11, "");
            this.imlHeader32.Images.SetKeyName(12, "");
            // 
            // xpLVWErrors
            // 
            this.xpLVWErrors.AllowColumnReorder = true;
            this.xpLVWErrors.CheckBoxes = true;
            this.xpLVWErrors.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.headMainKey,
            this.headSubKey,
            this.headVariable,
            this.headType,
            this.headValue,
            this.headPositionInCollection});
            this.xpLVWErrors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xpLVWErrors.FullRowSelect = true;
            this.xpLVWErrors.HideSelection = false;
            this.xpLVWErrors.LargeImageList = this.iml32;
            this.xpLVWErrors.Location = new System.Drawing.Point(0, 19);
            this.xpLVWErrors.Name = "xpLVWErrors";
            this.xpLVWErrors.Size = new System.Drawing.Size(672, 205);
            this.xpLVWErrors.SmallImageList = this.iml16;
            this.xpLVWErrors.TabIndex = 7;
            this.xpLVWErrors.UseCompatibleStateImageBehavior = false;
            this.xpLVWErrors.SelectedIndexChanged += new System.EventHandler(this.xpLVWErrors_SelectedIndexChanged);
            this.xpLVWErrors.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.xpLVWErrors_ItemCheck);
            this.xpLVWErrors.Click += new System.EventHandler(this.xpLVWErrors_SelectedIndexChanged);
            this.xpLVWErrors.MouseLeave += new System.EventHandler(this.OnMouserLeave);
            this.xpLVWErrors.MouseHover += new System.EventHandler(this.OnMouseHover);
            // 
            // headMainKey
            // 
            this.headMainKey.Text = "";
            this.headMainKey.Width = 140;
            // 
            // headSubKey
            // 
            this.headSubKey.Text = "";
            this.headSubKey.Width = 200;
            // 
            // headVariable
            // 
            this.headVariable.Text = "";
            this.headVariable.Width = 80;
            // 
            // headType
            // 
            this.headType.Text = "";
            this.headType.Width = 40;
            // 
            // headValue
            // 
            this.headValue.Text = "";
            this.headValue.Width = 90;
            // 
            // headPositionInCollection
            // 
            this.headPositionInCollection.Text = "";
            this.headPositionInCollection.Width = 0;
            // 
            // headerKeyDetails
            // 
            this.headerKeyDetails.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right) 
            | System.Windows.Forms.AnchorStyles.Bottom)));
            this.headerKeyDetails.Controls.Add(this.txtKeyTypeValue);
            this.headerKeyDetails.Controls.Add(this.txtVariValValue);
            this.headerKeyDetails.Controls.Add(this.txtVariableValue);
            this.headerKeyDetails.Controls.Add(this.txtSubkeyValue);
            this.headerKeyDetails.Controls.Add(this.txtMainkeyValue);
            this.headerKeyDetails.Controls.Add(this.picKeyDetails);
            this.headerKeyDetails.Controls.Add(this.lblKeyType);
            this.headerKeyDetails.Controls.Add(this.lblVariVal);
            this.headerKeyDetails.Controls.Add(this.lblVariable);
            this.headerKeyDetails.Controls.Add(this.lblSubkey);
            this.headerKeyDetails.Controls.Add(this.lblMainkey);
            this.headerKeyDetails.Controls.Add(this.xpDivider2);
            this.headerKeyDetails.HeaderFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.headerKeyDetails.HeaderStyle = TD.Eyefinder.HeaderStyle.Style3;
            this.headerKeyDetails.Location = new System.Drawing.Point(8, 360);
            this.headerKeyDetails.Name = "headerKeyDetails";
            this.headerKeyDetails.Size = new System.Drawing.Size(672, 96);
            this.headerKeyDetails.TabIndex = 8;
            this.headerKeyDetails.Text = "headerKeyDetails";
            // 
            // txtKeyTypeValue
            // 
            this.txtKeyTypeValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtKeyTypeValue.BackColor = System.Drawing.Color.White;
            this.txtKeyTypeValue.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtKeyTypeValue.Location = new System.Drawing.Point(568, 56);
            this.txtKeyTypeValue.Name = "txtKeyTypeValue";
            this.txtKeyTypeValue.Size = new System.Drawing.Size(104, 13);
            this.txtKeyTypeValue.TabIndex = 23;
            this.txtKeyTypeValue.Text = "textBox1";
            // 
            // txtVariValValue
            // 
            this.txtVariValValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtVariValValue.BackColor = System.Drawing.Color.White;
            this.txtVariValValue.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtVariValValue.Location = new System.Drawing.Point(152, 72);
            this.txtVariValValue.Name = "txtVariValValue";
            this.txtVariValValue.Size = new System.Drawing.Size(520, 13);
            this.txtVariValValue.TabIndex = 22;
            this.txtVariValValue.Text = "textBox1";
            // 
            // txtVariableValue
            // 
            this.txtVariableValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtVariableValue.BackColor = System.Drawing.Color.White;
            this.txtVariableValue.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtVariableValue.Location = new System.Drawing.Point(152, 56);
            this.txtVariableValue.Name = "txtVariableValue";
            this.txtVariableValue.Size = new System.Drawing.Size(376, 13);
            this.txtVariableValue.TabIndex = 21;
            this.txtVariableValue.Text = "textBox1";
            // 
            // txtSubkeyValue
            // 
            this.txtSubkeyValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSubkeyValue.BackColor = System.Drawing.Color.White;
            this.txtSubkeyValue.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtSubkeyValue.Location = new System.Drawing.Point(152, 40);
            this.txtSubkeyValue.Name = "txtSubkeyValue";
            this.txtSubkeyValue.Size = new System.Drawing.Size(520, 13);
            this.txtSubkeyValue.TabIndex = 20;
            this.txtSubkeyValue.Text = "textBox1";
            // 
            // txtMainkeyValue
            // 
            this.txtMainkeyValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMainkeyValue.BackColor = System.Drawing.Color.White;
            this.txtMainkeyValue.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtMainkeyValue.Location = new System.Drawing.Point(152, 24);
            this.txtMainkeyValue.Name = "txtMainkeyValue";
            this.txtMainkeyValue.Size = new System.Drawing.Size(520, 13);
            this.txtMainkeyValue.TabIndex = 19;
            this.txtMainkeyValue.Text = "textbox1";
            // 
            // picKeyDetails
            // 
            this.picKeyDetails.Location = new System.Drawing.Point(24, 40);
            this.picKeyDetails.Name = "picKeyDetails";
            this.picKeyDetails.Size = new System.Drawing.Size(32, 32);
            this.picKeyDetails.TabIndex = 18;
            this.picKeyDetails.TabStop = false;
            // 
            // lblKeyType
            // 
            this.lblKeyType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblKeyType.Location = new System.Drawing.Point(536, 56);
            this.lblKeyType.Name = "lblKeyType";
            this.lblKeyType.Size = new System.Drawing.Size(32, 16);
            this.lblKeyType.TabIndex = 16;
            this.lblKeyType.Text = "label1";
            // 
            // lblVariVal
            // 
            this.lblVariVal.Location = new System.Drawing.Point(64, 72);
            this.lblVariVal.Name = "lblVariVal";
            this.lblVariVal.Size = new System.Drawing.Size(88, 16);
            this.lblVariVal.TabIndex = 14;
            this.lblVariVal.Text = "label1";
            // 
            // lblVariable
            // 
            this.lblVariable.Location = new System.Drawing.Point(64, 56);
            this.lblVariable.Name = "lblVariable";
            this.lblVariable.Size = new System.Drawing.Size(88, 16);
            this.lblVariable.TabIndex = 12;
            this.lblVariable.Text = "label2";
            // 
            // lblSubkey
            // 
            this.lblSubkey.Location = new System.Drawing.Point(64, 40);
            this.lblSubkey.Name = "lblSubkey";
            this.lblSubkey.Size = new System.Drawing.Size(88, 16);
            this.lblSubkey.TabIndex = 10;
            this.lblSubkey.Text = "label1";
            // 
            // lblMainkey
            // 
            this.lblMainkey.Location = new System.Drawing.Point(64, 24);
            this.lblMainkey.Name = "lblMainkey";
            this.lblMainkey.Size = new System.Drawing.Size(88, 16);
            this.lblMainkey.TabIndex = 8;
            this.lblMainkey.Text = "label1";
            // 
            // xpDivider2
            // 
            this.xpDivider2.Location = new System.Drawing.Point(0, 24);
            this.xpDivider2.Name = "xpDivider2";
            this.xpDivider2.PointSize = new System.Drawing.Size(3, 3);
            this.xpDivider2.ShadowSize = new System.Drawing.Size(5, 5);
            this.xpDivider2.Size = new System.Drawing.Size(16, 64);
            this.xpDivider2.SpacingSize = new System.Drawing.Size(2, 2);
            this.xpDivider2.TabIndex = 7;
            // 
            // headerKeys
            // 
            this.headerKeys.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.headerKeys.Controls.Add(this.progressFillList);
            this.headerKeys.Controls.Add(this.xpLVWErrors);
            this.headerKeys.HeaderFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.headerKeys.HeaderStyle = TD.Eyefinder.HeaderStyle.Style3;
            this.headerKeys.Location = new System.Drawing.Point(8, 120);
            this.headerKeys.Name = "headerKeys";
            this.headerKeys.Size = new System.Drawing.Size(672, 224);
            this.headerKeys.TabIndex = 11;
            this.headerKeys.Text = "headerControl2";
            // 
            // progressFillList
            // 
            this.progressFillList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressFillList.Location = new System.Drawing.Point(0, 214);
            this.progressFillList.Name = "progressFillList";
            this.progressFillList.Size = new System.Drawing.Size(680, 10);
            this.progressFillList.Step = 1;
            this.progressFillList.TabIndex = 9;
            this.progressFillList.Visible = false;
            // 
            // scanCategoryResult1
            // 
            this.scanCategoryResult1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.scanCategoryResult1.BackColor = System.Drawing.Color.White;
            this.scanCategoryResult1.Location = new System.Drawing.Point(8, 32);
            this.scanCategoryResult1.Name = "scanCategoryResult1";
            this.scanCategoryResult1.Size = new System.Drawing.Size(672, 80);
            this.scanCategoryResult1.TabIndex = 10;
            // 
            // ScanCategoryDetails
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.headerKeys);
            this.Controls.Add(this.scanCategoryResult1);
            this.Controls.Add(this.headerKeyDetails);
            this.Controls.Add(this.headerControl1);
            this.Name = "ScanCategoryDetails";
            this.Size = new System.Drawing.Size(688, 464);
            this.Tag = "scancategorydetails";
            this.headerKeyDetails.ResumeLayout(false);
            this.headerKeyDetails.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picKeyDetails)).EndInit();
            this.headerKeys.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Replaces the designer placeholder texts with localized column headers, panel titles,
        /// tooltip and label captions, and empties the detail text boxes. If any lookup throws, the
        /// rest is skipped and the remaining designer texts stay.
        /// </summary>
        private void MyInitializeComponent()
        {
            try
            {
                this.headMainKey.Text = Common.Language.GetString((int)Common.LangResRegistryScan.DetailMainKey);
                this.headSubKey.Text = Common.Language.GetString((int)Common.LangResRegistryScan.DetailSubKey);
                this.headVariable.Text = Common.Language.GetString((int)Common.LangResRegistryScan.DetailVariable);
                this.headValue.Text = Common.Language.GetString((int)Common.LangResRegistryScan.DetailValue);
                this.headType.Text = Common.Language.GetString((int)Common.LangResRegistryScan.DetailKeyType);

                this.toolTip1.SetToolTip(this.xpLVWErrors, Common.Language.GetString((int)Common.LangResRegistryScan.DetailToolTip));
                this.headerKeyDetails.Text = Common.Language.GetString((int)Common.LangResRegistryScan.DetailHeadTitle);
                this.headerKeys.Text = Common.Language.GetString((int)Common.LangResRegistryScan.KeysHeadTitle);

                // Text der Label's
                this.lblMainkey.Text = Common.Language.GetString((int)Common.LangResRegistryScan.DetailMainKey) + ":";
                this.lblSubkey.Text = Common.Language.GetString((int)Common.LangResRegistryScan.DetailSubKey) + ":";
                this.lblVariable.Text = Common.Language.GetString((int)Common.LangResRegistryScan.DetailVariable) + ":";
                this.lblVariVal.Text = Common.Language.GetString((int)Common.LangResRegistryScan.DetailValue) + ":";
                this.lblKeyType.Text = Common.Language.GetString((int)Common.LangResRegistryScan.DetailKeyType) + ":";

                // TextBox Values
                this.txtMainkeyValue.Text = null;
                this.txtSubkeyValue.Text = null;
                this.txtVariableValue.Text = null;
                this.txtVariValValue.Text = null;
                this.txtKeyTypeValue.Text = null;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Rebuilds the list for one category from the given collection and shows the category's
        /// title, icon and description.
        /// </summary>
        internal void FillErrorListView(RegKeyErrorCollection oRegKeyErrCol, short CategoryID)
        {
            SteepValley.Windows.Forms.XPListViewItem item = null;
            int IconIndex = 0;
            // Starts at -1 so that the first entry's position becomes 0 after the increment in the
            // loop.
            int iCounter = -1;
            string _GermanText = null;
            string _GermanTextCheckType = null;

            // Calls from a worker thread are forwarded to the list's UI thread before the lock is
            // taken, which runs this same method with the same arguments.
            if (this.xpLVWErrors.InvokeRequired)
            {
                this.xpLVWErrors.Invoke(new RegistryErrorHandlerEx(FillErrorListView), new object[] { oRegKeyErrCol, CategoryID });
                return;
            }

            lock (this)
            {
                try
                {

                    // A second thread check inside the lock. On the UI thread this takes the else
                    // branch, which does the work.
                    if (this.xpLVWErrors.InvokeRequired)
                    {
                        RegistryErrorHandlerEx MyInvokeHandleCheckUncheckRow;
                        MyInvokeHandleCheckUncheckRow = new RegistryErrorHandlerEx(FillErrorListView);
                        this.xpLVWErrors.Invoke(MyInvokeHandleCheckUncheckRow, new object[] { oRegKeyErrCol, CategoryID });

                    }
                    else
                    {
                        // Returns early without changes if the list is gone or the control is
                        // disposing. The finally block still resets the bar, cursor and flag.
                        if (this.xpLVWErrors == null)
                            return;
                        if (this.Disposing)
                            return;

                        if (this.xpLVWErrors.Items == null)
                            return;

                        // The wait cursor and the fill flag are set before any row changes, so
                        // check events raised by the fill are ignored.
                        this.Cursor = Cursors.WaitCursor;
                        this._filllist = true;
                        // This keeps the passed collection itself, not a copy. Positions stored in
                        // column 5 index into this instance.
                        this._regkeyerrcol = oRegKeyErrCol;
                        this.CategoryID = CategoryID;

                        this.xpLVWErrors.BeginUpdate();
                        // Only the rows are cleared. The list's groups stay, and GetListViewGroup
                        // reuses a matching group on the next fill.
                        this.xpLVWErrors.Items.Clear();
                        this.progressFillList.Visible = true;
                        this.progressFillList.Value = 0;
                        // The bar is stepped by iCounter, which runs from 0 to Count - 1, so it
                        // stays within Maximum. An empty collection leaves Maximum at 0.
                        this.progressFillList.Maximum = this.oRegKeyErrCol.Count;

                        // Three leading spaces pad the title. The row count is appended after the
                        // loop.
                        this.headerControl1.Text = "   " + Common.Language.GetString(this.CategoryID);
                        // The category's icon is looked up through its localized name, so the name
                        // in the category collection must match Language.GetString for this id.
                        this.headerControl1.Image = this.imlHeader32.Images[this.oCategoryCol[Common.Language.GetString(this.CategoryID)].Icon_ID];
                        this.scanCategoryResult1.HeaderText = Common.Language.GetString((int)Common.LangResRegistryScan.ScantargetTitle);
                        // The description text resource sits 100 above the category's id, so
                        // category 5 reads resource 105.
                        this.scanCategoryResult1.DetailsText = Common.Language.GetString(this.CategoryID + 100);
                        // The category's text is looked up once and compared with every entry's
                        // KeyTarget in the loop.
                        _GermanText = Common.Language.GetString(CategoryID);
                        // Held for the catch block of the type column, so a failure there still
                        // shows the not-identified text.
                        _GermanTextCheckType = Common.Language.GetString((int)Common.LangResRegistryScan.DetailNotIdent);
                        foreach (RegKeyError regkeyerr in oRegKeyErrCol)
                        {
                            iCounter++;
                            // Value is set before the category check, so the bar also moves for
                            // entries that are skipped.
                            this.progressFillList.Value = iCounter;
                            // For the not-found error codes category, no rows are added, but the
                            // counter and progress bar still advance.
                            if (this.CategoryID != (int)Common.LangResRegistryScan.ResultNotFoundErrorCodes)
                            {
                                // Only entries whose KeyTarget exactly equals the category's text
                                // are listed. The counter still counts every entry, so positions
                                // stay aligned with the collection.
                                if (regkeyerr.KeyTarget.CompareTo(_GermanText) == 0)
                                {
                                    // Icon index 0 is a string value, 1 is any other known type,
                                    // and 2 is an entry with no type. The same index is used for
                                    // the 32-pixel list in the detail box.
                                    if (regkeyerr.KeyType != null)
                                    {
                                        if (regkeyerr.KeyType != typeof(string))
                                        {
                                            IconIndex = 1;
                                        }
                                        else
                                        {
                                            IconIndex = 0;
                                        }
                                    }
                                    else
                                    {
                                        IconIndex = 2;
                                    }
                                    item = new SteepValley.Windows.Forms.XPListViewItem();
                                    // Column 0 holds the main key's name. The subitems then follow
                                    // in fixed order: subkey, value name, type, value, position.
                                    item.Text = regkeyerr.MainKey.Name;
                                    item.ImageIndex = IconIndex;
                                    // With the filter above, every row of one fill has the same
                                    // target, so the rows normally share one group.
                                    item.Group = GetListViewGroup(regkeyerr.KeyTarget);
                                    // The stored Delete flag becomes the check state. Because the
                                    // fill flag is set, the resulting ItemCheck does not write it
                                    // back.
                                    item.Checked = regkeyerr.Delete;
                                    item.SubItems.Add(regkeyerr.SubKey);
                                    // An empty or missing value name is shown as the default value
                                    // text.
                                    if (!string.IsNullOrEmpty(regkeyerr.KeyName))
                                    {
                                        item.SubItems.Add(regkeyerr.KeyName);
                                    }
                                    else
                                    {
                                        item.SubItems.Add(Common.Language.GetString((int)Common.LangResRegistryScan.DetailDefault));
                                    }
                                    try
                                    {
                                        // Maps the value type to a type label. int, Int64 and
                                        // Int16 all show the DWORD text, byte and byte[] the
                                        // binary text, and string[] the multi-string text. Any
                                        // other type shows the not-identified text.
                                        if (regkeyerr.KeyType == typeof(string))
                                        {
                                            item.SubItems.Add(Common.Language.GetString((int)Common.LangResRegistryScan.DetailString));
                                        }
                                        else if (regkeyerr.KeyType == typeof(int))
                                        {
                                            item.SubItems.Add(Common.Language.GetString((int)Common.LangResRegistryScan.DetailDWORD));
                                        }
                                        else if (regkeyerr.KeyType == typeof(Int64))
                                        {
                                            item.SubItems.Add(Common.Language.GetString((int)Common.LangResRegistryScan.DetailDWORD));
                                        }
                                        else if (regkeyerr.KeyType == typeof(Int16))
                                        {
                                            item.SubItems.Add(Common.Language.GetString((int)Common.LangResRegistryScan.DetailDWORD));
                                        }
                                        else if (regkeyerr.KeyType == typeof(byte))
                                        {
                                            item.SubItems.Add(Common.Language.GetString((int)Common.LangResRegistryScan.DetailBIN));
                                        }
                                        else if (regkeyerr.KeyType == typeof(byte[]))
                                        {
                                            item.SubItems.Add(Common.Language.GetString((int)Common.LangResRegistryScan.DetailBIN));
                                        }
                                        else if (regkeyerr.KeyType == typeof(string[]))
                                        {
                                            item.SubItems.Add(Common.Language.GetString((int)Common.LangResRegistryScan.DetailMultiString));
                                        }
                                        else
                                        {
                                            item.SubItems.Add(Common.Language.GetString((int)Common.LangResRegistryScan.DetailNotIdent));
                                        }
                                    }
                                    catch
                                    {
                                        item.SubItems.Add(_GermanTextCheckType);
                                    }

                                    // Entries without a value get an empty cell so that the value
                                    // stays in column 4 and the position stays in column 5.
                                    if (regkeyerr.KeyValue != null)
                                    {
                                        // byte, byte[] and Array typed values all go through the
                                        // hex conversion, cast to byte[]. A string[] value is
                                        // joined into one text, and any other value uses ToString,
                                        // so an int 42 shows "42".
                                        if (regkeyerr.KeyType == typeof(byte[]))
                                        {
                                            item.SubItems.Add(Common.RegistryLib.RegistryFunctions.ConvertByteArray2Hex((byte[])regkeyerr.KeyValue));
                                        }
                                        else if (regkeyerr.KeyType == typeof(byte))
                                        {
                                            item.SubItems.Add(Common.RegistryLib.RegistryFunctions.ConvertByteArray2Hex((byte[])regkeyerr.KeyValue));
                                        }
                                        else if (regkeyerr.KeyType == typeof(Array))
                                        {
                                            item.SubItems.Add(Common.RegistryLib.RegistryFunctions.ConvertByteArray2Hex((byte[])regkeyerr.KeyValue));
                                        }
                                        else if (regkeyerr.KeyType == typeof(string[]))
                                        {
                                            item.SubItems.Add(Common.RegistryLib.RegistryFunctions.ConvertStringArray2String((string[])regkeyerr.KeyValue));
                                        }
                                        else
                                        {
                                            item.SubItems.Add(regkeyerr.KeyValue.ToString());
                                        }
                                    }
                                    else
                                    {
                                        item.SubItems.Add("");
                                    }
                                    // This pumps messages between rows so the window keeps
                                    // repainting during a long fill.
                                    Application.DoEvents();
                                    // The position must be the last subitem added, because the
                                    // check and selection handlers read it from index 5.
                                    item.SubItems.Add(iCounter.ToString());
                                    // The row is added while BeginUpdate is in effect, so the list
                                    // repaints only when EndUpdate runs in the finally block.
                                    this.xpLVWErrors.Items.Add(item);
                                }
                            }
                        }
                        // The visible row count is appended to the header, for example "   Name
                        // (12)".
                        this.headerControl1.Text = this.headerControl1.Text + " (" + this.xpLVWErrors.Items.Count + ")";
                        // A new fill has no selection, so the detail box is emptied.
                        this.txtMainkeyValue.Text = null;
                        this.txtSubkeyValue.Text = null;
                        this.txtVariableValue.Text = null;
                        this.txtVariValValue.Text = null;
                        this.txtKeyTypeValue.Text = null;
                    }
                }
                catch (ObjectDisposedException ex)
                {
                    System.Diagnostics.Trace.WriteLine(ex.Message);
                }
                catch (InvalidOperationException ex)
                {
                    this._logger.Info("FillErrorListView", ex);
                }
                catch (NullReferenceException ex)
                {
                    this._logger.Info("FillErrorListView", ex);
                }
                catch (Exception e)
                {
                    this._logger.Error("FillErrorListView", e);
                }
                finally
                {
                    // The bar, update batching, fill flag and cursor are reset on every exit path,
                    // including exceptions. Otherwise later check clicks would be ignored.
                    this.progressFillList.Visible = false;
                    // EndUpdate has its own try, so a failure there does not stop the fill flag
                    // and cursor from being reset.
                    try
                    {
                        this.xpLVWErrors.EndUpdate();
                    }
                    catch
                    {

                    }
                    // Pending messages, such as the ItemCheck notifications from the fill, are
                    // processed here while _filllist is still true.
                    Application.DoEvents();
                    this._filllist = false;
                    this.Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Returns the list group whose header equals the target name, creating it when none
        /// matches. During disposal, or if an exception occurs, it returns whatever was found so
        /// far, which may be null.
        /// </summary>
        private ListViewGroup GetListViewGroup(string GroupName)
        {
            ListViewGroup myGroup = null;

            try
            {
                // Returns null while the control is disposing, so callers may receive a null
                // group.
                if (this.Disposing == true)
                {
                    return myGroup;
                }
                // Groups are matched by header, ignoring case. A target with no existing group
                // gets a new one that uses its name as both key and header.
                foreach (ListViewGroup group in this.xpLVWErrors.Groups)
                {
                    if (this.Disposing == true)
                    {
                        return myGroup;
                    }
                    // Case insensitive, culture-sensitive comparison.
                    if (String.Compare(group.Header, GroupName, true) == 0)
                    {
                        myGroup = group;
                        break;
                    }
                }
                // Can't find an existing group with that name. Add a new one.
                if (myGroup == null)
                {
                    // The group is added to the list's own collection, so later calls with the
                    // same name find it there.
                    myGroup = this.xpLVWErrors.Groups.Add(GroupName, GroupName);

                }
                return myGroup;
            }
            catch (ObjectDisposedException ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
            catch (Exception e)
            {
                if (this._logger != null)
                {
                    // Exceptions other than disposal are only logged at debug level, and only if a
                    // logger exists.
                    this._logger.Debug("GetXPListViewGroupIndex", e);
                }
            }
            return myGroup;
        }

        /// <summary>
        /// Builds the text before returning it. The builder is created first inside the try, so the
        /// final ToString has an instance even if appending fails.
        /// </summary>
        private string ConvertByteArray2String(byte[] ByteArray)
        {
            StringBuilder _Hex = null;
            try
            {
                _Hex = new StringBuilder();
                if (ByteArray != null)
                {
                    foreach (byte HexByte in ByteArray)
                    {
                        // "X" gives no leading zero, and each byte is followed by a space, so
                        // bytes 10 and 255 become "A FF ". A null array gives an empty string.
                        _Hex.Append(HexByte.ToString("X"));
                        _Hex.Append(" ");
                    }
                }
            }
            catch (ObjectDisposedException ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
            catch (Exception ex)
            {
                this._logger.Error("ConvertByteArray2String", ex);
            }
            return _Hex.ToString();
        }
        /// <summary>
        /// Joins the array elements with a trailing space after each one. A null array yields an
        /// empty string.
        /// </summary>
        private string ConvertStringArray2String(string[] StringArray)
        {
            StringBuilder _Text = null;
            try
            {
                _Text = new StringBuilder();
                if (StringArray != null)
                {
                    foreach (string Text in StringArray)
                    {
                        // Each element is followed by a space, so { "a", "b" } becomes "a b ".
                        _Text.Append(Text);
                        _Text.Append(" ");
                    }
                }
            }
            catch (ObjectDisposedException ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
            catch (Exception ex)
            {
                this._logger.Error("ConvertStringArray2String", ex);
            }
            return _Text.ToString();
        }

        /// <summary>
        /// Switches the list display mode. Large-icon views draw from iml32 and small ones from
        /// iml16.
        /// </summary>
        internal void SetListviewViewOption(System.Windows.Forms.View view)
        {
            this.xpLVWErrors.View = view;
        }

        /// <summary>
        /// Hovering focuses the list and publishes its tooltip as status text. Leaving sends an
        /// empty string to clear it.
        /// </summary>
        private void OnMouseHover(object sender, EventArgs e)
        {
            this.xpLVWErrors.Focus();
            if (this._onStatusText != null)
            {
                this._onStatusText(sender, new Evrefen.Common.StringReturnEventArgs(this.toolTip1.GetToolTip(sender as Control)));
            }
        }

        /// <summary>
        /// Sends an empty string so that listeners clear the status text that the hover set.
        /// </summary>
        private void OnMouserLeave(object sender, EventArgs e)
        {
            if (this._onStatusText != null)
            {
                this._onStatusText(sender, new Evrefen.Common.StringReturnEventArgs(""));
            }
        }

        /// <summary>
        /// Runs for every check change outside a fill, including each row changed by
        /// CheckedAllListViewItems.
        /// </summary>
        private void xpLVWErrors_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
        {
            ListViewItem item = null;
            RegKeyError regkeyerr = null;

            // Filling the list sets Checked from each entry's stored Delete flag. Those changes
            // must not be written back, so only user or programmatic checks after filling update
            // the collection.
            if (this._filllist == false)
            {
                item = this.xpLVWErrors.Items[e.Index];
                // Column 5 is zero width and holds the entry's position in the collection, not its
                // row index. Rows are skipped for other targets, so row 3 may map to collection
                // entry 7.
                regkeyerr = this._regkeyerrcol[System.Convert.ToInt32(item.SubItems[5].Text)];

                // ItemCheck fires before the state changes, so CurrentValue is the old state.
                // Checked here means the box is being cleared, and the entry is no longer marked
                // for deletion.
                if (e.CurrentValue == CheckState.Checked)
                {
                    regkeyerr.Delete = false;
                }
                else
                {
                    regkeyerr.Delete = true;
                }
                // The changed entry is handed back to the collection so its Delete flag persists
                // beyond this control.
                this._regkeyerrcol.Update(regkeyerr);
            }
        }

        /// <summary>
        /// Handles both SelectedIndexChanged and Click, so clicking an already selected row
        /// refreshes the detail box.
        /// </summary>
        private void xpLVWErrors_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any exception, for example a position that no longer fits the collection, is
            // swallowed, and the detail box keeps whatever was already set.
            try
            {
                if (this.xpLVWErrors.SelectedItems.Count > 0)
                {
                    // Copies columns 0, 1, 2 and 4. The type text is not copied from column 3 but
                    // derived again from the collection entry.
                    this.txtMainkeyValue.Text = this.xpLVWErrors.SelectedItems[0].Text;
                    this.txtSubkeyValue.Text = this.xpLVWErrors.SelectedItems[0].SubItems[1].Text;
                    this.txtVariableValue.Text = this.xpLVWErrors.SelectedItems[0].SubItems[2].Text;
                    this.txtVariValValue.Text = this.xpLVWErrors.SelectedItems[0].SubItems[4].Text;
                    // Each branch parses column 5 again and indexes the collection. Here only int
                    // maps to the DWORD text, and byte, Int16 and Int64 fall to the last two
                    // branches.
                    if (this._regkeyerrcol[Convert.ToInt32(this.xpLVWErrors.SelectedItems[0].SubItems[5].Text)].KeyType == typeof(byte[]))
                    {
                        this.txtKeyTypeValue.Text = Common.Language.GetString((int)Common.LangResRegistryScan.DetailBIN);
                    }
                    else if (this._regkeyerrcol[Convert.ToInt32(this.xpLVWErrors.SelectedItems[0].SubItems[5].Text)].KeyType == typeof(string[]))
                    {
                        this.txtKeyTypeValue.Text = Common.Language.GetString((int)Common.LangResRegistryScan.DetailMultiString);
                    }
                    else if (this._regkeyerrcol[Convert.ToInt32(this.xpLVWErrors.SelectedItems[0].SubItems[5].Text)].KeyType == typeof(string))
                    {
                        this.txtKeyTypeValue.Text = Common.Language.GetString((int)Common.LangResRegistryScan.DetailString);
                    }
                    else if (this._regkeyerrcol[Convert.ToInt32(this.xpLVWErrors.SelectedItems[0].SubItems[5].Text)].KeyType == typeof(int))
                    {
                        this.txtKeyTypeValue.Text = Common.Language.GetString((int)Common.LangResRegistryScan.DetailDWORD);
                    }
                    else if (this._regkeyerrcol[Convert.ToInt32(this.xpLVWErrors.SelectedItems[0].SubItems[5].Text)].KeyName == null
                        && this._regkeyerrcol[Convert.ToInt32(this.xpLVWErrors.SelectedItems[0].SubItems[5].Text)].KeyValue == null)
                    {
                        this.txtKeyTypeValue.Text = Common.Language.GetString((int)Common.LangResRegistryScan.DetailNotIdent);
                    }
                    else
                    {
                        this.txtKeyTypeValue.Text = Common.Language.GetString((int)Common.LangResRegistryScan.DetailRTF);
                    }

                    // The detail picture reuses the row's small-icon index in the 32-pixel list,
                    // so both image lists must keep the same order.
                    this.picKeyDetails.Image = this.iml32.Images[this.xpLVWErrors.SelectedItems[0].ImageIndex];
                }
                else
                {
                    // With nothing selected, the detail box is emptied.
                    this.txtMainkeyValue.Text = null;
                    this.txtSubkeyValue.Text = null;
                    this.txtVariableValue.Text = null;
                    this.txtVariValValue.Text = null;
                    this.txtKeyTypeValue.Text = null;
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Because the fill flag is false here, each change raises ItemCheck and updates the
        /// entry's Delete flag in the collection.
        /// </summary>
        internal void CheckedAllListViewItems(bool Value)
        {
            this.Cursor = Cursors.WaitCursor;
            // The whole batch is drawn once at EndUpdate instead of once for each row.
            this.xpLVWErrors.BeginUpdate();
            // The cast to XPListViewItem holds for the rows FillErrorListView adds, because it
            // creates only that type.
            foreach (SteepValley.Windows.Forms.XPListViewItem item in this.xpLVWErrors.Items)
            {
                item.Checked = Value;
            }
            this.xpLVWErrors.EndUpdate();
            // Focus returns to the list and the wait cursor is cleared once all rows have been
            // changed.
            this.xpLVWErrors.Focus();
            this.Cursor = Cursors.Default;
        }

    }
}
