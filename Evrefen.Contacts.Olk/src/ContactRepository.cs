/*
 * Reads contacts from the Outlook default Contacts folder through COM interop and returns them as
 * Person models, lightweight previews, single people or photo streams. Each public call first gets
 * an Outlook Application from GetApplicationObject, which reuses a running instance or starts one
 * and logs it on to MAPI. The flag it returns marks an instance this class started, which the list
 * methods quit after reading. GetContacts supplies the folder's Items, which GetPersons and
 * GetPersonPreview walk lazily, skipping entries that are not ContactItem. All work is
 * synchronous: the async methods wrap finished results in completed tasks and never inspect the
 * cancellation token.
 */
using Microsoft.Office.Interop.Outlook;
using Evrefen.App;
using Evrefen.Diagnostics;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;

namespace Evrefen.Contacts.Olk
{
    public sealed class ContactRepository : IContactReadRepository
    {
        #region Constructors

        /// <summary>
        /// Initializes execution members
        /// </summary>
        /// <param name="logging">Logging implementation object</param>
        public ContactRepository(ILogging logging)
        {
            _logging = logging;
            // One PersonConverter instance is shared by every call; it is used by GetPersons and
            // by the single-contact GetAsync.
            _converter = new Converter.PersonConverter();
        }

        #endregion Constructors


        #region IContactReadRepository

        /// <summary>
        /// When no application object is available this returns null rather than an empty
        /// collection, so callers must handle both.
        /// </summary>
        async Task<IReadOnlyCollection<Person>> IContactReadRepository.GetAsync(CancellationToken token)
        {
            List<Person> results = new List<Person>();
            var outlookInfo = this.GetApplicationObject();
            if (outlookInfo.Item2 == null)
                return null;

            var outlook = outlookInfo.Item2;

            Items contacts = this.GetContacts(outlook);

            // AddRange drives the lazy GetPersons iterator to the end, so every item is read while
            // Outlook is still open, before the Quit below.
            results.AddRange(this.GetPersons(contacts));

            // Item1 is true only when GetApplicationObject started Outlook itself; an instance the
            // user already had open is left running.
            if (outlookInfo.Item1)
                outlook.Quit();

            // Task.FromResult wraps an already finished list, so the await adds no asynchrony and
            // all COM work above runs on the caller's thread.
            return await Task.FromResult(results);
        }

        /// <summary>
        /// Same flow as GetAsync, but builds PersonContactPreview entries directly instead of
        /// running the full converter.
        /// </summary>
        async Task<IReadOnlyCollection<PersonContactPreview>> IContactReadRepository.GetPreviewAsync(CancellationToken token)
        {
            List<PersonContactPreview> results = new List<PersonContactPreview>();
            var outlookInfo = this.GetApplicationObject();
            if (outlookInfo.Item2 == null)
                return null;

            var outlook = outlookInfo.Item2;

            Items contacts = this.GetContacts(outlook);

            results.AddRange(this.GetPersonPreview(contacts));

            if (outlookInfo.Item1)
                outlook.Quit();

            return await Task.FromResult(results);
        }

        /// <summary>
        /// GetPerson does its own application lookup and linear scan by EntryID; an unknown id
        /// gives null.
        /// </summary>
        async Task<Person> IContactReadRepository.GetAsync(string id, CancellationToken token)
        {
            ContactItem contact = this.GetPerson(id);
            if (contact == null)
                return null;

            return await Task.FromResult(_converter.Convert(contact));
        }

        /// <summary>
        /// Saves the picture attachment to a new temp file and returns an open read stream on it,
        /// which the caller must dispose. The result is null when the contact is missing, has no
        /// picture, or saving fails.
        /// </summary>
        async Task<Stream> IContactReadRepository.GetContactPhotoAsync(string id, CancellationToken token)
        {
            ContactItem contact = this.GetPerson(id);
            Stream result = null;

            if (contact != null && contact.HasPicture)
            {
                try
                {
                    // Any exception from the attachment lookup, the save or the open is caught
                    // below, logged, and leaves result null.
                    Attachment attachment = contact.Attachments[PhotoFileName];

                    // GetTempFileName creates an empty file with a unique name, and SaveAsFile
                    // then writes the picture into that path.
                    string fileName = Path.GetTempFileName();
                    attachment.SaveAsFile(fileName);

                    if (File.Exists(fileName))
                        result = File.OpenRead(fileName);
                }
                catch (System.Exception ex)
                {
                    _logging.Error("Could not save contact picture of contact " + contact.FullNameAndCompany, ex);
                }
            }

            return await Task.FromResult(result);
        }

        #endregion IContactReadRepository


        #region Methods

        /// <summary>
        /// Gets the outlook application object, if running on any otherwise creates a new one.
        /// </summary>
        /// <returns>tuple where item1 is true if a new instance was created and item2 is outlook instance, if error has occurred while getting instance, then item2 will never be null.</returns>
        private Tuple<bool, Microsoft.Office.Interop.Outlook.Application> GetApplicationObject()
        {
            // Step one is reusing an existing Outlook; only when none is found is a new instance
            // created.
            var outlook = GetRunningApplication();

            bool isRunningOutlook = outlook != null;

            if (outlook == null)
            {
                // A new instance is logged on to MAPI before use; the empty strings and Missing
                // values leave the profile and password unspecified.
                outlook = new ApplicationClass();

                outlook.GetNamespace("MAPI").Logon("", "", Missing.Value, Missing.Value);
            }

            // Item1 is the inverse of isRunningOutlook: true means this class created the instance
            // and is the one to quit it.
            return new Tuple<bool, Microsoft.Office.Interop.Outlook.Application>(!isRunningOutlook, outlook);
        }

        /// <summary>
        /// Gets currently running application object if there is any.
        /// </summary>
        /// <returns>Outlook instance if found; otherwise, null.</returns>
        private Microsoft.Office.Interop.Outlook.Application GetRunningApplication()
        {
            // GetActiveObject is tried only if an OUTLOOK process exists. A COMException, such as
            // when the process has not yet registered its object, is swallowed so the caller falls
            // back to creating a new instance.
            if (Process.GetProcessesByName(OutlookAppName).Any())
            {
                try
                {
                    return Marshal.GetActiveObject(ApplicationName) as Microsoft.Office.Interop.Outlook.Application;
                }
                catch (COMException)
                {
                }
            }

            return null;
        }

        /// <summary>
        /// Executes get contacts request
        /// </summary>
        /// <param name="outlook">Valid outlook instance.</param>
        /// <returns>All contacts.</returns>
        private Items GetContacts(Microsoft.Office.Interop.Outlook.Application outlook)
        {
            // Only the default Contacts folder is read; its subfolders are not included.
            return outlook.GetNamespace("MAPI").GetDefaultFolder(OlDefaultFolders.olFolderContacts).Items;
        }

        /// <summary>
        /// Converts contacts to person model
        /// </summary>
        /// <param name="contacts">Valid contact object</param>
        /// <returns>Persons</returns>
        private IEnumerable<Person> GetPersons(Items contacts)
        {
            // Nothing is read from Outlook until the caller enumerates. Items that are not
            // ContactItem, such as distribution lists, are skipped.
            foreach (var contactObject in contacts)
            {
                if (contactObject is ContactItem contact)
                {
                    var person = _converter.Convert(contact);

                    if (person != null)
                        yield return person;
                }
            }
        }

        private IEnumerable<PersonContactPreview> GetPersonPreview(Items contacts)
        {
            foreach (var contactObject in contacts)
            {
                if (contactObject is ContactItem contact)
                {
                    // The mobile number is preferred and the home number is the fallback when
                    // mobile is null, empty or whitespace; for example mobile "" and home "123"
                    // give "123".
                    string phone = contact.MobileTelephoneNumber;
                    if (string.IsNullOrWhiteSpace(phone))
                        phone = contact.HomeTelephoneNumber;

                    PersonContactPreview result = new PersonContactPreview();
                    result.Id = contact.EntryID;
                    result.PrimaryPhone = phone;
                    result.LastName = contact.LastName;
                    result.FirstName = contact.FirstName;
                    // The ?? chain moves on only when a value is null, so an empty string in
                    // Email1Address is returned as is.
                    result.PrimaryEmail = contact.Email1Address ?? contact.Email2Address ?? contact.Email3Address;
                    // Previews carry an empty Image placeholder; the picture itself is available
                    // through GetContactPhotoAsync.
                    result.Image = new Image();

                    yield return result;
                }
            }
        }

        /// <summary>
        /// Compares each item's EntryID to id with ordinal string equality and returns the first
        /// match.
        /// </summary>
        private ContactItem GetPerson(string id)
        {
            var outlookInfo = this.GetApplicationObject();

            if (outlookInfo.Item2 == null)
                return null;

            var outlook = outlookInfo.Item2;

            Items contactObjects = this.GetContacts(outlook);

            foreach (var contactObject in contactObjects)
            {
                if (contactObject is ContactItem contact && contact.EntryID == id)
                {
                    return contactObject as ContactItem;
                }
            }

            // This point is reached only when nothing matched; on a match the method returns above
            // before this check.
            if (outlookInfo.Item1)
                outlook.Quit();

            return null;
        }

        #endregion Methods


        #region Execution members

        private readonly ILogging _logging;
        private readonly IConverter<ContactItem, Person> _converter;
        private const string PhotoFileName = "ContactPicture.jpg";
        /// <summary>
        /// Process name used to detect a running Outlook before asking COM for its active object.
        /// </summary>
        private const string OutlookAppName = "OUTLOOK";
        /// <summary>
        /// ProgID passed to Marshal.GetActiveObject to attach to the running instance.
        /// </summary>
        private const string ApplicationName = "Outlook.Application";

        #endregion Execution members
    }
}
