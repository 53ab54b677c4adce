/*
 * Plays one audio file in the Windows Media Player ActiveX control and lets the user pick a cut
 * range, kept in step three ways: the range bar, two "mm:ss.fff" masked text boxes, and four
 * press-and-hold step buttons. Each side writes the other: range bar changes set the text, text
 * changes set the range bar, and CutStart and CutEnd are always parsed back from the text. The
 * track length comes from the ID3 readers first and from the player last. Playback seeks to the
 * cut start, and a one-second timer stops it at the cut end. A static event makes each player that
 * starts stop every other instance, including WMPlayerSmallControl ones.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using AxWMPLib;
using ID3Lib;
using Evrefen.Common;
using Evrefen.Controls;
using WMPLib;

using Strings = Evrefen.IDeviceManager.Resources.Strings;
using Timer = System.Windows.Forms.Timer;

namespace Evrefen.IDeviceManager.Controls
{
   public partial class WMPlayerControl : BaseUserControl
   {
      #region Constants And Fields
      /// <summary>
      /// Cut limit in seconds, used by _maxCuttingSize and by the "only max size" clamp.
      /// </summary>
      public const byte MAX_RINGTONE_LENGTH = 32;
      /// <summary>
      /// Step size while a step button is held and the repeat interval is still above 100 ms; see
      /// GetStepSpeed.
      /// </summary>
      private const byte MILLISECOND_STEP = 10;
      /// <summary>
      /// Larger step used once the repeat interval has shrunk to 100 ms or less.
      /// </summary>
      private const byte MILLISECOND_STEP_MAX = 50;
      /// <summary>
      /// First repeat delay after a step button is pressed; each later step divides it by 1.3.
      /// </summary>
      private const short DEFAULT_ADD_OR_SUBTRACT_INTERVAL = 800;
      /// <summary>
      /// SetNewAddOrSubtractTimerInterval stops shrinking the interval once it is at or below this
      /// value.
      /// </summary>
      private const byte MINIMUM_ADD_OR_SUBTRACT_INTERVAL = 1;
      /// <summary>
      /// Zero time in the same form as the text boxes' "90:00.000" mask.
      /// </summary>
      private const string CUTTER_INITIALIZE_TIME = "00:00.000";

      private System.Timers.Timer _stopTimer;
      private ID3Info _iD3Info;

      /// <summary>
      /// Playback position in seconds. Pause saves it, Stop resets it to 0, and Play seeks to it.
      /// </summary>
      private double _currentPosition;
      /// <summary>
      /// Static, so every instance uses the same 32-second limit.
      /// </summary>
      private static TimeSpan _maxCuttingSize = new TimeSpan(0, 0, 0, MAX_RINGTONE_LENGTH);
      /// <summary>
      /// Repeat timer for the step buttons. Which action it runs is chosen on each MouseDown.
      /// </summary>
      private Timer _addOrSubtractTimer;
      #endregion

      /// <summary>
      /// Raised with null args by Play and by the Playing branch of PlayStateChange. Every
      /// subscribed instance except the sender stops.
      /// </summary>
      public static event EventHandler StopPlayingAllInstances;

      #region Properties

      private string FileName { get; set; }

      /// <summary>
      /// Created on first use with a one-second interval. SynchronizingObject = this raises Elapsed
      /// on the control's UI thread, so the handler can call the player. Started on Playing and
      /// stopped on Stopped, Ready or MediaEnded.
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
      /// The cut length is used only when it is positive and shorter than the full track. Example:
      /// start 00:05.000, end 00:20.000 on a 60 s track gives 15 s. If end is at or before start,
      /// the full length is returned.
      /// </summary>
      public TimeSpan? AudioLength
      {
         get
         {
            TimeSpan mausedLength = CutEnd.Subtract(CutStart);
            if (mausedLength.TotalSeconds > 0)
            {
               if (mausedLength < UncuttedAudioLength)
               {
                  return mausedLength;
               }
            }
            return UncuttedAudioLength;
         }
      }

      /// <summary>
      /// TimeSpan's default format, e.g. 15 s becomes "00:00:15".
      /// </summary>
      public string AudioLengthFormated
      {
         get
         {
            if (!AudioLength.HasValue)
            {
               return null;
            }
            return AudioLength.Value.ToString();
         }
      }

      public TimeSpan CutStart
      {
         // Falls back to zero when the box is missing or its text does not parse, e.g. while the
         // user is part-way through editing.
         get { return CutFromTextBox != null && TryParseStringToTimeSpan(CutFromTextBox.Text, out var time) ? time : new TimeSpan(0, 0, 0); }
      }

      public TimeSpan CutEnd
      {
         // Falls back to the full track length, then to zero, when the text does not parse.
         get { return CutToTextBox != null && TryParseStringToTimeSpan(CutToTextBox.Text, out var time) ? time : UncuttedAudioLength ?? new TimeSpan(0, 0, 0); }
      }

      /// <summary>
      /// Cached reader. It is rebuilt when its own path or any of its three sub-readers' paths
      /// differs from FileName (ignoring case), but only if that file exists. Otherwise the
      /// existing value, possibly null, is returned.
      /// </summary>
      public ID3Info ID3Info
      {
         get
         {
            if (_iD3Info == null || !string.Equals(_iD3Info.FilePath, FileName, StringComparison.InvariantCultureIgnoreCase) ||
                !string.Equals(_iD3Info.ID3v1Info.FilePath, FileName, StringComparison.InvariantCultureIgnoreCase) ||
                !string.Equals(_iD3Info.ID3v2Info.FilePath, FileName, StringComparison.InvariantCultureIgnoreCase) ||
                !string.Equals(_iD3Info.QTReader.FilePath, FileName, StringComparison.InvariantCultureIgnoreCase))
            {
               if (File.Exists(FileName))
               {
                  _iD3Info = new ID3Info(this, FileName, true);
               }
            }

            return _iD3Info;
         }
      }

      /// <summary>
      /// Checks sources in order: ID3v2 tag, ID3v1 tag, the QT reader, then the player's current
      /// media duration. A length found by the last two is written back into the tag readers. If no
      /// source gives a length, one second is returned.
      /// </summary>
      public TimeSpan? UncuttedAudioLength
      {
         get
         {
            bool isWMPlayerDetection = false;
            TimeSpan? trackLength = null;
            if (ID3Info != null && ID3Info.ID3v2Info.HaveTag)
            {
               trackLength = ID3Info.ID3v2Info.TotalTime_Milliseconds;
            }
            if (!trackLength.HasValue && ID3Info != null && ID3Info.ID3v1Info.HaveTag)
            {
               trackLength = ID3Info.ID3v1Info.TotalTime_Milliseconds;
            }
            if (!trackLength.HasValue && ID3Info != null && ID3Info.QTReader != null)
            {
               trackLength = ID3Info.QTReader.TotalTime_Milliseconds;
               isWMPlayerDetection = true;
            }
            if (!trackLength.HasValue && AXWindowsMediaPlayer.currentMedia != null)
            {
               trackLength = TimeSpan.FromSeconds(AXWindowsMediaPlayer.currentMedia.duration);
               isWMPlayerDetection = true;
            }
            if (isWMPlayerDetection && trackLength.HasValue)
            {
               SetDetectedTrackLength(trackLength.Value);
            }
            return trackLength ?? new TimeSpan(0, 0, 1);
         }
      }

      /// <summary>
      /// Builds a new warning panel on every get. The constructor adds it when the player cannot be
      /// initialized.
      /// </summary>
      private Panel WMPlayerNotInstalledPanel
      {
         get
         {
            Panel wmPlayerNotInstalledPanel = new Panel();
            Label wmPlayerNotInstalledLabel = new Label();
            wmPlayerNotInstalledPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            wmPlayerNotInstalledPanel.BackColor = System.Drawing.Color.Tomato;
            wmPlayerNotInstalledPanel.Controls.Add(wmPlayerNotInstalledLabel);
            wmPlayerNotInstalledPanel.Location = new System.Drawing.Point(7, 2);
            wmPlayerNotInstalledPanel.Name = "wMPlayerNotInstalledPanel";
            wmPlayerNotInstalledPanel.Size = new System.Drawing.Size(197, 44);
            wmPlayerNotInstalledPanel.TabIndex = 37;
            wmPlayerNotInstalledPanel.Visible = true;
            wmPlayerNotInstalledLabel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            wmPlayerNotInstalledLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            wmPlayerNotInstalledLabel.Location = new System.Drawing.Point(1, 0);
            wmPlayerNotInstalledLabel.Name = "wMPlayerNotInstalledLabel";
            wmPlayerNotInstalledLabel.Size = new System.Drawing.Size(194, 44);
            wmPlayerNotInstalledLabel.TabIndex = 0;
            wmPlayerNotInstalledLabel.Text = Strings.WMPlayerNotInstalled;
            wmPlayerNotInstalledLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            ListViewItemToolTip.SetToolTip(wmPlayerNotInstalledLabel, Strings.WMPlayerNotInstalledToolTip);
            return wmPlayerNotInstalledPanel;
         }
      }

      private Timer AddOrSubtractTimer
      {
         // Created already enabled with a 100 ms interval. It has no Tick handlers until a step
         // button's MouseDown attaches one.
         get { return _addOrSubtractTimer ?? (_addOrSubtractTimer = new Timer { Interval = 100, Enabled = true }); }
      }

      private bool IsPlaying { get; set; }

      private bool IsPause { get; set; }

      private bool IsScanForward { get; set; }

      /// <summary>
      /// Set while the player reports reverse scanning. While it or IsScanForward is set, the
      /// Playing branch does nothing.
      /// </summary>
      private bool IsScanReserve { get; set; }

      #endregion

      #region Constructors And Destructors

      /// <summary>
      /// Any failure while setting up the ActiveX player shows the warning panel and is logged. The
      /// event subscriptions below still run either way.
      /// </summary>
      public WMPlayerControl()
      {
         try
         {
            InitializeComponent();
            SetCultureTexts(null, EventArgs.Empty);
            // Player stays disabled until SetFileToPlay finds the file. autoStart off means
            // setting URL does not start playback.
            AXWindowsMediaPlayer.Ctlenabled = false;
            AXWindowsMediaPlayer.settings.autoStart = false;
            AXWindowsMediaPlayer.windowlessVideo = true;
            CutFromTextBox.Text = CUTTER_INITIALIZE_TIME;
            CutToTextBox.Text = CUTTER_INITIALIZE_TIME;
         }
         catch (Exception ex)
         {
            Controls.Add(WMPlayerNotInstalledPanel);
            Common.Trace.WriteLine(null, TraceLevel.Error, ex);
         }
         StopPlayingAllInstances += WMPlayerSmallControl_StopPlayingAllInstances;
         // Also listens to WMPlayerSmallControl's event, so playback in either kind of control
         // stops this one.
         WMPlayerSmallControl.StopPlayingAllInstances += WMPlayerSmallControl_StopPlayingAllInstances;
      }

      #endregion

      #region Public Methods And Operators

      /// <summary>
      /// Resets the range bar and the start text, then enables all cut controls. A missing file
      /// throws here, but the exception is caught and only logged: the cut controls stay enabled
      /// and the player is disabled. Passing id3Info seeds the cache, which ID3Info replaces if its
      /// paths do not match fileName.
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
            // Raises CutFromTextBox_TextChanged, which sets RangeMinimum to 0 and seeks the player
            // there.
            CutFromTextBox.Text = CUTTER_INITIALIZE_TIME;
            CutToTextBox.Enabled = true;
            AddToStart.Enabled = true;
            SubtractFromStart.Enabled = true;
            AddToEnd.Enabled = true;
            SubtractFromEnd.Enabled = true;
            OnlyMaxCheckBox.Enabled = true;
            OnlyMaxCheckBox.Checked = false;
            if (!File.Exists(FileName))
            {
               AXWindowsMediaPlayer.Ctlenabled = false;
               throw new FileNotFoundException(Strings.FileNotFound.FormatPlaceHolders(fileName));
            }
            AXWindowsMediaPlayer.URL = FileName;
            AXWindowsMediaPlayer.Ctlenabled = true;
            // Example: an 83.5 s track gives "01:23.500". This raises CutToTextBox_TextChanged
            // before Maximum is set on the next line.
            CutToTextBox.Text = ConvertTimeSpanToString(UncuttedAudioLength ?? TimeSpan.FromSeconds(0));
            CuttingRangeBar.Maximum = (UncuttedAudioLength ?? TimeSpan.FromSeconds(0)).TotalSeconds;
            // Sets the range end again now that Maximum holds the track length in seconds.
            CuttingRangeBar.RangeMaximum = CuttingRangeBar.Maximum;
         }
         catch (Exception ex)
         {
            Common.Trace.WriteLine(null, TraceLevel.Error, ex);
         }
         finally
         {
            Cursor = Cursors.Default;
         }
      }

      /// <summary>
      /// Has EventHandler's signature so it can be wired to a culture-change event. The constructor
      /// calls it once with null.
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
               if (StopPlayingAllInstances != null)
               {
                  // Null args let this instance's own handler skip it, so _currentPosition is kept
                  // for the next line.
                  StopPlayingAllInstances(this, null);
               }
               // The Playing branch of PlayStateChange then seeks to the cut start unless the
               // player was paused, so this saved position matters only when resuming.
               AXWindowsMediaPlayer.Ctlcontrols.currentPosition = _currentPosition;
               AXWindowsMediaPlayer.Ctlcontrols.play();
            }
         }
         catch (Exception ex)
         {
            Common.Trace.WriteLine(null, TraceLevel.Error, ex);
         }
      }

      public void Stop()
      {
         try
         {
            if (AXWindowsMediaPlayer != null)
            {
               // Clears the resume position so the next Play starts from the cut start.
               _currentPosition = 0;
               AXWindowsMediaPlayer.Ctlcontrols.stop();
               AXWindowsMediaPlayer.close();
               // Blocks the calling thread for 300 ms after closing the player.
               Thread.Sleep(300);
            }
         }
         catch (Exception ex)
         {
            Common.Trace.WriteLine(null, TraceLevel.Error, ex);
         }
      }

      public void Pause()
      {
         try
         {
            if (AXWindowsMediaPlayer != null)
            {
               // Saved in seconds for Play to resume from.
               _currentPosition = AXWindowsMediaPlayer.Ctlcontrols.currentPosition;
               AXWindowsMediaPlayer.Ctlcontrols.pause();
            }
         }
         catch (Exception ex)
         {
            Common.Trace.WriteLine(null, TraceLevel.Error, ex);
         }
      }

      #endregion

      #region Methods

      /// <summary>
      /// Copies the length into each reader that reports a tag.
      /// </summary>
      private void SetDetectedTrackLength(TimeSpan trackLength)
      {
         if (ID3Info != null && ID3Info.ID3v1Info.HaveTag)
         {
            ID3Info.ID3v1Info.TotalTime_Milliseconds = trackLength;
         }
         if (ID3Info != null && ID3Info.ID3v2Info.HaveTag)
         {
            ID3Info.ID3v2Info.TotalTime_Milliseconds = trackLength;
         }
         if (ID3Info != null && ID3Info.QTReader.HaveTag)
         {
            ID3Info.QTReader.TotalTime_Milliseconds = trackLength;
         }
      }

      /// <summary>
      /// Setting the text raises the TextChanged handlers, which write the parsed values back to
      /// the range bar. That round trip rounds the range bar values to whole milliseconds.
      /// </summary>
      private void CuttingRangeBar_RangeChanging(object sender, EventArgs e)
      {
         CutFromTextBox.Text = ConvertTimeSpanToString(TimeSpan.FromSeconds(CuttingRangeBar.RangeMinimum));
         CutToTextBox.Text = ConvertTimeSpanToString(TimeSpan.FromSeconds(CuttingRangeBar.RangeMaximum));
      }

      /// <summary>
      /// When "only max size" is checked, the end is pulled in to at most 32 s after the start.
      /// Example: start 00:10.000, end 01:00.000 gives end 00:42.000. The CutTo handler that this
      /// raises sees exactly 32 s, which is not over the limit, so the two handlers do not loop.
      /// </summary>
      private void CutFromTextBox_TextChanged(object sender, EventArgs e)
      {
         CuttingRangeBar.RangeMinimum = CutStart.TotalSeconds;
         if (OnlyMaxCheckBox.Checked)
         {
            if ((CutEnd.Subtract(CutStart) > _maxCuttingSize))
            {
               CutToTextBox.Text = ConvertTimeSpanToString(CutStart.Add(_maxCuttingSize));
            }
         }
         // Each change of the start seeks the player to it, so the user hears the new cut point.
         AXWindowsMediaPlayer.Ctlcontrols.currentPosition = CuttingRangeBar.RangeMinimum;
      }

      /// <summary>
      /// The mirror rule moves the start instead. Example: end 01:00.000, start 00:10.000 gives
      /// start 00:28.000.
      /// </summary>
      private void CutToTextBox_TextChanged(object sender, EventArgs e)
      {
         CuttingRangeBar.RangeMaximum = CutEnd.TotalSeconds;
         if (OnlyMaxCheckBox.Checked)
         {
            if ((CutEnd.Subtract(CutStart) > _maxCuttingSize))
            {
               CutFromTextBox.Text = ConvertTimeSpanToString(CutEnd.Add(TimeSpan.FromSeconds(_maxCuttingSize.TotalSeconds * (-1))));
            }
         }
      }

      /// <summary>
      /// Uses only the Minutes, Seconds and Milliseconds components, so hours are not shown. 83.5 s
      /// gives "01:23.500".
      /// </summary>
      private static string ConvertTimeSpanToString(TimeSpan span)
      {
         return "{0:00}:{1:00}.{2:000}".FormatPlaceHolders(span.Minutes, span.Seconds, span.Milliseconds);
      }

      private static bool TryParseStringToTimeSpan(string time, out TimeSpan timeSpan)
      {
         // The "00:" prefix makes "01:23.500" read as 0 h 1 min 23.5 s rather than as hours and
         // minutes.
         return TimeSpan.TryParse("00:{0}".FormatPlaceHolders(time), out timeSpan);
      }

      private void OnlyMaxCheckBox_CheckedChanged(object sender, EventArgs e)
      {
         // Only checking the box clamps. Unchecking leaves the range as it is. Setting
         // CutToTextBox raises its handler, which updates the range bar.
         if (OnlyMaxCheckBox.Checked && (CuttingRangeBar.RangeMaximum - CuttingRangeBar.RangeMinimum > MAX_RINGTONE_LENGTH))
         {
            CutToTextBox.Text = ConvertTimeSpanToString(TimeSpan.FromSeconds(CuttingRangeBar.RangeMinimum + MAX_RINGTONE_LENGTH));
         }
      }

      private void StopTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
      {
         // Checked once a second, so playback stops within about a second after CutEnd is reached.
         if (AXWindowsMediaPlayer.Ctlcontrols.currentPosition >= CutEnd.TotalSeconds)
         {
            AXWindowsMediaPlayer.Ctlcontrols.stop();
         }
      }

      /// <summary>
      /// Keeps the playing, paused and scan flags in step with the player. Exceptions from the
      /// player are swallowed.
      /// </summary>
      private void AXWindowsMediaPlayer_PlayStateChange(object sender, _WMPOCXEvents_PlayStateChangeEvent e)
      {
         try
         {
            switch (e.newState)
            {
               case (int)WMPPlayState.wmppsStopped:
               case (int)WMPPlayState.wmppsReady:
               case (int)WMPPlayState.wmppsMediaEnded:
                  StopTimer.Stop();
                  // Rewinds to the cut start so the next play begins there.
                  AXWindowsMediaPlayer.Ctlcontrols.currentPosition = CuttingRangeBar.RangeMinimum;
                  IsPlaying = false;
                  IsPause = false;
                  IsScanForward = false;
                  IsScanReserve = false;
                  break;

               case (int)WMPPlayState.wmppsPaused:
                  IsPlaying = false;
                  IsPause = true;
                  break;

               case (int)WMPPlayState.wmppsPlaying:
                  // While a scan flag is set this branch changes nothing. Only the stopped, ready,
                  // ended or default branches clear the flags.
                  if (IsScanForward || IsScanReserve)
                  {
                     break;
                  }
                  if (StopPlayingAllInstances != null)
                  {
                     StopPlayingAllInstances(this, null);
                  }
                  AXWindowsMediaPlayer.Ctlcontrols.play();
                  StopTimer.Start();
                  if (!IsPause)
                  {
                     // A fresh start begins at the cut start, while resuming from pause keeps the
                     // current position.
                     AXWindowsMediaPlayer.Ctlcontrols.currentPosition = CuttingRangeBar.RangeMinimum;
                  }
                  IsPlaying = true;
                  IsPause = false;
                  IsScanForward = false;
                  IsScanReserve = false;
                  break;

               case (int)WMPPlayState.wmppsScanForward:
                  IsScanForward = true;
                  break;

               case (int)WMPPlayState.wmppsScanReverse:
                  IsScanReserve = true;
                  break;

               case (int)WMPPlayState.wmppsUndefined:
               case (int)WMPPlayState.wmppsTransitioning:
               case (int)WMPPlayState.wmppsWaiting:
               case (int)WMPPlayState.wmppsBuffering:
               case (int)WMPPlayState.wmppsReconnecting:
               case (int)WMPPlayState.wmppsLast:
                  break;

               // Any other state number clears every flag.
               default:
                  IsPlaying = false;
                  IsPause = false;
                  IsScanForward = false;
                  IsScanReserve = false;
                  break;
            }
         }
         catch
         {
            // ignored
         }
      }

      /// <summary>
      /// Detaches all four actions first, so exactly one is attached for the pressed button. The
      /// interval is reset to 800 ms. The designer also wires Click to the same action, so a press
      /// also steps once on release.
      /// </summary>
      private void AddOrSubtractPicture_MouseDown(object sender, MouseEventArgs e)
      {
         AddOrSubtractTimer.Interval = DEFAULT_ADD_OR_SUBTRACT_INTERVAL;
         AddOrSubtractTimer.Tick -= AddToStartAction;
         AddOrSubtractTimer.Tick -= AddToEndAction;
         AddOrSubtractTimer.Tick -= SubtractFromStartAction;
         AddOrSubtractTimer.Tick -= SubtractFromEndAction;
         switch (sender)
         {
            case object _ when sender == AddToStart:
               AddOrSubtractTimer.Tick += AddToStartAction;
               break;
            case object _ when sender == AddToEnd:
               AddOrSubtractTimer.Tick += AddToEndAction;
               break;
            case object _ when sender == SubtractFromStart:
               AddOrSubtractTimer.Tick += SubtractFromStartAction;
               break;
            case object _ when sender == SubtractFromEnd:
               AddOrSubtractTimer.Tick += SubtractFromEndAction;
               break;
            default:
               // Unknown sender: the timer is not restarted.
               return;
         }
         AddOrSubtractTimer.Start();
      }

      private void AddOrSubtractPicture_MouseUp(object sender, MouseEventArgs e)
      {
         // The shortened interval remains until the next MouseDown resets it.
         AddOrSubtractTimer.Stop();
      }

      private void SubtractFromEndAction(object sender, EventArgs e)
      {
         // Requires at least one step between start and end, so the end never passes the start.
         // Both GetStepSpeed calls read the same interval because the interval changes only
         // afterwards.
         if ((CutEnd.TotalMilliseconds - CutStart.TotalMilliseconds) >= GetStepSpeed())
         {
            CutToTextBox.Text = ConvertTimeSpanToString(CutEnd.Add(TimeSpan.FromMilliseconds(GetStepSpeed() * (-1))));
            SetNewAddOrSubtractTimerInterval();
         }
      }

      private void AddToEndAction(object sender, EventArgs e)
      {
         // Requires at least one step of room before the full track length.
         if (UncuttedAudioLength.HasValue && (UncuttedAudioLength.Value.TotalMilliseconds - CutEnd.TotalMilliseconds) >= GetStepSpeed())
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
            CutFromTextBox.Text = ConvertTimeSpanToString(CutStart.Add(TimeSpan.FromMilliseconds(GetStepSpeed() * (-1))));
            SetNewAddOrSubtractTimerInterval();
         }
      }

      private void AddToStartAction(object sender, EventArgs e)
      {
         // Keeps the start from passing the end.
         if ((CutEnd.TotalMilliseconds - CutStart.TotalMilliseconds) >= GetStepSpeed())
         {
            CutFromTextBox.Text = ConvertTimeSpanToString(CutStart.Add(TimeSpan.FromMilliseconds(GetStepSpeed())));
            SetNewAddOrSubtractTimerInterval();
         }
      }

      private void SetNewAddOrSubtractTimerInterval()
      {
         if (AddOrSubtractTimer.Interval > MINIMUM_ADD_OR_SUBTRACT_INTERVAL)
         {
            // Sequence from 800: 615, 473, 364, 280, 215, 165, 127, 98. So the eighth repeat
            // switches to 50 ms steps. Convert.ToInt32 rounds to nearest, so 2 / 1.3 gives 2 again
            // and the interval settles at 2 ms.
            AddOrSubtractTimer.Interval = Convert.ToInt32(AddOrSubtractTimer.Interval / 1.3);
         }
      }

      /// <summary>
      /// 10 ms per step while the interval is above 100 ms, 50 ms after that.
      /// </summary>
      private byte GetStepSpeed()
      {
         if (AddOrSubtractTimer.Interval <= 100)
         {
            return MILLISECOND_STEP_MAX;
         }
         return MILLISECOND_STEP;
      }

      private void WMPlayerSmallControl_StopPlayingAllInstances(object sender, EventArgs e)
      {
         // Play and the PlayStateChange path raise this event with null args, so the raising
         // instance skips itself and only the others stop.
         if ((sender == this) && (e == null))
         {
            return;
         }
         // Any raise from another instance, or from WMPlayerSmallControl, stops and closes this
         // player and clears its saved position.
         Stop();
      }

      #endregion
   }
}
