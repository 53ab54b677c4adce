using System;
using System.Windows.Controls;
using Unity;

namespace Evrefen.iDeviceManager.Pages
{
   /// <summary>
   /// Base for pages that resolve services from the shared Unity container and move between pages
   /// with the frame's navigation service.
   /// </summary>
   public class BasePage : Page
   {
      protected IUnityContainer IoCContainer => MVVM.ViewModelLocator.UnityContainer;

      /// <summary>
      /// Navigate to another page via navigation service using the URl
      /// </summary>
      protected void NavigateTo(string pageUrl, UriKind kind = UriKind.Relative)
      {
         // The URL is resolved relative to the hosting frame's current source by default.
         NavigationService.Navigate(new Uri(pageUrl, kind));
      }
   }
}
