using Evrefen.Controls;
using Evrefen.Controls.ChartControls.Bar;
using Evrefen.Controls.ChartControls.Pie;
namespace Evrefen.SystemControl.Controls
{
    partial class RAMDefragControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tmrMemoryReader = new System.Windows.Forms.Timer(this.components);
            this.cptManuelDefrag = new Evrefen.Controls.Caption();
            this.pnlMemoryDefragPanel = new Evrefen.Controls.BorderPanel();
            this.txtMinimumMemorySize = new System.Windows.Forms.TextBox();
            this.ckbAutomaticMemoryDefrag = new System.Windows.Forms.CheckBox();
            this.rdoByTimer = new System.Windows.Forms.RadioButton();
            this.lbl0Percent = new System.Windows.Forms.Label();
            this.cboInterval = new System.Windows.Forms.ComboBox();
            this.rdoByMinMemory = new System.Windows.Forms.RadioButton();
            this.lbl50Percent = new System.Windows.Forms.Label();
            this.rdoAtTime = new System.Windows.Forms.RadioButton();
            this.trbByMinMemory = new System.Windows.Forms.TrackBar();
            this.dtpAtTime = new System.Windows.Forms.DateTimePicker();
            this.cptMemoryDefrag = new Evrefen.Controls.Caption();
            this.pnlAction = new Evrefen.Controls.BorderPanel();
            this.lblOptimizeProgress = new Evrefen.Controls.RotationLabel();
            this.divider2 = new Evrefen.Controls.Divider();
            this.prsOptimizeProgress = new Evrefen.Controls.ChartControls.Bar.BarProgress();
            this.divider1 = new Evrefen.Controls.Divider();
            this.pgbUsedVirtualMem = new Evrefen.Controls.ChartControls.Bar.BarProgress();
            this.pgbUsedPageFile = new Evrefen.Controls.ChartControls.Bar.BarProgress();
            this.lblPhysicalMemorySize = new System.Windows.Forms.Label();
            this.piePhysicalMem = new Evrefen.Controls.ChartControls.Pie.PieChart();
            this.lblPageMemorySize = new System.Windows.Forms.Label();
            this.lblVirtualMemorySize = new System.Windows.Forms.Label();
            this.rlblMemoryStatus = new Evrefen.Controls.RotationLabel();
            this.btnStartMemoryDefrag = new Evrefen.Controls.GlassButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip( this.components );
            this.pnlMemoryDefragPanel.SuspendLayout();
            ( ( System.ComponentModel.ISupportInitialize )( this.trbByMinMemory ) ).BeginInit();
            this.pnlAction.SuspendLayout();
            this.SuspendLayout();
            // 
            // tmrMemoryReader
            // 
            this.tmrMemoryReader.Interval = 500;
            this.tmrMemoryReader.Tick += new System.EventHandler( this.tmrMemoryReader_Tick );
            // 
            // cptManuelDefrag
            // 
            this.cptManuelDefrag.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.cptManuelDefrag.Font = new System.Drawing.Font( "Tahoma", 9F, System.Drawing.FontStyle.Bold );
            this.cptManuelDefrag.HeaderStyle = Evrefen.Controls.CaptionHeaderStyle.One;
            this.cptManuelDefrag.Location = new System.Drawing.Point( 4, 149 );
            this.cptManuelDefrag.Name = "cptManuelDefrag";
            this.cptManuelDefrag.Size = new System.Drawing.Size( 650, 22 );
            this.cptManuelDefrag.TabIndex = 59;
            this.cptManuelDefrag.Text = "Manual Memory Defragmentation";
            // 
            // pnlMemoryDefragPanel
            // 
            this.pnlMemoryDefragPanel.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.pnlMemoryDefragPanel.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pnlMemoryDefragPanel.BottomBorderSize = 1;
            this.pnlMemoryDefragPanel.Controls.Add( this.txtMinimumMemorySize );
            this.pnlMemoryDefragPanel.Controls.Add( this.ckbAutomaticMemoryDefrag );
            this.pnlMemoryDefragPanel.Controls.Add( this.rdoByTimer );
            this.pnlMemoryDefragPanel.Controls.Add( this.lbl0Percent );
            this.pnlMemoryDefragPanel.Controls.Add( this.cboInterval );
            this.pnlMemoryDefragPanel.Controls.Add( this.rdoByMinMemory );
            this.pnlMemoryDefragPanel.Controls.Add( this.lbl50Percent );
            this.pnlMemoryDefragPanel.Controls.Add( this.rdoAtTime );
            this.pnlMemoryDefragPanel.Controls.Add( this.trbByMinMemory );
            this.pnlMemoryDefragPanel.Controls.Add( this.dtpAtTime );
            this.pnlMemoryDefragPanel.LeftBorderSize = 1;
            this.pnlMemoryDefragPanel.Location = new System.Drawing.Point( 4, 28 );
            this.pnlMemoryDefragPanel.Name = "pnlMemoryDefragPanel";
            this.pnlMemoryDefragPanel.RightBorderSize = 1;
            this.pnlMemoryDefragPanel.Size = new System.Drawing.Size( 650, 115 );
            this.pnlMemoryDefragPanel.TabIndex = 58;
            this.pnlMemoryDefragPanel.TopBorderSize = 1;
            // 
            // txtMinimumMemorySize
            // 
            this.txtMinimumMemorySize.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.txtMinimumMemorySize.Enabled = false;
            this.txtMinimumMemorySize.Location = new System.Drawing.Point( 501, 56 );
            this.txtMinimumMemorySize.Name = "txtMinimumMemorySize";
            this.txtMinimumMemorySize.Size = new System.Drawing.Size( 28, 20 );
            this.txtMinimumMemorySize.TabIndex = 63;
            this.txtMinimumMemorySize.Text = "0";
            this.txtMinimumMemorySize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // ckbAutomaticMemoryDefrag
            // 
            this.ckbAutomaticMemoryDefrag.AutoSize = true;
            this.ckbAutomaticMemoryDefrag.Location = new System.Drawing.Point( 10, 5 );
            this.ckbAutomaticMemoryDefrag.Name = "ckbAutomaticMemoryDefrag";
            this.ckbAutomaticMemoryDefrag.Size = new System.Drawing.Size( 253, 17 );
            this.ckbAutomaticMemoryDefrag.TabIndex = 54;
            this.ckbAutomaticMemoryDefrag.Text = "Memory observe and automatic defragmentation";
            this.ckbAutomaticMemoryDefrag.UseVisualStyleBackColor = true;
            this.ckbAutomaticMemoryDefrag.CheckedChanged += new System.EventHandler( this.ckbAutomaticMemoryDefrag_CheckedChanged );
            // 
            // rdoByTimer
            // 
            this.rdoByTimer.AutoSize = true;
            this.rdoByTimer.Enabled = false;
            this.rdoByTimer.Location = new System.Drawing.Point( 26, 28 );
            this.rdoByTimer.Name = "rdoByTimer";
            this.rdoByTimer.Size = new System.Drawing.Size( 66, 17 );
            this.rdoByTimer.TabIndex = 55;
            this.rdoByTimer.Text = "By Timer";
            this.rdoByTimer.UseVisualStyleBackColor = true;
            this.rdoByTimer.CheckedChanged += new System.EventHandler( this.rdoByTimer_CheckedChanged );
            // 
            // lbl0Percent
            // 
            this.lbl0Percent.AutoSize = true;
            this.lbl0Percent.Location = new System.Drawing.Point( 153, 88 );
            this.lbl0Percent.Name = "lbl0Percent";
            this.lbl0Percent.Size = new System.Drawing.Size( 21, 13 );
            this.lbl0Percent.TabIndex = 62;
            this.lbl0Percent.Text = "0%";
            // 
            // cboInterval
            // 
            this.cboInterval.Enabled = false;
            this.cboInterval.FormattingEnabled = true;
            this.cboInterval.Location = new System.Drawing.Point( 146, 28 );
            this.cboInterval.Name = "cboInterval";
            this.cboInterval.Size = new System.Drawing.Size( 128, 21 );
            this.cboInterval.TabIndex = 58;
            this.cboInterval.SelectionChangeCommitted += new System.EventHandler( this.cboInterval_SelectionChangeCommitted );
            // 
            // rdoByMinMemory
            // 
            this.rdoByMinMemory.AutoSize = true;
            this.rdoByMinMemory.Enabled = false;
            this.rdoByMinMemory.Location = new System.Drawing.Point( 26, 55 );
            this.rdoByMinMemory.Name = "rdoByMinMemory";
            this.rdoByMinMemory.Size = new System.Drawing.Size( 119, 17 );
            this.rdoByMinMemory.TabIndex = 57;
            this.rdoByMinMemory.Text = "By minimum memory";
            this.rdoByMinMemory.UseVisualStyleBackColor = true;
            this.rdoByMinMemory.CheckedChanged += new System.EventHandler( this.rdoByMinMemory_CheckedChanged );
            // 
            // lbl50Percent
            // 
            this.lbl50Percent.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.lbl50Percent.AutoSize = true;
            this.lbl50Percent.Location = new System.Drawing.Point( 483, 88 );
            this.lbl50Percent.Name = "lbl50Percent";
            this.lbl50Percent.Size = new System.Drawing.Size( 27, 13 );
            this.lbl50Percent.TabIndex = 61;
            this.lbl50Percent.Text = "50%";
            // 
            // rdoAtTime
            // 
            this.rdoAtTime.AutoSize = true;
            this.rdoAtTime.Enabled = false;
            this.rdoAtTime.Location = new System.Drawing.Point( 365, 28 );
            this.rdoAtTime.Name = "rdoAtTime";
            this.rdoAtTime.Size = new System.Drawing.Size( 102, 17 );
            this.rdoAtTime.TabIndex = 56;
            this.rdoAtTime.Text = "At specified time";
            this.rdoAtTime.UseVisualStyleBackColor = true;
            this.rdoAtTime.CheckedChanged += new System.EventHandler( this.rdoAtTime_CheckedChanged );
            // 
            // trbByMinMemory
            // 
            this.trbByMinMemory.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.trbByMinMemory.Enabled = false;
            this.trbByMinMemory.Location = new System.Drawing.Point( 146, 55 );
            this.trbByMinMemory.Maximum = 50;
            this.trbByMinMemory.Name = "trbByMinMemory";
            this.trbByMinMemory.Size = new System.Drawing.Size( 359, 45 );
            this.trbByMinMemory.TabIndex = 60;
            this.trbByMinMemory.ValueChanged += new System.EventHandler( this.trbByMinMemory_ValueChanged );
            this.trbByMinMemory.Scroll += new System.EventHandler( this.trbByMinMemory_Scroll );
            // 
            // dtpAtTime
            // 
            this.dtpAtTime.CustomFormat = "H:mm";
            this.dtpAtTime.Enabled = false;
            this.dtpAtTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpAtTime.Location = new System.Drawing.Point( 473, 28 );
            this.dtpAtTime.Name = "dtpAtTime";
            this.dtpAtTime.ShowUpDown = true;
            this.dtpAtTime.Size = new System.Drawing.Size( 58, 20 );
            this.dtpAtTime.TabIndex = 59;
            this.dtpAtTime.ValueChanged += new System.EventHandler( this.dtpAtTime_ValueChanged );
            // 
            // cptMemoryDefrag
            // 
            this.cptMemoryDefrag.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.cptMemoryDefrag.Font = new System.Drawing.Font( "Tahoma", 9F, System.Drawing.FontStyle.Bold );
            this.cptMemoryDefrag.HeaderStyle = Evrefen.Controls.CaptionHeaderStyle.One;
            this.cptMemoryDefrag.Location = new System.Drawing.Point( 4, 5 );
            this.cptMemoryDefrag.Name = "cptMemoryDefrag";
            this.cptMemoryDefrag.Size = new System.Drawing.Size( 650, 22 );
            this.cptMemoryDefrag.TabIndex = 57;
            this.cptMemoryDefrag.Text = "Automatic Memory Defragmentation";
            // 
            // pnlAction
            // 
            this.pnlAction.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                        | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.pnlAction.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pnlAction.BottomBorderSize = 1;
            this.pnlAction.Controls.Add( this.lblOptimizeProgress );
            this.pnlAction.Controls.Add( this.divider2 );
            this.pnlAction.Controls.Add( this.prsOptimizeProgress );
            this.pnlAction.Controls.Add( this.divider1 );
            this.pnlAction.Controls.Add( this.pgbUsedVirtualMem );
            this.pnlAction.Controls.Add( this.pgbUsedPageFile );
            this.pnlAction.Controls.Add( this.lblPhysicalMemorySize );
            this.pnlAction.Controls.Add( this.piePhysicalMem );
            this.pnlAction.Controls.Add( this.lblPageMemorySize );
            this.pnlAction.Controls.Add( this.lblVirtualMemorySize );
            this.pnlAction.Controls.Add( this.rlblMemoryStatus );
            this.pnlAction.Controls.Add( this.btnStartMemoryDefrag );
            this.pnlAction.LeftBorderSize = 1;
            this.pnlAction.Location = new System.Drawing.Point( 4, 172 );
            this.pnlAction.Name = "pnlAction";
            this.pnlAction.RightBorderSize = 1;
            this.pnlAction.Size = new System.Drawing.Size( 650, 289 );
            this.pnlAction.TabIndex = 60;
            this.pnlAction.TopBorderSize = 1;
            // 
            // lblOptimizeProgress
            // 
            this.lblOptimizeProgress.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.lblOptimizeProgress.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
            this.lblOptimizeProgress.IsStandardLabel = false;
            this.lblOptimizeProgress.Location = new System.Drawing.Point( 592, 20 );
            this.lblOptimizeProgress.Name = "lblOptimizeProgress";
            this.lblOptimizeProgress.Rotate = true;
            this.lblOptimizeProgress.RotateRate = 180F;
            this.lblOptimizeProgress.Size = new System.Drawing.Size( 17, 190 );
            this.lblOptimizeProgress.TabIndex = 90;
            this.lblOptimizeProgress.Text = "Optimize Progress";
            this.lblOptimizeProgress.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // divider2
            // 
            this.divider2.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.divider2.BackColor = System.Drawing.Color.Transparent;
            this.divider2.Location = new System.Drawing.Point( 581, 8 );
            this.divider2.Name = "divider2";
            this.divider2.PointColor = System.Drawing.Color.DarkGray;
            this.divider2.PointSize = new System.Drawing.Size( 3, 3 );
            this.divider2.ShadowColor = System.Drawing.Color.Transparent;
            this.divider2.ShadowSize = new System.Drawing.Size( 5, 5 );
            this.divider2.Size = new System.Drawing.Size( 9, 202 );
            this.divider2.SpacingSize = new System.Drawing.Size( 2, 2 );
            this.divider2.TabIndex = 89;
            // 
            // prsOptimizeProgress
            // 
            this.prsOptimizeProgress.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.prsOptimizeProgress.Border.Location = new System.Drawing.Point( 0, 0 );
            this.prsOptimizeProgress.Border.Name = "";
            this.prsOptimizeProgress.Border.Style = System.Drawing.Drawing2D.DashStyle.Dot;
            this.prsOptimizeProgress.Border.TabIndex = 0;
            this.prsOptimizeProgress.Item.InfoText = null;
            this.prsOptimizeProgress.Item.Size = new System.Drawing.SizeF( 50F, 5F );
            this.prsOptimizeProgress.Item.Text = null;
            this.prsOptimizeProgress.Location = new System.Drawing.Point( 610, 20 );
            this.prsOptimizeProgress.Name = "prsOptimizeProgress";
            this.prsOptimizeProgress.ProgressPreText = null;
            this.prsOptimizeProgress.ShowText = false;
            this.prsOptimizeProgress.Size = new System.Drawing.Size( 27, 190 );
            this.prsOptimizeProgress.TabIndex = 88;
            // 
            // divider1
            // 
            this.divider1.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.divider1.BackColor = System.Drawing.Color.Transparent;
            this.divider1.Location = new System.Drawing.Point( 308, 8 );
            this.divider1.Name = "divider1";
            this.divider1.PointColor = System.Drawing.Color.DarkGray;
            this.divider1.PointSize = new System.Drawing.Size( 3, 3 );
            this.divider1.ShadowColor = System.Drawing.Color.Transparent;
            this.divider1.ShadowSize = new System.Drawing.Size( 5, 5 );
            this.divider1.Size = new System.Drawing.Size( 9, 202 );
            this.divider1.SpacingSize = new System.Drawing.Size( 2, 2 );
            this.divider1.TabIndex = 86;
            // 
            // pgbUsedVirtualMem
            // 
            this.pgbUsedVirtualMem.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.pgbUsedVirtualMem.Border.Location = new System.Drawing.Point( 0, 0 );
            this.pgbUsedVirtualMem.Border.Name = "";
            this.pgbUsedVirtualMem.Border.Style = System.Drawing.Drawing2D.DashStyle.Dot;
            this.pgbUsedVirtualMem.Border.TabIndex = 0;
            this.pgbUsedVirtualMem.Item.InfoText = null;
            this.pgbUsedVirtualMem.Item.Size = new System.Drawing.SizeF( 50F, 10F );
            this.pgbUsedVirtualMem.Item.Text = null;
            this.pgbUsedVirtualMem.Location = new System.Drawing.Point( 326, 20 );
            this.pgbUsedVirtualMem.Name = "pgbUsedVirtualMem";
            this.pgbUsedVirtualMem.ProgressPostText = "";
            this.pgbUsedVirtualMem.ProgressPreText = null;
            this.pgbUsedVirtualMem.Size = new System.Drawing.Size( 120, 191 );
            this.pgbUsedVirtualMem.TabIndex = 85;
            // 
            // pgbUsedPageFile
            // 
            this.pgbUsedPageFile.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.pgbUsedPageFile.Border.Location = new System.Drawing.Point( 0, 0 );
            this.pgbUsedPageFile.Border.Name = "";
            this.pgbUsedPageFile.Border.Style = System.Drawing.Drawing2D.DashStyle.Dot;
            this.pgbUsedPageFile.Border.TabIndex = 0;
            this.pgbUsedPageFile.Item.InfoText = null;
            this.pgbUsedPageFile.Item.Size = new System.Drawing.SizeF( 50F, 10F );
            this.pgbUsedPageFile.Item.Text = null;
            this.pgbUsedPageFile.Location = new System.Drawing.Point( 458, 20 );
            this.pgbUsedPageFile.Name = "pgbUsedPageFile";
            this.pgbUsedPageFile.ProgressPostText = "";
            this.pgbUsedPageFile.ProgressPreText = null;
            this.pgbUsedPageFile.Size = new System.Drawing.Size( 120, 191 );
            this.pgbUsedPageFile.TabIndex = 84;
            // 
            // lblPhysicalMemorySize
            // 
            this.lblPhysicalMemorySize.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.lblPhysicalMemorySize.AutoSize = true;
            this.lblPhysicalMemorySize.Location = new System.Drawing.Point( 48, 4 );
            this.lblPhysicalMemorySize.Name = "lblPhysicalMemorySize";
            this.lblPhysicalMemorySize.Size = new System.Drawing.Size( 133, 13 );
            this.lblPhysicalMemorySize.TabIndex = 83;
            this.lblPhysicalMemorySize.Text = "Used physical memory size";
            // 
            // piePhysicalMem
            // 
            this.piePhysicalMem.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                        | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.piePhysicalMem.AutoSizePie = true;
            this.piePhysicalMem.Location = new System.Drawing.Point( 52, 20 );
            this.piePhysicalMem.Name = "piePhysicalMem";
            this.piePhysicalMem.Radius = 200F;
            this.piePhysicalMem.Rotation = 2.035406F;
            this.piePhysicalMem.Size = new System.Drawing.Size( 250, 191 );
            this.piePhysicalMem.TabIndex = 87;
            this.piePhysicalMem.Thickness = 30F;
            // 
            // lblPageMemorySize
            // 
            this.lblPageMemorySize.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.lblPageMemorySize.AutoSize = true;
            this.lblPageMemorySize.Location = new System.Drawing.Point( 455, 4 );
            this.lblPageMemorySize.Name = "lblPageMemorySize";
            this.lblPageMemorySize.Size = new System.Drawing.Size( 119, 13 );
            this.lblPageMemorySize.TabIndex = 82;
            this.lblPageMemorySize.Text = "Used page memory size";
            // 
            // lblVirtualMemorySize
            // 
            this.lblVirtualMemorySize.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.lblVirtualMemorySize.AutoSize = true;
            this.lblVirtualMemorySize.Location = new System.Drawing.Point( 323, 4 );
            this.lblVirtualMemorySize.Name = "lblVirtualMemorySize";
            this.lblVirtualMemorySize.Size = new System.Drawing.Size( 123, 13 );
            this.lblVirtualMemorySize.TabIndex = 81;
            this.lblVirtualMemorySize.Text = "Used virtual memory size";
            // 
            // rlblMemoryStatus
            // 
            this.rlblMemoryStatus.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                        | System.Windows.Forms.AnchorStyles.Left ) ) );
            this.rlblMemoryStatus.Font = new System.Drawing.Font( "Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
            this.rlblMemoryStatus.IsStandardLabel = false;
            this.rlblMemoryStatus.Location = new System.Drawing.Point( 10, 4 );
            this.rlblMemoryStatus.Name = "rlblMemoryStatus";
            this.rlblMemoryStatus.Rotate = true;
            this.rlblMemoryStatus.RotateRate = 180F;
            this.rlblMemoryStatus.Size = new System.Drawing.Size( 33, 207 );
            this.rlblMemoryStatus.TabIndex = 78;
            this.rlblMemoryStatus.Text = "Memory Status";
            this.rlblMemoryStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnStartMemoryDefrag
            // 
            this.btnStartMemoryDefrag.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.btnStartMemoryDefrag.AnimateGlow = true;
            this.btnStartMemoryDefrag.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnStartMemoryDefrag.Font = new System.Drawing.Font( "Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
            this.btnStartMemoryDefrag.Location = new System.Drawing.Point( 10, 222 );
            this.btnStartMemoryDefrag.Name = "btnStartMemoryDefrag";
            this.btnStartMemoryDefrag.Size = new System.Drawing.Size( 627, 55 );
            this.btnStartMemoryDefrag.TabIndex = 55;
            this.btnStartMemoryDefrag.Text = "» Start manual defragmentation »";
            this.btnStartMemoryDefrag.UseCompatibleTextRendering = true;
            this.btnStartMemoryDefrag.Click += new System.EventHandler( this.btnStartMemoryDefrag_Click );
            // 
            // RAMDefragControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add( this.cptManuelDefrag );
            this.Controls.Add( this.pnlMemoryDefragPanel );
            this.Controls.Add( this.cptMemoryDefrag );
            this.Controls.Add( this.pnlAction );
            this.Name = "RAMDefragControl";
            this.Size = new System.Drawing.Size( 660, 466 );
            this.Load += new System.EventHandler( this.RAMDefragControl_Load );
            this.pnlMemoryDefragPanel.ResumeLayout( false );
            this.pnlMemoryDefragPanel.PerformLayout();
            ( ( System.ComponentModel.ISupportInitialize )( this.trbByMinMemory ) ).EndInit();
            this.pnlAction.ResumeLayout( false );
            this.pnlAction.PerformLayout();
            this.ResumeLayout( false );

        }

        #endregion

        private Caption cptManuelDefrag;
        private BorderPanel pnlMemoryDefragPanel;
        private Caption cptMemoryDefrag;
        private BorderPanel pnlAction;
        private GlassButton btnStartMemoryDefrag;
        private BarProgress pgbUsedPageFile;
        private System.Windows.Forms.Label lblPhysicalMemorySize;
        private System.Windows.Forms.Label lblPageMemorySize;
        private System.Windows.Forms.Label lblVirtualMemorySize;
        private RotationLabel rlblMemoryStatus;
        private Divider divider1;
        private BarProgress pgbUsedVirtualMem;
        private System.Windows.Forms.CheckBox ckbAutomaticMemoryDefrag;
        private System.Windows.Forms.RadioButton rdoByMinMemory;
        private System.Windows.Forms.RadioButton rdoAtTime;
        private System.Windows.Forms.RadioButton rdoByTimer;
        private System.Windows.Forms.DateTimePicker dtpAtTime;
        private System.Windows.Forms.ComboBox cboInterval;
        private System.Windows.Forms.TrackBar trbByMinMemory;
        private System.Windows.Forms.Label lbl0Percent;
        private System.Windows.Forms.Label lbl50Percent;
        private System.Windows.Forms.Timer tmrMemoryReader;
        private System.Windows.Forms.TextBox txtMinimumMemorySize;
        private PieChart piePhysicalMem;
        private System.Windows.Forms.ToolTip toolTip1;
        private Divider divider2;
        private BarProgress prsOptimizeProgress;
        private RotationLabel lblOptimizeProgress;
    }
}
