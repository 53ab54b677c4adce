// Stand-in for the Outlook interop ContactItem (_ContactItem), its attachments with their indexer, and Items, with the members Evrefen.Contacts.Olk reads.
using System;
using System.Collections;

namespace Microsoft.Office.Interop.Outlook
{
    /// <summary>
    /// Only enumeration here; Outlook's Items also has Count, an indexer, Sort, Find and Restrict.
    /// </summary>
    public interface Items : IEnumerable
    {
    }

    /// <summary>
    /// A contact's attachments with Outlook's indexer (Item), which the local copy of Attachments
    /// (OutlookClasses.cs) leaves out; its [DefaultMember("Item")] allows no indexer beside it in source.
    /// </summary>
    public interface ContactAttachments : Attachments
    {
        Attachment this[object Index] { get; }
    }

    public interface _ContactItem
    {
        string EntryID { get; }
        ContactAttachments Attachments { get; }
        bool HasPicture { get; }
        string Body { get; set; }
        DateTime Birthday { get; set; }
        string Title { get; set; }
        string FirstName { get; set; }
        string MiddleName { get; set; }
        string LastName { get; set; }
        string NickName { get; set; }
        string FullName { get; set; }
        string FullNameAndCompany { get; }
        string YomiFirstName { get; set; }
        string YomiLastName { get; set; }
        string CompanyName { get; set; }
        string Department { get; set; }
        string JobTitle { get; set; }
        string Email1Address { get; set; }
        string Email2Address { get; set; }
        string Email3Address { get; set; }
        string MobileTelephoneNumber { get; set; }
        string HomeTelephoneNumber { get; set; }
        string Home2TelephoneNumber { get; set; }
        string HomeFaxNumber { get; set; }
        string BusinessTelephoneNumber { get; set; }
        string Business2TelephoneNumber { get; set; }
        string BusinessFaxNumber { get; set; }
        string CompanyMainTelephoneNumber { get; set; }
        string PagerNumber { get; set; }
        string BusinessHomePage { get; set; }
        string PersonalHomePage { get; set; }
        string HomeAddressStreet { get; set; }
        string HomeAddressCity { get; set; }
        string HomeAddressPostalCode { get; set; }
        string HomeAddressCountry { get; set; }
        string HomeAddressPostOfficeBox { get; set; }
        string BusinessAddressStreet { get; set; }
        string BusinessAddressCity { get; set; }
        string BusinessAddressPostalCode { get; set; }
        string BusinessAddressCountry { get; set; }
        string BusinessAddressPostOfficeBox { get; set; }
        string MailingAddressStreet { get; set; }
        string MailingAddressCity { get; set; }
        string MailingAddressPostalCode { get; set; }
        string MailingAddressCountry { get; set; }
        string MailingAddressPostOfficeBox { get; set; }
        string OtherAddressStreet { get; set; }
        string OtherAddressCity { get; set; }
        string OtherAddressPostalCode { get; set; }
        string OtherAddressCountry { get; set; }
        string OtherAddressPostOfficeBox { get; set; }
    }

    public interface ContactItem : _ContactItem
    {
    }
}
