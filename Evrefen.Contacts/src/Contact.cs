using System;

namespace Evrefen.Contacts
{
    /// <summary>
    /// One way to reach a person: a phone number, an e-mail address or a website (<see cref="Property"/>
    /// holds a <see cref="PropertyType"/> value).
    /// </summary>
    [Serializable]
    public class Contact
    {
        public string PersonId { get; set; }

        /// <summary>
        /// A <see cref="LabelType"/> name (Home, Work, Mobile...).
        /// </summary>
        public string Label { get; set; }

        public int Property { get; set; }

        public string Address { get; set; }
    }
}
