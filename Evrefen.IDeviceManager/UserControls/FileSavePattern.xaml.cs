/*
 * A WPF user control that lets the user choose a date-based naming scheme for saved files
 * (file-name pattern or date folders) and a target folder. The constructor fills two combo boxes
 * with format strings, and dependency properties expose the open state, path, pattern and save
 * type for binding. Setting SelectedPattern selects that string in whichever list holds it. Apply
 * checks for a path when the directory picker is shown, then closes the control, raises the
 * bubbling Selected event and runs SelectedCommand. Cancel or Escape only closes it.
 */
#region

using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Evrefen.iDeviceManager.Models;

#endregion

namespace Evrefen.iDeviceManager.UserControls
{
    /// <summary>
    /// Interaction logic for FileSavePattern.xaml
    /// </summary>
    public partial class FileSavePattern
    {
        #region Constructors

        public FileSavePattern()
        {
            InitializeComponent();

            // Year, month and day followed by hour, minute, second and milliseconds with no
            // separators; the file-name patterns all end in the same time part.
            UseFileNamePatternSelector.Items.Add(@"yyyyMMdd HHmmssfff");
            UseFileNamePatternSelector.Items.Add(@"yyyy-MM-dd HHmmssfff");
            var dateTimeFormat = CultureInfo.CurrentUICulture.DateTimeFormat;
            // This entry depends on the current UI culture, so a SelectedPattern saved under one
            // culture may not be found in this list under another.
            UseFileNamePatternSelector.Items.Add(dateTimeFormat.ShortDatePattern + @" HHmmssfff");
            UseFileNamePatternSelector.Items.Add(@"yyyy MMMM dd HHmmssfff");

            // Index 0 is the first pattern added above, so a selection exists before any
            // SelectedPattern is applied.
            UseFileNamePatternSelector.SelectedIndex = 0;

            // These exact strings are what SelectedPattern and the radio-button handlers match
            // against with Items.Contains.
            DateAsFolderNamePatternSelector.Items.Add(@"yyyy\MM");
            DateAsFolderNamePatternSelector.Items.Add(@"yyyy\MM\dd");
            DateAsFolderNamePatternSelector.Items.Add(@"yyyy-MM");
            DateAsFolderNamePatternSelector.Items.Add(@"yyyy-MM-dd");

            DateAsFolderNamePatternSelector.SelectedIndex = 0;
        }

        #endregion

        #region Dependency properties

        public static readonly DependencyProperty SelectedCommandProperty =
            DependencyProperty.Register(nameof(SelectedCommand), typeof(ICommand), typeof(FileSavePattern), new PropertyMetadata(null));

        /// <summary>
        /// Bubbling lets any ancestor element handle Selected without a direct reference to this
        /// control.
        /// </summary>
        public static readonly RoutedEvent SelectedEvent =
            EventManager.RegisterRoutedEvent("Selected", RoutingStrategy.Bubble, typeof(RoutedEventHandler),
                typeof(FileSavePattern));

        public static readonly DependencyProperty IsOpenProperty =
            DependencyProperty.Register(nameof(IsOpen), typeof(bool), typeof(FileSavePattern), new PropertyMetadata(default(bool)));

        public static readonly DependencyProperty SelectedPathProperty =
            DependencyProperty.Register(nameof(SelectedPath), typeof(string), typeof(FileSavePattern), new PropertyMetadata(null));

        /// <summary>
        /// Defaults to true, so RaiseApplyEvent requires a non-blank SelectedPath unless a host
        /// turns the picker off.
        /// </summary>
        public static readonly DependencyProperty ShowDirectoryPickerProperty =
            DependencyProperty.Register(nameof(ShowDirectoryPicker), typeof(bool), typeof(FileSavePattern),
                new PropertyMetadata(true));

        public static readonly DependencyProperty SelectedPatternProperty =
            DependencyProperty.Register(nameof(SelectedPattern), typeof(string), typeof(FileSavePattern),
                new PropertyMetadata(null));

        public static readonly DependencyProperty SelectedSaveTypeProperty = DependencyProperty.Register(
            "SelectedSaveType", typeof(FileSaveType), typeof(FileSavePattern),
            new PropertyMetadata(default(FileSaveType)));

        #endregion

        #region Instance properties

        public bool IsOpen
        {
            get => (bool)GetValue(IsOpenProperty);
            set => SetValue(IsOpenProperty, value);
        }

        public bool ShowDirectoryPicker
        {
            get => (bool)GetValue(ShowDirectoryPickerProperty);
            set => SetValue(ShowDirectoryPickerProperty, value);
        }

        public string SelectedPath
        {
            get => (string)GetValue(SelectedPathProperty);
            // WPF bindings set the value through SetValue directly, so this extra logic runs only
            // when code assigns the property, as the folder dialog handler does.
            set
            {
                SetValue(SelectedPathProperty, value);
                // Removes the 2-pixel warning border that RaiseApplyEvent puts on the folder box
                // when the path is blank.
                if (!string.IsNullOrWhiteSpace(value))
                    SelectFolderTextBox.BorderThickness = new Thickness(0d);
            }
        }

        public string SelectedPattern
        {
            get => (string)GetValue(SelectedPatternProperty);
            set
            {
                SetValue(SelectedPatternProperty, value);
                // A null pattern is stored but leaves both combo box selections as they are.
                if (value == null) return;
                // The file-name list is checked first, so a string present in both lists would
                // select only there; nothing changes if neither list has it.
                if (UseFileNamePatternSelector.Items.Contains(value)) UseFileNamePatternSelector.SelectedValue = value;
                else if (DateAsFolderNamePatternSelector.Items.Contains(value))
                    DateAsFolderNamePatternSelector.SelectedValue = value;
            }
        }

        public FileSaveType SelectedSaveType
        {
            get => (FileSaveType)GetValue(SelectedSaveTypeProperty);
            set => SetValue(SelectedSaveTypeProperty, value);
        }

        public event RoutedEventHandler Selected
        {
            add => AddHandler(SelectedEvent, value);
            remove => RemoveHandler(SelectedEvent, value);
        }

        public ICommand SelectedCommand
        {
            get => (ICommand)GetValue(SelectedCommandProperty);
            set => SetValue(SelectedCommandProperty, value);
        }

        #endregion

        #region Events

        private void UseDefaultFileNameToggleButton_OnClick(object sender, RoutedEventArgs e)
        {
        }

        private void DateAsFolderNameToggleButton_OnClick(object sender, RoutedEventArgs e)
        {
            // IsChecked is nullable; only an explicit false stops here, so null continues.
            if (((RadioButton)sender).IsChecked == false) return;

            // Reuses the current pattern when it belongs to the folder list, otherwise falls back
            // to the first folder pattern.
            if (SelectedPattern != null && DateAsFolderNamePatternSelector.Items.Contains(SelectedPattern))
                DateAsFolderNamePatternSelector.SelectedValue = SelectedPattern;
            else DateAsFolderNamePatternSelector.SelectedIndex = 0;
        }

        private void UseFileNamePatternToggleButton_OnClick(object sender, RoutedEventArgs e)
        {
            if (((RadioButton)sender).IsChecked == false) return;

            // Same fallback as the folder handler, applied to the file-name list.
            if (SelectedPattern != null && UseFileNamePatternSelector.Items.Contains(SelectedPattern))
                UseFileNamePatternSelector.SelectedValue = SelectedPattern;
            else UseFileNamePatternSelector.SelectedIndex = 0;
        }

        private void ApplyButton_OnClick(object sender, RoutedEventArgs e)
        {
            RaiseApplyEvent();
        }

        private void CancelButton_OnClick(object sender, RoutedEventArgs e)
        {
            IsOpen = false;
        }

        private void RaiseApplyEvent()
        {
            // Validation comes first; a blank path marks the box and returns, leaving the control
            // open and raising nothing.
            if (ShowDirectoryPicker &&
                string.IsNullOrWhiteSpace(SelectedPath))
            {
                SelectFolderTextBox.BorderThickness = new Thickness(2d);
                return;
            }

            // Closed before notifying, so Selected handlers and the command already see IsOpen as
            // false.
            IsOpen = false;
            var eventArgs = new RoutedEventArgs(SelectedEvent);
            RaiseEvent(eventArgs);
            // The command runs after the routed event handlers, with a null parameter; a null
            // command is skipped.
            SelectedCommand?.Execute(null);
        }

        #endregion

        private void OpenFolderBrowseDialog_Click(object sender, MouseButtonEventArgs e)
        {
            var dlg = new FolderBrowseDialog
            {
                RootFolder = Environment.SpecialFolder.Personal
            };
            // SelectedPath changes only when ShowDialog returns true, so cancelling the dialog
            // keeps the previous folder.
            if (dlg.ShowDialog(Application.Current.MainWindow, false)) SelectedPath = dlg.SelectedPath;
        }

        private void ImageFileSavePattern_OnKeyDown(object sender, KeyEventArgs e)
        {
            // Escape reuses the Cancel path, closing without validation, the Selected event or the
            // command.
            if (e.Key == Key.Escape)
                CancelButton_OnClick(sender, e);
        }
    }
}
