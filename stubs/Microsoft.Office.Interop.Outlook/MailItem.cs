// Stand-in for the Outlook interop mail item interfaces (_MailItem, MailItem, Attachments) with the
// members of the local partial copy in 045/src/Microsoft/Office/Interop/Outlook/OutlookClasses.cs.
using System.Collections;

namespace Microsoft.Office.Interop.Outlook
{
    public interface Attachments : IEnumerable
    {
        Attachment Add(object Source, object Type = null, object Position = null, object DisplayName = null);
        Attachment this[object Index] { get; }
    }

    public interface _MailItem
    {
        Attachments Attachments { get; }
        string Body { get; set; }
        string Subject { get; set; }
        bool UnRead { get; set; }
        void Display(object Modal = null);
        object Move(MAPIFolder DestFldr);
        string HTMLBody { get; set; }
        string To { get; set; }
        OlBodyFormat BodyFormat { get; set; }
    }

    public interface MailItem : _MailItem
    {
    }
}
