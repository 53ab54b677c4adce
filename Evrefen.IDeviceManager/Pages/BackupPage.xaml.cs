/*
 * Code-behind for a WPF page that lists backups in a DataGrid and drives its dialogs. Column
 * widths, column order and the chosen sort are written into a settings object resolved from the
 * container. Columns are matched by their header text against strings from the "Backup" resource
 * set. Context-menu handlers check the view model's selected backup and either open the copy,
 * delete or options dialog or show a nothing-selected message box. A folder picker tests that the
 * chosen folder is writable before putting its path into the copy dialog.
 */
using Evrefen.Configuration;
using Evrefen.iDeviceManager.UserControls;
using Evrefen.iDeviceManager.ViewModels;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Unity;

namespace Evrefen.iDeviceManager.Pages
{
   /// <summary>
   /// Interaction logic for BackupPage.xaml.
   /// </summary>
   public partial class BackupPage
   {
      /// <summary>
      /// Receives column widths, display indices and sort choice from the grid handlers below.
      /// </summary>
      private readonly BackupPageSettings _settings;
      private readonly ResourceLoader _backupResources;
      private readonly ResourceLoader _resources;

      private readonly BackupViewModel _viewModel;

      /// <summary>
      /// Defaults to false and is set here only from the view model's loading state.
      /// </summary>
      public static DependencyProperty ShowSpinnerProperty =
         DependencyProperty.Register("ShowSpinner", typeof(bool), typeof(BackupPage), new PropertyMetadata(false));

      public bool ShowSpinner
      {
         get => (bool)GetValue(ShowSpinnerProperty);
         set => SetValue(ShowSpinnerProperty, value);
      }

      /// <summary>
      /// Initializes a new instance of the class.
      /// </summary>
      public BackupPage()
      {
         _settings = IoCContainer.Resolve<BackupPageSettings>();
         _backupResources = ResourceLoader.GetForCurrentView("Backup");
         _resources = ResourceLoader.GetForCurrentView("BackupOptions");

         InitializeComponent();

         // The cast runs after InitializeComponent has loaded the markup and throws if the
         // DataContext is of another type.
         _viewModel = (BackupViewModel)DataContext;
         _viewModel.PropertyChanged += (sender, e) =>
         {
            switch (e.PropertyName)
            {
               case nameof(_viewModel.IsLoading):
               case nameof(_viewModel.IsBackupRunning):
                  // For example, loading while a backup runs gives false, so the spinner shows
                  // only for loading that is not part of a backup.
                  ShowSpinner = _viewModel.IsLoading && !_viewModel.IsBackupRunning;
                  break;
            }
         };
         // Widths are saved on every visibility change, both when the page appears and when it is
         // hidden.
         IsVisibleChanged += (sender, args) => { DataGrid_SaveColumnSize(); };
      }

      //
      // DataGrid
      //
      private void DataGrid_SaveColumnSize()
      {
         // A column whose header matches none of the three resource strings is skipped, and a
         // missing header compares as an empty string.
         foreach (var column in BackupGridView.Columns)
         {
            string strHeader = column.Header?.ToString() ?? string.Empty;

            if (string.Equals(strHeader, _backupResources.GetString("SortByCreateDate.Text")))
            {
               _settings.CreateDateColumnWidth = column.ActualWidth;
            }
            else if (string.Equals(strHeader, _backupResources.GetString("SortBySize.Text")))
            {
               _settings.SizeColumnWidth = column.ActualWidth;
            }
            else if (string.Equals(strHeader, _backupResources.GetString("SortByBackupPath.Text")))
            {
               _settings.BackupPathColumnWidth = column.ActualWidth;
            }
         }
      }

      /// <summary>
      /// Any reorder rewrites all three stored indices from each column's current DisplayIndex, not
      /// only the index of the moved column.
      /// </summary>
      private void DataGrid_OnColumnReordered(object sender, DataGridColumnEventArgs e)
      {
         foreach (var column in BackupGridView.Columns)
         {
            string strHeader = column.Header?.ToString() ?? string.Empty;

            if (string.Equals(strHeader, _backupResources.GetString("SortByCreateDate.Text")))
            {
               _settings.CreateDateColumnIndex = column.DisplayIndex;
            }
            else if (string.Equals(strHeader, _backupResources.GetString("SortBySize.Text")))
            {
               _settings.SizeColumnIndex = column.DisplayIndex;
            }
            else if (string.Equals(strHeader, _backupResources.GetString("SortByBackupPath.Text")))
            {
               _settings.BackupPathColumnIndex = column.DisplayIndex;
            }
         }
      }

      private void DataGrid_OnSorting(object sender, DataGridColumnEventArgs e)
      {
         var direction = e.Column.SortDirection;

         string strHeader = e.Column.Header?.ToString() ?? string.Empty;

         // An empty header maps to "0", the same code as the create-date column.
         if (string.Equals(strHeader, string.Empty))
         {
            strHeader = "0";
         }
         else if (string.Equals(strHeader, _backupResources.GetString("SortByCreateDate.Text")))
         {
            strHeader = "0";
         }
         else if (string.Equals(strHeader, _backupResources.GetString("SortBySize.Text")))
         {
            strHeader = "1";
         }
         else if (string.Equals(strHeader, _backupResources.GetString("SortByBackupPath.Text")))
         {
            strHeader = "2";
         }

         // The stored flag is true only when the column currently reads Ascending, so a descending
         // or unset direction stores false.
         _settings.IsDescendingSorting = direction == ListSortDirection.Ascending;
         _settings.SortingValue = strHeader;
      }

      //
      // ContextMenu Buttons
      //
      private void CopyBackupMenu_OnClick(object sender, RoutedEventArgs e)
      {
         // The copy, delete and open-path actions all require a selected backup first.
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

      private void BackupMenu_OnClick(object sender, RoutedEventArgs e)
      {
         BackupOptions.IsOpen = true;
      }

      private void OpenBackupPathMenu_OnClick(object sender, RoutedEventArgs e)
      {
         if (_viewModel.SelectedBackupInfo == null)
         {
            NothingSelectedMessageBox.IsOpen = true;
            return;
         }

         // The command is run with a null parameter.
         _viewModel.OpenBackupPath.Execute(null);
      }

      //
      // MessageBox Event Handlers
      //
      private void NothingSelectedMessageBox_OnAccept(object sender, RoutedEventArgs e) =>
         NothingSelectedMessageBox.Close();

      private void OpenFolderBrowseDialog_Click(object sender, MouseButtonEventArgs e)
      {
         var dlg = new FolderBrowseDialog { RootFolder = Environment.SpecialFolder.Desktop };
         if (dlg.ShowDialog(Application.Current.MainWindow, false))
         {
            try
            {
               // Creating and deleting a probe file proves the folder is writable before it is
               // accepted.
               string testPath = Path.Combine(dlg.SelectedPath, Path.GetRandomFileName());

               // CreateNew throws an IOException if the file already exists, and the random name
               // makes that unlikely. The empty using block closes the handle so that the delete
               // can succeed.
               using (new FileStream(testPath, FileMode.CreateNew)) { }

               File.Delete(testPath);

               WatermarkTextBox textBox = FindChild<WatermarkTextBox>(
                  (StackPanel)CopyBackupDialog.InnerContent);

               textBox.Text = dlg.SelectedPath;
            }
            catch (UnauthorizedAccessException ue)
            {
               TextBlock textBlock = FindChild<TextBlock>(
                  (StackPanel)CopyBackupDialog.InnerContent);
               if (textBlock != null)
               {
                  textBlock.Text = string.Format(
                     _resources.GetString("UnauthorizedAccessExceptionMessage"), ue.Message);
                  CopyBackupDialog.Show();
               }
            }
            catch (IOException)
            {
               TextBlock textBlock = FindChild<TextBlock>(
                  (StackPanel)CopyBackupDialog.InnerContent);
               if (textBlock != null)
               {
                  textBlock.Text = string.Format(
                     _resources.GetString("IOExceptionMessage"), dlg.SelectedPath);
                  CopyBackupDialog.Show();
               }
            }
         }
      }

      /// <summary>
      /// Finds children only by exact type, so subclasses of T do not match. When the search meets
      /// a nested StackPanel, it returns that panel's result, even default, so siblings after that
      /// panel are never checked.
      /// </summary>
      private static T FindChild<T>(StackPanel source)
      {
         foreach (UIElement child in source.Children)
         {
            if (child.GetType() == typeof(T))
            {
               return (T)(object)child;
            }

            if (child.GetType() == typeof(StackPanel))
            {
               return FindChild<T>(child as StackPanel);
            }
         }
         return default;
      }
   }
}
