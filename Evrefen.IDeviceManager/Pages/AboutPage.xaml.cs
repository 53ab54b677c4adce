namespace Evrefen.iDeviceManager.Pages
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Windows;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Threading;
    using Evrefen.Configuration;
    using Evrefen.Diagnostics;
    using Evrefen.iDeviceManager.IoC;
    using Unity;

    public partial class AboutPage : BasePage
    {
        private readonly ILogging _logging;
        private readonly ResourceLoader _aboutResources;
        private readonly SystemConfiguration _systemConfiguration;

        /// <summary>
        /// Registered as a dependency property so the flag can take part in WPF binding; it
        /// defaults to false until the Loaded handler sets it.
        /// </summary>
        private static readonly DependencyProperty IsRftLoadingProperty =
            DependencyProperty.Register("IsRftLoading", typeof(bool), typeof(AboutPage), new PropertyMetadata(default(bool)));

        /// <summary>
        /// Used as a one-shot timer: the Loaded handler starts it and LoadHistory stops it on its
        /// first tick, so the history loads once per Start call.
        /// </summary>
        private readonly DispatcherTimer _historyFileLoadTimer;

        public bool IsRftLoading
        {
            get { return (bool)GetValue(IsRftLoadingProperty); }
            set { SetValue(IsRftLoadingProperty, value); }
        }

        public AboutPage()
        {
            InitializeComponent();
            _aboutResources = ResourceLoader.GetForCurrentView("About");
            _logging = IoCContainer.Resolve<ILogging>();
            _systemConfiguration = IoCContainer.Resolve<SystemConfiguration>();

            ProductNameTextBlock.Text = IoCContainer.Resolve<string>(RegisteredNames.AppName);
            VersionTextBlock.Text = string.Format(_aboutResources.GetString("Version"), IoCContainer.Resolve<Version>(RegisteredNames.AppVersion));
            CopyrightsTextBlock.Text = string.Format(_aboutResources.GetString("Copyrights"), DateTime.Today.Year);

            _historyFileLoadTimer = new DispatcherTimer();
            _historyFileLoadTimer.Tick += LoadHistory;
            // With a 200 ms delay, the Loaded handler returns with IsRftLoading already true
            // before the synchronous file read runs on the dispatcher thread.
            _historyFileLoadTimer.Interval = TimeSpan.FromMilliseconds(200);
        }

        private void AboutPage_OnLoaded(object sender, RoutedEventArgs e)
        {
            try
            {
                var licenseData = IoCContainer.Resolve<Lic.IProgramLicense>();
                // Any status other than Valid clears the text, so no key is shown.
                if (licenseData.LicenseStatus == Lic.LicenseStatus.Valid)
                {
                    LicenseKeyTextBlock.Text = string.Format(_aboutResources.GetString("LicenseKey"), licenseData.LicenseKey);
                }
                else
                {
                    LicenseKeyTextBlock.Text = null;
                }

                IsRftLoading = true;
                _historyFileLoadTimer.Start();
            }
            catch (Exception exception)
            {
                // If resolving the license throws, the timer never starts and IsRftLoading stays
                // false, so no history is loaded.
                _logging.Error(exception);
            }            
        }

        /// <summary>
        /// Walks forward one symbol position at a time from start. A step counts only when the
        /// content just behind the pointer is text or nothing, and the walk ends once x steps are
        /// counted. It stops early at the last position of the content. A null start is returned as
        /// null, and an x of zero or less returns start unchanged.
        /// </summary>
        private static TextPointer GetPoint(TextPointer start, int x)
        {
            for (var i = 0; i < x && start != null; start = start.GetPositionAtOffset(1, LogicalDirection.Forward))
            {
                if (start.GetPointerContext(LogicalDirection.Backward) == TextPointerContext.Text || start.GetPointerContext(LogicalDirection.Backward) == TextPointerContext.None)
                {
                    i++;
                }

                if (start.GetPositionAtOffset(1, LogicalDirection.Forward) == null)
                {
                    return start;
                }
            }

            return start;
        }

        private void InternetHyperLink_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            OpenUrl(_aboutResources.GetString("InternetAddress"));
        }

        private void InternetHyperLink_OnTouchDown(object sender, TouchEventArgs e)
        {
            OpenUrl(_aboutResources.GetString("InternetAddress"));
        }

        private void SupportHyperLink_OnTouchDown(object sender, TouchEventArgs e)
        {
            OpenUrl(_aboutResources.GetString("SupportAddress"));
        }

        private void SupportHyperLink_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            OpenUrl(_aboutResources.GetString("SupportAddress"));
        }

        private void OpenLogFileLink_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            OpenUrl(GetCurrentLogFilePath());
        }

        private void OpenLogFileLink_OnTouchDown(object sender, TouchEventArgs e)
        {
            OpenUrl(GetCurrentLogFilePath());
        }

        private void OpenAllLogFileLink_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            OpenAllLogFiles();
        }

        private void OpenAllLogFileLink_OnTouchDown(object sender, TouchEventArgs e)
        {
            OpenAllLogFiles();
        }

        private void OpenUrl(string navigateToUrl)
        {
            try
            {
                if (navigateToUrl == null)
                {
                    return;
                }

                if (navigateToUrl.StartsWith("http") ||
                    navigateToUrl.StartsWith("www.") ||
                    File.Exists(navigateToUrl))
                {
                    var startInfo = new ProcessStartInfo(navigateToUrl);
                    ProgramStart(startInfo);
                    return;
                }

                NoFileFoundMessageBox.IsOpen = true;
            }
            catch (Exception exception)
            {
                // Exceptions that leave ProgramStart, including one from its elevated retry, land
                // here and also open the popup.
                _logging.Error(exception);
                NoFileFoundMessageBox.IsOpen = true;
            }
        }

        private void ProgramStart(ProcessStartInfo startInfo)
        {
            if (startInfo == null)
            {
                throw new ArgumentNullException("startInfo", @"The argument 'startInfo' can not be null.");
            }

            Process startedProcess;
            try
            {
                _logging.Information("ProgramStart ->");
                startedProcess = Process.Start(startInfo);
                _logging.Information("ProgramStart: ProcessID: " + startedProcess?.Id);
            }
            catch (PlatformNotSupportedException ex1)
            {
                _logging.Error(ex1);
            }
            catch (System.ComponentModel.Win32Exception ex2)
            {
                _logging.Error(ex2);
            }
            catch (InvalidOperationException ex3)
            {
                // An InvalidOperationException triggers a single retry, and on OS major version 6
                // or later the runas verb first requests elevation. An exception from this retry
                // is not caught by the sibling handlers and leaves the method.
                _logging.Error(ex3);

                // vista security
                if (Environment.OSVersion.Version.Major >= 6)
                {
                    startInfo.Verb = @"runas";
                }

                startedProcess = Process.Start(startInfo);

                try
                {
                    _logging.Information("ProgramStart: ProcessID: " + startedProcess?.Id);
                }
                catch (Exception exception)
                {
                    _logging.Error(exception);
                }

            }
            catch (Exception exception)
            {
                _logging.Error(exception);
            }
            
            _logging.Information("ProgramStart <-");
        }

        private string GetCurrentLogFilePath()
        {
            var d = DateTime.Today;
            // Today's file is named log plus the date as yyyyMMdd plus .txt.
            string file = $@"log{d:yyyyMMdd}.txt";
            return Path.Combine(LogFilePath(), file);
        }

        private void OpenAllLogFiles()
        {
            // Only the top level of the roaming folder is searched. When that folder path is
            // absolute, EnumerateFiles yields rooted paths, so the Path.Combine below returns each
            // path unchanged.
            var files = Directory.EnumerateFiles(LogFilePath(), @"log*.txt", SearchOption.TopDirectoryOnly);
            var anyFileOpened = false;
            foreach (var file in files)
            {
                // Each file is launched separately; a failed launch opens the popup but the loop
                // goes on with the rest.
                OpenUrl(Path.Combine(LogFilePath(), file));
                anyFileOpened = true;
            }

            // The popup appears here only when the folder holds no matching file.
            if (!anyFileOpened)
            {
                NoFileFoundMessageBox.IsOpen = true;
            }
        }

        private string LogFilePath()
        {
            return _systemConfiguration.RoamingFolder.Path;
        }

        private void LoadHistory(object sender, EventArgs e)
        {
            // Stopped first so the tick cannot repeat while the file loads.
            _historyFileLoadTimer.Stop();
            // The history file is expected beside the executable; if it is missing, the box stays
            // empty and only the loading flag is cleared.
            string fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VersionsHistory.rtf");
            if (File.Exists(fileName))
            {
                using (FileStream fileStream = File.Open(fileName, FileMode.Open, FileAccess.Read))
                {
                    // Loading into the selection inserts the RTF content where the box's current
                    // selection is.
                    HistoryRichTextBox.Selection.Load(fileStream, DataFormats.Rtf);
                }

                var textRange = HistoryRichTextBox.Selection;
                textRange.Select(HistoryRichTextBox.Document.ContentStart, HistoryRichTextBox.Document.ContentEnd);
                // The whole document is then selected and its text colored white, replacing the
                // foreground colors from the file.
                textRange.ApplyPropertyValue(TextElement.ForegroundProperty, new SolidColorBrush(Colors.White));
            }

            IsRftLoading = false;
        }
    }
}
