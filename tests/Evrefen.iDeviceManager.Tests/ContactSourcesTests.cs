using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Evrefen.Contacts;
using Evrefen.Core;
using Xunit;
using People = global::Google.Apis.PeopleService.v1.Data;
using Graph = Microsoft.Graph;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Evrefen.iDeviceManager.Tests
{
    public class ContactSourcesTests
    {
        [Fact]
        public void Ms365ContactBecomesAPerson()
        {
            // This converter takes Graph contacts directly and needs no service connection.
            IConverter<Graph.Contact, Person> converter = new Evrefen.Contacts.Ms365.Converter.PersonConverter();
            var person = converter.Convert(new Graph.Contact
            {
                Id = "ms-1", GivenName = "Jane", Surname = "Doe", CompanyName = "ACME",
                Birthday = new DateTimeOffset(1990, 5, 1, 11, 0, 0, TimeSpan.Zero),
                MobilePhone = "+1 555 0100", BusinessPhones = new[] { "+1 555 0199" },
                EmailAddresses = new[] { new Graph.EmailAddress { Address = "jane@example.org" } },
                HomeAddress = new Graph.PhysicalAddress { City = "Springfield", Street = "Main St 1" }
            });

            Assert.Equal("Jane", person.FirstName);
            Assert.Equal("ACME", person.Organization);
            // The 11:00 UTC time of day is dropped; only the date is expected.
            Assert.Equal(new DateTime(1990, 5, 1), person.Birthday);
            // The expected order is mobile phone, then business phones, then email addresses.
            Assert.Equal(new[] { "+1 555 0100", "+1 555 0199", "jane@example.org" }, person.Contacts.Select(c => c.Address));
            // Property is an int here, so the enum value is cast for the comparison.
            Assert.Equal((int)PropertyType.Email, person.Contacts.Last().Property);
            Assert.Equal("Springfield", person.Addresses.Single().City);
        }

        [Fact]
        public void Ms365ContactWithoutEmailAddressesBecomesAPerson()
        {
            IConverter<Graph.Contact, Person> converter = new Evrefen.Contacts.Ms365.Converter.PersonConverter();
            // EmailAddresses is left null; the conversion must not throw on it.
            var person = converter.Convert(new Graph.Contact { Id = "ms-2", GivenName = "John", MobilePhone = "+1 555 0100" });

            Assert.Equal(new[] { "+1 555 0100" }, person.Contacts.Select(c => c.Address));
        }

        [Fact]
        public void GoogleContactBecomesAPerson()
        {
            IConverter<People.Person, Person> converter = new Evrefen.Contacts.Google.Converters.PersonConverter();
            var person = converter.Convert(new People.Person
            {
                ResourceName = "people/c1",
                Names = new[] { new People.Name { GivenName = "Jane", FamilyName = "Doe" } },
                Organizations = new[] { new People.Organization { Department = "R&D" }, new People.Organization { Name = "ACME" } },
                PhoneNumbers = new[] { new People.PhoneNumber { Type = "work", Value = "2" }, new People.PhoneNumber { Type = "mobile", Value = "1" } },
                EmailAddresses = new[] { new People.EmailAddress { Type = "home", Value = "jane@example.org" } }
            });

            Assert.Equal("people/c1", person.Id);
            Assert.Equal("Doe", person.LastName);
            Assert.Equal("R&D", person.Department);
            // Department comes from the first organization and Name from the second, so the
            // converter reads across all entries.
            Assert.Equal("ACME", person.Organization);
            // No birthdays are given, so Birthday stays null rather than a default date.
            Assert.Null(person.Birthday);
            // The mobile "1" comes before the work "2", although the work number was given first.
            Assert.Equal(new[] { "1", "2", "jane@example.org" }, person.Contacts.Select(c => c.Address));
        }

        [Fact]
        public void GoogleJobTitleIsTheOrganizationTitle()
        {
            IConverter<People.Person, Person> converter = new Evrefen.Contacts.Google.Converters.PersonConverter();
            var person = converter.Convert(new People.Person
            {
                Organizations = new[] { new People.Organization { Name = "ACME", Title = "Engineer" } }
            });

            Assert.Equal("Engineer", person.JobTitle);
        }

        [Fact]
        public void OutlookContactBecomesAPerson()
        {
            var item = ContactItemProxy.Create(new Dictionary<string, object>
            {
                ["EntryID"] = "olk-1", ["FirstName"] = "Jane", ["LastName"] = "Doe",
                ["Birthday"] = new DateTime(1990, 5, 1), ["MobileTelephoneNumber"] = "+1 555 0100",
                ["Email1Address"] = "jane@example.org", ["HomeAddressCity"] = "Springfield",
                ["BusinessAddressPostalCode"] = "12345"
            });
            IConverter<Outlook.ContactItem, Person> converter = new Evrefen.Contacts.Olk.Converter.PersonConverter();

            var person = converter.Convert(item);

            Assert.Equal("olk-1", person.Id);
            Assert.Equal("Jane", person.FirstName);
            Assert.Equal(new DateTime(1990, 5, 1), person.Birthday);
            // Outlook contacts compare Property with ContactProperty directly, with no int cast.
            Assert.Contains(person.Contacts, c => c.Address == "+1 555 0100" && c.Property == ContactProperty.PhoneNumber);
            Assert.Contains(person.Contacts, c => c.Address == "jane@example.org" && c.Property == ContactProperty.Email);
            // An address with only a postal code is dropped.
            Assert.Equal("Springfield", person.Addresses.Single().City);
        }

        [Fact]
        public void OutlookFieldsLeftEmptyGiveNoPhoneEntries()
        {
            var item = ContactItemProxy.Create(new Dictionary<string, object>
            {
                ["EntryID"] = "olk-2", ["FirstName"] = "John", ["MobileTelephoneNumber"] = "+1 555 0100",
                ["Home2TelephoneNumber"] = "", ["BusinessFaxNumber"] = "", ["PagerNumber"] = ""
            });
            IConverter<Outlook.ContactItem, Person> converter = new Evrefen.Contacts.Olk.Converter.PersonConverter();

            var person = converter.Convert(item);

            Assert.Equal(new[] { "+1 555 0100" }, person.Contacts.Where(c => c.Property == ContactProperty.PhoneNumber).Select(c => c.Address));
        }

        /// <summary>
        /// A made-up Outlook contact: properties are read from the dictionary (unset ones are null/default).
        /// </summary>
        private sealed class ContactItemProxy : RealProxy
        {
            private readonly IDictionary<string, object> _values;

            /// <summary>
            /// The proxy stands in for the Outlook interface; every member call on the transparent
            /// proxy arrives at Invoke.
            /// </summary>
            private ContactItemProxy(IDictionary<string, object> values) : base(typeof(Outlook.ContactItem)) => _values = values;

            public static Outlook.ContactItem Create(IDictionary<string, object> values) =>
                (Outlook.ContactItem)new ContactItemProxy(values).GetTransparentProxy();

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                // Property getters arrive as "get_X", so the prefix is stripped to match the
                // dictionary keys; other methods keep their own names.
                var name = call.MethodName.StartsWith("get_") ? call.MethodName.Substring(4) : call.MethodName;
                var returnType = ((System.Reflection.MethodInfo)call.MethodBase).ReturnType;
                // A value-type return gets its default (0, false, DateTime.MinValue), since null
                // cannot be unboxed to it; reference types stay null.
                if (!_values.TryGetValue(name, out var value) && returnType.IsValueType && returnType != typeof(void))
                    value = Activator.CreateInstance(returnType);
                // The call has no out arguments, so the out-argument count is 0.
                return new ReturnMessage(value, null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
