/*
 * Maps one row of the message table to an SMS or MMS, with static loaders by rowid, for all rows
 * or by search criteria. After the serializer fills a message, PostDeserialization loads its group
 * member, message group and additional infos by GroupID and rowid. Text and MMSImage fall back to
 * those infos. FindPerson matches the message against the contacts loaded with each Person, using
 * the group member's address when one exists, and caches the match. Stored fields such as the date
 * and the read flag are converted on each access.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using Evrefen.IPhoneLib.Data;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;
using System.Diagnostics;
using System.Windows.Forms;
using Evrefen.Common;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.IPhoneLib.Data.iOS4
{
	[Serializable]
	[Table(TableName = "message")]
	internal class SMSMessage : DataBase, ICloneable, ISMSMessage, ISerialize
	{
		/// <summary>
		/// Cache for FindPerson. It is only reused when non-null, and a memberwise clone shares it.
		/// </summary>
		private Person _person = null;
		private String _text = null;

		[MappingField(IsPrimaryKey = true, FieldName = "rowid")]
		public int? ID { get; internal set; }
		[MappingField]
		public String Address { get; internal set; }
		/// <summary>
		/// Normalized again from Address on every read; the result is not cached.
		/// </summary>
		public PhoneNumber AddressNormalized
		{
			get
			{
				return PhoneNumber.Normalize(Address);
			}
		}
	    /// <summary>
	    /// The stored column is a Unix-style timestamp as a double. Date converts it in both
	    /// directions on each access.
	    /// </summary>
	    [MappingField(FieldName = "Date")]
		internal virtual double DateInternal {get; set;}
	    public virtual DateTime Date
	    {
	        get { return DateInternal.FromUnixDateTime(); }
            set { DateInternal = value.ToUnixDateTime(); }
	    }
		/// <summary>
		/// Uses the current culture's short date and short time patterns, joined by one space.
		/// </summary>
		public String DateToShortDateTime
		{
			get
			{
				return String.Format("{0} {1}", Date.ToShortDateString(), Date.ToShortTimeString());
			}
		}

		/// <summary>
		/// A stored text that is not blank wins. Otherwise the property returns the decrypted text
		/// of the first additional info with ContentType Text. For example, a stored "  " plus a
		/// Text info returns the info's text. If neither exists, the result is null.
		/// </summary>
		[MappingField]
		public String Text
		{
			get
			{
				if(_text.IsNullOrTrimmedEmpty() == false)
					return _text;

				if(AdditionalInfos != null)
				{
					ISMSMessageAdditionalInfo addInfo = Array.Find(AdditionalInfos, (info) => { return info.ContentType == SMSContentType.Text; });
					if (addInfo != null)
						return addInfo.DecryptedMessageText;
				}
				return null;
			}
			set
			{
				_text = value;
			}
		}
		/// <summary>
		/// Image of the first additional info with ContentType Image. The result is null when there
		/// is none or before AdditionalInfos is loaded.
		/// </summary>
		public Image MMSImage
		{
			get
			{
				if(AdditionalInfos != null)
				{
					ISMSMessageAdditionalInfo addInfo = Array.Find(AdditionalInfos, (info) => { return info.ContentType == SMSContentType.Image; });
					if (addInfo != null)
						return addInfo.DataAsImage;
				}
				return null;
			}
		}
		[MappingField]
		public SMSType Flags { get; internal set; }
		[MappingField]
		public int Replace { get; internal set; }
		[MappingField]
		public String SVC_Center { get; internal set; }
		[MappingField(FieldName="group_id")]
		public int GroupID {get; internal set;}
		[MappingField(FieldName = "association_id")]
		public int AssociationID {get; internal set;}
		[MappingField]
		public int Height {get; internal set;}
		[MappingField]
		public int UIFlags { get; internal set; }
		[MappingField]
		public int Version { get; internal set; }
		[MappingField]
		public String Subject { get; internal set; }
		[MappingField]
		public String Country { get; internal set; }
		/// <summary>
		/// First tries Country as a culture name. If that throws, the property scans the specific
		/// cultures in GetCultures order and returns the first whose name contains Country as a
		/// hyphen-separated part, ignoring case. For example, a failing "us" would match "en-US".
		/// Blank Country or no match gives null.
		/// </summary>
		public CultureInfo CountryCulture
		{
			get
			{
				if (Country.IsNullOrTrimmedEmpty())
					return null;

				try
				{
					return CultureInfo.CreateSpecificCulture(Country);
				}
				catch
				{
					CultureInfo[] specificCultures = CultureInfo.GetCultures(CultureTypes.SpecificCultures);
					foreach (CultureInfo specificCulture in specificCultures)
					{
						if(specificCulture.Name.IsNullOrTrimmedEmpty() == false)
						{
							String[] RegionParts = specificCulture.Name.Split('-');
							if (RegionParts.Length == 2 && String.Equals(RegionParts[1], Country, StringComparison.InvariantCultureIgnoreCase))
								return specificCulture;
							
                            if (RegionParts.Length >= 2 && RegionParts.Any(regionCode => String.Equals(regionCode, Country, StringComparison.InvariantCultureIgnoreCase)))
							    return specificCulture;
						}
					}
				}
				return null;
			}
		}
		[MappingField]
		public Object Headers { get; internal set; }
		[MappingField]
		public Object Recipients { get; internal set; }
	    /// <summary>
	    /// Stored as an integer, where only 1 reads as true and any other value reads as false.
	    /// Setting Read writes 1 or 0.
	    /// </summary>
	    [MappingField(FieldName ="Read")]
        internal int ReadInternal { get; set; }
        public bool Read
	    {
            get { return ReadInternal == 1; }
            set { ReadInternal = value ? 1 : 0; }
	    }
	    public ISMSGroupMember GroupMember { get; internal set; }
		public ISMSMessageGroup MessageGroup {get; internal set;}
		public ISMSMessageAdditionalInfo[] AdditionalInfos { get; internal set; }

        protected internal SMSMessage(IDataAccess manager)
            :base(manager)
        {}
		#region IDataBase
		internal static SMSMessage Deserialize(IDataAccess manager, int id)
		{
            return manager.Serializer.Deserialize<SMSMessage>(new Filter("rowid", id));
		}
		internal static SMSMessage[] Deserialize(IDataAccess manager)
		{
            return manager.Serializer.DeserializeArray<SMSMessage>();
		}
        /// <summary>
        /// The criteria object supplies the serializer filter directly.
        /// </summary>
        internal static SMSMessage[] Deserialize(IDataAccess manager, ISearchCriterias criteria)
        {
            return manager.Serializer.DeserializeArray<SMSMessage>(criteria.DeserializationFilter);
        }
        public void Destroy()
        {
            Manager.Serializer.Destroy(this);
        }
        /// <summary>
        /// Loads every person. It looks up the first group member with this GroupID through this
        /// message's Manager, not personManager. If such a member exists, only its address is
        /// matched and the message's own address is never tried, even when no person matches. A
        /// null result is not cached, so the next call repeats the full scan.
        /// </summary>
        public Person FindPerson(IDataAccess personManager)
        {
            if (_person != null)
                return _person;

            Person[] persons = personManager.Serializer.DeserializeArray<Person>();
            if (persons == null)
                return null;

            bool assignedFromImessageID = false;
            SMSGroupMember[] members = SMSGroupMember.Deserialize(Manager);
            if (members != null)
            {
                SMSGroupMember member = Array.Find(members, (smsMember) => { return smsMember.GroupID == GroupID; });
                if(member != null)
                {
                    _person = Array.Find(persons, (person) => { return Array.Exists(person.Contacts, (contact) => { return member.AddressNormalized.Equals(contact.AddressNormalized) && contact.PersonID == person.ID; }); });
                    assignedFromImessageID = true;
                }
            }
            if(assignedFromImessageID == false)
                _person = Array.Find(persons, (person) => { return Array.Exists(person.Contacts, (contact) => { return AddressNormalized.Equals(contact.AddressNormalized) && contact.PersonID == person.ID; }); });

            return _person;
        }
		public override void Serialize()
		{
			Manager.Serializer.Serialize(this);
		}
		/// <summary>
		/// Each relation loads in its own try block, so a failure is traced and the other relations
		/// still load. GroupMember keeps its old value when there are no members. With several
		/// members, the last one wins. A message without an ID looks up additional infos for rowid
		/// 0.
		/// </summary>
		[PostDeserialization]
		void PostDeserialization()
		{
		    Trace.WriteLine(null, TraceLevel.Info, "PostDeserialize SMSMessage ->");
			
			try
			{
                SMSGroupMember[] members = SMSGroupMember.DeserializeByGroupID(Manager, GroupID);
                if (members != null && members.Length == 1)
                {
                    GroupMember = members[0];
                }
                else if(members != null && members.Length > 1)
                {
                    GroupMember = members[members.Length - 1];
                }
			}
			catch (Exception exc)
			{
				Trace.WriteLine(null, TraceLevel.Error, exc, "SMSMessage : GroupMember -> PostDeserialization");
			}
			try
			{
                MessageGroup = SMSMessageGroup.Deserialize(Manager, GroupID);
			}
			catch (Exception exc)
			{
				Trace.WriteLine(null, TraceLevel.Error, exc, "SMSMessage : MessageGroup -> PostDeserialization");
			}
			try
			{
                AdditionalInfos = SMSMessageAdditionalInfo.DeserializeByMessage(Manager, ID ?? 0);
			}
			catch (Exception exc)
			{
				Trace.WriteLine(null, TraceLevel.Error, exc, "SMSMessage : AdditionalInfos -> PostDeserialization");
			}

            Trace.WriteLine(null, TraceLevel.Info, "PostDeserialize SMSMessage <-");
		}
		#endregion IDataBase
		#region ICloneable
		/// <summary>
		/// Shallow copy: the clone shares the cached person, the group objects and the
		/// AdditionalInfos array.
		/// </summary>
		public object Clone()
		{
			return MemberwiseClone();
		}
		#endregion ICloneable
		#region Internal Methods
		/// <summary>
		/// Clears the primary key, so the copy no longer carries the source row's rowid.
		/// </summary>
		internal SMSMessage CreateNewFromClone()
		{
			SMSMessage message = (SMSMessage)this.Clone();
			message.ID = null;
			return message;
		}
		#endregion
	}
}
