using System;

namespace Evrefen.App.Messaging
{
    /// <summary>
    /// App-wide messages between windows, pages and view models.
    /// </summary>
    public interface IMessagingService
    {
        /// <summary>
        /// Token-less subscriptions. keepTargetAlive is passed with each registration and defaults
        /// to false.
        /// </summary>
        void Subscribe<TContent>(object subscriber, Action<NotificationMessage<TContent>> notification, bool keepTargetAlive = false);

        /// <summary>
        /// The token ties this subscription to sends that pass the same token.
        /// </summary>
        void Subscribe<TContent>(object subscriber, object token, Action<NotificationMessage<TContent>> notification, bool keepTargetAlive = false);

        void Subscribe(object subscriber, Action<NotificationMessage> notification, bool keepTargetAlive = false);

        void Subscribe(object subscriber, object token, Action<NotificationMessage> notification, bool keepTargetAlive = false);

        void Unsubscribe<TContent>(object subscriber, Action<TContent> notification, object token);

        void Unsubscribe(object subscriber, Action<NotificationMessage> notification, object token);

        void Unsubscribe<TContent>(object subscriber);

        /// <summary>
        /// token defaults to null, which is the same as a send without a token.
        /// </summary>
        void Send<TContent>(NotificationMessage<TContent> notification, object token = null);

        void Send(NotificationMessage notification, object token = null);
    }
}
