/*
 * Each dashboard tile sends a page name as a navigation message instead of navigating directly.
 * The page derives from Page, not BasePage, so it has its own NavigateTo rather than using the
 * navigation service.
 */
using System.Windows;
using System.Windows.Controls;
using Evrefen.App.Messaging;
using Unity;

namespace Evrefen.iDeviceManager.Pages
{
   /// <summary>
   /// Interaction logic for DashboardPage.xaml
   /// </summary>
   public partial class DashboardPage : Page
   {
      public DashboardPage()
      {
         InitializeComponent();
      }

      private void FileExplorer_OnClick(object sender, RoutedEventArgs e)
      {
         NavigateTo("FileExplorerPage");
      }

      private void PhotoAssistant_OnClick(object sender, RoutedEventArgs e)
      {
         NavigateTo("FileExplorerPage");
      }

      private void PhotoDownload_OnClick(object sender, RoutedEventArgs e)
      {
         NavigateTo("PhotosPage");
      }

      private void FileTransfer_OnClick(object sender, RoutedEventArgs e)
      {
         NavigateTo("UploadPage");
      }

      private void HeifConverter_OnClick(object sender, RoutedEventArgs e)
      {
         NavigateTo("HeifConverterPage");
      }

      private void Contacts_OnClick(object sender, RoutedEventArgs e)
      {
         NavigateTo("ContactsPage");
      }

      /// <summary>
      /// The container comes from the static ViewModelLocator rather than a BasePage property, and
      /// the messaging service is resolved again on every click.
      /// </summary>
      protected void NavigateTo(string pageName)
      {
         // The page name is sent as a NavigateToContentPage notification; MainWindow navigates its
         // frame to that page.
         MVVM.ViewModelLocator.UnityContainer.Resolve<IMessagingService>().Send(new NotificationMessage<string>(this, pageName, Notification.NavigateToContentPage), null);
      }
   }
}
