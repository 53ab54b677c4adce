/*
 * Maps rows of the genre table to Genre objects and back, using the serializer of the data manager
 * passed to the constructor. The static loaders read rows through that serializer, and Serialize
 * writes an instance back through the same one. Clones are shallow, and CreateNewFromClone clears
 * the identity key on the copy.
 */
using System;
using Evrefen.Serialization;
using Evrefen.Serialization.Helper;
using Evrefen.Serialization.Attributes;

namespace Evrefen.IDeviceLib.Data.iOS6
{
	[Serializable]
	[Table(TableName = "genre")]
	internal class Genre: DataBase, ICloneable, IGenre, ISerialize
	{
		[MappingField(IsPrimaryKey = true, IsIdentity = true, FieldName = "genre_id")]
		public long? ID
		{
			get;
			private set;
		}

		[MappingField(FieldName = "genre")]
		public string Name
		{
			get;
			set;
		}

		[MappingField(FieldName = "grouping_key")]
		public byte[] GroupingKey
		{
			get;
			set;
		}

		[MappingField(FieldName = "cloud_status")]
		public long CloudStatus
		{
			get;
			set;
		}

		[MappingField(FieldName = "representative_item_pid")]
		public long RepresentativeItemId
		{
			get;
			set;
		}

		internal Genre(
			IDataAccess manager)
			: base(manager)
		{
		}

		internal static Genre[] Deserialize(
			IDataAccess manager)
		{
			return manager.Serializer.DeserializeArray<Genre>();
		}

		internal static Genre Deserialize(
			IDataAccess manager,
			long genreID)
		{
			return manager.Serializer.Deserialize<Genre>(
				new Filter("genre_id", genreID));
		}

		internal static Genre[] Deserialize(
			IDataAccess manager,
			string genreName)
		{
			// An exact name match is tried first and wrapped in a one-element array; only when
			// none is found does the lookup fall back to partial name matching.
			Genre result = manager.Serializer.Deserialize<Genre>(
				new Filter("genre", genreName));
			if (result != null)
			{
				return new Genre[] { result };
			}
			return manager.Serializer.DeserializeArray<Genre>(
				new Filter("genre", genreName, FilterType.PartOf));
		}

		public virtual void Serialize()
		{
			this.Manager.Serializer.Serialize(this);
		}

		public object Clone()
		{
			return this.MemberwiseClone();
		}

		public Genre CreateNewFromClone()
		{
			// MemberwiseClone is shallow, so the copy shares the GroupingKey array with the
			// original.
			Genre result = (Genre)this.Clone();
			// ID is the identity primary key, so the copy carries none.
			result.ID = null;
			return result;
		}
	}
}
