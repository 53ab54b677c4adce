/*
 * Code-behind for the settings page with two actions. Double-clicking the caption toggles the
 * logging level between Verbose and Warning and reports the new state in a dialog. Clicking the
 * backup-path control lets the user pick a folder and proves it is writable by creating and
 * deleting a temporary file. Only after that check does it store the folder as the custom backup
 * path; if the check fails, an error dialog is shown instead.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MaterialDesignThemes.Wpf;
using Evrefen.Configuration;
using Evrefen.Diagnostics;
using Evrefen.iDeviceManager.Models;
using Evrefen.iDeviceManager.MVVM;
using Evrefen.iDeviceManager.UserControls;
using Unity;

namespace Evrefen.iDeviceManager.Pages
{
    public partial class SettingsPage
    {
        /// <summary>
        /// Registered without metadata, so the property defaults to false; the caption handler sets
        /// it to true after filling in the dialog text.
        /// </summary>
        public static readonly DependencyProperty LoggingDialogIsOpenProperty =
            DependencyProperty.Register("LoggingDialogIsOpen",
                typeof(bool),
                typeof(SettingsPage));

        /// <summary>
        /// Strings from the BackupOptions resource set, used for the folder-check error messages.
        /// </summary>
        private readonly ResourceLoader _resources;

        public bool LoggingDialogIsOpen
        {
            get => (bool)GetValue(LoggingDialogIsOpenProperty);
            set => SetValue(LoggingDialogIsOpenProperty, value);
        }

        public SettingsPage()
        {
            _resources = ResourceLoader.GetForCurrentView("BackupOptions");

            InitializeComponent();
        }


        private void Caption_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var level = ViewModelLocator.UnityContainer.Resolve<LoggingLevelSwitch>();
            var logger = ViewModelLocator.UnityContainer.Resolve<ILogging>();
            var resourceLoader = ResourceLoader.GetForCurrentView("Settings");
            TraceLevel traceLevel;
            string msg;

            // Verbose counts as logging on; any other level, Warning included, is switched to
            // Verbose.
            if (level.GetTraceLevel() == TraceLevel.Verbose)
            {
                //Write the last message before disable
                logger.Information("Logging disabled");

                traceLevel = TraceLevel.Warning;
                msg = resourceLoader.GetString("LoggingDisabledMessage");
            }
            else
            {
                traceLevel = TraceLevel.Verbose;
                msg = resourceLoader.GetString("LoggingEnabledMessage");
            }


            level.SetTraceLevel(traceLevel);
            logger.Information("Logging enabled");
            ((TextBlock)LoggingDialog.InnerContent).Text = msg;
            LoggingDialogIsOpen = true;
        }

        private void OpenFolderBrowseDialog_Click(object sender, MouseButtonEventArgs e)
        {
            var folderBrowser = new FolderBrowseDialog()
            {
                RootFolder = global::System.Environment.SpecialFolder.Desktop,
            };

            if (folderBrowser.ShowDialog(Application.Current.MainWindow))
            {
                try
                {
                    // A random file name keeps the probe from colliding with an existing file,
                    // which CreateNew would reject with an IOException.
                    var testPath = Path.GetRandomFileName();
                    var savePath = Path.Combine(folderBrowser.SelectedPath, testPath);
                    // must raise the exception here due checking the directory has the write permission
                    // without this would be the exception raised later when the user modify the collection
                    using (new FileStream(savePath, FileMode.CreateNew, FileAccess.Write))
                    {
                        // Do nothing
                    }

                    File.Delete(savePath);


                    // This line is reached only when the probe succeeded, so a folder that fails
                    // the check never becomes the backup path; the same value goes into both the
                    // settings object and the text box.
                    CustomBackupPathTextBox.Text = ViewModelLocator.UnityContainer.Resolve<BackupPageSettings>().CustomBackupPath = folderBrowser.SelectedPath;
                }
                catch (UnauthorizedAccessException ex)
                {
                    ((TextBlock)ErrorDialog.InnerContent).Text = string.Format(_resources.GetString("UnauthorizedAccessExceptionMessage"), ex.Message);
                    // The access-denied message includes the exception text, whereas the IO
                    // message below names the selected path.
                    ErrorDialog.Show();
                }
                catch (IOException)
                {
                    // we need to handle the IO exception here too, because when the folder contains damaged file (on linux) it will raise the IO exception
                    ((TextBlock)ErrorDialog.InnerContent).Text = string.Format(_resources.GetString("IOExceptionMessage"), folderBrowser.SelectedPath);
                    ErrorDialog.Show();
                }
            }
        }
    }
}
