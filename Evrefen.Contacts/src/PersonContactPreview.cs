using System;

namespace Evrefen.Contacts
{
    /// <summary>
    /// The short form of a contact shown in the contact list.
    /// </summary>
    [Serializable]
    public class PersonContactPreview : PersonBase
    {
        public string PrimaryEmail { get; set; }

        public string PrimaryPhone { get; set; }
    }
}
