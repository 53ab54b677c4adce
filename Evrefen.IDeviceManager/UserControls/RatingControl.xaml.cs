using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Threading;
using Evrefen.Diagnostics;
using Evrefen.iDeviceManager.Models;
using Evrefen.iDeviceManager.MVVM;
using Unity;

namespace Evrefen.iDeviceManager.UserControls
{
    /// <summary>
    /// Interaction logic for RatingControl.xaml
    /// </summary>
    public partial class RatingControl : IComponentConnector
    {
        #region DEPENDENCY PROPERTIES

        public static readonly DependencyProperty ReviewTitleProperty =
             DependencyProperty.Register("ReviewTitle", typeof(string), typeof(RatingControl));
        /// <summary>
        /// Gets or sets the value of the app rating control's ReviewTitle property.
        /// </summary>
        public string ReviewTitle
        {
            get => (string)GetValue(ReviewTitleProperty);
            set => SetValue(ReviewTitleProperty, value);
        }

        public static readonly DependencyProperty ThankYouMessageProperty =
             DependencyProperty.Register("ThankYouMessage", typeof(string), typeof(RatingControl));
        /// <summary>
        /// Gets or sets the value of the app rating control's ThankYouMessage property.
        /// </summary>
        public string ThankYouMessage
        {
            get => (string)GetValue(ThankYouMessageProperty);
            set => SetValue(ThankYouMessageProperty, value);
        }

        /// <summary>
        /// A byte that defaults to 0. The same value is handed to StarsClick handlers and
        /// StarsClickCommand.
        /// </summary>
        public static readonly DependencyProperty RatingProperty =
             DependencyProperty.Register("Rating", typeof(byte), typeof(RatingControl), new PropertyMetadata((byte)0));
        /// <summary>
        /// Gets or sets the value of the app rating control's Rating property.
        /// </summary>
        public byte Rating
        {
            get => (byte)GetValue(RatingProperty);
            set => SetValue(RatingProperty, value);
        }

        public static readonly DependencyProperty PublisherProperty =
             DependencyProperty.Register("Publisher", typeof(string), typeof(RatingControl));
        /// <summary>
        /// Gets or sets the value of the app rating control's Publisher property.
        /// </summary>
        public string Publisher
        {
            get => (string)GetValue(PublisherProperty);
            set => SetValue(PublisherProperty, value);
        }

        public static readonly DependencyProperty PublisherTitleProperty =
             DependencyProperty.Register("PublisherTitle", typeof(string), typeof(RatingControl));
        /// <summary>
        /// Gets or sets the value of the app rating control's PublisherTitle property.
        /// </summary>
        public string PublisherTitle
        {
            get => (string)GetValue(PublisherTitleProperty);
            set => SetValue(PublisherTitleProperty, value);
        }

        public static readonly DependencyProperty CityProperty =
             DependencyProperty.Register("City", typeof(string), typeof(RatingControl));
        /// <summary>
        /// Gets or sets the value of the app rating control's City property.
        /// </summary>
        public string City
        {
            get => (string)GetValue(CityProperty);
            set => SetValue(CityProperty, value);
        }

        public static readonly DependencyProperty CityTitleProperty =
             DependencyProperty.Register("CityTitle", typeof(string), typeof(RatingControl));
        /// <summary>
        /// Gets or sets the value of the app rating control's CityTitle property.
        /// </summary>
        public string CityTitle
        {
            get => (string)GetValue(CityTitleProperty);
            set => SetValue(CityTitleProperty, value);
        }

        public static readonly DependencyProperty ReviewProperty =
            DependencyProperty.Register("Review", typeof(string), typeof(RatingControl));
        /// <summary>
        /// Gets or sets the value of the app rating control's Review property.
        /// </summary>
        public string Review
        {
            get => (string)GetValue(ReviewProperty);
            set => SetValue(ReviewProperty, value);
        }

        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(RatingControl));

        /// <summary>
        /// Gets or sets the value of the Title property.
        /// </summary>
        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public static readonly DependencyProperty IsModalProperty =
            DependencyProperty.Register("IsModal", typeof(bool), typeof(RatingControl), new PropertyMetadata(true));
        /// <summary>
        /// Gets or sets the value of the app rating control's IsModal property.
        /// </summary>
        public bool IsModal
        {
            get => (bool)GetValue(IsModalProperty);
            set => SetValue(IsModalProperty, value);
        }

        public static readonly DependencyProperty IsOpenProperty =
            DependencyProperty.Register("IsOpen", typeof(bool), typeof(RatingControl), new PropertyMetadata(false));

        /// <summary>
        /// OpenEvent is raised from this CLR setter on every assignment, even when the value is
        /// unchanged. Bindings, styles and direct SetValue calls bypass the wrapper, so they change
        /// IsOpen without raising OpenEvent.
        /// </summary>
        public bool IsOpen
        {
            get => (bool)GetValue(IsOpenProperty);
            set
            {
                SetValue(IsOpenProperty, value);

                var args = new Evrefen.App.RoutedEventArgs<bool>(OpenEvent, value);
                RaiseEvent(args);
            }
        }

        public static readonly DependencyProperty IsRatingVisibleProperty =
             DependencyProperty.Register("IsRatingVisible", typeof(bool), typeof(RatingControl), new PropertyMetadata(false));
        /// <summary>
        /// Gets or sets the value of the app rating control's IsRatingVisible property.
        /// </summary>
        public bool IsRatingVisible
        {
            get => (bool)GetValue(IsRatingVisibleProperty);
            set => SetValue(IsRatingVisibleProperty, value);
        }

        public static readonly DependencyProperty AcceptButtonTextProperty =
             DependencyProperty.Register("AcceptButtonText", typeof(string), typeof(RatingControl));
        /// <summary>
        /// Gets or sets the value of the app rating control's AcceptButtonText property.
        /// </summary>
        public string AcceptButtonText
        {
            get => (string)GetValue(AcceptButtonTextProperty);
            set => SetValue(AcceptButtonTextProperty, value);
        }

        public static readonly DependencyProperty CancelButtonTextProperty =
             DependencyProperty.Register("CancelButtonText", typeof(string), typeof(RatingControl));
        /// <summary>
        /// Gets or sets the value of the app rating control's CancelButtonText property.
        /// </summary>
        public string CancelButtonText
        {
            get => (string)GetValue(CancelButtonTextProperty);
            set => SetValue(CancelButtonTextProperty, value);
        }

        #endregion DEPENDENCY PROPERTIES

        #region ROUTED EVENTS
        /// <summary>
        /// Bubbles, so a parent can handle it. Handlers receive a
        /// Evrefen.App.RoutedEventArgs&lt;RatingModel&gt; through the plain RoutedEventHandler
        /// signature and must cast it to read the model.
        /// </summary>
        public static readonly RoutedEvent RatingClickedEvent =
             EventManager.RegisterRoutedEvent("RatingClicked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(RatingControl));

        /// <summary>
        /// Raises when user clicks the Rate button.
        /// </summary>
        public event RoutedEventHandler RatingClicked
        {
            add { AddHandler(RatingClickedEvent, value); }
            remove { RemoveHandler(RatingClickedEvent, value); }
        }

        public static readonly RoutedEvent CancelClickedEvent =
             EventManager.RegisterRoutedEvent("CancelClicked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(RatingControl));

        /// <summary>
        /// Raises when user clicks the Cancel button.
        /// </summary>
        public event RoutedEventHandler CancelClicked
        {
            add { AddHandler(CancelClickedEvent, value); }
            remove { RemoveHandler(CancelClickedEvent, value); }
        }

        public static readonly RoutedEvent StarsClickEvent =
            EventManager.RegisterRoutedEvent("StarsClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(RatingControl));

        /// <summary>
        /// Raised when the rating stars are clicked.
        /// </summary>
        public event RoutedEventHandler StarsClick
        {
            add => AddHandler(StarsClickEvent, value);
            remove => RemoveHandler(StarsClickEvent, value);
        }

        /// <summary>
        /// Routed event of Open property.
        /// </summary>
        public static readonly RoutedEvent OpenEvent =
            EventManager.RegisterRoutedEvent("Open", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(RatingControl));

        #endregion ROUTED EVENTS

        #region COMMANDS
        /// <summary>
        /// The commands are optional. A null command is skipped, and the routed event is still
        /// raised.
        /// </summary>
        public static DependencyProperty RatingClickCommandProperty =
            DependencyProperty.Register("RatingClickCommand", typeof(ICommand), typeof(RatingControl), new PropertyMetadata(null));
        public ICommand RatingClickCommand
        {
            get => (ICommand)GetValue(RatingClickCommandProperty);
            set => SetValue(RatingClickCommandProperty, value);
        }

        public static DependencyProperty CancelClickCommandProperty =
            DependencyProperty.Register("CancelClickCommand", typeof(ICommand), typeof(RatingControl), new PropertyMetadata(null));
        public ICommand CancelClickCommand
        {
            get => (ICommand)GetValue(CancelClickCommandProperty);
            set => SetValue(CancelClickCommandProperty, value);
        }

        public static DependencyProperty StarsClickCommandProperty =
            DependencyProperty.Register("StarsClickCommand", typeof(ICommand), typeof(RatingControl), new PropertyMetadata(null));
        public ICommand StarsClickCommand
        {
            get => (ICommand)GetValue(StarsClickCommandProperty);
            set => SetValue(StarsClickCommandProperty, value);
        }
        #endregion COMMANDS

        #region CONSTRUCTOR
        public RatingControl()
        {
            InitializeComponent();

            // Accept stays disabled until TextBoxBase_OnTextChanged finds all three fields long
            // enough.
            AcceptButton.IsEnabled = false;
            // The Tag of both panels holds a bool: false before submission, true while the
            // thank-you state shows.
            ContentPanel.Tag = false;
            ThankYouPanel.Tag = false;

            // The name field and Publisher both start as the current Windows account name.
            var userName = Environment.UserName;
            UserNameTextBox.Text = userName;
            Publisher = userName;
        }

        #endregion CONSTRUCTOR

        #region PRIVATE METHODS
        /// <summary>
        /// The routed event goes out before the command, and both receive the current Rating.
        /// </summary>
        void RaiseStarsClickEvent()
        {
            var args = new Evrefen.App.RoutedEventArgs<byte>(RatingControl.StarsClickEvent, Rating);
            RaiseEvent(args);

            StarsClickCommand?.Execute(Rating);
        }

        /// <summary>
        /// Builds one RatingModel and passes that same instance first to event handlers and then to
        /// RatingClickCommand, so a change made by a handler is seen by the command. Text fields
        /// are trimmed and null stays null; for example, "  ab  " becomes "ab".
        /// </summary>
        private void RaiseRatingClickEvent()
        {
            var ratingModel = new RatingModel
            {
                Rating = Rating,
                Review = Review?.Trim(),
                Publisher = Publisher?.Trim(),
                City = City?.Trim()
            };


            var eventArgs = new Evrefen.App.RoutedEventArgs<RatingModel>(RatingClickedEvent, ratingModel);
            RaiseEvent(eventArgs);

            RatingClickCommand?.Execute(ratingModel);
        }

        void RaiseCancelClickEvent()
        {
            var args = new RoutedEventArgs(RatingControl.CancelClickedEvent);
            RaiseEvent(args);

            CancelClickCommand?.Execute(null);
        }
        #endregion PRIVATE METHODS

        #region EVENT HANDLERS
        /// <summary>
        /// IsRatingVisible is set only after the star handlers have run. Nothing here sets it back
        /// to false.
        /// </summary>
        void Stars_OnClick(object sender, RoutedEventArgs e)
        {
            RaiseStarsClickEvent();
            IsRatingVisible = true;
        }

        void Accept_OnClick(object sender, RoutedEventArgs e)
        {
            // Handlers and the command run synchronously, so the control is disabled only while
            // they run.
            IsEnabled = false;

            RaiseRatingClickEvent();

            IsEnabled = true;

            // Switches both panels to the thank-you state.
            ContentPanel.Tag = true;
            ThankYouPanel.Tag = true;

            // Each submission creates a new timer. After 4 seconds it closes the control and
            // returns both panels to the initial state, and it stops itself so it fires only once.
            var timer = new DispatcherTimer {Interval = TimeSpan.FromSeconds(4)};

            timer.Tick += (o, args) =>
            {
                IsOpen = false;
                timer.IsEnabled = false;
                timer.Stop();
                ContentPanel.Tag = false;
                ThankYouPanel.Tag = false;
            };

            timer.Start();
        }

        void Cancel_OnClick(object sender, RoutedEventArgs e)
        {
            // The event and command run before closing, so handlers still see IsOpen as true.
            RaiseCancelClickEvent();
            IsOpen = false;
        }

        /// <summary>
        /// Minimum lengths are 20 characters for the review and 2 each for city and name. Length
        /// counts whitespace, so only an all-whitespace field fails the blank check. For example,
        /// "a" followed by 19 spaces has length 20 and passes, though the submitted review is
        /// trimmed to "a".
        /// </summary>
        private void TextBoxBase_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            AcceptButton.IsEnabled =
                !string.IsNullOrWhiteSpace(MessageTextBox.Text) && MessageTextBox.Text.Length >= 20 &&
                !string.IsNullOrWhiteSpace(CityTextBox.Text) && CityTextBox.Text.Length >= 2 &&
                !string.IsNullOrWhiteSpace(UserNameTextBox.Text) && UserNameTextBox.Text.Length >= 2;
        }

        #endregion EVENT HANDLERS
    }
}
