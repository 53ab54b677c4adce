/*
 * Maps rows of the genre table onto Genre objects. It loads them in full, by id or by name through
 * the IDataAccess serializer, writes one back with Serialize, and can produce a copy with its
 * identity key cleared.
 */
using System;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS7
{
	[Serializable]
	[Table(TableName = "genre")]
	internal class Genre : DataBase, ICloneable, IGenre, ISerialize
	{
		#region Properties
		[MappingField(IsPrimaryKey = true, IsIdentity = true, FieldName = "genre_id")]
		public long? ID { get; private set; }
		[MappingField(FieldName = "genre")]
		public string Name { get; set; }
		[MappingField(FieldName = "grouping_key")]
		public byte[] GroupingKey { get; set; }
		[MappingField(FieldName = "cloud_status")]
		public long CloudStatus { get; set; }
		[MappingField(FieldName = "representative_item_pid")]
		public long RepresentativeItemId { get; set; }
		#endregion
		#region Init
		internal Genre(IDataAccess manager): base(manager) {}
		#endregion
		#region Methods
		internal static Genre[] Deserialize(IDataAccess manager)
		{
			return manager.Serializer.DeserializeArray<Genre>();
		}
		internal static Genre Deserialize(IDataAccess manager, long genreID)
		{
			return manager.Serializer.Deserialize<Genre>(new Filter("genre_id", genreID));
		}
		/// <summary>
		/// Tries a plain Filter on the genre column first, and a hit returns a one-element array
		/// without running the PartOf query. A miss falls back to a PartOf Filter that may return
		/// several rows.
		/// </summary>
		internal static Genre[] Deserialize(IDataAccess manager, string genreName)
		{
			Genre genre = manager.Serializer.Deserialize<Genre>(new Filter("genre", genreName));
			if (genre != null) return new[] { genre };
			return manager.Serializer.DeserializeArray<Genre>(new Filter("genre", genreName, FilterType.PartOf));
		}
		public virtual void Serialize()
		{
			Manager.Serializer.Serialize(this);
		}
		#endregion
		#region ICloneable Support
		public object Clone()
		{
			return MemberwiseClone();
		}

		/// <summary>
		/// Shallow copy that shares GroupingKey with the original; ID is reset to null so no row id
		/// is carried over.
		/// </summary>
		public Genre CreateNewFromClone()
		{
			Genre clone = (Genre)Clone();
			clone.ID = null;
			return clone;
		}
		#endregion
	}
}
