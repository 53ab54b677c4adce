using System;
using Evrefen.Serialization;

namespace Evrefen.IPhoneLib.Data
{
	/// <summary>
	/// Base of the database row types. It holds the data access object that the static Deserialize
	/// helpers pass in.
	/// </summary>
	internal abstract class DataBase
	{
		#region Properties
		/// <summary>
		/// Version markers shared by the derived table types. Their meaning is defined where they
		/// are compared.
		/// </summary>
		protected const byte FIRMWARE_V3_MEDIA_MINOR_NUMBER = 46;
        protected const byte FIRMWARE_V4_MESSAGE_VERSION_NUMBER = 17;
		protected const string FIRMWARE_3_EXCLUDE_TAG = "Firmware3";
        protected const string FIRMWARE_4_EXCLUDE_TAG = "Firmware4";

		/// <summary>
		/// Set once in the constructor. Derived types pass the manager they were deserialized with.
		/// </summary>
		protected internal IDataAccess Manager { get; private set; }

        /// <summary>
        /// Property to place static member of <see cref="DeviceManager"/>
        /// </summary>
        protected internal DeviceManager DeviceManager { get { return Evrefen.IPhoneLib.DeviceManager.GetInstance(); } }

        /// <summary>
        /// Property to place static member of <see cref="DeviceManager.SystemVersion"/>
        /// </summary>
        internal SystemVersion SystemVersion
        {
            get
            {
                // Without a connected device manager, a 0.0 version stands in. Any check such as
                // "Major < 5" then takes the oldest branch.
                if (DeviceManager != null)
                    return DeviceManager.SystemVersion;

                return new SystemVersion(new System.Version(0, 0), null, null, "iOS");
            }
        }
		#endregion
		#region Constructors and Destructors
		protected DataBase(IDataAccess manager)
		{
			Manager = manager;
		}
		#endregion

        #region Methods

        /// <summary>
        /// Every row type must decide whether writing back is allowed; read-only types throw.
        /// </summary>
        public abstract void Serialize();

        /// <summary>
        /// Seek the _smsdatabase for the message version number. 
        /// </summary>
        /// <returns>Version number or 0 on error/not found</returns>
        static protected internal byte GetMessageDatabaseVersionNr(IDataAccess manager)
        {
            // The result is only logged here and passed on unchanged. The summary gives 0 as the
            // value on error or when nothing is found.
            byte databaseversion = IPhoneLib.Data.iOS4.MailMessageVersion.GetMailMessageDatabaseVersion(manager);

            Common.Trace.WriteLine(null, System.Diagnostics.TraceLevel.Verbose, "Database Version '{0}'".FormatPlaceHolders(databaseversion));
            return databaseversion;
        }
        #endregion
    }
}
