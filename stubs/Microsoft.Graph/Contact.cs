// Stand-in for the Microsoft.Graph entities Contact, PhysicalAddress, EmailAddress.
using System;
using System.Collections.Generic;

namespace Microsoft.Graph
{
    /// <summary>
    /// Unlike the library's Contact, which inherits from OutlookItem and Entity, this class has no
    /// base type, so ChangeKey, Categories and AdditionalData are absent.
    /// </summary>
    public class Contact
    {
        public string Id { get; set; }
        public string GivenName { get; set; }
        public string Surname { get; set; }
        public string MiddleName { get; set; }
        public string NickName { get; set; }
        public string DisplayName { get; set; }
        public string Title { get; set; }
        public DateTimeOffset? Birthday { get; set; }
        public string CompanyName { get; set; }
        public string Department { get; set; }
        public string JobTitle { get; set; }
        public string PersonalNotes { get; set; }
        public string MobilePhone { get; set; }
        public IEnumerable<string> BusinessPhones { get; set; }
        public IEnumerable<string> HomePhones { get; set; }
        public IEnumerable<EmailAddress> EmailAddresses { get; set; }
        public PhysicalAddress BusinessAddress { get; set; }
        public PhysicalAddress HomeAddress { get; set; }
        public PhysicalAddress OtherAddress { get; set; }
    }

    public class PhysicalAddress
    {
        public string Street { get; set; }
        public string City { get; set; }
        public string PostalCode { get; set; }
        public string CountryOrRegion { get; set; }
        public IDictionary<string, object> AdditionalData { get; set; }
    }

    public class EmailAddress
    {
        public string Name { get; set; }
        public string Address { get; set; }
    }
}
