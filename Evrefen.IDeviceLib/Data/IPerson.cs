using System;
using Evrefen.IDeviceLib.Data;
using SerTools = Evrefen.Serialization.Attributes;

namespace Evrefen.IDeviceLib.Data
{
    /// <summary>
    /// Birthday is a string, not a DateTime. CreationDate is a plain DateTime, while
    /// ModificationDate is nullable and must be checked before use.
    /// </summary>
    public interface IPerson
    {
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        uint? ID { get; }

        /// <summary>
        /// Gets or sets the first name.
        /// </summary>
        /// <value>The first name.</value>
        string FirstName { get; set; }

        /// <summary>
        /// Gets or sets the last name.
        /// </summary>
        /// <value>The last name.</value>
        string LastName { get; set; }       

        /// <summary>
        /// Gets or sets the middle Name.
        /// </summary>
        /// <value>The middle name.</value>
        string MiddleName { get; set; }

        /// <summary>
        /// Gets or sets the first phonetic.
        /// </summary>
        /// <value>The first phonetic.</value>
        string FirstPhonetic { get; set; }

        /// <summary>
        /// Gets or sets the middle phonetic.
        /// </summary>
        /// <value>The middle phonetic.</value>
        string MiddlePhonetic { get; set; }

        /// <summary>
        /// Gets or sets the last phonetic.
        /// </summary>
        /// <value>The last phonetic.</value>
        string LastPhonetic { get; set; }

        /// <summary>
        /// Gets or sets the organization.
        /// </summary>
        /// <value>The organization.</value>
        string Organization { get; set; }

        /// <summary>
        /// Gets or sets the department.
        /// </summary>
        /// <value>The department.</value>
        string Department { get; set; }

        /// <summary>
        /// Gets or sets the birthday.
        /// </summary>
        /// <value>The birthday.</value>
        string Birthday { get; set; }

        /// <summary>
        /// Gets or sets the job title.
        /// </summary>
        /// <value>The job title.</value>
        string JobTitle { get; set; }

        /// <summary>
        /// Gets or sets the nickname.
        /// </summary>
        /// <value>The nickname.</value>
        string Nickname { get; set; }

        /// <summary>
        /// Gets or sets the prefix.
        /// </summary>
        /// <value>The prefix.</value>
        string Prefix { get; set; }

        /// <summary>
        /// Gets or sets the suffix.
        /// </summary>
        /// <value>The suffix.</value>
        string Suffix { get; set; }

        //              Wird virtuell hinzugefügt ...
        DateTime CreationDate { get; }

        //              Wird virtuell hinzugefügt ...
        DateTime? ModificationDate { get; }


        /// <summary>
        /// DisplayName is settable on its own. The interface does not tie it to the separate name
        /// parts.
        /// </summary>
        string DisplayName { get; set; }

        /// <summary>
        /// Contacts has no setter. Each entry is an IContact that carries its own PersonID.
        /// </summary>
        IContact[] Contacts { get; }

        /// <summary>
        /// Salutation is nullable, so callers must handle a missing value.
        /// </summary>
        Salutation? Salutation { get; }        

        /// <summary>
        /// The title before the name (the prefix, e.g. "Dr").
        /// </summary>
        string Title { get; set; }

        string Note { get; set; }

        /// <summary>
        /// The display name, else the name parts joined by blanks, else the organization.
        /// </summary>
        string ConcatedDisplayName { get; }

        IAddress[] GetAddresses();

        /// <summary>
        /// The person's picture, or null.
        /// </summary>
        IPersonImage GetPersonImage();

        /// <summary>
        /// A new entry of the person, in memory only, added to <see cref="Contacts"/>.
        /// </summary>
        IContact CreateNewContact(PropertyType property, Evrefen.IDeviceLib.Data.iOS4.LabelType type, string value);

        /// <summary>
        /// Sets the person's own ringtone (in memory; the caller writes the person).
        /// </summary>
        void SetPhoneRingtone(IMediaData ringtone);
    }
}
