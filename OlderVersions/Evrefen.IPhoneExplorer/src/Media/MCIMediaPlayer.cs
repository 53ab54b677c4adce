/*
 * Plays one audio file through MCI command strings sent by Interop.MCISendString, under a fixed
 * device alias, and exposes play, pause, seek, stop, mute, volume, balance, treble and bass
 * controls. Each operation writes its command into _command and sends it. A nonzero return code
 * becomes an Error event, with text from GetMCIErrorString, and the operation then carries on.
 * Setting FileName checks the file and fills AudioLength from ID3 tags or from the length the
 * device reports. Play opens the device when needed, and a one-second timer polls the position and
 * calls Stop once the end bound or track length is reached. The opened and playing state is kept
 * in two static flags shared by every instance, and every event is raised through a helper that
 * marshals each handler to its ISynchronizeInvoke target.
 */
using System;
using System.IO;
using System.Text;
using System.Timers;
using System.ComponentModel;

using Evrefen.Common;
using Evrefen.Util;
using Evrefen.IPhoneLib;

namespace Evrefen.IPhoneExplorer.Media
{
    /// <summary>
    /// Media player based on MCI command strings.
    /// </summary>
    public class MCIMediaPlayer : IDisposable
    {
        #region Constants

        /// <summary>
        /// Open registers the file under this alias, and every later command names the device by it
        /// rather than by the file path.
        /// </summary>
        private const string PLAYER_ALIAS = "IPE";
        private const int MM_MCINOTIFY = 953;
        private const int MCI_NOTIFY_SUCCESS = 0x0001;
        private const int MCI_NOTIFY_SUPERSEDED = 0x0002;
        private const int MCI_NOTIFY_ABORTED = 0x0004;
        private const int MCI_NOTIFY_FAILURE = 0x0008;
        
        #endregion

        #region Events
        /// <summary>
        /// Raised at the end of every Open call, with the name of the file passed to it, whether or
        /// not the device was already open.
        /// </summary>
        public event EventHandler<OpenFileEventArgs> OpenFile;
        public event EventHandler PlayFile;
        public event EventHandler PauseFile;
        public event EventHandler StopFile;
        public event EventHandler CloseFile;

        /// <summary>
        /// Raised whenever an MCI or PlaySound call returns a nonzero code. It carries the code and
        /// its text, and the operation that failed still finishes its remaining steps.
        /// </summary>
        public event EventHandler<MCIErrorEventArgs> Error;
        #endregion
        #region Event Invocation Methods

        ///<summary>Raises the <see cref="OpenFile"/> event.</summary>
        ///<param name="e"><see cref="OpenFileEventArgs"/> object that provides
        /// the arguments for the event.</param>
        protected virtual void OnOpenFile(OpenFileEventArgs e)
        {
            // multi-thread support
            if (OpenFile != null)
                foreach (EventHandler<OpenFileEventArgs> handler in OpenFile.GetInvocationList())
                {
                    // Each handler is called on its own. When its target is an ISynchronizeInvoke
                    // that needs marshalling, the call is sent through the blocking Invoke so it
                    // runs on that target's thread. An exception from one handler is swallowed so
                    // the later handlers still run.
                    var syncer = handler.Target as ISynchronizeInvoke;
                    try
                    {
                        if (syncer != null && syncer.InvokeRequired)
                            syncer.Invoke(handler, new object[] { this, e });
                        else
                            handler(this, e);
                    }
                    catch { /* don't break the chain, just continue */ }
                }
        }

        ///<summary>Raises the <see cref="PlayFile"/> event.</summary>
        ///<param name="e"><see cref="EventArgs"/> object that provides
        /// the arguments for the event.</param>
        protected virtual void OnPlayFile(EventArgs e)
        {
            // multi-thread support
            if (PlayFile != null)
                foreach (EventHandler handler in PlayFile.GetInvocationList())
                {
                    // Same per-handler marshalling as OnOpenFile. Play, PlaySound and resuming
                    // from Pause raise this event.
                    var syncer = handler.Target as ISynchronizeInvoke;
                    try
                    {
                        if (syncer != null && syncer.InvokeRequired)
                            syncer.Invoke(handler, new object[] { this, e });
                        else
                            handler(this, e);
                    }
                    catch { /* don't break the chain, just continue */ }
                }
        }

        ///<summary>Raises the <see cref="PauseFile"/> event.</summary>
        ///<param name="e"><see cref="EventArgs"/> object that provides
        /// the arguments for the event.</param>
        protected virtual void OnPauseFile(EventArgs e)
        {
            // multi-thread support
            if (PauseFile != null)
                foreach (EventHandler handler in PauseFile.GetInvocationList())
                {
                    var syncer = handler.Target as ISynchronizeInvoke;
                    try
                    {
                        if (syncer != null && syncer.InvokeRequired)
                            syncer.Invoke(handler, new object[] { this, e });
                        else
                            handler(this, e);
                    }
                    catch { /* don't break the chain, just continue */ }
                }
        }

        ///<summary>Raises the <see cref="StopFile"/> event.</summary>
        ///<param name="e"><see cref="EventArgs"/> object that provides
        /// the arguments for the event.</param>
        protected virtual void OnStopFile(EventArgs e)
        {
            // multi-thread support
            if (StopFile != null)
                foreach (EventHandler handler in StopFile.GetInvocationList())
                {
                    // Stop can be reached from StopTimer_Elapsed, which runs on a timer thread, so
                    // the marshalling here matters for UI handlers.
                    var syncer = handler.Target as ISynchronizeInvoke;
                    try
                    {
                        if (syncer != null && syncer.InvokeRequired)
                            syncer.Invoke(handler, new object[] { this, e });
                        else
                            handler(this, e);
                    }
                    catch { /* don't break the chain, just continue */ }
                }
        }

        ///<summary>Raises the <see cref="CloseFile"/> event.</summary>
        ///<param name="e"><see cref="EventArgs"/> object that provides
        /// the arguments for the event.</param>
        protected virtual void OnCloseFile(EventArgs e)
        {
            // multi-thread support
            if (CloseFile != null)
                foreach (EventHandler handler in CloseFile.GetInvocationList())
                {
                    var syncer = handler.Target as ISynchronizeInvoke;
                    try
                    {
                        if (syncer != null && syncer.InvokeRequired)
                            syncer.Invoke(handler, new object[] { this, e });
                        else
                            handler(this, e);
                    }
                    catch { /* don't break the chain, just continue */ }
                }
        }

        ///<summary>Raises the <see cref="Error"/> event.</summary>
        ///<param name="e"><see cref="MCIErrorEventArgs"/> object that provides
        /// the arguments for the event.</param>
        protected virtual void OnError(MCIErrorEventArgs e)
        {
            // multi-thread support
            if (Error != null)
                foreach (EventHandler<MCIErrorEventArgs> handler in Error.GetInvocationList())
                {
                    // Errors can also be raised from the timer thread, because the timer reads
                    // CurrentPosition and calls Stop, and both send MCI commands.
                    var syncer = handler.Target as ISynchronizeInvoke;
                    try
                    {
                        if (syncer != null && syncer.InvokeRequired)
                            syncer.Invoke(handler, new object[] { this, e });
                        else
                            handler(this, e);
                    }
                    catch { /* don't break the chain, just continue */ }
                }
        }
        #endregion

        #region Members

        /// <summary>
        /// Scratch field that each member overwrites with the command it is about to send, so it
        /// only ever holds the last command built.
        /// </summary>
        string _command;

        /// <summary>
        /// Cached mute states. The setters store the requested value before sending, so it stays
        /// stored even if MCI rejects the command.
        /// </summary>
        bool _mutedAll = false;
        bool _mutedLeft = false;
        bool _mutedRight = false;

        /// <summary>
        /// Cached levels in the range 0 to 1000, starting at full. They change only when a setter
        /// runs while a device is open and the value is at most 1000. Open does not resend them to
        /// a newly opened device.
        /// </summary>
        uint _volumeRight = 1000;
        uint _volumeLeft = 1000;
        uint _volumeAll = 1000;
        uint _treble = 1000;
        uint _bass = 1000;

        /// <summary>
        /// Signed balance from -1000 to 1000, where zero means both channels are at full volume.
        /// </summary>
        int _balance = 0;
        /// <summary>
        /// Return code of the last MCI or PlaySound call, where zero means success.
        /// </summary>
        long _errorNumber = 0;

        /// <summary>
        /// Filled lazily by Id3Info and cleared when FileName changes, so tags are reread for each
        /// new file.
        /// </summary>
        ID3Lib.ID3Info _id3Info;
        /// <summary>
        /// Null when neither an ID3 tag nor the device's status length gave a length.
        /// </summary>
        TimeSpan? _audioLength;
        string _fileName;
        /// <summary>
        /// Position kept across pause and stop. Play starts from this field directly instead of
        /// asking the device.
        /// </summary>
        TimeSpan _currentPosition;
        /// <summary>
        /// Start point set by Seek. Stop rewinds the device and the stored position to it.
        /// </summary>
        TimeSpan _beginPosition;
        /// <summary>
        /// A null value means there is no end bound. The stop timer then checks only the track
        /// length.
        /// </summary>
        TimeSpan? _endPosition;
        /// <summary>
        /// Polls every 1000 ms, so playback stops up to about a second after the end bound is
        /// passed.
        /// </summary>
        Timer _stopTimer;

        /// <summary>
        /// These flags are static, so all instances read and write the same two values.
        /// </summary>
        public static bool IsPlaying { get; set; }
        public static bool IsOpened { get; set; }

        #endregion

        #region Constructor & Destructor & IDisposable

        /// <summary>
        /// Initializes a new instance of the <see cref="MCIMediaPlayer"/> class.
        /// </summary>
        public MCIMediaPlayer()
        {
            // The timer is created stopped. Play, Seek and resuming from Pause start it.
            _stopTimer = new Timer(1000);
            _stopTimer.Elapsed += StopTimer_Elapsed;

            // Only sets the cached values. No device is touched until a file is opened.
            _volumeRight = _volumeLeft = _volumeAll = _treble = _bass = 1000;
            _balance = 0;
            _errorNumber = 0;
        }

        //Destructor
        ~MCIMediaPlayer()
        {
            // Calls Dispose so a device the shared flags show as open is stopped and closed when
            // the object is collected.
            Dispose();
        }

        /// <summary>
        /// Stops, then closes, only as far as the shared flags say a device is playing or open. Any
        /// exception is swallowed.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (IsPlaying)
                    Stop();
                if (IsOpened)
                    Close();
            }
            catch { }
        }

        #endregion

        #region Property Proxies

        /// <summary>
        /// Built on first use from the current FileName and kept until FileName is set again.
        /// </summary>
        private ID3Lib.ID3Info Id3Info
        {
            get
            {
                if (_id3Info == null)
                    _id3Info = new ID3Lib.ID3Info(FileName, true);
                return _id3Info;
            }
        }

        #endregion

        #region Properties
        /// <summary>
        /// Sends setaudio off or on for all channels. Unlike the volume setters, it does not check
        /// IsOpened first.
        /// </summary>
        public bool MuteAll
        {
            get
            {
                return _mutedAll;
            }
            set
            {
                _mutedAll = value;

                if (_mutedAll)
                {
                    _command = "setaudio {0} off".FormatPlaceHolders(PLAYER_ALIAS);

                    if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0)
                    {
                        OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));
                        return;
                    }
                }
                else
                {
                    _command = "setaudio {0} on".FormatPlaceHolders(PLAYER_ALIAS);

                    if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0)
                        OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to mute left channel.
        /// </summary>
        /// <value><c>true</c> if mute left; otherwise, <c>false</c>.</value>
        public bool MuteLeft
        {
            // Same pattern as MuteAll, but only for the left channel.
            get
            {
                return _mutedLeft;
            }
            set
            {
                _mutedLeft = value;

                if (_mutedLeft)
                {
                    _command = "setaudio {0} left off".FormatPlaceHolders(PLAYER_ALIAS);

                    if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0)
                    {
                        OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));
                        return;
                    }
                }
                else
                {
                    _command = "setaudio {0} left on".FormatPlaceHolders(PLAYER_ALIAS);

                    if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0)
                        OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to mute right channel.
        /// </summary>
        /// <value><c>true</c> if mute right; otherwise, <c>false</c>.</value>
        public bool MuteRight
        {
            get
            {
                return _mutedRight;
            }
            // Same pattern as MuteAll, but only for the right channel.
            set
            {
                _mutedRight = value;

                if (_mutedRight)
                {
                    _command = "setaudio {0} right off".FormatPlaceHolders(PLAYER_ALIAS);

                    if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0)
                    {
                        OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));
                        return;
                    }
                }
                else
                {
                    _command = "setaudio {0} right on".FormatPlaceHolders(PLAYER_ALIAS);

                    if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0)
                        OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));
                }
            }
        }

        /// <summary>
        /// Gets or sets the total volume.
        /// </summary>
        /// <value>The total volume in the range of 1 - 1000.</value>
        public uint VolumeAll
        {
            get
            {
                return _volumeAll;
            }
            set
            {
                // While no device is open the call is ignored and the cached value does not
                // change. A value above 1000 is also ignored without an error.
                if (!IsOpened)
                    return;

                if (value >= 0 && value <= 1000)
                {
                    _volumeAll = value;
                    _command = "setaudio {0} volume to {1}".FormatPlaceHolders(PLAYER_ALIAS, _volumeAll);

                    if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0)
                        OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));
                }
            }
        }

        /// <summary>
        /// Gets or sets the volume for the left channel.
        /// </summary>
        /// <value>The left channel volume in the range of 1 - 1000.</value>
        public uint VolumeLeft
        {
            get
            {
                return _volumeLeft;
            }
            set
            {
                // Ignored while closed or above 1000, as with VolumeAll. The level is sent for the
                // left channel only.
                if (!IsOpened)
                    return;

                if (value >= 0 && value <= 1000)
                {
                    _volumeLeft = value;
                    _command = "setaudio {0} left volume to {1}".FormatPlaceHolders(PLAYER_ALIAS, _volumeLeft);

                    if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0)
                        OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));
                }
            }
        }

        /// <summary>
        /// Gets or sets the volume for the right channel.
        /// </summary>
        /// <value>The right channel volume in the range of 1 - 1000.</value>
        public uint VolumeRight
        {
            get
            {
                return _volumeRight;
            }
            set
            {
                // Ignored while closed or above 1000, as with VolumeAll. The level is sent for the
                // right channel only.
                if (!IsOpened)
                    return;

                if (value >= 0 && value <= 1000)
                {
                    _volumeRight = value;
                    _command = "setaudio {0} right volume to {1}".FormatPlaceHolders(PLAYER_ALIAS, _volumeRight);

                    if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0)
                        OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));
                }
            }
        }

        /// <summary>
        /// Gets or sets the total treble.
        /// </summary>
        /// <value>The total volume in the range of 1 - 1000.</value>
        public uint VolumeTreble
        {
            get
            {
                return _treble;
            }
            set
            {
                // Ignored while closed or above 1000. Treble is sent as a separate setaudio
                // setting from volume.
                if (!IsOpened)
                    return;

                if (value >= 0 && value <= 1000)
                {
                    _treble = value;
                    _command = "setaudio {0} treble to {1}".FormatPlaceHolders(PLAYER_ALIAS, _treble);

                    if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0)
                        OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));
                }
            }
        }

        /// <summary>
        /// Gets or sets the total bass.
        /// </summary>
        /// <value>The total volume in the range of 1 - 1000.</value>
        public uint VolumeBass
        {
            get
            {
                return _bass;
            }
            set
            {
                // Ignored while closed or above 1000. Bass is sent as a separate setaudio setting
                // from volume.
                if (!IsOpened)
                    return;

                if (value >= 0 && value <= 1000)
                {
                    _bass = value;
                    _command = "setaudio {0} bass to {1}".FormatPlaceHolders(PLAYER_ALIAS, _bass);

                    if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0)
                        OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));
                }
            }
        }

        /// <summary>
        /// Gets or sets the balance.
        /// </summary>
        /// <value>The balance in the range of -1000 (left channel only) - 1000 (right channel only).</value>
        public int Balance
        {
            get
            {
                return _balance;
            }
            set
            {
                if (!IsOpened)
                    return;

                // Balance is applied by setting the channel volumes directly, without updating
                // _volumeLeft or _volumeRight. Values outside -1000 to 1000 are ignored.
                if (value >= -1000 && value <= 1000)
                {
                    _balance = value;

                    // A negative balance keeps the left channel at full volume and lowers the
                    // right one. For example, -300 gives left 1000 and right 700, and -1000 leaves
                    // only the left channel audible.
                    if (value < 0)
                    {
                        _command = "setaudio {0} left volume to 1000".FormatPlaceHolders(PLAYER_ALIAS);

                        if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0)
                            OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));

                        _command = "setaudio {0} right volume to {1}".FormatPlaceHolders(PLAYER_ALIAS, 1000 + value);//negative value

                        if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0)
                        {
                            OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));
                            return;
                        }
                    }
                    else
                    {
                        // Zero or a positive balance keeps the right channel at full volume and
                        // lowers the left one. For example, 250 gives right 1000 and left 750, and
                        // zero gives 1000 on both.
                        _command = "setaudio {0} right volume to 1000".FormatPlaceHolders(PLAYER_ALIAS);

                        if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0)
                            OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));

                        _command = "setaudio {0} left volume to {1}".FormatPlaceHolders(PLAYER_ALIAS, 1000 - value);

                        if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0)
                            OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));
                    }
                }
            }
        }

        public string FileName
        {
            set
            {
                // A null or blank name throws ArgumentException, and a missing file throws
                // FileNotFoundException. Neither case changes the stored name.
                if (value.IsNullOrTrimmedEmpty())
                    throw new ArgumentException("File name can not be null or empty.");

                if (!File.Exists(value))
                    throw new FileNotFoundException("File '{0} not found.".FormatPlaceHolders(value), value);

                // The name is stored before GetAudioLength runs, so that method's call to Open
                // sees a matching name and does not set FileName again.
                _fileName = value;
                _id3Info = null;

                // GetAudioLength closes any open device and leaves it closed, so setting a new
                // name while playing ends playback.
                AudioLength = GetAudioLength();
            }
            get
            {
                return _fileName;
            }
        }

        /// <summary>
        /// Play adds the REPEAT keyword only when it starts from a stopped or paused state.
        /// Resending while already playing does not add it.
        /// </summary>
        public bool Looping { get; set; }

        public TimeSpan? AudioLength
        {
            get { return _audioLength; }
            private set { _audioLength = value; }
        }
        public TimeSpan CurrentPosition
        {
            // The position is asked from the device only while open and playing. It is parsed as
            // milliseconds, which Open sets as the time format.
            get
            {
                if (IsOpened && IsPlaying)
                {
                    var sb = new StringBuilder(128);
                    _command = "status {0} position".FormatPlaceHolders(PLAYER_ALIAS);

                    if ((_errorNumber = Interop.MCISendString(_command, sb, 128, IntPtr.Zero)) != 0)
                        OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));

                    uint pos;

                    // If the reply does not parse, for example an empty buffer after an MCI error,
                    // the previous stored position is kept.
                    if (uint.TryParse(sb.ToString(), out pos))
                        _currentPosition = TimeSpan.FromMilliseconds(pos);
                }
                else
                    _currentPosition = new TimeSpan(0, 0, 0);

                return _currentPosition;
            }
            private set { _currentPosition = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Convert.ToUInt32 rounds to the nearest millisecond, so 1.5 s becomes 1500. It throws
        /// OverflowException for a negative span.
        /// </summary>
        public void Seek(TimeSpan spanFromBegin)
        {
            Seek(Convert.ToUInt32(spanFromBegin.TotalMilliseconds));
        }
        public void Seek(TimeSpan spanFromBegin, TimeSpan spanToEnd)
        {
            // The second span is passed on as an absolute end position, measured from the start of
            // the track.
            Seek(Convert.ToUInt32(spanFromBegin.TotalMilliseconds), Convert.ToUInt32(spanToEnd.TotalMilliseconds));
        }

        public void Seek(uint beginMilliSecs)
        {
            // With no end bound, Seek uses AudioLength as the end.
            Seek(beginMilliSecs, null);
        }

        public void Seek(uint beginMilliSecs, uint? endMilliSecs)
        {
            // When AudioLength has no value, the begin position is not checked against it.
            if (IsOpened && (AudioLength == null || beginMilliSecs <= AudioLength.Value.TotalMilliseconds))
            {
                // While playing, only the device position moves. The play range and REPEAT from
                // the earlier play command are not resent here.
                if (IsPlaying)
                {
                    _command = "seek {0} to {1}".FormatPlaceHolders(PLAYER_ALIAS, beginMilliSecs);

                    if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0)
                        OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));
                }

                else
                {
                    // When not playing, which includes paused, Seek also starts playback from the
                    // new point and starts the timer. The play command has no end bound, and the
                    // timer enforces _endPosition by calling Stop.
                    _command = "seek {0} to {1}".FormatPlaceHolders(PLAYER_ALIAS, beginMilliSecs);

                    if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0)
                        OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));

                    _command = "play {0} from {1}".FormatPlaceHolders(PLAYER_ALIAS, beginMilliSecs);

                    if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0)
                        OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));

                    IsPlaying = true;
                    _stopTimer.Start();
                }
            }
            // These lines run even when the device is closed or the begin position is past the
            // track length, so the next Play starts there. For example, Seek(5000, null) on a
            // 180000 ms track stores begin 5 s and end 180 s.
            _beginPosition = TimeSpan.FromMilliseconds(beginMilliSecs);
            CurrentPosition = _beginPosition;
            _endPosition = (endMilliSecs != null) ? TimeSpan.FromMilliseconds(endMilliSecs.Value) : AudioLength;
        }

        public void Close()
        {
            if (IsOpened)
            {
                // After the device is closed, the flags and positions are reset and CloseFile is
                // raised. The timer is left to notice that IsPlaying is false on its next tick and
                // stop itself.
                _command = "close {0}".FormatPlaceHolders(PLAYER_ALIAS);

                if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0)
                    OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));

                IsOpened = false;
                IsPlaying = false;
                CurrentPosition = new TimeSpan();
                _beginPosition = new TimeSpan();
                // The end bound is cleared, so the next Play has no end bound.
                _endPosition = null;
                OnCloseFile(EventArgs.Empty);
            }
        }

        private void Open(string fileName)
        {
            // A new name is set first, which validates the file and loads its length before the
            // device is opened.
            if (fileName != _fileName)
                FileName = fileName;
            if (!IsOpened)
            {
                IsPlaying = false;
                // The path is wrapped in quotes so a path containing spaces stays a single
                // argument to the open command.
                _command = "open \"{0}\" alias {1}".FormatPlaceHolders(fileName, PLAYER_ALIAS);

                if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0)
                    OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));

                // Every position, length and seek value in this class is in milliseconds, so this
                // format must be set before any other command.
                _command = "set {0} time format milliseconds".FormatPlaceHolders(PLAYER_ALIAS);

                if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0)
                    OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));
                _command = "set {0} seek exactly on".FormatPlaceHolders(PLAYER_ALIAS);

                if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0)
                    OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));

                // The flag is set even if one of the commands above returned an error. Such errors
                // only reach the Error event.
                IsOpened = true;
            }

            OnOpenFile(new OpenFileEventArgs(fileName));
        }
        public void Play()
        {
            // Opens the current file lazily. If FileName is null or blank, Open throws from the
            // FileName setter.
            if (!IsOpened)
                Open(FileName);

            if (IsOpened)
            {
                if (!IsPlaying)
                {
                    IsPlaying = true;

                    // The play command runs from the stored position to the end bound when one is
                    // set, otherwise to the end of the track.
                    if (_endPosition != null)
                        _command = "play {0} from {1} to {2}".FormatPlaceHolders(PLAYER_ALIAS, _currentPosition.TotalMilliseconds, _endPosition.Value.TotalMilliseconds);
                    else
                        _command = "play {0} from {1}".FormatPlaceHolders(PLAYER_ALIAS, _currentPosition.TotalMilliseconds);

                    if (Looping)
                        _command = _command + " REPEAT";

                    if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0)
                        OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));

                    OnPlayFile(EventArgs.Empty);
                }
                else
                {
                    // When already playing, the flag stays set and the same range is sent again.
                    if (_endPosition != null)
                        _command = "play {0} from {1} to {2}".FormatPlaceHolders(PLAYER_ALIAS, _currentPosition.TotalMilliseconds, _endPosition.Value.TotalMilliseconds);
                    else
                        _command = "play {0} from {1}".FormatPlaceHolders(PLAYER_ALIAS, _currentPosition.TotalMilliseconds);

                    if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0)
                        OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));

                    OnPlayFile(EventArgs.Empty);
                }
                _stopTimer.Start();
            }
        }

        /// <summary>
        /// Setting a different name closes the old device through GetAudioLength, so Play then
        /// opens the new file.
        /// </summary>
        public void Play(string fileName)
        {
            if (fileName != _fileName)
                FileName = fileName;
            Play();
        }

        public void PlaySound()
        {
            PlaySound(FileName);
        }
        /// <summary>
        /// Always sets FileName, which rereads the length and closes any open device, then reopens
        /// it. The sound itself is played by Interop.PlaySound with the async flag, not by an MCI
        /// play command, and the timer is not started.
        /// </summary>
        public void PlaySound(string fileName)
        {
            FileName = fileName;

            if (!IsOpened)
                Open(FileName);
            if (IsOpened)
                if (!IsPlaying)
                {
                    // The PlaySound return code is looked up through GetMCIErrorString in the same
                    // way as an MCI code.
                    if ((_errorNumber = Interop.PlaySound(FileName, Interop.SoundFlags.SND_ASYNC)) != 0)
                        OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));

                    IsPlaying = true;
                    OnPlayFile(EventArgs.Empty);
                }
        }
        public void PlaySound(Stream stream)
        {

            // A stream-based sound needs no open device. It only checks the shared playing flag
            // while a device is open, and sets it.
            if (!IsPlaying || !IsOpened)
            {
                if ((_errorNumber = Interop.PlaySound(stream, Interop.SoundFlags.SND_MEMORY)) != 0)
                    OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));

                // IsPlaying stays set after this call. Stop and Close clear it only while a device
                // is open.
                IsPlaying = true;
                OnPlayFile(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Pause toggles: when playing it pauses, and when paused it resumes.
        /// </summary>
        public void Pause()
        {
            if (IsOpened)
            {
                if (IsPlaying)
                {
                    // The getter is read while IsPlaying is still true, so it fetches the real
                    // device position and stores it. It has to run before the flag is cleared,
                    // because the getter returns zero once IsPlaying is false.
                    CurrentPosition = CurrentPosition;
                    IsPlaying = false;
                    _command = "pause {0}".FormatPlaceHolders(PLAYER_ALIAS);

                    if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0)
                        OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));

                    _stopTimer.Stop();
                    OnPauseFile(EventArgs.Empty);

                }
                else
                {
                    // IsPlaying is set before CurrentPosition is read, so the getter asks the
                    // device for the paused position instead of returning zero. Resuming sends no
                    // end bound or REPEAT, and the timer still enforces the end.
                    IsPlaying = true;
                    _command = "play {0} from {1}".FormatPlaceHolders(PLAYER_ALIAS, CurrentPosition.TotalMilliseconds);

                    if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0)
                        OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));

                    _stopTimer.Start();
                    OnPlayFile(EventArgs.Empty);

                }
            }
        }
        public void Stop()
        {
            // A paused device is not rewound, because this branch needs IsPlaying to be true.
            if (IsOpened && IsPlaying)
            {
                IsPlaying = false;
                // The device is rewound to the Seek begin point, not to zero, and the stored
                // position is reset to match, so the next Play starts there.
                _currentPosition = _beginPosition;
                _command = "seek {0} to {1}".FormatPlaceHolders(PLAYER_ALIAS, _beginPosition.TotalMilliseconds);

                if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0)
                    OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));

                _command = "stop {0}".FormatPlaceHolders(PLAYER_ALIAS);

                if ((_errorNumber = Interop.MCISendString(_command, null, 0, IntPtr.Zero)) != 0)
                    OnError(new MCIErrorEventArgs(_errorNumber, GetMCIErrorString(_errorNumber)));

                _stopTimer.Stop();
                OnStopFile(EventArgs.Empty);
            }
        }
        #endregion

        #region Helper Methods

        /// <summary>
        /// Any open device is closed first. The length then comes from the ID3v1 tag, or else from
        /// the ID3v2 tag.
        /// </summary>
        private TimeSpan? GetAudioLength()
        {
            bool toOpen = IsOpened;

            if (toOpen)
                Close();

            _audioLength = null;
            if (Id3Info.ID3v1Info.HaveTag)
                _audioLength = Id3Info.ID3v1Info.TotalTime_Milliseconds;
            else if (Id3Info.ID3v2Info.HaveTag)
                _audioLength = Id3Info.ID3v2Info.TotalTime_Milliseconds;

            // A length from a tag returns early, and the device stays closed.
            if (_audioLength != null)
                return _audioLength;

            // The device is always closed at this point, so this branch always runs and raises
            // OpenFile. toOpen becomes true, and the device is closed again before returning.
            if (!IsOpened)
            {
                Open(FileName);
                toOpen = true;
            }

            var sb = new StringBuilder(128);
            // The return code of the status call is not checked. A failed call leaves the buffer
            // empty, the parse fails, and the length is null.
            Interop.MCISendString("status {0} length".FormatPlaceHolders(PLAYER_ALIAS), sb, 128, IntPtr.Zero);

            int len;

            // The device reports the length in milliseconds because Open set that time format.
            TimeSpan? result = int.TryParse(sb.ToString(), out len) ? new TimeSpan(0, 0, 0, 0, len) : (TimeSpan?)null;

            if (toOpen)
                Close();

            return result;
        }
        private string GetMCIErrorString(long errorCode)
        {
            // Any exception from the lookup is swallowed, and an empty string is returned as the
            // error text.
            var sb = new StringBuilder(255);

            try
            {
                Interop.MCIGetErrorString((int)errorCode, sb, sb.Capacity);
            }
            catch
            {
            }
            return sb.ToString();
        }

        #endregion

        #region Stop Timer

        /// <summary>
        /// Runs on a timer thread once a second. Reading CurrentPosition sends a status command to
        /// the device on each tick.
        /// </summary>
        void StopTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Without an end bound or track length, or once playback has paused or stopped, the
            // timer stops itself. Play or Pause restarts it.
            if ((_endPosition == null && AudioLength == null) || !IsPlaying)
            {
                _stopTimer.Stop();
                return;
            }
            // Comparisons with a null nullable TimeSpan are false, so when only one bound is
            // known, only that bound decides. For example, with end 60000 ms and a read position
            // of 60012 ms, the timer stops itself and calls Stop, which rewinds to the begin
            // point.
            if (CurrentPosition >= AudioLength || CurrentPosition >= _endPosition)
            {
                _stopTimer.Stop();
                Stop();
            }
        }
        #endregion
    }
}
