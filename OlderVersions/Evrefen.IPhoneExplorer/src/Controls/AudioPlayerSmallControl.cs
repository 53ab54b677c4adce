/*
 * Plays MP3 and WAV files, either from local disk or, for paths starting with "/", by first
 * downloading them through the base control and then playing the downloaded copy. The MCI player
 * is created lazily on first access to Player, and the same step wires its open, play, pause,
 * stop, close and error events to handlers that switch the Play, Pause and Stop buttons.
 * SetFileToPlay checks and records FileName. PlayButton_Click then either plays that file directly
 * or starts a download, and DownloadFinished plays the result and syncs the volume slider. Volume
 * and mute changes go straight to the player.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.Controls;
using Evrefen.IPhoneExplorer.Media;

namespace Evrefen.IPhoneExplorer.Controls
{
    public partial class AudioPlayerSmallControl : BaseUserControl
    {
        #region Fields

        /// <summary>
        /// Stays null until Player is first read, so Stop, Pause and SetFileToPlay test this field
        /// to avoid creating a player only to close it.
        /// </summary>
        private MCIMediaPlayer _player;

        #endregion

        private MCIMediaPlayer Player
        {
            get
            {
                // Handlers are attached only here, so each one is subscribed exactly once for the
                // player's lifetime.
                if (_player == null)
                {
                    _player = new MCIMediaPlayer();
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

        /// <summary>
        /// Holds either a local path or a device path starting with "/". PlayButton_Click does
        /// nothing while it is empty.
        /// </summary>
        private string FileName { get; set; }

        public AudioPlayerSmallControl()
        {
            InitializeComponent();
            // Without a frame there is no culture event to subscribe to, so the texts are set only
            // once.
            SetCultureTexts(null, EventArgs.Empty);
            SetSpecialSymbols();
        }

        public AudioPlayerSmallControl(Frame frame)
            : base(frame, ListType.Music)
        {
            InitializeComponent();
            frame.CultureChanged += SetCultureTexts;
            SetCultureTexts(null, EventArgs.Empty);
            SetSpecialSymbols();
        }

        /// <summary>
        /// The designer gives PlayButton no symbol, so Play is assigned here, and all three symbols
        /// are recoloured white.
        /// </summary>
        private void SetSpecialSymbols()
        {
            PlayButton.SpecialSymbol = GlassButton.SpecialSymbols.Play;
            PlayButton.SpecialSymbolColor = Color.White;
            PauseButton.SpecialSymbol = GlassButton.SpecialSymbols.Pause;
            PauseButton.SpecialSymbolColor = Color.White;
            StopButton.SpecialSymbol = GlassButton.SpecialSymbols.Stop;
            StopButton.SpecialSymbolColor = Color.White;
        }

        public void SetCultureTexts(object sender, EventArgs e)
        {
            PlayButton.ToolTipText = Resources.Strings.Play;
            PauseButton.ToolTipText = Resources.Strings.Pause;
            StopButton.ToolTipText = Resources.Strings.Stop;
            VolumeLabel.Text = Resources.Strings.Volume;
            MuteAllCheckbox.Text = Resources.Strings.Mute;
            NotSupportedFileFormatLabel.Text = Resources.Strings.AudioFileFormatNotSupported;
            ListViewItemToolTip.SetToolTip(NotSupportedFileFormatLabel, Resources.Strings.AudioFileFormatNotSupportedToolTip);
        }

        private void EnableControl(bool enable)
        {
            PlayButton.Enabled = enable;
            PauseButton.Enabled = enable;
            StopButton.Enabled = enable;
            MuteAllCheckbox.Enabled = enable;
        }

        public TimeSpan? AudioLength { get { return Player.AudioLength; } }

        /// <summary>
        /// Returns null while the length is unknown; otherwise it uses TimeSpan's default format,
        /// e.g. 3 min 25 s gives "00:03:25".
        /// </summary>
        public string AudioLengthFormated
        {
            get
            {
                if (!AudioLength.HasValue)
                {
                    return null;
                }
                return Player.AudioLength.Value.ToString();
            }
        }

        /// <summary>
        /// Also updates the UI as a side effect: it shows the warning panel and disables Play for
        /// rejected names. The extension check ignores case, so "a.Mp3" passes and "a.ogg" is
        /// rejected.
        /// </summary>
        private bool IsSupportedFileFormat(string file)
        {
            var enable = !file.IsNullOrTrimmedEmpty();
            if (enable)
            {
                enable = Path.GetExtension(file).ToUpper().Equals(".MP3") || Path.GetExtension(file).ToUpper().Equals(".WAV");
            }

            NotSupportedFileFormatPanel.Visible = !enable;
            PlayButton.Enabled = enable;
            return enable;
        }

        protected override void DownloadFinished(Evrefen.IPhoneLib.TransferResult result)
        {
            base.DownloadFinished(result);
            // A transfer that loaded nothing leaves the player untouched.
            if (result == null || result.Loaded.Count == 0)
            {
                return;
            }
            FileName = result.Loaded[0];
            // The player is closed only when a different file is open, so replaying the same
            // download reuses the opened file.
            if (!string.Equals(Player.FileName, FileName, StringComparison.InvariantCultureIgnoreCase))
            {
                Player.Close();
            }
            Player.Play(FileName);

            VolumeTrackBar.Enabled = true;
            // TrackBar.Value throws if VolumeAll falls outside the designer range of 0 to 1000.
            VolumeTrackBar.Value = Convert.ToInt32(Player.VolumeAll);
        }

        public void SetFileToPlay(string fileName)
        {
            if (!IsSupportedFileFormat(fileName))
            {
                return;
            }
            // Device paths are recorded without any local existence check; they are downloaded
            // when Play is pressed.
            if (fileName.StartsWith("/"))
            {
                FileName = fileName;
                return;
            }

            // For a missing local file, Play is disabled while volume and mute stay usable, and
            // the exception reaches the caller.
            if (!File.Exists(fileName))
            {
                PlayButton.Enabled = false;
                VolumeTrackBar.Enabled = true;
                MuteAllCheckbox.Enabled = true;
                throw new FileNotFoundException(string.Format("The file '{0}' were not found.", fileName), fileName);
            }

            if (_player != null)
            {
                Player.Close();
            }

            PlayButton.Enabled = true;
            VolumeTrackBar.Enabled = true;
            MuteAllCheckbox.Enabled = true;
            FileName = fileName;
        }

        public void Play(string fileName)
        {
            if (!IsSupportedFileFormat(fileName))
            {
                return;
            }
            // If SetFileToPlay throws, PlayButton_Click is not reached.
            SetFileToPlay(fileName);
            // A device file is downloaded first and played when the transfer completes.
            PlayButton_Click(this, EventArgs.Empty);
        }

        public void Stop()
        {
            // Closing after stopping forces the next play to reopen the file.
            if (_player != null)
            {
                Player.Stop();
                Player.Close();
            }
        }

        public void Pause()
        {
            if (_player != null)
            {
                Player.Pause();
            }
        }

        #region Events

        /// <summary>
        /// These handlers read Player, which creates the player if none exists yet.
        /// </summary>
        private void PauseButton_Click(object sender, EventArgs e)
        {
            Player.Pause();
        }

        private void StopButton_Click(object sender, System.EventArgs e)
        {
            Player.Stop();
        }

        private void PlayButton_Click(object sender, System.EventArgs e)
        {
            if (FileName.IsNullOrTrimmedEmpty())
            {
                return;
            }
            if (FileName.StartsWith("/"))
            {
                Cursor = Cursors.WaitCursor;
                // The wait cursor stays set while the download runs, and DownloadFinished plays
                // the file once the transfer completes.
                DownloadFileAsync(FileName, Frame.UserSettings.CustomTempPath, true, DownloadFinished);
            }
            else
            {
                Player.Play(FileName);
            }
        }

        #endregion

        #region MCIMediaPlayer events

        private void Player_StopFile(object sender, EventArgs e)
        {
            PlayButton.Enabled = true;
            PauseButton.Enabled = false;
            StopButton.Enabled = false;
        }

        private void Player_PlayFile(object sender, EventArgs e)
        {
            PlayButton.Enabled = false;
            PauseButton.Enabled = true;
            StopButton.Enabled = true;
        }

        /// <summary>
        /// Stop stays enabled while paused so a paused track can still be stopped.
        /// </summary>
        private void Player_PauseFile(object sender, EventArgs e)
        {
            PlayButton.Enabled = true;
            PauseButton.Enabled = false;
            StopButton.Enabled = true;
        }

        private void Player_OpenFile(object sender, OpenFileEventArgs e)
        {
            PlayButton.Enabled = true;
            PauseButton.Enabled = false;
            StopButton.Enabled = false;
        }

        private void Player_Error(object sender, MCIErrorEventArgs e)
        {
            // MCI errors are only written to the trace at Verbose level; the user sees no message.
            Trace.WriteLine((IWin32Window)null, System.Diagnostics.TraceLevel.Verbose, string.Format("MCI-Error: {0} = {1}",
                    e.ErrorCode, e.ErrorDescription));
        }

        private void Player_CloseFile(object sender, EventArgs e)
        {
            PlayButton.Enabled = true;
            PauseButton.Enabled = false;
            StopButton.Enabled = false;
        }

        #endregion

        #region Other events

        private void VolumeTrackBar_Scroll(object sender, EventArgs e)
        {
            // The slider's 0 to 1000 position is passed to the player unchanged, e.g. 500 becomes
            // VolumeAll 500.
            Player.VolumeAll = Convert.ToUInt32(VolumeTrackBar.Value);
        }

        private void MuteAllCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            Player.MuteAll = MuteAllCheckbox.Checked;
        }

        #endregion
    }
}
