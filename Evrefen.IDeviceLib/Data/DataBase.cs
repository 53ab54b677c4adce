using System.Linq;
using Evrefen.Serialization;

namespace Evrefen.IDeviceLib.Data
{
    /// <summary>
    /// Base of the database row types. It holds the data access object that the static Deserialize
    /// helpers pass in, and reaches the connected device for paths and the iOS version.
    /// </summary>
    internal abstract class DataBase
    {
        /// <summary>
        /// Exclude tags of the mapping attributes for columns that older firmware lacks.
        /// </summary>
        protected const string FIRMWARE_3_EXCLUDE_TAG = "Firmware3";
        protected const string FIRMWARE_4_EXCLUDE_TAG = "Firmware4";

        protected internal IDataAccess Manager { get; private set; }

        /// <summary>
        /// The one device of the process (<see cref="Evrefen.IDeviceLib.Device.GetInstance()"/>).
        /// </summary>
        protected internal Device Device
        {
            get { return Device.GetInstance(); }
        }

        protected DataBase(IDataAccess manager)
        {
            Manager = manager;
        }

        /// <summary>
        /// The version number of the mail database (0 when not found).
        /// </summary>
        protected internal static byte GetMessageDatabaseVersionNr(IDataAccess manager)
        {
            return iOS4.MailMessageVersion.GetMailMessageDatabaseVersion(manager);
        }

        /// <summary>
        /// Writes the row back through its data access object; row types with firmware-specific
        /// columns override it.
        /// </summary>
        public virtual void Serialize()
        {
            // The serializer maps by its type argument, so it is called with the row's own type.
            var serialize = Manager.Serializer.GetType().GetMethods()
                                   .First(m => m.Name == "Serialize" && m.IsGenericMethod && m.GetParameters().Length == 1);
            serialize.MakeGenericMethod(GetType()).Invoke(Manager.Serializer, new object[] { this });
        }
    }
}
