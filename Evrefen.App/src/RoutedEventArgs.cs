using System.Windows;

namespace Evrefen.App
{
    /// <summary>
    /// A <see cref="RoutedEventArgs"/> that carries a value.
    /// </summary>
    public class RoutedEventArgs<T> : RoutedEventArgs
    {
        public T Value { get; }

        public RoutedEventArgs(RoutedEvent routedEvent, T value) : base(routedEvent)
        {
            Value = value;
        }
    }
}
