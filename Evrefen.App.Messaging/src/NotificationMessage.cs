namespace Evrefen.App.Messaging
{
    /// <summary>
    /// A message carrying one of the <see cref="Messaging.Notification"/> names.
    /// </summary>
    public class NotificationMessage : GalaSoft.MvvmLight.Messaging.NotificationMessage
    {
        /// <summary>
        /// notification should be one of the Notification constants. sender and target go to the
        /// MvvmLight base unchanged.
        /// </summary>
        public NotificationMessage(string notification)
            : base(notification)
        {
        }

        public NotificationMessage(object sender, string notification)
            : base(sender, notification)
        {
        }

        public NotificationMessage(object sender, object target, string notification)
            : base(sender, target, notification)
        {
        }
    }
}
