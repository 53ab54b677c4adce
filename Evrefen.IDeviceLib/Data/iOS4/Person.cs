using System;
using System.Linq;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS4
{
    /// <summary>
    /// Ported from Evrefen.IPhoneLib.Data.iOS4.Person.
    /// Maps the "abperson" table; Contacts is not a mapped field and is loaded from ABMultiValue
    /// after deserialization.
    /// </summary>
    [Serializable]
    [Table(TableName = "abperson")]
    internal class Person : DataBase, ICloneable, IPerson, ISerialize
    {
        public override void Serialize()
        {
            Manager.Serializer.Serialize(this);
        }

        [MappingField(IsPrimaryKey = true, FieldName = "rowid")]
        public uint? ID { get; private set; }
        [MappingField(FieldName = "first")]
        public String FirstName { get; set; }
        [MappingField(FieldName = "last")]
        public String LastName { get; set; }
        [MappingField(FieldName = "middle")]
        public String MiddleName { get; set; }

        [MappingField]
        public String FirstPhonetic { get; set; }
        [MappingField]
        public String MiddlePhonetic { get; set; }
        [MappingField]
        public String LastPhonetic { get; set; }
        [MappingField]
        public String Organization { get; set; }
        [MappingField]
        public String Department { get; set; }
        [MappingField]
        public int? Kind { get; set; }
        [MappingField]
        public String Birthday { get; set; }
        [MappingField]
        public String JobTitle { get; set; }
        [MappingField]
        public String Nickname { get; set; }
        [MappingField]
        public String Prefix { get; set; }
        public Salutation? Salutation
        {
            get
            {
                // Null or blank Prefix, or any prefix not in the lists below, yields no
                // salutation.
                if (Prefix.IsNullOrTrimmedEmpty())
                    return null;

                // Matching uses ToLower with the current culture and compares against fixed
                // English and German words.
                switch (Prefix.ToLower())
                {
                    case "company":
                    case "firma":
                    case "corporate":
                    case "factory":
                    case "unternehmen":
                        return Data.Salutation.Company;
                    case "frau":
                    case "mrs":
                    case "ms":
                    case "woman":
                    case "wife":
                    case "ehefrau":
                    case "girl":
                        return Data.Salutation.Woman;
                    case "herr":
                    case "mr":
                    case "gentlemen":
                    case "man":
                    case "eheman":
                    case "mann":
                        return Data.Salutation.Man;
                    default:
                        return null;
                }
            }
        }
        [MappingField]
        public String Suffix { get; set; }

        [MappingField]
        public String FirstSort { get; set; }
        [MappingField]
        public String LastSort { get; set; }

        [MappingField(FieldName = "CreationDate")]
        int CreationDateInternal { get; set; }
        /// <summary>
        /// Always returns default DateTime, not the stored CreationDateInternal value.
        /// </summary>
        public DateTime CreationDate
        {
            get
            {
                return new DateTime();
            }
        }


        [MappingField(FieldName = "ModificationDate")]
        int? ModificationDateInternal { get; set; }

        /// <summary>
        /// Always returns default DateTime, never null, regardless of ModificationDateInternal.
        /// </summary>
        public DateTime? ModificationDate
        {
            get
            {
                return new DateTime();
            }
        }
        [MappingField]
        public String CompositeNameFallback { get; set; }
        [MappingField]
        public String ExternalIdentifier { get; set; }
        [MappingField]
        public int? StoreID { get; set; }
        [MappingField]
        public String DisplayName { get; set; }
        [MappingField]
        public Object ExternalRepresentation { get; set; }
        [MappingField]
        public String FirstSortSection { get; set; }
        [MappingField]
        public String LastSortSection { get; set; }
        [MappingField]
        public int FirstSortLanguageIndex { get; set; }
        [MappingField]
        public int LastSortLanguageIndex { get; set; }
        public IContact[] Contacts { get; private set; }

        [MappingField]
        public String Note { get; set; }

        public String Title
        {
            get { return Prefix; }
            set { Prefix = value; }
        }

        public String ConcatedDisplayName
        {
            get
            {
                if (!DisplayName.IsNullOrTrimmedEmpty())
                    return DisplayName;
                var name = String.Join(" ", new[] { FirstName, MiddleName, LastName }.Where(n => !n.IsNullOrTrimmedEmpty()));
                return name.Length > 0 ? name : Organization;
            }
        }

        /// <summary>
        /// The addresses read by <see cref="Address.DeserializeAll"/>, which keeps them here.
        /// </summary>
        internal IAddress[] Addresses { get; set; } = new IAddress[0];

        #region constructor
        private Person(IDataAccess manager)
            : base(manager)
        {
            // Defaults to Int32.MaxValue when the column does not set it.
            FirstSortLanguageIndex = Int32.MaxValue;
            LastSortLanguageIndex = Int32.MaxValue;
        }
        #endregion constructor
        #region methods
        #region static members
        internal static Person Deserialize(IDataAccess manager, int id)
        {
            return manager.Serializer.Deserialize<Person>((new Filter("rowid", id)));
        }
        /// <summary>
        /// Sorting is by LastName then FirstName using culture-sensitive compare; nulls sort before
        /// any text.
        /// </summary>
        internal static Person[] Deserialize(IDataAccess manager, bool orderedByName)
        {
            Person[] persons = manager.Serializer.DeserializeArray<Person>();
            if (orderedByName)
            {
                if (persons == null) return null;
                Array.Sort(persons, (person1, person2) =>
                {
                    int result = String.Compare(person1.LastName, person2.LastName);
                    if (result != 0)
                        return result;
                    return String.Compare(person1.FirstName, person2.FirstName);
                });
                return persons;
            }
            return persons;
        }

        internal static Person DeserializeByContact(IDataAccess manager, Contact contact)
        {
            if (contact == null) return null;

            return manager.Serializer.Deserialize<Person>((new Filter("rowid", contact.PersonID)));
        }

        #endregion static members

        #region IDataBase
        [PostDeserialization]
        void PostDeserialization()
        {
            if (Contacts != null)
                Array.Clear(Contacts, 0, Contacts.Length);
            // Requires ID to be set; a row without a rowid throws here. The old array is cleared
            // before being replaced.
            Contacts = Contact.DeserializeByPersonID(Manager, ID.Value);
        }
        #endregion IDataBase
        #region contact details

        public IAddress[] GetAddresses()
        {
            return Address.DeserializeAll(Manager, this);
        }

        /// <summary>
        /// The full size picture, else the first thumbnail, of the images database.
        /// </summary>
        public IPersonImage GetPersonImage()
        {
            var images = Device.Contact.Images;
            if (!ID.HasValue || !images.IsAccessible)
                return null;
            return (IPersonImage)PersonImage.Deserialize(images.Database, ID.Value)
                ?? PersonThumbnailImage.DeserializeAll(images.Database, ID.Value).FirstOrDefault();
        }

        public IContact CreateNewContact(PropertyType property, LabelType type, string value)
        {
            // The tone entries keep their label type itself; the others point at the label row.
            var label = type < 0 ? (int)type : ContactLabel.GetContactLabel(Manager, type)?.LabelNr ?? 0;
            var contact = new Contact(Manager, ID.GetValueOrDefault(), property, label, value);
            Contacts = (Contacts ?? new IContact[0]).Concat(new IContact[] { contact }).ToArray();
            return contact;
        }

        public void SetPhoneRingtone(IMediaData ringtone)
        {
            if (ringtone == null || ringtone.File == null)
                return;
            // Prefixed as the default tones are: system tones under /Library/Ringtones, else iTunes.
            var value = (ringtone.File.FullFilePath != null && ringtone.File.FullFilePath.Contains("/Library/Ringtones")
                ? TonePrefix.SYSTEM_TONE_PREFIX : TonePrefix.CUSTOM_TONE_PREFIX) + ringtone.File.Tag;
            var contact = Array.Find(Contacts ?? new IContact[0], c => c.Property == PropertyType.Ringtone && c.LabelType == LabelType.Ringtone);
            if (contact == null)
                CreateNewContact(PropertyType.Ringtone, LabelType.Ringtone, value);
            else
                contact.Address = value;
        }

        #endregion contact details
        #region ICloneable

        public object Clone()
        {
            return MemberwiseClone();
        }
        #endregion ICloneable
        #region Internal Methods
        /// <summary>
        /// The clone shares the Contacts array with the source; clearing ID marks it as a new row.
        /// </summary>
        internal Person CreateNewFromClone()
        {
            Person person = (Person)Clone();
            person.ID = null;
            return person;
        }
        #endregion Internal Methods
        #endregion methods
    }
}
