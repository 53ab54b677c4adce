/*
 * Code-behind for a page that lists recordings in a data grid and plays them on request. The
 * constructor applies saved column widths and display order from page settings; visibility
 * changes, column drags and sort clicks write widths, order and sort choice back to those
 * settings. Columns are recognised by their localized header text, with the headerless column
 * treated as the player column. A click on the play cell copies the selected recording from the
 * device into a temp folder, converts it to an MP3 in the system temp path and plays it through
 * one shared media player. Which recording is playing is tracked both in `_currentPlayingFile` and
 * in each model's `IsPlaying` flag.
 */
using Evrefen.App;
using IMapper = Evrefen.Core.IMapper;
using Evrefen.App.Extensions;
using Evrefen.Configuration;
using Evrefen.iDeviceManager.Models;
using Evrefen.Diagnostics;
using Evrefen.Media;
using Evrefen.MobileDevice;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Cursors = System.Windows.Input.Cursors;
using Path = System.IO.Path;
using System.ComponentModel;
using System.Windows.Controls;
using Unity;

namespace Evrefen.iDeviceManager.Pages
{
    /// <summary>
    /// Interaction logic for RecordingsPage.xaml  
    /// </summary>
    public partial class RecordingsPage
    {
        /// <summary>
        /// One player serves every recording, and each play click stops it first, so only one
        /// recording is heard at a time.
        /// </summary>
        private readonly MediaPlayer _mediaPlayer = new MediaPlayer();
        private readonly RecordingsPageSettings _settings;
        private readonly ResourceLoader _recordingsResources;
        private readonly ILogging _logging;

        /// <summary>
        /// Holds the device-side path of the recording last started. A second click on that same
        /// recording is then treated as stop. It is cleared by that toggle or when playback ends.
        /// </summary>
        private string _currentPlayingFile;

        public RecordingsPage()
        {
            _settings = IoCContainer.Resolve<RecordingsPageSettings>();
            _logging = IoCContainer.Resolve<ILogging>();
            _recordingsResources = ResourceLoader.GetForCurrentView("Recordings");

            InitializeComponent();
            // The column fields exist only after `InitializeComponent`, so restoring the saved
            // widths and order has to come after it.
            TitleColumn.Width = _settings.TitleColumnWidth;
            FileNameColumn.Width = _settings.FileNameColumnWidth;
            DurationColumn.Width = _settings.DurationColumnWidth;
            PlayerColumn.DisplayIndex = _settings.PlayerColumnIndex;
            FileNameColumn.DisplayIndex = _settings.FileNameColumnIndex;
            TitleColumn.DisplayIndex = _settings.TitleColumnIndex;
            DurationColumn.DisplayIndex = _settings.DurationColumnIndex;
            FileCreateDateColumn.DisplayIndex = _settings.FileCreateDateColumnIndex;

            // Widths are captured each time the page is shown or hidden, not on every resize.
            IsVisibleChanged += (sender, args) => DataGrid_SaveColumnSize();
        }

        /// <summary>
        /// Each column's `ActualWidth` is stored in the slot whose localized header it matches. A
        /// column whose header matches none of the texts, such as the headerless player column, is
        /// left unsaved.
        /// </summary>
        private void DataGrid_SaveColumnSize()
        {
            foreach (DataGridColumn column in RecordingsGridView.Columns)
            {
                var columnHeader = column.Header?.ToString() ?? string.Empty;
                if (string.Equals(columnHeader, _recordingsResources.GetString("SortByTitle.Text")))
                {
                    _settings.TitleColumnWidth = column.ActualWidth;
                    continue;
                }

                if (string.Equals(columnHeader, _recordingsResources.GetString("SortByDuration.Text")))
                {
                    _settings.DurationColumnWidth = column.ActualWidth;
                    continue;
                }

                if (string.Equals(columnHeader, _recordingsResources.GetString("SortByCreateDate.Text")))
                {
                    _settings.FileCreateDateColumnWidth = column.ActualWidth;
                    continue;
                }

                if (string.Equals(columnHeader, _recordingsResources.GetString("SortByFileName.Text")))
                {
                    _settings.FileNameColumnWidth = column.ActualWidth;
                    continue;
                }
            }
        }

        /// <summary>
        /// Runs after a column drag and stores every column's current `DisplayIndex`, not just the
        /// moved one. A later restore therefore gets the whole order.
        /// </summary>
        private void DataGrid_OnColumnReordered(object sender, System.Windows.Controls.DataGridColumnEventArgs e)
        {
            foreach (DataGridColumn column in RecordingsGridView.Columns)
            {
                var columnHeader = column.Header?.ToString() ?? string.Empty;
                // An empty header marks the player column. This branch has no `continue`, so the
                // header is still compared against the remaining texts.
                if (string.Equals(columnHeader, string.Empty))
                {
                    _settings.PlayerColumnIndex = column.DisplayIndex;
                }

                if (string.Equals(columnHeader, _recordingsResources.GetString("SortByTitle.Text")))
                {
                    _settings.TitleColumnIndex = column.DisplayIndex;
                    continue;
                }

                if (string.Equals(columnHeader, _recordingsResources.GetString("SortByDuration.Text")))
                {
                    _settings.DurationColumnIndex = column.DisplayIndex;
                    continue;
                }

                if (string.Equals(columnHeader, _recordingsResources.GetString("SortByCreateDate.Text")))
                {
                    _settings.FileCreateDateColumnIndex = column.DisplayIndex;
                    continue;
                }

                if (string.Equals(columnHeader, _recordingsResources.GetString("SortByFileName.Text")))
                {
                    _settings.FileNameColumnIndex = column.DisplayIndex;
                    continue;
                }
            }
        }

        /// <summary>
        /// The clicked column is turned into a sort key: empty or title gives "0", duration "1",
        /// create date "2" and file name "3". Any other header is stored as its raw text. For
        /// example, a click on the duration header while it is ascending stores "1" with descending
        /// set to true.
        /// </summary>
        private void DataGrid_OnSorting(object sender, System.Windows.Controls.DataGridColumnEventArgs e)
        {
            var direction = e.Column.SortDirection;
            var header = e.Column.Header?.ToString() ?? string.Empty;
            if (string.Equals(header, string.Empty))
            {
                header = "0";
            }
            else if (string.Equals(header, _recordingsResources.GetString("SortByTitle.Text")))
            {
                header = "0";
            }
            else if (string.Equals(header, _recordingsResources.GetString("SortByDuration.Text")))
            {
                header = "1";
            }
            else if (string.Equals(header, _recordingsResources.GetString("SortByCreateDate.Text")))
            {
                header = "2";
            }
            else if (string.Equals(header, _recordingsResources.GetString("SortByFileName.Text")))
            {
                header = "3";
            }

            // Sorting fires before the grid toggles the direction, so a column that is ascending
            // now becomes descending.
            _settings.IsDescendingSorting = direction == ListSortDirection.Ascending;
            _settings.SortingValue = header;
        }

        private void UnselectAll_Click(object sender, RoutedEventArgs e)
        {
            RecordingsGridView.SelectedItem = null;
        }

        private void SelectAll_Click(object sender, RoutedEventArgs e)
        {
            RecordingsGridView.Focus();
            RecordingsGridView.SelectAll();
        }

        /// <summary>
        /// As an async void handler, it logs any exception in the catch block. The finally block
        /// resets the cursor on every path, the early returns included.
        /// </summary>
        private async void PlayRecordingCell_OnPreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            RecordingModel recording = null;
            try
            {
                _logging.Information("PlayRecordingCell_OnPreviewMouseDown =>");
                Cursor = Cursors.Wait;
                // Stopping the player and clearing every `IsPlaying` flag before the selection is
                // examined means that a click always silences the current playback. This holds
                // even when the method then returns early.
                _mediaPlayer.Stop();

                if (RecordingsGridView.ItemsSource != null)
                {
                    foreach (object item in RecordingsGridView.ItemsSource)
                    {
                        if (item is RecordingModel model)
                        {
                            model.IsPlaying = false;
                        }
                    }
                }

                recording = RecordingsGridView.SelectedItem as RecordingModel;
                if (recording == null)
                {
                    _logging.Debug("No recording selected");
                    return;
                }

                // The player was already stopped above, so clearing the path completes a stop for
                // a repeated click on the same recording.
                if (_currentPlayingFile == recording.FilePath)
                {
                    _currentPlayingFile = null;
                    return;
                }

                _logging.Debug("Download recording " + recording.FilePath);
                // A null result ends the attempt before anything is marked as playing.
                var recordingFilePath = await CopyToTempAsync(recording);
                if (recordingFilePath == null)
                {
                    return;
                }

                _currentPlayingFile = recording.FilePath;
                recording.IsPlaying = true;

                // The converter is created from the recording's device path, while the conversion
                // itself reads the local temp copy.
                var converter = IoCContainer.Resolve<IAudioConverterFactory>().Create(recording.FilePath);
                // `GetTempFileName` creates an empty temp file and returns its full path. Only its
                // base name is kept, with the MP3 extension added, and placed in the temp folder.
                // For example, `tmpA1B2.tmp` becomes `tmpA1B2` plus the MP3 extension.
                var targetFile = Path.GetFileNameWithoutExtension(Path.GetTempFileName()) + Constants.Mp3FileExtension;
                targetFile = Path.Combine(Path.GetTempPath(), targetFile);

                _logging.Debug("Convert recording " + recordingFilePath + " to " + targetFile + " =>");
                await converter.ConvertAsync(recordingFilePath, targetFile);
                _logging.Debug("Convert recording <=");

                _logging.Debug("Open player");
                _mediaPlayer.Open(new Uri(targetFile));

                _logging.Debug("Play");
                _mediaPlayer.Play();

                // When playback reaches its end, the captured recording's flag and the current
                // path are reset, so the next click on it plays again instead of toggling.
                _mediaPlayer.MediaEnded += (sender1, args) =>
                {
                    _logging.Debug("Player end");
                    recording.IsPlaying = false;
                    _currentPlayingFile = null;
                };

            }
            catch (Exception ex)
            {
                _logging.Error(ex);
            }
            finally
            {
                _logging.Information("PlayRecordingCell_OnPreviewMouseDown <=");
                Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Returns the local path of the copy, or null for a null model. The model is mapped to the
        /// device file description, and the copy keeps the recording's name inside the configured
        /// temp folder.
        /// </summary>
        private async Task<string> CopyToTempAsync(RecordingModel source)
        {
            // copy to temp folder
            if (source == null) { return null; }

            var mapper = IoCContainer.Resolve<IMapper>();
            var systemConfiguration = IoCContainer.Resolve<SystemConfiguration>();
            var fileSystem = IoCContainer.Resolve<IFileSystem>();
            var deviceInfo = IoCContainer.Resolve<DeviceInfo>();
            var recording = mapper.Map<RecordingModel, FileInfo>(source);
            var targetFilePath = Path.Combine(systemConfiguration.TempFolder.Path, recording.Name);

            // No cancellation is possible, and the method returns only after the copy has
            // finished, so the caller can convert the file right away.
            await fileSystem.CopyFileToAsync(deviceInfo, recording, targetFilePath, CancellationToken.None);

            return targetFilePath;
        }

        private void NothingSelectedMessageBox_OnAccept(object sender, RoutedEventArgs e)
        {
            // Closes the nothing-selected message box when it is accepted.
            this.NothingSelectedMessageBox.Close();
        }

        private void NotSupportedMessageBox_OnAccept(object sender, RoutedEventArgs e)
        {
            // Closes the not-supported message box when it is accepted.
            this.NotSupportedMessageBox.Close();
        }
    }
}
