/*
 * Implements a clickable star rating in which each FontAwesome child stores its rating number in
 * Tag. Clicking a star copies that number into SelectedStars, fills every star whose Tag is at
 * most that number and outlines the rest. Only after that does it raise Click and run ClickCommand
 * with the new count.
 */
using FontAwesome.WPF;
using System;
using System.Windows;
using System.Windows.Input;
using UserControl = System.Windows.Controls.UserControl;

namespace Evrefen.iDeviceManager.UserControls
{
    public partial class Stars
    {
        #region Fields

        /// <summary>
        /// A byte holds the rating; the default 0 is stored until the first click.
        /// </summary>
        public static readonly DependencyProperty SelectedStarsProperty = DependencyProperty.Register(nameof(SelectedStars), typeof(byte), typeof(Stars), new PropertyMetadata((byte)0));
        public static readonly DependencyProperty StarSizeProperty = DependencyProperty.Register(nameof(StarSize), typeof(double), typeof(Stars), new PropertyMetadata(64d));
        public static readonly DependencyProperty StarCursorProperty = DependencyProperty.Register(nameof(StarCursor), typeof(Cursor), typeof(Stars), new PropertyMetadata(Cursors.Arrow));
        public static readonly RoutedEvent ClickEvent = EventManager.RegisterRoutedEvent(nameof(Click), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Stars));
        public static DependencyProperty ClickCommandProperty = DependencyProperty.Register(nameof(ClickCommand), typeof(ICommand), typeof(Stars));

        #endregion

        #region Properties

        public double StarSize
        {
            get => (double)GetValue(StarSizeProperty);
            set => SetValue(StarSizeProperty, value);
        }

        public byte SelectedStars
        {
            get => (byte)GetValue(SelectedStarsProperty);
            set => SetValue(SelectedStarsProperty, value);
        }

        public Cursor StarCursor
        {
            get => (Cursor)GetValue(StarCursorProperty);
            set => SetValue(StarCursorProperty, value);
        }

        #region RoutedEvents

        // Provide CLR accessors for the event
        public event RoutedEventHandler Click
        {
            add { AddHandler(ClickEvent, value); }
            remove { RemoveHandler(ClickEvent, value); }
        }

        #endregion

        /// <summary>
        /// Gets or sets an System.Windows.Input.ICommand to invoke when a stars is clicked (up)
        /// </summary>
        public ICommand ClickCommand
        {
            get => (ICommand)GetValue(ClickCommandProperty);
            set => SetValue(ClickCommandProperty, value);
        }

        #endregion

        public Stars()
        {
            StarSize = 64d;
            InitializeComponent();
        }

        #region Methods

        private void RaiseClickEvent()
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(ClickEvent);
            RaiseEvent(newEventArgs);
            // The command receives the rating as a boxed byte, after Click handlers have already
            // run.
            this.ClickCommand?.Execute(this.SelectedStars);
        }

        #endregion

        #region Events

        private void Icon_OnMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            FontAwesome.WPF.FontAwesome fontAwesome = (FontAwesome.WPF.FontAwesome)sender;
            // Convert.ToByte accepts a numeric or numeric-string Tag such as "3" and throws for
            // text or values outside 0 to 255.
            this.SelectedStars = Convert.ToByte(fontAwesome.Tag);

            // Only FontAwesome children are restyled; any other child is skipped.
            foreach (UIElement child in Children)
            {
                if (child is FontAwesome.WPF.FontAwesome star)
                {
                    byte starValue = Convert.ToByte(star.Tag);
                    // For example, clicking the star tagged 3 fills stars 1 to 3 and outlines
                    // stars 4 and 5.
                    star.Icon = starValue <= this.SelectedStars ? FontAwesomeIcon.Star : FontAwesomeIcon.StarOutline;
                }
            }

            // Raised last, so listeners already see the updated SelectedStars and icons.
            RaiseClickEvent();
        }

        #endregion
    }
}
