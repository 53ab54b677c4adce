/*
 * Reads rows of the "files" table into records through the data access serializer, either one row
 * by key or every row, and then fills in each record's local path and length. Records whose key is
 * null or shorter than three characters are dropped, so the array version can return fewer items
 * than there are rows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Backup
{
	[Serializable]
	[Table(TableName = "files")]
	internal class IOS10BackupFileRecord : Data.DataBase, IBackupFileRecord
	{
		[MappingField(FieldName = "fileId", IsIdentity = true, IsPrimaryKey = true)]
		public string Key { get; set; }

		[MappingField]
		public string Domain { get; set; }

		[MappingField(FieldName = "relativePath")]
		public string PathOnDevice { get; set; }

		[MappingField(FieldName = "flags")]
		public ushort Mode { get; set; }

		[MappingField(FieldName = "file")]
		public byte[] PlistFile { get; set; }

		/// <summary>
		/// Comes from the size of the PlistFile blob, not from the file on disk, and is zero when
		/// the blob is null.
		/// </summary>
		public long FileLength { get; set; }

		/// <summary>
		/// Built from the backup path, a subfolder named by the key's first two characters, and the
		/// key itself, so key "ab12cd" gives backupPath/ab/ab12cd.
		/// </summary>
		public string LocalPath { get; set; }

		public IOS10BackupFileRecord(IDataAccess manager)
			: base(manager)
		{
		}

		public static IOS10BackupFileRecord Deserialize(IDataAccess dataAccess, string key, string backupPath)
		{
			if(dataAccess is null)
				throw new ArgumentNullException(nameof(dataAccess));

			// Yields null when the serializer returns null or the key is too short.
			return AddAdditionalInfo(dataAccess.Serializer.Deserialize<IOS10BackupFileRecord>(new Filter("fileID", key)), backupPath);
		}

		public static IOS10BackupFileRecord[] Deserialize(IDataAccess dataAccess, string backupPath)
		{
			if(dataAccess is null)
				throw new ArgumentNullException(nameof(dataAccess));

			return AddAdditionalInfo(dataAccess.Serializer.DeserializeArray<IOS10BackupFileRecord>(), backupPath);
		}

		private static IOS10BackupFileRecord[] AddAdditionalInfo(IOS10BackupFileRecord[] items, string backupPath)
		{
			var result = new List<IOS10BackupFileRecord>();
			foreach(var item in items)
			{
				var resultItem = AddAdditionalInfo(item, backupPath);
				if(resultItem != null)
					result.Add(resultItem);
			}
			return result.ToArray();
		}

		private static IOS10BackupFileRecord AddAdditionalInfo(IOS10BackupFileRecord item, string backupPath)
		{
			if(item?.Key is null || item.Key.Length < 3)
				return null;

			var subFolder = item.Key.Substring(0, 2);
			item.LocalPath = Path.Combine(backupPath, subFolder, item.Key);
			if(string.IsNullOrEmpty(item.LocalPath))
				return null;
			item.FileLength = item.PlistFile?.Length ?? 0;
			return item;
		}
	}
}
