// Stand-in for Microsoft.Toolkit.Uwp.Notifications.ToastNotificationManagerCompat (activation event only;
// without the Windows notification host no toast is ever activated).
namespace Microsoft.Toolkit.Uwp.Notifications
{
    public delegate void OnActivated(ToastNotificationActivatedEventArgsCompat e);

    public static class ToastNotificationManagerCompat
    {
        public static event OnActivated OnActivated;
    }

    public class ToastNotificationActivatedEventArgsCompat
    {
        public string Argument { get; internal set; }
    }
}
