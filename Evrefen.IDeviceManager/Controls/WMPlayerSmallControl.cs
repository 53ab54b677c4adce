/*
 * Plays one audio file through a hidden Windows Media Player ActiveX control, with play, pause,
 * stop, volume and mute controls. A path without ":\" counts as a device path: CheckFileAndPlay
 * downloads it to the temp folder, and DownloadFinished swaps in the local copy, turning .m4r into
 * .m4a, and plays it. Play first raises the static StopPlayingAllInstances event, so every
 * constructed instance, this one included, stops its media before the new URL loads. Button states
 * and the IsPlaying/IsPause flags change only in AXWindowsMediaPlayer_PlayStateChange.
 * _currentPosition carries the pause point from Pause through Stop into the next Play.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using Evrefen.Common;
using Evrefen.Controls;
using Evrefen.IDeviceLib;
using Evrefen.IDeviceManager.Resources;
using WMPLib;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.IDeviceManager.Controls
{
    public partial class WMPlayerSmallControl : BaseUserControl
    {
		/// <summary>
		/// The player state that SetControlsStyle turns into enabled controls; Disabled switches
		/// every control off.
		/// </summary>
		private enum ButtonStyle: byte
		{
			Play,
			Pause,
			Stop,
			Disabled
		}

		/// <summary>
		/// Static, so one raise reaches every instance whose constructor has run, including the
		/// raiser.
		/// </summary>
		public static event EventHandler StopPlayingAllInstances;

		private string FileName { get; set; }
		/// <summary>
		/// Resume point in seconds: Pause stores it, Stop clears it unless paused, and
		/// SetFileToPlay clears it when the file changes.
		/// </summary>
		private double _currentPosition;

		private bool IsDeviceFilePath
		{
			get
			{
				// "C:\Music\a.mp3" contains ":\" and is local; any other non-null name is fetched
				// from the device first.
				return FileName != null && !FileName.Contains(":\\");
			}
		}

		/// <summary>
		/// These four flags are set only from the player's PlayStateChange events, never by the
		/// button handlers.
		/// </summary>
		private bool IsPlaying { get; set; }
		private bool IsPause { get; set; }
		private bool IsScanForward { get; set; }
		private bool IsScanReserve { get; set; }

		/// <summary>
		/// Builds a new hidden red panel with a tooltip label on every read; the constructor shows
		/// it when setting up the player throws.
		/// </summary>
		private Panel WMPlayerNotInstalledPanel
		{
			get
			{
				var result = new Panel();
				var lblWmPlayerNotInstalled = new Label();
				result.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
				result.BackColor = Color.Tomato;
				result.Controls.Add(lblWmPlayerNotInstalled);
				result.Location = new Point(7, 2);
				result.Name = "wMPlayerNotInstalledPanel";
				result.Size = new Size(197, 44);
				result.TabIndex = 37;
				result.Visible = false;
				lblWmPlayerNotInstalled.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right);
				lblWmPlayerNotInstalled.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
				lblWmPlayerNotInstalled.Location = new Point(1, 0);
				lblWmPlayerNotInstalled.Name = "wMPlayerNotInstalledLabel";
				lblWmPlayerNotInstalled.Size = new Size(194, 44);
				lblWmPlayerNotInstalled.TabIndex = 0;
				lblWmPlayerNotInstalled.Text = Strings.WMPlayerNotInstalled;
				lblWmPlayerNotInstalled.TextAlign = ContentAlignment.MiddleCenter;
				ListViewItemToolTip.SetToolTip(lblWmPlayerNotInstalled, Strings.WMPlayerNotInstalledToolTip);
				return result;
			}
		}

		public WMPlayerSmallControl()
		{
			// Any exception while creating or configuring the player is caught, so the control
			// still constructs and shows the not-installed panel instead.
			try
			{
				InitializeComponent();
				SetCultureTexts(null, EventArgs.Empty);
				SetSpecialSymbols();

				// With autoStart off, setting URL in Play does not start playback, so the seek to
				// _currentPosition happens before play().
				AXWindowsMediaPlayer.settings.autoStart = false;
				SetControlsStyle(ButtonStyle.Disabled);
			}
			catch (Exception exception)
			{
				Panel notInstalledPanel = WMPlayerNotInstalledPanel;
				Controls.Add(notInstalledPanel);
				notInstalledPanel.Visible = true;
				notInstalledPanel.BringToFront();
				Trace.WriteLine(null, TraceLevel.Error, exception);
			}

			// Subscribed outside the try, so even a failed control receives stop requests; Stop
			// catches the resulting errors.
			StopPlayingAllInstances += WMPlayerSmallControl_StopPlayingAllInstances;
			WMPlayerControl.StopPlayingAllInstances += WMPlayerSmallControl_StopPlayingAllInstances;
		}

		/// <summary>
		/// Overrides the designer's WhiteSmoke with White and gives PlayButton the Play symbol,
		/// which the designer leaves unset.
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

		/// <summary>
		/// Has an event-handler signature; the constructor calls it directly with null and
		/// EventArgs.Empty.
		/// </summary>
		public void SetCultureTexts(object sender, EventArgs e)
		{
			PlayButton.ToolTipText = Strings.Play;
			PauseButton.ToolTipText = Strings.Pause;
			StopButton.ToolTipText = Strings.Stop;
			VolumeLabel.Text = Strings.Volume;
			MuteAllCheckbox.Text = Strings.Mute;
		}

		/// <summary>
		/// Play enables Pause and Stop; Pause enables Play and Stop; Stop enables only Play; mute
		/// and volume are on for all but Disabled.
		/// </summary>
		private void SetControlsStyle(ButtonStyle buttonStyle)
		{
			PlayButton.Enabled = buttonStyle == ButtonStyle.Pause || buttonStyle == ButtonStyle.Stop;
			PauseButton.Enabled = buttonStyle == ButtonStyle.Play;
			StopButton.Enabled = buttonStyle == ButtonStyle.Play || buttonStyle == ButtonStyle.Pause;
			MuteAllCheckbox.Enabled = buttonStyle == ButtonStyle.Play || buttonStyle == ButtonStyle.Stop || buttonStyle == ButtonStyle.Pause;
			VolumeTrackBar.Enabled = MuteAllCheckbox.Enabled;
		}

		private void WMPlayerSmallControl_StopPlayingAllInstances(object sender, EventArgs e)
		{
			Stop();
		}

		protected override void DownloadFinished(TransferResult result)
		{
			base.DownloadFinished(result);
			// Undoes the wait cursor and disabled Play button set by CheckFileAndPlay, even when
			// nothing loaded.
			Cursor = Cursors.Default;
			PlayButton.Enabled = true;
			if (result == null || result.Loaded.Count == 0)
			{
				return;
			}
			FileName = result.Loaded[0];
			// "Tone.m4r" is copied, overwriting, to "Tone.m4a" in the same folder; on IOException
			// the .m4r path is kept.
			if (string.Equals(Path.GetExtension(FileName), ".m4r", StringComparison.InvariantCultureIgnoreCase))
			{
				try
				{
					string nameWithoutExtension = Path.GetFileNameWithoutExtension(FileName);
					if (nameWithoutExtension != null)
					{
						// GetDirectoryName gives null for a root path, so the custom temp folder
						// is used.
						string fileName = Path.Combine(Path.GetDirectoryName(FileName) ?? Frame.UserSettings.CustomTempPath,
																  string.Format("{0}.m4a", nameWithoutExtension));
						File.Copy(FileName, fileName, true);
						FileName = fileName;
					}
				}
				catch (IOException exception)
				{
					Trace.WriteLine(null, TraceLevel.Warning, exception);
				}
			}
			// FileName now holds the local copy, so this check passes and playback starts without
			// a second download.
			if (!IsDeviceFilePath)
			{
				Play();
			}

		}

		public void SetFileToPlay(string fileName)
		{
			// For an empty name an idle player is only stopped; a playing or paused one keeps its
			// media while the controls are disabled.
			if (fileName.IsNullOrTrimmedEmpty())
			{
				if (!IsPlaying && !IsPause && AXWindowsMediaPlayer != null)
				{
					AXWindowsMediaPlayer.Ctlcontrols.stop();
					return;
				}
				SetControlsStyle(ButtonStyle.Disabled);
				return;
			}
			// Keeping the resume point for the same file lets Play continue from a pause.
			if (!string.Equals(fileName, FileName))
				_currentPosition = 0;
			FileName = fileName;
			if (!IsPlaying && !IsPause && AXWindowsMediaPlayer != null)
			{
				SetControlsStyle(ButtonStyle.Stop);
				AXWindowsMediaPlayer.Ctlcontrols.stop();
			}
			// Only local paths are checked here; device paths are checked by the download.
			if (!IsDeviceFilePath && !File.Exists(fileName))
			{
				SetControlsStyle(ButtonStyle.Disabled);
				throw new FileNotFoundException(Strings.FileNotFound.FormatPlaceHolders(fileName));
			}
		}

		public void Play(string fileName)
		{
			// If SetFileToPlay throws FileNotFoundException, nothing is played.
			SetFileToPlay(fileName);
			CheckFileAndPlay();
		}

		public void CheckFileAndPlay()
		{
			// Device files play asynchronously: DownloadFinished receives the result and calls
			// Play.
			if (IsDeviceFilePath)
			{
				if (!IsPlaying && !IsPause && AXWindowsMediaPlayer != null)
				{
					SetControlsStyle(ButtonStyle.Stop);
				}
				// The wait cursor and disabled Play button block a second download until
				// DownloadFinished restores them.
				Cursor = Cursors.WaitCursor;
				PlayButton.Enabled = false;
				TransferContainer transferContainer = new TransferContainer(Frame.Device.FileSystem, FileName, Frame.UserSettings.CustomTempPath, true, DownloadFinished);
				DownloadFileAsync(transferContainer);
				return;
			}
			Play();
		}

		private void Play()
		{
			try
			{
				if (AXWindowsMediaPlayer != null)
				{
					// This also stops this instance; when paused, Stop keeps _currentPosition, so
					// the seek below resumes there.
					if (StopPlayingAllInstances != null)
					{
						StopPlayingAllInstances(this, EventArgs.Empty);
					}
					AXWindowsMediaPlayer.URL = FileName;
					AXWindowsMediaPlayer.Ctlcontrols.currentPosition = _currentPosition;
					AXWindowsMediaPlayer.Ctlcontrols.play();
					// Both range from 0 to 100, the track bar's designer Maximum.
					VolumeTrackBar.Value = AXWindowsMediaPlayer.settings.volume;
				}
			}
			catch (Exception exception)
			{
				Trace.WriteLine(null, TraceLevel.Error, exception);
			}
		}

		public void Stop()
		{
			try
			{
				// Acts only while media is open.
				if (AXWindowsMediaPlayer != null && AXWindowsMediaPlayer.openState == WMPOpenState.wmposMediaOpen)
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
			catch (Exception exception)
			{
				Trace.WriteLine(null, TraceLevel.Error, exception);
			}
		}

		public void Pause()
		{
			try
			{
				if (AXWindowsMediaPlayer != null && AXWindowsMediaPlayer.openState == WMPOpenState.wmposMediaOpen)
				{
					// Read before pausing so Play can seek back here.
					_currentPosition = AXWindowsMediaPlayer.Ctlcontrols.currentPosition;
					AXWindowsMediaPlayer.Ctlcontrols.pause();
				}
			}
			catch (Exception exception)
			{
				Trace.WriteLine(null, TraceLevel.Error, exception);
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
			// After a device download FileName holds the local copy, so later clicks play it
			// directly.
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

		private void AXWindowsMediaPlayer_PlayStateChange(object sender, AxWMPLib._WMPOCXEvents_PlayStateChangeEvent e)
		{
			// The single place where button styles and the four state flags change.
			switch (e.newState)
			{
				case (int)WMPPlayState.wmppsStopped:
				case (int)WMPPlayState.wmppsMediaEnded:
				case (int)WMPPlayState.wmppsReady:
					SetControlsStyle(ButtonStyle.Stop);
					IsPlaying = false;
					IsPause = false;
					IsScanForward = false;
					IsScanReserve = false;
					break;
				case (int)WMPPlayState.wmppsPaused:
					SetControlsStyle(ButtonStyle.Pause);
					IsPlaying = false;
					IsPause = true;
					break;
				case (int)WMPPlayState.wmppsPlaying:
					// While a scan flag is set, Playing changes nothing; only Stopped, MediaEnded,
					// Ready or an unlisted value clears the flags.
					if (!IsScanForward && !IsScanReserve)
					{
						SetControlsStyle(ButtonStyle.Play);
						IsPlaying = true;
						IsPause = false;
						IsScanForward = false;
						IsScanReserve = false;
					}
					break;
				case (int)WMPPlayState.wmppsScanForward:
					IsScanForward = true;
					break;
				case (int)WMPPlayState.wmppsScanReverse:
					IsScanReserve = true;
					break;
				// Transitional states leave buttons and flags as they are.
				case (int)WMPPlayState.wmppsUndefined:
				case (int)WMPPlayState.wmppsBuffering:
				case (int)WMPPlayState.wmppsWaiting:
				case (int)WMPPlayState.wmppsTransitioning:
				case (int)WMPPlayState.wmppsReconnecting:
				case (int)WMPPlayState.wmppsLast:
					break;
				// Reached only by values outside the states listed above.
				default:
					SetControlsStyle(ButtonStyle.Disabled);
					IsPlaying = false;
					IsPause = false;
					IsScanForward = false;
					IsScanReserve = false;
					break;
			}
		}
    }
}
