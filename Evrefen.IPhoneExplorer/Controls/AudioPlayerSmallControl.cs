using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Evrefen.Controls;
using Evrefen.Common;
using Evrefen.IPhoneExplorer.Media;
using Evrefen.IPhoneExplorer.Resources;
using Evrefen.IPhoneLib;

namespace Evrefen.IPhoneExplorer.Controls
{
    /// <summary>
    /// Displays a button to play sounds.
    /// </summary>
    public partial class AudioPlayerSmallControl : BaseUserControl
    {
        /// <summary>
        /// Created lazily by the Player property; code that checks _player for null avoids creating
        /// a player just to pause, stop or close.
        /// </summary>
        MCIMediaPlayer _player;
        private MCIMediaPlayer Player
        {
            get
            {
                if (_player == null)
                {
                    _player = new MCIMediaPlayer();

                    // Handlers are attached once, when the player is created, so the button states
                    // follow every player event.
                    _player.CloseFile += Player_CloseFile;
                    _player.Error += Player_Error;
                    _player.OpenFile += Player_OpenFile;
                    _player.PauseFile += Player_PauseFile;
                    _player.PlayFile += Player_PlayFile;
                    _player.StopFile += Player_StopFile;
                }

                return _player;
            }
        }
        private string FileName { get; set; }

        #region AudioLength

        /// <summary>
        /// Gets the audio length with all Seconds as TimeSpan formatted as string(hh:mm:ss)
        /// </summary>
        public TimeSpan? AudioLength
        {
            get
            {
                return Player.AudioLength;
            }
        }

        /// <summary>
        /// Gets the Audio Length formatted (hh:mm:ss)
        /// </summary>
        public string AudioLengthFormated
        {
            get
            {
                if (!Player.AudioLength.HasValue)
                {
                    return null;
                }
                else
                {
                    // TimeSpan.ToString gives "hh:mm:ss", e.g. 185 seconds becomes "00:03:05"; one
                    // day or more adds a "d." prefix.
                    return Player.AudioLength.Value.ToString();
                }
            }
        }

        #endregion

        /// <summary>
        /// Crate a new instance of AudioPlayerSmallControl
        /// </summary>
        public AudioPlayerSmallControl()
        {
            InitializeComponent();

            // Sets the texts once at creation. The null sender marks a direct call rather than a
            // CultureChanged event.
            SetCultureTexts(null, EventArgs.Empty);
            SetSpecialSymbols();
        }

        /// <summary>
        /// Create a new instance of AudioPlayerSmallControl and set up it to display
        /// the content for a frame based page of iPhone-Explorer.
        /// </summary>
        /// <param name="frame">the frame of iPhone-Explorer to which the control belongs.</param>
        public AudioPlayerSmallControl(Frame frame)
            : base(frame, ListType.Music)
        {
            InitializeComponent();

            frame.CultureChanged += SetCultureTexts;
            SetCultureTexts(null, EventArgs.Empty);
            SetSpecialSymbols();
        }

        /// <summary>
        /// Sets the Play symbol, which the designer leaves unset, and changes all symbol colours
        /// from WhiteSmoke to White.
        /// </summary>
        private void SetSpecialSymbols()
        {
            PlayButton.SpecialSymbol = GlassButton.SpecialSymbols.RightTriangle;
            PlayButton.SpecialSymbolColor = Color.White;

            PauseButton.SpecialSymbol = GlassButton.SpecialSymbols.Pause;
            PauseButton.SpecialSymbolColor = Color.White;

            StopButton.SpecialSymbol = GlassButton.SpecialSymbols.StopSquare;
            StopButton.SpecialSymbolColor = Color.White;
        }

        #region SetCultureTexts

        /// <summary>
        /// Localize texts within control.
        /// </summary>
        public void SetCultureTexts(object sender, EventArgs e)
        {
            PlayButton.ToolTipText    = Strings.Play;
            PauseButton.ToolTipText   = Strings.Pause;
            StopButton.ToolTipText    = Strings.Stop;
            VolumeLabel.Text          = Strings.Volume;
            MuteAllCheckbox.Text      = Strings.Mute;
            NotSupportedFileFormatLabel.Text = Strings.AudioFileFormatNotSupported;
            ListViewItemToolTip.SetToolTip(NotSupportedFileFormatLabel, Strings.AudioFileFormatNotSupportedToolTip);
        }
        #endregion                 

        /// <summary>
        /// Leaves VolumeTrackBar unchanged.
        /// </summary>
        private void EnableControl(bool enable)
        {
            PlayButton.Enabled = enable;
            PauseButton.Enabled = enable;
            StopButton.Enabled = enable;
            MuteAllCheckbox.Enabled = enable;
        }

        /// <summary>
        /// Has side effects: shows the warning panel and sets PlayButton.Enabled. Null or blank
        /// names count as unsupported. The extension check ignores case, so "song.Mp3" passes.
        /// </summary>
        private bool IsSupportedFileFormat(string file)
        {
            bool isSupported = !file.IsNullOrTrimmedEmpty();

            if (isSupported)
            {
                isSupported = Path.GetExtension(file).ToUpper().Equals(".MP3") ||
                              Path.GetExtension(file).ToUpper().Equals(".WAV");
            }

            NotSupportedFileFormatPanel.Visible = !isSupported;

            PlayButton.Enabled = isSupported;

            return isSupported;
        }

        /// <summary>
        /// If file was downloaded from iPhone, play it.
        /// </summary>
        /// <param name="result">Informations about the transfer.</param>
        protected override void DownloadFinished(TransferResult result)
        {
            base.DownloadFinished(result);

            if (result == null || result.Loaded.Count == 0)
            {
                return;
            }

            // Only the first loaded file is played; any further ones are ignored.
            FileName = result.Loaded[0];
            // The name comparison ignores case, so the same file is not closed and reopened.
            if (!String.Equals(Player.FileName, FileName, StringComparison.InvariantCultureIgnoreCase))
            {
                Player.Close();
            }
            Player.Play(FileName);

            // Update settings to actual player settings.
            VolumeTrackBar.Enabled = true;
            // The track bar range is 0 to 1000, and TrackBar.Value throws if the player volume is
            // outside it.
            VolumeTrackBar.Value = Convert.ToInt32(Player.VolumeAll);
        }
       
        /// <summary>
        /// Sets the file that should be played when the Play button is pressed.
        /// </summary>
        /// <param name="fileName">The file to play.</param>
        public void SetFileToPlay(string fileName)
        {
            // An unsupported name returns here without throwing, leaving the warning panel shown
            // and Play disabled.
            if (!IsSupportedFileFormat(fileName))
            {
                return;
            }

            // Check if file needs to be downloaded.
            if (fileName.StartsWith("/"))
            {
                // File starts with '/' => we need to transfer it from iPhone.
                // Save file name to process within the callback invoked after file was downloaded.

                FileName = fileName;
                // Device paths are only stored; the existence check and closing the player happen
                // after the download, in DownloadFinished.
                return;
            }

            if (!File.Exists(fileName))
            {
                // Set up controls e.g. if file name was invalid.
                PlayButton.Enabled = false;
                VolumeTrackBar.Enabled = true;
                MuteAllCheckbox.Enabled = true;
                // The controls are set before throwing, so the caller gets a consistent state and
                // must handle the exception.
                throw new FileNotFoundException(
                    String.Format("The file '{0}' were not found.", fileName),
                    fileName);
            }

            // Closes the previous file only if a player exists.
            if (_player != null)
            {
                Player.Close();
            }

            // Enable controls.
            PlayButton.Enabled = true;
            VolumeTrackBar.Enabled = true;
            MuteAllCheckbox.Enabled = true;
            FileName = fileName;
        }

        /// <summary>
        /// Play a medium file.
        /// </summary>
        /// <param name="fileName">the file to play.</param>
        public void Play(string fileName)
        {
            if (!IsSupportedFileFormat(fileName))
            {
                return;
            }

            // This can throw FileNotFoundException for a missing local file.
            SetFileToPlay(fileName);

            // Play it; a device file is downloaded first and played when the transfer completes.
            PlayButton_Click(this, EventArgs.Empty);
        }

        /// <summary>
        /// Stop playing a file.
        /// </summary>
        public void Stop()
        {
            if (_player != null)
            {
                Player.Stop();
                Player.Close();
            }
        }

        /// <summary>
        /// Pause playing a file.
        /// </summary>
        public void Pause()
        {
            if (_player != null)
            {
                Player.Pause();
            }
        }

        private void PauseButton_Click(object sender, EventArgs e)
        {
            Player.Pause();
        }

        private void StopButton_Click(object sender, EventArgs e)
        {
            // Unlike Stop(), this leaves the file open, so it can be played again without
            // reopening.
            Player.Stop();
        }

        private void PlayButton_Click(object sender, EventArgs e)
        {
            // Nothing happens until SetFileToPlay or Play has stored a name.
            if (FileName.IsNullOrTrimmedEmpty())
            {
                return;
            }

            // Check if file needs to be transfered from iPhone.
            if (FileName.StartsWith("/"))
            {
                // Download of the file runs async in background and the control
                // will play the sound after the file is transfered.
                this.Cursor = Cursors.WaitCursor;
                // DownloadFinished runs when the transfer completes and then starts playback.
                DownloadFileAsync(FileName, this.Frame.UserSettings.CustomTempPath, true, DownloadFinished );
            }
            else
            {
                // Local file: play it directly.
                Player.Play(FileName);
            }
        }

        #region Player Events

        private void Player_StopFile(object sender, EventArgs e)
        {
            PlayButton.Enabled = true;
            PauseButton.Enabled = false;
            StopButton.Enabled = false;
        }

        /// <summary>
        /// While playing, only Pause and Stop are enabled.
        /// </summary>
        private void Player_PlayFile(object sender, EventArgs e)
        {
            PlayButton.Enabled = false;
            PauseButton.Enabled = true;
            StopButton.Enabled = true;
        }

        /// <summary>
        /// While paused, Play resumes and Stop stays available.
        /// </summary>
        private void Player_PauseFile(object sender, EventArgs e)
        {        
            PlayButton.Enabled = true;
            PauseButton.Enabled = false;
            StopButton.Enabled = true;
        }
        
        /// <summary>
        /// Open, stop and close all return to the idle state where only Play is enabled.
        /// </summary>
        private void Player_OpenFile(object sender, OpenFileEventArgs e)
        {
            PlayButton.Enabled = true;
            PauseButton.Enabled = false;
            StopButton.Enabled = false;
        }
        
        private void Player_Error(object sender, MCIErrorEventArgs e)
        {
            // MCI errors are only traced at Verbose level and do not change the buttons.
            Evrefen.Common.Trace.WriteLine(null, TraceLevel.Verbose, String.Format("MCI-Error: {0} = {1}", e.ErrorCode, e.ErrorDescription));
        }

        private void Player_CloseFile(object sender, EventArgs e)
        {
            PlayButton.Enabled = true;
            PauseButton.Enabled = false;
            StopButton.Enabled = false;
        }
        
        #endregion Player Events

        private void VolumeTrackBar_Scroll(object sender, EventArgs e)
        {
            // The track bar value is never negative, so the conversion to uint cannot fail.
            Player.VolumeAll = Convert.ToUInt32((VolumeTrackBar.Value));
        }

        private void MuteAllCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            Player.MuteAll = MuteAllCheckbox.Checked;
        }

    }
}
