/*
 * A WPF user control that checks a license key as it is typed. Key presses insert dashes between
 * five-character blocks. Each text change trims the input, checks its length and a fixed pattern,
 * then asks an IProgramLicense to validate it. The result sets the ShowIsValid and ShowIsInvalid
 * flags and is reported as a bubbling routed event and through an optional bound command. The
 * license service comes from the shared Unity container in the constructor, so that container must
 * be set up before the control is created.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using Evrefen.App;
using Evrefen.Lic;
using Evrefen.iDeviceManager.MVVM;
using Unity;

namespace Evrefen.iDeviceManager.UserControls
{
    public partial class LicenseKey
    {
        public static readonly DependencyProperty LicenseProperty = DependencyProperty.Register("License", typeof(string), typeof(LicenseKey), new PropertyMetadata(null));
        public static readonly DependencyProperty ShowIsValidProperty = DependencyProperty.Register("ShowIsValid", typeof(bool), typeof(LicenseKey), new PropertyMetadata(true));
        public static readonly DependencyProperty ShowIsInvalidProperty = DependencyProperty.Register("ShowIsInvalid", typeof(bool), typeof(LicenseKey), new PropertyMetadata(true));
        public static readonly RoutedEvent LicenseKeyValidatedEvent = EventManager.RegisterRoutedEvent("LicenseKeyValidated", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(LicenseKey));
        public static readonly RoutedEvent LicenseKeyInvalidEvent = EventManager.RegisterRoutedEvent("LicenseKeyInvalid", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(LicenseKey));
        public static DependencyProperty LicenseKeyValidatedCommandProperty = DependencyProperty.Register("LicenseKeyValidatedCommand", typeof(ICommand), typeof(LicenseKey), new PropertyMetadata(null));
        public static DependencyProperty LicenseKeyInvalidCommandProperty = DependencyProperty.Register("LicenseKeyInvalidCommand", typeof(ICommand), typeof(LicenseKey), new PropertyMetadata(null));

        /// <summary>
        /// Matches five groups of five digits or uppercase letters joined by single dashes, 29
        /// characters in all. No case-insensitive option is set, so lowercase input never matches.
        /// </summary>
        private readonly Regex _licenseFormatRegEx = new Regex(@"^([0-9A-Z]{5}[\-]{1}[0-9A-Z]{5}[\-]{1}[0-9A-Z]{5}[\-]{1}[0-9A-Z]{5}[\-]{1}[0-9A-Z]{5})$", RegexOptions.Singleline);

        private readonly IProgramLicense _programLicense;      

        public string License
        {
            get { return (string)GetValue(LicenseProperty); }
            set { SetValue(LicenseProperty, value); }
        }

        public bool ShowIsValid
        {
            get { return (bool)GetValue(ShowIsValidProperty); }
            set { SetValue(ShowIsValidProperty, value); }
        }

        public bool ShowIsInvalid
        {
            get { return (bool)GetValue(ShowIsInvalidProperty); }
            set { SetValue(ShowIsInvalidProperty, value); }
        }       

        public event RoutedEventHandler LicenseKeyValidated
        {
            add { AddHandler(LicenseKeyValidatedEvent, value); }
            remove { RemoveHandler(LicenseKeyValidatedEvent, value); }
        }

        public event RoutedEventHandler LicenseKeyInvalid
        {
            add { AddHandler(LicenseKeyInvalidEvent, value); }
            remove { RemoveHandler(LicenseKeyInvalidEvent, value); }
        }

        public ICommand LicenseKeyValidatedCommand
        {
            get { return (ICommand)GetValue(LicenseKeyValidatedCommandProperty); }
            set { SetValue(LicenseKeyValidatedCommandProperty, value); }
        }

        public ICommand LicenseKeyInvalidCommand
        {
            get { return (ICommand)GetValue(LicenseKeyInvalidCommandProperty); }
            set { SetValue(LicenseKeyInvalidCommandProperty, value); }
        }

        public LicenseKey()
        {
            InitializeComponent();
            // Resolved once per control instance. The same service then validates every
            // well-formed key typed into it.
            _programLicense = ViewModelLocator.UnityContainer.Resolve<IProgramLicense>();
            // Both flags start false, so neither indicator shows until the text changes.
            ShowIsValid = false;
            ShowIsInvalid = false;
            LicenseTextBox.TextChanged += LicenseKeyTextBox_TextChanged;
            LicenseTextBox.PreviewKeyDown += LicenseTextBox_PreviewKeyDown;
        }

        private void LicenseTextBox_OnLoaded(object sender, RoutedEventArgs e)
        {
            LicenseTextBox.Focus();
        }       

        private void RaiseIsValidLicenseKeyEvent(string licenseKey)
        {
            RoutedEventArgs<string> routedEventArgs = new RoutedEventArgs<string>(LicenseKeyValidatedEvent, licenseKey);
			RaiseEvent(routedEventArgs);
            // The valid path passes the key both in the event args and as the command parameter.
            // The invalid path below passes neither.
            LicenseKeyValidatedCommand?.Execute(licenseKey);
        }

        private void RaiseIsInvalidLicenseKeyEvent()
        {
            var routedEventArgs = new RoutedEventArgs(LicenseKeyInvalidEvent);
            RaiseEvent(routedEventArgs);
            LicenseKeyInvalidCommand?.Execute(null);
        }

        private void LicenseTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Backspace is skipped so that deleting a dash does not bring it straight back. A box
            // already at its maximum length gets no more dashes.
            if (e.Key == Key.Back || LicenseTextBox.Text.Length == LicenseTextBox.MaxLength)
                return;

            // This runs before the typed character is inserted. For example, "ABCDE-FGHIJ" splits
            // into two blocks and the last one has length 5, so "-" is appended and the next
            // character lands after it. Requiring fewer than 5 blocks keeps a dash from following
            // the final block. A typed minus skips this step, so the user's own dash becomes the
            // separator.
            String[] lblocks = LicenseTextBox.Text.Split('-');
            if (e.Key != Key.OemMinus)
                if (lblocks[lblocks.Length - 1].Length == 5 && lblocks.Length < 5)
                {
                    LicenseTextBox.Text += "-";
                    // Moves the caret to the end so the pending character follows the new dash.
                    // Setting Text here also raises TextChanged.
                    LicenseTextBox.SelectionStart = LicenseTextBox.Text.Length;
                }
        }

        private void LicenseKeyTextBox_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            var licenseKey = LicenseTextBox.Text.Trim();

            // Text shorter than 29 characters, the exact length of a well-formed key, hides both
            // indicators instead of marking the key invalid. It still raises the invalid event and
            // command, so listeners treat a partial key as not valid.
            if (licenseKey.Length < 29)
            {
                ShowIsValid = false;
                ShowIsInvalid = false;
                RaiseIsInvalidLicenseKeyEvent();
                return;
            }

            // The pattern check comes first, so Validate only ever receives well-formed
            // 29-character keys.
            if(_licenseFormatRegEx.IsMatch(licenseKey))
            {
                if (_programLicense.Validate(licenseKey))
                {
                    ShowIsValid = true;
                    ShowIsInvalid = false;
                    RaiseIsValidLicenseKeyEvent(licenseKey);
                    return;
                }
                
                ShowIsValid = false;
                ShowIsInvalid = true;
                RaiseIsInvalidLicenseKeyEvent();
                return;
            }

            // Reached for trimmed text of 29 or more characters that fails the pattern, such as
            // lowercase letters or misplaced dashes.
            ShowIsValid = false;
            ShowIsInvalid = true;
            RaiseIsInvalidLicenseKeyEvent();
        }
    }
}
