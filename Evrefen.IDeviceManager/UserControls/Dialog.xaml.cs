/*
 * Code-behind for a reusable dialog whose look and text are set through dependency properties and
 * whose outcome is reported both as routed events and as commands. Opening and closing go through
 * IsOpen: Show sets it true, Close sets it false, and each assignment through the property raises
 * the Open event carrying the new value. Accepting, from the accept handler or Return when
 * AcceptByEnter is on, raises Accept, runs AcceptCommand with AcceptCommandParameter and then
 * closes; the close handler does the same with Cancel, CancelCommand and CancelCommandParameter.
 * Listeners therefore see the outcome event before the Open event reporting false.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Evrefen.App;

namespace Evrefen.iDeviceManager.UserControls
{
    public partial class Dialog
    {
        #region Public Members

        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(Dialog), null);

        public static readonly DependencyProperty IsModalProperty =
            DependencyProperty.Register("IsModal", typeof(bool), typeof(Dialog),
                new PropertyMetadata(true));

        public static readonly DependencyProperty InnerContentProperty =
            DependencyProperty.Register("InnerContent", typeof(UIElement), typeof(Dialog), null);

        public static readonly DependencyProperty AcceptButtonTextProperty =
            DependencyProperty.Register("AcceptButtonText", typeof(string), typeof(Dialog),
                new UIPropertyMetadata("OK"));

        public static readonly DependencyProperty CancelButtonTextProperty =
            DependencyProperty.Register("CancelButtonText", typeof(string), typeof(Dialog),
                new UIPropertyMetadata("Cancel"));

        public static readonly DependencyProperty IsOpenProperty =
            DependencyProperty.Register("IsOpen", typeof(bool), typeof(Dialog), new PropertyMetadata(false));

        public static readonly DependencyProperty IsOkButtonOnlyProperty =
            DependencyProperty.Register("IsOkButtonOnly", typeof(bool), typeof(Dialog),
                new PropertyMetadata(false));

        /// <summary>
        /// Width and height both default to NaN, the value WPF's Width and Height use for no
        /// explicit size.
        /// </summary>
        public static readonly DependencyProperty DialogWidthProperty =
            DependencyProperty.Register("DialogWidth", typeof(double), typeof(Dialog), new PropertyMetadata(double.NaN));

        public static readonly DependencyProperty DialogHeightProperty =
            DependencyProperty.Register("DialogHeight", typeof(double), typeof(Dialog), new PropertyMetadata(double.NaN));

        /// <summary>
        /// Off by default; when on, the KeyUp handler treats Return as accept.
        /// </summary>
        public static readonly DependencyProperty AcceptByEnterProperty =
            DependencyProperty.Register("AcceptByEnter", typeof(bool), typeof(Dialog), new PropertyMetadata(false));

        public static readonly DependencyProperty AcceptButtonForegroundProperty =
            DependencyProperty.Register("AcceptButtonForeground", typeof(Brush),
                typeof(Dialog), new UIPropertyMetadata(Brushes.Black));

        /// <summary>
        /// The default brush is created once when the type loads, so every dialog without its own
        /// value shares this same light gray instance.
        /// </summary>
        public static readonly DependencyProperty AcceptButtonBackgroundProperty =
            DependencyProperty.Register("AcceptButtonBackground", typeof(Brush),
                typeof(Dialog), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(0xdd, 0xdd, 0xdd))));


        #endregion

        #region Commands and Events

        /// <summary>
        /// Run after the Accept event, with AcceptCommandParameter as its argument and without a
        /// CanExecute check.
        /// </summary>
        public static readonly DependencyProperty AcceptCommandProperty =
            DependencyProperty.Register("AcceptCommand", typeof(ICommand),
                typeof(Dialog), new PropertyMetadata(null));

        public static readonly DependencyProperty CancelCommandProperty =
            DependencyProperty.Register("CancelCommand", typeof(ICommand),
                typeof(Dialog), new PropertyMetadata(null));

        /// <summary>
        /// Accept and Cancel bubble with RoutedEventArgs&lt;object&gt; built from the matching
        /// command parameter, so a handler up the tree gets the same value the command receives.
        /// </summary>
        public static readonly RoutedEvent AcceptEvent = EventManager.RegisterRoutedEvent("Accept",
            RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Dialog));

        public static readonly RoutedEvent CancelEvent = EventManager.RegisterRoutedEvent("Cancel",
            RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Dialog));

        /// <summary>
        /// Raised on each IsOpen assignment made through the CLR property, for opening and closing
        /// alike, with the new value in RoutedEventArgs&lt;bool&gt;.
        /// </summary>
        public static readonly RoutedEvent OpenEvent = EventManager.RegisterRoutedEvent("Open",
            RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Dialog));

        public static readonly DependencyProperty AcceptCommandParameterProperty =
            DependencyProperty.Register("AcceptCommandParameter", typeof(object), typeof(Dialog), new PropertyMetadata(null));

        public static readonly DependencyProperty CancelCommandParameterProperty =
            DependencyProperty.Register("CancelCommandParameter", typeof(object), typeof(Dialog), new PropertyMetadata(null));

        #endregion

        public string Title
        {
            get => (string) GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public bool IsModal
        {
            get => (bool) GetValue(IsModalProperty);
            set => SetValue(IsModalProperty, value);
        }

        public UIElement InnerContent
        {
            get => (UIElement) GetValue(InnerContentProperty);
            set => SetValue(InnerContentProperty, value);
        }

        public string AcceptButtonText
        {
            get => (string) GetValue(AcceptButtonTextProperty);
            set => SetValue(AcceptButtonTextProperty, value);
        }

        public string CancelButtonText
        {
            get => (string) GetValue(CancelButtonTextProperty);
            set => SetValue(CancelButtonTextProperty, value);
        }

        public bool IsOpen
        {
            get => (bool) GetValue(IsOpenProperty);
            // The event is raised even when the value does not change, so Close on a closed dialog
            // still raises Open with false; a binding writing IsOpen through SetValue skips this
            // setter and raises nothing.
            set
            {
                SetValue(IsOpenProperty, value);
                var args = new RoutedEventArgs<bool>(OpenEvent, value);
                RaiseEvent(args);
            }
        }

        public bool IsOkButtonOnly
        {
            get => (bool) GetValue(IsOkButtonOnlyProperty);
            set => SetValue(IsOkButtonOnlyProperty, value);
        }

        public double DialogWidth
        {
            get => (double) GetValue(DialogWidthProperty);
            set => SetValue(DialogWidthProperty, value);
        }

        public bool AcceptByEnter
        {
            get => (bool) GetValue(AcceptByEnterProperty);
            set => SetValue(AcceptByEnterProperty, value);
        }

        public Brush AcceptButtonForeground
        {
            get => (Brush) GetValue(AcceptButtonForegroundProperty);
            set => SetValue(AcceptButtonForegroundProperty, value);
        }

        public Brush AcceptButtonBackground
        {
            get => (Brush) GetValue(AcceptButtonBackgroundProperty);
            set => SetValue(AcceptButtonBackgroundProperty, value);
        }

        public double DialogHeight
        {
            get => (double) GetValue(DialogHeightProperty);
            set => SetValue(DialogHeightProperty, value);
        }

        #region Commands and Events

        public event RoutedEventHandler Accept
        {
            add => AddHandler(AcceptEvent, value);
            remove => RemoveHandler(AcceptEvent, value);
        }

        public ICommand AcceptCommand
        {
            get => (ICommand) GetValue(AcceptCommandProperty);
            set => SetValue(AcceptCommandProperty, value);
        }

        public object AcceptCommandParameter
        {
            get => GetValue(AcceptCommandParameterProperty);
            set => SetValue(AcceptCommandParameterProperty, value);
        }

        public event RoutedEventHandler Cancel
        {
            add => AddHandler(CancelEvent, value);
            remove => RemoveHandler(CancelEvent, value);
        }

        public ICommand CancelCommand
        {
            get => (ICommand) GetValue(CancelCommandProperty);
            set => SetValue(CancelCommandProperty, value);
        }

        public object CancelCommandParameter
        {
            get => GetValue(CancelCommandParameterProperty);
            set => SetValue(CancelCommandParameterProperty, value);
        }

        public event RoutedEventHandler Open
        {
            add => AddHandler(OpenEvent, value);
            remove => RemoveHandler(OpenEvent, value);
        }

        #endregion

        public Dialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The close path counts as a cancel: it raises Cancel and runs CancelCommand before
        /// closing.
        /// </summary>
        private void Dialog_Close(object sender, RoutedEventArgs e)
        {
            RaiseCancelEvent();
        }

        private void Dialog_Accept(object sender, RoutedEventArgs e)
        {
            RaiseAcceptEvent();
        }

        /// <summary>
        /// Order is event, then command, then Close, so handlers and the command run before IsOpen
        /// is cleared and the closing Open event comes last.
        /// </summary>
        private void RaiseAcceptEvent()
        {
            var args = new RoutedEventArgs<object>(AcceptEvent, AcceptCommandParameter);
            RaiseEvent(args);
            // With no command bound, the null-conditional call skips it and the dialog reports
            // through the event alone.
            AcceptCommand?.Execute(AcceptCommandParameter);

            this.Close();
        }

        private void RaiseCancelEvent()
        {
            // Mirrors accept, using the cancel event, command and parameter.
            RoutedEventArgs args = new RoutedEventArgs<object>(CancelEvent, CancelCommandParameter);
            RaiseEvent(args);
            CancelCommand?.Execute(CancelCommandParameter);

            this.Close();
        }

        private void Dialog_OnKeyUp(object sender, KeyEventArgs e)
        {
            // Only Return is handled; with AcceptByEnter off, Return does nothing, and Escape is
            // not handled here.
            if (AcceptByEnter && e.Key == Key.Return)
            {
                this.RaiseAcceptEvent();
            }
        }

        /// <summary>
        /// Opening goes through the IsOpen setter so the Open event is raised with true.
        /// </summary>
        public void Show()
        {
            this.IsOpen = true;
        }

        public void Close()
        {
            this.IsOpen = false;
        }
    }
}
