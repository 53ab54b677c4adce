// Stand-in for the Microsoft.Toolkit.Uwp.Notifications enums ToastScenario, ToastActivationType, ToastGenericAppLogoCrop.
namespace Microsoft.Toolkit.Uwp.Notifications
{
    public enum ToastScenario
    {
        Default,
        Alarm,
        Reminder,
        IncomingCall
    }

    public enum ToastActivationType
    {
        Foreground,
        Background,
        Protocol
    }

    public enum ToastGenericAppLogoCrop
    {
        Default,
        None,
        Circle
    }
}
