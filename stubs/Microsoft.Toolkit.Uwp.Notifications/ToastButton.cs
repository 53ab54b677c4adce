// Stand-in for Microsoft.Toolkit.Uwp.Notifications.ToastButton.
namespace Microsoft.Toolkit.Uwp.Notifications
{
    public class ToastButton
    {
        private readonly ToastArguments _arguments = new ToastArguments();

        public string Content { get; private set; }

        public bool IsBackgroundActivation { get; private set; }

        public ToastButton SetContent(string content)
        {
            Content = content;
            return this;
        }

        public ToastButton AddArgument(string key, string value)
        {
            _arguments.Add(key, value);
            return this;
        }

        public ToastButton SetBackgroundActivation()
        {
            IsBackgroundActivation = true;
            return this;
        }
    }
}
