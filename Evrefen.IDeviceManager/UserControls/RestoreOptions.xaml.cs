/*
 * Restore options panel with the same open, apply and cancel flow as the backup panel. Here the
 * label clicks toggle restore flags in a BackupPageSettings object. Password protection and the
 * password live on this control's own BackupPassword and UseBackupPassword properties rather than
 * in Settings, and Apply validates those. Apply closes the panel, raises the bubbling Selected
 * event, then executes the Apply command with a null parameter. Cancel or Escape only close it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Evrefen.Configuration;

namespace Evrefen.iDeviceManager.UserControls
{
    public partial class RestoreOptions
    {
        #region [Routed events]

        /// <summary>
        /// Raised after IsOpen is cleared and before the Apply command runs; handlers use the plain
        /// RoutedEventHandler signature.
        /// </summary>
        public static readonly RoutedEvent SelectedEvent = EventManager.RegisterRoutedEvent(
            name: "Selected",
            routingStrategy: RoutingStrategy.Bubble,
            handlerType: typeof(RoutedEventHandler),
            ownerType: typeof(RestoreOptions));

        #endregion

        #region [Dependency properties]

        public static readonly DependencyProperty ApplyProperty = DependencyProperty.Register(
            nameof(Apply),
            typeof(ICommand),
            typeof(RestoreOptions), new PropertyMetadata(null));

        /// <summary>
        /// Run with a null parameter after Selected. If it is left unbound, applying only closes
        /// the panel and raises the event.
        /// </summary>
        public ICommand Apply
        {
            get => (ICommand)GetValue(ApplyProperty);
            set => SetValue(ApplyProperty, value);
        }

        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register(
            nameof(IsOpen),
            typeof(bool),
            typeof(RestoreOptions), new PropertyMetadata(false));

        public bool IsOpen
        {
            get => (bool)GetValue(IsOpenProperty);
            set => SetValue(IsOpenProperty, value);
        }

        public static readonly DependencyProperty SettingsProperty = DependencyProperty.Register(
            nameof(Settings),
            typeof(BackupPageSettings),
            typeof(RestoreOptions), new PropertyMetadata(null));

        public BackupPageSettings Settings
        {
            get => (BackupPageSettings)GetValue(SettingsProperty);
            set => SetValue(SettingsProperty, value);
        }

        /// <summary>
        /// Defaults to null, which the Apply check treats the same as an empty or whitespace
        /// password.
        /// </summary>
        public static readonly DependencyProperty BackupPasswordProperty = DependencyProperty.Register(
            nameof(BackupPassword),
            typeof(string),
            typeof(RestoreOptions), new PropertyMetadata(null));

        public string BackupPassword
        {
            get => (string)GetValue(BackupPasswordProperty);
            set => SetValue(BackupPasswordProperty, value);
        }

        public static readonly DependencyProperty UseBackupPasswordProperty = DependencyProperty.Register(
            nameof(UseBackupPassword),
            typeof(bool),
            typeof(RestoreOptions), new PropertyMetadata(false));

        /// <summary>
        /// False by default, so a password is only demanded after the protection label has been
        /// clicked an odd number of times or a host sets it.
        /// </summary>
        public bool UseBackupPassword
        {
            get => (bool)GetValue(UseBackupPasswordProperty);
            set => SetValue(UseBackupPasswordProperty, value);
        }

        #endregion

        #region Constructor

        readonly ResourceLoader _resources;

        public RestoreOptions()
        {
            InitializeComponent();

            _resources = ResourceLoader.GetForCurrentView(resource: nameof(RestoreOptions));

            // Keeps a value set during InitializeComponent; otherwise it supplies a default so the
            // restore flag toggles work before a host binds Settings.
            Settings = Settings ?? new BackupPageSettings();
        }

        #endregion

        #region On Events

        private void RestoreOptionsControl_OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Escape cancels: the panel closes and neither Selected nor the Apply command
                // fires.
                CancelButton_OnClick(sender, e);
            }
        }

        private void ApplyButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Example: with UseBackupPassword true and BackupPassword null, "" or "  ",
            // PasswordEmptyMessage is shown and the method returns with the panel still open.
            if (UseBackupPassword && string.IsNullOrWhiteSpace(BackupPassword))
            {
                ((TextBlock)ErrorDialog.InnerContent).Text = _resources.GetString(key: "PasswordEmptyMessage");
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
            // Closing first means Selected handlers and the command already observe IsOpen as
            // false.
            IsOpen = false;

            var newEventArgs = new RoutedEventArgs(routedEvent: SelectedEvent);
            RaiseEvent(newEventArgs);

            Apply?.Execute(null);
        }

        #endregion

        #region Restore options On Events

        private void NoRebootTextBlock_OnMouseUp(object sender, MouseButtonEventArgs e)
        {
            // Each label click inverts one restore flag in Settings, so two clicks return it to
            // its starting value.
            Settings.RestoreNoReboot = !Settings.RestoreNoReboot;
        }

        private void RestoreSystemTextBlock_OnMouseUp(object sender, MouseButtonEventArgs e)
        {
            Settings.RestoreSystem = !Settings.RestoreSystem;
        }

        private void RestoreSettingsTextBlock_OnMouseUp(object sender, MouseButtonEventArgs e)
        {
            Settings.RestoreSettings = !Settings.RestoreSettings;
        }

        private void RestoreAppsTextBlock_OnMouseUp(object sender, MouseButtonEventArgs e)
        {
            Settings.RestoreApps = !Settings.RestoreApps;
        }

        private void RemoveOldTextBlock_OnMouseUp(object sender, MouseButtonEventArgs e)
        {
            // Same toggle pattern, applied to RestoreRemoveOld.
            Settings.RestoreRemoveOld = !Settings.RestoreRemoveOld;
        }

        #endregion

        #region Other Settings On Events

        private void PasswordProtectionTextBlock_OnMouseUp(object sender, MouseButtonEventArgs e)
        {
            // Flips this control's own property, not Settings.UseBackupPassword, so the stored
            // backup setting is left untouched.
            UseBackupPassword = !UseBackupPassword;
        }

        private void ShowPlainPassword_Click(object sender, MouseButtonEventArgs e)
        {
            // After each click exactly one of the masked and plain password boxes is visible. A
            // PasswordBox in any state other than Visible takes the else branch.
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
    }
}
