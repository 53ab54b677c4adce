/*
 * Audio preview control that plays a track through the process-wide NAudioEngine instance, shows
 * the playback position, and lets the user mark a cut range with a two-thumb slider and two
 * mm:ss.ff text boxes. When the control becomes visible with a Source set, LoadToneAsync opens the
 * file, converting non-MP3 input to a temporary MP3 first. It then resets the selection to the
 * whole track and brings the slider, text boxes and CutStart/CutEnd into line. Slider moves, text
 * edits and the Stop button all go through SetCutStart/SetCutEnd, which push the range into the
 * engine. The engine's property-change events update the position display and switch the buttons
 * back to Play when playback stops or the selection end is reported.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Evrefen.App;
using Evrefen.Diagnostics;
using Evrefen.iDeviceManager.MVVM;
using Evrefen.Media;
using Unity;
using WPFSoundVisualizationLib;
using Cursors = System.Windows.Input.Cursors;

namespace Evrefen.iDeviceManager.UserControls
{
    public partial class AudioPlayer
    {
        public static readonly DependencyProperty CutStartProperty = DependencyProperty.Register("CutStart",
            typeof(TimeSpan), typeof(AudioPlayer), new PropertyMetadata(TimeSpan.Zero));

        public static readonly DependencyProperty CutEndProperty = DependencyProperty.Register("CutEnd",
            typeof(TimeSpan), typeof(AudioPlayer), new PropertyMetadata());

        /// <summary>
        /// Start and End are in seconds; their CLR setters mirror each value into CutStart/CutEnd
        /// as a TimeSpan.
        /// </summary>
        public static readonly DependencyProperty StartProperty = DependencyProperty.Register("Start",
            typeof(double), typeof(AudioPlayer), new PropertyMetadata(0.0));

        public static readonly DependencyProperty EndProperty = DependencyProperty.Register("End",
            typeof(double), typeof(AudioPlayer), new PropertyMetadata());

        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register(nameof(Source),
            typeof(string), typeof(AudioPlayer), new PropertyMetadata(default(PropertyChangedCallback)));

        public static readonly DependencyProperty VolumeProperty = DependencyProperty.Register(nameof(Volume),
            typeof(double), typeof(AudioPlayer), new PropertyMetadata(1.0));

        public static readonly DependencyProperty IsMutedProperty = DependencyProperty.Register(nameof(IsMuted),
            typeof(bool), typeof(AudioPlayer), new PropertyMetadata());

        /// <summary>
        /// The value itself is never read here; see the setter.
        /// </summary>
        public static readonly DependencyProperty StopProperty = DependencyProperty.Register(nameof(Stop),
            typeof(bool), typeof(AudioPlayer), new PropertyMetadata());

        /// <summary>
        /// Path last loaded by this instance, compared in LoadToneAsync to decide whether a reload
        /// is needed.
        /// </summary>
        private string _playingFile;

        /// <summary>
        /// Static because the engine is a single shared instance: it records which player last
        /// loaded a track into it, so a player whose file is unchanged still reloads it if another
        /// player has loaded the engine since.
        /// </summary>
        private static AudioPlayer _engineOwner;

        private readonly ILogging _logger;

        /// <summary>
        /// Escaped TimeSpan custom format; for example 83.5 seconds formats as 01:23.50. The same
        /// pattern is used to parse the text boxes back.
        /// </summary>
        private const string TimeFormat = @"mm\:ss\.ff";

        public TimeSpan CutStart
        {
            get => (TimeSpan) GetValue(CutStartProperty);
            set => SetValue(CutStartProperty, value);
        }

        public TimeSpan CutEnd
        {
            get => (TimeSpan) GetValue(CutEndProperty);
            set => SetValue(CutEndProperty, value);
        }

        public double Start
        {
            get => (double) GetValue(StartProperty);
            set
            {
                SetValue(StartProperty, value);
                // For example, Start = 12.5 sets CutStart to 00:00:12.5.
                CutStart = TimeSpan.FromSeconds(value);
            }
        }

        public double End
        {
            get => (double) GetValue(EndProperty);
            set
            {
                SetValue(EndProperty, value);
                CutEnd = TimeSpan.FromSeconds(value);
            }
        }

        public string Source
        {
            get => (string) GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }

        public bool Stop
        {
            get => (bool) GetValue(StopProperty);
            set
            {
                SetValue(StopProperty, value);
                // Any assignment, true or false, runs the pause handler, which pauses the engine
                // and shows the Play button.
                PauseButton_OnClick(this, null);
            }
        }

        public double Volume
        {
            get => (double) GetValue(VolumeProperty);
            set
            {
                // Values outside 0..1 are ignored silently, leaving the property, slider and
                // engine unchanged.
                if (value < 0 || value > 1)
                    return;

                SetValue(VolumeProperty, value);
                // The slider and the engine are set together so the UI and the audio stay in step.
                VolumeSlider.Value = value;
                NAudioEngine.Instance.Volume = value;
            }
        }

        public bool IsMuted
        {
            get => (bool) GetValue(IsMutedProperty);
            set
            {
                SetValue(IsMutedProperty, value);
                MuteButton.IsChecked = value;
                NAudioEngine.Instance.IsMute = value;
            }
        }

        public AudioPlayer()
        {
            InitializeComponent();
            _logger = ViewModelLocator.UnityContainer.Resolve<ILogging>();

            var audioEngine = NAudioEngine.Instance;

            // Each instance subscribes to the single engine, so every player's handler receives
            // engine events, not only the owner's.
            audioEngine.PropertyChanged += NAudioEngine_PropertyChanged;
            SpectrumAnalyzer1.RegisterSoundPlayer(audioEngine);
        }

        private async void AudioPlayer_OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Loads only when the control becomes visible with a Source set; becoming hidden does
            // nothing here.
            if (Source == null || !(bool) e.NewValue)
                return;

            Cursor = Cursors.Wait;
            try
            {
                await LoadToneAsync();
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                SetPlay(false);
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }

        private void NAudioEngine_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                var audioEngine = NAudioEngine.Instance;
                switch (e.PropertyName)
                {
                    case nameof(NAudioEngine.ChannelPosition):
                        // While paused, the position box is instead written by SetCutStart.
                        if (audioEngine.IsPlaying)
                            CurrentPositionTextBox.Text = string.Format($@"{{0:{TimeFormat}}}",
                                TimeSpan.FromSeconds(audioEngine.ChannelPosition));
                        break;
                    // Both a playback stop and a reported selection end are treated as a pause, so
                    // the Play button is shown again.
                    case nameof(NAudioEngine.PlaybackStopped):
                    case nameof(NAudioEngine.SelectionEnd):
                        PauseButton_OnClick(sender, null);
                        break;
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
        }

        private void PlayButton_OnClick(object sender, RoutedEventArgs e)
        {
            if (Source == null)
                return;

            Cursor = Cursors.Wait;
            try
            {
                // Play does not load a track; it relies on LoadToneAsync having already opened one
                // when the control became visible.
                NAudioEngine.Instance.Play();
                SetPlay(true);
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                SetPlay(false);
            }
            finally
            {
                Cursor = Cursors.Arrow;
            }
        }

        private void PauseButton_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // The buttons are reset before the engine call, so the UI shows the paused state
                // even if pausing throws.
                SetPlay(false);
                if (NAudioEngine.Instance.CanPause)
                    NAudioEngine.Instance.Pause();
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
        }

        private void StopButton_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                SetPlay(false);
                if (NAudioEngine.Instance.CanStop)
                    NAudioEngine.Instance.Stop();

                // Reapplying the cut range after Stop moves the engine position back to CutStart
                // and rewrites both time boxes.
                SetCutStart(CutStart);
                SetCutEnd(CutEnd);
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
        }

        private void VolumeSlider_OnValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                NAudioEngine.Instance.Volume = e.NewValue;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
        }

        private void MuteButton_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Flips the engine's own mute flag based on its current state.
                NAudioEngine.Instance.IsMute = !NAudioEngine.Instance.IsMute;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
        }

        private void SetPlay(bool play)
        {
            if (play)
            {
                PauseButton.Visibility = Visibility.Visible;
                PlayButton.Visibility = Visibility.Hidden;
            }
            else
            {
                PauseButton.Visibility = Visibility.Hidden;
                PlayButton.Visibility = Visibility.Visible;
            }
        }

        private void PositionSlider_OnLowerValueChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                CutStart = TimeSpan.FromSeconds(PositionSlider.LowerValue);
                // SetCutStart also seeks to the new start. Writing StartTextBox raises
                // StartTextBox_OnTextChanged, which parses the text back into the slider's lower
                // value.
                SetCutStart(CutStart);
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
        }

        private void PositionSlider_OnHigherValueChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                CutEnd = TimeSpan.FromSeconds(PositionSlider.HigherValue);
                SetCutEnd(CutEnd);
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
        }

        private void EndTextBox_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // Only text that matches mm:ss.ff moves the thumb, so partial edits are ignored; for
            // example, "01:05.25" gives 65.25 seconds.
            if (TimeSpan.TryParseExact(EndTextBox.Text, TimeFormat, CultureInfo.CurrentUICulture, out var time))
                PositionSlider.HigherValue = time.TotalSeconds;
        }

        private void StartTextBox_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (TimeSpan.TryParseExact(StartTextBox.Text, TimeFormat, CultureInfo.CurrentUICulture, out var time))
                PositionSlider.LowerValue = time.TotalSeconds;
        }

        private void SetCutStart(TimeSpan time)
        {
            CutStart = time;
            // Sets the selection start and moves the play position there, so playback resumes from
            // the cut start.
            NAudioEngine.Instance.SelectionBegin = time;
            NAudioEngine.Instance.ChannelPosition = time.TotalSeconds;
            StartTextBox.Text = string.Format($@"{{0:{TimeFormat}}}", time);
            CurrentPositionTextBox.Text = string.Format($@"{{0:{TimeFormat}}}", time);
        }

        private void SetCutEnd(TimeSpan time)
        {
            CutEnd = time;
            NAudioEngine.Instance.SelectionEnd = time;
            EndTextBox.Text = string.Format($@"{{0:{TimeFormat}}}", time);
        }

        /// <summary>
        /// The engine reopens the track only when the path differs from the last loaded one or
        /// another player has loaded the engine since. Files
        /// other than MP3 are first converted to a temp MP3 named after a GetTempFileName base.
        /// </summary>
        private async Task LoadToneAsync(string filePath = null)
        {
            try
            {
                filePath ??= Source;
                if (_playingFile != filePath || _engineOwner != this)
                {
                    if (string.Equals(Path.GetExtension(filePath), Constants.Mp3FileExtension,
                        StringComparison.OrdinalIgnoreCase))
                        NAudioEngine.Instance.OpenFile(filePath);
                    else
                    {
                        var converter = ViewModelLocator.UnityContainer.Resolve<IAudioConverterFactory>();

                        //create tmp mp3 file 
                        var tmpMp3 = $"{Path.GetFileNameWithoutExtension(Path.GetTempFileName())}{Constants.Mp3FileExtension}";
                        var mp3FilePath = Path.Combine(Path.GetTempPath(), tmpMp3);

                        // Conversion finishes before the engine opens the temporary MP3.
                        await converter.Create(filePath).ConvertAsync(filePath, mp3FilePath);
                        NAudioEngine.Instance.OpenFile(mp3FilePath);
                    }

                    // The selection start is forced to zero, and the end is read back as the
                    // engine left it after opening, so the initial cut range spans the whole
                    // track.
                    NAudioEngine.Instance.SelectionBegin = TimeSpan.Zero;
                    var start = NAudioEngine.Instance.SelectionBegin;
                    var end = NAudioEngine.Instance.SelectionEnd;
                    PositionSlider.Maximum = end.TotalSeconds;
                    SetCutStart(start);
                    SetCutEnd(end);
                    // The handlers are detached while the thumbs are set in code, so these moves
                    // do not rerun SetCutStart/SetCutEnd, which were just applied above.
                    PositionSlider.LowerValueChanged -= PositionSlider_OnLowerValueChanged;
                    PositionSlider.LowerValue = start.TotalSeconds;
                    PositionSlider.LowerValueChanged += PositionSlider_OnLowerValueChanged;
                    PositionSlider.HigherValueChanged -= PositionSlider_OnHigherValueChanged;
                    PositionSlider.HigherValue = end.TotalSeconds;
                    PositionSlider.HigherValueChanged += PositionSlider_OnHigherValueChanged;
                }

                // These run only after a load that did not throw, since an exception skips past
                // them, so a failed load is retried the next time the control becomes visible.
                _playingFile = filePath;
                _engineOwner = this;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
        }
    }
}
