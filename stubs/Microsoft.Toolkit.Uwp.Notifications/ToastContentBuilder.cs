// Stand-in for Microsoft.Toolkit.Uwp.Notifications.ToastContentBuilder (only the members ToastService calls).
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Microsoft.Toolkit.Uwp.Notifications
{
    public class ToastContentBuilder
    {
        private readonly ToastArguments _arguments = new ToastArguments();
        private readonly List<string> _texts = new List<string>();
        private readonly List<ToastButton> _buttons = new List<ToastButton>();
        private ToastScenario _scenario;
        private string _header;

        public ToastContent Content { get; private set; } = new ToastContent();

        public ToastContentBuilder SetToastScenario(ToastScenario scenario)
        {
            _scenario = scenario;
            return this;
        }

        public ToastContentBuilder AddArgument(string key, string value)
        {
            _arguments.Add(key, value);
            return this;
        }

        public ToastContentBuilder AddArgument(string key, int value)
        {
            _arguments.Add(key, value.ToString());
            return this;
        }

        /// <summary>
        /// Both arguments are dropped in this stub; the library writes them to the toast's launch
        /// and activation settings.
        /// </summary>
        public ToastContentBuilder AddToastActivationInfo(string launchArgs, ToastActivationType activationType)
        {
            return this;
        }

        /// <summary>
        /// Only the title is kept here.
        /// </summary>
        public ToastContentBuilder AddHeader(string id, string title, string arguments)
        {
            _header = title;
            return this;
        }

        public ToastContentBuilder AddText(string text)
        {
            _texts.Add(text);
            return this;
        }

        public ToastContentBuilder AddButton(ToastButton button)
        {
            _buttons.Add(button);
            return this;
        }

        public ToastContentBuilder AddInlineImage(Uri uri)
        {
            return this;
        }

        public ToastContentBuilder AddAppLogoOverride(Uri uri, ToastGenericAppLogoCrop? hintCrop = null)
        {
            return this;
        }

        /// <summary>
        /// No Windows notification host here: the toast is written to the trace.
        /// </summary>
        public void Show()
        {
            Trace.WriteLine($"Toast ({_scenario}) {_header}: {string.Join(" / ", _texts)} [{_buttons.Count} button(s)] {_arguments}");
        }
    }
}
