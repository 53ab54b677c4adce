/*
 * Handles the contacts page's buttons: selecting or clearing every row in the contacts grid,
 * closing two message boxes, and saving an embedded CSV template into a folder the user picks. The
 * export picks a resource by UI language, copies it into that folder, sends IO failures to the
 * container's logging service and then closes the unsupported-file message box.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using Evrefen.iDeviceManager.UserControls;
using Unity;

namespace Evrefen.iDeviceManager.Pages
{
   /// <summary>
   /// Interaction logic for ContactsPage.xaml
   /// </summary>
   public partial class ContactsPage : BasePage
   {

      public ContactsPage()
      {
         InitializeComponent();
      }

      private void UnselectAll_Click(object sender, RoutedEventArgs e)
      {
         ContactsGridView.UnselectAll();
      }

      private void SelectAll_Click(object sender, RoutedEventArgs e)
      {
         ContactsGridView.Focus();
         ContactsGridView.SelectAll();
      }

      private void SignInFailedMessageBox_OnAccept(object sender, RoutedEventArgs e)
      {
         SignInFailedMessageBox.Close();
      }

      private void NothingSelectedMessageBox_OnAccept(object sender, RoutedEventArgs e)
      {
         NothingSelectedMessageBox.Close();
      }

      private void DownloadCsvTemplate_OnMouseUp(object sender, MouseButtonEventArgs e)
      {
         var folderBrowseDialog = new FolderBrowseDialog();
         // If the folder dialog is not confirmed, nothing is written and the unsupported-file
         // message box is left as it is.
         if (folderBrowseDialog.ShowDialog(Application.Current.MainWindow, false)) {
            try {
               // The resource name follows the current UI language, so a language with no embedded
               // template gives a null stream and nothing is written.
               var fileName = "csv-template-" + System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.ToLower() + ".csv";
               using (var resourceStream =
                  Assembly.GetAssembly(GetType()).GetManifestResourceStream("Evrefen.iDeviceManager.Resources." + fileName)) {
                  if (resourceStream == null) {
                     return;
                  }

                  resourceStream.Seek(0, SeekOrigin.Begin);

                  using (var outputStream = File.CreateText(Path.Combine(folderBrowseDialog.SelectedPath, fileName))) {
                     // The bytes go to the writer's BaseStream, so the resource reaches the file
                     // unchanged instead of being re-encoded as text.
                     resourceStream.CopyTo(outputStream.BaseStream);
                  }
               }
            } catch (IOException e1) {
               IoCContainer.Resolve<Diagnostics.ILogging>().Error(e1);
            } finally {
               // This runs after a successful write, after the early return for a missing
               // resource, and after a logged IOException.
               UnsupportedCsvFileMessageBox.IsOpen = false;
            }
         }
      }
   }
}
