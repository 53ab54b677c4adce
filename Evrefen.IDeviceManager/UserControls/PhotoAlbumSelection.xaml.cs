/*
 * A two-step album picker: a yes/no panel comes first, and Yes reveals a grid whose combo box
 * offers AlbumNames for choosing AlbumName. Apply, by button or Return, closes the control, then
 * raises the bubbling Selected routed event and then runs SelectedCommand. Cancel or Escape only
 * closes it. Closing clears IsOpen, re-enables the yes/no panel and collapses the picker grid, so
 * the control is back at its first step. IsOpen is only ever set to false in this code.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Input;
using System.Windows.Threading;

namespace Evrefen.iDeviceManager.UserControls
{
    /// <summary>
    /// Interaction logic for PhotoAlbumSelection.xaml
    /// </summary>
    public partial class PhotoAlbumSelection : UserControl
    {
        #region DependencyProperty's

        /// <summary>
        /// Run with a null parameter after Selected is raised; when no command is bound, the call
        /// is skipped.
        /// </summary>
        public static readonly DependencyProperty SelectedCommandProperty =
            DependencyProperty.Register(nameof(SelectedCommand), typeof(ICommand),
                typeof(PhotoAlbumSelection), new PropertyMetadata(null));

        #endregion

        #region RoutedEvent's

        public static readonly RoutedEvent SelectedEvent = EventManager.RegisterRoutedEvent("Selected", RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(PhotoAlbumSelection));
        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register(
            "IsOpen", typeof(bool), typeof(PhotoAlbumSelection), new PropertyMetadata(default(bool)));
        public static readonly DependencyProperty AlbumNameProperty = DependencyProperty.Register(
            "AlbumName", typeof(string), typeof(PhotoAlbumSelection), new PropertyMetadata(default(string)));
        /// <summary>
        /// A reference-type default in metadata is one object shared by every instance of the
        /// control.
        /// </summary>
        public static readonly DependencyProperty AlbumNamesProperty = DependencyProperty.Register(
            "AlbumNames", typeof(ObservableCollection<string>), typeof(PhotoAlbumSelection), new PropertyMetadata(new ObservableCollection<string>()));

        public bool IsOpen
        {
            get => (bool)GetValue(IsOpenProperty);
            set => SetValue(IsOpenProperty, value);
        }
        public string AlbumName
        {
            get => (string)GetValue(AlbumNameProperty);
            set => SetValue(AlbumNameProperty, value);
        }

        public ObservableCollection<string> AlbumNames
        {
            get => (ObservableCollection<string>)GetValue(AlbumNamesProperty);
            set => SetValue(AlbumNamesProperty, value);
        }


        public event RoutedEventHandler Selected
        {
            add { AddHandler(SelectedEvent, value); }
            remove { RemoveHandler(SelectedEvent, value); }
        }

        public ICommand SelectedCommand
        {
            get => (ICommand)GetValue(SelectedCommandProperty);
            set => SetValue(SelectedCommandProperty, value);
        }

        #endregion



        public PhotoAlbumSelection()
        {
            // Gives each control its own list instead of the shared metadata default, before the
            // XAML is loaded.
            AlbumNames = new ObservableCollection<string>();

            InitializeComponent();
        }

        private void ApplyButton_OnClick(object sender, RoutedEventArgs e)
        {
            RaiseApplyEvent();
        }

        private void CancelButton_OnClick(object sender, RoutedEventArgs e)
        {
            ResetControl();
        }

        private void RaiseApplyEvent()
        {
            // Resetting first means IsOpen is already false when Selected handlers and the command
            // run.
            ResetControl();
            var newEventArgs = new RoutedEventArgs(SelectedEvent);
            RaiseEvent(newEventArgs);

            SelectedCommand?.Execute(null);
        }

        /// <summary>
        /// Only Return and Escape act; every other key leaves the control unchanged.
        /// </summary>
        private void PhotoAlbumSelection_OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                RaiseApplyEvent();
            }
            else
            {
                if (e.Key == Key.Escape)
                {
                    ResetControl();
                }
            }
        }

        private void YesButton_OnClick(object sender, RoutedEventArgs e)
        {
            AlbumSelectionGrid.Visibility = Visibility.Visible;
            // Disabling the yes/no panel keeps a second Yes click from starting another timer
            // until ResetControl re-enables it.
            YesNoButtonPanel.IsEnabled = false;

            var tmr = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
            // The timer stops on its first tick, so focus moves to the combo box once, one second
            // after Yes.
            tmr.Tick += (o, args) =>
            {
                tmr.Stop();
                AlbumNamesComboBox.Focus();
            };
            tmr.Start();
        }

        private void ResetControl()
        {
            // AlbumName is not cleared here, so the chosen name is still readable by Selected
            // handlers and the command.
            IsOpen = false;
            YesNoButtonPanel.IsEnabled = true;
            AlbumSelectionGrid.Visibility = Visibility.Collapsed;
        }
    }
}
