/*
 * Forwards subscribing, unsubscribing and sending of notification messages to MVVM Light's
 * process-wide default messenger, so every instance of this service shares one set of
 * subscriptions. Handlers register per message type, optionally under a token, and each send
 * reaches the handlers for its message type and token.
 */
using GalaSoft.MvvmLight.Messaging;
using System;

namespace Evrefen.App.Messaging
{
    /// <summary>
    /// Members are implemented explicitly, so callers reach them only through IMessagingService.
    /// </summary>
    public sealed class MessagingService : IMessagingService
    {
        /// <summary>
        /// Messenger.Default is read on every access rather than cached, so a replaced default
        /// messenger applies to later calls.
        /// </summary>
        private IMessenger Messenger { get => GalaSoft.MvvmLight.Messaging.Messenger.Default; }

        void IMessagingService.Subscribe<TContent>(object subscriber, Action<NotificationMessage<TContent>> notification, bool keepTargetAlive)
        {
            Messenger.Register(subscriber, notification, keepTargetAlive);
        }
        /// <summary>
        /// A handler registered with a token receives only sends that pass an equal token.
        /// </summary>
        void IMessagingService.Subscribe<TContent>(object subscriber, object token, Action<NotificationMessage<TContent>> notification, bool keepTargetAlive)
        {
            Messenger.Register(subscriber, token, notification, keepTargetAlive);
        }
        void IMessagingService.Subscribe(object subscriber, Action<NotificationMessage> notification, bool keepTargetAlive)
        {
            Messenger.Register(subscriber, notification, keepTargetAlive);
        }
        void IMessagingService.Subscribe(object subscriber, object token, Action<NotificationMessage> notification, bool keepTargetAlive)
        {
            Messenger.Register(subscriber, token, notification, keepTargetAlive);
        }
        void IMessagingService.Unsubscribe<TContent>(object subscriber, Action<TContent> notification, object token)
        {
            Messenger.Unregister(subscriber, token, notification);
        }
        void IMessagingService.Unsubscribe(object subscriber, Action<NotificationMessage> notification, object token)
        {
            Messenger.Unregister(subscriber, token, notification);
        }
        void IMessagingService.Unsubscribe<TContent>(object subscriber)
        {
            // The one-argument Unregister removes every registration of the subscriber, whatever
            // TContent is.
            Messenger.Unregister(subscriber);
        }
        void IMessagingService.Send<TContent>(NotificationMessage<TContent> notification, object token)
        {
            Messenger.Send(notification, token);
        }
        void IMessagingService.Send(NotificationMessage notification, object token)
        {
            Messenger.Send(notification, token);
        }
    }
}
