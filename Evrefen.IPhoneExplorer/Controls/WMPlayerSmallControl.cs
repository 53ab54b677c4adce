/*
 * Wraps a hidden Windows Media Player ActiveX control in a small play, pause, stop, volume and
 * mute bar. A file is chosen through SetFileToPlay or Play(string); paths without a drive
 * separator are treated as device paths, downloaded first, and played from DownloadFinished, while
 * local paths are played at once. The player's PlayStateChange event drives the IsPlaying and
 * IsPause flags and the button states, and the saved position lets Stop after Pause resume from
 * the same place. Play raises a static event that every instance handles by stopping, so only one
 * player sounds at a time.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.Controls;
using Evrefen.IPhoneLib;

namespace Evrefen.IPhoneExplorer.Controls {
    public partial class WMPlayerSmallControl : BaseUserControl {
        /// <summary>
        /// Selects which controls SetControlsStyle enables; Disabled turns all of them off,
        /// including volume and mute.
        /// </summary>
        private enum ButtonStyle : byte {
            Play,
            Pause,
            Stop,
            Disabled
        }

        /// <summary>
        /// Playback position in seconds handed to the player on each Play; it is reset to 0 on a
        /// new file or on a Stop that does not follow a Pause.
        /// </summary>
        private double _currentPosition;

        public static event EventHandler StopPlayingAllInstances;
        private string FileName { get; set; }
        /// <summary>
        /// A null name is not a device path; "C:\Music\a.mp3" is local, while
        /// "/var/mobile/Media/a.mp3" has no ":\" and counts as a device path.
        /// </summary>
        private bool IsDeviceFilePath { get { return FileName != null && !FileName.Contains( @":\" ); } }
        private bool IsPlaying { get; set; }
        private bool IsPause { get; set; }
        private bool IsScanForward { get; set; }
        private bool IsScanReserve { get; set; }

        /// <summary>
        /// Builds a new, hidden red panel with a centred bold label and tooltip on each read; the
        /// constructor shows it when player setup fails.
        /// </summary>
        private Panel WMPlayerNotInstalledPanel {
            get {
                Panel panel = new Panel();
                Label label = new Label();
                panel.Anchor = ( ( AnchorStyles.Top | AnchorStyles.Left )
                                 | AnchorStyles.Right );
                panel.BackColor = System.Drawing.Color.Tomato;
                panel.Controls.Add( label );
                panel.Location = new System.Drawing.Point( 7, 2 );
                panel.Name = "wMPlayerNotInstalledPanel";
                panel.Size = new System.Drawing.Size( 197, 44 );
                panel.TabIndex = 37;
                panel.Visible = false;
                label.Anchor = ( ( AnchorStyles.Top | AnchorStyles.Bottom )
                                   | AnchorStyles.Left )
                                  | AnchorStyles.Right;
                label.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
                label.Location = new System.Drawing.Point( 1, 0 );
                label.Name = "wMPlayerNotInstalledLabel";
                label.Size = new System.Drawing.Size( 194, 44 );
                label.TabIndex = 0 ;
                label.Text = Resources.Strings.WMPlayerNotInstalled;
                label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                ListViewItemToolTip.SetToolTip( label, Resources.Strings.WMPlayerNotInstalledToolTip );
                return panel;
            }
        }

        /// <summary>
        /// If creating the ActiveX player or any setup step throws, the error is logged and the red
        /// panel is placed in front of the controls instead.
        /// </summary>
        public WMPlayerSmallControl() {
            try {
                InitializeComponent();
                SetCultureTexts( null, EventArgs.Empty );
                SetSpecialSymbols();
                AXWindowsMediaPlayer.settings.autoStart = false;
                SetControlsStyle( ButtonStyle.Disabled );
            }
            catch ( Exception ex ) {
                Panel notInstalledPanel = WMPlayerNotInstalledPanel;
                this.Controls.Add( notInstalledPanel );
                notInstalledPanel.Visible = true;
                notInstalledPanel.BringToFront();
                Trace.WriteLine( null, System.Diagnostics.TraceLevel.Error, ex );
            }
            // Both subscriptions sit outside the try, so even a failed instance stops when any
            // player in this class or in WMPlayerControl starts.
            StopPlayingAllInstances += WMPlayerSmallControl_StopPlayingAllInstances;
            WMPlayerControl.StopPlayingAllInstances += WMPlayerSmallControl_StopPlayingAllInstances;
        }


        private void SetSpecialSymbols() {
            PlayButton.SpecialSymbol = GlassButton.SpecialSymbols.Play;
            PlayButton.SpecialSymbolColor = System.Drawing.Color.White;
            PauseButton.SpecialSymbol = GlassButton.SpecialSymbols.Pause;
            PauseButton.SpecialSymbolColor = System.Drawing.Color.White;
            StopButton.SpecialSymbol = GlassButton.SpecialSymbols.Stop;
            StopButton.SpecialSymbolColor = System.Drawing.Color.White;
        }

        public void SetCultureTexts(object sender, EventArgs e) {
            PlayButton.ToolTipText = Resources.Strings.Play;
            PauseButton.ToolTipText = Resources.Strings.Pause;
            StopButton.ToolTipText = Resources.Strings.Stop;
            VolumeLabel.Text = Resources.Strings.Volume;
            MuteAllCheckbox.Text = Resources.Strings.Mute;
        }

        private void SetControlsStyle( ButtonStyle buttonStyle ) {
            // Play style enables Pause and Stop; Pause style enables Play and Stop; Stop style
            // enables Play only.
            PlayButton.Enabled = buttonStyle == ButtonStyle.Pause || buttonStyle == ButtonStyle.Stop;
            PauseButton.Enabled = buttonStyle == ButtonStyle.Play;
            StopButton.Enabled = buttonStyle == ButtonStyle.Play || buttonStyle == ButtonStyle.Pause;
            MuteAllCheckbox.Enabled = buttonStyle == ButtonStyle.Play || buttonStyle == ButtonStyle.Stop || buttonStyle == ButtonStyle.Pause;
            // Volume always follows the mute checkbox, so both are off only in the Disabled style.
            VolumeTrackBar.Enabled = MuteAllCheckbox.Enabled;

        }


        private void WMPlayerSmallControl_StopPlayingAllInstances( object sender, EventArgs e ) {
            Stop();
        }

        /// <summary>
        /// Takes only the first loaded file; a null result or an empty list leaves FileName
        /// unchanged and plays nothing.
        /// </summary>
        protected override void DownloadFinished( TransferResult result ) {
            base.DownloadFinished( result );
            if ( result == null || result.Loaded.Count == 0 )
                return;
            FileName = result.Loaded[0];
            string extension = Path.GetExtension( FileName );
            // A ".m4r" download is copied beside itself with the ".m4a" extension, overwriting any
            // existing copy, and that copy is played; for example "C:\Temp\ring.m4r" becomes
            // "C:\Temp\ring.m4a".
            if ( string.Equals( extension, ".m4r", StringComparison.InvariantCultureIgnoreCase ) ) {
                try {
                    string fileName = Path.GetFileNameWithoutExtension( FileName );
                    if ( fileName != null ) {
                        string dir = Path.GetDirectoryName( FileName );
                        // The custom temp path is used only when the file has no directory part.
                        string newFile = Path.Combine( dir ?? Frame.UserSettings.CustomTempPath, string.Format( "{0}.m4a", fileName ) );
                        File.Copy( FileName, newFile, true );
                        FileName = newFile;
                    }
                }
                catch ( IOException ex ) {
                    // On a copy failure FileName still points at the ".m4r" file, which is then
                    // played as it is.
                    Trace.WriteLine( null, System.Diagnostics.TraceLevel.Warning, ex );
                }
            }
            if ( !IsDeviceFilePath )
                Play();


        }

        /// <summary>
        /// An empty name stops the player if it is idle, and otherwise disables the buttons;
        /// nothing else changes.
        /// </summary>
        public void SetFileToPlay( string fileName ) {
            if ( fileName.IsNullOrTrimmedEmpty() ) {
                if ( !IsPlaying && !IsPause && AXWindowsMediaPlayer != null ) {
                    AXWindowsMediaPlayer.Ctlcontrols.stop();
                    return;
                }
                SetControlsStyle( ButtonStyle.Disabled );
                return;
            }
            // Choosing a different file resets the saved position so it starts from the beginning;
            // the same file keeps any position saved by Pause.
            if ( !string.Equals( fileName, FileName ) )
                _currentPosition = 0;
            FileName = fileName;
            if ( !IsPlaying && !IsPause && AXWindowsMediaPlayer != null ) {
                SetControlsStyle( ButtonStyle.Stop );
                AXWindowsMediaPlayer.Ctlcontrols.stop();
            }

            // Throws FileNotFoundException for a missing local file after disabling the controls;
            // device paths are not checked here because they exist only on the device.
            if ( !IsDeviceFilePath && !File.Exists( fileName ) ) {
                SetControlsStyle( ButtonStyle.Disabled );
                throw new FileNotFoundException( Resources.Strings.FileNotFound.FormatPlaceHolders( fileName ) );
            }
        }

        public void Play( string fileName ) {
            SetFileToPlay( fileName );
            CheckFileAndPlay();
        }

        /// <summary>
        /// Device paths are downloaded asynchronously and played later by DownloadFinished; local
        /// paths are played at once.
        /// </summary>
        public void CheckFileAndPlay() {
            if ( IsDeviceFilePath ) {
                if ( !IsPlaying && !IsPause && AXWindowsMediaPlayer != null ) {
                    SetControlsStyle( ButtonStyle.Stop );
                }
                TransferContainer fileContainer = new TransferContainer( Frame.IDevice, FileName, Frame.UserSettings.CustomTempPath, true, DownloadFinished );

                DownloadFileAsync( fileContainer );
            }
            else {
                Play();
            }
        }

        /// <summary>
        /// Raising the static event first stops every subscribed player, including this one, before
        /// the URL is replaced; errors from the player are logged, not thrown.
        /// </summary>
        private void Play() {
            try {
                if ( AXWindowsMediaPlayer != null ) {
                    if ( StopPlayingAllInstances != null )
                        StopPlayingAllInstances( this, EventArgs.Empty );
                    AXWindowsMediaPlayer.URL = FileName;
                    // The position is set before play() so a file paused earlier resumes where it
                    // stopped.
                    AXWindowsMediaPlayer.Ctlcontrols.currentPosition = _currentPosition;
                    AXWindowsMediaPlayer.Ctlcontrols.play();
                    // Copies the player's volume into the track bar, whose range is 0 to 100.
                    VolumeTrackBar.Value = AXWindowsMediaPlayer.settings.volume;
                }
            }
            catch ( Exception ex ) {
                Trace.WriteLine( null, System.Diagnostics.TraceLevel.Error, ex );
            }
        }

        /// <summary>
        /// Does nothing unless media is open; after a Pause the saved position is kept so the next
        /// Play resumes.
        /// </summary>
        public void Stop() {
            try {
                if ( AXWindowsMediaPlayer != null && AXWindowsMediaPlayer.openState == WMPLib.WMPOpenState.wmposMediaOpen ) {
                    if ( !IsPause ) {
                        _currentPosition = 0;
                    }
                    AXWindowsMediaPlayer.Ctlcontrols.stop();
                    AXWindowsMediaPlayer.close();
                    // Blocks the calling UI thread for 300 ms after the player is closed.
                    Thread.Sleep( 300 );
                }
            }
            catch ( Exception ex ) {
                Trace.WriteLine( null, System.Diagnostics.TraceLevel.Error, ex );
            }
        }

        public void Pause() {
            try {
                if ( AXWindowsMediaPlayer != null && AXWindowsMediaPlayer.openState == WMPLib.WMPOpenState.wmposMediaOpen ) {
                    // Saves the position before pausing, because Play later reloads the URL and
                    // needs it to resume.
                    _currentPosition = AXWindowsMediaPlayer.Ctlcontrols.currentPosition;
                    AXWindowsMediaPlayer.Ctlcontrols.pause();
                }
            }
            catch ( Exception ex ) {
                Trace.WriteLine( null, System.Diagnostics.TraceLevel.Error, ex );
            }
        }


        private void PauseButton_Click( object sender, EventArgs e ) {
            Pause();
        }

        private void StopButton_Click( object sender, EventArgs e ) {
            Stop();
        }

        private void PlayButton_Click( object sender, EventArgs e ) {
            // Replays the current FileName through the full path, so a device file is downloaded
            // again.
            Play( FileName );
        }

        private void VolumeTrackBar_Scroll( object sender, EventArgs e ) {
            AXWindowsMediaPlayer.settings.volume = VolumeTrackBar.Value;
        }

        private void MuteAllCheckbox_CheckedChanged( object sender, EventArgs e ) {
            AXWindowsMediaPlayer.settings.mute = MuteAllCheckbox.Checked;
        }

        /// <summary>
        /// The case numbers are the player's numeric play states, as labelled; only Stopped,
        /// Paused, Playing, MediaEnded, Ready and unknown values change the buttons.
        /// </summary>
        private void AXWindowsMediaPlayer_PlayStateChange( object sender, AxWMPLib._WMPOCXEvents_PlayStateChangeEvent e ) {
            switch ( e.newState ) {
                case 0: //Undefined
                    break;
                case 1: //Stopped
                    SetControlsStyle( ButtonStyle.Stop );
                    IsPlaying = false;
                    IsPause = false;
                    IsScanForward = false;
                    IsScanReserve = false;
                    break;
                case 2: //Paused
                    SetControlsStyle( ButtonStyle.Pause );
                    IsPlaying = false;
                    IsPause = true;
                    break;
                case 3: //Playing
                    // While a scan flag is set, Playing is ignored; the flags are cleared only by
                    // Stopped, MediaEnded, Ready or an unknown state.
                    if ( !IsScanForward && !IsScanReserve ) {
                        SetControlsStyle( ButtonStyle.Play );
                        IsPlaying = true;
                        IsPause = false;
                        IsScanForward = false;
                        IsScanReserve = false;
                    }
                    break;
                case 4: //ScanForward
                    IsScanForward = true;
                    break;
                case 5: //ScanReverse
                    IsScanReserve = true;
                    break;
                case 6: //Buffering
                    break;
                case 7: //Waiting
                    break;
                case 8: //MediaEnded
                    SetControlsStyle( ButtonStyle.Stop );
                    IsPlaying = false;
                    IsPause = false;
                    IsScanForward = false;
                    IsScanReserve = false;
                    break;
                case 9: //Transitioning
                    break;
                case 10: //Ready
                    SetControlsStyle( ButtonStyle.Stop );
                    IsPlaying = false;
                    IsPause = false;
                    IsScanForward = false;
                    IsScanReserve = false;
                    break;
                case 11: //Reconnecting
                    break;
                case 12: //Last
                    break;
                default:
                    SetControlsStyle( ButtonStyle.Disabled );
                    IsPlaying = false;
                    IsPause = false;
                    IsScanForward = false;
                    IsScanReserve = false;
                    break;
            }
        }
    }
}
