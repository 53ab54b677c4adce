using System.Windows;
using Evrefen.iDeviceManager.MVVM;

namespace Evrefen.iDeviceManager.Pages
{
    /// <summary>
    ///     Interaction logic for UploadPage.xaml
    /// </summary>
    public partial class UploadPage
    {
        public UploadPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The file list is hidden while the type selection is open and shown again when it closes.
        /// </summary>
        private void SelectFileTypes_OnClick(object sender, RoutedEventArgs e)
        {
            Files.Visibility = Visibility.Collapsed;
            FileTypeSelection.IsOpen = true;
        }

        private void FileTypeSelection_OnCancel(object sender, RoutedEventArgs e)
        {
            Files.Visibility = Visibility.Visible;
            FileTypeSelection.IsOpen = false;
        }

        private void FileTypeSelection_OnApply(object sender, RoutedEventArgs e)
        {
            // Apply closes the selection the same way Cancel does; this handler adds nothing else.
            FileTypeSelection_OnCancel(sender, e);
        }

        /// <summary>
        /// Dropped files and folders go to the view model, which lists the supported ones for the upload.
        /// </summary>
        private async void UploadPage_OnDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetData(DataFormats.FileDrop) is string[] filePaths)
            {
                await ((IFileDragDropTarget) DataContext).OnFileDrop(filePaths);
            }
        }
    }
}
