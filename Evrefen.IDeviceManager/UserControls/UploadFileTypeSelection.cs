using System.Windows;
using System.Windows.Controls;

namespace Evrefen.iDeviceManager.UserControls
{
    /// <summary>
    /// The file type choice of the upload page: shown while IsOpen is true; raises Apply or Cancel.
    /// </summary>
    public class UploadFileTypeSelection : UserControl
    {
        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register(nameof(IsOpen), typeof(bool), typeof(UploadFileTypeSelection),
            new PropertyMetadata(false, (d, e) => ((UIElement)d).Visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed));

        /// <summary>
        /// Bubbling, so a parent element can handle Apply and Cancel.
        /// </summary>
        public static readonly RoutedEvent ApplyEvent = EventManager.RegisterRoutedEvent(nameof(Apply), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UploadFileTypeSelection));

        public static readonly RoutedEvent CancelEvent = EventManager.RegisterRoutedEvent(nameof(Cancel), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UploadFileTypeSelection));

        public UploadFileTypeSelection()
        {
            // Matches the default IsOpen of false; the property callback runs only on a change, so
            // the control would otherwise start visible.
            Visibility = Visibility.Collapsed;
            var apply = new Button { Content = "Apply", Margin = new Thickness(0, 0, 8, 0) };
            // Neither button resets IsOpen; whoever handles Apply or Cancel has to close the
            // control.
            apply.Click += (s, e) => RaiseEvent(new RoutedEventArgs(ApplyEvent));
            var cancel = new Button { Content = "Cancel" };
            cancel.Click += (s, e) => RaiseEvent(new RoutedEventArgs(CancelEvent));
            Content = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Children = { apply, cancel } };
        }

        public bool IsOpen
        {
            get => (bool)GetValue(IsOpenProperty);
            set => SetValue(IsOpenProperty, value);
        }

        public event RoutedEventHandler Apply
        {
            add => AddHandler(ApplyEvent, value);
            remove => RemoveHandler(ApplyEvent, value);
        }

        public event RoutedEventHandler Cancel
        {
            add => AddHandler(CancelEvent, value);
            remove => RemoveHandler(CancelEvent, value);
        }
    }
}
