/*
 * Wraps a Windows Media Player ActiveX control together with a ringtone-cutting strip. The strip
 * has two masked boxes holding the mm:ss.fff start and end, a range bar that mirrors them in
 * seconds, and four plus/minus pictures that nudge a bound repeatedly while held. The box texts
 * are what CutStart and CutEnd parse, and their TextChanged handlers push values into the range
 * bar and, when the max-size box is checked, drag the other bound so the span stays within 32
 * seconds. SetFileToPlay must run first: it loads the file, finds its length and sizes the range
 * bar. PlayStateChange and a one-second timer keep playback inside the cut, and a static event
 * stops other playing instances.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using AxWMPLib;
using ID3Lib;
using Evrefen.Common;
using Evrefen.Controls;
using Evrefen.IPhoneExplorer.Resources;
using Timer = System.Windows.Forms.Timer;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.IPhoneExplorer.Controls
{
    public class WMPlayerControl : BaseUserControl
    {
        private IContainer components;
        private AxWindowsMediaPlayer AXWindowsMediaPlayer;
        private CheckBox OnlyMaxCheckBox;
        private MaskedTextBox CutToTextBox;
        private MaskedTextBox CutFromTextBox;
        private RangeBar CuttingRangeBar;
        private Label CuttingLabel;
        private PictureBox AddToStart;
        private PictureBox SubtractFromStart;
        private Label AddMilliSecLabelLeft;
        private PictureBox SubtractFromEnd;
        private PictureBox AddToEnd;
        private Label AddMilliSecLabelRight;

        private string FileName { get; set; }

        private Timer _addOrSubtractTimer;
        /// <summary>
        /// Created lazily with Enabled = true, so the first access already starts it ticking. It
        /// does nothing until MouseDown attaches a Tick handler, and MouseDown also resets Interval
        /// to 800 ms.
        /// </summary>
        private Timer AddOrSubtractTimer
        {
            get { return _addOrSubtractTimer ?? (_addOrSubtractTimer = new Timer { Interval = 0100, Enabled = true }); }
        }

        /// <summary>max cutting size for a ringtone</summary>
        private static TimeSpan _maxCuttingSize = new TimeSpan(0, 0, 0, MAX_RINGTONE_LENGTH, 000);
        public const byte MAX_RINGTONE_LENGTH = 32;

        /// <summary>
        /// A held button moves its bound 10 ms per tick while the repeat interval is above 100 ms,
        /// and 50 ms per tick once it has shrunk to 100 ms or less.
        /// </summary>
        private const byte MILLISECOND_STEP = 10;
        private const byte MILLISECOND_STEP_MAX = 50;
        private const Int16 DEFAULT_ADD_OR_SUBTRACT_INTERVAL = 800;
        private const byte MINIMUM_ADD_OR_SUBTRACT_INTERVAL = 1;

        private System.Timers.Timer _stopTimer;
        /// <summary>
        /// Ticks once a second, and SynchronizingObject = this raises Elapsed on the control's UI
        /// thread so the handler can query and stop the ActiveX player.
        /// </summary>
        private System.Timers.Timer StopTimer
        {
            get
            {
                if (_stopTimer == null)
                {
                    _stopTimer = new System.Timers.Timer(1000);
                    _stopTimer.SynchronizingObject = this;
                    _stopTimer.Elapsed += StopTimer_Elapsed;
                }
                return _stopTimer;
            }
        }

        /// <summary>
        /// Matches the "90:00.000" mask of both cut boxes and parses to zero.
        /// </summary>
        private const string CUTTER_INITIALIZE_TIME = "00:00.000";

        /// <summary>
        /// Returns the cut span when it is positive and shorter than the full track, else the full
        /// track. For example, start 00:10.000 and end 00:40.000 on a 3-minute file give 30
        /// seconds, while an end before the start gives 3 minutes.
        /// </summary>
        public TimeSpan? AudioLength
        {
            get
            {
                var audioLength = CutEnd.Subtract(CutStart);
                return audioLength.TotalSeconds > 0 && audioLength < (UncuttedAudioLength ?? new TimeSpan()) ? audioLength : UncuttedAudioLength;
            }
        }

        public string AudioLengthFormated
        {
            get
            {
                var length = AudioLength;
                // TimeSpan.ToString renders 30 seconds as "00:00:30", not in the mm:ss.fff form of
                // the cut boxes.
                return length != null ? AudioLength.ToString() : null;
            }
        }
        /// <summary>
        /// Falls back to zero when the box does not exist yet or its text does not parse, for
        /// example while the mask is only partly filled.
        /// </summary>
        public TimeSpan CutStart
        {
            get
            {
                TimeSpan start;
                if (CutFromTextBox != null && TryParseStringToTimeSpan(CutFromTextBox.Text, out start))
                    return start;
                else
                    return TimeSpan.FromSeconds(0);
            }
        }

        /// <summary>
        /// Falls back to the full track length, which makes an unparsable end mean "to the end".
        /// </summary>
        public TimeSpan CutEnd
        {
            get
            {
                TimeSpan end;
                if (CutToTextBox != null && TryParseStringToTimeSpan(CutToTextBox.Text, out end))
                    return end;
                else
                    return (UncuttedAudioLength ?? TimeSpan.FromSeconds(0));
            }
        }

        private ID3Info _iD3Info;
        /// <summary>
        /// Rebuilds the tag info when nothing is cached or when any of its four file paths differs
        /// from FileName, ignoring case. If the file is missing, the old value, possibly null, is
        /// returned unchanged.
        /// </summary>
        public ID3Info ID3Info
        {
            get
            {
                if (_iD3Info == null
                    || !string.Equals(_iD3Info.FilePath, FileName, StringComparison.OrdinalIgnoreCase)
                                     || !string.Equals(_iD3Info.ID3v1Info.FilePath, FileName, StringComparison.OrdinalIgnoreCase)
                                     || !string.Equals(_iD3Info.ID3v2Info.FilePath, FileName, StringComparison.OrdinalIgnoreCase)
                                     || !string.Equals(_iD3Info.QTReader.FilePath, FileName, StringComparison.OrdinalIgnoreCase))
                {
                    if (File.Exists(FileName))
                        _iD3Info = new ID3Info(this, FileName, true);
                }
                return _iD3Info;
            }
        }

        private double _currentPosition;

        /// <summary>
        /// Tries, in order, the ID3v2 length, the ID3v1 length, a QuickTime reader opened on the
        /// file, and the player's currentMedia duration. A length found by either of the last two
        /// is written back into the tags, and when every source fails it returns one second, so the
        /// getter never yields null. Each read repeats this lookup.
        /// </summary>
        public TimeSpan? UncuttedAudioLength
        {
            get
            {
                bool detected = false;
                TimeSpan? length = null;

                if (ID3Info != null && ID3Info.ID3v2Info.HaveTag)
                    length = ID3Info.ID3v2Info.TotalTime_Milliseconds;

                if (length == null && ID3Info != null && ID3Info.ID3v1Info.HaveTag)
                    length = ID3Info.ID3v1Info.TotalTime_Milliseconds;

                if (!length.HasValue && ID3Info != null)
                {
                    using (var qtReader = new ID3Lib.ID3.Quicktime.QTReader(Frame.Form, FileName, false))
                    {
                        qtReader.LoadData();
                        length = qtReader.TotalTime_Milliseconds;
                    }
                    detected = true;
                }

                // Only answers once the player's URL has been set, which is why SetFileToPlay
                // assigns the URL before reading the length.
                if (length == null && AXWindowsMediaPlayer.currentMedia != null)
                {
                    length = TimeSpan.FromSeconds(AXWindowsMediaPlayer.currentMedia.duration);
                    detected = true;
                }

                if (detected && length != null)
                    SetDetectedTrackLength(length.Value);

                return length ?? new TimeSpan(0, 0, 1);
            }
        }

        /// <summary>
        /// Builds a new red panel with an explanatory label on every read; the constructor adds it
        /// when initialising the player throws.
        /// </summary>
        private Panel WMPlayerNotInstalledPanel
        {
            get
            {
                var panel = new Panel();
                var label = new Label();

                panel.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
                panel.BackColor = Color.Tomato;
                panel.Controls.Add(label);
                panel.Location = new Point(007, 002);
                panel.Name = "wMPlayerNotInstalledPanel";
                panel.Size = new Size(197, 044);
                panel.TabIndex = 37;
                panel.Visible = true;

                // 
                // wMPlayerNotInstalledLabel
                // 
                label.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom;
                label.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
                label.Location = new Point(1, 0);
                label.Name = "wMPlayerNotInstalledLabel";
                label.Size = new Size(194, 44);
                label.TabIndex = 0;
                label.Text = Strings.WMPlayerNotInstalled;
                label.TextAlign = ContentAlignment.MiddleCenter;
                ListViewItemToolTip.SetToolTip(label, Strings.WMPlayerNotInstalledToolTip);

                return panel;
            }
        }

        /// <summary>
        /// Kept up to date by PlayStateChange, which reads IsPause to decide whether a new Playing
        /// state should rewind to the cut start.
        /// </summary>
        private bool IsPlaying { get; set; }
        private bool IsPause { get; set; }
        private bool IsScanForward { get; set; }
        private bool IsScanReserve { get; set; }

        /// <summary>
        /// Every instance subscribes its own handler. Raisers pass null args, which the raising
        /// instance recognises and ignores.
        /// </summary>
        public static event EventHandler StopPlayingAllInstances;

        public WMPlayerControl()
        {
            try
            {
                // Any exception in this block, for instance from creating the ActiveX player,
                // swaps in the warning panel. The event subscriptions below still run either way.
                InitializeComponent();

                SetCultureTexts(null, EventArgs.Empty);
                AXWindowsMediaPlayer.Ctlenabled = false;
                AXWindowsMediaPlayer.settings.autoStart = false;
                AXWindowsMediaPlayer.windowlessVideo = true;

                // Assigning the text fires the TextChanged handlers, which sync the range bar and
                // seek the player to zero.
                CutFromTextBox.Text = CUTTER_INITIALIZE_TIME;
                CutToTextBox.Text = CUTTER_INITIALIZE_TIME;
            }
            catch (Exception ex)
            {
                Controls.Add(WMPlayerNotInstalledPanel);
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            StopPlayingAllInstances += WMPlayerSmallControl_StopPlayingAllInstances;
            // Also listening to WMPlayerSmallControl's event means that starting playback in
            // either kind of control stops this one.
            WMPlayerSmallControl.StopPlayingAllInstances += WMPlayerSmallControl_StopPlayingAllInstances;
        }

        /// <summary>
        /// Resets and re-enables the cutting controls, loads the file and sizes the range bar to
        /// the track in seconds. A missing file is thrown and caught inside this method, so the
        /// caller gets no exception, only a trace entry and a disabled player. The wait cursor is
        /// always restored in finally.
        /// </summary>
        public void SetFileToPlay(string fileName, ID3Info id3Info)
        {
            Cursor = Cursors.WaitCursor;

            try
            {
                FileName = fileName;
                _iD3Info = id3Info;

                CuttingRangeBar.Enabled = true;
                CuttingRangeBar.Minimum = 0;
                CuttingRangeBar.Maximum = 0;
                CuttingRangeBar.RangeMinimum = 0;

                CutFromTextBox.Enabled = true;
                // Setting this text runs CutFromTextBox_TextChanged, which moves RangeMinimum and
                // the player position back to zero.
                CutFromTextBox.Text = CUTTER_INITIALIZE_TIME;
                CutToTextBox.Enabled = true;

                AddToStart.Enabled = true;
                SubtractFromStart.Enabled = true;
                AddToEnd.Enabled = true;
                SubtractFromEnd.Enabled = true;
                OnlyMaxCheckBox.Enabled = true;


                if (OnlyMaxCheckBox.Checked)
                    CutToTextBox.Text = "00:{0}.000".FormatPlaceHolders(MAX_RINGTONE_LENGTH);

                if (!File.Exists(FileName))
                {
                    AXWindowsMediaPlayer.Ctlenabled = false;
                    throw new FileNotFoundException(Strings.FileNotFound.FormatPlaceHolders(fileName));
                }

                AXWindowsMediaPlayer.URL = FileName;
                AXWindowsMediaPlayer.Ctlenabled = true;

                // A 2-minute-5-second track gives "02:05.000". With max size checked the end is
                // "00:32.000" instead.
                CutToTextBox.Text = !OnlyMaxCheckBox.Checked ? ConvertTimeSpanToString(UncuttedAudioLength ?? TimeSpan.FromSeconds(0))
                                                                         : "00:{0}.000".FormatPlaceHolders(MAX_RINGTONE_LENGTH);
                // The range bar works in seconds, so a 125-second track gives a Maximum of 125,
                // and RangeMaximum is then stretched to the whole track.
                CuttingRangeBar.Maximum = (UncuttedAudioLength ?? TimeSpan.FromSeconds(0)).TotalSeconds;
                CuttingRangeBar.RangeMaximum = CuttingRangeBar.Maximum;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Has the EventHandler signature so it can double as a handler; the constructor calls it
        /// directly with null.
        /// </summary>
        public void SetCultureTexts(object sender, EventArgs e)
        {
            CuttingLabel.Text = Strings.RingtoneCutting;
            OnlyMaxCheckBox.Text = Strings.RingtoneCuttingOnlyMax;
            AddMilliSecLabelLeft.Text = Strings.CutMilliSec;
            AddMilliSecLabelRight.Text = Strings.CutMilliSec;
        }

        public void Play(string fileName)
        {
            SetFileToPlay(fileName, null);

            try
            {
                // A missing file is only logged by SetFileToPlay, so nothing is played for it.
                if (AXWindowsMediaPlayer != null && File.Exists(FileName))
                {
                    // Null args let this instance's own handler skip it, so the paused position is
                    // kept.
                    if (StopPlayingAllInstances != null)
                        StopPlayingAllInstances(this, null);

                    // Resumes from the position saved by Pause, or from zero after Stop.
                    AXWindowsMediaPlayer.Ctlcontrols.currentPosition = _currentPosition;
                    AXWindowsMediaPlayer.Ctlcontrols.play();
                }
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
                if (AXWindowsMediaPlayer != null)
                {
                    // Clearing the saved position makes the next Play start from the beginning.
                    // close() unloads the media, and Play reloads it through SetFileToPlay.
                    _currentPosition = 0;
                    AXWindowsMediaPlayer.Ctlcontrols.stop();
                    AXWindowsMediaPlayer.close();
                    // Blocks the calling thread for 300 ms after closing the player.
                    Thread.Sleep(300);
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
                if (AXWindowsMediaPlayer != null)
                {
                    // Saved so that Play can seek back here before it plays again.
                    _currentPosition = AXWindowsMediaPlayer.Ctlcontrols.currentPosition;
                    AXWindowsMediaPlayer.Ctlcontrols.pause();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(null, TraceLevel.Error, ex);
            }
        }

        /// <summary>
        /// Writes the length into each tag section that reports having a tag; sections without one
        /// are left alone.
        /// </summary>
        private void SetDetectedTrackLength(TimeSpan trackLength)
        {
            if (ID3Info != null && ID3Info.ID3v1Info.HaveTag)
                ID3Info.ID3v1Info.TotalTime_Milliseconds = trackLength;

            if (ID3Info != null && ID3Info.ID3v2Info.HaveTag)
                ID3Info.ID3v2Info.TotalTime_Milliseconds = trackLength;

            if (ID3Info != null && ID3Info.QTReader.HaveTag)
                ID3Info.QTReader.TotalTime_Milliseconds = trackLength;
        }

        /// <summary>
        /// Dragging the range bar rewrites both boxes, and their TextChanged handlers then push the
        /// values back into the bar and player.
        /// </summary>
        private void CuttingRangeBar_RangeChanging(object sender, EventArgs e)
        {
            CutFromTextBox.Text = ConvertTimeSpanToString(TimeSpan.FromSeconds(CuttingRangeBar.RangeMinimum));
            CutToTextBox.Text = ConvertTimeSpanToString(TimeSpan.FromSeconds(CuttingRangeBar.RangeMaximum));
        }

        /// <summary>
        /// Moves the range start and seeks the player to it. With max size checked, an over-long
        /// span pulls the end forward: start 00:10.000 with end 01:00.000 becomes end 00:42.000.
        /// </summary>
        private void CutFromTextBox_TextChanged(object sender, EventArgs e)
        {
            CuttingRangeBar.RangeMinimum = CutStart.TotalSeconds;
            if (OnlyMaxCheckBox.Checked && CutEnd.Subtract(CutStart) > _maxCuttingSize)
                CutToTextBox.Text = ConvertTimeSpanToString(CutStart.Add(_maxCuttingSize));
            AXWindowsMediaPlayer.Ctlcontrols.currentPosition = CuttingRangeBar.RangeMinimum;

        }

        /// <summary>
        /// With max size checked, an over-long span pulls the start up instead: end 01:00.000 with
        /// start 00:10.000 becomes start 00:28.000. That change re-enters the start handler, where
        /// the span is now exactly 32 seconds and nothing more happens.
        /// </summary>
        private void CutToTextBox_TextChanged(object sender, EventArgs e)
        {
            CuttingRangeBar.RangeMaximum = CutEnd.TotalSeconds;
            if (OnlyMaxCheckBox.Checked && CutEnd.Subtract(CutStart) > _maxCuttingSize)
                CutFromTextBox.Text = ConvertTimeSpanToString(CutEnd.Add(TimeSpan.FromSeconds(_maxCuttingSize.TotalSeconds * -1)));
        }

        /// <summary>
        /// Formats only the Minutes, Seconds and Milliseconds components, so 95.25 seconds becomes
        /// "01:35.250".
        /// </summary>
        private static string ConvertTimeSpanToString(TimeSpan span) { return "{0:00}:{1:00}.{2:000}".FormatPlaceHolders(span.Minutes, span.Seconds, span.Milliseconds); }
        /// <summary>
        /// Prefixes an hours field so "01:35.250" parses as 1 minute 35.25 seconds. Text with
        /// unfilled mask positions fails, and callers then use their fallbacks.
        /// </summary>
        private static bool TryParseStringToTimeSpan(string time, out TimeSpan timeSpan) { return TimeSpan.TryParse("00:{0}".FormatPlaceHolders(time), out timeSpan); }

        private void OnlyMaxCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Works from the range bar's seconds rather than the boxes, trimming the end to start
            // plus 32 seconds.
            if (OnlyMaxCheckBox.Checked && CuttingRangeBar.RangeMaximum - CuttingRangeBar.RangeMinimum > MAX_RINGTONE_LENGTH)
                CutToTextBox.Text = ConvertTimeSpanToString(TimeSpan.FromSeconds(CuttingRangeBar.RangeMinimum + MAX_RINGTONE_LENGTH));
        }

        private void StopTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Checked only once a second, so playback can run up to about a second past CutEnd
            // before it stops.
            if (AXWindowsMediaPlayer.Ctlcontrols.currentPosition >= CutEnd.TotalSeconds)
                AXWindowsMediaPlayer.Ctlcontrols.stop();
        }

        private void AXWindowsMediaPlayer_PlayStateChange(object sender, _WMPOCXEvents_PlayStateChangeEvent e)
        {
            switch (e.newState)
            {
                // Stopping, finishing or becoming ready halts the stop timer, rewinds to the cut
                // start and clears all flags.
                case 1: //Stopped				
                case 8: //MediaEnded			
                case 10: //Ready				
                    StopTimer.Stop();
                    AXWindowsMediaPlayer.Ctlcontrols.currentPosition = CuttingRangeBar.RangeMinimum;
                    IsPlaying = false;
                    IsPause = false;
                    IsScanForward = false;
                    IsScanReserve = false;
                    break;

                case 2: //Paused
                    IsPlaying = false;
                    IsPause = true;
                    break;

                // Scanning states also pass through Playing, so the scan flags keep this setup
                // from repeating during a scan.
                case 3: //Playing
                    if (!IsScanForward && !IsScanReserve)
                    {
                        if (StopPlayingAllInstances != null)
                            StopPlayingAllInstances(this, null);

                        AXWindowsMediaPlayer.Ctlcontrols.play();
                        StopTimer.Start();
                        // IsPause is read before it is cleared below, so resuming from a pause
                        // keeps its position while a fresh start jumps to the cut start.
                        if (!IsPause)
                            AXWindowsMediaPlayer.Ctlcontrols.currentPosition = CuttingRangeBar.RangeMinimum;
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

                // These states leave every flag as it was.
                case 0: //Undefined	
                case 6: //Buffering	
                case 7: //Waiting	
                case 9: //Transitioning				
                case 11: //Reconnecting 
                case 12: //Last
                    break;

                // Values outside 0 to 12 clear all flags.
                default:
                    IsPlaying = false;
                    IsPause = false;
                    IsScanForward = false;
                    IsScanReserve = false;
                    break;
            }
        }


        /// <summary>
        /// Removing all four handlers first guarantees only the pressed button's action is
        /// attached; removing one that is not attached does nothing. The Click event runs the
        /// action once more independently of the timer.
        /// </summary>
        private void AddOrSubtractPicture_MouseDown(object sender, MouseEventArgs e)
        {
            AddOrSubtractTimer.Interval = DEFAULT_ADD_OR_SUBTRACT_INTERVAL;
            AddOrSubtractTimer.Tick -= AddToStartAction;
            AddOrSubtractTimer.Tick -= AddToEndAction;
            AddOrSubtractTimer.Tick -= SubtractFromStartAction;
            AddOrSubtractTimer.Tick -= SubtractFromEndAction;

            if (sender == AddToStart)
                AddOrSubtractTimer.Tick += AddToStartAction;
            else if (sender == AddToEnd)
                AddOrSubtractTimer.Tick += AddToEndAction;
            else if (sender == SubtractFromStart)
                AddOrSubtractTimer.Tick += SubtractFromStartAction;
            else if (sender == SubtractFromEnd)
                AddOrSubtractTimer.Tick += SubtractFromEndAction;
            else
                return;

            AddOrSubtractTimer.Start();
        }

        private void AddOrSubtractPicture_MouseUp(object sender, MouseEventArgs e)
        {
            // The handler stays attached until the next MouseDown replaces it.
            AddOrSubtractTimer.Stop();
        }

        private void SubtractFromEndAction(object sender, EventArgs e)
        {
            // Moves only while the span is at least one step, so the end cannot cross the start: a
            // 30 ms span with a 50 ms step stays put.
            if (CutEnd.TotalMilliseconds - CutStart.TotalMilliseconds >= GetStepSpeed())
            {
                CutToTextBox.Text = ConvertTimeSpanToString(CutEnd.Add(TimeSpan.FromMilliseconds(GetStepSpeed() * -1)));
                SetNewAddOrSubtractTimerInterval();
            }
        }

        private void AddToEndAction(object sender, EventArgs e)
        {
            // Keeps the end within the full track length.
            if (UncuttedAudioLength != null && UncuttedAudioLength.Value.TotalMilliseconds - CutEnd.TotalMilliseconds >= GetStepSpeed())
            {
                CutToTextBox.Text = ConvertTimeSpanToString(CutEnd.Add(TimeSpan.FromMilliseconds(GetStepSpeed())));
                SetNewAddOrSubtractTimerInterval();
            }
        }

        private void SubtractFromStartAction(object sender, EventArgs e)
        {
            // Keeps the start from going below zero.
            if (CutStart.TotalMilliseconds >= GetStepSpeed())
            {
                CutFromTextBox.Text = ConvertTimeSpanToString(CutStart.Add(TimeSpan.FromMilliseconds(GetStepSpeed() * -1)));
                SetNewAddOrSubtractTimerInterval();
            }
        }

        private void AddToStartAction(object sender, EventArgs e)
        {
            // Moves only while the span is at least one step, so the start cannot pass the end.
            if (CutEnd.TotalMilliseconds - CutStart.TotalMilliseconds >= GetStepSpeed())
            {
                CutFromTextBox.Text = ConvertTimeSpanToString(CutStart.Add(TimeSpan.FromMilliseconds(GetStepSpeed())));
                SetNewAddOrSubtractTimerInterval();
            }
        }

        private void SetNewAddOrSubtractTimerInterval()
        {
            // Each successful step divides the interval by 1.3, accelerating the repeat: 800, 615,
            // 473, 364, 280, 215, 165, 127, 98. After eight steps the step size jumps to 50 ms.
            if (AddOrSubtractTimer.Interval > MINIMUM_ADD_OR_SUBTRACT_INTERVAL)
                AddOrSubtractTimer.Interval = Convert.ToInt32(AddOrSubtractTimer.Interval / 1.3);
        }

        private byte GetStepSpeed() { return AddOrSubtractTimer.Interval <= 100 ? MILLISECOND_STEP_MAX : MILLISECOND_STEP; }

        private void WMPlayerSmallControl_StopPlayingAllInstances(object sender, EventArgs e)
        {
            // Play and the PlayStateChange handler raise this event with null args, so the
            // raising instance skips itself and only the others stop.
            if (sender == this && e == null)
                return;

            // Other instances reset their saved position and close their media.
            Stop();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires the player's PlayStateChange, the boxes' TextChanged, the bar's RangeChanging and
        /// Click, MouseDown and MouseUp on the four pictures. The cutting controls start disabled
        /// until SetFileToPlay enables them.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(WMPlayerControl));
            AXWindowsMediaPlayer = new AxWindowsMediaPlayer();
            OnlyMaxCheckBox = new CheckBox();
            CutToTextBox = new MaskedTextBox();
            CutFromTextBox = new MaskedTextBox();
            CuttingRangeBar = new RangeBar();
            CuttingLabel = new Label();
            AddMilliSecLabelLeft = new Label();
            AddMilliSecLabelRight = new Label();
            AddToEnd = new PictureBox();
            SubtractFromEnd = new PictureBox();
            SubtractFromStart = new PictureBox();
            AddToStart = new PictureBox();
            ((ISupportInitialize)AXWindowsMediaPlayer).BeginInit();
            ((ISupportInitialize)AddToEnd).BeginInit();
            ((ISupportInitialize)SubtractFromEnd).BeginInit();
            ((ISupportInitialize)SubtractFromStart).BeginInit();
            ((ISupportInitialize)AddToStart).BeginInit();
            SuspendLayout();
            // 
            // AXWindowsMediaPlayer
            // 
            AXWindowsMediaPlayer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            AXWindowsMediaPlayer.Enabled = true;
            AXWindowsMediaPlayer.Location = new Point(0, 0);
            AXWindowsMediaPlayer.Name = "AXWindowsMediaPlayer";
            AXWindowsMediaPlayer.OcxState = (AxHost.State)resources.GetObject("AXWindowsMediaPlayer.OcxState");
            AXWindowsMediaPlayer.Size = new Size(459, 118);
            AXWindowsMediaPlayer.TabIndex = 44;
            AXWindowsMediaPlayer.PlayStateChange += AXWindowsMediaPlayer_PlayStateChange;
            // 
            // OnlyMaxCheckBox
            // 
            OnlyMaxCheckBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            OnlyMaxCheckBox.AutoSize = true;
            OnlyMaxCheckBox.Location = new Point(14, 126);
            OnlyMaxCheckBox.Name = "OnlyMaxCheckBox";
            OnlyMaxCheckBox.Size = new Size(90, 17);
            OnlyMaxCheckBox.TabIndex = 48;
            OnlyMaxCheckBox.Text = "Only max size";
            OnlyMaxCheckBox.UseVisualStyleBackColor = true;
            OnlyMaxCheckBox.CheckedChanged += OnlyMaxCheckBox_CheckedChanged;
            OnlyMaxCheckBox.Enabled = false;
            // 
            // CutToTextBox
            // 
            CutToTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            CutToTextBox.Culture = new CultureInfo("en-US");
            CutToTextBox.Enabled = false;
            CutToTextBox.Location = new Point(376, 195);
            CutToTextBox.Mask = "90:00.000";
            CutToTextBox.Name = "CutToTextBox";
            CutToTextBox.Size = new Size(54, 20);
            CutToTextBox.TabIndex = 47;
            CutToTextBox.ValidatingType = typeof(DateTime);
            CutToTextBox.TextChanged += CutToTextBox_TextChanged;
            // 
            // CutFromTextBox
            // 
            CutFromTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            CutFromTextBox.Culture = new CultureInfo("en-US");
            CutFromTextBox.Enabled = false;
            CutFromTextBox.Location = new Point(27, 193);
            CutFromTextBox.Mask = "90:00.000";
            CutFromTextBox.Name = "CutFromTextBox";
            CutFromTextBox.Size = new Size(54, 20);
            CutFromTextBox.TabIndex = 46;
            CutFromTextBox.ValidatingType = typeof(DateTime);
            CutFromTextBox.TextChanged += CutFromTextBox_TextChanged;
            // 
            // CuttingRangeBar
            // 
            CuttingRangeBar.AdditionalMovingText = "sec.";
            CuttingRangeBar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            CuttingRangeBar.Enabled = false;
            CuttingRangeBar.HeightOfTick = 4;
            CuttingRangeBar.InnerColor = Color.LimeGreen;
            CuttingRangeBar.Location = new Point(14, 157);
            CuttingRangeBar.Maximum = 1000;
            CuttingRangeBar.Name = "CuttingRangeBar";
            CuttingRangeBar.RangeMaximum = 10;
            CuttingRangeBar.RangeMinimum = 1;
            CuttingRangeBar.ScaleOrientation = RangeBar.TopBottomOrientation.Both;
            CuttingRangeBar.Size = new Size(429, 36);
            CuttingRangeBar.TabIndex = 45;
            CuttingRangeBar.TickDistance = 2u;
            CuttingRangeBar.TrackerColor = Color.DimGray;
            CuttingRangeBar.TrackerSecondColor = Color.WhiteSmoke;
            CuttingRangeBar.RangeChanging += CuttingRangeBar_RangeChanging;
            // 
            // CuttingLabel
            // 
            CuttingLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            CuttingLabel.AutoSize = true;
            CuttingLabel.ForeColor = Color.White;
            CuttingLabel.Location = new Point(18, 147);
            CuttingLabel.Name = "CuttingLabel";
            CuttingLabel.Size = new Size(40, 13);
            CuttingLabel.TabIndex = 49;
            CuttingLabel.Text = "Cutting";
            // 
            // AddMilliSecLabelLeft
            // 
            AddMilliSecLabelLeft.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            AddMilliSecLabelLeft.AutoSize = true;
            AddMilliSecLabelLeft.Font = new Font("Microsoft Sans Serif", 6.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            AddMilliSecLabelLeft.Location = new Point(99, 196);
            AddMilliSecLabelLeft.Name = "AddMilliSecLabelLeft";
            AddMilliSecLabelLeft.Size = new Size(44, 12);
            AddMilliSecLabelLeft.TabIndex = 53;
            AddMilliSecLabelLeft.Text = "1/10 Sec.";
            // 
            // AddMilliSecLabelRight
            // 
            AddMilliSecLabelRight.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            AddMilliSecLabelRight.AutoSize = true;
            AddMilliSecLabelRight.Font = new Font("Microsoft Sans Serif", 6.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            AddMilliSecLabelRight.Location = new Point(318, 198);
            AddMilliSecLabelRight.Name = "AddMilliSecLabelRight";
            AddMilliSecLabelRight.Size = new Size(44, 12);
            AddMilliSecLabelRight.TabIndex = 56;
            AddMilliSecLabelRight.Text = "1/10 Sec.";
            // 
            // AddToEnd
            // 
            AddToEnd.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            AddToEnd.Cursor = Cursors.Hand;
            AddToEnd.Enabled = false;
            AddToEnd.Image = Properties.Resources.Plus__orange_10;
            AddToEnd.Location = new Point(433, 200);
            AddToEnd.Name = "AddToEnd";
            AddToEnd.Size = new Size(10, 10);
            AddToEnd.TabIndex = 55;
            AddToEnd.TabStop = false;
            AddToEnd.Click += AddToEndAction;
            AddToEnd.MouseDown += AddOrSubtractPicture_MouseDown;
            AddToEnd.MouseUp += AddOrSubtractPicture_MouseUp;
            // 
            // SubtractFromEnd
            // 
            SubtractFromEnd.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            SubtractFromEnd.Cursor = Cursors.Hand;
            SubtractFromEnd.Enabled = false;
            SubtractFromEnd.Image = Properties.Resources.Minus__orange_10;
            SubtractFromEnd.Location = new Point(364, 200);
            SubtractFromEnd.Name = "SubtractFromEnd";
            SubtractFromEnd.Size = new Size(10, 10);
            SubtractFromEnd.TabIndex = 54;
            SubtractFromEnd.TabStop = false;
            SubtractFromEnd.Click += SubtractFromEndAction;
            SubtractFromEnd.MouseDown += AddOrSubtractPicture_MouseDown;
            SubtractFromEnd.MouseUp += AddOrSubtractPicture_MouseUp;
            // 
            // SubtractFromStart
            // 
            SubtractFromStart.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            SubtractFromStart.Cursor = Cursors.Hand;
            SubtractFromStart.Enabled = false;
            SubtractFromStart.Image = Properties.Resources.Minus__orange_10;
            SubtractFromStart.Location = new Point(15, 198);
            SubtractFromStart.Name = "SubtractFromStart";
            SubtractFromStart.Size = new Size(10, 10);
            SubtractFromStart.TabIndex = 52;
            SubtractFromStart.TabStop = false;
            SubtractFromStart.Click += SubtractFromStartAction;
            SubtractFromStart.MouseDown += AddOrSubtractPicture_MouseDown;
            SubtractFromStart.MouseUp += AddOrSubtractPicture_MouseUp;
            // 
            // AddToStart
            // 
            AddToStart.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            AddToStart.Cursor = Cursors.Hand;
            AddToStart.Enabled = false;
            AddToStart.Image = Properties.Resources.Plus__orange_10;
            AddToStart.Location = new Point(83, 198);
            AddToStart.Name = "AddToStart";
            AddToStart.Size = new Size(10, 10);
            AddToStart.TabIndex = 51;
            AddToStart.TabStop = false;
            AddToStart.Click += AddToStartAction;
            AddToStart.MouseDown += AddOrSubtractPicture_MouseDown;
            AddToStart.MouseUp += AddOrSubtractPicture_MouseUp;
            // 
            // WMPlayerControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(AddMilliSecLabelRight);
            Controls.Add(AddToEnd);
            Controls.Add(SubtractFromEnd);
            Controls.Add(AddMilliSecLabelLeft);
            Controls.Add(SubtractFromStart);
            Controls.Add(AddToStart);
            Controls.Add(CuttingLabel);
            Controls.Add(AXWindowsMediaPlayer);
            Controls.Add(OnlyMaxCheckBox);
            Controls.Add(CutToTextBox);
            Controls.Add(CutFromTextBox);
            Controls.Add(CuttingRangeBar);
            Name = "WMPlayerControl";
            Size = new Size(459, 216);
            ((ISupportInitialize)AXWindowsMediaPlayer).EndInit();
            ((ISupportInitialize)AddToEnd).EndInit();
            ((ISupportInitialize)SubtractFromEnd).EndInit();
            ((ISupportInitialize)SubtractFromStart).EndInit();
            ((ISupportInitialize)AddToStart).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
