/*
 * Lets the user leave the license page by going back in the navigation history, open the upgrade
 * address, or follow hyperlinks on the page, with each address launched through Process.Start.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Evrefen.Diagnostics;
using Evrefen.Net;
using Unity;
using IoCContainer = Evrefen.iDeviceManager.MVVM.ViewModelLocator;

namespace Evrefen.iDeviceManager.Pages
{
    /// <summary>
    /// Interaction logic for LicensePage.xaml
    /// </summary>
    public partial class LicensePage : Page
    {
        public LicensePage()
        {
            InitializeComponent();
        }

        private void UseStandardApp_OnClick(object sender, RoutedEventArgs e)
        {
            // Without a navigation service or back history, the click does nothing.
            if (NavigationService != null && NavigationService.CanGoBack)
            {
                NavigationService.GoBack();
            }
        }

        private void UseProEditionApp_OnClick(object sender, RoutedEventArgs e)
        {
            Process.Start(WebPaths.UpgradeUrl());
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {           
            try
            {
                Process.Start(e.Uri.ToString());
                // Handled is set only when the launch succeeds; on failure the error is logged and
                // the event stays unhandled.
                e.Handled = true;
            }
            catch (Exception ex)
            {
                IoCContainer.UnityContainer.Resolve<ILogging>().Error(ex);
            }
        }
    }
}
