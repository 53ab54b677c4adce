/*
 * Code-behind for the Dropbox folder page. The new, delete and rename handlers each show a dialog,
 * and when that dialog raises Accept they put the typed name or the selected folder model into its
 * AcceptCommandParameter. The apply handler does not use a dialog; it calls the view model's
 * ApplyCommand directly with the chosen folder.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Evrefen.iDeviceManager.Models;
using Evrefen.iDeviceManager.ViewModels;

namespace Evrefen.iDeviceManager.Pages
{
    /// <summary>
    ///     Interaction logic for DropboxPage.xaml
    /// </summary>
    public sealed partial class DropboxPage
    {
        public DropboxPage()
        {
            InitializeComponent();
        }

        private void NewFolderButton_OnClick(object sender, RoutedEventArgs e)
        {
            var newFolderTextBox = (TextBox)NewFolderDialog.InnerContent;

            NewFolderDialog.Show();

            NewFolderDialog.Accept += (o, args) =>
            {
                NewFolderDialog.AcceptCommandParameter = newFolderTextBox.Text;
            };

            newFolderTextBox.Focus();
        }


        private void DeleteMenuItem_OnClick(object sender, RoutedEventArgs e)
        {
            // Delete and rename need a selected folder model; with nothing selected, no dialog is
            // shown.
            if (!(FolderListView.SelectedItem is DirectoryInfoModel directoryInfo))
                return;


            DeleteFolderDialog.Show();

            DeleteFolderDialog.Accept += (o, args) =>
            {
                DeleteFolderDialog.AcceptCommandParameter = directoryInfo;
            };
        }

        private void RenameMenuItem_OnClick(object sender, RoutedEventArgs e)
        {
            if (!(FolderListView.SelectedItem is DirectoryInfoModel directoryInfo))
                return;


            var renameTextBox = (TextBox)RenameFolderDialog.InnerContent;

            RenameFolderDialog.Show();

            RenameFolderDialog.Accept += (o, args) =>
            {
                // The new name travels on the model's Rename property, so the command receives the
                // folder and its new name as one parameter.
                directoryInfo.Rename = renameTextBox.Text;
                RenameFolderDialog.AcceptCommandParameter = directoryInfo;
            };

            // Prefilling the box with the current name and selecting all of it lets typing replace
            // the name at once.
            renameTextBox.Text = directoryInfo.Name;
            renameTextBox.Focus();
            renameTextBox.SelectAll();
        }

        private void ApplyMenuItem_OnClick(object sender, RoutedEventArgs e)
        {
            var dir = (DirectoryInfoModel)FolderListView.SelectedItem;

            // With no selected row, the last breadcrumb entry is used; if the breadcrumb is empty,
            // Execute receives null.
            if (dir == null)
            {
                dir = Breadcrumb.Items.Cast<DirectoryInfoModel>().LastOrDefault();
            }

            var viewModel = (DropboxViewModel)DataContext;
            viewModel.ApplyCommand.Execute(dir);
        }

        private void SignInFailedMessageBox_OnAccept(object sender, RoutedEventArgs e)
        {
            SignInFailedMessageBox.Close();
        }
    }
}
