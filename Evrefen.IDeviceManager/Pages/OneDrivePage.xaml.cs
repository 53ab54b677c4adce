/*
 * Code-behind for the OneDrive folder page, built like the Dropbox page. Folder dialogs are shown,
 * and their Accept handlers hand the typed name or the selected DirectoryInfoModel to the dialog's
 * AcceptCommandParameter. Applying goes straight to OneDriveViewModel.ApplyCommand.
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
    ///     Interaction logic for OneDrivePage.xaml
    /// </summary>
    public sealed partial class OneDrivePage
    {
        public OneDrivePage()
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
            // Without a selected DirectoryInfoModel, delete and rename return before any dialog
            // opens.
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
                // Rename is set on the model itself before the model becomes the parameter, so it
                // carries the old name and the new name together.
                directoryInfo.Rename = renameTextBox.Text;
                RenameFolderDialog.AcceptCommandParameter = directoryInfo;
            };

            // Filling and selecting the text after Show lets the user overwrite the current name
            // straight away.
            renameTextBox.Text = directoryInfo.Name;
            renameTextBox.Focus();
            renameTextBox.SelectAll();
        }

        private void ApplyMenuItem_OnClick(object sender, RoutedEventArgs e)
        {
            // Falls back to the last breadcrumb item when no row is selected, and to null when the
            // breadcrumb holds none.
            var dir = (DirectoryInfoModel)FolderListView.SelectedItem ?? Breadcrumb.Items.Cast<DirectoryInfoModel>().LastOrDefault();
            var viewModel = (OneDriveViewModel)DataContext;
            viewModel.ApplyCommand.Execute(dir);
        }

        private void SignInFailedMessageBox_OnAccept(object sender, RoutedEventArgs e)
        {
            SignInFailedMessageBox.Close();
        }
    }
}
