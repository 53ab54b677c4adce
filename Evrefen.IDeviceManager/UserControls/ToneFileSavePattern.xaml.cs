/*
 * Lets the user choose where tone files are saved and then confirm or dismiss the choice; it has
 * no name-pattern selectors. The folder picker starts at the user's music folder and writes back
 * through SelectedPath. When ShowDirectoryPicker is true, a blank path blocks Apply and thickens
 * the folder box border. A successful Apply sets IsOpen to false, raises the bubbling Selected
 * event and then runs SelectedCommand with a null parameter; Cancel and Escape only set IsOpen to
 * false.
 */
using Evrefen.iDeviceManager.Models;
using System;
using System.Windows;
using System.Windows.Input;

using Binding = System.Windows.Data.Binding;
using UserControl = System.Windows.Controls.UserControl;

namespace Evrefen.iDeviceManager.UserControls
{
    public partial class ToneFileSavePattern
    {
        #region Fields

        public static readonly DependencyProperty SelectedCommandProperty = DependencyProperty.Register(nameof(SelectedCommand), typeof(ICommand), typeof(ToneFileSavePattern));
        /// <summary>
        /// Raised only by a successful apply, never by cancel or Escape.
        /// </summary>
        public static readonly RoutedEvent SelectedEvent = EventManager.RegisterRoutedEvent(nameof(Selected), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ToneFileSavePattern));

        #endregion

        #region Properties

        #region DependencyProperties



        #region RoutedEvents

        // Provide CLR accessors for the event
        public event RoutedEventHandler Selected
        {
            add { AddHandler(SelectedEvent, value); }
            remove { RemoveHandler(SelectedEvent, value); }
        }

        #endregion

        /// <summary>
        /// Defaults to false; code here only sets it to false.
        /// </summary>
        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register(nameof(IsOpen), typeof(bool), typeof(ToneFileSavePattern), new PropertyMetadata(default(bool)));

        public bool IsOpen
        {
            get => (bool)GetValue(IsOpenProperty);
            set => SetValue(IsOpenProperty, value);
        }

        public static readonly DependencyProperty SelectedPathProperty = DependencyProperty.Register(nameof(SelectedPath), typeof(string), typeof(ToneFileSavePattern));

        /// <summary>
        /// Defaults to true; while true, an apply without a non-blank path is refused.
        /// </summary>
        public static readonly DependencyProperty ShowDirectoryPickerProperty = DependencyProperty.Register(nameof(ShowDirectoryPicker), typeof(bool), typeof(ToneFileSavePattern), new PropertyMetadata(true));

        public bool ShowDirectoryPicker
        {
            get => (bool)GetValue(ShowDirectoryPickerProperty);
            set => SetValue(ShowDirectoryPickerProperty, value);
        }

        public string SelectedPath
        {
            get => (string)GetValue(SelectedPathProperty);
            set
            {
                SetValue(SelectedPathProperty, value);
                // Clears the missing-folder border only on non-blank values assigned through this
                // setter; bindings that call SetValue directly bypass it.
                if (!string.IsNullOrWhiteSpace(value))
                {
                    this.SelectFolderTextBox.BorderThickness = new Thickness(0);
                }
            }
        }

        public static readonly DependencyProperty SelectedSaveTypeProperty = DependencyProperty.Register(nameof(SelectedSaveType), typeof(FileSaveType), typeof(ToneFileSavePattern));

        public FileSaveType SelectedSaveType
        {
            get => (FileSaveType)GetValue(SelectedSaveTypeProperty);
            set => SetValue(SelectedSaveTypeProperty, value);
        }

        /// <summary>
        /// Gets or sets an System.Windows.Input.ICommand to invoke when the selection is applied.
        /// </summary>
        public ICommand SelectedCommand
        {
            get => (ICommand)GetValue(SelectedCommandProperty);
            set => SetValue(SelectedCommandProperty, value);
        }

        #endregion
        #endregion

        public ToneFileSavePattern()
        {
            InitializeComponent();
        }

        #region Events

        private void ApplyButton_OnClick(object sender, RoutedEventArgs e)
        {
            RaiseApplyEvent();
        }

        private void CancelButton_OnClick(object sender, RoutedEventArgs e)
        {
            IsOpen = false;
        }

        #endregion

        #region Methods

        private void RaiseApplyEvent()
        {
            if (ShowDirectoryPicker && string.IsNullOrWhiteSpace(this.SelectedPath))
            {
                // Leaves IsOpen unchanged and fires nothing, so the user can pick a folder and
                // apply again.
                this.SelectFolderTextBox.BorderThickness = new Thickness(2);
                return;
            }
            // Closing happens before the event and the command, so both observe IsOpen as false.
            this.IsOpen = false;
            RoutedEventArgs newEventArgs = new RoutedEventArgs(SelectedEvent);
            RaiseEvent(newEventArgs);
            this.SelectedCommand?.Execute(null);
        }

        #endregion

        private void OpenFolderBrowseDialog_Click(object sender, MouseButtonEventArgs e)
        {
            // Starts browsing at the user's music folder.
            FolderBrowseDialog folderBrowseDialog = new FolderBrowseDialog
            {
                RootFolder = Environment.SpecialFolder.MyMusic
            };
            // A null result from the dialog counts as a cancel and keeps the previous path.
            bool? result = folderBrowseDialog.ShowDialog(Application.Current.MainWindow, false);
            if (result ?? false)
            {
                this.SelectedPath = folderBrowseDialog.SelectedPath;
            }
        }

        private void RingtoneFileSavePattern_OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Escape reuses the cancel handler, so it only closes and never applies.
                this.CancelButton_OnClick(sender, e);
            }
        }
    }
}
