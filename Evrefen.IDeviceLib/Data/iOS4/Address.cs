using LumiSoft.Net;
using Evrefen.Common;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.IDeviceLib.Data.iOS4
{
    /// <summary>
    /// Represents an iOS address.
    /// </summary>
    internal class Address : DataBase, ISerialize, IAddress, IDestroy
    {
        #region private variables
        
        /// <summary>
        /// Object to lock the operations.
        /// </summary>
        private static readonly object _addressKeyLock = new object();

        /// <summary>
        /// All known address keys.
        /// </summary>
        private static volatile AddressKey[] _addressKeys;

        /// <summary>
        /// Store the different street names.
        /// </summary>
        private IList<string> _additionalStreetNames;

        /// <summary>
        /// Stores the country information.
        /// </summary>
        private CountryInfo _countryInfo;

        #endregion private variables

        #region public properties

        /// <summary>
        /// Null both when no contact is set and when the contact has no ID yet.
        /// CreateNewABMultiValueEntry checks this before it builds an entry, so a missing ID means
        /// no values get written.
        /// </summary>
        public uint? ContactId
        {
            get
            {
                if (Contact == null)
                {
                    return null;
                }

                return Contact.ID;
            }
        }
        
        /// <summary>
        /// Gets the related contact.
        /// </summary>
        /// <value>
        /// The contact.
        /// </value>
        public IContact Contact { get; private set; }

        /// <summary>
        /// Gets the street name.
        /// </summary>
        /// <value>
        /// The street.
        /// </value>
        public string Street { get; private set; }

        /// <summary>
        /// Gets the additional street names.
        /// </summary>
        /// <value>
        /// The additional street names.
        /// </value>
        public IList<string> AdditionalStreetNames
        {
            // Created on first read, so callers and the street parsing in DeserializeAll can add
            // to it without a null check.
            get { return _additionalStreetNames ?? (_additionalStreetNames = new List<string>()); }
            private set { _additionalStreetNames = value; }
        }

        /// <summary>
        /// Gets the postal code.
        /// </summary>
        /// <value>
        /// The postalcode.
        /// </value>
        public string Postalcode { get; private set; }

        /// <summary>
        /// Gets the city name.
        /// </summary>
        /// <value>
        /// The city.
        /// </value>
        public string City { get; private set; }

        /// <summary>
        /// Gets the country name.
        /// </summary>
        /// <value>
        /// The country.
        /// </value>
        public string Country { get; private set; }

        /// <summary>
        /// Gets the country code.
        /// </summary>
        /// <value>
        /// The country code.
        /// </value>
        public string CountryCode { get; private set; }

        /// <summary>
        /// Gets the country information.
        /// </summary>
        /// <value>
        /// The country information.
        /// </value>
        public CountryInfo CountryInfo
        {
            get
            {
                // The lookup result is stored only when it is not null. A failed lookup, or blank
                // Country and CountryCode, is tried again on the next read.
                if (_countryInfo == null)
                {
                    if (!Country.IsNullOrTrimmedEmpty() || !CountryCode.IsNullOrTrimmedEmpty())
                    {
                        // The country code takes priority. The country name is used only when the
                        // code gives no match, for example when CountryCode is null.
                        _countryInfo = CountryInfo.GetByLocalizationCode(CountryCode) ?? CountryInfo.GetByCountryName(Country);
                    }
                }

                return _countryInfo;
            }
        }
        
        /// <summary>
        /// Gets the label type.
        /// </summary>
        /// <value>
        /// The label type.
        /// </value>
        public LabelType LabelType { get; private set; }

        /// <summary>
        /// Gets or sets the street ab multi value entry.
        /// </summary>
        /// <value>
        /// The street ab multi value entry.
        /// </value>
        private ABMultiValueEntry StreetABMultiValueEntry { get; set; }

        /// <summary>
        /// Gets or sets the postalcode ab multi value entry.
        /// </summary>
        /// <value>
        /// The postalcode ab multi value entry.
        /// </value>
        private ABMultiValueEntry PostalcodeABMultiValueEntry { get; set; }

        /// <summary>
        /// Gets or sets the city ab multi value entry.
        /// </summary>
        /// <value>
        /// The city ab multi value entry.
        /// </value>
        private ABMultiValueEntry CityABMultiValueEntry { get; set; }

        /// <summary>
        /// Gets or sets the country ab multi value entry.
        /// </summary>
        /// <value>
        /// The country ab multi value entry.
        /// </value>
        private ABMultiValueEntry CountryABMultiValueEntry { get; set; }

        /// <summary>
        /// Gets or sets the country code ab multi value entry.
        /// </summary>
        /// <value>
        /// The country code ab multi value entry.
        /// </value>
        private ABMultiValueEntry CountryCodeABMultiValueEntry { get; set; }

        #endregion public properties

        #region public constructors
                
        /// <summary>
        /// Initializes a new instance of the <see cref="Address"/> class.
        /// </summary>
        /// <param name="manager">The manager.</param>
        internal Address(IDataAccess manager) : base(manager)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Address"/> class.
        /// </summary>
        /// <param name="manager">The manager.</param>
        /// <param name="person">The person.</param>
        /// <param name="type">The type.</param>
        /// <exception cref="System.ArgumentNullException">person</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">type</exception>
        internal Address(IDataAccess manager, IPerson person, LabelType type) : this(manager)
        {
            // An address must belong to a person, because its values are stored under one of that
            // person's contacts.
            if (person == null)
            {
                throw new ArgumentNullException("person");
            }

            // Only these three labels are accepted for an address.
            if (type != LabelType.Home && type != LabelType.Work && type != LabelType.Other)
            {
                throw new ArgumentOutOfRangeException("type", "Valid LabelTypes are Home, Work or Other.");
            }

            // Reuses the person's first existing address contact with the same label, so each
            // label maps to one contact instead of a new one per instance.
            var foundContact = Array.Find(person.Contacts, con => con.Property == PropertyType.Address && con.LabelType == type);

            if (foundContact != null)
            {
                this.SetContact(foundContact);
                return;
            }

            // A contact created here may have no ID yet. Until it has one, ContactId stays null
            // and Serialize writes no values.
            var newContact = person.CreateNewContact(PropertyType.Address, type, null);
            this.SetContact(newContact);
        }

        #endregion public constructors

        #region private methods

        /// <summary>
        /// Finds the address key.
        /// </summary>
        /// <param name="keyName">Name of the key.</param>
        /// <returns></returns>
        private AddressKey FindAddressKey(string keyName)
        {
            // Returns null until DeserializeAll has loaded the keys. Before that, no new value
            // entry can be created. Names are compared without regard to case.
            if (_addressKeys != null)
            {
                return _addressKeys.FirstOrDefault(addressKey => string.Equals(addressKey.Name, keyName, StringComparison.InvariantCultureIgnoreCase));
            }

            return null;
        }

        /// <summary>
        /// Creates a new ab multi value entry.
        /// </summary>
        /// <param name="keyName">Name of the key.</param>
        /// <returns></returns>
        private ABMultiValueEntry CreateNewABMultiValueEntry(string keyName)
        {
            // Returns null instead of throwing when the contact has no ID or the key name is not
            // in the loaded keys. Serialize then skips that field, and only a warning is traced.
            if (ContactId.HasValue)
            {
                var foundAddressKey = this.FindAddressKey(keyName);

                if (foundAddressKey != null)
                {
                    return new ABMultiValueEntry(this.Manager, this.ContactId.Value, foundAddressKey);
                }

                Trace.WriteLine(null, TraceLevel.Warning, "CreateNewABMultiValueEntry => Can not found ABMultiValueEntry; KeyName: {0}".FormatPlaceHolders(keyName));
            }
            else
            {
                Trace.WriteLine(null, TraceLevel.Warning, "CreateNewABMultiValueEntry => ContactId is null; KeyName: {0}".FormatPlaceHolders(keyName));
            }

            return null;
        }

        #endregion private methods

        #region public methods

        /// <summary>
        /// Deserializes all available addresses of the contact person.
        /// </summary>
        /// <param name="dataAccess">The manager.</param>
        /// <param name="person">The person.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">
        /// dataAccess
        /// or
        /// person
        /// </exception>
        public static IAddress[] DeserializeAll(IDataAccess dataAccess, IPerson person)
        {
            if (dataAccess == null)
            {
                throw new ArgumentNullException("dataAccess");
            }

            if(person == null)
            {
                throw new ArgumentNullException("person");
            }

            // Return the cached addresses if available.
            if (person is Person && ((Person)person).Addresses.Length > 0)
            {
                // An empty cached array counts as not cached. A person without addresses is
                // queried again on every call.
                return ((Person)person).Addresses;
            }
            
            // Load address keys synchronize
            if (_addressKeys == null)
            {
                // Double-checked locking on the volatile field. The keys are read from the
                // database once and shared by all instances. The first caller's dataAccess
                // supplies them for every later call.
                lock(_addressKeyLock)
                {
                    if (_addressKeys == null)
                    {
                        _addressKeys = AddressKey.DeserializeAll(dataAccess);
                    }
                }
            }

            // Create new list to contain the data.
            IList<Address> addresses = new List<Address>();

            // Each contact with the Address property becomes one Address. Its label comes from the
            // contact.
            var contactAddresses = Array.FindAll(person.Contacts, con => con.Property == PropertyType.Address);

            if (contactAddresses.Length == 0)
            {
                return addresses.ToArray(); // return empty array.
            }

            foreach (var contactAddress in contactAddresses)
            {
                if (contactAddress.ID != null)
                {
                    // All value rows stored under this contact ID. Each row holds one field,
                    // identified by its key ID.
                    var abMultiValueEntries = ABMultiValueEntry.DeserializeByParentId(dataAccess, contactAddress.ID.Value);

                    if (abMultiValueEntries.Length == 0)
                    {
                        continue;
                    }

                    // Create the address object store label
                    var address = new Address(dataAccess) { LabelType = contactAddress.LabelType, Contact = contactAddress };

                    // Fill the data
                    foreach (var abMultiValueEntry in abMultiValueEntries)
                    {
                        try
                        {
                            if (abMultiValueEntry == null || _addressKeys.Length < abMultiValueEntry.Key)
                            {
                                continue;    
                            }

                            // Turns the numeric key of the row into the named key. Rows whose key
                            // ID is not among the loaded keys are ignored.
                            var foundAddressKey = _addressKeys.FirstOrDefault(id => id.ID == abMultiValueEntry.Key);
                            
                            if (foundAddressKey == null)
                            {
                                continue;
                            }

                            // Fill the object with data.
                            switch (foundAddressKey.Name.ToLower().Trim())
                            {
                                // The key name is lowercased and trimmed, so it matches the
                                // lowercase constants of AddressKey. Keys with any other name are
                                // ignored. The entry is kept with each value so that Serialize and
                                // Destroy update or delete the same row.
                                case AddressKey.COUNTRY:
                                    address.Country = abMultiValueEntry.Value;
                                    address.CountryABMultiValueEntry = abMultiValueEntry;
                                    break;
                                case AddressKey.COUNTRYCODE:
                                    address.CountryCode = abMultiValueEntry.Value;
                                    address.CountryCodeABMultiValueEntry = abMultiValueEntry;
                                    break;
                                case AddressKey.CITY:
                                    address.City = abMultiValueEntry.Value;
                                    address.CityABMultiValueEntry = abMultiValueEntry;
                                    break;
                                case AddressKey.STREET:
                                    if (abMultiValueEntry.Value != null)
                                    {
                                        // The street value holds all street lines separated by
                                        // '\n'. For "Main St 1\nBuilding B", Street becomes "Main
                                        // St 1" and AdditionalStreetNames gets "Building B". A
                                        // null value leaves Street and its entry unset.
                                        var streets = abMultiValueEntry.Value.Split('\n');

                                        if (streets.Length > 0)
                                        {
                                            address.Street = streets[0];
                                            address.StreetABMultiValueEntry = abMultiValueEntry;
                                        }

                                        if (streets.Length > 1)
                                        {
                                            for (int i = 1; i < streets.Length; i++)
                                            {
                                                address.AdditionalStreetNames.Add(streets[i]);
                                            }
                                        }
                                    }
                                    break;
                                case AddressKey.POSTALCODE:
                                    address.Postalcode = abMultiValueEntry.Value;
                                    address.PostalcodeABMultiValueEntry = abMultiValueEntry;
                                    break;
                            }
                        }
                        catch (Exception e)
                        {
                            // A failing row is traced and skipped, so one bad value does not stop
                            // the rest of the address from loading.
                            Trace.WriteLine(null, TraceLevel.Error, e, abMultiValueEntry != null ? abMultiValueEntry.ToString() : null);
                        }
                    }

                    // The address is added even when none of its rows matched a known key. Its
                    // fields then stay null.
                    addresses.Add(address);
                }
            }

            // Store address into the contact to cache it.
            if (person is Person)
            {
                ((Person)person).Addresses = addresses.ToArray();
            }

            // Each call returns a new array copy of the list.
            return addresses.ToArray();
        }

        /// <summary>
        /// Serializes this address.
        /// </summary>
        public virtual void Serialize()
        {
            // Each field is written in its own try block, so a failure on one field is traced and
            // the others are still saved. A non-blank value updates the existing row or inserts a
            // new one. A null, empty or whitespace value deletes the existing row. If no row can
            // be created, the field is skipped.
            try
            {
                if (!this.City.IsNullOrTrimmedEmpty())
                {
                    if (CityABMultiValueEntry == null)
                    {
                        CityABMultiValueEntry = this.CreateNewABMultiValueEntry(AddressKey.CITY);
                    }

                    if (CityABMultiValueEntry != null)
                    {
                        CityABMultiValueEntry.Value = this.City;
                        CityABMultiValueEntry.Serialize();
                    }
                }
                else if (CityABMultiValueEntry != null)
                {
                    CityABMultiValueEntry.Destroy();
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(null, TraceLevel.Error, e, "Could not save city name: {0}".FormatPlaceHolders(CityABMultiValueEntry != null ? CityABMultiValueEntry.Value : null));
            }

            try
            {
                if (!this.Country.IsNullOrTrimmedEmpty())
                {
                    if (CountryABMultiValueEntry == null)
                    {
                        CountryABMultiValueEntry = this.CreateNewABMultiValueEntry(AddressKey.COUNTRY);
                    }

                    if (CountryABMultiValueEntry != null)
                    {
                        CountryABMultiValueEntry.Value = this.Country;
                        CountryABMultiValueEntry.Serialize();
                    }
                }
                else if (this.CountryABMultiValueEntry != null)
                {
                    this.CountryABMultiValueEntry.Destroy();
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(null, TraceLevel.Error, e, "Could not save country name: {0}".FormatPlaceHolders(CountryABMultiValueEntry != null ? CountryABMultiValueEntry.Value : null));
            }

            try
            {
                if (!this.CountryCode.IsNullOrTrimmedEmpty())
                {
                    if (CountryCodeABMultiValueEntry == null)
                    {
                        CountryCodeABMultiValueEntry = this.CreateNewABMultiValueEntry(AddressKey.COUNTRYCODE);
                    }

                    if (CountryCodeABMultiValueEntry != null)
                    {
                        CountryCodeABMultiValueEntry.Value = this.CountryCode;
                        CountryCodeABMultiValueEntry.Serialize();
                    }
                }
                else if (CountryCodeABMultiValueEntry != null)
                {
                    CountryCodeABMultiValueEntry.Destroy();
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(null, TraceLevel.Error, e, "Could not save country code name: {0}".FormatPlaceHolders(CountryCodeABMultiValueEntry != null ? CountryCodeABMultiValueEntry.Value : null));
            }

            try
            {
                if (!this.Postalcode.IsNullOrTrimmedEmpty())
                {
                    if (PostalcodeABMultiValueEntry == null)
                    {
                        PostalcodeABMultiValueEntry = this.CreateNewABMultiValueEntry(AddressKey.POSTALCODE);
                    }

                    if (PostalcodeABMultiValueEntry != null)
                    {
                        PostalcodeABMultiValueEntry.Value = this.Postalcode;
                        PostalcodeABMultiValueEntry.Serialize();
                    }
                }
                else if (PostalcodeABMultiValueEntry != null)
                {
                    PostalcodeABMultiValueEntry.Destroy();
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(null, TraceLevel.Error, e, "Could not save postal code: {0}".FormatPlaceHolders(PostalcodeABMultiValueEntry != null ? PostalcodeABMultiValueEntry.Value : null));
            }

            try
            {
                if (!this.Street.IsNullOrTrimmedEmpty())
                {
                    if (StreetABMultiValueEntry == null)
                    {
                        StreetABMultiValueEntry = this.CreateNewABMultiValueEntry(AddressKey.STREET);
                    }

                    if (StreetABMultiValueEntry != null)
                    {
                        StreetABMultiValueEntry.Value = string.Join("\n", new[] { this.Street }.Concat(this.AdditionalStreetNames));
                        StreetABMultiValueEntry.Serialize();
                    }
                }
                else if (StreetABMultiValueEntry != null)
                {
                    StreetABMultiValueEntry.Destroy();
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(null, TraceLevel.Error, e, "Could not save street name: {0}".FormatPlaceHolders(StreetABMultiValueEntry != null ? StreetABMultiValueEntry.Value : null));
            }
        }
        
        /// <summary>
        /// Destroys the address.
        /// </summary>
        /// <exception cref="System.Exception"></exception>
        public void Destroy()
        {
            // Nothing is deleted, and no exception is raised, unless Contact is the concrete
            // Contact type. This also covers a null Contact.
            if (!(Contact is Contact))
            {
                return;
            }
            
            try
            {
                // The contact and all five value rows are deleted inside one ExecuteInTransaction
                // call. The contact goes first.
                Trace.WriteLine(null, TraceLevel.Info, "Serialize address in transaction =>");

                // Open a transaction to optimize sql statements.
                this.Manager.ExecuteInTransaction(() =>
                {
                    ((Contact)Contact).Destroy();

                    try
                    {
                        if (CityABMultiValueEntry != null)
                        {
                            CityABMultiValueEntry.Destroy();
                        }
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, e, "Could not destroy city name: {0}".FormatPlaceHolders(CityABMultiValueEntry != null ? CityABMultiValueEntry.Value : null));
                        // The rethrow ends the delegate, so the remaining rows are not deleted and
                        // ExecuteInTransaction receives the exception.
                        throw;
                    }

                    try
                    {
                        if (CountryABMultiValueEntry != null)
                        {
                            CountryABMultiValueEntry.Destroy();
                        }
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, e, "Could not destroy country name: {0}".FormatPlaceHolders(CountryABMultiValueEntry != null ? CountryABMultiValueEntry.Value : null));
                        throw;
                    }

                    try
                    {
                        if (CountryCodeABMultiValueEntry != null)
                        {
                            CountryCodeABMultiValueEntry.Destroy();
                        }
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, e, "Could not destroy country code name: {0}".FormatPlaceHolders(CountryCodeABMultiValueEntry != null ? CountryCodeABMultiValueEntry.Value : null));
                        throw;
                    }

                    try
                    {
                        if (PostalcodeABMultiValueEntry != null)
                        {
                            PostalcodeABMultiValueEntry.Destroy();
                        }
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, e, "Could not destroy postal code: {0}".FormatPlaceHolders(PostalcodeABMultiValueEntry != null ? PostalcodeABMultiValueEntry.Value : null));
                        throw;
                    }

                    try
                    {
                        if (StreetABMultiValueEntry != null)
                        {
                            StreetABMultiValueEntry.Destroy();
                        }
                    }
                    catch (Exception e)
                    {
                        Trace.WriteLine(null, TraceLevel.Error, e, "Could not destroy street name: {0}".FormatPlaceHolders(StreetABMultiValueEntry != null ? StreetABMultiValueEntry.Value : null));
                        throw;
                    }
                });

                Trace.WriteLine(null, TraceLevel.Info, "Serialize address in transaction <=");
            }
            catch (Exception e)
            {
                Trace.WriteLine(null, TraceLevel.Error, e, "Could not destroy address object: {0}".FormatPlaceHolders(this.ToString()));
                // Unlike Serialize, Destroy passes failures on to the caller after tracing them.
                throw;
            }
        }

        /// <summary>
        /// Sets the parameter of the address.
        /// </summary>
        /// <param name="street">Street name.</param>
        /// <param name="postalcode">Actual Postalcode.</param>
        /// <param name="city">Actual city name.</param>
        /// <param name="country">Actual country information.</param>
        /// <param name="type">Actual address type.</param>
        /// <param name="currentApplicationCulture">The current application culture.</param>
        public void SetAddress(string street, string postalcode, string city, CountryInfo country, LabelType type, System.Globalization.CultureInfo currentApplicationCulture)
        {
            // Values are only set in memory here. Nothing is written until Serialize is called.
            // AdditionalStreetNames is left unchanged.
            this.Street = street;
            this.Postalcode = postalcode;
            this.City = city;
            // The country name is localized with the given culture. A null country clears both
            // Country and CountryCode.
            this.Country = country?.GetName(currentApplicationCulture);
            // Stored in lowercase, for example an ISOa2 of "DE" becomes "de". A blank ISOa2 gives
            // null, so Serialize deletes the stored country code.
            this.CountryCode = country == null || country.ISOa2.IsNullOrTrimmedEmpty() ? null : country.ISOa2.ToLower();
            this.LabelType = type;
        }

        /// <summary>
        /// Sets the parameter of the address.
        /// </summary>
        /// <param name="street">Street name.</param>
        /// <param name="postalcode">Actual Postalcode.</param>
        /// <param name="city">Actual city name.</param>
        /// <param name="country">Actual country information.</param>
        /// <param name="currentApplicationCulture">The current application culture.</param>
        public void SetAddress(string street, string postalcode, string city, CountryInfo country, System.Globalization.CultureInfo currentApplicationCulture)
        {
            // Keeps the current label.
            SetAddress(street, postalcode, city, country, this.LabelType, currentApplicationCulture);
        }

        /// <summary>
        /// Sets the actual contact.
        /// </summary>
        /// <param name="contact">The contact.</param>
        public void SetContact(IContact contact)
        {
            this.Contact = contact;
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return "Street:{0}; Postalcode:{1}; City:{2}; Country:{3}; CountryCode:{4}; ContactId:{5}".FormatPlaceHolders(Street, Postalcode, City, Country, CountryCode, ContactId);
        }

        #endregion public methods

        #region inner class ABMultiValueEntry

        /// <summary>
        /// Represents an iOS address parameter.
        /// </summary>
        [Table(TableName = "ABMultiValueEntry")]
        private class ABMultiValueEntry
        {
            /// <summary>
            /// To store the data access interface.
            /// </summary>
            private readonly IDataAccess _dataAccess;

            /// <summary>
            /// To define if this is an object in database or a new object.
            /// </summary>
            private bool _isNewObject;

            #region properties

            /// <summary>
            /// Gets or sets the contact id, the multi values are related for.
            /// </summary>
            /// <value>
            /// The contact id.
            /// </value>
            [MappingField(IsPrimaryKey = true, FieldName = "parent_id")]
            private uint ContactId { get; set; }

            /// <summary>
            /// Gets or sets the key of the value.
            /// </summary>
            /// <value>
            /// The key.
            /// </value>
            [MappingField(IsPrimaryKey = true)]
            public uint Key { get; set; }

            /// <summary>
            /// Gets or sets the value of the value.
            /// </summary>
            /// <value>
            /// The value.
            /// </value>
            [MappingField]
            public string Value { get; set; }

            #endregion properties

            #region constructors
            
            /// <summary>
            /// Initializes a new instance of the <see cref="ABMultiValueEntry"/> class.
            /// </summary>
            /// <param name="dataAccess">The data access.</param>
            private ABMultiValueEntry(IDataAccess dataAccess)
            {
                _dataAccess = dataAccess;
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="ABMultiValueEntry"/> class.
            /// </summary>
            /// <param name="dataAccess">The data access.</param>
            /// <param name="contactId">The contact id.</param>
            /// <param name="key">The key.</param>
            /// <exception cref="System.ArgumentNullException">key</exception>
            internal ABMultiValueEntry(IDataAccess dataAccess, uint contactId, AddressKey key)
            {
                // A key is required, because its ID becomes the Key column of the new row.
                if (key == null)
                {
                    throw new ArgumentNullException("key");
                }

                _dataAccess = dataAccess;
                ContactId = contactId;
                Key = key.ID;
                // Marks the entry for INSERT on its first Serialize call, because the row does not
                // exist yet.
                _isNewObject = true;
            }

            #endregion constructors

            #region public methods

            /// <summary>
            /// Deserializes the ab multi value entry array by parent id.
            /// </summary>
            /// <param name="dataAccess">The data access.</param>
            /// <param name="parentId">The parent id.</param>
            /// <returns></returns>
            public static ABMultiValueEntry[] DeserializeByParentId(IDataAccess dataAccess, uint parentId)
            {
                // Loads every row stored under the given parent, whatever its key. An unknown
                // parent gives an empty array, not null, because the caller reads Length directly.
                return dataAccess.Serializer.DeserializeArray<ABMultiValueEntry>(new Filter("parent_id", parentId));
            }

            /// <summary>
            /// Returns a <see cref="System.String" /> that represents this instance.
            /// </summary>
            /// <returns>
            /// A <see cref="System.String" /> that represents this instance.
            /// </returns>
            public override string ToString()
            {
                return "ContactId:{0};Key:{1};Value:{2}".FormatPlaceHolders(ContactId, Key, Value);
            }
            
            /// <summary>
            /// Serializes this instance.
            /// </summary>
            internal void Serialize()
            {
                // New rows are written with an explicit INSERT of parent_id, key and value.
                // Existing rows go through the serializer, which locates the row by the parent_id
                // and key pair marked as primary key.
                if (_isNewObject)
                {
                    _dataAccess.Store.AddParameter("parent_id", typeof(uint), ContactId);
                    _dataAccess.Store.AddParameter("key", typeof(uint), Key);
                    _dataAccess.Store.AddParameter("value", typeof(string), Value);
                    _dataAccess.Store.ExecuteNonReturnSQL("INSERT INTO ABMultiValueEntry (parent_id, key, value) VALUES (@parent_id, @key, @value)");
                }
                else
                {
                    _dataAccess.Serializer.Serialize(this);
                }

                // Cleared after the first save, so later calls update the same row instead of
                // inserting a duplicate.
                _isNewObject = false;
            }

            /// <summary>
            /// Destroys this instance.
            /// </summary>
            internal void Destroy()
            {
                // Deletes the row identified by parent_id and key. The object stays usable, and
                // _isNewObject is not reset.
                _dataAccess.Serializer.Destroy(this);
            }

            #endregion public methods
        }

        #endregion inner class ABMultiValueEntry
    }
}
