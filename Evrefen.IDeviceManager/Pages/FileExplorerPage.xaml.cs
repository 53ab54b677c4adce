/*
 * Restores the file list's column widths and order from FileExplorerPageSettings when the page is
 * built, and writes them back: widths whenever the page's visibility changes, display order
 * whenever a column is dragged, and the sort header and direction whenever a column is sorted.
 * Columns are matched to setting slots by their localized header text. Tree expand and select
 * events go to FileExplorerViewModel commands, and copy menu items receive the current selection
 * as their command parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Evrefen.Configuration;
using Evrefen.Diagnostics;
using Evrefen.iDeviceManager.IoC;
using Evrefen.iDeviceManager.Models;
using Evrefen.iDeviceManager.ViewModels;
using Unity;
using MenuItem = System.Windows.Controls.MenuItem;
using Page = System.Windows.Controls.Page;

namespace Evrefen.iDeviceManager.Pages
{
    /// <summary>
    /// Interaction logic for FileExplorerPage.xaml
    /// </summary>
    public partial class FileExplorerPage : BasePage
    {
        private readonly FileExplorerPageSettings _settings;
        private readonly ResourceLoader _fileExplorerResources;
        private readonly ILogging _logging;

        public FileExplorerPage()
        {
            _settings = IoCContainer.Resolve<FileExplorerPageSettings>();
            _logging = IoCContainer.Resolve<ILogging>();
            _fileExplorerResources = ResourceLoader.GetForCurrentView("FileExplorer");

            // The column fields exist only after InitializeComponent, so the saved widths and
            // indices are applied after it.
            InitializeComponent();

            FileNameColumn.Width = _settings.FileNameColumnWidth;
            FileSizeColumn.Width = _settings.FileSizeColumnWidth;
            FileTypeColumn.Width = _settings.FileTypeColumnWidth;
            FileCreatedColumn.Width = _settings.FileCreatedColumnWidth;

            // Each DisplayIndex assignment can shift the other columns, so the saved values are
            // expected to be distinct valid indices for the final order to come out as stored.
            FileNameColumn.DisplayIndex = _settings.FileNameColumnIndex;
            FileTypeColumn.DisplayIndex = _settings.FileTypeColumnIndex;
            FileSizeColumn.DisplayIndex = _settings.FileSizeColumnIndex;
            FileCreatedColumn.DisplayIndex = _settings.FileCreatedColumnIndex;


            // This fires both when the page is shown and when it is hidden, so the widths are
            // captured whenever the user leaves the page.
            IsVisibleChanged += (sender, args) => DataGrid_SaveColumnSize();
        }

        private void DataGrid_SaveColumnSize()
        {
            foreach (var column in this.FileList.Columns)
            {
                var headerText = column.Header.ToString();
                // The match follows the current UI language, because headers are compared with the
                // localized strings; a column whose header matches none of them leaves its setting
                // unchanged.
                if (string.Equals(headerText, _fileExplorerResources.GetString("Filename_Header")))
                {
                    // ActualWidth is the rendered width, such as 180 after a drag, so a star or
                    // auto width is saved and later restored as a fixed width.
                    _settings.FileNameColumnWidth = column.ActualWidth;
                }
                else if (string.Equals(headerText, _fileExplorerResources.GetString("FileType_Header")))
                {
                    _settings.FileTypeColumnWidth = column.ActualWidth;
                }
                else if (string.Equals(headerText, _fileExplorerResources.GetString("FileSize_Header")))
                {
                    _settings.FileSizeColumnWidth = column.ActualWidth;
                }
                else if (string.Equals(headerText, _fileExplorerResources.GetString("FileCreateDate_Header")))
                {
                    _settings.FileCreatedColumnWidth = column.ActualWidth;
                }
            }
        }

        private void DataGrid_OnColumnReordered(object sender, DataGridColumnEventArgs e)
        {
            // Every column's index is rewritten, not only the moved one, because a move shifts the
            // others: dragging the fourth of four columns to the front turns the others' indices
            // 0, 1, 2 into 1, 2, 3.
            foreach (var column in this.FileList.Columns)
            {
                var headerText = column.Header.ToString();
                if (string.Equals(headerText, _fileExplorerResources.GetString("Filename_Header")))
                {
                    _settings.FileNameColumnIndex = column.DisplayIndex;
                }
                else if (string.Equals(headerText, _fileExplorerResources.GetString("FileType_Header")))
                {
                    _settings.FileTypeColumnIndex = column.DisplayIndex;
                }
                else if (string.Equals(headerText, _fileExplorerResources.GetString("FileSize_Header")))
                {
                    _settings.FileSizeColumnIndex = column.DisplayIndex;
                }
                else if (string.Equals(headerText, _fileExplorerResources.GetString("FileCreateDate_Header")))
                {
                    _settings.FileCreatedColumnIndex = column.DisplayIndex;
                }
            }
        }

        private void DataGrid_OnSorting(object sender, DataGridColumnEventArgs e)
        {
            var direction = e.Column.SortDirection;
            // A column without a header stores an empty string as the sort key.
            var header = e.Column.Header?.ToString() ?? string.Empty;

            // The stored direction is the one the click applies; a null direction (an unsorted column) becomes ascending.
            _settings.IsDescendingSorting = direction == System.ComponentModel.ListSortDirection.Ascending;
            _settings.SortingValue = header;
        }

        private void TreeViewItem_OnExpanded(object sender, RoutedEventArgs e)
        {
            // OriginalSource is the TreeViewItem that raised the event, not the element the
            // handler is attached to.
            var item = e.OriginalSource as TreeViewItem;

            // Items bound to anything other than a DirectoryInfoModel are only logged, and no
            // command runs.
            if (!(item?.DataContext is DirectoryInfoModel model))
                _logging.Information($"TreeViewItem {item?.Header} has no model and can not expanded");
            else
            {
                // This assumes the page's DataContext is a FileExplorerViewModel; any other type
                // throws here.
                var viewModel = (FileExplorerViewModel)DataContext;
                ExecuteCommand(viewModel.DirectoryExpanding, model);
            }
        }

        private void TreeViewItem_OnSelected(object sender, RoutedEventArgs e)
        {
            var item = e.OriginalSource as TreeViewItem;

            if (!(item?.DataContext is DirectoryInfoModel model))
                _logging.Information($"TreeViewItem {item?.Header} has no model and can not selected");
            else
            {
                var viewModel = (FileExplorerViewModel)DataContext;
                ExecuteCommand(viewModel.DirectorySelected, model);
            }
        }

        private void ExecuteCommand(ICommand command, DirectoryInfoModel model)
        {
            if (command != null)
                command.Execute(model);
        }

        private void DirectoryCopyMenuItem_OnClick(object sender, RoutedEventArgs e)
        {
            // This runs on Click, before the menu item's command executes, so the command receives
            // the directory selected at that moment, or null when none is selected.
            var selected = (DirectoryInfoModel)DirectoryTreeView.SelectedItem;
            ((MenuItem)sender).CommandParameter = selected;
        }

        private void FileCopyMenuItem_OnClick(object sender, RoutedEventArgs e)
        {
            // Cast is deferred, so the parameter is a query over SelectedItems that is evaluated
            // when the command enumerates it, and it throws at that point if an item is not a
            // FileInfoModel.
            var selected = FileList.SelectedItems.Cast<FileInfoModel>();
            ((MenuItem)sender).CommandParameter = selected;
        }

        private void Dialog_OnAccept(object sender, RoutedEventArgs e)
        {
            PathNotFoundDialog.Close();
        }
    }
}
