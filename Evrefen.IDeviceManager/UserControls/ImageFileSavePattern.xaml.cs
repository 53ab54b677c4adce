/*
 * A WPF user control that collects settings for saving image files: a destination folder, a naming
 * scheme, and flags for overwriting, skipping, Live Photo and RAW copies, HEIF conversion and
 * compatibility. Each setting is a dependency property so a host can bind to it. The constructor
 * fills the two pattern selectors, and the CLR setters keep the selectors, the folder box border
 * and the two exclusive file-exists flags in step. Side effects in setters run only when the CLR
 * property is set; a binding or a direct SetValue bypasses them. Apply checks the path, closes the
 * control, raises Selected and then runs SelectedCommand, while Cancel or Escape only close it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Evrefen.iDeviceManager.Models;

namespace Evrefen.iDeviceManager.UserControls
{
    /// <summary>
    ///     Interaction logic for ImageFileSavePattern.xaml
    /// </summary>
    public partial class ImageFileSavePattern
    {
        /// <summary>
        /// Command run after a successful apply, after the Selected event has been raised; it
        /// defaults to null, and a null command is skipped.
        /// </summary>
        public static readonly DependencyProperty SelectedCommandProperty =
            DependencyProperty.Register(nameof(SelectedCommand), typeof(ICommand), typeof(ImageFileSavePattern),
                new PropertyMetadata(null));

        /// <summary>
        /// Uses bubbling routing, so any ancestor element can handle an apply without subscribing
        /// to this control directly.
        /// </summary>
        public static readonly RoutedEvent SelectedEvent = EventManager.RegisterRoutedEvent("Selected",
            RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ImageFileSavePattern));

        /// <summary>
        /// Set to false by Cancel, by Escape and by an apply that passes validation; nothing here
        /// sets it to true.
        /// </summary>
        public static readonly DependencyProperty IsOpenProperty =
            DependencyProperty.Register(nameof(IsOpen), typeof(bool), typeof(ImageFileSavePattern),
                new PropertyMetadata(false));

        public static readonly DependencyProperty SelectedPathProperty =
            DependencyProperty.Register(nameof(SelectedPath), typeof(string), typeof(ImageFileSavePattern),
                new PropertyMetadata(null));

        /// <summary>
        /// Defaults to true, and while it is true an apply is refused until a non-blank path is
        /// chosen.
        /// </summary>
        public static readonly DependencyProperty ShowDirectoryPickerProperty =
            DependencyProperty.Register(nameof(ShowDirectoryPicker), typeof(bool), typeof(ImageFileSavePattern),
                new PropertyMetadata(true));

        public static readonly DependencyProperty AutoHeifToJpgProperty =
            DependencyProperty.Register(nameof(AutoHeifToJpg), typeof(bool), typeof(ImageFileSavePattern),
                new PropertyMetadata(false));

        /// <summary>
        /// Defaults to true; turning the toggle off asks the user to confirm before the setting
        /// stays off.
        /// </summary>
        public static readonly DependencyProperty WindowsCompatibilityProperty =
            DependencyProperty.Register(nameof(WindowsCompatibility), typeof(bool), typeof(ImageFileSavePattern),
                new PropertyMetadata(true));

        public static readonly DependencyProperty PhotoInAlbumProperty =
            DependencyProperty.Register(nameof(PhotoInAlbum), typeof(bool), typeof(ImageFileSavePattern),
                new PropertyMetadata(false));

        /// <summary>
        /// Together with IgnoreIfFileExists this forms a pair in which at most one is true when set
        /// through the CLR setters.
        /// </summary>
        public static readonly DependencyProperty OverwriteSameFileProperty =
            DependencyProperty.Register(nameof(OverwriteSameFile), typeof(bool), typeof(ImageFileSavePattern),
                new PropertyMetadata(false));

        public static readonly DependencyProperty IgnoreIfFileExistsProperty =
            DependencyProperty.Register(nameof(IgnoreIfFileExists), typeof(bool), typeof(ImageFileSavePattern),
                new PropertyMetadata(false));

        /// <summary>
        /// Holds the pattern string last assigned, whether it belongs to the file-name list, the
        /// folder list, or neither.
        /// </summary>
        public static readonly DependencyProperty SelectedPatternProperty =
            DependencyProperty.Register(nameof(SelectedPattern), typeof(string), typeof(ImageFileSavePattern),
                new PropertyMetadata(null));

        /// <summary>
        /// Defaults to SourceFileName, so a fresh control keeps the source file name unless the
        /// host changes it.
        /// </summary>
        public static readonly DependencyProperty SelectedSaveTypeProperty =
            DependencyProperty.Register(nameof(SelectedSaveType), typeof(FileSaveType), typeof(ImageFileSavePattern),
                new PropertyMetadata(FileSaveType.SourceFileName));

        public static readonly DependencyProperty CopyLivePhotoFilesProperty =
            DependencyProperty.Register(nameof(CopyLivePhotoFiles), typeof(bool), typeof(ImageFileSavePattern),
                new PropertyMetadata(false));

        public static readonly DependencyProperty CopyRawPhotoFilesProperty =
            DependencyProperty.Register(nameof(CopyRawPhotoFiles), typeof(bool), typeof(ImageFileSavePattern),
                new PropertyMetadata(false));

        public ImageFileSavePattern()
        {
            InitializeComponent();

            // These are .NET custom date format strings; this one gives an 8-digit date, a space,
            // 6 digits of time and 3 digits of milliseconds from "fff".
            UseFileNamePatternSelector.Items.Add(@"yyyyMMdd HHmmssfff");
            UseFileNamePatternSelector.Items.Add(@"yyyy-MM-dd HHmmssfff");
            // This entry depends on the current UI culture, so its text differs between machines,
            // and a stored SelectedPattern only matches it when the strings are exactly equal.
            var shortPattern = CultureInfo.CurrentUICulture.DateTimeFormat.ShortDatePattern;
            UseFileNamePatternSelector.Items.Add($@"{shortPattern} HHmmssfff");
            UseFileNamePatternSelector.Items.Add(@"yyyy MMMM dd HHmmssfff");
            UseFileNamePatternSelector.Items.Add(@"IMG_yyyy-MM-dd-HHmmssfff");
            // Selecting the first entry means the file-name selector always has a choice even
            // before any pattern is assigned.
            UseFileNamePatternSelector.SelectedIndex = 0;

            // Folder-date patterns; the first one is selected below as the default.
            DateAsFolderNamePatternSelector.Items.Add(@"yyyy\MM");
            DateAsFolderNamePatternSelector.Items.Add(@"yyyy\MM\dd");
            DateAsFolderNamePatternSelector.Items.Add(@"yyyy-MM");
            DateAsFolderNamePatternSelector.Items.Add(@"yyyy-MM-dd");
            DateAsFolderNamePatternSelector.SelectedIndex = 0;
        }

        /// <summary>
        ///     Gets or sets whether the popup is open or not.
        /// </summary>
        public bool IsOpen
        {
            get => (bool) GetValue(IsOpenProperty);
            set => SetValue(IsOpenProperty, value);
        }

        /// <summary>
        ///     Gets or sets whether the directory picker is shown or not.
        /// </summary>
        public bool ShowDirectoryPicker
        {
            get => (bool) GetValue(ShowDirectoryPickerProperty);
            set => SetValue(ShowDirectoryPickerProperty, value);
        }

        /// <summary>
        /// Gets or sets whether auto heif convert to jpg option is available or not.
        /// </summary>
        public bool AutoHeifToJpg
        {
            get => (bool)GetValue(AutoHeifToJpgProperty);
            set => SetValue(AutoHeifToJpgProperty, value);
        }

        /// <summary>
        /// Gets or sets whether the windows explore compatibility is true or false.
        /// </summary>
        public bool WindowsCompatibility
        {
            get => (bool)GetValue(WindowsCompatibilityProperty);
            set => SetValue(WindowsCompatibilityProperty, value);
        }

        /// <summary>
        ///     Gets or sets the default behavior of the UserControl.
        /// </summary>
        public bool CopyLivePhotoFiles
        {
            get => (bool) GetValue(CopyLivePhotoFilesProperty);
            set => SetValue(CopyLivePhotoFilesProperty, value);
        }

        /// <summary>
        ///     Gets or sets the default behavior of the UserControl when save photo as RAW type file.
        /// </summary>
        public bool CopyRawPhotoFiles
        {
            get => (bool)GetValue(CopyRawPhotoFilesProperty);
            set => SetValue(CopyRawPhotoFilesProperty, value);
        }

        /// <summary>
        ///     Gets or sets album behavior the UserControl.
        /// </summary>
        public bool PhotoInAlbum
        {
            get => (bool) GetValue(PhotoInAlbumProperty);
            set => SetValue(PhotoInAlbumProperty, value);
        }

        /// <summary>
        ///     Gets or sets the default behavior of the UserControl.
        /// </summary>
        public bool OverwriteSameFile
        {
            get => (bool) GetValue(OverwriteSameFileProperty);
            set
            {
                // If value is true, this turns IgnoreIfFileExists off. Its setter then sees false
                // and does not call back, so the two setters do not recurse.
                SetValue(OverwriteSameFileProperty, value);
                if (value) IgnoreIfFileExists = false;
            }
        }

        /// <summary>
        ///     Gets or sets the default behavior of the UserControl.
        /// </summary>
        public bool IgnoreIfFileExists
        {
            get => (bool) GetValue(IgnoreIfFileExistsProperty);
            set
            {
                // This mirrors the OverwriteSameFile setter: setting this true clears
                // OverwriteSameFile, and setting it false leaves the other flag unchanged.
                SetValue(IgnoreIfFileExistsProperty, value);
                if (value) OverwriteSameFile = false;
            }
        }

        /// <summary>
        ///     Gets or sets the selected path of the UserControl.
        /// </summary>
        public string SelectedPath
        {
            get => (string) GetValue(SelectedPathProperty);
            set
            {
                SetValue(SelectedPathProperty, value);
                // This undoes the thickness-2 border that RaiseApplyEvent draws for a missing
                // path; assigning a blank value leaves the border as it is.
                if (!string.IsNullOrWhiteSpace(value)) SelectFolderTextBox.BorderThickness = new Thickness(0);
            }
        }

        /// <summary>
        ///     Gets or sets the selected pattern value of the UserControl.
        /// </summary>
        public string SelectedPattern
        {
            get => (string) GetValue(SelectedPatternProperty);
            set
            {
                SetValue(SelectedPatternProperty, value);
                // A null pattern is stored but leaves both selectors on their current items.
                if (value == null) return;
                // The file-name list is checked first, so a string found in both lists would
                // select only the file-name entry; a string in neither list is stored without
                // changing either selector.
                if (UseFileNamePatternSelector.Items.Contains(value))
                    UseFileNamePatternSelector.SelectedValue = value;
                else if (DateAsFolderNamePatternSelector.Items.Contains(value))
                    DateAsFolderNamePatternSelector.SelectedValue = value;
            }
        }

        /// <summary>
        ///     Gets or sets the default type of the UserControl.
        /// </summary>
        public FileSaveType SelectedSaveType
        {
            get => (FileSaveType) GetValue(SelectedSaveTypeProperty);
            set => SetValue(SelectedSaveTypeProperty, value);
        }

        /// <summary>
        ///     Gets or sets the command to execute when the user selects an item.
        /// </summary>
        public ICommand SelectedCommand
        {
            get => (ICommand) GetValue(SelectedCommandProperty);
            set => SetValue(SelectedCommandProperty, value);
        }

        /// <summary>
        ///     Occurs when the user applies the selection.
        /// </summary>
        public event RoutedEventHandler Selected
        {
            add => AddHandler(SelectedEvent, value);
            remove => RemoveHandler(SelectedEvent, value);
        }

        private void UseDefaultFileNameToggleButton_OnClick(object sender, RoutedEventArgs e)
        {
        }

        private void DateAsFolderNameToggleButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Only an explicit false exits here; a null IsChecked still runs the restore below.
            // The stored pattern is restored if it is a folder pattern, otherwise the first folder
            // entry is selected.
            if (((RadioButton) sender).IsChecked == false) return;
            if (SelectedPattern != null && DateAsFolderNamePatternSelector.Items.Contains(SelectedPattern))
                DateAsFolderNamePatternSelector.SelectedValue = SelectedPattern;
            else
                DateAsFolderNamePatternSelector.SelectedIndex = 0;
        }

        private void UseFileNamePatternToggleButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Same logic as the folder radio button, applied to the file-name list: the stored
            // pattern is reused if present, otherwise entry 0 is selected.
            if (((RadioButton) sender).IsChecked == false) return;
            if (SelectedPattern != null && UseFileNamePatternSelector.Items.Contains(SelectedPattern))
                UseFileNamePatternSelector.SelectedValue = SelectedPattern;
            else
                UseFileNamePatternSelector.SelectedIndex = 0;
        }

        private void ApplyButton_OnClick(object sender, RoutedEventArgs e)
        {
            RaiseApplyEvent();
        }

        private void CancelButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Closing does not roll back properties the user changed while the control was open,
            // and neither Selected nor SelectedCommand fires.
            IsOpen = false;
        }

        private void RaiseApplyEvent()
        {
            // The path is checked only while the directory picker is shown; with the picker
            // hidden, a blank path is accepted.
            if (ShowDirectoryPicker && string.IsNullOrWhiteSpace(SelectedPath))
            {
                // The control stays open and the folder box gets a thicker border; the next
                // non-blank SelectedPath assigned through the setter clears it.
                SelectFolderTextBox.BorderThickness = new Thickness(2);
                return;
            }

            // The control closes before Selected handlers and the command run, so they see IsOpen
            // already false.
            IsOpen = false;
            var newEventArgs = new RoutedEventArgs(SelectedEvent);
            RaiseEvent(newEventArgs);
            // The command receives a null parameter and runs after every Selected handler has
            // returned.
            SelectedCommand?.Execute(null);
        }

        private void OpenFolderBrowseDialog_Click(object sender, MouseButtonEventArgs e)
        {
            // The dialog starts at the user's Pictures folder.
            var folderBrowseDialog = new FolderBrowseDialog
            {
                RootFolder = Environment.SpecialFolder.MyPictures
            };

            // The path is only replaced when the dialog returns true; it goes through the
            // SelectedPath setter, which also clears the error border.
            if (folderBrowseDialog.ShowDialog(Application.Current.MainWindow, false))
                SelectedPath = folderBrowseDialog.SelectedPath;
        }

        private void ImageFileSavePattern_OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Escape behaves exactly like Cancel, closing the control without raising
                // Selected.
                CancelButton_OnClick(sender, e);
            }
        }

        private void NoWindowsCompatibilityMessageBox_OnAccept(object sender, RoutedEventArgs e)
        {
            // Accepting the prompt closes it and sets WindowsCompatibility back to true.
            NoWindowsCompatibilityMessageBox.Close();
            this.WindowsCompatibility = true;
        }

        private void NoWindowsCompatibilityMessageBox_OnCancel(object sender, RoutedEventArgs e)
        {
            // Declining keeps the compatibility setting in the state the toggle left it in.
            NoWindowsCompatibilityMessageBox.Close();
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            // The event source is cast to a ToggleButton, and a null IsChecked counts as checked,
            // so the prompt appears only when the toggle is explicitly unchecked.
            if (!((ToggleButton)e.Source).IsChecked.GetValueOrDefault(true))
            {
                NoWindowsCompatibilityMessageBox.Show();
            }
        }
    }
}
