/*
 * Plays MP3 and WAV files through an MCI player and lets the user pick a ringtone cut range on a
 * range bar and in two mm:ss boxes. A file arrives through SetFileToPlay or Play, which check its
 * extension, hand it to a lazily created MCIMediaPlayer and scale the range bar in seconds to the
 * file's length. The player's open, play, pause, stop and close events then set which transport
 * buttons are enabled. The bar and the two boxes are kept in step through their change handlers,
 * which also seek the player and, while "Only max size" is checked, hold the span to 30 seconds.
 * The _initialize flag is set while SetFileToPlay fills the boxes, so the end box handler does not
 * move the start.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using Evrefen.IPhoneExplorer.Resources;
using System.IO;
using Evrefen.Common;
using Evrefen.IPhoneExplorer.Media;
using Evrefen.Controls;

namespace Evrefen.IPhoneExplorer.Controls
{
    /// <summary>
    /// Contol for a Audio player
    /// </summary>
    public partial class AudioPlayerControl : BaseUserControl
    {
        /// <summary>
        /// Stays null until the Player property is first read; Stop, Pause and SetFileToPlay test
        /// this field rather than the property so they don't create a player just to stop or close
        /// it.
        /// </summary>
        private MCIMediaPlayer _player = null;
        /// <summary>
        /// True only while SetFileToPlay writes the initial cut boxes; the two TextChanged handlers
        /// read it to change their clamping during that step.
        /// </summary>
        private bool _initialize;

        private MCIMediaPlayer Player
        {
            get
            {
                // The player is created on first use and subscribed once to all six player events;
                // every later read returns the same instance.
                if (_player == null)
                {
                    _player = new MCIMediaPlayer();
                    _player.CloseFile += new EventHandler(Player_CloseFile);
                    _player.Error += new EventHandler<MCIErrorEventArgs>(Player_Error);
                    _player.OpenFile += new EventHandler<OpenFileEventArgs>(Player_OpenFile);
                    _player.PauseFile += new EventHandler(Player_PauseFile);
                    _player.PlayFile += new EventHandler(Player_PlayFile);
                    _player.StopFile += new EventHandler(Player_StopFile);
                }
                return _player;
            }
        }

        private string FileName
        {
            get; set;
        }

        public TimeSpan? AudioLength
        {
            get
            {
                TimeSpan cuttingSpan = SoundCutEnd - SoundCutStart;
                // A cut span counts only if it is positive and shorter than the file, e.g. 00:10
                // to 00:40 on a 3-minute file gives 30 s; a zero or full-length span falls back to
                // the whole file's length.
                if ((cuttingSpan.TotalSeconds > 0) && (cuttingSpan.TotalSeconds < Player.AudioLength.Value.TotalSeconds))
                {
                    return cuttingSpan;
                }
                else
                {
                    return Player.AudioLength;
                }
            }
        }

        public string AudioLengthFormated
        {
            get
            {
                TimeSpan? length = AudioLength;
                if (length == null)
                {
                    return null;
                }
                else
                {
                    // TimeSpan's default format, so a 30-second cut reads "00:00:30".
                    return AudioLength.Value.ToString();
                }
            }
        }

        public TimeSpan SoundCutStart
        {
            get
            {
                if (CutFromTextBox != null)
                {
                    TimeSpan result;
                    // The boxes hold mm:ss, so "00:" is prefixed to read them as h:mm:ss, e.g.
                    // "01:30" becomes 1 min 30 s; any text that fails to parse gives zero.
                    if (TimeSpan.TryParse("00:" + CutFromTextBox.Text, out result))
                    {
                        return result;
                    }
                }
                return new TimeSpan(0, 0, 0);
            }
        }

        public TimeSpan SoundCutEnd
        {
            get
            {
                if (CutToTextBox != null)
                {
                    TimeSpan result;
                    if (TimeSpan.TryParse("00:" + CutToTextBox.Text, out result))
                    {
                        return result;
                    }
                }
                return new TimeSpan(0, 0, 0);
            }
        }

        /// <summary>
        /// Longest cut allowed while "Only max size" is checked; shared by all instances.
        /// </summary>
        private static TimeSpan _maxCuttingSize = new TimeSpan(0, 0, 30);

        #region Constructor

        /// <summary>
        /// Standard Constructor for Windows Forms Designer
        /// </summary>
        public AudioPlayerControl()
            : base()
        {
            InitializeComponent();
            SetCultureTexts(null, EventArgs.Empty);
            SetSpecialSymbols();
        }

        /// <summary>
        /// Initializes a new instance of the class using the specified frame.
        /// </summary>
        /// <param name="frame"><see cref="Frame"/> to use to interact with the user.</param>
        public AudioPlayerControl(Frame frame)
            : base(frame, new ListType[] { ListType.Music })
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            // Texts are refreshed whenever the frame's culture changes, and once now for the
            // current culture.
            frame.CultureChanged += new EventHandler(SetCultureTexts);
            SetCultureTexts(null, EventArgs.Empty);
            SetSpecialSymbols();
        }

        #endregion

        /// <summary>
        /// Set the symbols of the buttons.
        /// </summary>
        void SetSpecialSymbols()
        {
            // Sets the play symbol, which the designer leaves unset, and redraws all three symbols
            // in white.
            PlayButton.SpecialSymbol = GlassButton.SpecialSymbols.Play;
            PlayButton.SpecialSymbolColor = Color.White;
            PauseButton.SpecialSymbol = GlassButton.SpecialSymbols.Pause;
            PauseButton.SpecialSymbolColor = Color.White;
            StopButton.SpecialSymbol = GlassButton.SpecialSymbols.Stop;
            StopButton.SpecialSymbolColor = Color.White;
        }

        public void SetCultureTexts(object sender, EventArgs e)
        {
            PlayButton.ToolTipText = Strings.Play;
            PauseButton.ToolTipText = Strings.Pause;
            StopButton.ToolTipText = Strings.Stop;
            VolumeLabel.Text = Strings.Volume;
            TrebleLabel.Text = Strings.Treble;
            BassLabel.Text = Strings.Bass;
            MuteAllCheckbox.Text = Strings.Mute;
            CuttingLabel.Text = "Ringtone cutting";
            NotSupportedFileFormatLabel.Text = Strings.AudioFileFormatNotSupported;
            // The tooltip is attached to the label inside the panel that IsSupportedFileFormat
            // shows for rejected files.
            ListViewItemToolTip.SetToolTip(NotSupportedFileFormatLabel, Strings.AudioFileFormatNotSupportedToolTip);
        }

        private void ResetControl()
        {
            PlayButton.Enabled = false;
            PauseButton.Enabled = false;
            StopButton.Enabled = false;            
            MuteAllCheckbox.Enabled = false;
        }

        private bool IsSupportedFileFormat(string file)
        {
            // Null or blank names are rejected before Path.GetExtension is called.
            bool result = !file.IsNullOrTrimmedEmpty();
            if(result)
            {
                // The comparison ignores case, so "Song.mp3" passes and "clip.m4a" does not.
                result = Path.GetExtension(file).ToUpper().Equals(".MP3") || Path.GetExtension(file).ToUpper().Equals(".WAV");
            }
            // Besides returning the answer, this shows the error panel and enables or disables
            // play, mute and the cutting controls to match it.
            NotSupportedFileFormatPanel.Visible = !result;
            PlayButton.Enabled = result;
            MuteAllCheckbox.Enabled = result;
            CutFromTextBox.Enabled = result;
            CutToTextBox.Enabled = result;
            CuttingRangeBar.Enabled = result;
            return result;
        }

        private string ConvertTimeSpanToString(TimeSpan span)
        {
            // Only the minutes and seconds components are written, so 90 s gives "01:30" and 3725
            // s (1 h 2 min 5 s) gives "02:05".
            return "{0:00}:{1:00}".FormatPlaceHolders(span.Minutes, span.Seconds);
        }

        /// <summary>
        /// Sets the file name to play.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        public void SetFileToPlay(string fileName)
        {
            try
            {
                if (!IsSupportedFileFormat(fileName))
                {
                    return;
                }

                // For a missing file the exception is thrown here and caught below, so callers
                // only see a trace entry and a disabled play button.
                if (!File.Exists(fileName))
                {
                    PlayButton.Enabled = false;
                    VolumeTrackBar.Enabled = true;
                    TrebleTrackBar.Enabled = true;
                    BassTrackBar.Enabled = true;
                    throw new FileNotFoundException("The file '{0}' were not found.".FormatPlaceHolders(fileName), fileName);
                }
                else
                {

                    if (_player != null)
                    {
                        // Closes whatever file the existing player holds before the new name is
                        // assigned.
                        Player.Close();
                    }

                    FileName = fileName;

                    PlayButton.Enabled = true;
                    VolumeTrackBar.Enabled = true;
                    TrebleTrackBar.Enabled = true;
                    BassTrackBar.Enabled = true;

                    Player.FileName = FileName;

                    CuttingRangeBar.Minimum = 0.0d;
                    // The range bar is scaled in seconds and covers the full length of the new
                    // file.
                    CuttingRangeBar.Maximum = Player.AudioLength == null ? 0.0d : Player.AudioLength.Value.TotalSeconds;
                    // Starts with the whole file selected as the cut range.
                    CuttingRangeBar.RangeMinimum = CuttingRangeBar.Minimum;
                    CuttingRangeBar.RangeMaximum = CuttingRangeBar.Maximum;

                    _initialize = true;

                    // Writing the start box runs CutFromTextBox_TextChanged, which with
                    // _initialize set writes start + 30 s into the end box; the next line then
                    // overwrites the end box with the full length.
                    CutFromTextBox.Text = ConvertTimeSpanToString(TimeSpan.FromSeconds((double)CuttingRangeBar.RangeMinimum));
                    CutToTextBox.Text = ConvertTimeSpanToString(TimeSpan.FromSeconds((double)CuttingRangeBar.Maximum));

                    _initialize = false;
                }
            }
            catch(Exception ex)
            {
                Evrefen.Common.Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
            }
        }

        /// <summary>
        /// Starts the playback of the sound.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        public void Play(string fileName)
        {
            // Besides rejecting the file, this call refreshes the error panel and enabled state of
            // the controls.
            if (!IsSupportedFileFormat(fileName))
            {
                return;
            }

            FileName = fileName;
            try
            {
                // The file is reloaded only if the player has none or a different one, compared
                // without case, so pressing play again after a pause keeps the loaded file and its
                // cut range.
                if (Player.FileName.IsNullOrTrimmedEmpty() || !Player.FileName.Equals(FileName, StringComparison.InvariantCultureIgnoreCase))
                {
                    Player.Close();

                    // For a different file, SetFileToPlay repeats the format check and resets the
                    // cut range and boxes.
                    SetFileToPlay(fileName);
                }

                Player.Play(FileName);
                // The sliders are set from the player's current levels after playback starts; a
                // programmatic Value change does not raise Scroll, so this does not write the
                // levels back.
                TrebleTrackBar.Value = Convert.ToInt32(Player.VolumeTreble);
                BassTrackBar.Value = Convert.ToInt32(Player.VolumeBass);
                VolumeTrackBar.Value = Convert.ToInt32(Player.VolumeAll);
            }
            catch (Exception ex)
            {
                Evrefen.Common.Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
            }
        }

        /// <summary>
        /// Stops playback of the sound.
        /// </summary>
        public void Stop()
        {
            try
            {
                // Without a player there is nothing to stop; calling Close after Stop makes the
                // next Play reload the file through SetFileToPlay.
                if (_player != null)
                {
                    Player.Stop();
                    Player.Close();
                }
            }
            catch (Exception ex)
            {
                Evrefen.Common.Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
            }
        }

        /// <summary>
        /// Pause playback of the sound.
        /// </summary>
        public void Pause()
        {
            try
            {
                if (_player != null)
                {
                    Player.Pause();
                }
            }
            catch (Exception ex)
            {
                Evrefen.Common.Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
            }
        }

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
            // Uses the name stored by the last SetFileToPlay or Play call.
            Play(FileName);
        }

        /// <summary>
        /// Button states follow the player: stopped or closed allows only play, playing allows
        /// pause and stop, paused allows play and stop.
        /// </summary>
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

        private void Player_PauseFile(object sender, EventArgs e)
        {
            PlayButton.Enabled = true;
            PauseButton.Enabled = false;
            StopButton.Enabled = true;
        }

        private void Player_OpenFile(object sender, OpenFileEventArgs e)
        {
            // Mute is enabled here as well as in IsSupportedFileFormat.
            PlayButton.Enabled = true;
            PauseButton.Enabled = false;
            StopButton.Enabled = false;
            MuteAllCheckbox.Enabled = true;
        }

        private void Player_Error(object sender, MCIErrorEventArgs e)
        {
            // MCI errors are only traced at verbose level; the buttons are left as they are.
            Evrefen.Common.Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, string.Format("MCI-Error: {0} = {1}", e.ErrorCode, e.ErrorDescription));
        }

        private void Player_CloseFile(object sender, EventArgs e)
        {
            PlayButton.Enabled = true;
            PauseButton.Enabled = false;
            StopButton.Enabled = false;
        }

        private void TrebleTrackBar_Scroll(object sender, EventArgs e)
        {
            try
            {
                // Trackbar values run 0 to 1000, so the conversion to an unsigned value cannot go
                // negative here; any exception from the player is traced and dropped.
                Player.VolumeTreble = Convert.ToUInt32(TrebleTrackBar.Value);
            }
            catch (Exception ex)
            {
                Evrefen.Common.Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
            }
        }

        private void BassTrackBar_Scroll(object sender, EventArgs e)
        {
            try
            {
                Player.VolumeBass = Convert.ToUInt32(BassTrackBar.Value);
            }
            catch (Exception ex)
            {
                Evrefen.Common.Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
            }
        }

        private void VolumeTrackBar_Scroll(object sender, EventArgs e)
        {
            try
            {
                Player.VolumeAll = Convert.ToUInt32(VolumeTrackBar.Value);
            }
            catch (Exception ex)
            {
                Evrefen.Common.Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
            }
        }

        private void MuteAllCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            // Reading Player here creates a player if none exists yet.
            Player.MuteAll = MuteAllCheckbox.Checked;
        }

        /// <summary>
        /// Each write below fires the box's TextChanged handler, which sets the bar back from the
        /// box and may clamp the other end. Dragging the start from 0 to 10 with the end at 60 and
        /// "Only max size" checked moves the end to 40, so the second write finds "00:40" already
        /// there.
        /// </summary>
        private void CuttingRangeBar_RangeChanging(object sender, EventArgs e)
        {
            CutFromTextBox.Text = ConvertTimeSpanToString(TimeSpan.FromSeconds((double)CuttingRangeBar.RangeMinimum));
            CutToTextBox.Text = ConvertTimeSpanToString(TimeSpan.FromSeconds((double)CuttingRangeBar.RangeMaximum));
        }

        private void CutFromTextBox_TextChanged(object sender, EventArgs e)
        {
            CuttingRangeBar.RangeMinimum = SoundCutStart.TotalSeconds;
            // The player seeks only from here, so a change to the end box alone takes effect on
            // the player once the start box next changes.
            Player.Seek(SoundCutStart, SoundCutEnd);

            // While _initialize is set, the end box is always rewritten to start + 30 s, whatever
            // the checkbox says. SetFileToPlay then writes the full length back to it.
            if(_initialize || (OnlyMaxCheckBox.Checked && ((SoundCutEnd - SoundCutStart) > _maxCuttingSize)))
            {
                CutToTextBox.Text = ConvertTimeSpanToString(SoundCutStart.Add(_maxCuttingSize));
            }
        }

        private void CutToTextBox_TextChanged(object sender, EventArgs e)
        {
            CuttingRangeBar.RangeMaximum = SoundCutEnd.TotalSeconds;
            // Moves the start so the span is exactly 30 s, e.g. start 00:05 and end 01:00 give
            // start "00:30"; that write runs the start box handler, which seeks to 00:30–01:00 and
            // finds no span to trim.
            if (!_initialize && OnlyMaxCheckBox.Checked && ((SoundCutEnd - SoundCutStart) > _maxCuttingSize))
            {
                CutFromTextBox.Text = ConvertTimeSpanToString(SoundCutEnd.Add(TimeSpan.FromSeconds(_maxCuttingSize.TotalSeconds * -1)));
            }
        }
    }
}
