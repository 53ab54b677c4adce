/*
 * Hosts the application shell: it restores the saved window size and menu pane state from
 * MainPageSettings, shows pages in PageFrame, and turns messaging notifications into restarts,
 * cloud sign-ins and page changes. Navigations raised by the frame, whether from a menu click, a
 * message or going back, pass the frame's Navigating handler, which highlights the matching menu
 * entry through SelectMenuItem. A stored user choice decides whether the pane is open; without
 * one, the window width decides. ShutDown writes the size and startup location back to the
 * settings before the application exits. The sign-in methods report their outcome as
 * notifications, not return values.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Navigation;
using Evrefen.App.Messaging;
using Evrefen.Configuration;
using Evrefen.Diagnostics;
using Evrefen.iDeviceManager.MVVM;
using Evrefen.iDeviceManager.UserControls;
using Evrefen.iDeviceManager.Windows;
using Evrefen.Net;
using Unity;

namespace Evrefen.iDeviceManager
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Client id given to the OneDrive authentication provider, which also passes it to the
        /// credential vault it builds.
        /// </summary>
        public static string MsGraphAppClientId = "YOUR_MSGRAPH_CLIENT_ID";
        public static string GoogleAppClientId = "YOUR_GOOGLE_CLIENT_ID";
        public static string GoogleAppSecret = "YOUR_GOOGLE_CLIENT_SECRET";

        /// <summary>
        /// Shared persisted settings: window size, startup location and the optional pane choice,
        /// read at start-up and written in ShutDown and the menu button handlers.
        /// </summary>
        private readonly MainPageSettings _mainPageSettings;
        private readonly IMessagingService _messagingService;
        private readonly ResourceLoader _globalResourceLoader;
        private readonly ILogging _logging;

        /// <summary>
        /// Pulls the page name out of a navigation URI: for 'Pages/DashboardPage.xaml' the Page
        /// group is 'DashboardPage', since the letters-and-digits class stops at the dot; a URI
        /// without 'Pages/' gives no match.
        /// </summary>
        private static readonly Regex NavigationPageRegex = new Regex(
                                                                      "(?<Path>Pages/+)(?<Page>[0-9A-Z]*)",
                                                                      RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Singleline);
        /// <summary>
        /// Content width in device-independent pixels at which the pane opens automatically when no
        /// choice is stored: a width of 1200 opens it and 900 closes it.
        /// </summary>
        private int WidthToChangeMenu = 1000;

        public MainWindow()
        {
            InitializeComponent();

            _mainPageSettings = ViewModelLocator.UnityContainer.Resolve<MainPageSettings>();
            _messagingService = ViewModelLocator.UnityContainer.Resolve<IMessagingService>();
            _globalResourceLoader = ResourceLoader.GetForCurrentView();
            _logging = ViewModelLocator.UnityContainer.Resolve<ILogging>();

            // A stored user choice is applied at once; with no choice the pane is left to
            // Window_SizeChanged.
            if (_mainPageSettings.IsPaneOpen.HasValue)
            {
                SetPaneVisibility(_mainPageSettings.IsPaneOpen.Value);
            }
        }

        #region Private methods

        private void MainWindow_OnLoaded(object sender, RoutedEventArgs e)
        {
            SetWindowsSize();

            WindowStartupLocation = _mainPageSettings.WindowLocation;

            PageFrame.NavigationService.Navigate(new Uri("Pages/DashboardPage.xaml", UriKind.Relative));

            // Plain notifications from anywhere in the app: restart prompts, OneDrive and Dropbox
            // sign-in requests, and closing of the auth page dialog. Each branch logs its own
            // exceptions, so one failure does not escape the message callback.
            _messagingService.Subscribe(
                                        this,
                                        (message) =>
                                        {
                                            if (message.Notification == Notification.RestartNeeded)
                                            {
                                                try
                                                {
                                                    MessageBoxResult result;
                                                    // With a main window the prompt is owned by it and
                                                    // stays in front of it; without one it is shown
                                                    // unowned.
                                                    if (System.Windows.Application.Current.MainWindow == null)
                                                    {
                                                        result = MessageBox.Show(
                                                                                 _globalResourceLoader.GetString("RestartNeededMessage"),
                                                                                 _globalResourceLoader.GetString("Restart"),
                                                                                 MessageBoxButton.YesNo);
                                                    }
                                                    else
                                                    {
                                                        result = MessageBox.Show(
                                                                                 System.Windows.Application.Current.MainWindow,
                                                                                 _globalResourceLoader.GetString("RestartNeededMessage"),
                                                                                 _globalResourceLoader.GetString("Restart"),
                                                                                 MessageBoxButton.YesNo);
                                                    }

                                                    if (result == MessageBoxResult.Yes)
                                                    {
                                                        // Yes only exits; this path starts no new instance,
                                                        // unlike the RestartApp message handled in App.
                                                        ShutDown();
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    _logging.Error(ex);
                                                }
                                            }
                                            else if (message.Notification == Notification.Restart)
                                            {
                                                try
                                                {
                                                    // Restart exits without asking the user.
                                                    ShutDown();
                                                }
                                                catch (Exception ex)
                                                {
                                                    _logging.Error(ex);
                                                }
                                            }
                                            else if (message.Notification == Notification.AppCenterMsGraphAuthPage)
                                            {
                                                try
                                                {
                                                    // OneDriveSignIn is async void, so this catch only
                                                    // sees failures thrown before its first await; later
                                                    // ones are caught and logged inside the method
                                                    // itself.
                                                    OneDriveSignIn();
                                                }
                                                catch (Exception ex)
                                                {
                                                    _logging.Error(ex);
                                                }
                                            }
                                            else if (message.Notification == Notification.AppCenterDropboxAuthPage)
                                            {
                                                try
                                                {
                                                    DropboxSignIn();
                                                }
                                                catch (Exception ex)
                                                {
                                                    _logging.Error(ex);
                                                }
                                            }
                                            else if (message.Notification == Notification.ClosingAuthPageDialog)
                                            {
                                                // Returns to the page shown before the auth page;
                                                // with no history the frame stays where it is.
                                                if (PageFrame.NavigationService.CanGoBack)
                                                {
                                                    PageFrame.NavigationService.GoBack();
                                                }
                                            }
                                        },
                                        true);

            _messagingService.Subscribe<String>(
                                                this,
                                                (message) =>
                                                {
                                                    // The photos page asks for the OneDrive or Dropbox page by name
                                                    // to pick the upload folder.
                                                    if (message.Notification == Notification.NavigateToContentPage
                                                        || message.Notification == Notification.TransferToOnlineStorage)
                                                    {
                                                        // Content is a page name: for a name X the entry
                                                        // whose Tag equals X is marked and the frame loads
                                                        // Pages/X.xaml.
                                                        SelectMenuItem(message.Content);
                                                        PageFrame.NavigationService.Navigate(new Uri($"Pages/{message.Content}.xaml", UriKind.Relative));
                                                    }
                                                },
                                                true);

            // Runs for navigations of the frame, including going back and the Navigate calls
            // attached above, so the menu highlight follows the page actually loaded.
            PageFrame.NavigationService.Navigating += (o, args) =>
                                                      {
                                                          var uriString = args.Uri.ToString();

                                                          var match = NavigationPageRegex.Match(uriString);

                                                          // Page succeeds whenever 'Pages/' is present, even
                                                          // with an empty name; then no entry matches and
                                                          // every highlight is cleared.
                                                          if (match.Groups["Page"].Success)
                                                          {
                                                              SelectMenuItem(match.Groups["Page"].Value);
                                                          }
                                                      };
        }

        /// <summary>
        /// Saves RenderSize and WindowStartupLocation for the next start, disposes the logger if it
        /// implements IDisposable, and only then ends the application.
        /// </summary>
        private void ShutDown()
        {
            _mainPageSettings.WindowSize = RenderSize;
            _mainPageSettings.WindowLocation = WindowStartupLocation;

            (_logging as IDisposable)?.Dispose();

            Application.Current.Shutdown();
        }

        private void CloseMenuItem_OnClick(object sender, RoutedEventArgs e)
        {
            ShutDown();
        }

        /// <summary>
        /// Only a real button click, whose OriginalSource is a ButtonBase, stores the choice;
        /// events raised by SetPaneVisibility change only which button is visible.
        /// </summary>
        private void ButtonCloseMenu_OnClick(object sender, RoutedEventArgs e)
        {
            if (e.OriginalSource is ButtonBase)
            {
                _mainPageSettings.IsPaneOpen = false;
            }

            ButtonCloseMenu.Visibility = Visibility.Collapsed;
            ButtonOpenMenu.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Mirror of the close handler: a real click stores true, and the open button is swapped
        /// for the close button.
        /// </summary>
        private void ButtonOpenMenu_OnClick(object sender, RoutedEventArgs e)
        {
            if (e.OriginalSource is ButtonBase)
            {
                _mainPageSettings.IsPaneOpen = true;
            }

            ButtonCloseMenu.Visibility = Visibility.Visible;
            ButtonOpenMenu.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// The item's Tag holds the page name; the highlight is set by the Navigating handler, not
        /// here. A null Tag yields 'Pages/.xaml'.
        /// </summary>
        private void MenuItem_OnClicked(object sender, RoutedEventArgs e)
        {
            var selectedPageName = ((ListViewItem) sender).Tag?.ToString();
            PageFrame.NavigationService.Navigate(new Uri($"Pages/{selectedPageName}.xaml", UriKind.Relative));
        }

        /// <summary>
        /// Both lists searched for the current page: the main menu and the options menu.
        /// </summary>
        private IList<ItemCollection> GetMenuItems()
        {
            return new List<ItemCollection> {MenuListView.Items, OptionsListView.Items};
        }

        /// <summary>
        /// Gives the entry whose Tag equals pageName the accent border and clears and deselects the
        /// others. Every entry gets the same 5-pixel left border, so only its colour changes. The
        /// device and close entries are skipped and keep their look. Every item in both lists must
        /// be a ListViewItem, or the foreach cast throws.
        /// </summary>
        private void SelectMenuItem(String pageName)
        {
            foreach (var items in GetMenuItems())
            {
                foreach (ListViewItem item in items)
                {
                    if (item.Name == "DeviceListViewItem" || item.Name == "CloseListViewItem")
                    {
                        continue;
                    }

                    // The comparison is exact and case-sensitive, while the navigation regex
                    // ignores case; the page name keeps the case it has in the URI.
                    if (item.Tag?.ToString() == pageName)
                    {
                        item.BorderThickness = new Thickness(5, 0, 0, 0);
                        item.BorderBrush = (SolidColorBrush) FindResource("SystemAccentBrush");
                    }
                    else
                    {
                        item.BorderThickness = new Thickness(5, 0, 0, 0);
                        item.BorderBrush = new SolidColorBrush(Colors.Transparent);
                        item.IsSelected = false;
                    }
                }
            }
        }

        /// <summary>
        /// Skips height-only changes and the first layout, where the previous size is still zero.
        /// </summary>
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (e.WidthChanged == false)
            {
                return;
            }

            if (e.PreviousSize.Height <= 0)
            {
                return;
            }

            if (e.PreviousSize.Width <= 0)
            {
                return;
            }

            var mainWindow = Application.Current.MainWindow;

            if (mainWindow == null)
            {
                _logging.Warning("Window_SizeChanged: Application.Current.MainWindow is null, could not window resize.", null);
                return;
            }

            // Measures the window's content rather than the window itself, so the frame and title
            // bar are not counted.
            var actualWidth = ((FrameworkElement) mainWindow.Content).ActualWidth;

            // Automatic opening and closing applies only while no choice is stored; once a button
            // sets IsPaneOpen, width no longer matters.
            if (!_mainPageSettings.IsPaneOpen.HasValue)
            {
                SetPaneVisibility(actualWidth >= WidthToChangeMenu);
            }
        }

        /// <summary>
        /// Drives the pane through the buttons' click handlers by raising ClickEvent on the open or
        /// close button. Source is a bool, not a button, so the handlers' ButtonBase check fails
        /// and the stored choice is not overwritten.
        /// </summary>
        private void SetPaneVisibility(bool visible)
        {
            RoutedEventArgs eventArgs = new RoutedEventArgs(ButtonBase.ClickEvent, null) {Source = true};

            if (visible)
            {
                ButtonOpenMenu.RaiseEvent(eventArgs);
            }
            else
            {
                ButtonCloseMenu.RaiseEvent(eventArgs);
            }
        }

        /// <summary>
        /// Restores the saved size; if it is taller or wider than the work area, for example a
        /// saved height of 1200 on a 1040-high work area, the window is maximized instead.
        /// </summary>
        private void SetWindowsSize()
        {
            Height = _mainPageSettings.WindowSize.Height;
            Width = _mainPageSettings.WindowSize.Width;

            if (Height > SystemParameters.WorkArea.Height)
            {
                WindowState = WindowState.Maximized;
            }

            if (Width > SystemParameters.WorkArea.Width)
            {
                WindowState = WindowState.Maximized;
            }
        }

        /// <summary>
        /// Signs in to OneDrive by trying the cached account first. On success the provider is
        /// registered as the container's singleton Microsoft.Graph IAuthenticationProvider, so
        /// later resolves get this signed-in instance, and MsAuthenticationSucceeded is sent. Every
        /// other outcome falls through to MsAuthenticationFailed, including exceptions and a
        /// sign-in that ends unauthenticated.
        /// </summary>
        private async void OneDriveSignIn()
        {
            try
            {
                // offline_access is the OAuth scope that grants a refresh token, letting a cached
                // session be renewed without asking the user again.
                var scopes = new[] {"onedrive.readwrite", "onedrive.appfolder", "offline_access", "wl.signin"};

                var msaAuthProvider = new Microsoft.OneDrive.Sdk.Authentication.MsaAuthenticationProvider(
                                                                                                           MsGraphAppClientId,
                                                                                                           "https://login.live.com/oauth20_desktop.srf",
                                                                                                           scopes,
                                                                                                           new Microsoft.OneDrive.Sdk.Authentication.CredentialVault(
                                                                                                              MsGraphAppClientId));
                if (!msaAuthProvider.IsAuthenticated)
                {
                    // Try to authenticate user using cached credentials
                    try
                    {
                        await msaAuthProvider.RestoreMostRecentFromCacheOrAuthenticateUserAsync(null);
                    }
                    catch (Microsoft.Graph.ServiceException ex)
                    {
                        _logging.Warning("OneDriveSignIn", ex);
                        // Falls back to a full interactive sign-in when restoring from cache fails
                        // with a service error; a failure here goes to the outer catch.
                        await msaAuthProvider.AuthenticateUserAsync(null);
                    }
                }

                if (msaAuthProvider.IsAuthenticated)
                {
                    ViewModelLocator.UnityContainer.RegisterInstance<Microsoft.Graph.IAuthenticationProvider>(
                                                                                                               msaAuthProvider,
                                                                                                               new Unity.Lifetime.SingletonLifetimeManager());

                    _messagingService.Send(new NotificationMessage(this, Notification.MsAuthenticationSucceeded), null);
                    // Returning here skips the failure notification at the end of the method.
                    return;
                }
            }
            catch (Microsoft.Graph.ServiceException ex)
            {
                _logging.Error("OneDriveSignIn", ex);
            }
            catch (Exception ex)
            {
                _logging.Error("OneDriveSignIn", ex);
            }

            _messagingService.Send(new NotificationMessage(this, Notification.MsAuthenticationFailed), null);
        }

        /// <summary>
        /// Gets a Dropbox token: it reuses the stored token while the provider still accepts it,
        /// and otherwise requests a new one and writes it to DropboxSettings. A non-empty token is
        /// copied into the shared IAuthenticationInfo and AuthenticationDropboxSucceeded is sent.
        /// An empty result or any exception leads to AuthenticationDropboxFailed.
        /// </summary>
        private async void DropboxSignIn()
        {
            try
            {
                var authenticationInfo = ViewModelLocator.UnityContainer.Resolve<IAuthenticationInfo>();
                var provider = ViewModelLocator.UnityContainer.Resolve<IAuthenticationProvider>();
                var dropboxSettings = ViewModelLocator.UnityContainer.Resolve<DropboxSettings>();

                // An empty stored token skips the validity check and goes straight to a new
                // request.
                var needNewToken = String.IsNullOrEmpty(dropboxSettings.AccessToken);

                if (!needNewToken)
                {
                    // A token rejected by IsAccessTokenValid is replaced just like a missing one.
                    needNewToken = !await provider.IsAccessTokenValid(authenticationInfo, dropboxSettings.AccessToken);
                }

                if (needNewToken)
                {
                    dropboxSettings.AccessToken = await provider.GetAccessTokenAsync(authenticationInfo);
                }

                // A null or empty token from GetAccessTokenAsync counts as failure.
                if (!String.IsNullOrEmpty(dropboxSettings.AccessToken))
                {
                    authenticationInfo.AccessToken = dropboxSettings.AccessToken;
                    _messagingService.Send(new NotificationMessage(this, Notification.AuthenticationDropboxSucceeded), null);
                    return;
                }
            }
            catch (Microsoft.Graph.ServiceException ex)
            {
                _logging.Error("DropboxSignIn", ex);
            }
            catch (Exception ex)
            {
                _logging.Error("DropboxSignIn", ex);
            }

            _messagingService.Send(new NotificationMessage(this, Notification.AuthenticationDropboxFailed), null);
        }

        #endregion

        private void NoUpdateAvailableDialog_OnAccept(object sender, RoutedEventArgs e)
        {
            NoUpdateAvailableDialog.Close();
        }
    }
}
