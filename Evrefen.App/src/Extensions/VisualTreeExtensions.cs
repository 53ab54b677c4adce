using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Evrefen.App.Extensions
{
    /// <summary>
    /// Walks the WPF visual tree below an element.
    /// </summary>
    public static class VisualTreeExtensions
    {
        /// <summary>
        /// The first descendant of type <typeparamref name="T"/> (depth first), or null.
        /// </summary>
        public static T FindVisualChild<T>(this DependencyObject parent) where T : DependencyObject
        {
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                var found = child as T ?? child.FindVisualChild<T>();
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>
        /// The direct visual children of type <typeparamref name="T"/>.
        /// </summary>
        public static IEnumerable<T> GetVisualChildren<T>(this DependencyObject parent) where T : DependencyObject
        {
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                if (VisualTreeHelper.GetChild(parent, i) is T child) yield return child;
            }
        }
    }
}
