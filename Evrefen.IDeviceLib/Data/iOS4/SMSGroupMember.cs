using System;
using System.Globalization;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS4
{
	/// <summary>
	/// Ported from Evrefen.IPhoneLib.Data.iOS4.SMSGroupMember.
	/// Type of sms group database table
	/// </summary>
    [Serializable]
	[Table(TableName = "group_member")]
    internal class SMSGroupMember : DataBase, ICloneable, ISMSGroupMember, ISerialize
	{
        #region Properties
		/// <summary>
		/// Id
		/// </summary>
		[MappingField(FieldName = "rowid", IsPrimaryKey = true)]
		public int? ID { get; private set; }

		/// <summary>
		/// Id of group
		/// </summary>
		[MappingField(FieldName = "group_id")]
		public int GroupID { get; private set; }

		/// <summary>
		/// Phone number address of group member
		/// </summary>
		[MappingField]
		public string Address { get; private set; }

		/// <summary>
		/// Normalized phone number address of group member
		/// </summary>
		public PhoneNumber AddressNormalized { get { return PhoneNumber.Normalize(Address); } }

		/// <summary>
		/// Country code of group member phone number.
		/// </summary>
		[MappingField]
		public string Country { get; private set; }

		/// <summary>
		/// Country culture of group member phone number.
		/// </summary>
        public CultureInfo CountryCulture
		{
			// A null or blank country gives null rather than an exception. Any other value goes
			// straight to CreateSpecificCulture, which throws for a name it does not know.
			get
			{
                if (Country.IsNullOrTrimmedEmpty())
					return null;
				return CultureInfo.CreateSpecificCulture(Country);
			}
		}
		#endregion
		#region Constructors

		/// <summary>
		/// Private, so instances come only from the static Deserialize methods or from cloning.
		/// </summary>
		private SMSGroupMember(IDataAccess manager) :base(manager)
		{
		}
		#endregion

		#region Serialization Methods
		internal static SMSGroupMember Deserialize(IDataAccess manager, int id)
		{
			// Looks up a single member by primary key.
			return manager.Serializer.Deserialize<SMSGroupMember>(new Filter("rowid", id));
		}

        internal static SMSGroupMember[] DeserializeByGroupID(IDataAccess manager, int groupID)
		{
			// Returns every member of one group; the array may be empty.
			return manager.Serializer.DeserializeArray<SMSGroupMember>(new Filter("group_id", groupID));
		}

        internal static SMSGroupMember[] Deserialize(IDataAccess manager)
		{
			return manager.Serializer.DeserializeArray<SMSGroupMember>();
		}

		public override void Serialize()
		{
			// Group members are read-only here; writing back is not allowed.
			throw new NotSupportedException();
		}
		#endregion

        #region ICloneable Members
        /// <summary>
        /// Clone object
        /// </summary>
        /// <returns>Cloned object</returns>
        public object Clone()
        {
            // This is a shallow copy. The IDataAccess manager and the strings are shared with the
            // source object.
            return MemberwiseClone();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Create a new instance of an existing <see cref="SMSGroupMember"/> object but without the <see cref="ID"/> value.
        /// </summary>
        internal SMSGroupMember CreateNewFromClone()
        {
            SMSGroupMember container = (SMSGroupMember)Clone();
            // Clearing the key makes the copy count as a new row rather than another reference to
            // the original row.
            container.ID = null;
            return container;
        }
        #endregion
    }
}
