using System.Linq;
using Evrefen.IDeviceLib.Data;

namespace Evrefen.IDeviceLib
{
    /// <summary>
    /// The address book of the device (AddressBook.sqlitedb): the persons and their contact entries
    /// (phone numbers, mail addresses, ...).
    /// </summary>
    public class DeviceContact : DeviceDataAccess
    {
        private IPerson[] _cachedPersons;
        private DeviceDataAccess _images;

        /// <summary>
        /// The images database of the address book (the persons' pictures).
        /// </summary>
        internal DeviceDataAccess Images
        {
            // Created on first use and dropped again by ClearCache.
            get { return _images ?? (_images = new DeviceDataAccess(DatabaseType.Contact, Device, TempPath, DeviceDirectories.GetAddressbookImagesDatabasePath(Device))); }
        }

        /// <summary>
        /// The -wal and -shm files of the database are passed along with the main file.
        /// </summary>
        internal DeviceContact(Device device, string tempPath)
            : base(DatabaseType.Contact, device, tempPath, DeviceDirectories.GetAddressbookDatabasePath(device),
                new[] { DeviceDirectories.GetAddressbook_WALDatabasePath(device), DeviceDirectories.GetAddressbook_SHMDatabasePath(device) })
        {
        }

        public IPerson[] GetPersons(bool reload, bool orderedByName = false)
        {
            // Persons are cached. reload re-reads the database first; when it is not accessible,
            // an empty array is cached.
            if (reload || _cachedPersons == null)
            {
                if (reload)
                    ReInitialize();
                _cachedPersons = IsAccessible ? Data.iOS4.Person.Deserialize(Database, false).Cast<IPerson>().ToArray() : new IPerson[0];
            }
            if (!orderedByName)
                return _cachedPersons;
            // The ordered copy is made on every call; the cache keeps the order in which persons
            // were read.
            return _cachedPersons.OrderBy(p => p.LastName).ThenBy(p => p.FirstName).ToArray();
        }

        public IContact[] GetContacts(bool reload)
        {
            if (reload)
                ReInitialize();
            // Contacts are not cached; each call deserializes again.
            return IsAccessible ? Data.iOS4.Contact.Deserialize(Database).Cast<IContact>().ToArray() : new IContact[0];
        }

        internal override void ClearCache()
        {
            base.ClearCache();
            _cachedPersons = null;
            // The images database is cleared as well and recreated on its next access.
            _images?.ClearCache();
            _images = null;
        }
    }
}
