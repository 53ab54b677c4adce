/*
 * Wraps MCI command strings, sent through Interop.MCISendString under one fixed device alias, to
 * open, play, pause, seek, stop and close an audio file and to set its mute, volume, tone and
 * balance. Setting FileName validates the path and reads the length from ID3 tags, or by briefly
 * opening the device and asking for it. Play opens the file lazily, plays from the saved position
 * (to an end position if one is set) and starts a one-second timer that calls Stop once the
 * position passes the end. IsPlaying and IsOpened are static, so every instance shares them as
 * well as the alias. MCI failures raise the Error event instead of throwing, and events are
 * marshalled to ISynchronizeInvoke targets when needed.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Timers;

using ID3Lib;

using Timer = System.Timers.Timer;

#endregion

namespace Evrefen.IDeviceManager.Media {
	/// <summary>
	/// Media player using MCI.
	/// </summary>
	public class MCIMediaPlayer : IDisposable {
		/// <summary>Media player alias.</summary>
		private const string PLAYER_ALIAS = "IPE";

		/// <summary>Current command string.</summary>
		private string _command;

		/// <summary>Is all muted flag.</summary>
		private bool _mutedAll;

		/// <summary>Is left muted flag.</summary>
		private bool _mutedLeft;

		/// <summary>Is right muted flag.</summary>
		private bool _mutedRight;

		/// <summary>Right volume level.</summary>
		private uint _volumeRight;

		/// <summary>Left volume level.</summary>
		private uint _volumeLeft;

		/// <summary>All volume level.</summary>
		private uint _volumeAll;

		/// <summary>Treble volume level.</summary>
		private uint _treble;

		/// <summary>Bass volume level.</summary>
		private uint _bass;

		/// <summary>Balance volume level.</summary>
		private int _balance;

		/// <summary>The current error code.</summary>
		private long _errorNumber;

		/// <summary>ID3 info.</summary>
		private ID3Info _id3Info;

		/// <summary>Audio length.</summary>
		private TimeSpan? _audioLength;

		/// <summary>Audio file name.</summary>
		private string _fileName;

		/// <summary>Current position.</summary>
		private TimeSpan _currentPosition;

		/// <summary>Begin position.</summary>
		private TimeSpan _beginPosition;

		/// <summary>End position.</summary>
		private TimeSpan? _endPosition;

		/// <summary>Timer for checking the end position.</summary>
		private readonly Timer _stopTimer;

		/// <summary>
		/// Handlers may run on a timer thread, since StopTimer_Elapsed can call Stop; the On
		/// methods below marshal to ISynchronizeInvoke targets.
		/// </summary>
		public event EventHandler<OpenFileEventArgs> OpenFile;
		public event EventHandler PlayFile;
		public event EventHandler PauseFile;
		public event EventHandler StopFile;
		public event EventHandler CloseFile;
		public event EventHandler<MCIErrorEventArgs> Error;

		/// <summary>
		/// Walks the invocation list one subscriber at a time, so a handler that throws is skipped
		/// and the rest still run; Invoke blocks until the marshalled handler returns.
		/// </summary>
		protected virtual void OnOpenFile(OpenFileEventArgs e) {
			EventHandler<OpenFileEventArgs> handler = OpenFile;

			if (handler != null) {
				foreach (EventHandler<OpenFileEventArgs> target in handler.GetInvocationList()) {
					ISynchronizeInvoke syncInvoke = target.Target as ISynchronizeInvoke;

					try {
						if (syncInvoke != null && syncInvoke.InvokeRequired) {
							syncInvoke.Invoke(target, new object[] { this, e });
						}
						else {
							target(this, e);
						}
					} catch (Exception) {
					}
				}
			}
		}

		/// <summary>
		/// Dispatched the same way as OnOpenFile; raised by both Play paths, both PlaySound
		/// overloads and by Pause when it resumes.
		/// </summary>
		protected virtual void OnPlayFile(EventArgs e) {
			EventHandler handler = PlayFile;

			if (handler != null) {
				foreach (EventHandler target in handler.GetInvocationList()) {
					ISynchronizeInvoke syncInvoke = target.Target as ISynchronizeInvoke;

					try {
						if (syncInvoke != null && syncInvoke.InvokeRequired) {
							syncInvoke.Invoke(target, new object[] { this, e });
						}
						else {
							target(this, e);
						}
					} catch (Exception) {
					}
				}
			}
		}

		/// <summary>
		/// Raised only when Pause actually pauses a playing file, not when it resumes.
		/// </summary>
		protected virtual void OnPauseFile(EventArgs e) {
			EventHandler handler = PauseFile;

			if (handler != null) {
				foreach (EventHandler target in handler.GetInvocationList()) {
					ISynchronizeInvoke syncInvoke = target.Target as ISynchronizeInvoke;

					try {
						if (syncInvoke != null && syncInvoke.InvokeRequired) {
							syncInvoke.Invoke(target, new object[] { this, e });
						}
						else {
							target(this, e);
						}
					} catch (Exception) {
					}
				}
			}
		}

		/// <summary>
		/// Raised by Stop, which may be called from the stop timer's thread.
		/// </summary>
		protected virtual void OnStopFile(EventArgs e) {
			EventHandler handler = StopFile;

			if (handler != null) {
				foreach (EventHandler target in handler.GetInvocationList()) {
					ISynchronizeInvoke syncInvoke = target.Target as ISynchronizeInvoke;

					try {
						if (syncInvoke != null && syncInvoke.InvokeRequired) {
							syncInvoke.Invoke(target, new object[] { this, e });
						}
						else {
							target(this, e);
						}
					} catch (Exception) {
					}
				}
			}
		}

		/// <summary>
		/// Raised by Close, which also runs inside GetAudioLength whenever FileName is assigned.
		/// </summary>
		protected virtual void OnCloseFile(EventArgs e) {
			EventHandler handler = CloseFile;

			if (handler != null) {
				foreach (EventHandler target in handler.GetInvocationList()) {
					ISynchronizeInvoke syncInvoke = target.Target as ISynchronizeInvoke;

					try {
						if (syncInvoke != null && syncInvoke.InvokeRequired) {
							syncInvoke.Invoke(target, new object[] { this, e });
						}
						else {
							target(this, e);
						}
					} catch (Exception) {
					}
				}
			}
		}

		/// <summary>
		/// Every failed MCI or PlaySound result checked in this class ends here; subscriber
		/// exceptions are swallowed like the other events.
		/// </summary>
		protected virtual void OnError(MCIErrorEventArgs e) {
			EventHandler<MCIErrorEventArgs> handler = Error;

			if (handler != null) {
				foreach (EventHandler<MCIErrorEventArgs> target in handler.GetInvocationList()) {
					ISynchronizeInvoke syncInvoke = target.Target as ISynchronizeInvoke;

					try {
						if (syncInvoke != null && syncInvoke.InvokeRequired) {
							syncInvoke.Invoke(target, new object[] { this, e });
						}
						else {
							target(this, e);
						}
					} catch (Exception) {
					}
				}
			}
		}


		public MCIMediaPlayer() {
			// The timer is only started by Play or a resuming Pause, and its Elapsed handler is
			// what enforces the end position.
			_stopTimer = new Timer(1000);	// One second interval
			_stopTimer.Elapsed += StopTimer_Elapsed;

			// Set default volumes
			_volumeRight = _volumeLeft = _volumeAll = _treble = _bass = 1000;
			// These defaults are only stored; nothing is sent to the device until a setter runs
			// while a file is open.
			_balance = 0;

			_errorNumber = 0;
		}
		/// <summary>
		/// Runs Dispose from the finalizer thread, so a collected instance may stop and close the
		/// shared device.
		/// </summary>
		~MCIMediaPlayer() {
			Dispose();
		}

		/// <summary>
		/// Stops before closing so StopFile is raised before CloseFile; because the flags are
		/// static, this acts on whatever device the alias currently names, and any exception is
		/// discarded.
		/// </summary>
		public void Dispose() {
			try {
				if (IsPlaying) {
					Stop();
				}

				if (IsOpened) {
					Close();
				}
			} catch (Exception) {
			}
		}

		/// <summary>
		/// Gets the current instance of the ID3 Info.
		/// </summary>
		private ID3Info Id3Info {
			// Built on first use for the current FileName; the FileName setter clears _id3Info so
			// the next read parses the new file.
			get { return _id3Info ?? (_id3Info = new ID3Info(FileName, true)); }
		}

		/// <summary>Is playing file flag.</summary>
		public static bool IsPlaying { get; set; }

		/// <summary>Is file opened flag.</summary>
		public static bool IsOpened { get; set; }

		/// <summary>
		/// Gets or sets mute all flag.
		/// </summary>
		public bool MuteAll {
			// Mute setters store the flag and send the command even when nothing is open; a failed
			// command still leaves the new flag value stored.
			get { return _mutedAll; }
			set {
				_mutedAll = value;

				if (_mutedAll) {
					_command = "setaudio {0} off".FormatPlaceHolders(PLAYER_ALIAS);

					if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0) {
						OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));
					}
				}
				else {
					_command = "setaudio {0} on".FormatPlaceHolders(PLAYER_ALIAS);

					if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0) {
						OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets mute left flag.
		/// </summary>
		public bool MuteLeft {
			get { return _mutedLeft; }
			set {
				_mutedLeft = value;

				if (_mutedLeft) {
					_command = "setaudio {0} left off".FormatPlaceHolders(PLAYER_ALIAS);

					if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0) {
						OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));
					}
				}
				else {
					_command = "setaudio {0} left on".FormatPlaceHolders(PLAYER_ALIAS);

					if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0) {
						OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets mute right flag.
		/// </summary>
		public bool MuteRight {
			get { return _mutedRight; }
			set {
				_mutedRight = value;

				if (_mutedRight) {
					_command = "setaudio {0} right off".FormatPlaceHolders(PLAYER_ALIAS);

					if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0) {
						OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));
					}
				}
				else {
					_command = "setaudio {0} right on".FormatPlaceHolders(PLAYER_ALIAS);

					if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0) {
						OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets all volume level.
		/// </summary>
		public uint VolumeAll {
			// Values above 1000 or any call while closed are ignored silently, leaving the old
			// value; 1000 is the upper bound this class allows.
			get { return _volumeAll; }
			set {
				if (IsOpened && value <= 1000) {
					_volumeAll = value;

					_command = "setaudio {0} volume to {1}".FormatPlaceHolders(PLAYER_ALIAS, _volumeAll);

					if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0) {
						OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets left volume level.
		/// </summary>
		public uint VolumeLeft {
			// Balance also changes the left channel but does not update this field.
			get { return _volumeLeft; }
			set {
				if (IsOpened && value <= 1000) {
					_volumeLeft = value;

					_command = "setaudio {0} left volume to {1}".FormatPlaceHolders(PLAYER_ALIAS, _volumeLeft);

					if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0) {
						OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets right volume level.
		/// </summary>
		public uint VolumeRight {
			// Balance also changes the right channel but does not update this field.
			get { return _volumeRight; }
			set {
				if (IsOpened && value <= 1000) {
					_volumeRight = value;
					_command = "setaudio {0} right volume to {1}".FormatPlaceHolders(PLAYER_ALIAS, _volumeRight);

					if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0) {
						OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets volume treble level.
		/// </summary>
		public uint VolumeTreble {
			get { return _treble; }
			set {
				if (IsOpened && value <= 1000) {
					_treble = value;

					_command = "setaudio {0} treble to {1}".FormatPlaceHolders(PLAYER_ALIAS, _treble);

					if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0) {
						OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets volume bass level.
		/// </summary>
		public uint VolumeBass {
			get { return _bass; }
			set {
				if (IsOpened && value <= 1000) {
					_bass = value;

					_command = "setaudio {0} bass to {1}".FormatPlaceHolders(PLAYER_ALIAS, _bass);

					if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0) {
						OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets balance level.
		/// </summary>
		public int Balance {
			// Accepts -1000 to 1000 while a file is open. Negative values keep the left channel at
			// full and lower the right; positive values keep the right channel at full and lower
			// the left.
			get { return _balance; }
			set {
				if (IsOpened && value >= -1000 && value <= 1000) {
					_balance = value;

					if (value < 0) {
						// Example: a balance of -300 sends left 1000 and right 700.
						_command = "setaudio {0} left volume to 1000".FormatPlaceHolders(PLAYER_ALIAS);

						if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0) {
							OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));
						}

						_command = "setaudio {0} right volume to {1}".FormatPlaceHolders(PLAYER_ALIAS, 1000 + value);

						if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0) {
							OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));
						}
					}
					else {
						// Example: a balance of 250 sends right 1000 and left 750.
						_command = "setaudio {0} right volume to 1000".FormatPlaceHolders(PLAYER_ALIAS);

						if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0) {
							OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));
						}

						_command = "setaudio {0} left volume to {1}".FormatPlaceHolders(PLAYER_ALIAS, 1000 - value);

						if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0) {
							OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets audio file name.
		/// </summary>
		public string FileName {
			get { return _fileName; }
			set {
				// Rejects null, empty or whitespace-only names before checking that the file
				// exists.
				if (value.IsNullOrTrimmedEmpty()) {
					throw new ArgumentException("File name can not be null or empty.");
				}

				if (!File.Exists(value)) {
					throw new FileNotFoundException("File '{0} not found.".FormatPlaceHolders(value), value);
				}

				_fileName = value;
				// Clearing the cached ID3 data first makes GetAudioLength read tags from the new
				// file; that call closes any open device, raising CloseFile.
				_id3Info = null;
				AudioLength = GetAudioLength();
			}
		}

		/// <summary>
		/// Gets or sets loop playback flag.
		/// </summary>
		public bool Looping { get; set; }

		/// <summary>
		/// Gets the audio file length.
		/// </summary>
		public TimeSpan? AudioLength {
			get { return _audioLength; }
			private set { _audioLength = value; }
		}

		/// <summary>
		/// Gets the audio file current position.
		/// </summary>
		public TimeSpan CurrentPosition {
			get {
				// Only asks the device while both flags are set; otherwise the field is reset to
				// zero, so reading this property after a stop or close discards the saved
				// position, and Play reads the field directly instead.
				if (IsOpened && IsPlaying) {
					StringBuilder sb = new StringBuilder(128);

					_command = "status {0} position".FormatPlaceHolders(PLAYER_ALIAS);

					// The reply is in milliseconds because Open sets that time format. On an error
					// the text still goes to TryParse, and a failed parse keeps the previous
					// value.
					if ((_errorNumber = Interop.MCISendString(_command, sb, sb.Capacity, IntPtr.Zero)) != 0) {
						OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));
					}

					uint ms;

					if (uint.TryParse(sb.ToString(), out ms)) {
						_currentPosition = TimeSpan.FromMilliseconds(ms);
					}
				}
				else {
					_currentPosition = new TimeSpan();
				}

				return _currentPosition;
			}
			private set { _currentPosition = value; }
		}

		public void Seek(TimeSpan spanFromBegin) {
			// Convert.ToUInt32 rounds the millisecond total and throws OverflowException for
			// negative spans.
			Seek(Convert.ToUInt32(spanFromBegin.TotalMilliseconds));
		}

		public void Seek(TimeSpan spanFromBegin, TimeSpan spanToEnd) {
			Seek(Convert.ToUInt32(spanFromBegin.TotalMilliseconds), Convert.ToUInt32(spanToEnd.TotalMilliseconds));
		}

		public void Seek(uint beginMilliSecs) {
			Seek(beginMilliSecs, null);
		}

		public void Seek(uint beginMilliSecs, uint? endMilliSecs) {
			if (IsOpened) {
				// An unknown length counts as zero, so with no length only a begin of 0 reaches
				// the device; larger begins send nothing but still update the fields below.
				if (beginMilliSecs <= (AudioLength ?? new TimeSpan()).TotalMilliseconds) {
					if (!IsPlaying) {
						_command = "seek {0} to {1}".FormatPlaceHolders(PLAYER_ALIAS, beginMilliSecs);

						if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0) {
							OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));
						}
					}
					else {
						// While playing, the seek is followed by a plain play from the new point,
						// so the new end position is enforced only by the stop timer and REPEAT is
						// not applied.
						_command = "seek {0} to {1}".FormatPlaceHolders(PLAYER_ALIAS, beginMilliSecs);

						if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0) {
							OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));
						}

						_command = "play {0} from {1}".FormatPlaceHolders(PLAYER_ALIAS, beginMilliSecs);

						if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0) {
							OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));
						}
					}
				}
			}

			// These fields update even when the file is closed, so a later Play starts from here
			// and stops at the end given, or at AudioLength when no end is passed.
			_beginPosition = TimeSpan.FromMilliseconds(beginMilliSecs);
			CurrentPosition = _beginPosition;
			_endPosition = endMilliSecs == null ? AudioLength : TimeSpan.FromMilliseconds(endMilliSecs.Value);
		}

		public void Close() {
			if (IsOpened) {
				_command = "close {0}".FormatPlaceHolders(PLAYER_ALIAS);

				if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0) {
					OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));
				}

				// The static flags are cleared, so every instance sees the device as closed.
				IsOpened = false;
				IsPlaying = false;

				CurrentPosition = new TimeSpan();
				_beginPosition = new TimeSpan();
				// The end point becomes null, so playback runs to the end until Seek sets it again.
				_endPosition = null;

				OnCloseFile(EventArgs.Empty);
			}
		}

		private void Open(string fileName) {
			// Sets the field directly, bypassing the FileName checks and length lookup. When the
			// device is already open, only OpenFile is raised.
			_fileName = fileName;

			if (!IsOpened) {
				IsPlaying = false;

				_command = "open \"{0}\" alias {1}".FormatPlaceHolders(fileName, PLAYER_ALIAS);

				if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0) {
					OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));
				}

				// Milliseconds make every numeric position in seek, play and status commands mean
				// milliseconds.
				_command = "set {0} time format milliseconds".FormatPlaceHolders(PLAYER_ALIAS);

				if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0) {
					OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));
				}

				_command = "set {0} seek exactly on".FormatPlaceHolders(PLAYER_ALIAS);

				if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0) {
					OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));
				}

				// IsOpened becomes true even if an open command above failed; the failure is
				// reported only through Error.
				IsOpened = true;
			}

			OnOpenFile(new OpenFileEventArgs(fileName));
		}

		public void Play() {
			// Ensure that file is opened
			if (!IsOpened) {
				// Requires FileName to have been set; Open sends whatever name the field holds.
				Open(FileName);
			}

			if (IsOpened) {
				if (!IsPlaying) {
					IsPlaying = true;

					// Example: position 5000 ms and end 20000 ms give "play <alias> from 5000 to
					// 20000"; with no end it plays to the file's end.
					_command = _endPosition == null
						? "play {0} from {1}".FormatPlaceHolders(PLAYER_ALIAS, _currentPosition.TotalMilliseconds)
						: "play {0} from {1} to {2}".FormatPlaceHolders(PLAYER_ALIAS, _currentPosition.TotalMilliseconds, _endPosition.Value.TotalMilliseconds);

					if (Looping) {
						_command += " REPEAT";
					}

					if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0) {
						OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));
					}

					OnPlayFile(EventArgs.Empty);
				}
				else {
					// The already-playing path sends the same command again from the saved field
					// but never appends REPEAT.
					IsPlaying = true;

					_command = _endPosition == null
						? "play {0} from {1}".FormatPlaceHolders(PLAYER_ALIAS, _currentPosition.TotalMilliseconds)
						: "play {0} from {1} to {2}".FormatPlaceHolders(PLAYER_ALIAS, _currentPosition.TotalMilliseconds, _endPosition.Value.TotalMilliseconds);

					if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0) {
						OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));
					}

					OnPlayFile(EventArgs.Empty);
				}

				// Started after either path so the timer can stop playback at _endPosition.
				_stopTimer.Start();
			}
		}

		public void Play(string fileName) {
			// Only a different name is assigned, avoiding the validation and length lookup that
			// would close the open device.
			if (fileName != _fileName) {
				FileName = fileName;
			}
			Play();
		}

		public void PlaySound() {
			PlaySound(FileName);
		}

		public void PlaySound(string fileName) {
			// Assigning FileName here always reruns validation and the length lookup, which closes
			// and reopens the device.
			FileName = fileName;

			// Ensure that file is opened
			if (!IsOpened) {
				Open(FileName);
			}

			if (IsOpened && !IsPlaying) {
				/*** Play wave ***/

				if ((_errorNumber = Interop.PlaySound(FileName, Interop.SoundFlags.SND_ASYNC)) != 0) {
					OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));
				}

				IsPlaying = true;
				/*** Play wave ***/

				OnPlayFile(EventArgs.Empty);
			}
		}

		public void PlaySound(Stream stream) {
			if (!IsPlaying) {
				/*** Play wave ***/

				if ((_errorNumber = Interop.PlaySound(stream, Interop.SoundFlags.SND_MEMORY)) != 0) {
					OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));
				}

				IsPlaying = true;
				/*** Play wave ***/

				OnPlayFile(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Acts as a toggle: pausing while playing, resuming while paused.
		/// </summary>
		public void Pause() {
			if (IsOpened) {
				if (IsPlaying) {
					// Save current position
					CurrentPosition = CurrentPosition;

					IsPlaying = false;

					_command = "pause {0}".FormatPlaceHolders(PLAYER_ALIAS);

					if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0) {
						OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));
					}

					_stopTimer.Stop();
					OnPauseFile(EventArgs.Empty);
				}
				else {
					// The flag is set before the position is read so the getter asks the device
					// for the paused position instead of returning zero.
					IsPlaying = true;

					_command = "play {0} from {1}".FormatPlaceHolders(PLAYER_ALIAS, CurrentPosition.TotalMilliseconds);

					if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0) {
						OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));
					}

					_stopTimer.Start();
					OnPlayFile(EventArgs.Empty);
				}
			}
		}

		public void Stop() {
			if (IsOpened && IsPlaying) {
				IsPlaying = false;
				// Rewinds to the Seek begin point rather than zero, so the next Play restarts the
				// selected range.
				_currentPosition = _beginPosition;

				_command = "seek {0} to {1}".FormatPlaceHolders(PLAYER_ALIAS, _beginPosition.TotalMilliseconds);

				if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0) {
					OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));
				}

				_command = "stop {0}".FormatPlaceHolders(PLAYER_ALIAS);

				if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0) {
					OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));
				}

				_stopTimer.Stop();
				OnStopFile(EventArgs.Empty);
			}
		}

		private TimeSpan? GetAudioLength() {
			// Any open device is closed first, raising CloseFile, so the length query below always
			// uses a fresh open of the new file.
			bool isAlreadyOpened = IsOpened;

			if (isAlreadyOpened) {
				Close();
			}

			_audioLength = null;

			// Prefers an ID3v1 length, then ID3v2, and only opens the device when neither tag
			// exists.
			if (Id3Info.ID3v1Info.HaveTag) {
				_audioLength = Id3Info.ID3v1Info.TotalTime_Milliseconds;
			}
			else if (Id3Info.ID3v2Info.HaveTag) {
				_audioLength = Id3Info.ID3v2Info.TotalTime_Milliseconds;
			}

			if (_audioLength != null) {
				return _audioLength;
			}

			if (!IsOpened) {
				Open(FileName);
			}

			int ms;
			StringBuilder sbLength = new StringBuilder(128);
			// This status call's result code is not checked; an empty or non-numeric reply yields
			// a null length.
			Interop.MCISendString("status {0} length".FormatPlaceHolders(PLAYER_ALIAS), sbLength, sbLength.Capacity, IntPtr.Zero);
			TimeSpan? result = !int.TryParse(sbLength.ToString(), out ms) ? (TimeSpan?)null : new TimeSpan(0, 0, 0, 0, ms);
			// Closes again, so after a lookup through the device the file is left closed and Play
			// must reopen it.
			Close();
			return result;
		}

		private string GetMCIErrorString(long errorCode) {
			StringBuilder strBuffer = new StringBuilder(255);

			try {
				// The code is narrowed to int for the call; any exception is ignored and whatever
				// text the buffer holds, possibly empty, is returned.
				Interop.MCIGetErrorString((int)errorCode, strBuffer, strBuffer.Capacity);
			} catch (Exception) {
			}

			return strBuffer.ToString();
		}

		private void StopTimer_Elapsed(object sender, ElapsedEventArgs e) {
			// Check end position
			if (_endPosition == null || !IsPlaying) {
				_stopTimer.Stop();
				return;
			}

			// Stop if reach the end of file or end position
			if (CurrentPosition >= AudioLength || CurrentPosition >= _endPosition) {
				_stopTimer.Stop();
				Stop();
			}
		}
	}

	public class OpenFileEventArgs : EventArgs {
		/// <summary>
		/// Holds the path passed to Open, which may differ from the last validated FileName.
		/// </summary>
		public readonly string FileName;

		public OpenFileEventArgs(string filename) {
			FileName = filename;
		}
	}
}
