using System;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS4
{
	/// <summary>
	/// Ported from Evrefen.IPhoneLib.Data.iOS4 (PropertyType 5 and 16 are named Address and Ringtone here).
	/// One entry of the "ABMultiValue" table: a phone number, e-mail, web address or similar value
	/// belonging to the person in PersonID.
	/// </summary>
	[Serializable]
	[Table(TableName = "ABMultiValue")]
	internal class Contact : DataBase, ICloneable, IContact
	{
	    public override void Serialize()
	    {
	        Manager.Serializer.Serialize(this);
	    }

		[MappingField(IsPrimaryKey = true, FieldName = "uid")]
		public uint? ID { get; private set;}
		[MappingField(FieldName = "record_id")]
        public uint PersonID { get; set;}
		[MappingField]
        public PropertyType Property { get; set;}
		[MappingField]
        public int Identifier {get;set;}
		[MappingField]
		public int Label {get;set;}
		/// <summary>
		/// Derived from Property and the numeric Label; any combination not listed falls back to
		/// Other.
		/// </summary>
		public CommunicationType CommunicationType
		{
			get
			{
				CommunicationType type = CommunicationType.Other;
                switch (Property)
                {
                    case PropertyType.Email:
                    // Unknown properties share the e-mail label mapping.
                    case PropertyType.Address:
                        switch (Label)
                        {
                            case 2:
                                type = CommunicationType.Other;
                                break;
                            case 1:
                                type = CommunicationType.Company_Email;
                                break;
                            // Label 3 maps to a telephone type here even under the e-mail
                            // property.
                            case 3:
                                type = CommunicationType.Private_Telephone_1;
                                break;
                            case 7:
                                type = CommunicationType.Other;
                                break;
                        }
                        break;
                    // Labels 1 and 6 both map to the same fax type.
                    case PropertyType.PhoneFax:
                        switch (Label)
                        {
                            case 1:
                                type = CommunicationType.Private_Telefax_1;
                                break;
                            case 2:
                                type = CommunicationType.Private_Mobile;
                                break;
                            case 3:
                                type = CommunicationType.Private_Telephone_2;
                                break;
                            case 5:
                                type = CommunicationType.Private_Telephone_1;
                                break;
                            case 6:
                                type = CommunicationType.Private_Telefax_1;
                                break;
                            case 7:
                                type = CommunicationType.Other;
                                break;
                            case 8:
                                type = CommunicationType.IPhone;
                                break;
                            case 9:
                                type = CommunicationType.Pager;
                                break;
                            case 10:
                                type = CommunicationType.CentralOffice;
                                break;
                        }
                        break;
                    // Every System entry is treated as iTunes regardless of Label.
                    case PropertyType.Ringtone:
                        type = CommunicationType.System_iTunes;
                        break;
                    case PropertyType.Website:
                        switch (Label)
                        {
                            case 2:
                                type = CommunicationType.Website_Company;
                                break;
                            case 4:
                                type = CommunicationType.Website;
                                break;
                            case 5:
                                type = CommunicationType.Website_Private;
                                break;
                        }
                        break;
                    default:
                        type = CommunicationType.Other;
                        break;
                }
				return type;
			}
		}
		[MappingField(FieldName = "value")]
        public String Address {get;set;}
		public PhoneNumber AddressNormalized
		{
			get
			{
				return PhoneNumber.Normalize(Address);
			}
		}

		/// <summary>
		/// Label holds the row number of the label (ABMultiValueLabel); the tone entries hold the
		/// negative Ringtone and SMSTone values instead.
		/// </summary>
		public IContactLabel ContactType
		{
			get { return Label > 0 ? ContactLabel.GetContactLabel(Manager, Label) : null; }
		}

		public LabelType LabelType
		{
			get
			{
				if (Label < 0)
					return (LabelType)Label;
				return ContactType == null ? LabelType.Other : ContactType.LabelType;
			}
		}

		#region contructor
        private Contact(IDataAccess manager)
            : base(manager)
		{}

        /// <summary>
        /// A new entry of a person, not yet in the database (ID null).
        /// </summary>
        internal Contact(IDataAccess manager, uint personID, PropertyType property, int label, string value)
            : base(manager)
        {
            PersonID = personID;
            Property = property;
            Label = label;
            Address = value;
        }
		#endregion contructor
		#region methods
		#region static members
		internal static Contact Deserialize(IDataAccess manager, int id)
		{
            return manager.Serializer.Deserialize<Contact>((new Filter("uid", id)));
		}
		internal static Contact[] DeserializeByPersonID(IDataAccess manager, uint personID)
		{
            return manager.Serializer.DeserializeArray<Contact>(new Filter("record_id", personID));
		}
		internal static Contact[] Deserialize(IDataAccess manager)
		{
            return manager.Serializer.DeserializeArray<Contact>();
		}
		#endregion static members
		public void Destroy()
		{
			Manager.Serializer.Destroy(this);
		}
		#region ICloneable
		public object Clone()
		{
			return MemberwiseClone();
		}
		#endregion ICloneable
		#region Internal Methods
        /// <summary>
        /// Clearing ID makes the copy save as a new row; PersonID and Address are copied unchanged.
        /// </summary>
        internal Contact CreateNewFromClone()
		{
			Contact contact = (Contact)Clone();
			contact.ID = null;
			return contact;
		}
		#endregion Internal Methods
		#endregion methods
	}
}
