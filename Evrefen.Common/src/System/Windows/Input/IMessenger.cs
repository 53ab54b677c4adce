/*
 * Contract for routing notifications by integer id. Observers register actions under an id, and
 * Send passes a sender and an optional typed parameter to those actions. Unregister takes either
 * an id alone or an observer together with an id.
 */
namespace System.Windows.Input
{
    public interface IMessenger
    {
        void Send<TSender>(int intNotificationId, TSender objSender);

        void Send<TSender, TParameter>(int intNotificationId, TSender objSender, TParameter objParameter);

        void Register(object objObserver, int intNotificationId, Action<object, object> delAction);

        void Register<TNotification>(object objObserver, int intNotificationId, Action<object, TNotification> delAction);

        void Unregister(int intNotificationId);

        void Unregister(object objObserver, int intNotificationId);
    }
}
