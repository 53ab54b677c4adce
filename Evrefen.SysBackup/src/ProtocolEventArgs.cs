using System;

namespace Evrefen.SysBackup
{
    /// <summary>
    /// A protocol line of a backup run: its kind, when it was written and its text.
    /// </summary>
    public class ProtocolEventArgs : EventArgs
    {
        public ProtocolEventArgs(ProtocolType protocolType, DateTime date, string text)
        {
            ProtocolType = protocolType;
            Date = date;
            Text = text;
        }

        public ProtocolType ProtocolType { get; private set; }

        public DateTime Date { get; private set; }

        public string Text { get; private set; }
    }
}
