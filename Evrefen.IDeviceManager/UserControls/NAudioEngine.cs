using System;
using System.ComponentModel;
using System.Windows.Threading;
using NAudio.Dsp;
using NAudio.Wave;
using NAudio.Wave.SampleProviders;
using WPFSoundVisualizationLib;

namespace Evrefen.iDeviceManager.UserControls
{
    /// <summary>
    /// The one audio engine the AudioPlayer controls share: plays a file over NAudio, keeps a selection
    /// (begin/end) that playback stops at, and feeds the spectrum analyzer with FFT data.
    /// </summary>
    public sealed class NAudioEngine : ISpectrumPlayer
    {
        private const int FftLength = 2048;
        private static NAudioEngine _instance;
        private readonly DispatcherTimer _positionTimer;
        private readonly Complex[] _fftBuffer = new Complex[FftLength];
        private readonly float[] _lastSamples = new float[FftLength];
        /// <summary>
        /// Next slot to write in the _lastSamples ring, which is also the oldest sample held.
        /// </summary>
        private int _sampleIndex;
        private WaveOutEvent _waveOut;
        private AudioFileReader _reader;
        private double _volume = 1;
        private bool _isMute;
        private TimeSpan _selectionBegin;
        private TimeSpan _selectionEnd;

        /// <summary>
        /// Created lazily on first access; all AudioPlayer controls share this instance and its
        /// single open file.
        /// </summary>
        public static NAudioEngine Instance => _instance ??= new NAudioEngine();

        private NAudioEngine()
        {
            // Background priority and 50 ms ticks, so a selection end is caught up to about one
            // tick late, and the position display refreshes about 20 times a second.
            _positionTimer = new DispatcherTimer(DispatcherPriority.Background) { Interval = TimeSpan.FromMilliseconds(50) };
            _positionTimer.Tick += (s, e) =>
            {
                OnPropertyChanged(nameof(ChannelPosition));
                // A zero SelectionEnd means no selection, so playback runs to the end of the file.
                if (_reader != null && _selectionEnd > TimeSpan.Zero && _reader.CurrentTime >= _selectionEnd)
                {
                    Pause();
                    OnPropertyChanged(nameof(SelectionEnd));
                }
            };
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsPlaying => _waveOut?.PlaybackState == PlaybackState.Playing;

        public bool CanPlay => _reader != null && !IsPlaying;

        public bool CanPause => IsPlaying;

        public bool CanStop => _waveOut != null && _waveOut.PlaybackState != PlaybackState.Stopped;

        public bool PlaybackStopped { get; private set; }

        public double Volume
        {
            get => _volume;
            set
            {
                _volume = value;
                // While muted, only the stored volume changes, so unmuting restores it.
                if (_reader != null && !_isMute) _reader.Volume = (float)value;
                OnPropertyChanged(nameof(Volume));
            }
        }

        public bool IsMute
        {
            get => _isMute;
            set
            {
                _isMute = value;
                if (_reader != null) _reader.Volume = value ? 0f : (float)_volume;
                OnPropertyChanged(nameof(IsMute));
            }
        }

        public double ChannelLength => _reader?.TotalTime.TotalSeconds ?? 0;

        public double ChannelPosition
        {
            get => _reader?.CurrentTime.TotalSeconds ?? 0;
            set
            {
                if (_reader == null) return;
                // Clamped to [0, ChannelLength]; for a 180 s track, -3 becomes 0 and 200 becomes
                // 180.
                _reader.CurrentTime = TimeSpan.FromSeconds(Math.Max(0, Math.Min(value, ChannelLength)));
                OnPropertyChanged(nameof(ChannelPosition));
            }
        }

        public TimeSpan SelectionBegin
        {
            get => _selectionBegin;
            set { _selectionBegin = value; OnPropertyChanged(nameof(SelectionBegin)); }
        }

        public TimeSpan SelectionEnd
        {
            get => _selectionEnd;
            set { _selectionEnd = value; OnPropertyChanged(nameof(SelectionEnd)); }
        }

        /// <summary>
        /// Opens the file and selects the whole track.
        /// </summary>
        public void OpenFile(string path)
        {
            // Stop and dispose the old output before its reader, so nothing reads a disposed
            // reader. The new reader starts with the current volume, or silent when muted.
            Stop();
            _waveOut?.Dispose();
            _reader?.Dispose();
            _reader = new AudioFileReader(path) { Volume = _isMute ? 0f : (float)_volume };
            var sampleProvider = new NotifyingSampleProvider(_reader);
            sampleProvider.Sample += (s, e) =>
            {
                // Only the left channel feeds the spectrum; the index wraps after 2048 samples.
                _lastSamples[_sampleIndex] = e.Left;
                _sampleIndex = (_sampleIndex + 1) % FftLength;
            };
            _waveOut = new WaveOutEvent();
            _waveOut.PlaybackStopped += (s, e) =>
            {
                _positionTimer.Stop();
                PlaybackStopped = true;
                OnPropertyChanged(nameof(PlaybackStopped));
            };
            _waveOut.Init(sampleProvider);
            // A new file selects the whole track, from zero to TotalTime.
            _selectionBegin = TimeSpan.Zero;
            _selectionEnd = _reader.TotalTime;
            OnPropertyChanged(nameof(ChannelLength));
        }

        public void Play()
        {
            if (_waveOut == null) return;
            PlaybackStopped = false;
            _waveOut.Play();
            _positionTimer.Start();
            OnPropertyChanged(nameof(IsPlaying));
        }

        public void Pause()
        {
            _waveOut?.Pause();
            _positionTimer.Stop();
            OnPropertyChanged(nameof(IsPlaying));
        }

        public void Stop()
        {
            _waveOut?.Stop();
            _positionTimer.Stop();
            // Stop rewinds to the selection start, not to zero; Pause keeps the position.
            if (_reader != null) _reader.CurrentTime = _selectionBegin;
            OnPropertyChanged(nameof(IsPlaying));
        }

        public bool GetFFTData(float[] fftDataBuffer)
        {
            // False while not playing, so the analyzer gets no new data.
            if (!IsPlaying) return false;
            for (var i = 0; i < FftLength; i++)
            {
                // Reads the ring from oldest to newest and applies a Hamming window.
                _fftBuffer[i].X = (float)(_lastSamples[(_sampleIndex + i) % FftLength] * FastFourierTransform.HammingWindow(i, FftLength));
                _fftBuffer[i].Y = 0;
            }
            // 2048 points, so the FFT order is 11.
            FastFourierTransform.FFT(true, (int)Math.Log(FftLength, 2.0), _fftBuffer);
            // Writes magnitudes for at most min(buffer length, 2048) bins.
            for (var i = 0; i < fftDataBuffer.Length && i < FftLength; i++)
            {
                fftDataBuffer[i] = (float)Math.Sqrt(_fftBuffer[i].X * _fftBuffer[i].X + _fftBuffer[i].Y * _fftBuffer[i].Y);
            }
            return true;
        }

        public int GetFFTFrequencyIndex(int frequency)
        {
            var sampleRate = _reader?.WaveFormat.SampleRate ?? 44100;
            // Maps a frequency onto the 1024 bins up to Nyquist. At 44100 Hz, 1000 Hz gives 1000 /
            // 22050 × 1024 ≈ 46. With no file open, 44100 is assumed.
            return (int)(frequency / (sampleRate / 2.0) * (FftLength / 2));
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
