/*
 * Builds one scrolling, top-down panel of radio buttons, check boxes and buttons, and turns each
 * user action into one of its events; it does no registry or repair work itself. SetSettings fills
 * the controls from an OLKSecurityDatas snapshot and keeps that snapshot for the reset button. The
 * _loading flag stops this filling from raising change events. Load raises OnLoadSettings, and a
 * successful standard-security reset raises it again. Button enabled states are reported back
 * through the EnabledHandler events so the host can mirror them.
 */
using System;
using System.Windows.Forms;

using Evrefen.Common;
using Evrefen.OffCommon.Data;
using Evrefen.Outlook.Data;

namespace Evrefen.Outlook.Controls
{
	/// <summary>
	/// Outlook's repair and security view: the macro security level, the trust and tray options,
	/// resetting the disabled elements, standard security, registering anew and the repair.
	/// Every change goes out through an event; the window wires them to AppProperties.
	/// </summary>
	internal class Cleaning : UserControl
	{
		internal event EventHandler OnLoadSettings;
		internal event DisabledElementsHandler OnChangeDisabledElements;
		internal event ExtentedSecurityHandler OnChangeDontTrustInstalledFiles;
		internal event ExtentedSecurityHandler OnChangeAccessVBOM;
		internal event ExtentedSecurityHandler OnMinToTray;
		internal event SecurityHandler OnChangeSecurity;
		internal event StandardSettingsHandler OnSetSecurityStandard;
		internal event RepairHandler OnRepair;
		internal event RegisterNewHandler OnRegisterNew;
		internal event EnabledHandler OnEnabledChangedBlockedElementsButton;
		internal event EnabledHandler OnEnabledChangedRepairButton;
		internal event StringReturnEventHandler OnSetStatusText;

		/// <summary>
		/// Fixed at construction; IsRuning combines it with the running state, so repair and
		/// register-anew stay disabled on a machine without Outlook.
		/// </summary>
		private readonly bool _isinstalled;
		/// <summary>
		/// True only while SetSettings writes to the controls, so that changes made by code are not
		/// reported as user changes.
		/// </summary>
		private bool _loading;
		/// <summary>
		/// Null until SetSettings runs, and btnBlocked_Click does nothing while it is null.
		/// </summary>
		private OLKSecurityDatas _secdatas;
		private string _appname;

		private readonly Label lblHeader = new Label();
		// Security level: Low = 1, Middle = 2, High = 3, VeryHigh = 4 (the registry's Level value).
		private readonly RadioButton[] rbLevel = new RadioButton[4];
		private readonly CheckBox ckbDontTrustInstalledFiles = new CheckBox();
		private readonly CheckBox ckbAccessVBOM = new CheckBox();
		private readonly CheckBox ckbMinToTray = new CheckBox();
		private readonly CheckBox ckbOptions = new CheckBox();
		private readonly CheckBox ckbToolbars = new CheckBox();
		private readonly CheckBox ckbSavedEMail = new CheckBox();
		private readonly CheckBox ckbOlkGroin = new CheckBox();
		private readonly CheckBox ckbFactorySettings = new CheckBox();
		private readonly CheckBox ckbDelUserSettings = new CheckBox();
		private readonly Button btnBlocked = new Button();
		private readonly Button btnSecureStandard = new Button();
		private readonly Button btnRegisterNew = new Button();
		private readonly Button btnRepair = new Button();

		internal Cleaning(bool isInstalled)
		{
			_isinstalled = isInstalled;
			FlowLayoutPanel panel = new FlowLayoutPanel();
			panel.Dock = DockStyle.Fill;
			panel.FlowDirection = FlowDirection.TopDown;
			panel.AutoScroll = true;
			lblHeader.AutoSize = true;
			panel.Controls.Add(lblHeader);
			string[] levels = { "Low", "Middle", "High", "Very high" };
			for (int i = 0; i < rbLevel.Length; i++)
			{
				rbLevel[i] = new RadioButton();
				rbLevel[i].Text = levels[i];
				// The Tag is the index plus one as a byte, e.g. index 2 ("High") carries 3.
				// rbLevel_CheckedChanged unboxes it as a byte, so it must stay a byte.
				rbLevel[i].Tag = (byte)(i + 1);
				rbLevel[i].CheckedChanged += new EventHandler(rbLevel_CheckedChanged);
				panel.Controls.Add(rbLevel[i]);
			}
			AddCheckBox(panel, ckbDontTrustInstalledFiles, "Don't trust installed add-ins and templates");
			AddCheckBox(panel, ckbAccessVBOM, "Trust access to the VBA project");
			AddCheckBox(panel, ckbMinToTray, "Minimize to the tray");
			// Each box forwards its new state only for user changes, because _loading is checked
			// first.
			ckbDontTrustInstalledFiles.CheckedChanged += delegate { if (!_loading && OnChangeDontTrustInstalledFiles != null) OnChangeDontTrustInstalledFiles(ckbDontTrustInstalledFiles.Checked); };
			ckbAccessVBOM.CheckedChanged += delegate { if (!_loading && OnChangeAccessVBOM != null) OnChangeAccessVBOM(ckbAccessVBOM.Checked); };
			ckbMinToTray.CheckedChanged += delegate { if (!_loading && OnMinToTray != null) OnMinToTray(ckbMinToTray.Checked); };
			AddButton(panel, btnBlocked, "Reset disabled elements", new EventHandler(btnBlocked_Click));
			AddButton(panel, btnSecureStandard, "Standard security", new EventHandler(btnSecureStandard_Click));
			AddCheckBox(panel, ckbDelUserSettings, "Delete the user settings");
			AddButton(panel, btnRegisterNew, "Register anew", new EventHandler(btnRegisterNew_Click));
			AddCheckBox(panel, ckbOptions, "Options");
			AddCheckBox(panel, ckbToolbars, "Toolbars");
			AddCheckBox(panel, ckbSavedEMail, "Saved e-mail settings");
			AddCheckBox(panel, ckbOlkGroin, "Outlook bar");
			AddCheckBox(panel, ckbFactorySettings, "Factory settings");
			AddButton(panel, btnRepair, "Repair", new EventHandler(btnRepair_Click));
			Controls.Add(panel);
			// Nothing can be changed while Outlook is not installed.
			panel.Enabled = isInstalled;
			// The reset button stays off until SetSettings finds something to reset.
			btnBlocked.Enabled = false;
			// Handlers must be attached before Load fires, or this first request for settings is
			// lost.
			Load += delegate { if (OnLoadSettings != null) OnLoadSettings(this, EventArgs.Empty); };
		}

		private static void AddCheckBox(Control parent, CheckBox ckb, string text)
		{
			ckb.Text = text;
			ckb.AutoSize = true;
			parent.Controls.Add(ckb);
		}

		private static void AddButton(Control parent, Button btn, string text, EventHandler click)
		{
			btn.Text = text;
			btn.AutoSize = true;
			btn.Click += click;
			parent.Controls.Add(btn);
		}

		internal string AppName
		{
			set
			{
				_appname = value;
				lblHeader.Text = value;
			}
		}

		/// <summary>
		/// While Outlook runs it must not be repaired or registered anew.
		/// </summary>
		internal bool IsRuning
		{
			set
			{
				// Installed and running gives false for both buttons, and not installed gives
				// false whatever the value. Only the repair state is reported by event; the
				// register-anew state is read through RegisterNewButtonEnabled.
				btnRepair.Enabled = _isinstalled && !value;
				btnRegisterNew.Enabled = _isinstalled && !value;
				if (OnEnabledChangedRepairButton != null)
					OnEnabledChangedRepairButton(btnRepair.Enabled);
			}
		}

		internal bool BlockedButtonEnabled { get { return btnBlocked.Enabled; } }
		internal bool RepairButtonEnabled { get { return btnRepair.Enabled; } }
		internal bool RegisterNewButtonEnabled { get { return btnRegisterNew.Enabled; } }
		internal bool StandardSecurityButtonEnabled { get { return btnSecureStandard.Enabled; } }

		/// <summary>
		/// Shows the settings read by AppProperties (raised on its reading thread).
		/// </summary>
		internal void SetSettings(OLKSecurityDatas secDatas)
		{
			if (InvokeRequired)
			{
				// BeginInvoke queues the call on the UI thread and returns at once, so the caller
				// goes on before the controls change.
				BeginInvoke(new OLKSecurityDataHandler(SetSettings), new object[] { secDatas });
				return;
			}
			// The snapshot is stored before the null check, so a null clears the data
			// btnBlocked_Click relies on, while the controls keep their old values.
			_secdatas = secDatas;
			if (secDatas == null)
				return;
			_loading = true;
			try
			{
				rbLevel[0].Enabled = secDatas.LowExist;
				rbLevel[1].Enabled = secDatas.MiddleExist;
				rbLevel[2].Enabled = secDatas.HighExist;
				rbLevel[3].Enabled = secDatas.VeryHighExist;
				// Setting Checked to true on an auto-check radio button unchecks its siblings in
				// the panel, so if several flags are true the last one set wins. The
				// CheckedChanged events this raises are ignored because _loading is set.
				rbLevel[0].Checked = secDatas.Low;
				rbLevel[1].Checked = secDatas.Middle;
				rbLevel[2].Checked = secDatas.High;
				rbLevel[3].Checked = secDatas.VeryHigh;
				ckbDontTrustInstalledFiles.Enabled = secDatas.DontTrustInstalledFilesExist;
				ckbDontTrustInstalledFiles.Checked = secDatas.DontTrustInstalledFiles;
				ckbAccessVBOM.Enabled = secDatas.AccessVBOMExist;
				ckbAccessVBOM.Checked = secDatas.AccessVBOM;
				// This box has no Exist flag, so it is never disabled here.
				ckbMinToTray.Checked = secDatas.MinToTray;
				// Enabled if any of the three counts is positive; e.g. 0, 2, 0 enables it, and 0,
				// 0, 0 disables it.
				btnBlocked.Enabled = secDatas.DisabledItems > 0 || secDatas.DocumentRecovery > 0 || secDatas.StartupItems > 0;
				if (OnEnabledChangedBlockedElementsButton != null)
					OnEnabledChangedBlockedElementsButton(btnBlocked.Enabled);
			}
			finally
			{
				_loading = false;
			}
		}

		private void rbLevel_CheckedChanged(object sender, EventArgs e)
		{
			RadioButton rb = (RadioButton)sender;
			// CheckedChanged fires for the button losing its check as well as for the one gaining
			// it. Testing rb.Checked sends exactly one event per selection, carrying the new
			// level.
			if (!_loading && rb.Checked && OnChangeSecurity != null)
				OnChangeSecurity((byte)rb.Tag);
		}

		internal void btnBlocked_Click(object sender, EventArgs e)
		{
			if (OnChangeDisabledElements == null || _secdatas == null)
				return;
			// Tells the handler which of the three kinds has entries, using the stored snapshot
			// rather than a fresh read. The button is disabled only when the handler returns true;
			// otherwise it stays enabled for another try.
			if (OnChangeDisabledElements(_secdatas.DisabledItems > 0, _secdatas.DocumentRecovery > 0, _secdatas.StartupItems > 0))
			{
				btnBlocked.Enabled = false;
				if (OnEnabledChangedBlockedElementsButton != null)
					OnEnabledChangedBlockedElementsButton(false);
			}
		}

		internal void btnSecureStandard_Click(object sender, EventArgs e)
		{
			// Short-circuit order: a reload is requested only when the reset handler exists and
			// reports success.
			if (OnSetSecurityStandard != null && OnSetSecurityStandard() && OnLoadSettings != null)
				OnLoadSettings(this, EventArgs.Empty);
		}

		internal void btnRegisterNew_Click(object sender, EventArgs e)
		{
			// Passes whether the user settings should be deleted, as the box stands at the moment
			// of the click.
			if (OnRegisterNew != null)
				OnRegisterNew(ckbDelUserSettings.Checked);
		}

		internal void btnRepair_Click(object sender, EventArgs e)
		{
			// The five flags follow the order of the check boxes on screen, from Options down to
			// Factory settings.
			if (OnRepair != null)
				OnRepair(ckbOptions.Checked, ckbToolbars.Checked, ckbSavedEMail.Checked, ckbOlkGroin.Checked, ckbFactorySettings.Checked);
		}
	}
}
