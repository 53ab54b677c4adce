/*
 * Code-behind for a page that lists device backups in a grid. Its menu handlers open the copy,
 * delete, restore and factory reset dialogs, or a message box when no backup is selected. Column
 * widths, display order and sort choice are written into a BackupPageSettings object resolved from
 * the IoC container, and each column is matched by its localized header text. A spinner flag is
 * derived from two view model properties. Folder and firmware pickers fill text boxes found inside
 * each dialog's StackPanel content, and access or I/O failures are reported in a text block in the
 * same dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Microsoft.Win32;
using Evrefen.iDeviceManager.UserControls;
using Evrefen.iDeviceManager.ViewModels;
using Unity;

namespace Evrefen.iDeviceManager.Pages
{
    /// <summary>
    /// Interaction logic for RestorePage.xaml
    /// </summary>
    public partial class RestorePage : BasePage
    {
        /// <summary>
        /// Registered as a dependency property so markup can bind to it. It defaults to false and
        /// is set only by the view model handler in the constructor.
        /// </summary>
        public static DependencyProperty ShowSpinnerProperty = DependencyProperty.Register(
            "ShowSpinner", typeof(bool), typeof(RestorePage), new PropertyMetadata(default(bool)));

        public bool ShowSpinner
        {
            get { return (bool) GetValue(ShowSpinnerProperty); }
            set { SetValue(ShowSpinnerProperty, value); }
        }

        /// <summary>
        /// Resolved once in the constructor. The grid handlers write column widths, display
        /// positions and sort state into it.
        /// </summary>
        private readonly Configuration.BackupPageSettings _settings;
        /// <summary>
        /// Supplies the three SortBy* header texts, which are the only way the grid handlers tell
        /// the columns apart.
        /// </summary>
        private readonly ResourceLoader _backupResources;
        /// <summary>
        /// Supplies the error message format strings used by both browse handlers.
        /// </summary>
        private readonly ResourceLoader _backupOptionsResources;
        private readonly RestoreViewModel _viewModel;

        public RestorePage()
        {
            _settings = IoCContainer.Resolve<Configuration.BackupPageSettings>();
            _backupResources = ResourceLoader.GetForCurrentView("Backup");
            _backupOptionsResources = ResourceLoader.GetForCurrentView("BackupOptions");

            InitializeComponent();

            // The DataContext is read only after InitializeComponent, so one set in markup is
            // already present. The cast throws if it holds any other type.
            _viewModel = (RestoreViewModel) DataContext;
            _viewModel.PropertyChanged += (sender, e) =>
            {
                switch (e.PropertyName)
                {
                    case nameof(_viewModel.IsLoading):
                    case nameof(_viewModel.IsRestoreRunning):
                        // Example: if IsLoading is true and IsRestoreRunning is false, the spinner
                        // shows. Once a restore starts, it hides even while loading continues.
                        // Changes to other properties are ignored.
                        ShowSpinner = _viewModel.IsLoading && !_viewModel.IsRestoreRunning;
                        break;
                }
            };

            // Fires both when the page is shown and when it is hidden, so widths are saved on
            // either transition.
            IsVisibleChanged += (sender, args) => { DataGrid_SaveColumnSize(); };
        }

        /// <summary>
        /// Null headers compare as an empty string and match none of the three texts. Any column
        /// whose header is not recognized is skipped, and its width is not stored.
        /// </summary>
        private void DataGrid_SaveColumnSize()
        {
            foreach (var column in BackupGridView.Columns)
            {
                var header = column.Header?.ToString() ?? string.Empty;
                if (string.Equals(header, _backupResources.GetString("SortByCreateDate.Text")))
                {
                    _settings.CreateDateColumnWidth = column.ActualWidth;
                }
                else if (string.Equals(header, _backupResources.GetString("SortBySize.Text")))
                {
                    _settings.SizeColumnWidth = column.ActualWidth;
                }
                else if (string.Equals(header, _backupResources.GetString("SortByBackupPath.Text")))
                {
                    _settings.BackupPathColumnWidth = column.ActualWidth;
                }
            }
        }

        /// <summary>
        /// Records the DisplayIndex of every recognized column, not just the moved one, because
        /// moving one column shifts the positions of the others.
        /// </summary>
        private void DataGrid_OnColumnReordered(object sender, DataGridColumnEventArgs e)
        {
            foreach (var column in BackupGridView.Columns)
            {
                var header = column.Header?.ToString() ?? string.Empty;
                if (string.Equals(header, _backupResources.GetString("SortByCreateDate.Text")))
                {
                    _settings.CreateDateColumnIndex = column.DisplayIndex;
                }
                else if (string.Equals(header, _backupResources.GetString("SortBySize.Text")))
                {
                    _settings.SizeColumnIndex = column.DisplayIndex;
                }
                else if (string.Equals(header, _backupResources.GetString("SortByBackupPath.Text")))
                {
                    _settings.BackupPathColumnIndex = column.DisplayIndex;
                }
            }
        }

        /// <summary>
        /// Turns the clicked column into the code stored as SortingValue: create date or an empty
        /// header gives "0", size gives "1" and backup path gives "2". An unrecognized header is
        /// stored as its raw text. Example: clicking Size while its direction is null stores "1"
        /// with IsDescendingSorting false.
        /// </summary>
        private void DataGrid_OnSorting(object sender, DataGridColumnEventArgs e)
        {
            var listSortDirection = e.Column.SortDirection;
            var header = e.Column.Header?.ToString() ?? string.Empty;

            if (string.Equals(header, string.Empty))
            {
                header = "0";
            }
            else if (string.Equals(header, _backupResources.GetString("SortByCreateDate.Text")))
            {
                header = "0";
            }
            else if (string.Equals(header, _backupResources.GetString("SortBySize.Text")))
            {
                header = "1";
            }
            else if (string.Equals(header, _backupResources.GetString("SortByBackupPath.Text")))
            {
                header = "2";
            }

            // Sorting fires before the grid toggles the direction, so a column that is ascending
            // now becomes descending; any other column becomes ascending.
            _settings.IsDescendingSorting = listSortDirection == ListSortDirection.Ascending;
            _settings.SortingValue = header;
        }

        private void CopyBackupMenu_OnClick(object sender, RoutedEventArgs e)
        {
            // Copy, delete, restore and open-path all share this guard. Without a
            // SelectedBackupInfo, the NothingSelected message box opens instead of the action's
            // dialog.
            if (_viewModel.SelectedBackupInfo == null)
            {
                NothingSelectedMessageBox.IsOpen = true;
                return;
            }

            CopyBackupDialog.IsOpen = true;
        }

        private void DeleteBackupMenu_OnClick(object sender, RoutedEventArgs e)
        {
            if (_viewModel.SelectedBackupInfo == null)
            {
                NothingSelectedMessageBox.IsOpen = true;
                return;
            }

            DeleteBackupDialog.IsOpen = true;
        }

        private void CopyBackupDialog_OnCancel(object sender, RoutedEventArgs e)
        {
            CopyBackupDialog.IsOpen = false;
        }

        private void DeleteBackupDialog_OnCancel(object sender, RoutedEventArgs e)
        {
            DeleteBackupDialog.IsOpen = false;
        }

        private void RestoreMenu_OnClick(object sender, RoutedEventArgs e)
        {
            if (_viewModel.SelectedBackupInfo == null)
            {
                NothingSelectedMessageBox.IsOpen = true;
                return;
            }

            RestoreOptions.IsOpen = true;
        }

        private void FactoryResetMenu_OnClick(object sender, RoutedEventArgs e)
        {
            // Factory reset has no selection guard, because it does not act on a listed backup.
            FactoryResetDialog.IsOpen = true;
        }

        private void FactoryResetDialog_OnCancel(object sender, RoutedEventArgs e)
        {
            FactoryResetDialog.IsOpen = false;
        }

        private void NothingSelectedMessageBox_OnAccept(object sender, RoutedEventArgs e)
        {
            NothingSelectedMessageBox.Close();
        }

        private void OpenBackupPathMenu_OnClick(object sender, RoutedEventArgs e)
        {
            if (_viewModel.SelectedBackupInfo == null)
            {
                NothingSelectedMessageBox.IsOpen = true;
                return;
            }

            // The command is invoked with a null parameter.
            _viewModel.OpenBackupPath.Execute(null);
        }

        private void OpenFolderBrowseDialog_Click(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The browser starts at the Desktop.
            var folderBrowseDialog = new FolderBrowseDialog
            {
                RootFolder = Environment.SpecialFolder.Desktop
            };

            if (folderBrowseDialog.ShowDialog(Application.Current.MainWindow, false))
            {
                try
                {
                    // Probes whether the chosen folder is writable by creating an empty file with
                    // a random name and then deleting it. CreateNew throws IOException if that
                    // name already exists, so the probe never overwrites a file.
                    var testPath = Path.Combine(folderBrowseDialog.SelectedPath, Path.GetRandomFileName());
                    using (new FileStream(testPath, FileMode.CreateNew))
                    {
                    }
                    File.Delete(testPath);

                    // Runs only if the probe succeeded. The path goes into the first
                    // WatermarkTextBox that FindChild reaches in the dialog content.
                    FindChild<WatermarkTextBox>((StackPanel) CopyBackupDialog.InnerContent).Text =
                        folderBrowseDialog.SelectedPath;
                }
                catch (UnauthorizedAccessException ex)
                {
                    var source = FindChild<TextBlock>((StackPanel) CopyBackupDialog.InnerContent);
                    // If the dialog content has no TextBlock, the failure is dropped silently and
                    // the dialog is not shown again.
                    if (source == null) return;
                    source.Text =
                        string.Format(_backupOptionsResources.GetString("UnauthorizedAccessExceptionMessage"),
                            ex.Message);
                    // Shows the copy dialog again with the error text in place, so the user can
                    // pick another folder.
                    CopyBackupDialog.Show();
                }
                catch (IOException)
                {
                    var source = FindChild<TextBlock>((StackPanel) CopyBackupDialog.InnerContent);
                    if (source == null) return;
                    source.Text = string.Format(_backupOptionsResources.GetString("IOExceptionMessage"),
                        folderBrowseDialog.SelectedPath);
                    CopyBackupDialog.Show();
                }
            }
        }

        private void OpenFileBrowseDialog_Click(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Allows a single existing .ipsw file only. AddExtension is off, so the name is kept
            // exactly as chosen.
            var openFileDialog = new OpenFileDialog
            {
                DefaultExt = "*.ipsw",
                AddExtension = false,
                Multiselect = false,
                CheckFileExists = true,
                ShowReadOnly = true,
                Filter = "iOS Firmware|*.ipsw"
            };

            // ShowDialog returns a nullable bool, and a null result is treated the same as cancel.
            if (openFileDialog.ShowDialog(Application.Current.MainWindow).GetValueOrDefault())
            {
                try
                {
                    // Writes the firmware path into the first WatermarkTextBox that FindChild
                    // reaches in the factory reset dialog content.
                    FindChild<WatermarkTextBox>((StackPanel) FactoryResetDialog.InnerContent).Text =
                        openFileDialog.FileName;
                }
                catch (UnauthorizedAccessException ex)
                {
                    var source = FindChild<TextBlock>((StackPanel) FactoryResetDialog.InnerContent);
                    // As in the folder handler, a missing TextBlock ends the handler without
                    // showing the dialog.
                    if (source == null) return;
                    source.Text =
                        string.Format(_backupOptionsResources.GetString("UnauthorizedAccessExceptionMessage"),
                            ex.Message);
                    FactoryResetDialog.Show();
                }
                catch (IOException)
                {
                    var source = FindChild<TextBlock>((StackPanel) FactoryResetDialog.InnerContent);
                    if (source == null) return;
                    source.Text =
                        string.Format(_backupOptionsResources.GetString("IOExceptionMessage"), openFileDialog.FileName);
                    FactoryResetDialog.Show();
                }
            }
        }

        /// <summary>
        /// Searches depth-first. A child matches only if its runtime type is exactly T, so
        /// subclasses never match. At the first nested StackPanel it returns that inner search's
        /// result, even default(T), so siblings after it are never examined. It returns default(T),
        /// which is null for reference types, when nothing matches.
        /// </summary>
        private static T FindChild<T>(StackPanel source)
        {
            foreach (UIElement child in source.Children)
            {
                if (child.GetType() == typeof(T)) return (T) (object) child;
                if (child.GetType() == typeof(StackPanel)) return FindChild<T>(child as StackPanel);
            }

            return default(T);
        }
    }
}
