/*
 * A user control that plays one MP3 or WAV file through a lazily created MCIMediaPlayer and lets
 * the user set volume, treble, bass and mute, and choose a cut range. SetFileToPlay checks and
 * loads a file, sizes the range bar to the file length in seconds and fills the two mm:ss boxes;
 * Play calls it again whenever the player holds a different file. The range bar and the two boxes
 * update each other through their change handlers, and with the "only max" box checked they hold
 * the range to at most 30 seconds. The player's open, play, pause, stop and close events decide
 * which transport buttons are enabled.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Evrefen.IPhoneExplorer.Media;
using Evrefen.Common;
using Evrefen.IPhoneExplorer.Base;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.IPhoneExplorer.Controls
{
    public partial class AudioPlayerControl : BaseUserControl
    {
        /// <summary>
        /// Longest cut range allowed while OnlyMaxCheckBox is checked; both TextChanged handlers
        /// clamp to it.
        /// </summary>
        static TimeSpan _maxCuttingSize = new TimeSpan(0, 0, 30);
        #region Properties

        MCIMediaPlayer _player;
        /// <summary>
        /// Creates the player on first read and subscribes its events once, so every later read
        /// returns the same wired instance. Code that must not create a player just to act on it
        /// tests _player instead.
        /// </summary>
        MCIMediaPlayer Player
        {
            get
            {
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

        /// <summary>
        /// Last file passed to Play or SetFileToPlay; the Play button replays it.
        /// </summary>
        string FileName { get; set; }

        /// <summary>
        /// True only while SetFileToPlay writes the initial box texts; it changes how both
        /// TextChanged handlers react.
        /// </summary>
        bool _initialize = false;

        /// <summary>
        /// Returns the cut span when it is positive and shorter than the whole file, else the
        /// player's full length. Example: boxes 00:10 and 00:40 on a 180 s file give 30 s; an end
        /// at or before the start gives 180 s.
        /// </summary>
        public TimeSpan? AudioLength
        {
            get
            {
                TimeSpan span = this.SoundCutEnd.Subtract(this.SoundCutStart);
                if (span.TotalSeconds > 0)
                {
                    if (span.TotalSeconds < this.Player.AudioLength.Value.TotalSeconds)
                    {
                        return span;
                    }
                }
                return this.Player.AudioLength;
            }
        }

        /// <summary>
        /// TimeSpan's default format, so 30 seconds reads "00:00:30".
        /// </summary>
        public string AudioLengthFormated
        {
            get
            {
                if (AudioLength == null)
                    return null;

                return this.AudioLength.Value.ToString();
            }
        }


        /// <summary>
        /// The box holds mm:ss, so "00:" is put in front to make hh:mm:ss for TimeSpan.TryParse;
        /// "01:15" becomes 1 minute 15 seconds. Any text that does not parse counts as zero.
        /// </summary>
        public TimeSpan SoundCutStart
        {
            get
            {
                if (this.CutFromTextBox != null)
                {
                    TimeSpan cutTime;
                    if (TimeSpan.TryParse("00:{0}".FormatPlaceHolders(this.CutFromTextBox.Text), out cutTime))
                        return cutTime;
                }
                return new TimeSpan(0, 0, 0);
            }
        }

        /// <summary>
        /// Same parsing as SoundCutStart, for the end box; text that does not parse gives zero, so
        /// AudioLength falls back to the full length.
        /// </summary>
        public TimeSpan SoundCutEnd
        {
            get
            {
                if (this.CutToTextBox != null)
                {
                    TimeSpan cutTime;
                    if (TimeSpan.TryParse("00:{0}".FormatPlaceHolders(this.CutToTextBox.Text), out cutTime))
                        return cutTime;
                }
                return new TimeSpan(0, 0, 0);
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor to design time.
        /// </summary>
        public AudioPlayerControl()
        {
            // This constructor passes no frame to the base class and subscribes to no culture
            // change, so the texts stay as first set.
            InitializeComponent();

            //Set multilanguage texts
            this.SetCultureTexts(null, EventArgs.Empty);

            //Set special symbols
            this.SetSpecialSymbols();
        }


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="frame"><see cref="Evrefen.IPhoneExplorer.Controls.PopUps.Frame"/>.Frame</param>
        public AudioPlayerControl(Frame frame)
            : base(frame, ListType.Music)
        {
            // SetCultureTexts and SetSpecialSymbols come after InitializeComponent because they
            // write to the controls it creates.
            InitializeComponent();

            //Register multilanguage
            frame.CultureChanged += new EventHandler(this.SetCultureTexts);

            //Set multilanguage texts
            this.SetCultureTexts(null, EventArgs.Empty);

            //Set special symbols
            this.SetSpecialSymbols();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sets the play symbol, which the designer leaves unset, and draws all three symbols in
        /// White instead of the designer's WhiteSmoke.
        /// </summary>
        private void SetSpecialSymbols()
        {
            this.PlayButton.SpecialSymbol = Evrefen.Controls.GlassButton.SpecialSymbols.MediaPlay;
            this.PlayButton.SpecialSymbolColor = Color.White;

            this.PauseButton.SpecialSymbol = Evrefen.Controls.GlassButton.SpecialSymbols.MediaPause;
            this.PauseButton.SpecialSymbolColor = Color.White;

            this.StopButton.SpecialSymbol = Evrefen.Controls.GlassButton.SpecialSymbols.MediaStop;
            this.StopButton.SpecialSymbolColor = Color.White;
        }

        /// <summary>
        /// SetCultureTexts
        /// </summary>
        /// <param name="sender"><see cref="Evrefen.IPhoneExplorer.Controls.PopUps.Frame"/>.Frame</param>
        /// <param name="e">EventArgs</param>
        public void SetCultureTexts(object sender, EventArgs e)
        {
            this.PlayButton.ToolTipText = Evrefen.IPhoneExplorer.Resources.Strings.Play;
            this.PauseButton.ToolTipText = Evrefen.IPhoneExplorer.Resources.Strings.Pause;
            this.StopButton.ToolTipText = Evrefen.IPhoneExplorer.Resources.Strings.Stop;
            this.VolumeLabel.Text = Evrefen.IPhoneExplorer.Resources.Strings.Volume;
            this.TrebleLabel.Text = Evrefen.IPhoneExplorer.Resources.Strings.Treble;
            this.BassLabel.Text = Evrefen.IPhoneExplorer.Resources.Strings.Bass;
            this.MuteAllCheckbox.Text = Evrefen.IPhoneExplorer.Resources.Strings.Mute;
            // This caption is fixed text and does not change with the culture.
            this.CuttingLabel.Text = "Ringtone cutting";
            this.NotSupportedFileFormatLabel.Text = Evrefen.IPhoneExplorer.Resources.Strings.AudioFileFormatNotSupported;
            this.ListViewItemToolTip.SetToolTip(this.NotSupportedFileFormatLabel, Evrefen.IPhoneExplorer.Resources.Strings.AudioFileFormatNotSupportedToolTip);
        }

        /// <summary>
        /// Unlike IsSupportedFileFormat, it leaves the cut controls and the track bars as they are.
        /// </summary>
        private void ResetControl()
        {
            this.PlayButton.Enabled = false;
            this.PauseButton.Enabled = false;
            this.StopButton.Enabled = false;
            this.MuteAllCheckbox.Enabled = false;
        }

        /// <summary>
        /// Besides answering, this sets the UI: a null or blank name or any other extension shows
        /// the red panel and disables play, mute and all cut controls. ToUpper makes the check
        /// ignore case, so "song.Mp3" passes.
        /// </summary>
        private bool IsSupportedFileFormat(string file)
        {
            bool isValid = !file.IsNullOrTrimmedEmpty();
            if (isValid)
                isValid = Path.GetExtension(file).ToUpper().Equals(".MP3") || Path.GetExtension(file).ToUpper().Equals(".WAV");

            this.NotSupportedFileFormatPanel.Visible = !isValid;
            this.PlayButton.Enabled = isValid;
            this.MuteAllCheckbox.Enabled = isValid;
            this.CutFromTextBox.Enabled = isValid;
            this.CutToTextBox.Enabled = isValid;
            this.CuttingRangeBar.Enabled = isValid;
            return isValid;
        }

        /// <summary>
        /// Uses only the Minutes and Seconds parts, so hours are dropped and fractions cut off:
        /// 75.8 s gives "01:15", and 3725 s gives "02:05".
        /// </summary>
        private string ConvertTimeSpanToString(TimeSpan span)
        {
            return "{0:00}:{1:00}".FormatPlaceHolders(span.Minutes, span.Seconds);
        }

        /// <summary>
        /// SetFileToPlay
        /// </summary>
        /// <param name="fileName">fileName</param>
        public void SetFileToPlay(string fileName)
        {
            // Every failure, including the FileNotFoundException thrown below, is caught and
            // traced, so callers never see an exception and cannot tell a load failed except by
            // the UI state.
            try
            {
                //Check file format
                if (!IsSupportedFileFormat(fileName))
                    return;

                //Check file
                if (!File.Exists(fileName))
                {
                    // A missing file still enables the three track bars; only Play is turned off
                    // before the throw.
                    this.PlayButton.Enabled = false;
                    this.VolumeTrackBar.Enabled = true;
                    this.TrebleTrackBar.Enabled = true;
                    this.BassTrackBar.Enabled = true;
                    throw new FileNotFoundException("The file '{0}' were not found.".FormatPlaceHolders(fileName), fileName);
                }

                //Close opened media file if any exists
                if (_player != null)
                    this.Player.Close();

                // The earlier Close runs only on an existing player, so no player is created just
                // to close it.
                this.FileName = fileName;

                this.PlayButton.Enabled = true;
                this.VolumeTrackBar.Enabled = true;
                this.TrebleTrackBar.Enabled = true;
                this.BassTrackBar.Enabled = true;

                // Audio length is read only after this assignment, since the range bar takes its
                // maximum from the newly set file.
                Player.FileName = FileName;

                this.CuttingRangeBar.Minimum = 0;
                // A file with unknown length gets a 0..0 range, which makes both boxes read 00:00.
                this.CuttingRangeBar.Maximum = this.Player.AudioLength.HasValue ? this.Player.AudioLength.Value.TotalSeconds : 0;
                this.CuttingRangeBar.RangeMinimum = this.CuttingRangeBar.Minimum;
                this.CuttingRangeBar.RangeMaximum = this.CuttingRangeBar.Maximum;

                // Writing the start box fires its handler when the text changes; with the flag set
                // it puts start plus 30 s into the end box, whose handler then skips its own
                // clamp. The next line then overwrites the end with the full length, so after
                // loading the range covers the whole file.
                _initialize = true;
                this.CutFromTextBox.Text = ConvertTimeSpanToString(TimeSpan.FromSeconds(this.CuttingRangeBar.RangeMinimum));
                this.CutToTextBox.Text = ConvertTimeSpanToString(TimeSpan.FromSeconds(this.CuttingRangeBar.Maximum));
                _initialize = false;
            }
            catch (Exception ex)
			{
				// Logged at Error level; the control stays in whatever state it had reached when
				// the exception occurred.
				Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }

        /// <summary>
        /// Play
        /// </summary>
        /// <param name="fileName">fileName</param>
        public void Play(string fileName)
        {
            //Check file format
            if (!IsSupportedFileFormat(fileName))
                return;

            // Stored before the try so the Play button replays this file even if loading below
            // fails.
            FileName = fileName;
            try
            {
                //Close opened media file if any exists
                if (this.Player.FileName.IsNullOrTrimmedEmpty() || !this.Player.FileName.Equals(FileName, StringComparison.InvariantCultureIgnoreCase))
                {
                    this.Player.Close();

                    // For a different file, this re-runs the format and existence checks and
                    // resets the cut range before playback starts.
                    SetFileToPlay(fileName);
                }

                // Plays FileName whether or not the reload above succeeded; SetFileToPlay swallows
                // its own errors.
                this.Player.Play(FileName);

                // Copies the player's current tone and volume levels onto the bars, whose range is
                // 0 to 1000; a value outside it makes TrackBar.Value throw, and the catch logs it.
                TrebleTrackBar.Value = Convert.ToInt32(Player.VolumeTreble);
                BassTrackBar.Value = Convert.ToInt32(Player.VolumeBass);
                VolumeTrackBar.Value = Convert.ToInt32(Player.VolumeAll);
            }
            catch (Exception ex)
			{
				Trace.WriteLine(null, TraceLevel.Error, ex);
			}
        }

        public void Stop()
        {
            try
            {
                // Without a player nothing is playing, so there is nothing to stop or close.
                if (_player != null)
                {
                    this.Player.Stop();
                    this.Player.Close(); // uzdrinam grojima muzika, kad bumbi butu galima istrinti from iPhone
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }

        public void Pause()
        {
            try
            {
                // Checks the field, not the property, so no player is created just to pause it.
                if (_player != null)
                    this.Player.Pause();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }

        #endregion

        #region Event Handlers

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
            Play(FileName);
        }

        /// <summary>
        /// Stop leaves only Play enabled.
        /// </summary>
        private void Player_StopFile(object sender, EventArgs e)
        {
            PlayButton.Enabled = true;
            PauseButton.Enabled = false;
            StopButton.Enabled = false;
        }

        /// <summary>
        /// While playing, Play is disabled and Pause and Stop are enabled.
        /// </summary>
        private void Player_PlayFile(object sender, EventArgs e)
        {
            PlayButton.Enabled = false;
            PauseButton.Enabled = true;
            StopButton.Enabled = true;
        }

        /// <summary>
        /// Paused playback keeps Stop enabled so it can still be stopped.
        /// </summary>
        private void Player_PauseFile(object sender, EventArgs e)
        {
            PlayButton.Enabled = true;
            PauseButton.Enabled = false;
            StopButton.Enabled = true;
        }

        /// <summary>
        /// Opening also enables Mute, which IsSupportedFileFormat otherwise controls.
        /// </summary>
        private void Player_OpenFile(object sender, OpenFileEventArgs e)
        {
            PlayButton.Enabled = true;
            PauseButton.Enabled = false;
            StopButton.Enabled = false;
            MuteAllCheckbox.Enabled = true;
        }

        /// <summary>
        /// MCI errors are only traced, at Verbose level, and change no button state.
        /// </summary>
        private void Player_Error(object sender, MCIErrorEventArgs e)
        {
            Trace.WriteLine(null, TraceLevel.Verbose, string.Format("MCI-Error: {0} = {1}", e.ErrorCode, e.ErrorDescription));
        }

        /// <summary>
        /// Closing leaves the same buttons as stopping.
        /// </summary>
        private void Player_CloseFile(object sender, EventArgs e)
        {
			PlayButton.Enabled = true;
			PauseButton.Enabled = false;
			StopButton.Enabled = false;
        }

        /// <summary>
        /// Reads the treble bar (0 to 1000) into the player's treble level; reading Player creates
        /// one if none exists.
        /// </summary>
        private void TrebleTrackBar_Scroll(object sender, EventArgs e)
        {
            try
            {
                Player.VolumeTreble = Convert.ToUInt32(TrebleTrackBar.Value);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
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
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }

        /// <summary>
        /// Sets the overall volume from the bar, 0 to 1000.
        /// </summary>
        private void VolumeTrackBar_Scroll(object sender, EventArgs e)
        {
            try
            {
                Player.VolumeAll = Convert.ToUInt32(VolumeTrackBar.Value);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }

        /// <summary>
        /// Unlike the bar handlers there is no try here, so a player error propagates to the
        /// caller.
        /// </summary>
        private void MuteAllCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            Player.MuteAll = MuteAllCheckbox.Checked;
        }

        /// <summary>
        /// Writing both boxes fires their TextChanged handlers, which write the range back and may
        /// clamp it. Example with the 30 s limit on: a drag to 10..50 sets start 00:10, then end
        /// 00:50; the end handler finds 40 s and moves the start to 00:20, giving 20..50.
        /// </summary>
        private void CuttingRangeBar_RangeChanging(object sender, EventArgs e)
        {
            CutFromTextBox.Text = ConvertTimeSpanToString(TimeSpan.FromSeconds(this.CuttingRangeBar.RangeMinimum));
            CutToTextBox.Text = ConvertTimeSpanToString(TimeSpan.FromSeconds(this.CuttingRangeBar.RangeMaximum));
        }

        /// <summary>
        /// Moves the range bar's lower thumb and seeks the player to the new range before any
        /// clamp.
        /// </summary>
        private void CutFromTextBox_TextChanged(object sender, EventArgs e)
        {
            this.CuttingRangeBar.RangeMinimum = SoundCutStart.TotalSeconds;
            // The end passed here is the end before the clamp below; the end box's handler does
            // not seek again.
            this.Player.Seek(SoundCutStart, SoundCutEnd);

            // During loading this always sets the end to start plus 30 s; otherwise it does so
            // only when the limit is on and the span exceeds 30 s. Example: start 01:00 with end
            // 02:00 gives end 01:30.
            if (_initialize || (this.OnlyMaxCheckBox.Checked && this.SoundCutEnd.Subtract(this.SoundCutStart) > _maxCuttingSize))
            {
                this.CutToTextBox.Text = ConvertTimeSpanToString(SoundCutStart.Add(_maxCuttingSize));
            }
        }

        /// <summary>
        /// Moves the upper thumb; during loading it stops there, so the value SetFileToPlay writes
        /// is kept.
        /// </summary>
        private void CutToTextBox_TextChanged(object sender, EventArgs e)
        {
            this.CuttingRangeBar.RangeMaximum = SoundCutEnd.TotalSeconds;

            if (!_initialize)
            {
                if (this.OnlyMaxCheckBox.Checked && this.SoundCutEnd.Subtract(this.SoundCutStart) > _maxCuttingSize)
                {
                    // Pulls the start up to end minus 30 s: end 02:00 with start 00:30 gives start
                    // 01:30, and the start box's handler then sees exactly 30 s and changes
                    // nothing more.
                    this.CutFromTextBox.Text = ConvertTimeSpanToString(this.SoundCutEnd.Add(TimeSpan.FromSeconds(_maxCuttingSize.TotalSeconds * -1)));
                }
            }
        }

        #endregion
    }
}
