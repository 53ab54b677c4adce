/*
 * A Windows Forms user control that shows a journal collection as a checkable list. Each row holds
 * a journal's description and a localized yes or no for its user-entry flag. SetJournals fills the
 * list and keeps the collection, so that later check changes can write back into it. Once the list
 * is loaded, each checkbox change sets the matching journal's Enabled flag and raises
 * OnChangeJournal with the whole collection. A select-all checkbox pushes its state onto every
 * row, and that goes through the same per-row path.
 */
namespace Evrefen.Outlook.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Evrefen.Outlook.Data;
    using Evrefen.Common;
    using Evrefen.Common.Logging;
    using SteepValley.Windows.Forms;

    internal class Journaling : UserControl
    {
        /// <summary>
        /// Event auf Anwenderebene.
        /// </summary>
        internal event StringReturnEventHandler OnSetStatusText;
        /// <summary>
        /// Event auf Anwenderebene.
        /// </summary>
        internal event JournalHandler OnChangeJournal;
        /// <summary>
        /// Debug Informationen ausgeben
        /// </summary>
        private Log _logger = LogManager.GetLogger(typeof(Journaling));

        private Evrefen.Outlook.Data.JournalCollection _jourCol;

        /// <summary>
        /// Stays false until SetJournals has run, so ItemCheck events raised while rows are added
        /// with their initial Checked values are not recorded as user changes.
        /// </summary>
        private bool _loaded = false;

        private SteepValley.Windows.Forms.XPDivider xpDivider1;
        private Evrefen.Onenote.Controls.CatDescription catDescription;
        private System.Windows.Forms.Label lblJournals;
        private SteepValley.Windows.Forms.XPListView xpLVWJournals;
        internal XPListView XPListView
        {
            get { return xpLVWJournals; }
        }
        private System.Windows.Forms.ColumnHeader colName;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ColumnHeader colUserEntry;
        private CheckBox ckbSelectAll;
        private System.ComponentModel.IContainer components;

        internal Journaling(bool isInstalled)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // Runs after the designer code, because the child controls it localizes or disables
            // must already exist.
            MyInitializeComponent(isInstalled);
        }

        /// <summary>
        ///  Freigaben
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Any exception from releasing components or the base control is caught and dropped,
            // so disposal never throws to the caller.
            try
            {
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch
            {
                // Never mind
            }
        }

        #region Vom Windows Form Designer generierter Code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblJournals = new System.Windows.Forms.Label();
            this.xpDivider1 = new SteepValley.Windows.Forms.XPDivider();
            this.catDescription = new Evrefen.Onenote.Controls.CatDescription();
            this.xpLVWJournals = new SteepValley.Windows.Forms.XPListView(this.components);
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colUserEntry = new System.Windows.Forms.ColumnHeader();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.ckbSelectAll = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // lblJournals
            // 
            this.lblJournals.AutoSize = true;
            this.lblJournals.Location = new System.Drawing.Point(16, 104);
            this.lblJournals.Name = "lblJournals";
            this.lblJournals.Size = new System.Drawing.Size(41, 16);
            this.lblJournals.TabIndex = 13;
            this.lblJournals.Text = "Journal";
            // 
            // xpDivider1
            // 
            this.xpDivider1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xpDivider1.Direction = SteepValley.Windows.Forms.Direction.Horizontal;
            this.xpDivider1.Location = new System.Drawing.Point(48, 108);
            this.xpDivider1.Name = "xpDivider1";
            this.xpDivider1.PointSize = new System.Drawing.Size(3, 3);
            this.xpDivider1.ShadowSize = new System.Drawing.Size(5, 5);
            this.xpDivider1.Size = new System.Drawing.Size(528, 8);
            this.xpDivider1.SpacingSize = new System.Drawing.Size(2, 2);
            this.xpDivider1.TabIndex = 12;
            // 
            // catDescription
            // 
            this.catDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.catDescription.BackColor = System.Drawing.Color.White;
            this.catDescription.Location = new System.Drawing.Point(8, 8);
            this.catDescription.Name = "catDescription";
            this.catDescription.Size = new System.Drawing.Size(568, 96);
            this.catDescription.TabIndex = 11;
            // 
            // xpLVWJournals
            // 
            this.xpLVWJournals.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xpLVWJournals.Autosize = true;
            this.xpLVWJournals.AutosizeColumnIndex = 1;
            this.xpLVWJournals.CheckBoxes = true;
            this.xpLVWJournals.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colName,
            this.colUserEntry});
            this.xpLVWJournals.FullRowSelect = true;
            this.xpLVWJournals.HideSelection = false;
            this.xpLVWJournals.Location = new System.Drawing.Point(24, 128);
            this.xpLVWJournals.Name = "xpLVWJournals";
            this.xpLVWJournals.Size = new System.Drawing.Size(544, 256);
            this.xpLVWJournals.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.xpLVWJournals.TabIndex = 14;
            this.xpLVWJournals.TileColumns = new int[] {
                1};
            this.xpLVWJournals.View = SteepValley.Windows.Forms.ExtendedView.Details;
            this.xpLVWJournals.MouseHover += new System.EventHandler(this.Mouse_Hover);
            this.xpLVWJournals.ItemHover += new SteepValley.Windows.Forms.XPListView.XPItemHoverEventHandler(this.xpLVWJournals_ItemHover);
            this.xpLVWJournals.MouseLeave += new System.EventHandler(this.Mouse_Leave);
            this.xpLVWJournals.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.xpLVWJournals_ItemCheck);
            // 
            // colName
            // 
            this.colName.Width = 200;
            // 
            // colUserEntry
            // 
            this.colUserEntry.Width = 340;
            // 
            // ckbSelectAll
            // 
            this.ckbSelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ckbSelectAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ckbSelectAll.Location = new System.Drawing.Point(28, 392);
            this.ckbSelectAll.Name = "ckbSelectAll";
            this.ckbSelectAll.Size = new System.Drawing.Size(232, 16);
            this.ckbSelectAll.TabIndex = 15;
            this.ckbSelectAll.Text = "Alle";
            this.ckbSelectAll.CheckedChanged += new System.EventHandler(this.ckbSelectAll_CheckedChanged);
            // 
            // Journaling
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.ckbSelectAll);
            this.Controls.Add(this.xpLVWJournals);
            this.Controls.Add(this.lblJournals);
            this.Controls.Add(this.xpDivider1);
            this.Controls.Add(this.catDescription);
            this.Name = "Journaling";
            this.Size = new System.Drawing.Size(584, 416);
            this.ResumeLayout(false);
        }
        #endregion

        private void MyInitializeComponent(bool isInstalled)
        {
            SetCultureInfo();

            // Alle deaktivieren wenn nicht installiert
            if (!isInstalled)
            {
                foreach (Control control in Controls)
                    control.Enabled = false;
            }

            Cursor = System.Windows.Forms.Cursors.WaitCursor;
        }

        private void SetCultureInfo()
        {
            // Description
            this.catDescription.HeaderText = Language.GetString((int)LangGeneral.Identifiers.TABJOURNALHEADER);
            this.catDescription.DetailsText = Language.GetString((int)LangGeneral.Identifiers.TABJOURNALDETAILS);

            // Label
            lblJournals.Text = Language.GetString((int)LangGeneral.Identifiers.TABJOURNALLABEL);

            // ListView
            colName.Text = Language.GetString((int)LangGeneral.Identifiers.TABJOURNALNAME);
            colUserEntry.Text = Language.GetString((int)LangGeneral.Identifiers.TABJOURNALUSERENTRY);
            ckbSelectAll.Text = Language.GetString((int)LangGeneral.Identifiers.TABJOURNALSELECTITEMS);
        }

        internal void SetJournals(Evrefen.Outlook.Data.JournalCollection jourCol)
        {
            XPListViewItem lvItem = null;

            // When called off the UI thread, the call is re-posted with BeginInvoke and returns at
            // once, so the list is filled later and may still be empty when the caller continues.
            if (this.InvokeRequired)
            {
                JournalHandler jourHandler = new JournalHandler(SetJournals);
                this.BeginInvoke(jourHandler, new object[1] { jourCol });
                return;
            }

            try
            {
                // Journal Options merken für spätere Aktionen
                this._jourCol = jourCol;

                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                // Liste rücksetzen
                xpLVWJournals.BeginUpdate();
                xpLVWJournals.Items.Clear();

                foreach (Journal jour in jourCol)
                {
                    lvItem = new XPListViewItem();
                    // The description is the only link back to the journal, because ItemCheck
                    // looks the journal up in the collection by this text.
                    lvItem.Text = jour.Description;
                    lvItem.Checked = jour.Enabled;
                    // UserEntry
                    if (jour.UserEntry == true)
                        lvItem.SubItems.Add(Language.GetString((int)LangGeneral.Identifiers.TABJOURNALYES));
                    else
                        lvItem.SubItems.Add(Language.GetString((int)LangGeneral.Identifiers.TABJOURNALNO));
                    xpLVWJournals.Items.Add(lvItem);
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged at Info level; the finally block still ends the update,
                // resets the cursor and marks the control loaded, so a partly filled list counts
                // as loaded.
                _logger.Info("SetJournals", ex);
            }
            finally
            {
                xpLVWJournals.EndUpdate();
                Cursor = Cursors.Default;
                _loaded = true;
            }
        }

        #region ToolTip

        private void Mouse_Hover(object sender, EventArgs e)
        {
            // Exact type comparison: only an XPListView sender, and not a subclass of it, gets
            // focus on hover.
            if (sender.GetType().Equals(typeof(XPListView)))
            {
                XPListView lvw = sender as XPListView;
                lvw.Focus();
            }

            // The status text is whatever tooltip is assigned to the sender; the cast assumes the
            // sender is a Control.
            if (OnSetStatusText != null)
                OnSetStatusText(sender, new StringReturnEventArgs(toolTip1.GetToolTip((Control)sender)));
        }

        private void Mouse_Leave(object sender, System.EventArgs e)
        {
            if (OnSetStatusText != null)
                OnSetStatusText(sender, new StringReturnEventArgs(string.Empty));
        }

        #endregion

        #region User Events
        private void xpLVWJournals_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            Journal jour = null;

            // Wenn sich die Checkboxen durch initialiseren ändern 
            // keine Änderung registrieren
            if (!_loaded) return;

            XPListViewItem lvItem = null;
            // e.Index is a position in the list, which is sorted ascending by text and not in
            // collection order, so the journal is found by its description instead of by index.
            lvItem = (XPListViewItem)xpLVWJournals.Items[e.Index];
            jour = this._jourCol[lvItem.Text];
            // NewValue is the state the row is about to take, because the item's Checked still
            // holds the old value during this event.
            if (CheckState.Checked.Equals(e.NewValue))
                jour.Enabled = true;
            else
                jour.Enabled = false;

            // Änderung auf Anwenderebene
            if (OnChangeJournal != null)
                OnChangeJournal(this._jourCol);
            return;
        }

        internal void SelectListviewItems(bool Value)
        {
            // Raises CheckedChanged only when the value differs, and that handler then applies the
            // state to all rows.
            ckbSelectAll.Checked = Value;
        }

        private void SelectListviewItems()
        {
            if (this.xpLVWJournals.Items == null ||
                this.xpLVWJournals.Items.Count == 0)
                return;

            xpLVWJournals.BeginUpdate();
            foreach (XPListViewItem item in this.xpLVWJournals.Items)
                item.Checked = ckbSelectAll.Checked;
            xpLVWJournals.EndUpdate();
        }

        #endregion

        private void xpLVWJournals_ItemHover(object sender, XPItemHoverEventArgs e)
        {
        }

        private void ckbSelectAll_CheckedChanged(object sender, EventArgs e)
        {
            // Objekte setzen
            SelectListviewItems();
        }
    }
}
