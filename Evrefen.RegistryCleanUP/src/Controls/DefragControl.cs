// Ported from Evrefen.SystemControl.Controls.DefragControl (same control, Evrefen.RegistryCleanUP's IFrame and settings).
namespace Evrefen.RegistryCleanUP.Controls {
    using Evrefen.Controls;
    using Evrefen.Controls.ChartControls.Bar;
    using Evrefen.Controls.ChartControls.Pie;
    using Evrefen.Controls.Forms.Themes;
    using Evrefen.Common;
    using Evrefen.Registry;
    using Evrefen.RegistryCleanUP.Forms;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;
    using Application = System.Windows.Forms.Application;
    
    /// <summary>
    /// Shows the registry hives in a list and a pie chart, runs one defragmentation and reports the
    /// size reduction. The flow runs from Load through a one-shot timer to RegistryHivesBefore,
    /// then from the start button through ControlEnableState(false) to Defragment.Start. Progress
    /// events feed RegistryHivesAfter, and the finish event feeds RegistryHivesSumAfter and the
    /// optional restart. The parameterless constructor only builds the layout, so every handler
    /// that reads _frame needs the IFrame constructor.
    /// </summary>
    public class DefragControl : UserControl {
        
        /// <summary>
        /// Owns the image list and the focus provider. The lazily created load timer is not added
        /// here; it is disposed through the LoadRegistrySizeTimer setter instead.
        /// </summary>
        private System.ComponentModel.IContainer components;
        
        private Evrefen.Controls.Caption cptRegistryInformation;
        
        private Evrefen.Controls.Caption cptProgress;
        
        private Evrefen.Controls.BorderPanel pnlRegistryHiveInformations;
        
        private Evrefen.Controls.Caption cptAction;
        
        private Evrefen.Controls.BorderPanel pnlAction;
        
        private Evrefen.Controls.GlassButton btnStartDefrag;
        
        private System.Windows.Forms.CheckBox ckbWindowsRestart;
        
        private Evrefen.Controls.Provider.FocusProvider focusProvider1;
        
        private Evrefen.Controls.BorderPanel pnlProgress;
        
        /// <summary>
        /// Holds one slice per hive. It is filled with the before sizes at load, emptied by
        /// ResetControl, and refilled one slice per Progress event that carries a hive.
        /// </summary>
        private Evrefen.Controls.ChartControls.Pie.PieChart pieRegistryHives;
        
        private Evrefen.Controls.ChartControls.Bar.BarProgress prsDefrag;
        
        private System.Windows.Forms.Label lblStatus;
        
        private System.Windows.Forms.Label lblStatusValue;
        
        /// <summary>
        /// Each hive row has sub item 0 for the name, 1 for the formatted size and, after a run, 2
        /// for the reduction percent.
        /// </summary>
        private System.Windows.Forms.ListView lvwRegistryHives;
        
        private System.Windows.Forms.ColumnHeader colRegistryHives;
        
        /// <summary>
        /// Gets one swatch per hive, in hive order, from RegistryHivesBefore.
        /// </summary>
        private System.Windows.Forms.ImageList imlColorList;
        
        private System.Windows.Forms.ColumnHeader colHiveSize;
        
        private System.Windows.Forms.ColumnHeader colHiveSizeAfter;
        
        private System.Windows.Forms.CheckBox ckbCreateWindowsRestorePoint;
        
        /// <summary>
        /// Stays null when the parameterless constructor is used. Otherwise it supplies the main
        /// Form, the user and app settings, and the restore point flag that is shared across the
        /// frame.
        /// </summary>
        private IFrame _frame;
        
        /// <summary>
        /// Backing field of Defragment; read it only through the property so the event handlers get
        /// attached.
        /// </summary>
        private Evrefen.Registry.Defragment _defragment;
        
        /// <summary>
        /// Backing field of LoadRegistrySizeTimer; it is null again after the first tick.
        /// </summary>
        private System.Windows.Forms.Timer _loadRegistrySizeTimer;
        
        /// <summary>
        /// Twenty entries whose index links a pie slice, its image list swatch and the list row's
        /// ImageIndex.
        /// </summary>
        private System.Collections.Generic.List<System.Drawing.Color> _pieColors;
        
        /// <summary>
        /// Summed once by RegistryHivesBefore and never reset, because the before sizes are read
        /// only once.
        /// </summary>
        private long _registryTotalSizeBefore;
        
        /// <summary>
        /// Grows with each hive reported by Progress and is reset to 0 by ResetControl before every
        /// start.
        /// </summary>
        private long _registryTotalSizeAfter;
        
        /// <summary>
        /// Set only after Start returns without throwing, and never cleared, so it keeps the start
        /// button disabled for good.
        /// </summary>
        private bool _defragWasStarted;
        
        /// <summary>
        /// Disposes the container-owned components, that is, the image list and the focus provider.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if ((disposing && (this.components != null))) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Builds the layout. The hive panel stretches with the control, the progress column stays
        /// on the right and the action panel stays at the bottom. The text values here are defaults
        /// that SetDefaultTexts replaces when the frame constructor runs.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.imlColorList = new System.Windows.Forms.ImageList(this.components);
            this.pnlProgress = new Evrefen.Controls.BorderPanel();
            this.prsDefrag = new Evrefen.Controls.ChartControls.Bar.BarProgress();
            this.pnlAction = new Evrefen.Controls.BorderPanel();
            this.ckbCreateWindowsRestorePoint = new System.Windows.Forms.CheckBox();
            this.btnStartDefrag = new Evrefen.Controls.GlassButton();
            this.ckbWindowsRestart = new System.Windows.Forms.CheckBox();
            this.cptAction = new Evrefen.Controls.Caption();
            this.pnlRegistryHiveInformations = new Evrefen.Controls.BorderPanel();
            this.lblStatus = new System.Windows.Forms.Label();
            this.lblStatusValue = new System.Windows.Forms.Label();
            this.pieRegistryHives = new Evrefen.Controls.ChartControls.Pie.PieChart();
            this.lvwRegistryHives = new System.Windows.Forms.ListView();
            this.colRegistryHives = new System.Windows.Forms.ColumnHeader();
            this.colHiveSize = new System.Windows.Forms.ColumnHeader();
            this.colHiveSizeAfter = new System.Windows.Forms.ColumnHeader();
            this.cptProgress = new Evrefen.Controls.Caption();
            this.cptRegistryInformation = new Evrefen.Controls.Caption();
            this.focusProvider1 = new Evrefen.Controls.Provider.FocusProvider(this.components);
            this.pnlProgress.SuspendLayout();
            this.pnlAction.SuspendLayout();
            this.pnlRegistryHiveInformations.SuspendLayout();
            this.SuspendLayout();
            // 
            // imlColorList
            // 
            this.imlColorList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imlColorList.ImageSize = new System.Drawing.Size(16, 16);
            this.imlColorList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // pnlProgress
            // 
            this.pnlProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlProgress.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pnlProgress.BottomBorderSize = 1;
            this.pnlProgress.Controls.Add(this.prsDefrag);
            this.pnlProgress.LeftBorderSize = 1;
            this.pnlProgress.Location = new System.Drawing.Point(572, 28);
            this.pnlProgress.Name = "pnlProgress";
            this.pnlProgress.RightBorderSize = 1;
            this.pnlProgress.Size = new System.Drawing.Size(108, 249);
            this.pnlProgress.TabIndex = 57;
            this.pnlProgress.TopBorderSize = 1;
            // 
            // prsDefrag
            // 
            this.prsDefrag.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.prsDefrag.Border.Location = new System.Drawing.Point(0, 0);
            this.prsDefrag.Border.Name = "";
            this.prsDefrag.Border.Style = System.Drawing.Drawing2D.DashStyle.Dot;
            this.prsDefrag.Border.TabIndex = 0;
            this.prsDefrag.Item.InfoText = null;
            this.prsDefrag.Item.Size = new System.Drawing.SizeF(50F, 10F);
            this.prsDefrag.Item.Text = null;
            this.prsDefrag.Location = new System.Drawing.Point(13, 12);
            this.prsDefrag.Name = "prsDefrag";
            this.prsDefrag.ProgressPreText = null;
            this.prsDefrag.ShowText = false;
            this.prsDefrag.Size = new System.Drawing.Size(82, 234);
            this.prsDefrag.TabIndex = 54;
            // 
            // pnlAction
            // 
            this.pnlAction.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlAction.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pnlAction.BottomBorderSize = 1;
            this.pnlAction.Controls.Add(this.ckbCreateWindowsRestorePoint);
            this.pnlAction.Controls.Add(this.btnStartDefrag);
            this.pnlAction.Controls.Add(this.ckbWindowsRestart);
            this.pnlAction.LeftBorderSize = 1;
            this.pnlAction.Location = new System.Drawing.Point(4, 306);
            this.pnlAction.Name = "pnlAction";
            this.pnlAction.RightBorderSize = 1;
            this.pnlAction.Size = new System.Drawing.Size(676, 88);
            this.pnlAction.TabIndex = 56;
            this.pnlAction.TopBorderSize = 1;
            // 
            // ckbCreateWindowsRestorePoint
            // 
            this.ckbCreateWindowsRestorePoint.AutoSize = true;
            this.ckbCreateWindowsRestorePoint.Checked = true;
            this.ckbCreateWindowsRestorePoint.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckbCreateWindowsRestorePoint.Location = new System.Drawing.Point(10, 3);
            this.ckbCreateWindowsRestorePoint.Name = "ckbCreateWindowsRestorePoint";
            this.ckbCreateWindowsRestorePoint.Size = new System.Drawing.Size(171, 17);
            this.ckbCreateWindowsRestorePoint.TabIndex = 60;
            this.ckbCreateWindowsRestorePoint.Text = "Create Windows Restore Point";
            this.ckbCreateWindowsRestorePoint.UseVisualStyleBackColor = true;
            // 
            // btnStartDefrag
            // 
            this.btnStartDefrag.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btnStartDefrag.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnStartDefrag.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnStartDefrag.Location = new System.Drawing.Point(10, 21);
            this.btnStartDefrag.Name = "btnStartDefrag";
            this.btnStartDefrag.Size = new System.Drawing.Size(653, 55);
            this.btnStartDefrag.TabIndex = 55;
            this.btnStartDefrag.Text = "» Start defragmentation »";
            this.btnStartDefrag.UseCompatibleTextRendering = true;
            this.btnStartDefrag.Click += new System.EventHandler(this.btnStartDefrag_Click);
            // 
            // ckbWindowsRestart
            // 
            this.ckbWindowsRestart.AutoSize = true;
            this.ckbWindowsRestart.Location = new System.Drawing.Point(320, 3);
            this.ckbWindowsRestart.Name = "ckbWindowsRestart";
            this.focusProvider1.SetShowFocus(this.ckbWindowsRestart, true);
            this.ckbWindowsRestart.Size = new System.Drawing.Size(205, 17);
            this.ckbWindowsRestart.TabIndex = 54;
            this.ckbWindowsRestart.Text = "Windows restart after defragmentation";
            this.ckbWindowsRestart.UseVisualStyleBackColor = true;
            this.ckbWindowsRestart.CheckedChanged += new System.EventHandler(this.ckbWindowsRestart_CheckedChanged);
            // 
            // cptAction
            // 
            this.cptAction.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cptAction.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.cptAction.HeaderStyle = Evrefen.Controls.CaptionHeaderStyle.Left;
            this.cptAction.Location = new System.Drawing.Point(4, 283);
            this.cptAction.Name = "cptAction";
            this.cptAction.Size = new System.Drawing.Size(676, 22);
            this.cptAction.TabIndex = 55;
            this.cptAction.Text = "Actions";
            // 
            // pnlRegistryHiveInformations
            // 
            this.pnlRegistryHiveInformations.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlRegistryHiveInformations.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pnlRegistryHiveInformations.BottomBorderSize = 1;
            this.pnlRegistryHiveInformations.Controls.Add(this.lblStatus);
            this.pnlRegistryHiveInformations.Controls.Add(this.lblStatusValue);
            this.pnlRegistryHiveInformations.Controls.Add(this.pieRegistryHives);
            this.pnlRegistryHiveInformations.Controls.Add(this.lvwRegistryHives);
            this.pnlRegistryHiveInformations.LeftBorderSize = 1;
            this.pnlRegistryHiveInformations.Location = new System.Drawing.Point(4, 28);
            this.pnlRegistryHiveInformations.Name = "pnlRegistryHiveInformations";
            this.pnlRegistryHiveInformations.RightBorderSize = 1;
            this.pnlRegistryHiveInformations.Size = new System.Drawing.Size(564, 249);
            this.pnlRegistryHiveInformations.TabIndex = 2;
            this.pnlRegistryHiveInformations.TopBorderSize = 1;
            // 
            // lblStatus
            // 
            this.lblStatus.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(5, 222);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(40, 13);
            this.lblStatus.TabIndex = 65;
            this.lblStatus.Text = "Status:";
            // 
            // lblStatusValue
            // 
            this.lblStatusValue.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.lblStatusValue.AutoEllipsis = true;
            this.lblStatusValue.Location = new System.Drawing.Point(51, 222);
            this.lblStatusValue.Name = "lblStatusValue";
            this.lblStatusValue.Size = new System.Drawing.Size(483, 23);
            this.lblStatusValue.TabIndex = 66;
            this.lblStatusValue.Text = "...";
            // 
            // pieRegistryHives
            // 
            this.pieRegistryHives.Anchor = ((System.Windows.Forms.AnchorStyles)(((((System.Windows.Forms.AnchorStyles.None | System.Windows.Forms.AnchorStyles.Top) 
                        | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pieRegistryHives.AutoSizePie = true;
            this.pieRegistryHives.Location = new System.Drawing.Point(326, 5);
            this.pieRegistryHives.Name = "pieRegistryHives";
            this.pieRegistryHives.Radius = 200F;
            this.pieRegistryHives.Rotation = 3.716815F;
            this.pieRegistryHives.Size = new System.Drawing.Size(232, 214);
            this.pieRegistryHives.TabIndex = 64;
            this.pieRegistryHives.Thickness = 30F;
            // 
            // lvwRegistryHives
            // 
            this.lvwRegistryHives.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.lvwRegistryHives.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lvwRegistryHives.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvwRegistryHives.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                        this.colRegistryHives,
                        this.colHiveSize,
                        this.colHiveSizeAfter});
            this.lvwRegistryHives.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvwRegistryHives.HideSelection = false;
            this.lvwRegistryHives.Location = new System.Drawing.Point(8, 5);
            this.lvwRegistryHives.Name = "lvwRegistryHives";
            this.lvwRegistryHives.ShowGroups = false;
            this.lvwRegistryHives.Size = new System.Drawing.Size(312, 214);
            this.lvwRegistryHives.SmallImageList = this.imlColorList;
            this.lvwRegistryHives.TabIndex = 0;
            this.lvwRegistryHives.UseCompatibleStateImageBehavior = false;
            this.lvwRegistryHives.View = System.Windows.Forms.View.Details;
            // 
            // colRegistryHives
            // 
            this.colRegistryHives.Text = "Hives";
            this.colRegistryHives.Width = 110;
            // 
            // colHiveSize
            // 
            this.colHiveSize.Text = "Size";
            this.colHiveSize.Width = 120;
            // 
            // colHiveSizeAfter
            // 
            this.colHiveSizeAfter.Text = "Reduction";
            this.colHiveSizeAfter.Width = 80;
            // 
            // cptProgress
            // 
            this.cptProgress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cptProgress.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.cptProgress.HeaderStyle = Evrefen.Controls.CaptionHeaderStyle.Left;
            this.cptProgress.Location = new System.Drawing.Point(572, 5);
            this.cptProgress.Name = "cptProgress";
            this.cptProgress.Size = new System.Drawing.Size(108, 22);
            this.cptProgress.TabIndex = 1;
            this.cptProgress.Text = "Progress";
            this.cptProgress.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cptRegistryInformation
            // 
            this.cptRegistryInformation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cptRegistryInformation.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.cptRegistryInformation.HeaderStyle = Evrefen.Controls.CaptionHeaderStyle.Left;
            this.cptRegistryInformation.Location = new System.Drawing.Point(4, 5);
            this.cptRegistryInformation.Name = "cptRegistryInformation";
            this.cptRegistryInformation.Size = new System.Drawing.Size(564, 22);
            this.cptRegistryInformation.TabIndex = 0;
            this.cptRegistryInformation.Text = "Registry Information";
            // 
            // DefragControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pnlProgress);
            this.Controls.Add(this.pnlAction);
            this.Controls.Add(this.cptAction);
            this.Controls.Add(this.pnlRegistryHiveInformations);
            this.Controls.Add(this.cptProgress);
            this.Controls.Add(this.cptRegistryInformation);
            this.Name = "DefragControl";
            this.Size = new System.Drawing.Size(686, 399);
            this.Load += new System.EventHandler(this.DefragControl_Load);
            this.pnlProgress.ResumeLayout(false);
            this.pnlAction.ResumeLayout(false);
            this.pnlAction.PerformLayout();
            this.pnlRegistryHiveInformations.ResumeLayout(false);
            this.pnlRegistryHiveInformations.PerformLayout();
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Raised only after Defragment.Start has returned without an exception.
        /// </summary>
        public event System.EventHandler DefragStarted;
        
        /// <summary>
        /// Raised after the total row and the optional success dialog, and before any Windows
        /// restart.
        /// </summary>
        public event System.EventHandler DefragFinish;
        
        /// <summary>
        /// The null check covers the case with no subscribers, since invoking a null delegate would
        /// throw.
        /// </summary>
        protected virtual void OnDefragStarted(System.EventArgs e) {
            if ((this.DefragStarted != null)) {
                this.DefragStarted(this, e);
            }
        }
        
        /// <summary>
        /// Same pattern as OnDefragStarted.
        /// </summary>
        protected virtual void OnDefragFinish(System.EventArgs e) {
            if ((this.DefragFinish != null)) {
                this.DefragFinish(this, e);
            }
        }
        
        /// <summary>
        /// Created on first use, so the handlers are attached exactly once. The constructor
        /// triggers this through SetDefaultTexts.
        /// </summary>
        private Evrefen.Registry.Defragment Defragment {
            get {
                if ((_defragment == null)) {
                    // Takes the thread's culture at creation; SetDefaultTexts assigns it again on
                    // every culture change.
                    _defragment = new Evrefen.Registry.Defragment(System.Threading.Thread.CurrentThread.CurrentCulture);
                    // These four subscriptions bring all results back into the control: the
                    // finish, an error, the per-hive progress and the status text.
                    _defragment.DefragFinish += new System.EventHandler(this.Defragment_DefragFinish);
                    _defragment.DefragException += new System.EventHandler<Evrefen.Common.RegistryLib.RegistryExceptionEventArgs>(this.Defragment_DefragException);
                    _defragment.Progress += new System.EventHandler<ProcessHiveEventArgs>(this.Defragment_Progress);
                    _defragment.SetStatusText += new Evrefen.Common.StringReturnEventHandler(this.Defragment_SetStatusText);
                }
                return _defragment;
            }
            // An instance assigned here is returned as it is; the getter attaches handlers only to
            // instances it creates itself.
            set {
                _defragment = value;
            }
        }
        
        /// <summary>
        /// Created lazily. Assigning null stops and disposes the current timer; any other
        /// assignment only replaces the reference.
        /// </summary>
        private System.Windows.Forms.Timer LoadRegistrySizeTimer {
            get {
                if ((_loadRegistrySizeTimer == null)) {
                    // No interval is set here; DefragControl_Load sets it before starting the
                    // timer.
                    _loadRegistrySizeTimer = new System.Windows.Forms.Timer();
                    _loadRegistrySizeTimer.Tick += new System.EventHandler(this.LoadRegistrySizeTimer_Tick);
                }
                return _loadRegistrySizeTimer;
            }
            set {
                // Only a null assignment releases the old timer, and only when one exists.
                if (((_loadRegistrySizeTimer != null) 
                            && (value == null))) {
                    _loadRegistrySizeTimer.Stop();
                    _loadRegistrySizeTimer.Enabled = false;
                    _loadRegistrySizeTimer.Dispose();
                }
                // After null, the next read of the getter would build a new timer; only Load and
                // the Tick handler use this property.
                _loadRegistrySizeTimer = value;
            }
        }
        
        /// <summary>
        /// Percent saved over all hives, for example 100 MB before and 80 MB after gives 20.
        /// Returns 0 when no sizes were read or no hive was compacted, which avoids a division by zero.
        /// </summary>
        private double TotalReduction {
            get {
                if (((_registryTotalSizeBefore == 0) || (_registryTotalSizeAfter == 0))) {
                    return 0;
                }
                // The cast to double makes the division floating-point, which long division would
                // truncate to 0. If the hives grew, for example 50 before and 60 after, the result
                // is negative: -20.
                return (100 - ((this._registryTotalSizeAfter / ((double)(this._registryTotalSizeBefore))) * 100));
            }
        }
        
        /// <summary>
        /// Only lays out the child controls; _frame stays null, and no events, palette or texts are
        /// set up.
        /// </summary>
        public DefragControl() {
            this.InitializeComponent();
        }
        
        /// <summary>
        /// Subscribes to culture, closing and theme events, sets up the pie palette and applies the
        /// texts for the current culture.
        /// </summary>
        public DefragControl(IFrame frame) : 
                this() {
            // initialization data
            if ((frame == null)) {
                Evrefen.Common.Trace.WriteLine(null, TraceLevel.Info, "frame variable is null", this.GetType().Name);
            }
            // Kept for the control's lifetime; the click, finish, closing and error handlers all
            // read from it.
            this._frame = frame;
            // SetDefaultTexts has the event handler signature, so it serves directly as the
            // handler and can also be called with nulls below.
            this._frame.CultureChanged += new System.EventHandler(this.SetDefaultTexts);
            this._frame.MainFormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Frame_MainFormClosing);
            // ThemeManager is static, so this handler is reached from outside the frame as well.
            ThemeManager.SchemeChanged += new System.EventHandler(this.ThemeManager_SchemeChanged);
            // Stays empty until RegistryHivesBefore reports the hives as read.
            this.lblStatusValue.Text = null;
            // The position in this list decides the color: the first hive gets Green, the second
            // DarkOrange, and so on.
            this._pieColors = new System.Collections.Generic.List<System.Drawing.Color>();
            this._pieColors.Add(Color.Green);
            this._pieColors.Add(Color.DarkOrange);
            this._pieColors.Add(Color.LimeGreen);
            this._pieColors.Add(Color.CornflowerBlue);
            this._pieColors.Add(Color.SeaShell);
            this._pieColors.Add(Color.Gold);
            this._pieColors.Add(Color.IndianRed);
            this._pieColors.Add(Color.RoyalBlue);
            this._pieColors.Add(Color.Red);
            this._pieColors.Add(Color.DarkGoldenrod);
            this._pieColors.Add(Color.Yellow);
            this._pieColors.Add(Color.BlueViolet);
            this._pieColors.Add(Color.LightSteelBlue);
            this._pieColors.Add(Color.Tomato);
            this._pieColors.Add(Color.Black);
            this._pieColors.Add(Color.Gray);
            this._pieColors.Add(Color.Maroon);
            this._pieColors.Add(Color.Firebrick);
            this._pieColors.Add(Color.Chocolate);
            this._pieColors.Add(Color.Gray);
            // Pie drawing style: darker slice edges and nearly opaque surfaces.
            this.pieRegistryHives.ItemStyle.EdgeBrightnessFactor = 0.6F;
            this.pieRegistryHives.ItemStyle.SurfaceAlphaTransparency = 0.93F;
            // set all texts to default culture
            this.SetDefaultTexts(null, null);
        }
        
        /// <summary>
        /// The constructor calls this with null arguments, and the frame's CultureChanged event
        /// calls it later; neither argument is used.
        /// </summary>
        private void SetDefaultTexts(object sender, EventArgs e) {
            this.cptRegistryInformation.Text = Resources.strings.RegistryInformation;
            this.cptProgress.Text = Resources.strings.Progress;
            this.lblStatus.Text = String.Format("{0}:", Resources.strings.Status);
            this.cptAction.Text = Resources.strings.Actions;
            this.ckbWindowsRestart.Text = Resources.strings.WindowsRestart;
            this.btnStartDefrag.Text = Resources.strings.StartDefrag;
            this.ckbCreateWindowsRestorePoint.Text = Resources.strings.CreateWindowsRestorePoint;
            // Keeps the status texts from Defragment in the same culture as the UI after a culture
            // change.
            this.Defragment.CultureInfo = System.Threading.Thread.CurrentThread.CurrentCulture;
        }
        
        /// <summary>
        /// A restore point is made at most once per frame. If it fails, the error is only logged
        /// and defragmentation still starts.
        /// </summary>
        private void btnStartDefrag_Click(object sender, EventArgs e) {
            try {
                // Disables the button, clears the earlier after-results and shows the wait cursor
                // before any slow step.
                this.ControlEnableState(false);
                this.btnStartDefrag.Enabled = false;
                FormRestorePoint restorePointForm = null;
                try {
                    // The flag lives on the frame, so after one successful restore point every
                    // later click skips creating one.
                    if (!this._frame.IsRestorePointCreated) {
                        if (this.ckbCreateWindowsRestorePoint.Checked) {
                            restorePointForm = new FormRestorePoint();
                            // The wait form is modeless and owned by the main form, so the code
                            // continues right away to create the restore point.
                            restorePointForm.Show(this._frame.Form);
                            // Lets the progress form paint before the blocking restore-point call.
                            Application.DoEvents();
                            // The restore point description joins the localized word for defrag
                            // with the app's display name.
                            RestorePoint.Create(String.Format("{0} {1}", Resources.strings.Defrag, this._frame.AppSettings.AppDisplayName), RestorePointType.ModifySettings);
                            // Set only when Create returned without throwing, so after a failure
                            // the next click tries again.
                            this._frame.IsRestorePointCreated = true;
                        }
                    }
                }
                catch (Exception ex) {
                    Evrefen.Common.Trace.WriteLine(this, TraceLevel.Warning, ex);
                }
                finally {
                    // Closes the wait form whether or not the restore point succeeded.
                    if ((restorePointForm != null)) {
                        restorePointForm.Close();
                    }
                }
                // Only after Start returns is the run marked as started. If Start throws, the
                // handlers below re-enable the button.
                this.Defragment.Start(this._frame.UserSettings.CultureInfo);
                this._defragWasStarted = true;
                // Passes on the click's EventArgs unchanged.
                this.OnDefragStarted(e);
            }
            catch (DefragException defragEx) {
                Evrefen.Common.Trace.WriteLine(this._frame.Form, TraceLevel.Warning, defragEx);
                // Re-enables the button, because _defragWasStarted is still false when Start has
                // thrown.
                this.ControlEnableState(true);
            }
            catch (Exception ex) {
                Evrefen.Common.Trace.WriteLine(this._frame.Form, TraceLevel.Warning, ex);
                this.ControlEnableState(true);
            }
        }
        
        private void Defragment_SetStatusText(object sender, StringReturnEventArgs e) {
            // Shows the text exactly as Defragment sends it, replacing the previous status.
            this.lblStatusValue.Text = e.Text;
        }
        
        /// <summary>
        /// A null Hive means only the progress bar changes. Otherwise the finished hive's
        /// after-size is shown.
        /// </summary>
        private void Defragment_Progress(object sender, ProcessHiveEventArgs e) {
            // Ignores an event without arguments, so the bar and the list keep their state.
            if ((e == null)) {
                return;
            }
            this.prsDefrag.Maximum = e.Maximum;
            this.prsDefrag.Minimum = e.Minimum;
            this.prsDefrag.Value = e.Value;
            if ((e.Hive != null)) {
                this.RegistryHivesAfter(e.Hive);
            }
        }
        
        /// <summary>
        /// The total row is filled before the dialog so that the list already shows it. The finish
        /// event is raised before a restart, which then closes the main form.
        /// </summary>
        private void Defragment_DefragFinish(object sender, EventArgs e) {
            // Appends the total percent to the total row, or does nothing if no hive rows exist.
            this.RegistryHivesSumAfter();
            // Restores the cursor; the start button stays off because _defragWasStarted is set.
            this.ControlEnableState(true);
            // Without a hive result the run failed: its error stays in the status line.
            if ((this._frame.UserSettings.ShowDefragSuccessMessage && (this._registryTotalSizeAfter > 0))) {
                FormDefragSuccess frm = new FormDefragSuccess();
                // ShowDialog blocks, so DefragFinish and the restart wait until the user closes
                // the dialog.
                frm.ShowDialog(this._frame.Form, this._frame, this.TotalReduction);
            }
            this.OnDefragFinish(e);
            if (this.ckbWindowsRestart.Checked) {
                // The restart is requested first, and then the main form is closed.
                Evrefen.Common.Windows.Restart();
                this._frame.Form.Close();
            }
        }
        
        private void DefragControl_Load(object sender, EventArgs e) {
            // The short delay lets the control paint before the hive sizes are read on the UI
            // thread.
            this.LoadRegistrySizeTimer.Interval = 200;
            this.LoadRegistrySizeTimer.Start();
            // Applies the current theme once at load; later changes arrive through the static
            // SchemeChanged event.
            this.ThemeManager_SchemeChanged(sender, e);
        }
        
        private void ThemeManager_SchemeChanged(object sender, EventArgs e) {
            // Every panel and the list take the client background color; a new panel added to the
            // layout needs its own line here to follow the theme.
            this.BackColor = ThemeManager.ColorSettings.ClientBackColor;
            this.pnlAction.BackColor = this.BackColor;
            this.pnlProgress.BackColor = this.BackColor;
            this.pnlRegistryHiveInformations.BackColor = this.BackColor;
            this.lvwRegistryHives.BackColor = this.BackColor;
        }
        
        /// <summary>
        /// Blocks closing the main window while defragmentation runs.
        /// </summary>
        private void Frame_MainFormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e) {
            if (this.Defragment.IsRunning) {
                // Cancelling keeps the main form open; the message tells the user to wait for the
                // run to end.
                e.Cancel = true;
                MessageBox.Show(this, Resources.strings.WaitForEndOfDefrag, Resources.strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        
        /// <summary>
        /// Shows the error and unlocks the cursor. The start button stays disabled if a run has
        /// already begun.
        /// </summary>
        private void Defragment_DefragException(object sender, Evrefen.Common.RegistryLib.RegistryExceptionEventArgs e) {
            this.lblStatusValue.Text = e.RegistryException.Message;
            this.ControlEnableState(true);
        }
        
        /// <summary>
        /// Asks for confirmation when the box is checked. Unchecking it from here raises this
        /// handler again, but it does nothing when unchecked.
        /// </summary>
        private void ckbWindowsRestart_CheckedChanged(object sender, EventArgs e) {
            if (this.ckbWindowsRestart.Checked) {
                // Answering No unchecks the box, which raises this handler again without asking a
                // second time.
                if ((MessageBox.Show(this, Resources.strings.RestartWarning, Resources.strings.Question, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)) {
                    this.ckbWindowsRestart.Checked = false;
                }
            }
        }
        
        /// <summary>
        /// Runs only once: assigning null stops and disposes the timer, so the hive sizes are read
        /// a single time, 200 ms after Load, once the control has been shown.
        /// </summary>
        private void LoadRegistrySizeTimer_Tick(object sender, EventArgs e) {
            // Cleared before the read, so even if reading the hives fails, the timer is already
            // gone and does not retry.
            this.LoadRegistrySizeTimer = null;
            this.RegistryHivesBefore();
        }
        
        /// <summary>
        /// Fills the list and pie with the sizes before defragmentation and appends a separator row
        /// and a total row. These two rows carry no Tag, so RegistryHivesAfter skips them. The
        /// total row is found again later by its text.
        /// </summary>
        private void RegistryHivesBefore() {
            System.Collections.Generic.List<RegHive> regHives = null;
            PieChartItem pieItem = null;
            int colorIndex = 0;
            ListViewItem item = null;
            try {
                // The pie, the swatches and the rows are cleared together so that they are rebuilt
                // in the same hive order.
                this.pieRegistryHives.Items.Clear();
                // Swatch k is added for hive k. Because ImageIndex is the palette index, the 21st
                // hive gets index 0, which points to the first hive's swatch of the same color.
                this.imlColorList.Images.Clear();
                this.lvwRegistryHives.Items.Clear();
                // On null the lists stay empty, the status text stays unchanged and the before
                // total stays 0, so TotalReduction later gives 0.
                regHives = RegHive.GetRegHives();
                if ((regHives == null)) {
                    return;
                }
                foreach (RegHive regHive in regHives) {
                    // The palette holds 20 colors, so the 21st hive starts over at the first
                    // color.
                    if ((colorIndex == this._pieColors.Count)) {
                        colorIndex = 0;
                    }
                    pieItem = new PieChartItem();
                    // Color
                    pieItem.Color = this._pieColors[colorIndex];
                    // Weight
                    pieItem.Weight = regHive.Size;
                    pieItem.Offset = 15;
                    // The tooltip uses DisplayName, while the row below shows Name; the after-pass
                    // matches on DisplayName.
                    pieItem.ToolTipText = String.Format("{0} {1}", regHive.DisplayName, RegHive.FormatSize(regHive.Size, true));
                    this.pieRegistryHives.Items.Add(pieItem);
                    this.imlColorList.Images.Add(CreateBitmap(this._pieColors[colorIndex]));
                    item = new ListViewItem(regHive.Name);
                    // ImageIndex equals the palette index, and RegistryHivesAfter reads it back to
                    // give the same hive the same color.
                    item.ImageIndex = colorIndex;
                    item.SubItems.Add(RegHive.FormatSize(regHive.Size, true));
                    // The after-pass finds a hive's row through this Tag.
                    item.Tag = regHive;
                    this.lvwRegistryHives.Items.Add(item);
                    // The running total is never reset here and is correct only because this
                    // method runs once per control.
                    this._registryTotalSizeBefore = (this._registryTotalSizeBefore + regHive.Size);
                    colorIndex = (colorIndex + 1);
                }
                // The separator row has two sub items, so ResetControl never removes anything from
                // it.
                item = new ListViewItem("==============");
                item.SubItems.Add("==============");
                this.lvwRegistryHives.Items.Add(item);
                // Only this row later gets a third sub item, the total percent from
                // RegistryHivesSumAfter.
                item = new ListViewItem(Resources.strings.RegistryTotalSize);
                item.SubItems.Add(RegHive.FormatSize(this._registryTotalSizeBefore, true));
                this.lvwRegistryHives.Items.Add(item);
                this.lblStatusValue.Text = Resources.strings.RegistryHivesReaded;
            }
            catch (Exception ex) {
                // Rows added before the failure stay in the list, and the before total keeps their
                // sizes.
                Evrefen.Common.Trace.WriteLine(this._frame.Form, TraceLevel.Warning, ex, this.GetType().Name);
            }
        }
        
        /// <summary>
        /// Rebuilds one pie slice and fills the Reduction column for each list row whose hive
        /// matches by display name, ignoring case.
        /// </summary>
        private void RegistryHivesAfter(Hive hive) {
            int found = 0;
            try {
                if ((hive == null)) {
                    return;
                }
                double reduction = 0;
                RegHive regHive;
                PieChartItem pieItem;
                // The loop walks every row; the separator and total rows have no Tag and are
                // skipped.
                foreach (ListViewItem item in this.lvwRegistryHives.Items) {
                    reduction = 0;
                    if (((item != null) 
                                && (item.Tag != null))) {
                        regHive = (item.Tag as RegHive);
                        // Compares case-insensitively with the current culture's rules, so
                        // "system" matches "SYSTEM".
                        if ((String.Compare(regHive.DisplayName, hive.DisplayName, true) == 0)) {
                            pieItem = new PieChartItem();
                            // Color
                            pieItem.Color = this._pieColors[item.ImageIndex];
                            // A SizeAfter of 0 is read as "no result", so the hive counts at its
                            // old size and its reduction shows as 0.
                            if ((hive.SizeAfter == 0)) {
                                pieItem.Weight = hive.SizeBefore;
                                _registryTotalSizeAfter = (_registryTotalSizeAfter + hive.SizeBefore);
                            }
                            else {
                                _registryTotalSizeAfter = (_registryTotalSizeAfter + hive.SizeAfter);
                                pieItem.Weight = hive.SizeAfter;
                            }
                            pieItem.Offset = 15;
                            pieItem.ToolTipText = String.Format("{0} {1}", hive.DisplayName, RegHive.FormatSize(hive.SizeAfter, true));
                            // Slices are added in the order Progress events arrive, not in list
                            // order.
                            this.pieRegistryHives.Items.Add(pieItem);
                            if (((hive.SizeBefore > 0) 
                                        && (hive.SizeAfter > 0))) {
                                // Example: 8,000,000 bytes before and 6,000,000 after gives 100 -
                                // 75 = 25.0%.
                                reduction = (100 - ((((double)(hive.SizeAfter)) / ((double)(hive.SizeBefore))) * 100));
                            }
                            else {
                                reduction = 0;
                            }
                            // Verbose trace of the raw sizes and the computed percent for each
                            // matched hive.
                            Evrefen.Common.Trace.WriteLine(null, TraceLevel.Verbose, String.Format("Hive {0} optimized; before:{1} after:{2} = {3}", hive.Name, hive.SizeBefore, hive.SizeAfter, reduction));
                            // Becomes sub item 2, the Reduction column. ResetControl removes it
                            // before another run.
                            item.SubItems.Add(String.Format("{0}%", reduction.ToString("n1")));
                            found = (found + 1);
                        }
                    }
                }
            }
            catch (Exception ex) {
                // Errors are logged and the loop stops; rows not reached yet get no Reduction
                // column.
                Evrefen.Common.Trace.WriteLine(null, TraceLevel.Error, String.Format("Error at access to Registry hive {0}", hive.Name));
                Evrefen.Common.Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }
        
        private void RegistryHivesSumAfter() {
            // FindItemWithText throws on an empty list (no hives were read).
            ListViewItem item = (this.lvwRegistryHives.Items.Count == 0) ? null : this.lvwRegistryHives.FindItemWithText(Resources.strings.RegistryTotalSize, false, 0);
            if ((item != null)) {
                // Two decimals for the total, one for each single hive.
                item.SubItems.Add(String.Format("{0}%", this.TotalReduction.ToString("n2")));
            }
        }
        
        /// <summary>
        /// A 3x3 solid swatch; the image list scales it to 16x16 for the list row's color mark.
        /// </summary>
        private Bitmap CreateBitmap(Color color) {
            int height = 3;
            int width = 3;
            Bitmap newBmp = new Bitmap(width, height);
            // Both loops count down from 2 to 0, so all nine pixels get the color.
            for (int i = (height - 1); (i >= 0); i = (i - 1)) {
                for (int j = (width - 1); (j >= 0); j = (j - 1)) {
                    newBmp.SetPixel(i, j, color);
                }
            }
            return newBmp;
        }
        
        /// <summary>
        /// Disabling also clears the earlier results. Re-enabling leaves the start button off once
        /// a run has begun, so a control instance defragments at most once.
        /// </summary>
        private void ControlEnableState(bool enable) {
            if (enable) {
                if (!this._defragWasStarted) {
                    this.btnStartDefrag.Enabled = true;
                }
                this.Cursor = Cursors.Default;
            }
            else {
                this.btnStartDefrag.Enabled = false;
                // Clears the after-results before the new run, so finish-time checks and the total
                // reflect only this run.
                this.ResetControl();
                // The wait cursor stays until the finish event, an error event or a failed start
                // restores it.
                this.Cursor = Cursors.WaitCursor;
            }
        }
        
        /// <summary>
        /// Clears the sum after defrag, the pie slices and each row's Reduction column, so a new
        /// run starts from empty values. The before sizes stay untouched.
        /// </summary>
        private void ResetControl() {
            // Because of this reset, the check for a value above 0 in Defragment_DefragFinish sees
            // only hives reported by the current run.
            this._registryTotalSizeAfter = 0;
            // Slices return only through Progress events; until then the pie is empty.
            this.pieRegistryHives.Items.Clear();
            foreach (ListViewItem listItem in this.lvwRegistryHives.Items) {
                // A count above 2 means a Reduction column exists, because before any run each row
                // has exactly two sub items.
                if ((listItem.SubItems.Count > 2)) {
                    listItem.SubItems.RemoveAt(2);
                }
            }
        }
    }
}
