/*
 * Turns a ToastContent into a Windows toast through the Microsoft toolkit's builder, and reports
 * toast activations back to subscribers. Showing first checks the content, then tags the toast
 * with an action and a conversation id, and adds the header, text lines, buttons, images and logo
 * before displaying it. Each button carries its own text as its action argument. When the toast is
 * activated, the handler set up in the constructor parses that argument and raises PressedButton
 * with the same text.
 */
using System;
using System.Threading.Tasks;
using Evrefen.App.Messaging.Contracts;
using Toolkit = Microsoft.Toolkit.Uwp.Notifications;

namespace Evrefen.App.Messaging.WindowsNotifications
{
    /// <inheritdoc />
    /// <summary>
    /// Introducing namespace alias are required to prevent infinite recursion when calling notification method
    /// From https://docs.microsoft.com/en-us/windows/uwp/design/shell/tiles-and-notifications/toast-adaptive-sample-library
    /// </summary>
    public sealed class ToastService : IToastService
    {
        private const string ActionKey = "action";
        private const string ViewConversation = "viewConversation";
        private const string ConversationIdKey = "conversationId";

        public ToastService()
        {
            // OnActivated is a static toolkit event, so every ToastService instance attaches its
            // own handler and receives each activation.
            Toolkit.ToastNotificationManagerCompat.OnActivated += toastArgs =>
            {
              var args = Toolkit.ToastArguments.Parse(toastArgs.Argument);

              // Activations without an action argument are ignored; a click on the toast body
              // yields ViewConversation, while a button yields its text.
              if (args != null && args.TryGetValue(ActionKey, out string action))
                OnPressedButton(action);
            };
        }

        public event EventHandler<string> PressedButton;

        private void OnPressedButton(string text)
        {
            PressedButton?.Invoke(this, text);
        }

        private readonly int _conversationId = 171273;

        Task IToastService.ShowAsync(ToastContent content)
        {
            Show(content);
            // Show runs synchronously, so the returned task is already complete.
            return Task.CompletedTask;
        }

        void IToastService.Show(ToastContent content)
        {
            Show(content);
        }

        private void Show(ToastContent content)
        {
            if (content == null)
                throw new ArgumentNullException(nameof(content));

            // An empty message list is rejected before the builder is created, so no toast is
            // shown.
            if (content.Messages.Count == 0)
                throw new ArgumentException(
                    "No message to send as Windows Toast message.",
                    nameof(content)
                );

            var builder = new Toolkit.ToastContentBuilder()
              .SetToastScenario(Convert(content.AlertType))
              .AddArgument(ActionKey, ViewConversation)
              .AddArgument(ConversationIdKey, _conversationId);
            builder.Content.ActivationType = Convert(content.ActivationType);

            if (content.Title != null)
                builder.AddHeader(content.Title, content.Title, String.Empty);

            foreach (var message in content.Messages)
            {
                builder.AddText(message);
            }

            foreach (var button in content.Buttons)
            {
                builder.AddButton(
                    new Toolkit.ToastButton()
                        .SetContent(button.Text)
                        .AddArgument(ActionKey, button.Text)
                        .SetBackgroundActivation()
                );
            }

            foreach (var image in content.Images)
            {
                builder.AddInlineImage(image);
            }

            if (content.Logo != null)
            {
                builder.AddAppLogoOverride(content.Logo, Toolkit.ToastGenericAppLogoCrop.Circle);
            }

            builder.Show();
        }

        /// <summary>
        /// The cast maps by underlying value, so ToastAlertType members must line up with
        /// ToastScenario values.
        /// </summary>
        private Toolkit.ToastScenario Convert(ToastAlertType type) => (Toolkit.ToastScenario)type;

        private Toolkit.ToastActivationType Convert(ToastActivationType type) => (Toolkit.ToastActivationType)type;
    }
}
