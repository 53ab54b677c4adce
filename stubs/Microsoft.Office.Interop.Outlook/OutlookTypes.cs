// Stand-in for the Outlook interop types that the local partial copy (OutlookClasses.cs) lacks
// (Application/ApplicationClass, NameSpace, MAPIFolder, Attachment, OlDefaultFolders) and the members Evrefen.Contacts.Olk calls.
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlDefaultFolders
    {
        olFolderDeletedItems = 3,
        olFolderOutbox = 4,
        olFolderSentMail = 5,
        olFolderInbox = 6,
        olFolderCalendar = 9,
        olFolderContacts = 10,
        olFolderJournal = 11,
        olFolderNotes = 12,
        olFolderTasks = 13,
        olFolderDrafts = 16,
        olFolderJunk = 23
    }

    public interface Attachment
    {
        void SaveAsFile(string Path);
    }

    public interface MAPIFolder
    {
        Items Items { get; }
    }

    public interface NameSpace
    {
        MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType);
        void Logon(object Profile, object Password, object ShowDialog, object NewSession);
    }

    public interface Application
    {
        NameSpace GetNamespace(string Type);
        object CreateItem(OlItemType ItemType);
        void Quit();
    }

    /// <summary>
    /// Outlook's COM class. Outlook is not installed here, so creating it fails as the COM runtime
    /// does for a class that is not registered.
    /// </summary>
    public class ApplicationClass : Application
    {
        private const int REGDB_E_CLASSNOTREG = unchecked((int)0x80040154);

        public ApplicationClass()
        {
            throw new COMException("Outlook is not installed (class not registered).", REGDB_E_CLASSNOTREG);
        }

        public NameSpace GetNamespace(string Type)
        {
            return null;
        }

        public object CreateItem(OlItemType ItemType)
        {
            return null;
        }

        public void Quit()
        {
        }
    }
}
