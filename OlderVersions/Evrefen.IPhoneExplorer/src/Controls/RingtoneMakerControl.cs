/*
 * Turns a local audio file, or a song copied from the phone's library, into a ringtone in four
 * on-screen steps. AnalysisFile(string) is the entry for both sources: it stores SourceFile, fills
 * ID3InfoControl and loads the player. The library path first downloads the song to the temp
 * folder and reaches the same method through AnalysisFileFinished. StartConvertingButton_Click
 * later reads SourceFile, the player's cut range and the edited tag fields, writes a temporary
 * file and passes it to CreateRingtone, whose callback CreateRingtone_Finished unlocks the
 * controls again. Device connection events and the analysis code decide whether the start button
 * is enabled.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text;
using System.Windows.Forms;
using ID3Lib;
using ID3Lib.ID3;
using Evrefen.Common;
using Evrefen.Controls;
using Evrefen.IPhoneExplorer.Resources;
using Evrefen.IPhoneLib;
using Evrefen.IPhoneLib.Data;
using Evrefen.Util;
using Trace = Evrefen.Common.Trace;
using WMPLib;

namespace Evrefen.IPhoneExplorer.Controls
{
    public class RingtoneMakerControl : RingtoneBaseControl
    {
        private System.ComponentModel.IContainer components;
        private Label DescriptionLabel;
        private OpenFileDialog SourceFileDialog;
        private Panel WarningPanel;
        private Label WarningDescriptionLabel;
        private PictureBox WarningPictureBox;
        private Panel ContainerPanel;
        private Divider divider1;
        private ID3InfoControl ID3InfoControl;
        private GlassButton StartConvertingButton;
        private Label AudioLengthLabel;
        private Label ITunesStartWarningLabel;
        private GlassButton LoadAudioFileButton;
        private GlassButton EditorFromIPhoneButton;
        private Label Step1Label;
        private Label Step2Label;
        private Label Step4Label;
        private Divider divider3;
        private Divider divider2;
        private GroupBox MediaPlayerGroup;
        private WMPlayerControl wmPlayerControl1;
        private Label Step3Label;
        private PictureBox MPEGInfoImage;

        /// <summary>
        /// Null until AnalysisFile(string) accepts a file, and assigned only after the file is
        /// confirmed to exist.
        /// </summary>
        private string SourceFile { get; set; }

        /// <summary>
        /// Raised only from the iPhone library button; choosing the library song is left to the
        /// subscribers.
        /// </summary>
        public event EventHandler LoadFromIPhoneLibrary;

        protected virtual void OnLoadFromIPhoneLibrary(EventArgs e)
        {
            // Copied to a local first so a handler removed between the null test and the call
            // cannot cause a call through null.
            var handler = LoadFromIPhoneLibrary;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Designer constructor: no frame events are subscribed and ID3InfoControl is not
        /// initialized with a frame.
        /// </summary>
        public RingtoneMakerControl()
        {
            InitializeComponent();
            // ListTypes needs one slot before the info control is used.
            ID3InfoControl.ListTypes = new ListType[1];
        }

        /// <summary>
        /// Unlike the designer constructor, this wires the info control to the frame and subscribes
        /// to culture and connection events; ListTypes must be set before Initialize.
        /// </summary>
        public RingtoneMakerControl(Frame frame)
            : base(frame, default(ListType))
        {
            InitializeComponent();
            ID3InfoControl.ListTypes = new ListType[1];
            ID3InfoControl.Initialize(frame);
            // Texts are refreshed on culture change and set once now so the designer defaults are
            // replaced.
            frame.CultureChanged += SetCultureTexts;
            // Only Connect is subscribed; IPhone_Connected still disables the button for any
            // message other than Connected.
            frame.IDevice.Connect += IPhone_Connected;
            SetCultureTexts(null, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// StartConvertingButton starts disabled and the iTunes warning label starts hidden; the
        /// connection, analysis and finish handlers switch them later. The other caption texts set
        /// here are overwritten by SetCultureTexts in the frame constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.DescriptionLabel = new Label();
            this.SourceFileDialog = new OpenFileDialog();
            this.WarningPanel = new Panel();
            this.WarningDescriptionLabel = new Label();
            this.WarningPictureBox = new PictureBox();
            this.ContainerPanel = new Panel();
            this.MPEGInfoImage = new PictureBox();
            this.Step3Label = new Label();
            this.MediaPlayerGroup = new GroupBox();
            this.wmPlayerControl1 = new WMPlayerControl();
            this.divider3 = new Divider();
            this.divider2 = new Divider();
            this.Step4Label = new Label();
            this.Step2Label = new Label();
            this.Step1Label = new Label();
            this.LoadAudioFileButton = new GlassButton();
            this.EditorFromIPhoneButton = new GlassButton();
            this.ITunesStartWarningLabel = new Label();
            this.AudioLengthLabel = new Label();
            this.StartConvertingButton = new GlassButton();
            this.ID3InfoControl = new ID3InfoControl();
            this.divider1 = new Divider();
            this.WarningPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WarningPictureBox)).BeginInit();
            this.ContainerPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MPEGInfoImage)).BeginInit();
            this.MediaPlayerGroup.SuspendLayout();
            this.SuspendLayout();
            //
            // DescriptionLabel
            //
            this.DescriptionLabel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right));
            this.DescriptionLabel.ForeColor = System.Drawing.Color.White;
            this.DescriptionLabel.Location = new System.Drawing.Point(5, 413);
            this.DescriptionLabel.Name = "DescriptionLabel";
            this.DescriptionLabel.Size = new System.Drawing.Size(223, 46);
            this.DescriptionLabel.TabIndex = 0;
            this.DescriptionLabel.Text = "Help text";
            //
            // WarningPanel
            //
            this.WarningPanel.BackColor = System.Drawing.Color.LightYellow;
            this.WarningPanel.Controls.Add(this.WarningDescriptionLabel);
            this.WarningPanel.Controls.Add(this.WarningPictureBox);
            this.WarningPanel.Cursor = Cursors.Default;
            this.WarningPanel.Dock = DockStyle.Top;
            this.WarningPanel.Location = new System.Drawing.Point(0, 0);
            this.WarningPanel.Name = "WarningPanel";
            this.WarningPanel.Size = new System.Drawing.Size(713, 52);
            this.WarningPanel.TabIndex = 10;
            //
            // WarningDescriptionLabel
            //
            this.WarningDescriptionLabel.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.WarningDescriptionLabel.AutoEllipsis = true;
            this.WarningDescriptionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.WarningDescriptionLabel.Location = new System.Drawing.Point(43, 2);
            this.WarningDescriptionLabel.Name = "WarningDescriptionLabel";
            this.WarningDescriptionLabel.Size = new System.Drawing.Size(667, 38);
            this.WarningDescriptionLabel.TabIndex = 1;
            this.WarningDescriptionLabel.Text = "Warning";
            //
            // WarningPictureBox
            //
            this.WarningPictureBox.Image = Properties.Resources.Warning_32;
            this.WarningPictureBox.Location = new System.Drawing.Point(6, 8);
            this.WarningPictureBox.Name = "WarningPictureBox";
            this.WarningPictureBox.Size = new System.Drawing.Size(31, 32);
            this.WarningPictureBox.TabIndex = 0;
            this.WarningPictureBox.TabStop = false;
            //
            // ContainerPanel
            //
            this.ContainerPanel.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.ContainerPanel.Controls.Add(this.MPEGInfoImage);
            this.ContainerPanel.Controls.Add(this.Step3Label);
            this.ContainerPanel.Controls.Add(this.MediaPlayerGroup);
            this.ContainerPanel.Controls.Add(this.divider3);
            this.ContainerPanel.Controls.Add(this.divider2);
            this.ContainerPanel.Controls.Add(this.Step4Label);
            this.ContainerPanel.Controls.Add(this.Step2Label);
            this.ContainerPanel.Controls.Add(this.Step1Label);
            this.ContainerPanel.Controls.Add(this.LoadAudioFileButton);
            this.ContainerPanel.Controls.Add(this.EditorFromIPhoneButton);
            this.ContainerPanel.Controls.Add(this.ITunesStartWarningLabel);
            this.ContainerPanel.Controls.Add(this.AudioLengthLabel);
            this.ContainerPanel.Controls.Add(this.StartConvertingButton);
            this.ContainerPanel.Controls.Add(this.ID3InfoControl);
            this.ContainerPanel.Controls.Add(this.divider1);
            this.ContainerPanel.Controls.Add(this.WarningPanel);
            this.ContainerPanel.Location = new System.Drawing.Point(4, 0);
            this.ContainerPanel.Name = "ContainerPanel";
            this.ContainerPanel.Size = new System.Drawing.Size(713, 459);
            this.ContainerPanel.TabIndex = 11;
            //
            // MPEGInfoImage
            //
            this.MPEGInfoImage.Image = Properties.Resources.info_icon_16;
            this.MPEGInfoImage.Location = new System.Drawing.Point(283, 176);
            this.MPEGInfoImage.Name = "MPEGInfoImage";
            this.MPEGInfoImage.Size = new System.Drawing.Size(16, 16);
            this.MPEGInfoImage.TabIndex = 28;
            this.MPEGInfoImage.TabStop = false;
            this.MPEGInfoImage.MouseLeave += new EventHandler(this.MPEGInfoImage_MouseLeave);
            this.MPEGInfoImage.MouseHover += new EventHandler(this.MPEGInfoImage_MouseHover);
            //
            // Step3Label
            //
            this.Step3Label.AutoSize = true;
            this.Step3Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Step3Label.ForeColor = System.Drawing.Color.White;
            this.Step3Label.Location = new System.Drawing.Point(315, 139);
            this.Step3Label.Name = "Step3Label";
            this.Step3Label.Size = new System.Drawing.Size(199, 20);
            this.Step3Label.TabIndex = 26;
            this.Step3Label.Text = "3. Media Player and cutting";
            //
            // MediaPlayerGroup
            //
            this.MediaPlayerGroup.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.MediaPlayerGroup.Controls.Add(this.wmPlayerControl1);
            this.MediaPlayerGroup.ForeColor = System.Drawing.Color.White;
            this.MediaPlayerGroup.Location = new System.Drawing.Point(316, 160);
            this.MediaPlayerGroup.Name = "MediaPlayerGroup";
            this.MediaPlayerGroup.Size = new System.Drawing.Size(394, 208);
            this.MediaPlayerGroup.TabIndex = 25;
            this.MediaPlayerGroup.TabStop = false;
            this.MediaPlayerGroup.Text = "Playback";
            //
            // wmPlayerControl1
            //
            this.wmPlayerControl1.Dock = DockStyle.Fill;
            this.wmPlayerControl1.Frame = null;
            this.wmPlayerControl1.ListTypes = null;
            this.wmPlayerControl1.Location = new System.Drawing.Point(3, 16);
            this.wmPlayerControl1.Name = "wmPlayerControl1";
            this.wmPlayerControl1.Size = new System.Drawing.Size(388, 189);
            this.wmPlayerControl1.TabIndex = 0;
            //
            // divider3
            //
            this.divider3.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right));
            this.divider3.DirectionX = Direction.Horizontal;
            this.divider3.Location = new System.Drawing.Point(3, 375);
            this.divider3.Name = "divider3";
            this.divider3.PointColor = System.Drawing.Color.DarkGray;
            this.divider3.PointSize = new System.Drawing.Size(3, 3);
            this.divider3.ShadowSize = new System.Drawing.Size(5, 5);
            this.divider3.Size = new System.Drawing.Size(707, 10);
            this.divider3.SpacingSize = new System.Drawing.Size(2, 2);
            this.divider3.TabIndex = 24;
            //
            // divider2
            //
            this.divider2.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.divider2.DirectionX = Direction.Horizontal;
            this.divider2.Location = new System.Drawing.Point(3, 124);
            this.divider2.Name = "divider2";
            this.divider2.PointColor = System.Drawing.Color.DarkGray;
            this.divider2.PointSize = new System.Drawing.Size(3, 3);
            this.divider2.ShadowSize = new System.Drawing.Size(5, 5);
            this.divider2.Size = new System.Drawing.Size(707, 10);
            this.divider2.SpacingSize = new System.Drawing.Size(2, 2);
            this.divider2.TabIndex = 23;
            //
            // Step4Label
            //
            this.Step4Label.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Left));
            this.Step4Label.AutoSize = true;
            this.Step4Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Step4Label.ForeColor = System.Drawing.Color.White;
            this.Step4Label.Location = new System.Drawing.Point(3, 388);
            this.Step4Label.Name = "Step4Label";
            this.Step4Label.Size = new System.Drawing.Size(221, 20);
            this.Step4Label.TabIndex = 22;
            this.Step4Label.Text = "4. Start converting and upload";
            //
            // Step2Label
            //
            this.Step2Label.AutoSize = true;
            this.Step2Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Step2Label.ForeColor = System.Drawing.Color.White;
            this.Step2Label.Location = new System.Drawing.Point(3, 139);
            this.Step2Label.Name = "Step2Label";
            this.Step2Label.Size = new System.Drawing.Size(204, 20);
            this.Step2Label.TabIndex = 21;
            this.Step2Label.Text = "2. Validate song description";
            //
            // Step1Label
            //
            this.Step1Label.AutoSize = true;
            this.Step1Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Step1Label.ForeColor = System.Drawing.Color.White;
            this.Step1Label.Location = new System.Drawing.Point(3, 63);
            this.Step1Label.Name = "Step1Label";
            this.Step1Label.Size = new System.Drawing.Size(133, 20);
            this.Step1Label.TabIndex = 19;
            this.Step1Label.Text = "1. Choose a song";
            //
            // LoadAudioFileButton
            //
            this.LoadAudioFileButton.Cursor = Cursors.Hand;
            this.LoadAudioFileButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LoadAudioFileButton.Location = new System.Drawing.Point(255, 86);
            this.LoadAudioFileButton.Margin = new Padding(1);
            this.LoadAudioFileButton.Name = "LoadAudioFileButton";
            this.LoadAudioFileButton.Padding = new Padding(2);
            this.LoadAudioFileButton.Size = new System.Drawing.Size(239, 34);
            this.LoadAudioFileButton.TabIndex = 17;
            this.LoadAudioFileButton.Text = "» Convert external audio file »";
            this.LoadAudioFileButton.Click += new EventHandler(this.LoadAudioFileButton_Click);
            //
            // EditorFromIPhoneButton
            //
            this.EditorFromIPhoneButton.Cursor = Cursors.Hand;
            this.EditorFromIPhoneButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.EditorFromIPhoneButton.Location = new System.Drawing.Point(5, 86);
            this.EditorFromIPhoneButton.Margin = new Padding(1);
            this.EditorFromIPhoneButton.Name = "EditorFromIPhoneButton";
            this.EditorFromIPhoneButton.Padding = new Padding(2);
            this.EditorFromIPhoneButton.Size = new System.Drawing.Size(239, 34);
            this.EditorFromIPhoneButton.TabIndex = 18;
            this.EditorFromIPhoneButton.Text = "» Use iPhone audio library »";
            this.EditorFromIPhoneButton.Click += new EventHandler(this.EditorFromIPhoneButton_Click);
            //
            // ITunesStartWarningLabel
            //
            this.ITunesStartWarningLabel.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
            this.ITunesStartWarningLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ITunesStartWarningLabel.ForeColor = System.Drawing.Color.Red;
            this.ITunesStartWarningLabel.Location = new System.Drawing.Point(497, 408);
            this.ITunesStartWarningLabel.Name = "ITunesStartWarningLabel";
            this.ITunesStartWarningLabel.Size = new System.Drawing.Size(213, 48);
            this.ITunesStartWarningLabel.TabIndex = 16;
            this.ITunesStartWarningLabel.Text = "iTunes does start in few moments, please do not close.";
            this.ITunesStartWarningLabel.Visible = false;
            //
            // AudioLengthLabel
            //
            this.AudioLengthLabel.AutoSize = true;
            this.AudioLengthLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AudioLengthLabel.ForeColor = System.Drawing.Color.White;
            this.AudioLengthLabel.Location = new System.Drawing.Point(394, 121);
            this.AudioLengthLabel.Name = "AudioLengthLabel";
            this.AudioLengthLabel.Size = new System.Drawing.Size(48, 18);
            this.AudioLengthLabel.TabIndex = 15;
            this.AudioLengthLabel.Text = "Länge";
            this.AudioLengthLabel.Visible = false;
            //
            // StartConvertingButton
            //
            this.StartConvertingButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right));
            this.StartConvertingButton.Cursor = Cursors.Hand;
            this.StartConvertingButton.Enabled = false;
            this.StartConvertingButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.StartConvertingButton.Location = new System.Drawing.Point(7, 411);
            this.StartConvertingButton.Margin = new Padding(1);
            this.StartConvertingButton.Name = "StartConvertingButton";
            this.StartConvertingButton.Padding = new Padding(2);
            this.StartConvertingButton.Size = new System.Drawing.Size(487, 34);
            this.StartConvertingButton.TabIndex = 14;
            this.StartConvertingButton.Text = "» Start »";
            this.StartConvertingButton.Click += new EventHandler(this.StartConvertingButton_Click);
            //
            // ID3InfoControl
            //
            this.ID3InfoControl.Album = "";
            this.ID3InfoControl.AlbumArtist = "";
            this.ID3InfoControl.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left));
            this.ID3InfoControl.Artist = "";
            this.ID3InfoControl.Comment = "";
            this.ID3InfoControl.Frame = null;
            this.ID3InfoControl.Genre = "";
            this.ID3InfoControl.ListTypes = null;
            this.ID3InfoControl.Location = new System.Drawing.Point(10, 160);
            this.ID3InfoControl.Name = "ID3InfoControl";
            this.ID3InfoControl.ReadOnly = false;
            this.ID3InfoControl.Size = new System.Drawing.Size(300, 208);
            this.ID3InfoControl.TabIndex = 12;
            this.ID3InfoControl.Title = "";
            this.ID3InfoControl.TotalTime_Milliseconds = null;
            //
            // divider1
            //
            this.divider1.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.divider1.DirectionX = Direction.Horizontal;
            this.divider1.Location = new System.Drawing.Point(3, 52);
            this.divider1.Name = "divider1";
            this.divider1.PointColor = System.Drawing.Color.DarkGray;
            this.divider1.PointSize = new System.Drawing.Size(3, 3);
            this.divider1.ShadowSize = new System.Drawing.Size(5, 5);
            this.divider1.Size = new System.Drawing.Size(707, 10);
            this.divider1.SpacingSize = new System.Drawing.Size(2, 2);
            this.divider1.TabIndex = 11;
            //
            // RingtoneMakerControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.ContainerPanel);
            this.Controls.Add(this.DescriptionLabel);
            this.Name = "RingtoneMakerControl";
            this.Size = new System.Drawing.Size(721, 463);
            this.Load += new EventHandler(this.RingtoneMakerControl_Load);
            this.WarningPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.WarningPictureBox)).EndInit();
            this.ContainerPanel.ResumeLayout(false);
            this.ContainerPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MPEGInfoImage)).EndInit();
            this.MediaPlayerGroup.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void IPhone_Connected(object sender, ConnectEventArgs e)
        {
            // The button is only usable with an open connection and a source file that still
            // exists on disk; any other notification disables it.
            StartConvertingButton.Enabled = e.Message == NotificationMessage.Connected &&
                !SourceFile.IsNullOrTrimmedEmpty() &&
                File.Exists(SourceFile);
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "System.ArgumentNullException.#ctor(System.String,System.String)")]
        private void RingtoneMakerControl_Load(object sender, EventArgs e)
        {
            // SourceFile is normally still empty at load, so this usually leaves the button
            // disabled until a file is analysed.
            StartConvertingButton.Enabled = Frame.IDevice.IsConnected &&
                !SourceFile.IsNullOrTrimmedEmpty() &&
                File.Exists(SourceFile);
            // The player receives its Frame here rather than in the constructor, so before Load it
            // still has the null Frame set by the designer code.
            wmPlayerControl1.Frame = Frame;
        }

        private void EditorFromIPhoneButton_Click(object sender, EventArgs e)
        {
            // Only forwards the click; nothing is loaded here.
            OnLoadFromIPhoneLibrary(e);
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void LoadAudioFileButton_Click(object sender, EventArgs e)
        {
            // The filter is reassigned on every click so it follows the current culture's strings.
            SourceFileDialog.Filter = Strings.AudioFileOpenFilter;
            SourceFileDialog.FilterIndex = 0;
            if (SourceFileDialog.ShowDialog(this) == DialogResult.Cancel) return;
            // A cancelled dialog returns above and leaves SourceFile and the player unchanged.
            AnalysisFile(SourceFileDialog.FileName);
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "System.ArgumentNullException.#ctor(System.String,System.String)")]
        private void StartConvertingButton_Click(object sender, EventArgs e)
        {
            // The outer try covers the steps after the file is written, such as tag writing and
            // the CreateRingtone call, so any failure there also restores the controls.
            try
            {
                Trace.WriteLine(null, TraceLevel.Info, "StartConvertingButton_Click ->");
                // Every inner catch returns, so sFile is always assigned when it is used after the
                // inner try.
                string sFile;
                try
                {
                    Cursor = Cursors.WaitCursor;
                    StartConvertingButton.Enabled = false;
                    // Pumps pending messages so the wait cursor and the disabled button are
                    // painted before the long file work starts.
                    System.Windows.Forms.Application.DoEvents();
                    // Missing tags abort before any file work; CreateRingtone_Finished is still
                    // called so the buttons and cursor are restored.
                    if (!ID3InfoControl.AllID3TagAvailable)
                    {
                        MessageBox.Show(this, Strings.ID3TagsRequired, Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        CreateRingtone_Finished(new EventArgs<bool>(false));
                        return;
                    }

                    // Only informs the user; conversion continues even without a connection.
                    if (!Frame.IDevice.IsConnected)
                        Frame.ShowNoConnectionToiPhone();
                    // Playback is stopped and the player disabled so the segment cannot change
                    // while the file is copied or cut.
                    wmPlayerControl1.Stop();
                    wmPlayerControl1.Enabled = false;
                    Trace.WriteLine(null, TraceLevel.Verbose,
                        "Source file '{0}'".FormatPlaceHolders(SourceFile));
                    Trace.WriteLine(null, TraceLevel.Verbose,
                        "Total length: {0}".FormatPlaceHolders(wmPlayerControl1.UncuttedAudioLength));

                    // The edited tag fields are pushed into the player's tag data before cutting
                    // so the saved segment carries them.
                    wmPlayerControl1.ID3Info.UpdateID3Data(ID3InfoControl);
                    Trace.WriteLine(null, TraceLevel.Verbose, "ID3 info updated");

                    // Treated as uncut only when the start is zero and the end equals the full
                    // length. If the player does not know the full length, GetValueOrDefault falls
                    // back to CutEnd itself, so a zero start alone counts as uncut and the file is
                    // copied whole.
                    if (wmPlayerControl1.CutStart.TotalMilliseconds == 0 &&
                        wmPlayerControl1.CutEnd.TotalMilliseconds == wmPlayerControl1.UncuttedAudioLength.GetValueOrDefault(wmPlayerControl1.CutEnd).TotalMilliseconds)
                    {
                        // copy file full
                        sFile = Path.GetTempFileName() + Path.GetExtension(SourceFile);
                        Trace.WriteLine(null, TraceLevel.Verbose, "Convert uncutted file");
                        // The target is the new temp file name with the source extension appended,
                        // e.g. tmpA1.tmp plus .mp3 gives tmpA1.tmp.mp3. This is a different name
                        // from the empty file GetTempFileName creates. File.Copy without overwrite
                        // throws IOException if that name exists, which the catch below handles.
                        File.Copy(SourceFile, sFile);
                    }
                    else
                    {
                        // cut file
                        sFile = Path.GetTempFileName() + Path.GetExtension(SourceFile);
                        Trace.WriteLine(null, TraceLevel.Verbose, "Convert cutted file");
                        Trace.WriteLine(null, TraceLevel.Verbose,
                            "Start: {0}; End: {1}".FormatPlaceHolders(wmPlayerControl1.CutStart, wmPlayerControl1.CutEnd));
                        var playerInfo = wmPlayerControl1.ID3Info;
                        {
                            // Writes only the CutStart to CutEnd range into the temporary file;
                            // the player's ID3Info stays owned by the player and is not
                            // disposed here, so later conversions can reuse it.
                            playerInfo.SaveAs(
                                3, sFile,
                                wmPlayerControl1.CutStart, wmPlayerControl1.CutEnd);
                        }
                    }
                    Trace.WriteLine(null, TraceLevel.Verbose, "New file created");
                }
                catch (IOException eIO)
                {
                    // Each inner catch logs with its own localized message, reports failure
                    // through CreateRingtone_Finished and returns, so no ringtone is created from
                    // a partial file.
                    Trace.WriteLine(this, TraceLevel.Error, eIO, Strings.RingtoneCreatingErrorSourceFileAccessDenied);
                    CreateRingtone_Finished(new EventArgs<bool>(false));
                    return;
                }
                catch (System.Runtime.InteropServices.COMException eCOM)
                {
                    // COM errors raised while copying or cutting are reported with the cutting
                    // message.
                    Trace.WriteLine(this, TraceLevel.Error, eCOM, Strings.RingtoneCuttingErrorQuicktime);
                    CreateRingtone_Finished(new EventArgs<bool>(false));
                    return;
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(this, TraceLevel.Error, ex, Strings.RingtoneCuttingError);
                    CreateRingtone_Finished(new EventArgs<bool>(false));
                    return;
                }
                // Logs whether the temporary file really exists before the tags are rewritten.
                Trace.WriteLine(null, TraceLevel.Verbose,
                    "SourceFile: {0} - Exists: {1}".FormatPlaceHolders(sFile, File.Exists(sFile)));

                // Works on a copy of the library database; without it no ringtone is created.
                if (!Frame.IDevice.IsMediaDataServiceAccessible)
                {
                    // Checked after the temporary file is written, so a failure here leaves that
                    // file behind in the temp folder.
                    MessageBox.Show(this, Strings.CouldNotConnectToDatabase, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    CreateRingtone_Finished(new EventArgs<bool>(false));
                    return;
                }
                // Opens the tag of the temporary file, not the source, so the assignments below
                // overwrite what was copied or saved with the form's current values.
                IID3 id3Info = new ID3v2Info(sFile, false);
                Trace.WriteLine(null, TraceLevel.Verbose, "Title: {0}".FormatPlaceHolders(ID3InfoControl.Title));
                // Each tag field is logged and then copied from ID3InfoControl, so the ringtone's
                // metadata is whatever the user left in step 2.
                id3Info.Title = ID3InfoControl.Title;
                Trace.WriteLine(null, TraceLevel.Verbose, "Album: {0}".FormatPlaceHolders(ID3InfoControl.Album));
                id3Info.Album = ID3InfoControl.Album;
                Trace.WriteLine(null, TraceLevel.Verbose, "AlbumArtist: {0}".FormatPlaceHolders(ID3InfoControl.AlbumArtist));
                id3Info.AlbumArtist = ID3InfoControl.AlbumArtist;
                Trace.WriteLine(null, TraceLevel.Verbose, "Artist: {0}".FormatPlaceHolders(ID3InfoControl.Artist));
                id3Info.Artist = ID3InfoControl.Artist;
                Trace.WriteLine(null, TraceLevel.Verbose, "Comment: {0}".FormatPlaceHolders(ID3InfoControl.Comment));
                id3Info.Comment = ID3InfoControl.Comment;
                Trace.WriteLine(null, TraceLevel.Verbose, "Genre: {0}".FormatPlaceHolders(ID3InfoControl.Genre));
                id3Info.Genre = ID3InfoControl.Genre;
                Trace.WriteLine(null, TraceLevel.Verbose, "TrackNumber: {0}".FormatPlaceHolders(ID3InfoControl.TrackNumber));
                id3Info.TrackNumber = ID3InfoControl.TrackNumber;
                Trace.WriteLine(null, TraceLevel.Verbose, "Year: {0}".FormatPlaceHolders(ID3InfoControl.Year));
                id3Info.Year = ID3InfoControl.Year;
                Trace.WriteLine(null, TraceLevel.Verbose, "TotalTime_Milliseconds: {0}".FormatPlaceHolders(wmPlayerControl1.CutEnd.Subtract(wmPlayerControl1.CutStart)));
                // The stored length is the cut segment, not the source length, e.g. a cut from
                // 0:10 to 0:40 stores 30 seconds.
                id3Info.TotalTime_Milliseconds = wmPlayerControl1.CutEnd.Subtract(wmPlayerControl1.CutStart);

                Trace.WriteLine(null, TraceLevel.Verbose, "Call CreateRingtone ->");
                // CreateRingtone completes through the callback, so the controls below are locked
                // until CreateRingtone_Finished runs.
                CreateRingtone(sFile, id3Info, null, CreateRingtone_Finished);
                Trace.WriteLine(null, TraceLevel.Verbose, "Call CreateRingtone <-");

                // These are locked after CreateRingtone returns; the warning label stays visible
                // until CreateRingtone_Finished hides it.
                EditorFromIPhoneButton.Enabled = false;
                LoadAudioFileButton.Enabled = false;
                StartConvertingButton.Enabled = false;
                ITunesStartWarningLabel.Visible = true;
            }
            catch (Exception ex)
            {
                // Any failure outside the inner file block is logged and restores the controls
                // through the same finish path.
                Trace.WriteLine(this, TraceLevel.Error, ex, Strings.RingtoneCreatingError);
                CreateRingtone_Finished(new EventArgs<bool>(false));
            }
            finally
            {
                // Runs on every path, including the early returns, so each entry log line has a
                // matching exit line.
                Trace.WriteLine(null, TraceLevel.Info, "StartConvertingButton_Click <-");
            }
        }

        /// <summary>
        /// Shows the audio format of the loaded file as a tooltip on the info icon.
        /// </summary>
        private void MPEGInfoImage_MouseHover(object sender, EventArgs e)
        {
            // Returns without a tooltip when no tag data has been loaded yet.
            if (ID3InfoControl == null || ID3InfoControl.Id3Info == null) return;

            // Version 1 tag data is preferred; version 2 is used only when version 1 is absent.
            StringBuilder tootip = null;
            if (ID3InfoControl.Id3Info.ID3v1Info != null)
                tootip = CreateMPEGToolTip(ID3InfoControl.Id3Info.ID3v1Info);
            else if (ID3InfoControl.Id3Info.ID3v2Info != null)
                tootip = CreateMPEGToolTip(ID3InfoControl.Id3Info.ID3v2Info);
            // tootip is null only when neither tag version is present; CreateMPEGToolTip always
            // adds at least the VBR or CBR line.
            if (tootip == null || tootip.Length <= 0) return;

            ListViewItemToolTip.ToolTipIcon = ToolTipIcon.None;
            ListViewItemToolTip.SetToolTip(MPEGInfoImage, tootip.ToString());
        }

        private void MPEGInfoImage_MouseLeave(object sender, EventArgs e)
        {
            ListViewItemToolTip.Hide(this);
        }

        /// <summary>
        /// Handles the frame's CultureChanged event and is also called once from the frame
        /// constructor; the sender is not used.
        /// </summary>
        private void SetCultureTexts(object sender, EventArgs e)
        {
            DescriptionLabel.Text = Strings.EditorDescriptionLabel;
            WarningDescriptionLabel.Text = Strings.EditorWarningLabel;
            EditorFromIPhoneButton.Text = Strings.EditorFromIPhoneButton;
            LoadAudioFileButton.Text = Strings.LoadAudioFileButton;
            ITunesStartWarningLabel.Text = Strings.ITunesStartWarning;
            StartConvertingButton.Text = Strings.StartButton;
            Step1Label.Text = Strings.ConvertToRingtoneStep1;
            Step2Label.Text = Strings.ConvertToRingtoneStep2;
            Step3Label.Text = Strings.ConvertToRingtoneStep3;
            Step4Label.Text = Strings.ConvertToRingtoneStep4;
            MediaPlayerGroup.Text = Strings.MediaPlayer;
            // The embedded player localizes its own captions, and it receives a null sender.
            wmPlayerControl1.SetCultureTexts(null, EventArgs.Empty);
        }

        /// <summary>
        /// Restores every control that conversion or analysis disabled; the result flag is not
        /// inspected, so success and failure reset the same way.
        /// </summary>
        private void CreateRingtone_Finished(EventArgs<bool> e)
        {
            // Unlike IPhone_Connected and the Load handler, this checks only the connection and
            // not SourceFile.
            StartConvertingButton.Enabled = Frame.IDevice.IsConnected;
            EditorFromIPhoneButton.Enabled = true;
            LoadAudioFileButton.Enabled = true;
            ITunesStartWarningLabel.Visible = false;
            wmPlayerControl1.Enabled = true;
            // Listeners are told loading ended before the cursor is reset.
            OnLoaded(EventArgs.Empty);
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Builds the audio format tooltip; each property is optional and lines are added only for
        /// known values. Version and layer share one line, e.g. "MPEG 1 Layer 3".
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private static StringBuilder CreateMPEGToolTip(ID3Base id3Info)
        {
            var sb = new StringBuilder();
            // A missing bitrate simply leaves out its line.
            if (id3Info.Bitrate != null)
                sb.AppendLine("Bitrate: {0} bps".Format(id3Info.Bitrate));
            // An unknown bitrate mode is shown as CBR.
            if (id3Info.IsVariableBitrate.GetValueOrDefault())
                sb.AppendLine("VBR");
            else
                sb.AppendLine("CBR");
            if (id3Info.Frequency != null)
                sb.AppendLine("Frequency: {0} Hz".Format(id3Info.Frequency));
            // The version is written with Append and no line break, so the layer text below
            // completes the same line. A Reserved or unknown version adds nothing.
            if (id3Info.MPEGVersion != null)
            {
                if (id3Info.MPEGVersion != MPEGVersion.Reserved)
                {
                    if (id3Info.MPEGVersion == MPEGVersion.V1)
                        sb.Append("MPEG 1");
                    else if (id3Info.MPEGVersion == MPEGVersion.V2)
                        sb.Append("MPEG 2");
                    else if (id3Info.MPEGVersion == MPEGVersion.V25)
                        sb.Append("MPEG 2.5");
                }
            }
            if (id3Info.Layer != null)
            {
                if (id3Info.Layer != Layer.Reserved)
                    sb.AppendLine(" Layer {0}".Format(id3Info.Layer));
            }
            if (id3Info.Copyright != null)
            {
                if (id3Info.Copyright == Copyright.Copyrighted)
                    sb.AppendLine("Copyrighted");
                else
                    sb.AppendLine("Not copyrighted");
            }
            // Channel modes other than the four listed add no line.
            if (id3Info.ChannelMode != null)
            {
                if (id3Info.ChannelMode == ChannelMode.Joint)
                    sb.AppendLine("Joint Stereo");
                else if (id3Info.ChannelMode == ChannelMode.Mono)
                    sb.AppendLine("Mono");
                else if (id3Info.ChannelMode == ChannelMode.Mono2Channels)
                    sb.AppendLine("Mono 2 channels");
                else if (id3Info.ChannelMode == ChannelMode.Stereo)
                    sb.AppendLine("Stereo");
            }
            // Any value other than NoProtection is reported as CRC protection.
            if (id3Info.Protection != null)
            {
                if (id3Info.Protection == ProtectionType.NoProtection)
                    sb.AppendLine("No protection");
                else
                    sb.AppendLine("Protection by CRC");
            }
            return sb;
        }

        /// <summary>
        /// Starts analysis of a phone library song. A null record returns before any control is
        /// changed.
        /// </summary>
        public void AnalysisFile(IMediaData mediaData)
        {
            try
            {
                if (mediaData == null) return;
                StartConvertingButton.Enabled = false;
                Cursor = Cursors.WaitCursor;
                // The song is first copied from the phone to the local temp folder because
                // analysis, playback and cutting all work on a local path; the record travels in
                // Tag so the completion callback can reach it.
                var downloads = new TransferContainer(Frame.IDevice, GetSourceFile(mediaData),
                                                      Path.GetTempPath(),
                                                      true, AnalysisFileFinished) { Tag = mediaData };
                // The download is asynchronous; AnalysisFileFinished continues the work and resets
                // the cursor.
                DownloadFilesAsync(downloads);
            }
            catch (Exception ex)
            {
                // If setting up the transfer fails, the button and cursor are restored right away,
                // because no callback will come.
                Trace.WriteLine(null, TraceLevel.Error, ex);
                StartConvertingButton.Enabled = true;
                Cursor = Cursors.Default;
            }
        }

        private void AnalysisFileFinished(TransferResult result)
        {
            try
            {
                // An empty or failed transfer returns silently, leaving the cursor reset by the
                // finally block but the start button disabled from the earlier call.
                if (result == null || result.Loaded.Count == 0) return;
                // Downloading recurses into the string overload with the local copy, which sets
                // SourceFile and the player; the tag is then shown again with the library record
                // in Tag so the phone's metadata takes precedence over the file's own.
                AnalysisFile(result.Loaded[0]);
                ID3InfoControl.ShowID3Info(
                    result.Tag as IMediaData, result.Loaded[0], false, true);
            }
            catch (Exception ex)
            {
                // Errors during analysis of the downloaded copy are only logged.
                Trace.WriteLine(this, TraceLevel.Error, ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Analyses a local file and makes it the conversion source. An empty path throws
        /// ArgumentNullException to the caller, after the finally block below has run.
        /// </summary>
        public void AnalysisFile(string sourceFile)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                StartConvertingButton.Enabled = false;
                // Paired with OnLoaded in the finally block, so every Loading notice gets a
                // Loaded.
                OnLoading(new EventArgs<string>(Strings.AnalysingFile));
                if (string.IsNullOrEmpty(sourceFile))
                    throw new ArgumentNullException("sourceFile", "The parameter 'sourceFile' can not be null.");
                var fi = new FileInfo(sourceFile);
                // For a missing file SourceFile keeps its previous value, so an earlier analysed
                // file stays the conversion source.
                if (!fi.Exists)
                {
                    MessageBox.Show(this, Strings.FileNotFound.FormatPlaceHolders(sourceFile),
                                    Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                SourceFile = sourceFile;
                // The tag is read first because the player is given ID3InfoControl.Id3Info from
                // this read.
                ID3InfoControl.ShowID3Info(SourceFile, false, true);
                wmPlayerControl1.SetFileToPlay(SourceFile, ID3InfoControl.Id3Info);
                // Warns, but does not block, when the tag reports more than 32 seconds or the file
                // exceeds 1.5 MB (1,500,000 bytes, decimal not 1,048,576-based). The duration test
                // only applies when a tag was found, so untagged files are judged by size alone.
                if ((ID3InfoControl.ID3TagFound && (ID3InfoControl.TotalTime_Milliseconds > TimeSpan.FromSeconds(32))) || (fi.Length > (1000 * 1000 * 1.5)))
                {
                    // For example, a 1,600,000-byte file warns even at 20 seconds, while a
                    // 1,400,000-byte file with a 30-second tag does not.
                    MessageBox.Show(this, Strings.SongLengthTooLarge.FormatPlaceHolders(sourceFile),
                                    Strings.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            finally
            {
                // Runs even after the not-found early return or a thrown argument error, so the
                // button is re-enabled whenever the phone is connected, regardless of whether a
                // valid file is loaded.
                StartConvertingButton.Enabled = Frame.IDevice.IsConnected;
                // Listeners get Loaded on every path, including the not-found return.
                OnLoaded(EventArgs.Empty);
                Cursor = Cursors.Default;
            }
        }
    }
}
