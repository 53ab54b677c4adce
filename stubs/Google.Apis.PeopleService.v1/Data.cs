// Stand-in for the Google.Apis.PeopleService.v1.Data classes Evrefen.Contacts.Google reads.
using System.Collections.Generic;

namespace Google.Apis.PeopleService.v1.Data
{
    public class ListConnectionsResponse
    {
        public virtual IList<Person> Connections { get; set; }
        public virtual string NextPageToken { get; set; }
    }

    public class Person
    {
        public virtual string ResourceName { get; set; }
        public virtual IList<Name> Names { get; set; }
        public virtual IList<Nickname> Nicknames { get; set; }
        public virtual IList<Birthday> Birthdays { get; set; }
        public virtual IList<Organization> Organizations { get; set; }
        public virtual IList<Address> Addresses { get; set; }
        public virtual IList<EmailAddress> EmailAddresses { get; set; }
        public virtual IList<PhoneNumber> PhoneNumbers { get; set; }
        public virtual IList<Photo> Photos { get; set; }
        public virtual IList<CoverPhoto> CoverPhotos { get; set; }
    }

    public class Name
    {
        public virtual string DisplayName { get; set; }
        public virtual string GivenName { get; set; }
        public virtual string FamilyName { get; set; }
        public virtual string MiddleName { get; set; }
        public virtual string HonorificPrefix { get; set; }
        public virtual string PhoneticGivenName { get; set; }
        public virtual string PhoneticFamilyName { get; set; }
        public virtual string PhoneticMiddleName { get; set; }
    }

    public class Nickname
    {
        public virtual string Value { get; set; }
    }

    public class Birthday
    {
        public virtual string Text { get; set; }
    }

    public class Organization
    {
        public virtual string Name { get; set; }
        public virtual string Department { get; set; }
        public virtual string Title { get; set; }
    }

    public class Address
    {
        public virtual string Type { get; set; }
        public virtual string StreetAddress { get; set; }
        public virtual string ExtendedAddress { get; set; }
        public virtual string City { get; set; }
        public virtual string PostalCode { get; set; }
        public virtual string Country { get; set; }
        public virtual string CountryCode { get; set; }
    }

    public class EmailAddress
    {
        public virtual string Type { get; set; }
        public virtual string Value { get; set; }
    }

    public class PhoneNumber
    {
        public virtual string Type { get; set; }
        public virtual string Value { get; set; }
    }

    public class Photo
    {
        public virtual string Url { get; set; }
    }

    public class CoverPhoto
    {
        public virtual string Url { get; set; }
    }
}
