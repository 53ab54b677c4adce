// ReSharper disable once CheckNamespace
namespace Evrefen.Contacts
{
    /// <summary>
    /// Beschriftungsvorlage.
    /// </summary>
    /// <remarks>
    /// Nutze diese Vorlage um ContactData in Person zu hinterlegen.
    /// <para></para>
    /// <para>Beispiel:
    /// <para></para>
    /// <para>Fur eine Telefonnummer: <code>ContactData("+49123456789", LabelType.Home, PropertyType.PhoneFax);</code></para>
    /// <para>Für eine E-mail: <code>ContactData("name@example.com", LabelType.Work, PropertyType.Email);</code></para>
    /// <para>Für eine Anschrift: <code>ContactData(new Address(), LabelType.Home, PropertyType.Address);</code></para></remarks>
    public enum PropertyType : byte
    {
        /// <summary>
        /// Ruft als  Telefonnummer ab oder legt eine fest.
        /// </summary>
        PhoneFax = 3,

        /// <summary>
        /// Ruft als  e-mail ab oder legt eine fest.
        /// </summary>
        Email = 4,

        /// <summary>
        /// Ruft als  Anschrift ab oder legt eine fest.
        /// </summary>
        Address = 5,

        /// <summary>
        /// Ruft als  Klingelton ab oder legt einen fest.
        /// </summary>
        Ringtone = 16,

        /// <summary>
        /// Ruft als  Webseite ab oder legt eine fest.
        /// </summary>
        Website = 22,

        /// <summary>
        /// Ruft als  kombinierten Vor- und Nachnamen ab oder legt einen fest.
        /// </summary>
        CombinedFirstLastName = 23,

        // Names the CSV repository uses: faxes and phones are one property, like the homepage and websites.
        Phone = PhoneFax,

        Homepage = Website,
    }
}
