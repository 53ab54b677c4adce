using System.ComponentModel;
using System.Linq.Expressions;

namespace System.Windows
{
    /// <summary>
    /// Use this to make return types safe on Notification against typos
    /// </summary>
    public class TypeSafeNotifyPropertyChangedBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Simple Event for INotifyPropertyChange Interface
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Called when [property changed].</summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="propertyExpression">The property expression.</param>
        protected void OnPropertyChanged<T>(Expression<Func<T>> propertyExpression)
        { PropertyChangedHelper.RaisePropertyChanged(this, propertyExpression, PropertyChanged); }
    }

    /// <summary>
    /// Helper for Raising a PropertyChange for non Dependency-Properties
    /// </summary>
    public static class PropertyChangedHelper
    {
        /// <summary> Safe property Change Notify. </summary>
        public static void RaisePropertyChanged<T>(object sender, Expression<Func<T>> propertyExpression, PropertyChangedEventHandler propertyChangedHandler)
        {
            // raised without subscribers
            if (propertyChangedHandler == null)
                return;

            // Only member-access bodies such as () => Name raise the event. Any other body is
            // ignored silently. If there are no subscribers, a null expression also returns
            // without error.
            var body = propertyExpression.Body;

            if (body.NodeType != ExpressionType.MemberAccess)
                return;

            var memberExpression = (MemberExpression)body;
            // The name comes from the member itself, so renaming the property keeps the
            // notification in step.
            string property = memberExpression.Member.Name;
            RaisePropertyChanged(sender, property, propertyChangedHandler);
        }

        /// <summary>Raises the property changed.</summary>
        private static void RaisePropertyChanged(object sender, string property, PropertyChangedEventHandler propertyChangedHandler)
        {
            // if subscribed then raise event
            if (propertyChangedHandler != null)
                propertyChangedHandler(sender, new PropertyChangedEventArgs(property));
        }
    }
}
