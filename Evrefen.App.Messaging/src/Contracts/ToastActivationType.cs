namespace Evrefen.App.Messaging.Contracts
{
    /// <summary>
    /// Same values as the toolkit's ToastActivationType (ToastService casts between them).
    /// </summary>
    public enum ToastActivationType
    {
        Foreground = 0,
        Background = 1,
        Protocol = 2
    }
}
