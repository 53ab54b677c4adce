/*
 * Backs a popup where the user picks a target folder and a file-name pattern, then confirms or
 * cancels. The constructor fills the pattern combo box with three resource strings and selects the
 * first; the radio handler and the SelectedPattern setter keep the combo in step with
 * SelectedPattern. Apply checks that a folder is present when the picker is shown, then clears
 * IsOpen and notifies listeners through the Selected routed event followed by SelectedCommand.
 * Escape and Cancel only clear IsOpen.
 */
using System;
using System.Windows;
using System.Windows.Input;
using MaterialDesignThemes.Wpf;

using Evrefen.iDeviceManager.Models;

using ComboBox = System.Windows.Controls.ComboBox;
using RadioButton = System.Windows.Controls.RadioButton;

namespace Evrefen.iDeviceManager.UserControls
{
    /// <summary>
    /// Interaction logic for ContactFileSavePattern.xaml
    /// </summary>
    public partial class ContactFileSavePattern
    {
        #region Public Members

        /// <summary>
        /// Executed with a null parameter after the Selected event, and only when Apply passes the
        /// folder check.
        /// </summary>
        public static readonly DependencyProperty SelectedCommandProperty =
            DependencyProperty.Register("SelectedCommand", typeof(ICommand),
                typeof(ContactFileSavePattern), new PropertyMetadata(null));

        /// <summary>
        /// Bubbling, so ancestors of the control can handle a confirmed choice without a direct
        /// reference to it.
        /// </summary>
        public static readonly RoutedEvent SelectedEvent = EventManager.RegisterRoutedEvent("Selected",
            RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ContactFileSavePattern));

        /// <summary>
        /// Apply and Cancel both set this to false, and nothing here sets it to true, so the host
        /// opens the popup by setting or binding it.
        /// </summary>
        public static readonly DependencyProperty IsOpenProperty =
            DependencyProperty.Register("IsOpen", typeof(bool), typeof(ContactFileSavePattern), new PropertyMetadata(false));

        public static readonly DependencyProperty SelectedPathProperty =
            DependencyProperty.Register("SelectedPath", typeof(string),
                typeof(ContactFileSavePattern), new PropertyMetadata(null));


        /// <summary>
        /// Defaults to true; when false, Apply skips the folder check and can confirm with an empty
        /// SelectedPath.
        /// </summary>
        public static readonly DependencyProperty ShowDirectoryPickerProperty =
            DependencyProperty.Register("ShowDirectoryPicker", typeof(bool), typeof(ContactFileSavePattern),
                new PropertyMetadata(true));

        public static readonly DependencyProperty SelectedPatternProperty =
            DependencyProperty.Register("SelectedPattern", typeof(string),
                typeof(ContactFileSavePattern), new PropertyMetadata(null));

        public static readonly DependencyProperty SelectedSaveTypeProperty =
            DependencyProperty.Register("SelectedSaveType", typeof(FileSaveType),
                typeof(ContactFileSavePattern), new PropertyMetadata(default(FileSaveType)));

        public bool IsOpen
        {
            get => (bool) GetValue(IsOpenProperty);
            set => SetValue(IsOpenProperty, value);
        }

        public bool ShowDirectoryPicker
        {
            get => (bool) GetValue(ShowDirectoryPickerProperty);
            set => SetValue(ShowDirectoryPickerProperty, value);
        }

        /// <summary>
        /// The border reset in the setter runs only when the CLR property is assigned, as the
        /// folder dialog handler does; a WPF binding writes through SetValue directly and skips it.
        /// </summary>
        public string SelectedPath
        {
            get => (string) GetValue(SelectedPathProperty);
            set
            {
                SetValue(SelectedPathProperty, value);
                // Undoes the 2-unit highlight that a failed Apply puts on the folder box once a
                // non-blank path arrives; a blank value leaves the border as it is.
                if (!string.IsNullOrWhiteSpace(value))
                {
                    SelectFolderTextBox.BorderThickness = new Thickness(0);
                }
            }
        }

        /// <summary>
        /// Stores any string, but moves the combo selection only for a value that is one of its
        /// items; null or an unknown string keeps the current selection, so the property and the
        /// combo can then differ.
        /// </summary>
        public string SelectedPattern
        {
            get => (string) GetValue(SelectedPatternProperty);
            set
            {
                SetValue(SelectedPatternProperty, value);
                if (value == null)
                {
                    return;
                }

                if (CustomFileNamePatternSelector.Items.Contains(value))
                {
                    CustomFileNamePatternSelector.SelectedValue = value;
                }
            }
        }

        public FileSaveType SelectedSaveType
        {
            get => (FileSaveType) GetValue(SelectedSaveTypeProperty);
            set => SetValue(SelectedSaveTypeProperty, value);
        }

        public event RoutedEventHandler Selected
        {
            add => AddHandler(SelectedEvent, value);
            remove => RemoveHandler(SelectedEvent, value);
        }

        public ICommand SelectedCommand
        {
            get => (ICommand) GetValue(SelectedCommandProperty);
            set => SetValue(SelectedCommandProperty, value);
        }
        #endregion

        public ContactFileSavePattern()
        {
            this.InitializeComponent();

            // The three entries are fetched by key and added in code, and SelectedIndex 0 makes
            // the combo start on the first entry instead of an empty selection.
            ResourceLoader resourceLoader = ResourceLoader.GetForCurrentView("ContactFileSavePattern");
            this.CustomFileNamePatternSelector.Items.Add(resourceLoader.GetString("UserName"));
            this.CustomFileNamePatternSelector.Items.Add(resourceLoader.GetString("Phone"));
            this.CustomFileNamePatternSelector.Items.Add(resourceLoader.GetString("Email"));

            this.CustomFileNamePatternSelector.SelectedIndex = 0;
        }

        private void UseDefaultFileNameToggleButton_OnClick(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Runs on both check and uncheck clicks; comparing with false lets a null IsChecked
        /// continue as if checked.
        /// </summary>
        private void CustomFileNameToggleButton_OnClick(object sender, RoutedEventArgs e)
        {
            if (((RadioButton) sender).IsChecked == false)
            {
                return;
            }

            // Restores the previously chosen pattern when it is still one of the items, otherwise
            // falls back to the first item.
            if (SelectedPattern != null && CustomFileNamePatternSelector.Items.Contains(SelectedPattern))
            {
                CustomFileNamePatternSelector.SelectedValue = SelectedPattern;
                return;
            }

            CustomFileNamePatternSelector.SelectedIndex = 0;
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
            // With the picker shown, a null, empty or whitespace path thickens the folder box
            // border to 2 and keeps the popup open, with no event and no command.
            if (ShowDirectoryPicker && string.IsNullOrWhiteSpace(SelectedPath))
            {
                SelectFolderTextBox.BorderThickness = new Thickness(2);
                return;
            }

            // The popup is closed before listeners run, so handlers of Selected already see IsOpen
            // as false.
            IsOpen = false;
            var args = new RoutedEventArgs(SelectedEvent);
            RaiseEvent(args);
            SelectedCommand?.Execute(null);
        }

        private void OpenFolderBrowseDialog_Click(object sender, MouseButtonEventArgs e)
        {
            // RootFolder is the Personal special folder; a canceled dialog leaves SelectedPath
            // unchanged.
            var folderBrowseDialog = new FolderBrowseDialog
            {
                RootFolder = Environment.SpecialFolder.Personal
            };
            if (folderBrowseDialog.ShowDialog(Application.Current.MainWindow, false))
            {
                // Assigning through the property rather than SetValue also clears any validation
                // border.
                SelectedPath = folderBrowseDialog.SelectedPath;
            }
        }

        private void ContactFileSavePattern_OnKeyDown(object sender, KeyEventArgs e)
        {
            // Escape behaves like Cancel: it closes without raising Selected or running the
            // command.
            if (e.Key == Key.Escape)
            {
                CancelButton_OnClick(sender, e);
            }
        }
    }
}
