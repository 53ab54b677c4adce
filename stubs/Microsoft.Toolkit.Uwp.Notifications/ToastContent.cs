// Stand-in for Microsoft.Toolkit.Uwp.Notifications.ToastContent (only the members ToastService calls).
namespace Microsoft.Toolkit.Uwp.Notifications
{
    public class ToastContent
    {
        public ToastActivationType ActivationType { get; set; }
    }
}
