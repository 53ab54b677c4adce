namespace Evrefen.App.Messaging.Contracts
{
    /// <summary>
    /// Button shown on a toast. Text is the caption it displays.
    /// </summary>
    public class ToastButton
    {
        public string Text { get; set; }
    }
}
