/*
 * Plays one media file through a hidden Windows Media Player ActiveX control, with play, pause,
 * stop, volume and mute controls. A path starting with "/" is treated as a device path:
 * CheckFileAndPlay downloads it first, and DownloadFinished plays the local copy. Any other path
 * is played directly by Play(). Play raises a static event that makes every instance, this one
 * included, call Stop first, so only one player runs at a time. The player's PlayStateChange
 * events set the IsPlaying, IsPause and scan flags and decide which buttons are enabled;
 * _currentPosition carries the pause point from Pause through Stop into Play.
 */
namespace Evrefen.IPhoneExplorer.Controls
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;
    using AxWMPLib;
    using Common;
    using IPhoneLib;
    using Resources;
    using Evrefen.Controls;
    using WMPLib;
    using Label = System.Windows.Forms.Label;
    using TraceLevel = System.Diagnostics.TraceLevel;

    public partial class WMPlayerSmallControl :
        BaseUserControl
    {
        /// <summary>
        /// Seconds into the media where the next Play starts. Pause stores the position here. Stop
        /// resets it to 0 unless paused. SetFileToPlay resets it when the file name changes.
        /// </summary>
        private double _currentPosition;

        /// <summary>
        /// Static, so raising it reaches every instance that subscribed in its constructor.
        /// </summary>
        public static event EventHandler StopPlayingAllInstances;

        public WMPlayerSmallControl()
        {
            // If building the designer controls or touching the player settings throws, for
            // example when the ActiveX control cannot be created, a red notice panel covers the
            // controls and the error is traced instead of rethrown.
            try
            {
                InitializeComponent();
                SetCultureTexts(null, EventArgs.Empty);
                SetSpecialSymbols();
                AXWindowsMediaPlayer.settings.autoStart = false;
                SetControlsStyle(ButtonStyle.Disabled);
            }
            catch (Exception exc)
            {
                Panel notInstalledPanel = WMPlayerNotInstalledPanel;
                Controls.Add(notInstalledPanel);
                notInstalledPanel.Visible = true;
                notInstalledPanel.BringToFront();
                Trace.WriteLine(null, TraceLevel.Error, exc);
            }

            // Subscribed even after a failed setup, so Stop is still called; Stop checks for a
            // null player and catches its own errors.
            StopPlayingAllInstances += WMPlayerSmallControl_StopPlayingAllInstances;
            WMPlayerControl.StopPlayingAllInstances += WMPlayerSmallControl_StopPlayingAllInstances;
        }

        private string FileName { get; set; }

        private bool IsDeviceFilePath
        {
            // Device paths start with "/". A null name counts as a local path.
            get { return FileName != null && FileName.StartsWith("/"); }
        }

        private bool IsPlaying { get; set; }

        private bool IsPause { get; set; }

        private bool IsScanForward { get; set; }

        private bool IsScanReserve { get; set; }

        /// <summary>
        /// Builds a new panel and label on each read, so the caller must add the returned panel to
        /// Controls and make it visible.
        /// </summary>
        private Panel WMPlayerNotInstalledPanel
        {
            get
            {
                var wMPlayerNotInstalledPanel = new Panel();
                var wMPlayerNotInstalledLabel = new Label();

                // 
                // wMPlayerNotInstalledPanel
                // 
                wMPlayerNotInstalledPanel.Anchor =
                    AnchorStyles.Top |
                    AnchorStyles.Left |
                    AnchorStyles.Right;
                wMPlayerNotInstalledPanel.BackColor = System.Drawing.Color.Tomato;
                wMPlayerNotInstalledPanel.Controls.Add(wMPlayerNotInstalledLabel);
                wMPlayerNotInstalledPanel.Location = new System.Drawing.Point(7, 2);
                wMPlayerNotInstalledPanel.Name = "wMPlayerNotInstalledPanel";
                wMPlayerNotInstalledPanel.Size = new System.Drawing.Size(197, 44);
                wMPlayerNotInstalledPanel.TabIndex = 37;
                wMPlayerNotInstalledPanel.Visible = false;
                // 
                // wMPlayerNotInstalledLabel
                // 
                wMPlayerNotInstalledLabel.Anchor =
                    AnchorStyles.Top |
                    AnchorStyles.Bottom |
                    AnchorStyles.Left |
                    AnchorStyles.Right;
                wMPlayerNotInstalledLabel.Font = new System.Drawing.Font(
                    "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold,
                    System.Drawing.GraphicsUnit.Point, ((byte) (0)));
                wMPlayerNotInstalledLabel.Location = new Point(1, 0);
                wMPlayerNotInstalledLabel.Name = "wMPlayerNotInstalledLabel";
                wMPlayerNotInstalledLabel.Size = new Size(194, 44);
                wMPlayerNotInstalledLabel.TabIndex = 0;
                wMPlayerNotInstalledLabel.Text = Strings.WMPlayerNotInstalled;
                wMPlayerNotInstalledLabel.TextAlign = ContentAlignment.MiddleCenter;
                ListViewItemToolTip.SetToolTip(wMPlayerNotInstalledLabel, Strings.WMPlayerNotInstalledToolTip);
                return wMPlayerNotInstalledPanel;
            }
        }

        private void SetSpecialSymbols()
        {
            PlayButton.SpecialSymbol = GlassButton.SpecialSymbols.PlayButton;
            PlayButton.SpecialSymbolColor = Color.White;
            PauseButton.SpecialSymbol = GlassButton.SpecialSymbols.PauseButton;
            PauseButton.SpecialSymbolColor = Color.White;
            StopButton.SpecialSymbol = GlassButton.SpecialSymbols.StopButton;
            StopButton.SpecialSymbolColor = Color.White;
        }

        public void SetCultureTexts(object sender, EventArgs e)
        {
            PlayButton.ToolTipText = Strings.Play;
            PauseButton.ToolTipText = Strings.Pause;
            StopButton.ToolTipText = Strings.Stop;
            VolumeLabel.Text = Strings.Volume;
            MuteAllCheckbox.Text = Strings.Mute;
        }

        /// <summary>
        /// Button rule: Play enables Pause and Stop; Pause enables Play and Stop; Stop enables Play
        /// only; Disabled enables nothing. Mute and volume follow every state except Disabled.
        /// </summary>
        private void SetControlsStyle(ButtonStyle buttonStyle)
        {
            PlayButton.Enabled = buttonStyle == ButtonStyle.Pause ||
                                 buttonStyle == ButtonStyle.Stop;

            PauseButton.Enabled = buttonStyle == ButtonStyle.Play;

            StopButton.Enabled = buttonStyle == ButtonStyle.Play ||
                                 buttonStyle == ButtonStyle.Pause;

            MuteAllCheckbox.Enabled =
                buttonStyle == ButtonStyle.Play ||
                buttonStyle == ButtonStyle.Stop ||
                buttonStyle == ButtonStyle.Pause;

            VolumeTrackBar.Enabled = MuteAllCheckbox.Enabled;
        }

        private void WMPlayerSmallControl_StopPlayingAllInstances(object sender, EventArgs e)
        {
            Stop();
        }

        /// <summary>
        /// Callback of the download started in CheckFileAndPlay. Only the first loaded file is
        /// used. A null result or an empty Loaded list leaves FileName unchanged.
        /// </summary>
        protected override void DownloadFinished(TransferResult result)
        {
            base.DownloadFinished(result);

            if (result == null || result.Loaded.Count == 0)
            {
                return;
            }

            // FileName becomes the local copy, so Play hands the player a local path instead of
            // the device path.
            FileName = result.Loaded[0];

            if (!IsDeviceFilePath)
            {
                Play();
            }
        }

        /// <summary>
        /// Records the file and resets the player without starting playback. An empty or whitespace
        /// name returns early and keeps the previous FileName.
        /// </summary>
        public void SetFileToPlay(string fileName)
        {
            if (fileName.IsNullOrTrimmedEmpty())
            {
                if (!IsPlaying && !IsPause && AXWindowsMediaPlayer != null)
                {
                    AXWindowsMediaPlayer.Ctlcontrols.stop();
                }
                else
                {
                    SetControlsStyle(ButtonStyle.Disabled);
                }

                return;
            }

            // A new file starts from 0 seconds. Selecting the same file again keeps the stored
            // pause position.
            if (!string.Equals(fileName, FileName))
                _currentPosition = 0;
            FileName = fileName;

            if (!IsPlaying && !IsPause && AXWindowsMediaPlayer != null)
            {
                SetControlsStyle(ButtonStyle.Stop);
                AXWindowsMediaPlayer.Ctlcontrols.stop();
            }

            // Device paths skip this check because they are downloaded later. For a missing local
            // file, all buttons are disabled and the exception reaches the caller, including
            // Play(string).
            if (!IsDeviceFilePath && !File.Exists(fileName))
            {
                SetControlsStyle(ButtonStyle.Disabled);
                throw new FileNotFoundException(Strings.FileNotFound.FormatPlaceHolders(fileName));
            }
        }

        public void Play(string fileName)
        {
            SetFileToPlay(fileName);
            CheckFileAndPlay();
        }

        /// <summary>
        /// For a device path, the buttons switch to the Stop style while the download runs, and
        /// playback starts in DownloadFinished. A local path plays at once.
        /// </summary>
        private void CheckFileAndPlay()
        {
            if (IsDeviceFilePath)
            {
                if (!IsPlaying && !IsPause && AXWindowsMediaPlayer != null)
                {
                    SetControlsStyle(ButtonStyle.Stop);
                }

                // Downloads the device file into the user's temp path and passes DownloadFinished
                // as the completion callback.
                var result =
                    new TransferContainer(
                        Frame.IPhone,
                        FileName,
                        Frame.UserSettings.CustomTempPath,
                        true, DownloadFinished);
                DownloadFileAsync(result);
            }
            else
            {
                Play();
            }
        }

        private void Play()
        {
            try
            {
                if (AXWindowsMediaPlayer != null)
                {
                    // This instance is subscribed too, so its own Stop runs here. Resume trace:
                    // Pause at 42.5 s stores 42.5, and the paused state sets IsPause. Stop keeps
                    // 42.5 and closes the media, and the next lines reopen the file at 42.5.
                    if (StopPlayingAllInstances != null)
                    {
                        StopPlayingAllInstances(this, EventArgs.Empty);
                    }

                    AXWindowsMediaPlayer.URL = FileName;
                    AXWindowsMediaPlayer.Ctlcontrols.currentPosition = _currentPosition;
                    AXWindowsMediaPlayer.Ctlcontrols.play();
                    // Syncs the slider with the player's current volume; the track bar's range is
                    // 0 to 100.
                    VolumeTrackBar.Value = AXWindowsMediaPlayer.settings.volume;
                }
            }
            catch (Exception exc)
            {
                Trace.WriteLine(null, TraceLevel.Error, exc);
            }
        }

        /// <summary>
        /// Acts only when media is open. It closes the media after stopping and then blocks the
        /// calling thread for 300 ms.
        /// </summary>
        public void Stop()
        {
            try
            {
                if (AXWindowsMediaPlayer != null &&
                    AXWindowsMediaPlayer.openState == WMPOpenState.wmposMediaOpen)
                {
                    if (!IsPause)
                    {
                        _currentPosition = 0;
                    }

                    AXWindowsMediaPlayer.Ctlcontrols.stop();
                    AXWindowsMediaPlayer.close();
                    Thread.Sleep(300);
                }
            }
            catch (Exception exc)
            {
                Trace.WriteLine(null, TraceLevel.Error, exc);
            }
        }

        public void Pause()
        {
            try
            {
                if (AXWindowsMediaPlayer != null &&
                    AXWindowsMediaPlayer.openState == WMPOpenState.wmposMediaOpen)
                {
                    // Saved before pausing, so a later Play, which passes through Stop, resumes
                    // here.
                    _currentPosition = AXWindowsMediaPlayer.Ctlcontrols.currentPosition;
                    AXWindowsMediaPlayer.Ctlcontrols.pause();
                }
            }
            catch (Exception exc)
            {
                Trace.WriteLine(null, TraceLevel.Error, exc);
            }
        }

        #region Event Handling

        private void PauseButton_Click(object sender, EventArgs e)
        {
            Pause();
        }

        private void StopButton_Click(object sender, EventArgs e)
        {
            Stop();
        }

        private void PlayButton_Click(object sender, EventArgs e)
        {
            // Replays the stored FileName, so a device file is downloaded again on each press.
            Play(FileName);
        }

        private void VolumeTrackBar_Scroll(object sender, EventArgs e)
        {
            AXWindowsMediaPlayer.settings.volume = VolumeTrackBar.Value;
        }

        private void MuteAllCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            AXWindowsMediaPlayer.settings.mute = MuteAllCheckbox.Checked;
        }

        /// <summary>
        /// Keeps the flags and buttons in line with the player. While a scan flag is set, a Playing
        /// state leaves the buttons alone. Stopped, MediaEnded and Ready clear all four flags.
        /// </summary>
        private void AXWindowsMediaPlayer_PlayStateChange(object sender, _WMPOCXEvents_PlayStateChangeEvent e)
        {
            switch ((WMPPlayState) e.newState)
            {
                case WMPPlayState.wmppsStopped:
                case WMPPlayState.wmppsMediaEnded:
                case WMPPlayState.wmppsReady:
                    SetControlsStyle(ButtonStyle.Stop);
                    IsPlaying = false;
                    IsPause = false;
                    IsScanForward = false;
                    IsScanReserve = false;
                    return;
                // Sets IsPause, which makes the next Stop keep _currentPosition.
                case WMPPlayState.wmppsPaused:
                    SetControlsStyle(ButtonStyle.Pause);
                    IsPlaying = false;
                    IsPause = true;
                    return;
                case WMPPlayState.wmppsPlaying:
                    if (!IsScanForward &&
                        !IsScanReserve)
                    {
                        SetControlsStyle(ButtonStyle.Play);
                        IsPlaying = true;
                        IsPause = false;
                        IsScanForward = false;
                        IsScanReserve = false;
                        return;
                    }
                    return;
                case WMPPlayState.wmppsScanForward:
                    IsScanForward = true;
                    return;
                case WMPPlayState.wmppsScanReverse:
                    IsScanReserve = true;
                    return;
                // Transitional states change nothing. Any value not listed falls through to the
                // code below, which disables the buttons and clears all the flags.
                case WMPPlayState.wmppsUndefined:
                case WMPPlayState.wmppsBuffering:
                case WMPPlayState.wmppsWaiting:
                case WMPPlayState.wmppsTransitioning:
                case WMPPlayState.wmppsReconnecting:
                case WMPPlayState.wmppsLast:
                    return;
            }
            SetControlsStyle(ButtonStyle.Disabled);
            IsPlaying = false;
            IsPause = false;
            IsScanForward = false;
            IsScanReserve = false;
        }

        #endregion

        #region Nested type: ButtonStyle

        /// <summary>
        /// Selects which buttons SetControlsStyle enables; it is not a player state.
        /// </summary>
        private enum ButtonStyle : byte
        {
            Play,
            Pause,
            Stop,
            Disabled
        }

        #endregion
    }
}
