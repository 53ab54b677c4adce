/*
 * Shows one device's details in a themed task box: its name, capacity, versions, serial and model
 * numbers, firmware, phone number, baseband and camera, plus a pie chart of used against free
 * storage. The host calls Set with a frame and a device. Set moves to the UI thread, subscribes
 * once to the frame's language and connect events, stores the device and runs SetCultureTexts.
 * That method writes the captions and, when a device is stored, calls SetDeviceInfo to fill the
 * values. A non-connect notification clears the values and restores the default picture but leaves
 * the stored device in place, so a later language change fills the panel again from it.
 */
using Evrefen.IDeviceLib;

namespace Evrefen.IDeviceManager.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;
    using Evrefen.Common;
    using Evrefen.Controls.ThemedControls;
    using IDeviceManager.Resources;

    /// <summary>
    /// Represents a DeviceInfoControl.
    /// </summary>
    public partial class DeviceInfoControl : UserControl
    {
        /// <summary>
        /// Holds a default iPhone image.
        /// </summary>
        private Stream _deviceDefaultImageStream;

        /// <summary>
        /// The parent Frame.
        /// </summary>
        private Frame _frame;

        /// <summary>
        /// Current device info.
        /// </summary>
        private IDeviceLib.Device _deviceInfo;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceInfoControl"/> class.
        /// </summary>
        public DeviceInfoControl()
        {
            // Must run first, because every control field used below is null until
            // InitializeComponent creates it.
            this.InitializeComponent();

            // A transparent background lets the task box body show behind the pie.
            this.DeviceCapacityPieProgress.BackColor = Color.Transparent;
            this.DeviceInfoTaskBox.IsCollapsible = false;

            // The designer placeholder texts are cleared so nothing is shown until a device is
            // set.
            this.CapacityFreeValueLabel.Text = null;
            this.CapacityUsedValueLabel.Text = null;

            // ResizePie reads _frame, which stays null until Set supplies one, so any resize
            // before that picks the larger pie size.
            this.Resize += (sender, args) => { this.ResizePie(); };

            // Shows a placeholder picture before any device arrives, which also caches the
            // resource stream for later resets.
            this.SetDefaultDeviceImage();
            // Fills the captions in the current interface language before any device is set.
            this.SetCultureTexts(null, null);
        }

        /// <summary>
        /// Sets the device info.
        /// </summary>
        /// <param name="frame">The parent frame.</param>
        /// <param name="deviceInfo">The device info.</param>
        public void Set(Frame frame, IDeviceLib.Device deviceInfo)
        {
            // Device data may arrive from a non-UI thread; controls may only be touched on the
            // thread that created them, so the call is marshalled and repeated there.
            if (this.InvokeRequired)
            {
                // Invoke is synchronous, so the calling thread waits until the UI-thread run of
                // Set has finished. That nested call sees InvokeRequired as false and runs the
                // body.
                this.Invoke(new Action<Frame, IDeviceLib.Device>(this.Set), frame, deviceInfo);

                // Stops the original, off-UI-thread call from running the body a second time.
                return;
            }

            // Subscribes to the frame only on the first non-null frame, so repeated calls do not
            // add duplicate handlers; a later, different frame is ignored.
            if (_frame == null && frame != null)
            {
                _frame = frame;
                _frame.CultureChanged += this.SetCultureTexts;
                // The connect and disconnect events go to the same handler, which tells them apart
                // by the message in the event arguments.
                _frame.IPhoneConnected += this.DeviceConnectChanged;
                _frame.IPhoneDisconnected += this.DeviceConnectChanged;
            }

            // Passing null stores null, so SetCultureTexts then updates only the captions and
            // leaves the value labels with whatever they showed before.
            _deviceInfo = deviceInfo;
            // Labels are refreshed first, and SetCultureTexts then fills in the device fields, so
            // one path serves both a new device and a language change.
            this.SetCultureTexts(null, null);
        }

        /// <summary>
        /// Sets the device info.
        /// </summary>
        private void SetDeviceInfo()
        {
            // Nothing to show until Set has supplied a device.
            if (_deviceInfo == null)
            {
                return;
            }

            // The phone number and baseband rows are shown only when a phone number is present,
            // and are hidden together.
            var isPhoneNumberEmpty = _deviceInfo.PhoneNumber.IsNullOrTrimmedEmpty();

            this.PhoneNumberLabel.Visible = !isPhoneNumberEmpty;
            this.BasebandLabel.Visible = !isPhoneNumberEmpty;
            this.PhoneNumberValueLabel.Visible = !isPhoneNumberEmpty;
            this.BasebandValueLabel.Visible = !isPhoneNumberEmpty;

            // Replaces the default picture; the default comes back only through
            // DeviceConnectChanged.
            this.DeviceImageBox.Image = _deviceInfo.Image;
            // Decides once whether both pie values must be scaled down to fit into int.
            var moreThanMax = _deviceInfo.TotalCapacity > int.MaxValue;
            // Replaces the designer's header text with the product type's string form.
            this.DeviceInfoTaskBox.HeaderText = _deviceInfo.ProductType.ToString();
            this.NameValueLabel.Text = _deviceInfo.DeviceName;
            this.CapacityValueLabel.Text = Format.FileSize(_deviceInfo.TotalCapacity);
            this.IOSVersionValueLabel.Text = _deviceInfo.ProductVersion.ToString();
            this.BuildVersionValueLabel.Text = _deviceInfo.ProductBuildVersion;
            this.ModelNumberValueLabel.Text = _deviceInfo.ModelNumber;
            this.PhoneNumberValueLabel.Text = _deviceInfo.PhoneNumber;
            this.SerialValueLabel.Text = _deviceInfo.SerialNumber;
            this.BasebandValueLabel.Text = _deviceInfo.BasebandVersion;
            this.FirmwareValueLabel.Text = _deviceInfo.Firmware;
            // Yes and No come from the localized strings, so they follow a language change because
            // SetCultureTexts reruns this method.
            this.CameraValueLabel.Text = _deviceInfo.HasCamera ? Strings.Yes : Strings.No;

            // Minimum, then Maximum, then Value are assigned in that order, so the value is set
            // only after its range is in place.
            this.DeviceCapacityPieProgress.Minimum = 0;
            // The pie's Maximum and Value are int, so a total above int.MaxValue bytes (about 2
            // GB) is scaled to units of 1,000,000 bytes; e.g. 64,000,000,000 bytes becomes 64,000.
            // Both values use the same scale so the used share stays right.
            this.DeviceCapacityPieProgress.Maximum = moreThanMax
                ? Convert.ToInt32(_deviceInfo.TotalCapacity / 1000000UL)
                : Convert.ToInt32(_deviceInfo.TotalCapacity);
            // Used space is TotalCapacity minus FreeCapacity, scaled the same way as Maximum; if
            // FreeCapacity ever exceeded TotalCapacity the unsigned subtraction would wrap and
            // Convert.ToInt32 would throw.
            this.DeviceCapacityPieProgress.Value = moreThanMax
                ? Convert.ToInt32((_deviceInfo.TotalCapacity - _deviceInfo.FreeCapacity) / 1000000UL)
                : Convert.ToInt32(_deviceInfo.TotalCapacity - _deviceInfo.FreeCapacity);
            // The pie captions use unscaled byte counts. For example, a total of 64,000,000,000
            // and free space of 16,000,000,000 give slice values of 48,000 of 64,000 (75 % used),
            // while the text shows the full used size. A total of 2,000,000,000 is under
            // int.MaxValue (2,147,483,647) and is passed unscaled.
            this.DeviceCapacityPieProgress.MaximumText = Strings.Free.FormatPlaceHolders(_deviceInfo.FreeCapacityFormated);
            this.DeviceCapacityPieProgress.ValueText = Strings.Used.FormatPlaceHolders(Format.FileSize(_deviceInfo.TotalCapacity - _deviceInfo.FreeCapacity));
            // Without this flag the MaximumText and ValueText set just above are not drawn on the
            // pie.
            this.DeviceCapacityPieProgress.ShowText = true;
            // The used and free labels below the caption repeat the same Used and Free strings
            // given to the pie.
            this.CapacityUsedValueLabel.Text = Strings.Used.FormatPlaceHolders(Format.FileSize(_deviceInfo.TotalCapacity - _deviceInfo.FreeCapacity));
            this.CapacityFreeValueLabel.Text = Strings.Free.FormatPlaceHolders(_deviceInfo.FreeCapacityFormated);
        }

        /// <summary>
        /// Resizes the pie.
        /// </summary>
        private void ResizePie()
        {
            // Windows shorter than 768 pixels get a smaller pie; without a frame or form the
            // larger size is used.
            if (_frame != null && _frame.Form != null && _frame.Form.Height < 768)
            {
                // For example, a form height of 700 gives 130x100 and a height of 800 gives
                // 178x130. The first resize replaces the designer's 178x136.
                this.DeviceCapacityPieProgress.Size = new Size(130, 100);
                // Dock is set to Bottom in both branches, so the pie stays at the bottom edge
                // whatever size it gets.
                this.DeviceCapacityPieProgress.Dock = DockStyle.Bottom;
            }
            else
            {
                this.DeviceCapacityPieProgress.Size = new Size(178, 130);
                this.DeviceCapacityPieProgress.Dock = DockStyle.Bottom;
            }
        }

        /// <summary>
        /// Handles the device connect changed event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The arguments.</param>
        private void DeviceConnectChanged(object sender, ConnectEventArgs args)
        {
            // Connect events may be raised off the UI thread, so the handler reruns itself on the
            // UI thread before touching any label.
            if (this.InvokeRequired)
            {
                // Like Set, this waits for the UI-thread run to finish, and that nested run then
                // sees InvokeRequired as false.
                this.Invoke(new Action<object, ConnectEventArgs>(this.DeviceConnectChanged), sender, args);

                return;
            }

            // Attaching needs no work here, since fresh data arrives through Set; only a
            // non-attach message clears the panel.
            if (args.Message == NotificationMessage.Connected)
            {
                return;
            }

            // Only the value texts are cleared. The phone number and baseband rows keep the
            // visibility last set by SetDeviceInfo, and the stored device is kept.
            this.NameValueLabel.Text = null;
            this.CapacityValueLabel.Text = null;
            this.IOSVersionValueLabel.Text = null;
            this.BuildVersionValueLabel.Text = null;
            this.ModelNumberValueLabel.Text = null;
            this.SerialValueLabel.Text = null;
            this.FirmwareValueLabel.Text = null;
            this.PhoneNumberValueLabel.Text = null;
            this.BasebandValueLabel.Text = null;
            this.CameraValueLabel.Text = null;
            this.CapacityUsedValueLabel.Text = null;
            this.CapacityFreeValueLabel.Text = null;
            this.DeviceCapacityPieProgress.Minimum = 0;
            // Maximum is set to 1 rather than 0 so the pie keeps a non-empty range while showing
            // nothing used.
            this.DeviceCapacityPieProgress.Maximum = 1;
            // Value is assigned after Maximum, so 0 of 1 shows an empty pie.
            this.DeviceCapacityPieProgress.Value = 0;

            // Puts the placeholder picture back in place of the disconnected device's image.
            this.SetDefaultDeviceImage();
        }

        /// <summary>
        /// Sets all localized texts.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void SetCultureTexts(object sender, EventArgs e)
        {
            // Every caption is the localized word followed by a colon. Each is read from Strings
            // on every call, so a CultureChanged event picks up the new language.
            this.NameLabel.Text = "{0}:".FormatPlaceHolders(Strings.Name);
            this.CapacityLabel.Text = "{0}:".FormatPlaceHolders(Strings.Capacity);
            // The second capacity caption, near the pie, uses the same text as the one in the
            // details list.
            this.CapacityDetailsLabel.Text = "{0}:".FormatPlaceHolders(Strings.Capacity);
            this.IOSVersionLabel.Text = "{0}:".FormatPlaceHolders(Strings.iOSVersion);
            this.BuildVersionLabel.Text = "{0}:".FormatPlaceHolders(Strings.BuildVersion);
            this.ModelNumberLabel.Text = "{0}:".FormatPlaceHolders(Strings.ModelNumber);
            this.SerialLabel.Text = "{0}:".FormatPlaceHolders(Strings.SerialNumber);
            this.FirmwareLabel.Text = "{0}:".FormatPlaceHolders(Strings.Firmware);
            this.PhoneNumberLabel.Text = "{0}:".FormatPlaceHolders(Strings.PhoneNumber);
            this.BasebandLabel.Text = "{0}:".FormatPlaceHolders(Strings.Baseband);
            this.CameraLabel.Text = "{0}:".FormatPlaceHolders(Strings.Camera);

            // With no device yet, only the captions are translated and the value fields stay
            // empty.
            if (_deviceInfo == null)
            {
                return;
            }

            // These pie texts are set again inside SetDeviceInfo; the null checks here never take
            // effect because of the return above.
            this.DeviceCapacityPieProgress.MaximumText = Strings.Free.FormatPlaceHolders(_deviceInfo == null ? "0" : _deviceInfo.FreeCapacityFormated);
            this.DeviceCapacityPieProgress.ValueText = Strings.Used.FormatPlaceHolders(_deviceInfo == null ? "0" : Format.FileSize(_deviceInfo.TotalCapacity - _deviceInfo.FreeCapacity));
            // Runs last and rewrites the pie texts along with every value field.
            this.SetDeviceInfo();
        }

        /// <summary>
        /// Sets a default iPhone image box image.
        /// </summary>
        private void SetDefaultDeviceImage()
        {
            // The resource stream is opened once and kept for every later reset to the default
            // image.
            if (_deviceDefaultImageStream == null)
            {
                // Looks the image up by its manifest name in the assembly that defines FileSystem.
                // If no resource has that name, the call returns null and the fallback below is
                // used.
                _deviceDefaultImageStream = Assembly.GetAssembly(typeof(FileSystem)).GetManifestResourceStream("Evrefen.IDeviceLib.Resources.iPhoneXS.png");
            }

            // If the resource is absent, a 1x1 bitmap is used so the picture box never holds a
            // stale device image.
            this.DeviceImageBox.Image = _deviceDefaultImageStream == null ? new Bitmap(1, 1) : (Image)new Bitmap(_deviceDefaultImageStream);
        }
    }

    /// <content>
    /// Part of <see cref="DeviceInfoControl"/>.
    /// </content>
    public partial class DeviceInfoControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Every control declared here is added to DeviceInfoTaskBox, which is the only direct
        /// child of this control.
        /// </summary>
        private Evrefen.Controls.ThemedControls.Taskbox DeviceInfoTaskBox;
        private System.Windows.Forms.PictureBox DeviceImageBox;
        private Evrefen.Controls.ChartControls.Pie.PieProgress DeviceCapacityPieProgress;
        private System.Windows.Forms.Label PhoneNumberLabel;
        private System.Windows.Forms.Label ModelNumberLabel;
        private System.Windows.Forms.Label IOSVersionLabel;
        private System.Windows.Forms.Label CapacityLabel;
        private System.Windows.Forms.Label NameLabel;
        private System.Windows.Forms.Label PhoneNumberValueLabel;
        private System.Windows.Forms.Label ModelNumberValueLabel;
        private System.Windows.Forms.Label IOSVersionValueLabel;
        private System.Windows.Forms.Label CapacityValueLabel;
        private System.Windows.Forms.Label NameValueLabel;
        private System.Windows.Forms.Label BasebandValueLabel;
        private System.Windows.Forms.Label SerialValueLabel;
        private System.Windows.Forms.Label BasebandLabel;
        private System.Windows.Forms.Label SerialLabel;
        private System.Windows.Forms.Label FirmwareValueLabel;
        private System.Windows.Forms.Label FirmwareLabel;
        private System.Windows.Forms.Label BuildVersionValueLabel;
        private System.Windows.Forms.Label BuildVersionLabel;
        private System.Windows.Forms.Label CapacityFreeValueLabel;
        private System.Windows.Forms.Label CapacityUsedValueLabel;
        private System.Windows.Forms.Label CapacityDetailsLabel;
        private System.Windows.Forms.Label CameraValueLabel;
        private System.Windows.Forms.Label CameraLabel;

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.Control"/> and its child controls and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so this branch does nothing unless
            // other code sets it.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            // The base call disposes the child controls, including the task box and everything
            // inside it.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeviceInfoControl));
            this.DeviceInfoTaskBox = new Evrefen.Controls.ThemedControls.Taskbox();
            this.CameraValueLabel = new System.Windows.Forms.Label();
            this.CameraLabel = new System.Windows.Forms.Label();
            this.CapacityFreeValueLabel = new System.Windows.Forms.Label();
            this.CapacityUsedValueLabel = new System.Windows.Forms.Label();
            this.CapacityDetailsLabel = new System.Windows.Forms.Label();
            this.BuildVersionValueLabel = new System.Windows.Forms.Label();
            this.BuildVersionLabel = new System.Windows.Forms.Label();
            this.FirmwareValueLabel = new System.Windows.Forms.Label();
            this.FirmwareLabel = new System.Windows.Forms.Label();
            this.BasebandValueLabel = new System.Windows.Forms.Label();
            this.SerialValueLabel = new System.Windows.Forms.Label();
            this.BasebandLabel = new System.Windows.Forms.Label();
            this.SerialLabel = new System.Windows.Forms.Label();
            this.PhoneNumberValueLabel = new System.Windows.Forms.Label();
            this.ModelNumberValueLabel = new System.Windows.Forms.Label();
            this.IOSVersionValueLabel = new System.Windows.Forms.Label();
            this.CapacityValueLabel = new System.Windows.Forms.Label();
            this.NameValueLabel = new System.Windows.Forms.Label();
            this.PhoneNumberLabel = new System.Windows.Forms.Label();
            this.ModelNumberLabel = new System.Windows.Forms.Label();
            this.IOSVersionLabel = new System.Windows.Forms.Label();
            this.CapacityLabel = new System.Windows.Forms.Label();
            this.NameLabel = new System.Windows.Forms.Label();
            this.DeviceCapacityPieProgress = new Evrefen.Controls.ChartControls.Pie.PieProgress();
            this.DeviceImageBox = new System.Windows.Forms.PictureBox();
            this.DeviceInfoTaskBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DeviceImageBox)).BeginInit();
            this.SuspendLayout();
            // 
            // DeviceInfoTaskBox
            // 
            this.DeviceInfoTaskBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DeviceInfoTaskBox.BackColor = System.Drawing.Color.Transparent;
            this.DeviceInfoTaskBox.Controls.Add(this.CameraValueLabel);
            this.DeviceInfoTaskBox.Controls.Add(this.CameraLabel);
            this.DeviceInfoTaskBox.Controls.Add(this.CapacityFreeValueLabel);
            this.DeviceInfoTaskBox.Controls.Add(this.CapacityUsedValueLabel);
            this.DeviceInfoTaskBox.Controls.Add(this.CapacityDetailsLabel);
            this.DeviceInfoTaskBox.Controls.Add(this.BuildVersionValueLabel);
            this.DeviceInfoTaskBox.Controls.Add(this.BuildVersionLabel);
            this.DeviceInfoTaskBox.Controls.Add(this.FirmwareValueLabel);
            this.DeviceInfoTaskBox.Controls.Add(this.FirmwareLabel);
            this.DeviceInfoTaskBox.Controls.Add(this.BasebandValueLabel);
            this.DeviceInfoTaskBox.Controls.Add(this.SerialValueLabel);
            this.DeviceInfoTaskBox.Controls.Add(this.BasebandLabel);
            this.DeviceInfoTaskBox.Controls.Add(this.SerialLabel);
            this.DeviceInfoTaskBox.Controls.Add(this.PhoneNumberValueLabel);
            this.DeviceInfoTaskBox.Controls.Add(this.ModelNumberValueLabel);
            this.DeviceInfoTaskBox.Controls.Add(this.IOSVersionValueLabel);
            this.DeviceInfoTaskBox.Controls.Add(this.CapacityValueLabel);
            this.DeviceInfoTaskBox.Controls.Add(this.NameValueLabel);
            this.DeviceInfoTaskBox.Controls.Add(this.PhoneNumberLabel);
            this.DeviceInfoTaskBox.Controls.Add(this.ModelNumberLabel);
            this.DeviceInfoTaskBox.Controls.Add(this.IOSVersionLabel);
            this.DeviceInfoTaskBox.Controls.Add(this.CapacityLabel);
            this.DeviceInfoTaskBox.Controls.Add(this.NameLabel);
            this.DeviceInfoTaskBox.Controls.Add(this.DeviceCapacityPieProgress);
            this.DeviceInfoTaskBox.Controls.Add(this.DeviceImageBox);
            this.DeviceInfoTaskBox.DisableOnCollapse = false;
            this.DeviceInfoTaskBox.HeaderText = "iDevice";
            this.DeviceInfoTaskBox.Location = new System.Drawing.Point(4, -13);
            this.DeviceInfoTaskBox.Name = "DeviceInfoTaskBox";
            this.DeviceInfoTaskBox.Padding = new System.Windows.Forms.Padding(4, 44, 4, 4);
            this.DeviceInfoTaskBox.Size = new System.Drawing.Size(223, 633);
            this.DeviceInfoTaskBox.TabIndex = 0;
            this.DeviceInfoTaskBox.ThemeFormat.BodyColor = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(210)))), ((int)(((byte)(240)))));
            this.DeviceInfoTaskBox.ThemeFormat.BodyFont = new System.Drawing.Font("Tahoma", 8F);
            this.DeviceInfoTaskBox.ThemeFormat.BodyTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(93)))), ((int)(((byte)(198)))));
            this.DeviceInfoTaskBox.ThemeFormat.BorderColor = System.Drawing.Color.White;
            this.DeviceInfoTaskBox.ThemeFormat.ChevronDown = ((System.Drawing.Bitmap)(resources.GetObject("resource.ChevronDown")));
            this.DeviceInfoTaskBox.ThemeFormat.ChevronDownHighlight = ((System.Drawing.Bitmap)(resources.GetObject("resource.ChevronDownHighlight")));
            this.DeviceInfoTaskBox.ThemeFormat.ChevronUp = ((System.Drawing.Bitmap)(resources.GetObject("resource.ChevronUp")));
            this.DeviceInfoTaskBox.ThemeFormat.ChevronUpHighlight = ((System.Drawing.Bitmap)(resources.GetObject("resource.ChevronUpHighlight")));
            this.DeviceInfoTaskBox.ThemeFormat.HeaderFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.DeviceInfoTaskBox.ThemeFormat.HeaderTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(93)))), ((int)(((byte)(198)))));
            this.DeviceInfoTaskBox.ThemeFormat.HeaderTextHighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(66)))), ((int)(((byte)(142)))), ((int)(((byte)(255)))));
            this.DeviceInfoTaskBox.ThemeFormat.LeftHeaderColor = System.Drawing.Color.White;
            this.DeviceInfoTaskBox.ThemeFormat.RightHeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(210)))), ((int)(((byte)(240)))));
            // 
            // CameraValueLabel
            // 
            this.CameraValueLabel.AutoSize = true;
            this.CameraValueLabel.Location = new System.Drawing.Point(112, 329);
            this.CameraValueLabel.Name = "CameraValueLabel";
            this.CameraValueLabel.Size = new System.Drawing.Size(0, 13);
            this.CameraValueLabel.TabIndex = 39;
            // 
            // CameraLabel
            // 
            this.CameraLabel.AutoEllipsis = true;
            this.CameraLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CameraLabel.Location = new System.Drawing.Point(0, 329);
            this.CameraLabel.Name = "CameraLabel";
            this.CameraLabel.Size = new System.Drawing.Size(113, 17);
            this.CameraLabel.TabIndex = 38;
            this.CameraLabel.Text = "Camera:";
            this.CameraLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // CapacityFreeValueLabel
            // 
            this.CapacityFreeValueLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.CapacityFreeValueLabel.AutoSize = true;
            this.CapacityFreeValueLabel.Location = new System.Drawing.Point(90, 472);
            this.CapacityFreeValueLabel.Name = "CapacityFreeValueLabel";
            this.CapacityFreeValueLabel.Size = new System.Drawing.Size(25, 13);
            this.CapacityFreeValueLabel.TabIndex = 37;
            this.CapacityFreeValueLabel.Text = "free";
            // 
            // CapacityUsedValueLabel
            // 
            this.CapacityUsedValueLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.CapacityUsedValueLabel.AutoSize = true;
            this.CapacityUsedValueLabel.Location = new System.Drawing.Point(90, 452);
            this.CapacityUsedValueLabel.Name = "CapacityUsedValueLabel";
            this.CapacityUsedValueLabel.Size = new System.Drawing.Size(30, 13);
            this.CapacityUsedValueLabel.TabIndex = 36;
            this.CapacityUsedValueLabel.Text = "used";
            // 
            // CapacityDetailsLabel
            // 
            this.CapacityDetailsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.CapacityDetailsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CapacityDetailsLabel.Location = new System.Drawing.Point(10, 452);
            this.CapacityDetailsLabel.Name = "CapacityDetailsLabel";
            this.CapacityDetailsLabel.Size = new System.Drawing.Size(79, 17);
            this.CapacityDetailsLabel.TabIndex = 35;
            this.CapacityDetailsLabel.Text = "Capacity:";
            this.CapacityDetailsLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // BuildVersionValueLabel
            // 
            this.BuildVersionValueLabel.AutoSize = true;
            this.BuildVersionValueLabel.Location = new System.Drawing.Point(112, 269);
            this.BuildVersionValueLabel.Name = "BuildVersionValueLabel";
            this.BuildVersionValueLabel.Size = new System.Drawing.Size(0, 13);
            this.BuildVersionValueLabel.TabIndex = 34;
            // 
            // BuildVersionLabel
            // 
            this.BuildVersionLabel.AutoEllipsis = true;
            this.BuildVersionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BuildVersionLabel.Location = new System.Drawing.Point(0, 269);
            this.BuildVersionLabel.Name = "BuildVersionLabel";
            this.BuildVersionLabel.Size = new System.Drawing.Size(113, 17);
            this.BuildVersionLabel.TabIndex = 33;
            this.BuildVersionLabel.Text = "Build Version:";
            this.BuildVersionLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // FirmwareValueLabel
            // 
            this.FirmwareValueLabel.AutoSize = true;
            this.FirmwareValueLabel.Location = new System.Drawing.Point(112, 289);
            this.FirmwareValueLabel.Name = "FirmwareValueLabel";
            this.FirmwareValueLabel.Size = new System.Drawing.Size(0, 13);
            this.FirmwareValueLabel.TabIndex = 32;
            // 
            // FirmwareLabel
            // 
            this.FirmwareLabel.AutoEllipsis = true;
            this.FirmwareLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FirmwareLabel.Location = new System.Drawing.Point(0, 289);
            this.FirmwareLabel.Name = "FirmwareLabel";
            this.FirmwareLabel.Size = new System.Drawing.Size(113, 17);
            this.FirmwareLabel.TabIndex = 31;
            this.FirmwareLabel.Text = "Firmware:";
            this.FirmwareLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // BasebandValueLabel
            // 
            this.BasebandValueLabel.AutoSize = true;
            this.BasebandValueLabel.Location = new System.Drawing.Point(112, 369);
            this.BasebandValueLabel.Name = "BasebandValueLabel";
            this.BasebandValueLabel.Size = new System.Drawing.Size(0, 13);
            this.BasebandValueLabel.TabIndex = 28;
            // 
            // SerialValueLabel
            // 
            this.SerialValueLabel.AutoSize = true;
            this.SerialValueLabel.Location = new System.Drawing.Point(112, 249);
            this.SerialValueLabel.Name = "SerialValueLabel";
            this.SerialValueLabel.Size = new System.Drawing.Size(0, 13);
            this.SerialValueLabel.TabIndex = 27;
            // 
            // BasebandLabel
            // 
            this.BasebandLabel.AutoEllipsis = true;
            this.BasebandLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BasebandLabel.Location = new System.Drawing.Point(0, 369);
            this.BasebandLabel.Name = "BasebandLabel";
            this.BasebandLabel.Size = new System.Drawing.Size(113, 17);
            this.BasebandLabel.TabIndex = 26;
            this.BasebandLabel.Text = "Baseband:";
            this.BasebandLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // SerialLabel
            // 
            this.SerialLabel.AutoEllipsis = true;
            this.SerialLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SerialLabel.Location = new System.Drawing.Point(0, 249);
            this.SerialLabel.Name = "SerialLabel";
            this.SerialLabel.Size = new System.Drawing.Size(113, 17);
            this.SerialLabel.TabIndex = 25;
            this.SerialLabel.Text = "Serial Number:";
            this.SerialLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // PhoneNumberValueLabel
            // 
            this.PhoneNumberValueLabel.AutoSize = true;
            this.PhoneNumberValueLabel.Location = new System.Drawing.Point(112, 349);
            this.PhoneNumberValueLabel.Name = "PhoneNumberValueLabel";
            this.PhoneNumberValueLabel.Size = new System.Drawing.Size(0, 13);
            this.PhoneNumberValueLabel.TabIndex = 24;
            // 
            // ModelNumberValueLabel
            // 
            this.ModelNumberValueLabel.AutoSize = true;
            this.ModelNumberValueLabel.Location = new System.Drawing.Point(112, 309);
            this.ModelNumberValueLabel.Name = "ModelNumberValueLabel";
            this.ModelNumberValueLabel.Size = new System.Drawing.Size(0, 13);
            this.ModelNumberValueLabel.TabIndex = 23;
            // 
            // IOSVersionValueLabel
            // 
            this.IOSVersionValueLabel.AutoSize = true;
            this.IOSVersionValueLabel.Location = new System.Drawing.Point(112, 229);
            this.IOSVersionValueLabel.Name = "IOSVersionValueLabel";
            this.IOSVersionValueLabel.Size = new System.Drawing.Size(0, 13);
            this.IOSVersionValueLabel.TabIndex = 22;
            // 
            // CapacityValueLabel
            // 
            this.CapacityValueLabel.AutoSize = true;
            this.CapacityValueLabel.Location = new System.Drawing.Point(112, 209);
            this.CapacityValueLabel.Name = "CapacityValueLabel";
            this.CapacityValueLabel.Size = new System.Drawing.Size(0, 13);
            this.CapacityValueLabel.TabIndex = 21;
            // 
            // NameValueLabel
            // 
            this.NameValueLabel.AutoSize = true;
            this.NameValueLabel.Location = new System.Drawing.Point(112, 189);
            this.NameValueLabel.Name = "NameValueLabel";
            this.NameValueLabel.Size = new System.Drawing.Size(0, 13);
            this.NameValueLabel.TabIndex = 20;
            // 
            // PhoneNumberLabel
            // 
            this.PhoneNumberLabel.AutoEllipsis = true;
            this.PhoneNumberLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PhoneNumberLabel.Location = new System.Drawing.Point(0, 349);
            this.PhoneNumberLabel.Name = "PhoneNumberLabel";
            this.PhoneNumberLabel.Size = new System.Drawing.Size(113, 17);
            this.PhoneNumberLabel.TabIndex = 19;
            this.PhoneNumberLabel.Text = "Phone Number:";
            this.PhoneNumberLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ModelNumberLabel
            // 
            this.ModelNumberLabel.AutoEllipsis = true;
            this.ModelNumberLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ModelNumberLabel.Location = new System.Drawing.Point(0, 309);
            this.ModelNumberLabel.Name = "ModelNumberLabel";
            this.ModelNumberLabel.Size = new System.Drawing.Size(113, 17);
            this.ModelNumberLabel.TabIndex = 18;
            this.ModelNumberLabel.Text = "Model Number:";
            this.ModelNumberLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // IOSVersionLabel
            // 
            this.IOSVersionLabel.AutoEllipsis = true;
            this.IOSVersionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.IOSVersionLabel.Location = new System.Drawing.Point(0, 229);
            this.IOSVersionLabel.Name = "IOSVersionLabel";
            this.IOSVersionLabel.Size = new System.Drawing.Size(113, 17);
            this.IOSVersionLabel.TabIndex = 17;
            this.IOSVersionLabel.Text = "iOS Version:";
            this.IOSVersionLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // CapacityLabel
            // 
            this.CapacityLabel.AutoEllipsis = true;
            this.CapacityLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CapacityLabel.Location = new System.Drawing.Point(0, 209);
            this.CapacityLabel.Name = "CapacityLabel";
            this.CapacityLabel.Size = new System.Drawing.Size(113, 17);
            this.CapacityLabel.TabIndex = 16;
            this.CapacityLabel.Text = "Capacity:";
            this.CapacityLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // NameLabel
            // 
            this.NameLabel.AutoEllipsis = true;
            this.NameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NameLabel.Location = new System.Drawing.Point(0, 189);
            this.NameLabel.Name = "NameLabel";
            this.NameLabel.Size = new System.Drawing.Size(113, 17);
            this.NameLabel.TabIndex = 15;
            this.NameLabel.Text = "Name:";
            this.NameLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // DeviceCapacityPieProgress
            // 
            this.DeviceCapacityPieProgress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.DeviceCapacityPieProgress.AutoSizePie = true;
            this.DeviceCapacityPieProgress.FocusedItemStyle.EdgeBrightnessFactor = -0.3F;
            this.DeviceCapacityPieProgress.FocusedItemStyle.SurfaceAlphaTransparency = 1F;
            this.DeviceCapacityPieProgress.FocusedItemStyle.SurfaceBrightnessFactor = 0F;
            this.DeviceCapacityPieProgress.Inclination = 0.7F;
            this.DeviceCapacityPieProgress.ItemStyle.EdgeBrightnessFactor = 0.6F;
            this.DeviceCapacityPieProgress.ItemStyle.SurfaceAlphaTransparency = 0.93F;
            this.DeviceCapacityPieProgress.ItemStyle.SurfaceBrightnessFactor = 0F;
            this.DeviceCapacityPieProgress.Location = new System.Drawing.Point(23, 490);
            this.DeviceCapacityPieProgress.MaximumText = null;
            this.DeviceCapacityPieProgress.Name = "DeviceCapacityPieProgress";
            this.DeviceCapacityPieProgress.ProgressColor = System.Drawing.Color.DarkOrange;
            this.DeviceCapacityPieProgress.ProgressPostText = "";
            this.DeviceCapacityPieProgress.ProgressPreText = null;
            this.DeviceCapacityPieProgress.Radius = 89F;
            this.DeviceCapacityPieProgress.Rotation = 4.71F;
            this.DeviceCapacityPieProgress.Size = new System.Drawing.Size(178, 136);
            this.DeviceCapacityPieProgress.StartColor = System.Drawing.Color.LimeGreen;
            this.DeviceCapacityPieProgress.Style.AutoSizePie = true;
            this.DeviceCapacityPieProgress.Style.Inclination = 0.7F;
            this.DeviceCapacityPieProgress.Style.Radius = 89F;
            this.DeviceCapacityPieProgress.Style.Rotation = 4.71F;
            this.DeviceCapacityPieProgress.Style.ShowEdges = true;
            this.DeviceCapacityPieProgress.Style.ShowToolTips = true;
            this.DeviceCapacityPieProgress.Style.TextDisplayMode = Evrefen.Controls.ChartControls.Pie.PieChart.TextDisplayTypes.Both;
            this.DeviceCapacityPieProgress.Style.Thickness = 20F;
            this.DeviceCapacityPieProgress.TabIndex = 14;
            this.DeviceCapacityPieProgress.Text = "Capacity";
            this.DeviceCapacityPieProgress.TextDisplayMode = Evrefen.Controls.ChartControls.Pie.PieChart.TextDisplayTypes.Both;
            this.DeviceCapacityPieProgress.Thickness = 20F;
            this.DeviceCapacityPieProgress.ValueText = null;
            this.DeviceCapacityPieProgress.Dock = DockStyle.Bottom;
            // 
            // DeviceImageBox
            // 
            this.DeviceImageBox.Location = new System.Drawing.Point(47, 47);
            this.DeviceImageBox.Name = "DeviceImageBox";
            this.DeviceImageBox.Size = new System.Drawing.Size(128, 128);
            this.DeviceImageBox.TabIndex = 12;
            this.DeviceImageBox.TabStop = false;
            // 
            // DeviceInfoControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.DeviceInfoTaskBox);
            this.Name = "DeviceInfoControl";
            this.Size = new System.Drawing.Size(231, 625);
            this.DeviceInfoTaskBox.ResumeLayout(false);
            this.DeviceInfoTaskBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DeviceImageBox)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
