/*
 * A settings page that reads Firefox options through FirefoxConfig and writes the user's edits
 * back. On Load a timer fires once, and its tick calls FillContent. FillContent fills the check
 * list with "options" tweaks and one scrolling-text entry, and sets the sidebar combo, the
 * four-step performance track bar and the timeout box. While it runs, _fillListViewContent is set
 * so the change handlers ignore these programmatic updates. Real user edits are tracked in Changes
 * (toggled tweaks) and OtherChanges (keyed by the edited control or item), and ResetControls
 * enables Apply and Reset only while either holds something. Apply writes every control's current
 * value, then Reset clears the tracking and schedules a reload through the same timer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.Controls;
using Evrefen.Controls.Forms.Themes;
using Evrefen.SystemControl.Classes;
using Evrefen.SystemControl.Resources;
using Evrefen.Tweak;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.SystemControl.Controls
{
    public class FirefoxControl : BaseControl
    {
        private IContainer components;

        private Caption cptFirefoxSettings;
        private BorderPanel pnlAnalyseInformations;
        private Timer LoadTimer;
        private ContextMenuStrip ContextMenuControl;
        private ToolStripMenuItem SelectAll;
        private ToolStripMenuItem UnselectAll;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem mnuUpdate;
        private Label lblNetworkTimeout;
        private TextBox txtNetworkTimeout;
        private Label lblPerformance;
        private TrackBar trackBar1;
        private Label lblTurbo;
        private Label lblOptimal;
        private Label lblModerate;
        private Label lblStandard;
        private ListView lvwGraph;
        private ColumnHeader colName;
        private Label lblGraph;
        private ComboBox cboSidebar;
        private Label lblSidebar;
        private Divider divider1;
        private CheckBox ckbGraphSelectAll;
        private Divider divider2;
        private GlassButton ResetChanges;
        private GlassButton ApplySettings;
        private GlassButton DefaultSettings;
        /// <summary>
        /// Tweaks whose check state the user has toggled since the last load. A tweak toggled twice
        /// is removed again.
        /// </summary>
        private List<FirefoxConfig.Tweak> _changes;
        /// <summary>
        /// Pending non-tweak edits keyed by the edited object: the track bar, the timeout box, the
        /// sidebar combo or the untagged scrolling-text item.
        /// </summary>
        private Dictionary<object, object> _otherChanges;
        private FirefoxConfig _firefoxConfig;
        /// <summary>
        /// True while FillContent writes to the controls, so the change handlers do not record
        /// those writes as user edits.
        /// </summary>
        private bool _fillListViewContent;
        /// <summary>
        /// Passed to FillContent by the timer tick. Once set it stays true, so every later tick
        /// rebuilds the list instead of keeping existing items.
        /// </summary>
        private bool _reload;

        #region Designer
        /// <summary>
        /// Disposes the designer container, which owns the context menu and the load timer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The track bar spans 0 to 3, matching the four speed labels, and the
        /// timeout box accepts at most three characters.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cptFirefoxSettings = new Evrefen.Controls.Caption();
            this.pnlAnalyseInformations = new Evrefen.Controls.BorderPanel();
            this.ckbGraphSelectAll = new System.Windows.Forms.CheckBox();
            this.ResetChanges = new Evrefen.Controls.GlassButton();
            this.ApplySettings = new Evrefen.Controls.GlassButton();
            this.DefaultSettings = new Evrefen.Controls.GlassButton();
            this.divider2 = new Evrefen.Controls.Divider();
            this.divider1 = new Evrefen.Controls.Divider();
            this.lvwGraph = new System.Windows.Forms.ListView();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.ContextMenuControl = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.UnselectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.lblGraph = new System.Windows.Forms.Label();
            this.lblSidebar = new System.Windows.Forms.Label();
            this.lblTurbo = new System.Windows.Forms.Label();
            this.lblOptimal = new System.Windows.Forms.Label();
            this.lblModerate = new System.Windows.Forms.Label();
            this.cboSidebar = new System.Windows.Forms.ComboBox();
            this.lblStandard = new System.Windows.Forms.Label();
            this.lblNetworkTimeout = new System.Windows.Forms.Label();
            this.txtNetworkTimeout = new System.Windows.Forms.TextBox();
            this.lblPerformance = new System.Windows.Forms.Label();
            this.trackBar1 = new System.Windows.Forms.TrackBar();
            this.LoadTimer = new System.Windows.Forms.Timer(this.components);
            this.pnlAnalyseInformations.SuspendLayout();
            this.ContextMenuControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
            this.SuspendLayout();
            // 
            // cptFirefoxSettings
            // 
            this.cptFirefoxSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cptFirefoxSettings.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.cptFirefoxSettings.HeaderStyle = Evrefen.Controls.CaptionHeaderStyle.Style1;
            this.cptFirefoxSettings.Location = new System.Drawing.Point(4, 5);
            this.cptFirefoxSettings.Name = "cptFirefoxSettings";
            this.cptFirefoxSettings.Size = new System.Drawing.Size(716, 22);
            this.cptFirefoxSettings.TabIndex = 9;
            this.cptFirefoxSettings.Text = "Firefox settings";
            // 
            // pnlAnalyseInformations
            // 
            this.pnlAnalyseInformations.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlAnalyseInformations.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pnlAnalyseInformations.BottomBorderSize = 1;
            this.pnlAnalyseInformations.Controls.Add(this.ckbGraphSelectAll);
            this.pnlAnalyseInformations.Controls.Add(this.ResetChanges);
            this.pnlAnalyseInformations.Controls.Add(this.ApplySettings);
            this.pnlAnalyseInformations.Controls.Add(this.DefaultSettings);
            this.pnlAnalyseInformations.Controls.Add(this.divider2);
            this.pnlAnalyseInformations.Controls.Add(this.divider1);
            this.pnlAnalyseInformations.Controls.Add(this.lvwGraph);
            this.pnlAnalyseInformations.Controls.Add(this.lblGraph);
            this.pnlAnalyseInformations.Controls.Add(this.lblSidebar);
            this.pnlAnalyseInformations.Controls.Add(this.lblTurbo);
            this.pnlAnalyseInformations.Controls.Add(this.lblOptimal);
            this.pnlAnalyseInformations.Controls.Add(this.lblModerate);
            this.pnlAnalyseInformations.Controls.Add(this.cboSidebar);
            this.pnlAnalyseInformations.Controls.Add(this.lblStandard);
            this.pnlAnalyseInformations.Controls.Add(this.lblNetworkTimeout);
            this.pnlAnalyseInformations.Controls.Add(this.txtNetworkTimeout);
            this.pnlAnalyseInformations.Controls.Add(this.lblPerformance);
            this.pnlAnalyseInformations.Controls.Add(this.trackBar1);
            this.pnlAnalyseInformations.LeftBorderSize = 1;
            this.pnlAnalyseInformations.Location = new System.Drawing.Point(4, 28);
            this.pnlAnalyseInformations.Name = "pnlAnalyseInformations";
            this.pnlAnalyseInformations.RightBorderSize = 1;
            this.pnlAnalyseInformations.Size = new System.Drawing.Size(716, 458);
            this.pnlAnalyseInformations.TabIndex = 10;
            this.pnlAnalyseInformations.TopBorderSize = 1;
            // 
            // ckbGraphSelectAll
            // 
            this.ckbGraphSelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ckbGraphSelectAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ckbGraphSelectAll.Location = new System.Drawing.Point(16, 359);
            this.ckbGraphSelectAll.Name = "ckbGraphSelectAll";
            this.ckbGraphSelectAll.Size = new System.Drawing.Size(339, 16);
            this.ckbGraphSelectAll.TabIndex = 86;
            this.ckbGraphSelectAll.Text = "Select All";
            this.ckbGraphSelectAll.Click += new System.EventHandler(this.ckbGraphSelectAll_Click);
            // 
            // ResetChanges
            // 
            this.ResetChanges.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ResetChanges.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ResetChanges.Enabled = false;
            this.ResetChanges.Location = new System.Drawing.Point(630, 396);
            this.ResetChanges.Name = "ResetChanges";
            this.ResetChanges.Size = new System.Drawing.Size(74, 55);
            this.ResetChanges.TabIndex = 85;
            this.ResetChanges.Text = "Reset Changes";
            this.ResetChanges.Click += new System.EventHandler(this.ResetChanges_Click);
            // 
            // ApplySettings
            // 
            this.ApplySettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ApplySettings.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ApplySettings.Enabled = false;
            this.ApplySettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ApplySettings.Location = new System.Drawing.Point(246, 396);
            this.ApplySettings.Name = "ApplySettings";
            this.ApplySettings.Size = new System.Drawing.Size(379, 55);
            this.ApplySettings.TabIndex = 83;
            this.ApplySettings.Tag = "";
            this.ApplySettings.Text = "» Apply Settings »";
            this.ApplySettings.UseCompatibleTextRendering = true;
            this.ApplySettings.Click += new System.EventHandler(this.ApplySettings_Click);
            // 
            // DefaultSettings
            // 
            this.DefaultSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.DefaultSettings.Cursor = System.Windows.Forms.Cursors.Hand;
            this.DefaultSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DefaultSettings.Location = new System.Drawing.Point(11, 396);
            this.DefaultSettings.Name = "DefaultSettings";
            this.DefaultSettings.Size = new System.Drawing.Size(229, 55);
            this.DefaultSettings.TabIndex = 84;
            this.DefaultSettings.Text = "» Default Settings »";
            this.DefaultSettings.Click += new System.EventHandler(this.DefaultSettings_Click);
            // 
            // divider2
            // 
            this.divider2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.divider2.DirectionX = Evrefen.Controls.Direction.Horizontal;
            this.divider2.Location = new System.Drawing.Point(14, 144);
            this.divider2.Name = "divider2";
            this.divider2.PointColor = System.Drawing.Color.DarkGray;
            this.divider2.PointSize = new System.Drawing.Size(3, 3);
            this.divider2.ShadowColor = System.Drawing.Color.WhiteSmoke;
            this.divider2.ShadowSize = new System.Drawing.Size(5, 5);
            this.divider2.Size = new System.Drawing.Size(690, 10);
            this.divider2.SpacingSize = new System.Drawing.Size(2, 2);
            this.divider2.TabIndex = 82;
            // 
            // divider1
            // 
            this.divider1.Location = new System.Drawing.Point(462, 7);
            this.divider1.Name = "divider1";
            this.divider1.PointColor = System.Drawing.Color.DarkGray;
            this.divider1.PointSize = new System.Drawing.Size(3, 3);
            this.divider1.ShadowColor = System.Drawing.Color.WhiteSmoke;
            this.divider1.ShadowSize = new System.Drawing.Size(5, 5);
            this.divider1.Size = new System.Drawing.Size(14, 131);
            this.divider1.SpacingSize = new System.Drawing.Size(2, 2);
            this.divider1.TabIndex = 81;
            // 
            // lvwGraph
            // 
            this.lvwGraph.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lvwGraph.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lvwGraph.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colName});
            this.lvwGraph.ContextMenuStrip = this.ContextMenuControl;
            this.lvwGraph.Location = new System.Drawing.Point(11, 180);
            this.lvwGraph.Name = "lvwGraph";
            this.lvwGraph.Size = new System.Drawing.Size(693, 173);
            this.lvwGraph.TabIndex = 80;
            this.lvwGraph.UseCompatibleStateImageBehavior = false;
            this.lvwGraph.View = System.Windows.Forms.View.Details;
            this.lvwGraph.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lvwGraph_ItemCheck);
            this.lvwGraph.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvwGraph_ColumnClick);
            this.lvwGraph.MouseHover += new System.EventHandler(this.lvwGraph_MouseHover);
            // 
            // colName
            // 
            this.colName.Text = "Name";
            this.colName.Width = 700;
            // 
            // ContextMenuControl
            // 
            this.ContextMenuControl.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SelectAll,
            this.UnselectAll,
            this.toolStripMenuItem1,
            this.mnuUpdate});
            this.ContextMenuControl.Name = "contextMenuStrip1";
            this.ContextMenuControl.Size = new System.Drawing.Size(177, 76);
            // 
            // SelectAll
            // 
            this.SelectAll.Name = "SelectAll";
            this.SelectAll.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.SelectAll.Size = new System.Drawing.Size(176, 22);
            this.SelectAll.Text = "Select all";
            this.SelectAll.Click += new System.EventHandler(this.SelectAllCheckBox_Click);
            // 
            // UnselectAll
            // 
            this.UnselectAll.Name = "UnselectAll";
            this.UnselectAll.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.U)));
            this.UnselectAll.Size = new System.Drawing.Size(176, 22);
            this.UnselectAll.Text = "Unselect all";
            this.UnselectAll.Click += new System.EventHandler(this.UnselectAllCheckBox_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(173, 6);
            // 
            // mnuUpdate
            // 
            this.mnuUpdate.Image = global::Evrefen.SystemControl.Properties.Resources.refresh_16;
            this.mnuUpdate.Name = "mnuUpdate";
            this.mnuUpdate.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.mnuUpdate.Size = new System.Drawing.Size(176, 22);
            this.mnuUpdate.Text = "Update";
            this.mnuUpdate.Click += new System.EventHandler(this.mnuUpdate_Click);
            // 
            // lblGraph
            // 
            this.lblGraph.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblGraph.Location = new System.Drawing.Point(11, 164);
            this.lblGraph.Name = "lblGraph";
            this.lblGraph.Size = new System.Drawing.Size(693, 16);
            this.lblGraph.TabIndex = 79;
            this.lblGraph.Text = "sdss";
            // 
            // lblSidebar
            // 
            this.lblSidebar.Location = new System.Drawing.Point(482, 7);
            this.lblSidebar.Name = "lblSidebar";
            this.lblSidebar.Size = new System.Drawing.Size(219, 62);
            this.lblSidebar.TabIndex = 75;
            this.lblSidebar.Text = "sds";
            // 
            // lblTurbo
            // 
            this.lblTurbo.AutoSize = true;
            this.lblTurbo.Location = new System.Drawing.Point(271, 119);
            this.lblTurbo.Name = "lblTurbo";
            this.lblTurbo.Size = new System.Drawing.Size(35, 13);
            this.lblTurbo.TabIndex = 73;
            this.lblTurbo.Text = "Turbo";
            this.lblTurbo.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblOptimal
            // 
            this.lblOptimal.AutoSize = true;
            this.lblOptimal.Location = new System.Drawing.Point(182, 119);
            this.lblOptimal.Name = "lblOptimal";
            this.lblOptimal.Size = new System.Drawing.Size(42, 13);
            this.lblOptimal.TabIndex = 72;
            this.lblOptimal.Text = "Optimal";
            this.lblOptimal.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblModerate
            // 
            this.lblModerate.AutoSize = true;
            this.lblModerate.Location = new System.Drawing.Point(94, 119);
            this.lblModerate.Name = "lblModerate";
            this.lblModerate.Size = new System.Drawing.Size(46, 13);
            this.lblModerate.TabIndex = 71;
            this.lblModerate.Text = "Moderat";
            this.lblModerate.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cboSidebar
            // 
            this.cboSidebar.Location = new System.Drawing.Point(488, 72);
            this.cboSidebar.Name = "cboSidebar";
            this.cboSidebar.Size = new System.Drawing.Size(216, 21);
            this.cboSidebar.TabIndex = 77;
            this.cboSidebar.SelectedIndexChanged += new System.EventHandler(this.cboSidebar_SelectedIndexChanged);
            // 
            // lblStandard
            // 
            this.lblStandard.AutoSize = true;
            this.lblStandard.Location = new System.Drawing.Point(11, 119);
            this.lblStandard.Name = "lblStandard";
            this.lblStandard.Size = new System.Drawing.Size(50, 13);
            this.lblStandard.TabIndex = 70;
            this.lblStandard.Text = "Standard";
            this.lblStandard.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblNetworkTimeout
            // 
            this.lblNetworkTimeout.Location = new System.Drawing.Point(342, 88);
            this.lblNetworkTimeout.Name = "lblNetworkTimeout";
            this.lblNetworkTimeout.Size = new System.Drawing.Size(114, 44);
            this.lblNetworkTimeout.TabIndex = 68;
            this.lblNetworkTimeout.Text = "Timeout";
            // 
            // txtNetworkTimeout
            // 
            this.txtNetworkTimeout.Location = new System.Drawing.Point(318, 85);
            this.txtNetworkTimeout.MaxLength = 3;
            this.txtNetworkTimeout.Name = "txtNetworkTimeout";
            this.txtNetworkTimeout.Size = new System.Drawing.Size(24, 20);
            this.txtNetworkTimeout.TabIndex = 67;
            this.txtNetworkTimeout.TextChanged += new System.EventHandler(this.txtNetworkTimeout_TextChanged);
            this.txtNetworkTimeout.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtNetworkTimeout_KeyPress);
            // 
            // lblPerformance
            // 
            this.lblPerformance.Location = new System.Drawing.Point(11, 7);
            this.lblPerformance.Name = "lblPerformance";
            this.lblPerformance.Size = new System.Drawing.Size(445, 74);
            this.lblPerformance.TabIndex = 65;
            this.lblPerformance.Text = "Performance Description";
            // 
            // trackBar1
            // 
            this.trackBar1.AutoSize = false;
            this.trackBar1.LargeChange = 1;
            this.trackBar1.Location = new System.Drawing.Point(19, 84);
            this.trackBar1.Maximum = 3;
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.Size = new System.Drawing.Size(280, 32);
            this.trackBar1.TabIndex = 66;
            this.trackBar1.ValueChanged += new System.EventHandler(this.trackBar1_ValueChanged);
            // 
            // LoadTimer
            // 
            this.LoadTimer.Tick += new System.EventHandler(this.LoadTimer_Tick);
            // 
            // FirefoxControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cptFirefoxSettings);
            this.Controls.Add(this.pnlAnalyseInformations);
            this.Name = "FirefoxControl";
            this.Size = new System.Drawing.Size(725, 491);
            this.Load += new System.EventHandler(this.FirefoxControl_Load);
            this.pnlAnalyseInformations.ResumeLayout(false);
            this.pnlAnalyseInformations.PerformLayout();
            this.ContextMenuControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
            this.ResumeLayout(false);
        }
        
        #endregion
        
        #region Properties

        /// <summary>
        /// Created on first access, so callers never see null.
        /// </summary>
        private List<FirefoxConfig.Tweak> Changes
        {
            get { return _changes ?? (_changes = new List<FirefoxConfig.Tweak>()); }
        }

        private Dictionary<object, object> OtherChanges
        {
            get { return _otherChanges ?? (_otherChanges = new Dictionary<object, object>()); }
        }

        /// <summary>
        /// One FirefoxConfig instance, created lazily and reused for every read and write on this
        /// page.
        /// </summary>
        private FirefoxConfig FirefoxConfig
        {
            get { return _firefoxConfig ?? (_firefoxConfig = new FirefoxConfig()); }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Calls the base with no frame and subscribes to no culture or theme events.
        /// </summary>
        private FirefoxControl()
            : base(null)
        {
            InitializeComponent();
        }

        public FirefoxControl(IFrame frame)
            : base(frame)
        {
            InitializeComponent();
            // Culture changes rerun SetDefaultTexts with a non-null sender, which also reloads the
            // content.
            frame.CultureChanged += SetDefaultTexts;
            ThemeManager.SchemeChanged += ThemeManager_SchemeChanged;
            // The null sender skips FillContent here, so the first data load waits for the Load
            // timer.
            SetDefaultTexts(null, null);
        }

        #endregion

        #region Private Methods

        private void SetDefaultTexts(object sender, EventArgs e)
        {
            cptFirefoxSettings.Text = SystemControl.Resources.strings.FirefoxSettings;
            ckbGraphSelectAll.Text = SystemControl.Resources.strings.SelectAll;

            lblGraph.Text = SystemControl.Resources.strings.DifferentOptionsForFirefox;
            lblNetworkTimeout.Text = SystemControl.Resources.strings.WaitForConnection;
            lblPerformance.Text = SystemControl.Resources.strings.PerformanceDescription;
            lblSidebar.Text = SystemControl.Resources.strings.SidebarPositionDescription;

            lblOptimal.Text = SystemControl.Resources.strings.Optimal;
            lblModerate.Text = SystemControl.Resources.strings.Moderate;
            lblStandard.Text = SystemControl.Resources.strings.Standard;
            lblTurbo.Text = SystemControl.Resources.strings.Turbo;

            SelectAll.Text = SystemControl.Resources.strings.SelectAll;
            UnselectAll.Text = SystemControl.Resources.strings.UnselectAll;
            mnuUpdate.Text = SystemControl.Resources.strings.Refresh;


            // Rebuilding the items clears the combo's selection. Index 0 is left and index 1 is
            // right, which ApplySettings relies on when it tests SelectedIndex == 1.
            cboSidebar.Items.Clear();
            cboSidebar.Items.Add(SystemControl.Resources.strings.SidebarOnLeft);
            cboSidebar.Items.Add(SystemControl.Resources.strings.SideBarOnRight);

            ApplySettings.Text = SystemControl.Resources.strings.ApplySettings;
            ResetChanges.Text = SystemControl.Resources.strings.ResetChanges;
            DefaultSettings.Text = SystemControl.Resources.strings.DefaultSettings;

            // Reloading restores the sidebar choice that clearing the items just lost.
            if(sender != null) FillContent(true);
        }

        private void FirefoxControl_Load(object sender, EventArgs e)
        {
            // ListViewSorter comes from the base; lvwGraph_ColumnClick changes its column and
            // order.
            lvwGraph.ListViewItemSorter = ListViewSorter;
            // Loading is deferred to the first timer tick so the control can finish showing before
            // Firefox data is read.
            LoadTimer.Start();
            ThemeManager_SchemeChanged(sender, e);
        }
        
        void ThemeManager_SchemeChanged(object sender, EventArgs e)
        {
            BackColor = ThemeManager.ColorSettings.ClientBackColor;
            pnlAnalyseInformations.BackColor = this.BackColor;
        }

        private void LoadTimer_Tick(object sender, EventArgs e)
        {
            // The timer is used as a one-shot: it is stopped before loading and restarted by Reset
            // or Update.
            LoadTimer.Stop();
            FillContent(_reload);
        }

        private void ApplySettings_Click(object sender, EventArgs e)
        {
            Trace.WriteLine(null, TraceLevel.Info, "ApplySettings ->");

            // If Firefox is running the user is asked to confirm. Answering No abandons the whole
            // apply with nothing written.
            if (FirefoxConfig.IsRunning() && MessageBox.Show(SystemControl.Resources.strings.FirefoxIsRunning, SystemControl.Resources.strings.Info, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) 
            {
                Trace.WriteLine(null, TraceLevel.Verbose, "Firefox is started and confirming was canceled");
                return;
            }
            
            FirefoxConfig.SetSidebar(cboSidebar.SelectedIndex == 1);
            // Writes the current state of every list item, not only the changed ones. The untagged
            // item is the scrolling-text entry added by FillContent.
            foreach (ListViewItem item in lvwGraph.Items)
            {
                if (item.Tag == null) FirefoxConfig.SetScrollingText(item.Checked);
                else FirefoxConfig.SetTweak(item.Tag as FirefoxConfig.Tweak, item.Checked);
            }
                
            // Passes the full tweak list stored in the track bar's Tag by FillContent, with the
            // bar position 0 to 3 cast to OptimizeMode.
            FirefoxConfig.SetTweak(trackBar1.Tag as List<FirefoxConfig.Tweak>, (OptimizeMode)(byte)trackBar1.Value);

            int iNetworkTimeout;
            // An empty or unparsable timeout is skipped, leaving the stored value unchanged.
            if (int.TryParse(txtNetworkTimeout.Text, out iNetworkTimeout)) 
                FirefoxConfig.SetConnectionTimeout(iNetworkTimeout);

            // Clears pending edits and schedules a reload so the page shows what was actually
            // written.
            ResetChanges_Click(sender, e);

            Trace.WriteLine(null, TraceLevel.Info, "ApplySettings <-");
        }

        private void ResetChanges_Click(object sender, EventArgs e)
        {
            Trace.WriteLine(null, TraceLevel.Verbose, "ResetChanges clicked");

            // Unchecking fires lvwGraph_ItemCheck, which may add entries to the lists. They are
            // cleared right after, so this order matters.
            foreach (ListViewItem item in lvwGraph.CheckedItems) item.Checked = false;

            Trace.WriteLine(null, TraceLevel.Verbose, "Clear changes list ->");
            OtherChanges.Clear();
            Changes.Clear();
            ResetControls();
            Trace.WriteLine(null, TraceLevel.Verbose, "Clear changes list <-");
            // The reload rereads Firefox and restores the real check states that were just
            // cleared.
            _reload = true;
            LoadTimer.Start();
        }

        private void DefaultSettings_Click(object sender, EventArgs e) 
        {
            trackBar1.Value = 0;
            cboSidebar.SelectedIndex = 0;
            // These assignments fire the change handlers and record pending edits, which
            // ApplySettings then clears through ResetChanges_Click.
            txtNetworkTimeout.Text = "6";

            foreach (ListViewItem item in lvwGraph.CheckedItems) item.Checked = false;

            ApplySettings_Click(sender, e);
        }

        private void ckbGraphSelectAll_Click(object sender, EventArgs e)
        {
            // Passes the box's new state. An indeterminate box therefore unchecks every item.
            SelectAllCheckBox(ckbGraphSelectAll.Checked);
        }

        private void SelectAllCheckBox_Click(object sender, EventArgs e)
        {
            SelectAllCheckBox(true);
        }

        private void UnselectAllCheckBox_Click(object sender, EventArgs e)
        {
            SelectAllCheckBox(false);
        }

        private void lvwGraph_MouseHover(object sender, EventArgs e)
        {
            lvwGraph.Focus();
        }

        /// <summary>
        /// ItemCheck fires before the item's state changes, so CheckedItems still reflects the old
        /// state at this point.
        /// </summary>
        private void lvwGraph_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (!_fillListViewContent && e != null)
            {
                Trace.WriteLine(null, TraceLevel.Verbose, string.Format("List entry changed: {0} = {1}", lvwGraph.Items[e.Index], e.NewValue));
                ListViewItem item = lvwGraph.Items[e.Index];
                // Tagged items are tweaks and go to Changes. The untagged scrolling-text item is
                // tracked in OtherChanges under the item itself.
                if (item.Tag != null) ChangeChangesList(item, e.NewValue);
                else ChangeOtherChanges(item, e.NewValue);
            }
            // Adjusts the pre-change count by the pending change. Example: 5 items with 4 checked
            // and one being checked gives 5, which sets the box to Checked.
            int count = lvwGraph.CheckedItems.Count + (e.NewValue == CheckState.Checked ? 1 : -1);
            if (count == 0) ckbGraphSelectAll.CheckState = CheckState.Unchecked;
            else if (count < lvwGraph.Items.Count) ckbGraphSelectAll.CheckState = CheckState.Indeterminate;
            else ckbGraphSelectAll.CheckState = CheckState.Checked;
        }

        private void mnuUpdate_Click(object sender, EventArgs e)
        {
            _reload = true;
            LoadTimer.Start();
        }

        private void trackBar1_ValueChanged(object sender, EventArgs e)
        {
            if (!_fillListViewContent)
            {
                // Returning the bar to the stored mode drops the pending edit. Any other position
                // records or overwrites it. Example: stored Optimal (2), moving to 3 records 3,
                // and moving back to 2 removes it.
                if ((byte)trackBar1.Value == (byte)FirefoxConfig.GetOptimizeMode() && OtherChanges.ContainsKey(trackBar1)) OtherChanges.Remove(trackBar1);
                else if (OtherChanges.ContainsKey(trackBar1)) OtherChanges[trackBar1] = trackBar1.Value;
                else OtherChanges.Add(trackBar1, trackBar1.Value);
                ResetControls();
            }
        }

        private void txtNetworkTimeout_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Accepts only digits and backspace (char 8). Every other key is marked handled and
            // never reaches the box.
            e.Handled = !Regex.IsMatch(e.KeyChar.ToString(), @"[0-9]+$") && e.KeyChar != 8;
        }

        private void txtNetworkTimeout_TextChanged(object sender, EventArgs e)
        {
            if (!_fillListViewContent)
            {
                int networkTimeout;
                // A failed parse leaves 0, so an empty box counts as timeout 0 when compared with
                // the stored value.
                int.TryParse(txtNetworkTimeout.Text, out networkTimeout);
                // Same record-or-drop rule as the track bar: text matching the stored timeout
                // removes the pending entry.
                if (networkTimeout == FirefoxConfig.GetConnectionTimeout() && OtherChanges.ContainsKey(txtNetworkTimeout)) OtherChanges.Remove(txtNetworkTimeout);
                else if (OtherChanges.ContainsKey(txtNetworkTimeout)) OtherChanges[txtNetworkTimeout] = networkTimeout;
                else OtherChanges.Add(txtNetworkTimeout, networkTimeout);
                ResetControls();
            }
        }

        private void cboSidebar_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_fillListViewContent) ChangeOtherChanges(cboSidebar, cboSidebar.SelectedIndex);
        }

        /// <summary>
        /// Toggles presence rather than storing a value. A second change of the same control
        /// removes its entry, which for the two-entry sidebar combo or a check item means it is
        /// back to its loaded state.
        /// </summary>
        void ChangeOtherChanges(object control, object value)
        {
            if(control == null || value == null) return;
            if (OtherChanges.ContainsKey(control)) OtherChanges.Remove(control);
            else OtherChanges.Add(control, value);
            ResetControls();
        }

        void ChangeChangesList(ListViewItem item, CheckState checkState)
        {
            // Only items whose Tag is a FirefoxConfig.Tweak are tracked. Anything else is ignored.
            if (item == null || item.Tag == null || !(item.Tag is FirefoxConfig.Tweak)) return;
            FirefoxConfig.Tweak ffTweak = (FirefoxConfig.Tweak)item.Tag;
            ChangeChangesList(ffTweak);
        }

        void ChangeChangesList(FirefoxConfig.Tweak ffTweak)
        {
            if (ffTweak == null) return;
            // Toggling means an even number of changes to the same tweak leaves nothing pending.
            if (Changes.Contains(ffTweak)) Changes.Remove(ffTweak);
            else Changes.Add(ffTweak);
            ResetControls();
        }

        void SelectAllCheckBox(bool checkState)
        {
            // Each assignment raises lvwGraph_ItemCheck, so every real state change is tracked
            // individually.
            foreach (ListViewItem item in lvwGraph.Items) item.Checked = checkState;
        }

         /// <summary>
         /// With update false the list is built only when it is empty. With update true it is
         /// always rebuilt from FirefoxConfig.
         /// </summary>
         void FillContent(bool update)
        {
            // When Firefox is absent the list is emptied, the inputs are disabled and the user is
            // told. Nothing else is loaded.
            if (!FirefoxConfig.IsInstalled)
            {
                Trace.WriteLine(null, TraceLevel.Verbose, "Firefox is not installed");
                lvwGraph.Items.Clear();
                EnableControls(false);

                MessageBox.Show(SystemControl.Resources.strings.FirefoxNotInstalled, SystemControl.Resources.strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            EnableControls(true);

            if (!update && lvwGraph.Items.Count > 0) return;
            
            // Set before any control is touched and cleared in finally, so even a failed load does
            // not leave the change handlers muted.
            _fillListViewContent = true;
            try
            {
                Cursor = Cursors.WaitCursor;
                Trace.WriteLine(null, TraceLevel.Info, "FillContent ->");
                List<FirefoxConfig.Tweak> ffTweaks = FirefoxConfig.ReadTweaks();

                lvwGraph.BeginUpdate();
                lvwGraph.Items.Clear();
                lvwGraph.CheckBoxes = true;
                
                foreach (FirefoxConfig.Tweak ffTweak in ffTweaks)
                {
                    // Only tweaks of parameter type "options" (in any letter case) become check
                    // items. The full list still goes to the track bar's Tag.
                    if (!ffTweak.ParamType.Equals("options", StringComparison.InvariantCultureIgnoreCase)) continue;

                    Trace.WriteLine(null, TraceLevel.Verbose, string.Format(@"add item: {0}", ffTweak.Name));
                    bool isChecked;
                    // A check box starts checked only when the current value's text parses as a
                    // boolean true. Any other value starts it unchecked.
                    bool.TryParse(ffTweak.Current.ToString(), out isChecked);
                    ListViewItem item = new ListViewItem
                        {
                            Text = ffTweak.Name,
                            Checked = isChecked,
                            Tag = ffTweak
                        };
                    lvwGraph.Items.Add(item);
                }

                // No Tag is set, which is how the rest of the code tells this item apart from
                // tweak items.
                ListViewItem itemScrollingText = new ListViewItem
                {
                    Text = SystemControl.Resources.strings.DisableScrollTextInPage,
                    Checked = FirefoxConfig.IsScrollingTextActive()
                };
                lvwGraph.Items.Add(itemScrollingText);

                Trace.WriteLine(null, TraceLevel.Verbose, string.Format(@"item DisableScrollTextInPage added"));

                // Selection is set through the combo's Text matching an item's display string
                // rather than through SelectedIndex.
                if (FirefoxConfig.IsSidebarOnRight()) cboSidebar.Text = cboSidebar.Items[1].ToString();
                else cboSidebar.Text = cboSidebar.Items[0].ToString();
                trackBar1.Tag = ffTweaks;

                Trace.WriteLine(null, TraceLevel.Verbose, string.Format(@"Sidebar: {0}", cboSidebar.Text));

                // Maps the stored mode onto the bar: Moderate is 1, Optimal 2, Turbo 3, and any
                // other mode 0 (Standard).
                switch (FirefoxConfig.GetOptimizeMode())
                {
                    case OptimizeMode.Moderate:
                        trackBar1.Value = 1;
                        break;
                    case OptimizeMode.Optimal:
                        trackBar1.Value = 2;
                        break;
                    case OptimizeMode.Turbo:
                        trackBar1.Value = 3;
                        break;
                    default:
                        trackBar1.Value = 0;
                        break;
                }
                Trace.WriteLine(null, TraceLevel.Verbose, string.Format(@"Trackbar: {0}", trackBar1.Value));

                int networkTimeout = FirefoxConfig.GetConnectionTimeout();
                txtNetworkTimeout.Text = networkTimeout.ToString();
                Trace.WriteLine(null, TraceLevel.Verbose, string.Format(@"NetworkTimeout: {0}", networkTimeout));

                Trace.WriteLine(null, TraceLevel.Info, "ReadSettings <-");
            }
            catch (Exception exc)
            {
                // Errors are only traced. The page keeps whatever was filled before the failure.
                Trace.WriteLine(null, TraceLevel.Error, exc);
            }
            finally
            {
                _fillListViewContent = false;
                lvwGraph.EndUpdate();
                Cursor = Cursors.Default;
            }
        }
        
        /// <summary>
        /// Leaves Apply and Reset alone, since ResetControls governs those from the pending edits.
        /// </summary>
        private void EnableControls(bool enable)
        {
            trackBar1.Enabled = enable;
            txtNetworkTimeout.Enabled = enable;
            cboSidebar.Enabled = enable;
            lvwGraph.Enabled = enable;
            ckbGraphSelectAll.Enabled = enable;
            DefaultSettings.Enabled = enable;
        }

        private void lvwGraph_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Clicking the current sort column flips the order. A new column starts opposite to
            // the list view's own Sorting setting.
            if (ListViewSorter.SortColumn == e.Column) ListViewSorter.Order = ListViewSorter.Order == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            else
            {
                ListViewSorter.SortColumn = e.Column;
                ListViewSorter.Order = lvwGraph.Sorting == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            }
            lvwGraph.Sort();
        }

        private void ResetControls()
        {
            // Both buttons depend on the same condition: at least one pending tweak or other edit.
            ApplySettings.Enabled = Changes.Count > 0 || OtherChanges.Count > 0;
            ResetChanges.Enabled = Changes.Count > 0 || OtherChanges.Count > 0;
        }
        #endregion
    }
}
