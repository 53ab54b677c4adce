/*
 * Code-behind for the tones grid, keeping its layout and sort choice in TonesPageSettings. Columns
 * are identified by comparing their header text with localized strings from the Tones resources,
 * so widths, display positions and the sort column are stored per column. The saved widths and
 * positions of the title and file-name columns are applied after InitializeComponent. Widths are
 * saved whenever visibility changes, positions after each reorder, and the sort choice on each
 * sort. The remaining handlers clear or select rows and close the tone editor.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Evrefen.Configuration;
using Evrefen.iDeviceManager.Models;
using Evrefen.iDeviceManager.UserControls;
using Unity;

namespace Evrefen.iDeviceManager.Pages
{
    /// <summary>
    ///     Interaction logic for TonesPage.xaml
    /// </summary>
    public partial class TonesPage
    {
        /// <summary>
        /// Settings object that the handlers write into as the user resizes, reorders and sorts
        /// columns.
        /// </summary>
        private readonly TonesPageSettings _settings;
        private readonly ResourceLoader _tonesResources;

        public TonesPage()
        {
            _settings = IoCContainer.Resolve<TonesPageSettings>();
            _tonesResources = ResourceLoader.GetForCurrentView("Tones");

            InitializeComponent();

            // Runs after InitializeComponent because the columns exist only once the XAML is
            // loaded; only the title and file-name columns are restored here.
            TitleColumn.Width = _settings.TitleColumnWidth;
            FileNameColumn.Width = _settings.FileNameColumnWidth;
            FileNameColumn.DisplayIndex = _settings.FileNameColumnIndex;
            TitleColumn.DisplayIndex = _settings.TitleColumnIndex;

            // save column size when page go to the background
            IsVisibleChanged += (sender, args) => DataGrid_SaveColumnSize();
        }

        /// <summary>
        ///     Save columns size after resizing
        /// </summary>
        private void DataGrid_SaveColumnSize()
        {
            // A column whose header is null or matches none of the five resource strings is
            // skipped; ActualWidth is the rendered width, not the declared one.
            foreach (DataGridColumn column in TonesGridView.Columns)
            {
                var name = column.Header?.ToString() ?? string.Empty;

                if (string.Equals(name, _tonesResources.GetString("SortByTitle.Text")))
                    _settings.TitleColumnWidth = column.ActualWidth;
                else if (string.Equals(name, _tonesResources.GetString("SortByFileName.Text")))
                    _settings.FileNameColumnWidth = column.ActualWidth;
                else if (string.Equals(name, _tonesResources.GetString("SortByDuration.Text")))
                    _settings.DurationColumnWidth = column.ActualWidth;
                else if (string.Equals(name, _tonesResources.GetString("SortByAlbum.Text")))
                    _settings.AlbumColumnWidth = column.ActualWidth;
                else if (string.Equals(name, _tonesResources.GetString("SortByArtist.Text")))
                    _settings.ArtistColumnWidth = column.ActualWidth;
            }
        }

        private void DataGrid_OnColumnReordered(object sender, DataGridColumnEventArgs e)
        {
            // A single reorder can shift the DisplayIndex of several columns, so every column is
            // recorded, not only the moved one.
            foreach (DataGridColumn column in TonesGridView.Columns)
            {
                var name = column.Header?.ToString() ?? string.Empty;

                if (string.Equals(name, _tonesResources.GetString("SortByTitle.Text")))
                    _settings.TitleColumnIndex = column.DisplayIndex;
                else if (string.Equals(name, _tonesResources.GetString("SortByFileName.Text")))
                    _settings.FileNameColumnIndex = column.DisplayIndex;
                else if (string.Equals(name, _tonesResources.GetString("SortByDuration.Text")))
                    _settings.DurationColumnIndex = column.DisplayIndex;
                else if (string.Equals(name, _tonesResources.GetString("SortByAlbum.Text")))
                    _settings.AlbumColumnIndex = column.DisplayIndex;
                else if (string.Equals(name, _tonesResources.GetString("SortByArtist.Text")))
                    _settings.ArtistColumnIndex = column.DisplayIndex;
            }
        }

        private void DataGrid_OnSorting(object sender, DataGridColumnEventArgs e)
        {
            var sd = e.Column.SortDirection;
            var columnName = e.Column.Header?.ToString() ?? string.Empty;

            // Headers map to sort codes: title or no header gives 0, album 1, artist 2, duration 3
            // and file name 4, while any other header text is stored unchanged. For example,
            // sorting the artist column while it is ascending stores 2 with descending set.
            if (string.Equals(columnName, string.Empty))
                columnName = "0";
            else if (string.Equals(columnName, _tonesResources.GetString("SortByTitle.Text")))
                columnName = "0";
            else if (string.Equals(columnName, _tonesResources.GetString("SortByAlbum.Text")))
                columnName = "1";
            else if (string.Equals(columnName, _tonesResources.GetString("SortByArtist.Text")))
                columnName = "2";
            else if (string.Equals(columnName, _tonesResources.GetString("SortByDuration.Text")))
                columnName = "3";
            else if (string.Equals(columnName, _tonesResources.GetString("SortByFileName.Text")))
                columnName = "4";

            // SortDirection is read as it is before the grid applies the new sort, so a column that
            // is ascending now becomes descending; any other column becomes ascending.
            _settings.IsDescendingSorting = sd == ListSortDirection.Ascending;
            _settings.SortingValue = columnName;
        }

        private void UnselectAll_Click(object sender, RoutedEventArgs e)
        {
            TonesGridView.SelectedItem = null;
        }

        private void SelectAll_Click(object sender, RoutedEventArgs e)
        {
            TonesGridView.Focus();
            TonesGridView.SelectAll();
        }


        private void CancelToneEditor_Click(object sender, RoutedEventArgs e)
        {
            ((ToneEditModel)ToneEditor.DataContext).Show = false;
            // Cancelling hides the editor through its model, stops playback and clears the grid
            // selection.
            AudioPlayer.Stop = true;
            TonesGridView.SelectedItem = null;
        }


        private void NothingSelectedMessageBox_OnAccept(object sender, RoutedEventArgs e)
        {
            NothingSelectedMessageBox.Close();
        }
    }
}
