using System;
using System.Collections.Generic;

namespace Evrefen.App.Messaging.Contracts
{
    /// <summary>
    /// What a toast shows: a title, text lines, buttons, inline images and a logo.
    /// </summary>
    public class ToastContent
    {
        public string Title { get; set; }

        public IList<string> Messages { get; } = new List<string>();

        public IList<ToastButton> Buttons { get; } = new List<ToastButton>();

        public IList<Uri> Images { get; } = new List<Uri>();

        public Uri Logo { get; set; }

        public ToastAlertType AlertType { get; set; }

        public ToastActivationType ActivationType { get; set; }
    }
}
