/*
 * Wraps MvvmLight's generic notification message in the app's namespace. Each constructor passes
 * its arguments unchanged to the matching base constructor.
 */
namespace Evrefen.App.Messaging
{
    /// <summary>
    /// A message carrying content and one of the <see cref="Messaging.Notification"/> names.
    /// </summary>
    public class NotificationMessage<T> : GalaSoft.MvvmLight.Messaging.NotificationMessage<T>
    {
        public NotificationMessage(T content, string notification)
            : base(content, notification)
        {
        }

        public NotificationMessage(object sender, T content, string notification)
            : base(sender, content, notification)
        {
        }

        /// <summary>
        /// Sender and target are kept by the MvvmLight base message; this type adds no state.
        /// </summary>
        public NotificationMessage(object sender, object target, T content, string notification)
            : base(sender, target, content, notification)
        {
        }
    }
}
