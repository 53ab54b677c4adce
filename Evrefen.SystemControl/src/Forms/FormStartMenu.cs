/*
 * Provides a borderless, fixed 181-by-240 menu of ribbon buttons and turns clicks into events for
 * the host to handle. Show binds the menu to a frame and subscribes to the frame's culture
 * changes, so SetDefaultTexts relabels the buttons. Show also enables the tool buttons from the
 * licence flag and starts the frame's form slider to make the menu visible. Each button raises its
 * event and then closes the form, while Escape and pointer movement near an edge raise HideMenu
 * instead. Dispose removes the culture subscription from the frame.
 */
using System;
using System.Windows.Forms;
using Evrefen.Controls.Ribbon;
using Evrefen.SystemControl.Resources;

namespace Evrefen.SystemControl.Forms
{
	public class FormStartMenu : Form
	{
		/// <summary>
		/// Raised by the Exit button and by Alt+F4, just before the form closes.
		/// </summary>
		public event EventHandler Exit;
		public event EventHandler OpenOneClickOptimizer;
		public event EventHandler OpenObserver;
		public event EventHandler OpenOfficeRepairWizard;
		public event EventHandler OpenOutlookExport;
		public event EventHandler OpenOutlookImport;
		/// <summary>
		/// Raised by Escape or by pointer movement near an edge; the form itself stays open when it
		/// fires.
		/// </summary>
		public event EventHandler HideMenu;

		private IFrame _frame;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Each On method raises its event with this form as sender and does nothing when there are
		/// no subscribers.
		/// </summary>
		protected virtual void OnExit(EventArgs e)
		{ if (Exit != null) Exit(this, e); }
		protected virtual void OnOpenOneClickOptimizer(EventArgs e)
		{ if (OpenOneClickOptimizer != null) OpenOneClickOptimizer(this, e); }
		protected virtual void OnOpenObserver(EventArgs e)
		{ if (OpenObserver != null) OpenObserver(this, e); }
		protected virtual void OnOpenOfficeRepairWizard(EventArgs e)
		{ if (OpenOfficeRepairWizard != null) OpenOfficeRepairWizard(this, e); }
		protected virtual void OnOpenOutlookExport(EventArgs e)
		{ if (OpenOutlookExport != null) OpenOutlookExport(this, e); }
		protected virtual void OnOpenOutlookImport(EventArgs e)
		{ if (OpenOutlookImport != null) OpenOutlookImport(this, e); }
		protected virtual void OnHideMenu(EventArgs e)
		{ if (HideMenu != null) HideMenu(this, e); }

		public FormStartMenu()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Start fully transparent. Only the slider started in Show makes the form visible, so
			// a plain base.Show leaves it unseen.
			Opacity = 0.0;
			SetDefaultTexts();
		}

		/// <summary>
		/// Overwrites the designer texts and runs again on every culture change.
		/// </summary>
		private void SetDefaultTexts()
		{
			OneClickOptimizerStartButton.Text = strings.OneClickOptimizerStartButton;
			ObserverStartButton.Text = strings.ObserverStartButton;
			OfficeRepairWizardButton.Text = strings.OpenRepairAssistant;
			OutlookExportButton.Text = strings.OpenOutlookExport;
			OutlookImportButton.Text = strings.OpenOutlookImport;
			btnClose.Text = strings.Exit;
		}

		public void Show(IWin32Window owner, IFrame frame, bool isLicensed)
		{
			// A null frame returns without showing anything and leaves the previous _frame in
			// place.
			if (frame == null)
				return;

			// The handler is removed from the previous frame first, so Show called again with the
			// same or another frame leaves a single subscription.
			if (_frame != null)
				_frame.CultureChanged -= new EventHandler(Frame_CultureChanged);
			_frame = frame;

			_frame.CultureChanged += new EventHandler(Frame_CultureChanged);
			// Only the tool buttons depend on the licence; Exit stays enabled.
			OneClickOptimizerStartButton.Enabled = isLicensed;
			ObserverStartButton.Enabled = isLicensed;
			OfficeRepairWizardButton.Enabled = isLicensed;
			OutlookExportButton.Enabled = isLicensed;
			OutlookImportButton.Enabled = isLicensed;
			base.Show(owner);
			// The base Show runs before the slider starts, so the form is already shown, at
			// opacity zero, when the slider takes over.
			_frame.FormSlider.StartFormSlider(this, true);
		}

		/// <summary>
		/// This hides the inherited non-virtual Hide, so a call through a Form or Control reference
		/// skips the slide-out.
		/// </summary>
		public void Hide()
		{
			// With a frame the slider hides the menu; without one, as before any successful Show,
			// the menu hides at once.
			if (_frame != null)
				_frame.FormSlider.StartFormSlider(this, false);
			else
				base.Hide();
		}

		private void OneClickOptimizerStartButton_Click(object sender, EventArgs e)
		{
			// The event is raised before Close, so handlers run while the menu is still open.
			OnOpenOneClickOptimizer(e);
			Close();
		}

		private void ObserverStartButton_Click(object sender, EventArgs e)
		{
			OnOpenObserver(e);
			Close();
		}

		private void OfficeRepairWizardButton_Click(object sender, EventArgs e)
		{
			OnOpenOfficeRepairWizard(e);
			Close();
		}

		private void OutlookExportButton_Click(object sender, System.EventArgs e)
		{
			OnOpenOutlookExport(e);
			Close();
		}

		private void OutlookImportButton_Click(object sender, EventArgs e)
		{
			OnOpenOutlookImport(e);
			Close();
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			// Exit is raised before Close, the same as with the tool buttons.
			OnExit(e);
			Close();
		}

		private void FormStartMenu_MouseMove(object sender, MouseEventArgs e)
		{
			// Hides when the pointer comes within 5 px of the left, right or bottom edge; the top
			// edge is not checked. With the 181×240 size this means X < 5, X > 176 or Y > 235.
			if (e.X < 5 || e.X > this.Width - 5 || e.Y > this.Height - 5)
				OnHideMenu(e);
		}

		/// <summary>
		/// Alt+F4 goes through the Exit button handler, so it raises Exit before closing, as a
		/// click would.
		/// </summary>
		private void FormStartMenu_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
				OnHideMenu(e);
			else if (e.KeyCode == Keys.F4 && e.Alt == true)
				btnClose_Click(sender, e);
		}

		/// <summary>
		/// Runs on each culture change of the current frame and relabels the buttons in the new
		/// language.
		/// </summary>
		private void Frame_CultureChanged(object sender, EventArgs e)
		{
			SetDefaultTexts();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Unsubscribing here stops the frame from keeping this disposed form alive and calling
			// SetDefaultTexts on it.
			if (disposing)
			{
				if (_frame != null)
					_frame.CultureChanged -= new EventHandler(Frame_CultureChanged);
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ribbonGroup1 = new RibbonGroup();
			this.OneClickOptimizerStartButton = new RibbonButton();
			this.OutlookImportButton = new RibbonButton();
			this.OutlookExportButton = new RibbonButton();
			this.OfficeRepairWizardButton = new RibbonButton();
			this.btnClose = new RibbonButton();
			this.ObserverStartButton = new Evrefen.Controls.Ribbon.RibbonButton();
			this.ribbonGroup1.SuspendLayout();
			this.SuspendLayout();
			// 
			// ribbonGroup1
			// 
			this.ribbonGroup1.Controls.Add(this.ObserverStartButton);
			this.ribbonGroup1.Controls.Add(this.OneClickOptimizerStartButton);
			this.ribbonGroup1.Controls.Add(this.OutlookImportButton);
			this.ribbonGroup1.Controls.Add(this.OutlookExportButton);
			this.ribbonGroup1.Controls.Add(this.OfficeRepairWizardButton);
			this.ribbonGroup1.Controls.Add(this.btnClose);
			this.ribbonGroup1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ribbonGroup1.Location = new System.Drawing.Point(0, 0);
			this.ribbonGroup1.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
			this.ribbonGroup1.Name = "ribbonGroup1";
			this.ribbonGroup1.Size = new System.Drawing.Size(181, 240);
			this.ribbonGroup1.TabIndex = 1;
			this.ribbonGroup1.TabStop = false;
			// 
			// OneClickOptimizerStartButton
			// 
			this.OneClickOptimizerStartButton.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.OneClickOptimizerStartButton.Location = new System.Drawing.Point(2, 0);
			this.OneClickOptimizerStartButton.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
			this.OneClickOptimizerStartButton.Name = "OneClickOptimizerStartButton";
			this.OneClickOptimizerStartButton.Padding = new System.Windows.Forms.Padding(2);
			this.OneClickOptimizerStartButton.Size = new System.Drawing.Size(176, 36);
			this.OneClickOptimizerStartButton.TabIndex = 10;
			this.OneClickOptimizerStartButton.Text = "Start 1-Click Optimizer";
			this.OneClickOptimizerStartButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.OneClickOptimizerStartButton.ToolTipExtender.ToolTipText = "Open Repair Wizard";
			this.OneClickOptimizerStartButton.ToolTipExtender.ToolTipTitle = "Open Repair Wizard";
			this.OneClickOptimizerStartButton.Click += new System.EventHandler(this.OneClickOptimizerStartButton_Click);
			// 
			// OutlookImportButton
			// 
			this.OutlookImportButton.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.OutlookImportButton.Location = new System.Drawing.Point(2, 148);
			this.OutlookImportButton.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
			this.OutlookImportButton.Name = "OutlookImportButton";
			this.OutlookImportButton.Padding = new System.Windows.Forms.Padding(2);
			this.OutlookImportButton.Size = new System.Drawing.Size(176, 36);
			this.OutlookImportButton.TabIndex = 9;
			this.OutlookImportButton.Text = "Outlook Account Import";
			this.OutlookImportButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.OutlookImportButton.ToolTipExtender.ToolTipText = "Exit";
			this.OutlookImportButton.ToolTipExtender.ToolTipTitle = "Exit";
			this.OutlookImportButton.Click += new System.EventHandler(this.OutlookImportButton_Click);
			// 
			// OutlookExportButton
			// 
			this.OutlookExportButton.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.OutlookExportButton.Location = new System.Drawing.Point(2, 111);
			this.OutlookExportButton.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
			this.OutlookExportButton.Name = "OutlookExportButton";
			this.OutlookExportButton.Padding = new System.Windows.Forms.Padding(2);
			this.OutlookExportButton.Size = new System.Drawing.Size(176, 36);
			this.OutlookExportButton.TabIndex = 8;
			this.OutlookExportButton.Text = "Outlook Account Export";
			this.OutlookExportButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.OutlookExportButton.ToolTipExtender.ToolTipText = "Exit";
			this.OutlookExportButton.ToolTipExtender.ToolTipTitle = "Exit";
			this.OutlookExportButton.Click += new System.EventHandler(this.OutlookExportButton_Click);
			// 
			// OfficeRepairWizardButton
			// 
			this.OfficeRepairWizardButton.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.OfficeRepairWizardButton.Location = new System.Drawing.Point(2, 74);
			this.OfficeRepairWizardButton.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
			this.OfficeRepairWizardButton.Name = "OfficeRepairWizardButton";
			this.OfficeRepairWizardButton.Padding = new System.Windows.Forms.Padding(2);
			this.OfficeRepairWizardButton.Size = new System.Drawing.Size(176, 36);
			this.OfficeRepairWizardButton.TabIndex = 7;
			this.OfficeRepairWizardButton.Text = "Office Repair Wizard";
			this.OfficeRepairWizardButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.OfficeRepairWizardButton.ToolTipExtender.ToolTipText = "Open Repair Wizard";
			this.OfficeRepairWizardButton.ToolTipExtender.ToolTipTitle = "Open Repair Wizard";
			this.OfficeRepairWizardButton.Click += new System.EventHandler(this.OfficeRepairWizardButton_Click);
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.btnClose.Location = new System.Drawing.Point(2, 185);
			this.btnClose.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
			this.btnClose.Name = "btnClose";
			this.btnClose.Padding = new System.Windows.Forms.Padding(2);
			this.btnClose.Size = new System.Drawing.Size(176, 36);
			this.btnClose.TabIndex = 3;
			this.btnClose.Text = "Exit";
			this.btnClose.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.btnClose.ToolTipExtender.ToolTipText = "Exit";
			this.btnClose.ToolTipExtender.ToolTipTitle = "Exit";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// ObserverStartButton
			// 
			this.ObserverStartButton.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.ObserverStartButton.Location = new System.Drawing.Point(2, 37);
			this.ObserverStartButton.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
			this.ObserverStartButton.Name = "ObserverStartButton";
			this.ObserverStartButton.Padding = new System.Windows.Forms.Padding(2);
			this.ObserverStartButton.Size = new System.Drawing.Size(176, 36);
			this.ObserverStartButton.TabIndex = 11;
			this.ObserverStartButton.Text = "Start System Observer";
			this.ObserverStartButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.ObserverStartButton.ToolTipExtender.ToolTipText = "Open Repair Wizard";
			this.ObserverStartButton.ToolTipExtender.ToolTipTitle = "Open Repair Wizard";
			this.ObserverStartButton.Click += new System.EventHandler(this.ObserverStartButton_Click);
			// 
			// FormStartMenu
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(181, 240);
			this.Controls.Add(this.ribbonGroup1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(181, 240);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(181, 240);
			this.Name = "FormStartMenu";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "StartMenuForm";
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormStartMenu_KeyUp);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormStartMenu_MouseMove);
			this.ribbonGroup1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// These fields are filled by InitializeComponent. The buttons sit in ribbonGroup1, each
		/// 176 wide and stacked 37 px apart from Y 0 down to 185.
		/// </summary>
		private Evrefen.Controls.Ribbon.RibbonGroup ribbonGroup1;
		private Evrefen.Controls.Ribbon.RibbonButton btnClose;

		private Evrefen.Controls.Ribbon.RibbonButton OfficeRepairWizardButton;
		private Evrefen.Controls.Ribbon.RibbonButton OutlookExportButton;
		private Evrefen.Controls.Ribbon.RibbonButton OutlookImportButton;
		private Evrefen.Controls.Ribbon.RibbonButton OneClickOptimizerStartButton;
		private Evrefen.Controls.Ribbon.RibbonButton ObserverStartButton;

	}
}
