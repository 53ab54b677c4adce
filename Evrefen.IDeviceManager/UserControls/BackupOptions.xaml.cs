/*
 * Backup options panel. It exposes IsOpen, an Apply command and a BackupPageSettings object for a
 * host to bind, and each label click flips one settings flag. Apply first checks that a password
 * exists when password protection is on. It then closes the panel, raises the bubbling Selected
 * event and runs Apply. Cancel or Escape only close the panel. Choosing a custom backup folder
 * first proves the folder is writable by creating and deleting a probe file, and only then stores
 * the path. Errors appear by writing a localized message into ErrorDialog's TextBlock content and
 * calling Show.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Evrefen.Configuration;

namespace Evrefen.iDeviceManager.UserControls
{
    public partial class BackupOptions
    {
        #region [Routed events]

        /// <summary>
        /// Raised after the panel closes and before the Apply command runs, so ancestors can react
        /// to a confirmed choice with a plain RoutedEventHandler.
        /// </summary>
        public static readonly RoutedEvent SelectedEvent = EventManager.RegisterRoutedEvent(
            name: "Selected",
            routingStrategy: RoutingStrategy.Bubble,
            handlerType: typeof(RoutedEventHandler),
            ownerType: typeof(BackupOptions));

        #endregion

        #region [Dependency properties]

        public static readonly DependencyProperty ApplyProperty = DependencyProperty.Register(
            nameof(Apply),
            typeof(ICommand),
            typeof(BackupOptions), new PropertyMetadata(null));

        /// <summary>
        /// Executed with a null parameter once validation passes; if no command is bound, applying
        /// only closes the panel and raises Selected.
        /// </summary>
        public ICommand Apply
        {
            get => (ICommand)GetValue(ApplyProperty);
            set => SetValue(ApplyProperty, value);
        }

        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register(
            nameof(IsOpen),
            typeof(bool),
            typeof(BackupOptions), new PropertyMetadata(false));

        /// <summary>
        /// The code here only ever sets this to false; opening the panel is left to whoever binds
        /// it.
        /// </summary>
        public bool IsOpen
        {
            get => (bool)GetValue(IsOpenProperty);
            set => SetValue(IsOpenProperty, value);
        }

        public static readonly DependencyProperty SettingsProperty = DependencyProperty.Register(
            nameof(Settings),
            typeof(BackupPageSettings),
            typeof(BackupOptions), new PropertyMetadata(null));

        /// <summary>
        /// The toggle handlers and the folder picker write straight into this object, so it must
        /// not be null when they run.
        /// </summary>
        public BackupPageSettings Settings
        {
            get => (BackupPageSettings)GetValue(SettingsProperty);
            set => SetValue(SettingsProperty, value);
        }

        #endregion

        #region Constructors

        readonly ResourceLoader _resources;

        public BackupOptions()
        {
            InitializeComponent();

            // Error message strings are looked up under this control's own name.
            _resources = ResourceLoader.GetForCurrentView(resource: nameof(BackupOptions));

            // Keeps a value set during InitializeComponent and otherwise supplies a default
            // object, so the toggle handlers never dereference a null Settings before a host binds
            // one.
            Settings = Settings ?? new BackupPageSettings();
        }

        #endregion

        #region On Events

        private void BackupOptionsControl_OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // KeyEventArgs is a RoutedEventArgs, so Escape reuses the cancel path and closes
                // the panel without applying anything.
                CancelButton_OnClick(sender, e);
            }
        }

        private void ApplyButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Whitespace counts as empty: with protection on, a password of "   " shows the error
            // and leaves the panel open. With protection off, the password is not checked at all.
            if (Settings.UseBackupPassword && string.IsNullOrWhiteSpace(Settings.BackupPassword))
            {
                ((TextBlock) ErrorDialog.InnerContent).Text = _resources.GetString(key: "PasswordEmptyMessage");
                ErrorDialog.Show();
                return;
            }

            RaiseApplyEvent();
        }

        private void CancelButton_OnClick(object sender, RoutedEventArgs e)
        {
            IsOpen = false;
        }

        #endregion

        #region Private Methods

        void RaiseApplyEvent()
        {
            // Closing first means Selected handlers and the command already see IsOpen as false.
            IsOpen = false;

            var newEventArgs = new RoutedEventArgs(routedEvent: SelectedEvent);
            RaiseEvent(newEventArgs);

            Apply?.Execute(null);
        }

        #endregion

        #region Backup Options On Events

        private void OpenFolderBrowseDialog_Click(object sender, MouseButtonEventArgs e)
        {
            var dialog = new FolderBrowseDialog()
            {
                RootFolder = Environment.SpecialFolder.Desktop
            };

            // If the dialog is cancelled, nothing changes.
            if (dialog.ShowDialog(Application.Current.MainWindow, false))
            {
                try
                {
                    // The probe takes a new random name, so no existing file is overwritten.
                    var path = System.IO.Path.Combine(dialog.SelectedPath, System.IO.Path.GetRandomFileName());
                    // CreateNew throws IOException if the name already exists, and denied write
                    // access throws UnauthorizedAccessException. Either one jumps to the handlers
                    // below before CustomBackupPath is touched.
                    using (var stream = new FileStream(path, FileMode.CreateNew))
                    {
                        // NOP
                    }
                    // The probe only tests writability, so it is removed at once; if the delete
                    // fails, the previous path stays in place.
                    File.Delete(path);

                    Settings.CustomBackupPath = dialog.SelectedPath;
                }
                catch (UnauthorizedAccessException exc)
                {
                    ((TextBlock) ErrorDialog.InnerContent).Text =
                        string.Format(format: _resources.GetString(key: "UnauthorizedAccessExceptionMessage"), arg0: exc.Message);
                    ((TextBlock) ErrorDialog.InnerContent).Text = exc.Message;
                    ErrorDialog.Show();
                }
                catch (IOException)
                {
                    ((TextBlock) ErrorDialog.InnerContent).Text =
                        string.Format(format: _resources.GetString(key: "IOExceptionMessage"), arg0: dialog.SelectedPath);
                    ErrorDialog.Show();
                }
            }
        }

        private void IncrementalBackupTextBlock_OnMouseUp(object sender, MouseButtonEventArgs e)
        {
            // Each click on the label flips the flag, acting as the click target for that option.
            Settings.IncrementalBackup = !Settings.IncrementalBackup;
        }

        private void ShowPlainPassword_Click(object sender, MouseButtonEventArgs e)
        {
            // After each click exactly one of the two password boxes is visible. Any PasswordBox
            // state other than Visible, such as Hidden, takes the else branch and shows the masked
            // box.
            if (PasswordBox.Visibility == Visibility.Visible)
            {
                PasswordBox.Visibility = Visibility.Collapsed;
                PasswordPlainTextBox.Visibility = Visibility.Visible;
            }
            else
            {
                PasswordBox.Visibility = Visibility.Visible;
                PasswordPlainTextBox.Visibility = Visibility.Collapsed;
            }
        }

        #endregion

        #region Other Settings On Events

        private void PasswordProtectionTextBlock_OnMouseUp(object sender, MouseButtonEventArgs e)
        {
            Settings.UseBackupPassword = !Settings.UseBackupPassword;
        }

        private void CustomBackupPathTextBlock_OnMouseUp(object sender, MouseButtonEventArgs e)
        {
            // This label's handler flips AutomaticBackup; it does not change CustomBackupPath.
            Settings.AutomaticBackup = !Settings.AutomaticBackup;
        }

        #endregion
    }
}
