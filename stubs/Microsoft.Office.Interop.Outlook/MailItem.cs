// Stand-in for the Outlook interop mail item: MailItem over the _MailItem of the local partial copy
// 045/src/Microsoft/Office/Interop/Outlook/OutlookClasses.cs.
namespace Microsoft.Office.Interop.Outlook
{
    public interface MailItem : _MailItem
    {
    }
}
