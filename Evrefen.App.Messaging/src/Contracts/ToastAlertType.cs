namespace Evrefen.App.Messaging.Contracts
{
    /// <summary>
    /// Same values as the toolkit's ToastScenario (ToastService casts between them).
    /// </summary>
    public enum ToastAlertType
    {
        Default = 0,
        Alarm = 1,
        Reminder = 2,
        IncomingCall = 3
    }
}
