using System;

namespace Evrefen.Contacts
{
    /// <summary>
    /// What a full contact and its preview share: the id, the names and the photo.
    /// </summary>
    [Serializable]
    public abstract class PersonBase
    {
        public string Id { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public Image Image { get; set; }
    }
}
