using System;

namespace Evrefen.Contacts
{
    /// <summary>
    /// A contact read from a source (vCard, CSV, Microsoft 365, Outlook, Google).
    /// </summary>
    [Serializable]
    public class Person : PersonBase
    {
        public string DisplayName { get; set; }

        public string MiddleName { get; set; }

        public string FirstPhonetic { get; set; }

        public string MiddlePhonetic { get; set; }

        public string LastPhonetic { get; set; }

        public string Title { get; set; }

        public string Nickname { get; set; }

        public string Organization { get; set; }

        public string Department { get; set; }

        public string JobTitle { get; set; }

        public DateTime? Birthday { get; set; }

        public string Note { get; set; }

        public Address[] Addresses { get; set; } = new Address[0];

        /// <summary>
        /// Phone numbers, e-mail addresses and websites.
        /// </summary>
        public Contact[] Contacts { get; set; } = new Contact[0];
    }
}
