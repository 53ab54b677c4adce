namespace Evrefen.Contacts
{
    /// <summary>
    /// <see cref="Contact.Property"/> values (the <see cref="PropertyType"/> numbers).
    /// </summary>
    public static class ContactProperty
    {
        public const int PhoneNumber = (int)PropertyType.PhoneFax;

        public const int Email = (int)PropertyType.Email;
    }
}
