using System;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IPhoneLib.Data.iOS4
{
	/// <summary>
	/// The data object representation of the photo extras record type.
	/// </summary>
	[Serializable]
	[Table(TableName = "PhotoExtras")]
	internal class PhotoExtras : DataBase, IPhotoExtras, ISerialize
	{
		/// <summary>
		/// Gets the ID.
		/// </summary>
		/// <value>The ID.</value>
		[MappingField(IsPrimaryKey = true, IsIdentity = true, FieldName = "PrimaryKey")]
		public long? Id { get; private set; }
		/// <summary>
		/// Gets or sets the photo ID.
		/// </summary>
		/// <value>The photo ID.</value>
		[MappingField(FieldName = "foreignKey")]
		public long PhotoId { get; set; }
		/// <summary>
		/// Gets or sets the identifier.
		/// </summary>
		/// <value>The identifier.</value>
		[MappingField]
		public PhotoExtrasIdentifier Identifier { get; set; }
		/// <summary>
		/// Gets or sets the sequence.
		/// </summary>
		/// <value>The sequence.</value>
		[MappingField]
		public int Sequence { get; set; }
		/// <summary>
		/// Gets or sets the value.
		/// </summary>
		/// <value>The value.</value>
		[MappingField]
		public object Value { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="PhotoExtras"/> class.
		/// </summary>
		/// <param name="manager">The app Manager instance.</param>
		internal PhotoExtras(IDataAccess manager)
			: base(manager)
		{
			// New records start with Sequence -1 instead of 0 until a caller sets it.
			this.Sequence = -1;
		}

		/// <summary>
		/// Deserializes a <see cref="PhotoExtras"/> instance by its ID.
		/// </summary>
		/// <param name="manager">The app Manager instance.</param>
		/// <param name="id">The photo extras ID.</param>
		internal static PhotoExtras Deserialize(IDataAccess manager, int id)
		{
			if (manager == null)
			{
				throw new ArgumentNullException("manager", "The argument 'manager' can not be null.");
			}
			// Only ids from 1 to int.MaxValue are looked up; zero or negative throws before any
			// query.
			if (id <= 0)
			{
				throw new ArgumentOutOfRangeException("id", "The argument 'id' must be between 1 and int.Max");
			}
			// The column name here matches the FieldName of the Id mapping.
			return manager.Serializer.Deserialize<PhotoExtras>(new Filter("PrimaryKey", id));
		}

		/// <summary>
		/// Deserializes a <see cref="PhotoExtras"/> instance by its photo and identifier.
		/// </summary>
		/// <param name="manager">The app Manager instance.</param>
		/// <param name="photoId">The photo ID.</param>
		/// <param name="identifier">The identifier.</param>
		internal static PhotoExtras Deserialize(IDataAccess manager, int photoId, int identifier)
		{
			if (manager == null)
			{
				throw new ArgumentNullException("manager", "The argument 'manager' can not be null.");
			}
			// Both keys must be at least 1; each invalid argument is reported under its own name.
			if (photoId < 1)
			{
				throw new ArgumentOutOfRangeException("photoId", "The argument 'photoId' must be between 1 and int.Max");
			}
			if (identifier < 1)
			{
				throw new ArgumentOutOfRangeException("identifier", "The argument 'identifier' must be between 1 and int.Max");
			}
			// Both filters go into one lookup, keyed by the photo's foreign key and the
			// identifier's int value.
			return manager.Serializer.Deserialize<PhotoExtras>(new Filter("ForeignKey", photoId), new Filter("Identifier", identifier));
		}

		/// <summary>
		/// Writes through the serializer of the manager given at construction; Id is an identity
		/// column and has no public setter.
		/// </summary>
		public override void Serialize()
		{
			this.Manager.Serializer.Serialize<PhotoExtras>(this);			
		}
	}
}
