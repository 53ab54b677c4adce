/*
 * Shows a prompt offering to start the manager when a device connects, and stays hidden otherwise.
 * Load obtains the device, subscribes to its connect notifications and connects. Each Connected
 * message shows the prompt with the device name unless the service already runs, and anything else
 * hides it. A user close only hides the form so it keeps listening, while other close reasons stop
 * the service.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Evrefen.IDeviceLib;

namespace Evrefen.IDMLauncher
{
	using Evrefen.Common;
	using Evrefen.Controls.Forms;

	public class MainForm : FormGlass
	{

		#region Private Variables

		/// <summary>
		/// Null until MainForm_Load succeeds; its being set is what keeps the load setup from
		/// running twice.
		/// </summary>
		private Device _device;

		private System.ComponentModel.IContainer components;
		private Evrefen.Controls.Provider.FocusProvider focusProvider1;
		private Controls.GlassButton StartButton;
		private System.Windows.Forms.CheckBox DisableLauncherCheckBox;
		private System.Windows.Forms.Label DescriptionLabel;
		private Controls.GlassButton CancelButton;
		private Evrefen.Controls.Divider divider1;
		#endregion

		#region Construction

		public MainForm()
		{
			this.InitializeComponent();

			this.Load += new System.EventHandler(MainForm_Load);
			this.FormClosing += MainForm_FormClosing;
			this.SetVisibilty(false);
		}
		#endregion

		#region Methods

		#region Events

		private void MainForm_Load(object sender, EventArgs e)
		{
			// Mono raises Load again each time ShowInTaskbar recreates the handle; the setup runs once.
			if (this._device != null) return;
			try
			{
				this._device = Device.GetInstance(System.IO.Path.GetTempPath());
				this._device.Connected += new Evrefen.IDeviceLib.ConnectEventHandler(this.Device_Connect);
				this._device.Connect();
				this.SetVisibilty(false);
			}
			catch (Exception Ex)
			{
				// On failure the error is logged and the service is stopped through the closing
				// handler, yet the labels below are still set.
				Common.Trace.WriteLine(null, TraceLevel.Error, Ex);
				this.MainForm_FormClosing(sender, new FormClosingEventArgs(CloseReason.ApplicationExitCall, false));
			}
			StartButton.Text = Resources.Strings.Start;
			CancelButton.Text = Resources.Strings.Close;
			DescriptionLabel.Text = Resources.Strings.Description;
			DisableLauncherCheckBox.Text = Resources.Strings.DisableLauncher;
			this.Text = Resources.Strings.Title;
		}

		private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// A user close hides the form and cancels closing, so the process keeps waiting for
			// the next device.
			if (e.CloseReason == CloseReason.UserClosing)
			{
				this.SetVisibilty(false);
				e.Cancel = true;
			}
			else
			{
				// Any other reason, such as the ApplicationExitCall passed from load or the
				// disable box, stops the service.
				IDMLauncherService.Stop();
			}
		}

		private void Device_Connect(object sender, ConnectEventArgs args)
		{
			// The device raises its events on its own thread; the form is changed on its own.
			if (this.InvokeRequired) { this.BeginInvoke(new ConnectEventHandler(this.Device_Connect), sender, args); return; }
			if (args != null && args.Message == NotificationMessage.Connected)
			{
				this.DescriptionLabel.Text = string.Format(Resources.Strings.DescriptionDeviceDetail, this._device.DeviceName);
				// Visible only when the service is not already running; otherwise a connection
				// leaves the form hidden.
				this.SetVisibilty(!IDMLauncherService.IsRunning);

				GoogleAnalytics.EasyTracker.GetTracker().SendView(Tracking.AppName);
			}
			else
			{
				this.SetVisibilty(false);
			}
		}

		private void CancelButton_Click(object sender, EventArgs e)
		{
			this.SetVisibilty(false);
			try
			{
				GoogleAnalytics.EasyTracker.GetTracker().SendEvent(Tracking.AppName, "CancelButton_Click", null, 0);
			}
			catch
			{
			}
		}

		private void StartButton_Click(object sender, EventArgs e)
		{
			// The manager is started only if the device is still connected at click time; the form
			// hides either way.
			if (this._device != null && this._device.IsConnected)
			{
				IDMLauncherService.StartIDeviceManager();
			}
			this.SetVisibilty(false);
			try
			{
				GoogleAnalytics.EasyTracker.GetTracker().SendEvent(Tracking.AppName, "StartButton_Click", null, 0);
			}
			catch
			{
			}

		}
		#endregion

		#region Private

		/// <summary>
		/// Visibility, opacity, taskbar entry and top-most state switch together, so a hidden form
		/// leaves no taskbar button.
		/// </summary>
		private void SetVisibilty(Boolean visible)
		{
			this.Visible = visible;
			this.Opacity = visible ? 100 : 0;
			this.ShowInTaskbar = visible;
			this.TopMost = visible;
		}

		private void DisableLauncherCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// Unchecking does nothing; checking uninstalls the service, stops it through the
			// closing handler and closes the form.
			if (this.DisableLauncherCheckBox.Checked)
			{
				IDMLauncherService.Uninstall();
				try
				{
					GoogleAnalytics.EasyTracker.GetTracker().SendEvent(Tracking.AppName, "Disable launcher", null, 0);
				}
				catch
				{
				}
				this.MainForm_FormClosing(sender, new FormClosingEventArgs(CloseReason.ApplicationExitCall, false));
				this.Close();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
				this.components.Dispose();
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// The designer texts set here are replaced by localized resource strings in MainForm_Load.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.focusProvider1 = new Evrefen.Controls.Provider.FocusProvider(this.components);
			this.StartButton = new Evrefen.Controls.GlassButton();
			this.DisableLauncherCheckBox = new System.Windows.Forms.CheckBox();
			this.DescriptionLabel = new System.Windows.Forms.Label();
			this.CancelButton = new Evrefen.Controls.GlassButton();
			this.divider1 = new Evrefen.Controls.Divider();
			this.SuspendLayout();

			
			// StartButton
			this.StartButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.StartButton.Location = new System.Drawing.Point(254, 90);
			this.StartButton.Name = "StartButton";
			this.StartButton.Size = new System.Drawing.Size(87, 23);
			this.StartButton.TabIndex = 14;
			this.StartButton.Text = "Start";
			this.StartButton.Click += new System.EventHandler(this.StartButton_Click);
			// DisableLauncherCheckBox
			this.DisableLauncherCheckBox.AutoSize = true;
			this.DisableLauncherCheckBox.ForeColor = System.Drawing.Color.White;
			this.DisableLauncherCheckBox.Location = new System.Drawing.Point(15, 92);
			this.DisableLauncherCheckBox.Name = "DisableLauncherCheckBox";
			this.DisableLauncherCheckBox.Size = new System.Drawing.Size(139, 17);
			this.DisableLauncherCheckBox.TabIndex = 13;
			this.DisableLauncherCheckBox.Text = "Never show this dialog?";
			this.DisableLauncherCheckBox.UseVisualStyleBackColor = true;
			this.DisableLauncherCheckBox.CheckedChanged += new System.EventHandler(this.DisableLauncherCheckBox_CheckedChanged);
			// DescriptionLabel
			this.DescriptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.DescriptionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.DescriptionLabel.ForeColor = System.Drawing.Color.White;
			this.DescriptionLabel.Location = new System.Drawing.Point(12, 26);
			this.DescriptionLabel.Name = "DescriptionLabel";
			this.DescriptionLabel.Size = new System.Drawing.Size(432, 46);
			this.DescriptionLabel.TabIndex = 10;
			this.DescriptionLabel.Text = "The connection to the iPhone/iPod is now available. Do you want to start the iPh" +
	"one Explorer?";
			this.DescriptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// CancelButton
			this.CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelButton.Location = new System.Drawing.Point(357, 90);
			this.CancelButton.Name = "CancelButton";
			this.CancelButton.Size = new System.Drawing.Size(87, 23);
			this.CancelButton.TabIndex = 15;
			this.CancelButton.Text = "Close";
			this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
			
			// divider1
			this.divider1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.divider1.DirectionX = Evrefen.Controls.Direction.Positive;
			this.divider1.Location = new System.Drawing.Point(15, 75);
			this.divider1.Name = "divider1";
			this.divider1.PointColor = System.Drawing.Color.DarkGray;
			this.divider1.PointSize = new System.Drawing.Size(3, 3);
			this.divider1.ShadowColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(83)))), ((int)(((byte)(83)))));
			this.divider1.ShadowSize = new System.Drawing.Size(5, 5);
			this.divider1.Size = new System.Drawing.Size(429, 15);
			this.divider1.SpacingSize = new System.Drawing.Size(2, 2);
			this.divider1.TabIndex = 17;
			// MainForm
			this.AcceptButton = this.StartButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(461, 129);
			this.Controls.Add(this.CancelButton);
			this.Controls.Add(this.StartButton);
			this.Controls.Add(this.DisableLauncherCheckBox);
			this.Controls.Add(this.DescriptionLabel);
			this.Controls.Add(this.divider1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MainForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "iDevice Manager Launcher";
			this.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#endregion

		#endregion

	}
}
