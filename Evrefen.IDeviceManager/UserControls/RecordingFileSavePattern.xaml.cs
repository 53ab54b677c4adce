/*
 * Lets the user choose how recording files are named or grouped into date folders, and where they
 * are saved, then confirm or dismiss that choice. SelectedPattern is shared between two selectors.
 * Assigning it selects the matching entry in the file-name list first, or else in the date-folder
 * list. Checking either radio button re-syncs its selector from SelectedPattern. Apply requires a
 * folder when ShowDirectoryPicker is true, then sets IsOpen to false, raises Selected and runs
 * SelectedCommand, in that order; Cancel and Escape only set IsOpen to false.
 */
using Evrefen.iDeviceManager.Models;

using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Input;

using Binding = System.Windows.Data.Binding;
using RadioButton = System.Windows.Controls.RadioButton;
using UserControl = System.Windows.Controls.UserControl;

namespace Evrefen.iDeviceManager.UserControls
{
    public partial class RecordingFileSavePattern
    {
        #region Fields

        /// <summary>
        /// Runs last in RaiseApplyEvent, after the Selected event, and always receives a null
        /// parameter.
        /// </summary>
        public static readonly DependencyProperty SelectedCommandProperty = DependencyProperty.Register(nameof(SelectedCommand), typeof(ICommand), typeof(RecordingFileSavePattern));
        /// <summary>
        /// Bubbles up from this control only when an apply passes the folder check.
        /// </summary>
        public static readonly RoutedEvent SelectedEvent = EventManager.RegisterRoutedEvent(nameof(Selected), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(RecordingFileSavePattern));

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
        /// Defaults to false; the code here only ever sets it to false, on apply or cancel.
        /// </summary>
        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register(nameof(IsOpen), typeof(bool), typeof(RecordingFileSavePattern), new PropertyMetadata(default(bool)));
        public static readonly DependencyProperty SelectedPathProperty = DependencyProperty.Register(nameof(SelectedPath), typeof(string), typeof(RecordingFileSavePattern));
        /// <summary>
        /// Defaults to true, which makes a chosen folder a precondition for a successful apply.
        /// </summary>
        public static readonly DependencyProperty ShowDirectoryPickerProperty = DependencyProperty.Register(nameof(ShowDirectoryPicker), typeof(bool), typeof(RecordingFileSavePattern), new PropertyMetadata(true));
        public static readonly DependencyProperty ConvertToMP3Property = DependencyProperty.Register(nameof(ConvertToMP3), typeof(bool), typeof(RecordingFileSavePattern), new PropertyMetadata(false));
        /// <summary>
        /// Example: yyyyMMdd HHmmssfff
        /// </summary>
        public static readonly DependencyProperty SelectedPatternProperty = DependencyProperty.Register(nameof(SelectedPattern), typeof(string), typeof(RecordingFileSavePattern));

        public static readonly DependencyProperty SelectedSaveTypeProperty = DependencyProperty.Register(nameof(SelectedSaveType), typeof(FileSaveType), typeof(RecordingFileSavePattern));

        public string SelectedPath
        {
            get => GetValue(SelectedPathProperty) as string;
            set
            {
                SetValue(SelectedPathProperty, value);
                // A non-blank path removes the thick border that RaiseApplyEvent sets to flag a
                // missing folder. This runs only when the value is assigned through this property,
                // as in the folder dialog handler; WPF bindings call SetValue directly and skip
                // it.
                if (!string.IsNullOrWhiteSpace(value))
                {
                    this.SelectFolderTextBox.BorderThickness = new Thickness(0);
                }
            }
        }

        public string SelectedPattern
        {
            get => GetValue(SelectedPatternProperty) as string;
            set
            {
                SetValue(SelectedPatternProperty, value);
                // A null pattern is stored but leaves both selectors unchanged.
                if (value == null)
                {
                    return;
                }

                // The file-name list is searched before the date-folder list; a value found in
                // neither is stored without changing either selector.
                if (UseFileNamePatternSelector.Items.Contains(value))
                {
                    UseFileNamePatternSelector.SelectedValue = value;
                    return;
                }

                if (DateAsFolderNamePatternSelector.Items.Contains(value))
                {
                    DateAsFolderNamePatternSelector.SelectedValue = value;
                }
            }
        }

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

        public bool ConvertToMP3
        {
            get => (bool)GetValue(ConvertToMP3Property);
            set => SetValue(ConvertToMP3Property, value);
        }

        #endregion
        #endregion

        public RecordingFileSavePattern()
        {
            InitializeComponent();
            // Fills the list before anything else selects from it, so SelectedPattern and the
            // radio handlers can match against these entries.
            UseFileNamePatternSelector.Items.Add("yyyyMMdd HHmmssfff");
            UseFileNamePatternSelector.Items.Add("yyyy-MM-dd HHmmssfff");
            DateTimeFormatInfo formatInfo = CultureInfo.CurrentUICulture.DateTimeFormat;
            // Depends on the current UI culture; for example, a ShortDatePattern of "M/d/yyyy"
            // yields "M/d/yyyy HHmmssfff".
            UseFileNamePatternSelector.Items.Add($"{formatInfo.ShortDatePattern} HHmmssfff");
            UseFileNamePatternSelector.Items.Add("yyyy MMMM dd HHmmssfff");
            // Preselects the first entry so the selector is never empty before the user picks.
            UseFileNamePatternSelector.SelectedIndex = 0;

            // The doubled backslashes are C# escapes, so each stored pattern holds single
            // backslashes, for example yyyy\MM.
            DateAsFolderNamePatternSelector.Items.Add("yyyy\\MM");
            DateAsFolderNamePatternSelector.Items.Add("yyyy\\MM\\dd");
            DateAsFolderNamePatternSelector.Items.Add("yyyy-MM");
            DateAsFolderNamePatternSelector.Items.Add("yyyy-MM-dd");
            DateAsFolderNamePatternSelector.SelectedIndex = 0;
        }

        #region Events

        private void UseDefaultFileNameToggleButton_OnClick(object sender, RoutedEventArgs e)
        {
        }

        private void DateAsFolderNameToggleButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Ignores clicks that leave the button unchecked, so only selecting this option
            // re-syncs the selector.
            if (((RadioButton)sender).IsChecked == false)
            {
                return;
            }

            // Restores the current SelectedPattern if it belongs to this list; otherwise falls
            // back to the first entry.
            if (this.SelectedPattern != null && DateAsFolderNamePatternSelector.Items.Contains(this.SelectedPattern))
            {
                DateAsFolderNamePatternSelector.SelectedValue = this.SelectedPattern;
            }
            else
            {
                DateAsFolderNamePatternSelector.SelectedIndex = 0;
            }
        }

        private void UseFileNamePatternToggleButton_OnClick(object sender, RoutedEventArgs e)
        {
            if (((RadioButton)sender).IsChecked == false)
            {
                return;
            }

            // Same sync as the date-folder handler, but against the file-name list.
            if (this.SelectedPattern != null && UseFileNamePatternSelector.Items.Contains(this.SelectedPattern))
            {
                UseFileNamePatternSelector.SelectedValue = this.SelectedPattern;
            }
            else
            {
                UseFileNamePatternSelector.SelectedIndex = 0;
            }
        }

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
            // With the picker shown, a null, empty or whitespace-only path blocks the apply.
            if (ShowDirectoryPicker && string.IsNullOrWhiteSpace(this.SelectedPath))
            {
                // Flags the folder box with a thicker border and returns, so IsOpen stays as it
                // was and neither the event nor the command fires.
                this.SelectFolderTextBox.BorderThickness = new Thickness(2);
                return;
            }
            // Closes before notifying, so Selected handlers and SelectedCommand run with IsOpen
            // already false.
            this.IsOpen = false;
            RoutedEventArgs newEventArgs = new RoutedEventArgs(SelectedEvent);
            RaiseEvent(newEventArgs);
            this.SelectedCommand?.Execute(null);
        }

        #endregion

        private void OpenFolderBrowseDialog_Click(object sender, MouseButtonEventArgs e)
        {
            FolderBrowseDialog folderBrowseDialog = new FolderBrowseDialog
            {
                RootFolder = Environment.SpecialFolder.Personal
            };
            // The main window owns the dialog; a null result is treated the same as a cancel.
            bool? result = folderBrowseDialog.ShowDialog(Application.Current.MainWindow, false);
            if (result ?? false)
            {
                // Goes through the property setter, so the missing-folder border is cleared as
                // well.
                this.SelectedPath = folderBrowseDialog.SelectedPath;
            }
        }

        private void RecordingFileSavePattern_OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Escape reuses the cancel path and only sets IsOpen to false.
                this.CancelButton_OnClick(sender, e);
            }
        }
    }
}
