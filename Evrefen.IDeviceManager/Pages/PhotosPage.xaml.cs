/*
 * Keeps PhotosViewModel informed of the image grid's size and of which image models currently have
 * realized containers, and handles the select, unselect, filter and message-box buttons. The view
 * model is read from the DataContext once, after InitializeComponent has set it, and every later
 * handler uses that reference.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Evrefen.App.Extensions;
using Evrefen.Diagnostics;
using Evrefen.iDeviceManager.Models;
using Evrefen.iDeviceManager.ViewModels;
using Unity;
using WpfToolkit.Controls;
using IoCContainer = Evrefen.iDeviceManager.MVVM.ViewModelLocator;

namespace Evrefen.iDeviceManager.Pages
{
    /// <summary>
    /// Interaction logic for PhotosPage.xaml
    /// </summary>
    public partial class PhotosPage : Page
    {
        private readonly PhotosViewModel _viewModel;

        public PhotosPage()
        {
            InitializeComponent();
            _viewModel = (PhotosViewModel)DataContext;

            // The view model receives the new size on every resize of the grid.
            ImagesGridView.SizeChanged += (sender, args) => { _viewModel.ImageListSize = args.NewSize; };
        }

        private void ImagesGridView_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            if (ImagesGridView.Items.Count == 0)
                return;

            var stopWatch = new Stopwatch();
            stopWatch.Start();

            try
            {
                // With the virtualizing wrap panel, only realized ListViewItems exist, so this
                // yields roughly the items on screen; content that is not an ImageModel becomes
                // null and is dropped on the next line.
                var listViewItems = ImagesGridView.FindVisualChild<VirtualizingWrapPanel>().GetVisualChildren<ListViewItem>().Select(i => i.Content as ImageModel);
                var visibleListViewItems = listViewItems.Where(i => i != null);
                _viewModel.SetVisualItems(visibleListViewItems);
            }
            catch (Exception exception)
            {
                // An error while walking the visual tree is logged rather than thrown from the
                // scroll handler.
                IoCContainer.UnityContainer.Resolve<ILogging>().Error(exception);
            }

            stopWatch.Stop();
        }

        private void UnselectAll_Click(object sender, RoutedEventArgs e)
        {
            ImagesGridView.SelectedItem = null;
        }

        private void SelectAll_Click(object sender, RoutedEventArgs e)
        {
            ImagesGridView.Focus();
            ImagesGridView.SelectAll();
        }

        private void FilterMenu_Click(object sender, RoutedEventArgs e)
        {
            PhotoFilter.OpenFilter = true;
        }

        private void NothingSelectedMessageBox_OnAccept(object sender, RoutedEventArgs e)
        {
            NothingSelectedMessageBox.Close();
        }
    }
}
