/*
 * Builds a WinForms panel that shows backup or restore progress: read-outs for sizes, the current
 * path and file, remaining time, a progress bar, and clickable pause and stop images with
 * captions. The public constructor subscribes to the frame's CultureChanged event and to the
 * static ThemeManager.SchemeChanged event, and Dispose removes only the theme subscription.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Evrefen.Controls;
using Evrefen.Controls.Forms;
using Evrefen.Controls.Forms.Themes;


namespace Evrefen.SystemControl.Controls
{
	public class BackupRestoreProgressControl : BackupBaseControl
	{
		/// <summary>
		/// Spans x 98 to 102, so it covers the right edge of picBreak (56 + 46 = 102) and shares
		/// its top-left corner with picStop.
		/// </summary>
		private PictureBox picSplitter;
		private PictureBox picBreak;
		private TextBox txtCurrentPath;
		private Label lblCurrentPath;
		private TextBox txtCurrentFile;
		private Label lblTime2Finish;
		private Label lblTime2FinishDesc;
		/// <summary>
		/// Starts at Position 100 within 0 to 100, so it shows as full until some other code sets
		/// it.
		/// </summary>
		private ProgressBarXtra progressBarXtra1;
		private Label lblCompressed;
		private Label lblCompressDesc;
		private Label lblCopyed;
		private Label lblBackupSize;
		private Label lblTargetSize;
		private Label lblCopyedDesc;
		private Label lblProgress;
		private Label lblBackupSizeDesc;
		private Label lblTargetSizeDesc;
		private Label lblCurrentFile;
		private ColumnHeader columnHeader4;
		private Label lblProtokoll;
		private PictureBox picStop;
		private Label lblStop;
		private Label lblBreak;
		private ColumnHeader columnHeader5;
		#region Disposer

		protected override void Dispose(bool disposing)
		{
			// A static event would keep this control reachable and keep calling the handler after
			// disposal. Removing a handler that was never added, as with the designer constructor,
			// does nothing.
			if (disposing)
				ThemeManager.SchemeChanged -= new EventHandler(this.ThemeManager_SchemeChanged);
			// InitializeComponent never assigns components, so it stays null here.
			if (disposing && components != null)
				components.Dispose();

			// Base disposal runs last and disposes the child controls added in
			// InitializeComponent.
			base.Dispose(disposing);
		}

		#endregion
		#region >>> Vom Designer generierter Code <<<
		
		/// <summary> 
		/// Benötigte Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BackupRestoreProgressControl));
			this.picSplitter = new System.Windows.Forms.PictureBox();
			this.picBreak = new System.Windows.Forms.PictureBox();
			this.txtCurrentPath = new System.Windows.Forms.TextBox();
			this.lblCurrentPath = new System.Windows.Forms.Label();
			this.txtCurrentFile = new System.Windows.Forms.TextBox();
			this.lblTime2Finish = new System.Windows.Forms.Label();
			this.lblTime2FinishDesc = new System.Windows.Forms.Label();
			this.progressBarXtra1 = new Evrefen.Controls.ProgressBarXtra();
			this.lblCompressed = new System.Windows.Forms.Label();
			this.lblCompressDesc = new System.Windows.Forms.Label();
			this.lblCopyed = new System.Windows.Forms.Label();
			this.lblBackupSize = new System.Windows.Forms.Label();
			this.lblTargetSize = new System.Windows.Forms.Label();
			this.lblCopyedDesc = new System.Windows.Forms.Label();
			this.lblProgress = new System.Windows.Forms.Label();
			this.lblBackupSizeDesc = new System.Windows.Forms.Label();
			this.lblTargetSizeDesc = new System.Windows.Forms.Label();
			this.lblCurrentFile = new System.Windows.Forms.Label();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.lblProtokoll = new System.Windows.Forms.Label();
			this.picStop = new System.Windows.Forms.PictureBox();
			this.lblStop = new System.Windows.Forms.Label();
			this.lblBreak = new System.Windows.Forms.Label();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			((System.ComponentModel.ISupportInitialize)(this.picSplitter)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picBreak)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picStop)).BeginInit();
			this.SuspendLayout();
			// 
			// picSplitter
			// 
			this.picSplitter.Image = ((System.Drawing.Image)(resources.GetObject("picSplitter.Image")));
			this.picSplitter.Location = new System.Drawing.Point(98, 95);
			this.picSplitter.Name = "picSplitter";
			this.picSplitter.Size = new System.Drawing.Size(4, 48);
			this.picSplitter.TabIndex = 48;
			this.picSplitter.TabStop = false;
			// 
			// picBreak
			// 
			this.picBreak.Cursor = System.Windows.Forms.Cursors.Hand;
			this.picBreak.Image = ((System.Drawing.Image)(resources.GetObject("picBreak.Image")));
			this.picBreak.Location = new System.Drawing.Point(56, 95);
			this.picBreak.Name = "picBreak";
			this.picBreak.Size = new System.Drawing.Size(46, 48);
			this.picBreak.TabIndex = 47;
			this.picBreak.TabStop = false;
			// 
			// txtCurrentPath
			// 
			this.txtCurrentPath.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) 
				| AnchorStyles.Right);
			this.txtCurrentPath.Location = new System.Drawing.Point(236, 8);
			this.txtCurrentPath.Name = "txtCurrentPath";
			this.txtCurrentPath.Size = new System.Drawing.Size(326, 20);
			this.txtCurrentPath.TabIndex = 46;
			// 
			// lblCurrentPath
			// 
			this.lblCurrentPath.Location = new System.Drawing.Point(170, 12);
			this.lblCurrentPath.Name = "lblCurrentPath";
			this.lblCurrentPath.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblCurrentPath.Size = new System.Drawing.Size(61, 13);
			this.lblCurrentPath.TabIndex = 45;
			this.lblCurrentPath.Text = "Path:";
			this.lblCurrentPath.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// txtCurrentFile
			// 
			this.txtCurrentFile.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) 
				| AnchorStyles.Right);
			this.txtCurrentFile.Location = new System.Drawing.Point(236, 36);
			this.txtCurrentFile.Name = "txtCurrentFile";
			this.txtCurrentFile.Size = new System.Drawing.Size(326, 20);
			this.txtCurrentFile.TabIndex = 44;
			// 
			// lblTime2Finish
			// 
			this.lblTime2Finish.AutoSize = true;
			this.lblTime2Finish.Location = new System.Drawing.Point(95, 69);
			this.lblTime2Finish.Name = "lblTime2Finish";
			this.lblTime2Finish.Size = new System.Drawing.Size(35, 13);
			this.lblTime2Finish.TabIndex = 43;
			this.lblTime2Finish.Text = "label2";
			// 
			// lblTime2FinishDesc
			// 
			this.lblTime2FinishDesc.AutoSize = true;
			this.lblTime2FinishDesc.Location = new System.Drawing.Point(7, 69);
			this.lblTime2FinishDesc.Name = "lblTime2FinishDesc";
			this.lblTime2FinishDesc.Size = new System.Drawing.Size(59, 13);
			this.lblTime2FinishDesc.TabIndex = 42;
			this.lblTime2FinishDesc.Text = "Restdauer:";
			// 
			// progressBarXtra1
			// 
			this.progressBarXtra1.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) 
				| AnchorStyles.Right);
			this.progressBarXtra1.ColorBackGround = System.Drawing.Color.White;
			this.progressBarXtra1.ColorBarBorder = System.Drawing.Color.FromArgb(((System.Byte)(170)), ((System.Byte)(240)), ((System.Byte)(170)));
			this.progressBarXtra1.ColorBarCenter = System.Drawing.Color.FromArgb(((System.Byte)(10)), ((System.Byte)(150)), ((System.Byte)(10)));
			this.progressBarXtra1.ColorText = System.Drawing.Color.Black;
			this.progressBarXtra1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.progressBarXtra1.Location = new System.Drawing.Point(236, 64);
			this.progressBarXtra1.Name = "progressBarXtra1";
			this.progressBarXtra1.Position = 100;
			this.progressBarXtra1.PositionMax = 100;
			this.progressBarXtra1.PositionMin = 0;
			this.progressBarXtra1.Size = new System.Drawing.Size(326, 24);
			this.progressBarXtra1.TabIndex = 41;
			this.progressBarXtra1.Text = "progressBarXtra1";
			this.progressBarXtra1.TextShadowAlpha = ((System.Byte)(50));
			// 
			// lblCompressed
			// 
			this.lblCompressed.AutoSize = true;
			this.lblCompressed.Location = new System.Drawing.Point(95, 54);
			this.lblCompressed.Name = "lblCompressed";
			this.lblCompressed.Size = new System.Drawing.Size(35, 13);
			this.lblCompressed.TabIndex = 40;
			this.lblCompressed.Text = "label2";
			// 
			// lblCompressDesc
			// 
			this.lblCompressDesc.AutoSize = true;
			this.lblCompressDesc.Location = new System.Drawing.Point(7, 54);
			this.lblCompressDesc.Name = "lblCompressDesc";
			this.lblCompressDesc.Size = new System.Drawing.Size(64, 13);
			this.lblCompressDesc.TabIndex = 39;
			this.lblCompressDesc.Text = "Komprimiert:";
			// 
			// lblCopyed
			// 
			this.lblCopyed.AutoSize = true;
			this.lblCopyed.Location = new System.Drawing.Point(95, 38);
			this.lblCopyed.Name = "lblCopyed";
			this.lblCopyed.Size = new System.Drawing.Size(35, 13);
			this.lblCopyed.TabIndex = 38;
			this.lblCopyed.Text = "label3";
			// 
			// lblBackupSize
			// 
			this.lblBackupSize.AutoSize = true;
			this.lblBackupSize.Location = new System.Drawing.Point(95, 22);
			this.lblBackupSize.Name = "lblBackupSize";
			this.lblBackupSize.Size = new System.Drawing.Size(35, 13);
			this.lblBackupSize.TabIndex = 37;
			this.lblBackupSize.Text = "label2";
			// 
			// lblTargetSize
			// 
			this.lblTargetSize.AutoSize = true;
			this.lblTargetSize.Location = new System.Drawing.Point(95, 6);
			this.lblTargetSize.Name = "lblTargetSize";
			this.lblTargetSize.Size = new System.Drawing.Size(35, 13);
			this.lblTargetSize.TabIndex = 36;
			this.lblTargetSize.Text = "label1";
			// 
			// lblCopyedDesc
			// 
			this.lblCopyedDesc.AutoSize = true;
			this.lblCopyedDesc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblCopyedDesc.Location = new System.Drawing.Point(7, 38);
			this.lblCopyedDesc.Name = "lblCopyedDesc";
			this.lblCopyedDesc.Size = new System.Drawing.Size(42, 13);
			this.lblCopyedDesc.TabIndex = 35;
			this.lblCopyedDesc.Text = "Aktuell:";
			// 
			// lblProgress
			// 
			this.lblProgress.Location = new System.Drawing.Point(174, 69);
			this.lblProgress.Name = "lblProgress";
			this.lblProgress.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblProgress.Size = new System.Drawing.Size(59, 16);
			this.lblProgress.TabIndex = 34;
			this.lblProgress.Text = "Fortschritt:";
			this.lblProgress.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblBackupSizeDesc
			// 
			this.lblBackupSizeDesc.AutoSize = true;
			this.lblBackupSizeDesc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblBackupSizeDesc.Location = new System.Drawing.Point(7, 22);
			this.lblBackupSizeDesc.Name = "lblBackupSizeDesc";
			this.lblBackupSizeDesc.Size = new System.Drawing.Size(90, 13);
			this.lblBackupSizeDesc.TabIndex = 33;
			this.lblBackupSizeDesc.Text = "Sicherungsgröße:";
			// 
			// lblTargetSizeDesc
			// 
			this.lblTargetSizeDesc.AutoSize = true;
			this.lblTargetSizeDesc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblTargetSizeDesc.Location = new System.Drawing.Point(7, 6);
			this.lblTargetSizeDesc.Name = "lblTargetSizeDesc";
			this.lblTargetSizeDesc.Size = new System.Drawing.Size(54, 13);
			this.lblTargetSizeDesc.TabIndex = 32;
			this.lblTargetSizeDesc.Text = "Zielgröße:";
			// 
			// lblCurrentFile
			// 
			this.lblCurrentFile.Location = new System.Drawing.Point(172, 39);
			this.lblCurrentFile.Name = "lblCurrentFile";
			this.lblCurrentFile.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblCurrentFile.Size = new System.Drawing.Size(60, 13);
			this.lblCurrentFile.TabIndex = 31;
			this.lblCurrentFile.Text = "Datei:";
			this.lblCurrentFile.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "";
			this.columnHeader4.Width = 556;
			// 
			// lblProtokoll
			// 
			this.lblProtokoll.Location = new System.Drawing.Point(5, 163);
			this.lblProtokoll.Name = "lblProtokoll";
			this.lblProtokoll.Size = new System.Drawing.Size(100, 16);
			this.lblProtokoll.TabIndex = 30;
			this.lblProtokoll.Text = "Protokoll:";
			// 
			// picStop
			// 
			this.picStop.Cursor = System.Windows.Forms.Cursors.Hand;
			this.picStop.Image = ((System.Drawing.Image)(resources.GetObject("picStop.Image")));
			this.picStop.Location = new System.Drawing.Point(98, 95);
			this.picStop.Name = "picStop";
			this.picStop.Size = new System.Drawing.Size(46, 48);
			this.picStop.TabIndex = 49;
			this.picStop.TabStop = false;
			// 
			// lblStop
			// 
			this.lblStop.AutoSize = true;
			this.lblStop.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblStop.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblStop.Location = new System.Drawing.Point(144, 112);
			this.lblStop.Name = "lblStop";
			this.lblStop.Size = new System.Drawing.Size(40, 16);
			this.lblStop.TabIndex = 50;
			this.lblStop.Text = "Stop";
			// 
			// lblBreak
			// 
			this.lblBreak.AutoSize = true;
			this.lblBreak.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblBreak.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblBreak.Location = new System.Drawing.Point(7, 112);
			this.lblBreak.Name = "lblBreak";
			this.lblBreak.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.lblBreak.Size = new System.Drawing.Size(52, 16);
			this.lblBreak.TabIndex = 51;
			this.lblBreak.Text = "Pause";
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "";
			this.columnHeader5.Width = 556;
			// 
			// BackupRestoreProgressControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.picSplitter);
			this.Controls.Add(this.picBreak);
			this.Controls.Add(this.txtCurrentPath);
			this.Controls.Add(this.lblCurrentPath);
			this.Controls.Add(this.txtCurrentFile);
			this.Controls.Add(this.lblTime2Finish);
			this.Controls.Add(this.lblTime2FinishDesc);
			this.Controls.Add(this.progressBarXtra1);
			this.Controls.Add(this.lblCompressed);
			this.Controls.Add(this.lblCompressDesc);
			this.Controls.Add(this.lblCopyed);
			this.Controls.Add(this.lblBackupSize);
			this.Controls.Add(this.lblTargetSize);
			this.Controls.Add(this.lblCopyedDesc);
			this.Controls.Add(this.lblProgress);
			this.Controls.Add(this.lblBackupSizeDesc);
			this.Controls.Add(this.lblTargetSizeDesc);
			this.Controls.Add(this.lblCurrentFile);
			this.Controls.Add(this.lblProtokoll);
			this.Controls.Add(this.picStop);
			this.Controls.Add(this.lblStop);
			this.Controls.Add(this.lblBreak);
			this.Name = "BackupRestoreProgressControl";
			this.Size = new System.Drawing.Size(577, 306);
			((System.ComponentModel.ISupportInitialize)(this.picSplitter)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picBreak)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picStop)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#region Constructor
		/// <summary>
		/// Designer-only constructor; it skips the culture and theme subscriptions.
		/// </summary>
		private BackupRestoreProgressControl() : base(null)
		{
			//
			// Benötigt für die Windows Form-Designerunterstützung
			// 
			InitializeComponent();
		}

		/// <summary>
		/// Subscribes before InitializeComponent, so a culture or scheme change raised during
		/// construction would find the child controls still null.
		/// </summary>
		public BackupRestoreProgressControl(IFrame frame) : base(frame)
		{
			// Throws NullReferenceException on a null frame, though the designer constructor
			// passes null to the base.
			frame.CultureChanged += new EventHandler(SetDefaultTexts);
			// The handler goes on the static ThemeManager event and is removed again in Dispose.
			ThemeManager.SchemeChanged += new EventHandler(this.ThemeManager_SchemeChanged);
			InitializeComponent();
		}
		#endregion
		#region Private Methods
		/// <summary>
		/// Not called during construction, so BackColor follows the scheme only after the first
		/// SchemeChanged.
		/// </summary>
		private void ThemeManager_SchemeChanged(object sender, EventArgs e)
		{
			// Only the control's own background follows the scheme.
			this.BackColor = ThemeManager.ColorSettings.ClientBackColor;
		}

		/// <summary>
		/// Runs on every CultureChanged, but with an empty body the captions keep their
		/// InitializeComponent values.
		/// </summary>
		private void SetDefaultTexts(object sender, EventArgs e)
		{
		}
		#endregion
	}
}
