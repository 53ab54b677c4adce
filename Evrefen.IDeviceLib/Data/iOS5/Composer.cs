/*
 * Maps one row of the composer table to an object bound to columns by MappingField attributes. The
 * static Deserialize overloads read all rows, one row by composer_pid, or rows matched by name
 * with FilterType.PartOf. Serialize writes the instance back through the manager's Serializer.
 */
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;
using System;

namespace Evrefen.IDeviceLib.Data.iOS5
{
	[Serializable(), Table(TableName = "composer")]
	internal class Composer : DataBase, ICloneable, IComposer, ISerialize
	{
		private string _name;

		[MappingField(IsPrimaryKey = true, FieldName = "composer_pid", IsIdentity = true)]
		public long? ID { get; private set; }
		[MappingField(FieldName = "composer")]
		public string Name {
			get => _name;
			// Null is stored as empty, and SortName is reset to the new name each time, so set
			// SortName afterwards to keep another value.
			set {
				if (value == null)
					value = string.Empty;

				_name = value;

				SortName = value;
			}
		}
		[MappingField(FieldName = "sort_composer")]
		public string SortName { get; set; }
		[MappingField(FieldName = "representative_item_pid")]
		public long RepresentativeItemId { get; set; }
		[MappingField(FieldName = "grouping_key")]
		public byte[] GroupingKey { get; set; }
		[MappingField(FieldName = "cloud_status")]
		public long CloudStatus { get; set; }

		internal Composer(IDataAccess manager) : base(manager) { }

		internal static Composer[] Deserialize(IDataAccess manager)
		{
			return manager.Serializer.DeserializeArray<Composer>();
		}
		internal static Composer Deserialize(IDataAccess manager, long id)
		{
			return manager.Serializer.Deserialize<Composer>(new Filter("composer_pid", id));
		}
		internal static Composer[] Deserialize(IDataAccess manager, string name)
		{
			return manager.Serializer.DeserializeArray<Composer>(new Filter("composer", name, FilterType.PartOf));
		}

		public virtual void Serialize()
		{
			Manager.Serializer.Serialize(this);
		}

		public object Clone()
		{
			return MemberwiseClone();
		}

		public Composer CreateNewFromClone()
		{
			var composer = (Composer)Clone();
			// MemberwiseClone makes a shallow copy that shares GroupingKey. ID is cleared so the
			// copy holds no primary key.
			composer.ID = null;

			return composer;
		}
	}
}
