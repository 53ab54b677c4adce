#region Using

using System;
using System.Xml.Serialization;
using Evrefen.Common;

#endregion Using

namespace Evrefen.SysBackup.Data
{
	/// <summary>
	/// Handles a File that contains all variables for a backup file.
	/// </summary>
	[Serializable]
	public class BackupFile : IComparable<BackupFile>, ICloneable
	{
		/// <summary>
		/// The backup file name.
		/// </summary>
		private string _name;

		/// <summary>
		/// The file/folder type variable.
		/// </summary>
		private BackupElementType _type;

		/// <summary>
		/// The file/folder last changed time variable.
		/// </summary>
		private DateTime _lastwritetime;

		/// <summary>
		/// The file size in bytes variable.
		/// </summary>
		private long _size;

		/// <summary>
		/// Gets or sets the file name and fullpath.
		/// Example: C:\Documents and Settings\All Users\Documents.
		/// </summary>
		/// <value>File Name.</value>
		[XmlAttribute("file")]
		public string Name
		{
			get { return _name; }
			// Null is stored as empty, so a name that has been set is never null.
			set { _name = value == null ? string.Empty : value; }
		}

		/// <summary>
		/// Gets or sets the file/folder type variable.
		/// </summary>
		/// <value>File/Folder Type.</value>
		[XmlAttribute("type")]
		public BackupElementType Type
		{
			get { return _type; }
			set { _type = value; }
		}

		/// <summary>
		/// Gets or sets the file/folder last changed time on current opitmized system time instance variable.
		/// </summary>
		/// <value>File/Folder last changed Date.</value>
		[XmlAttribute("lastwritedate")]
		public DateTime LastWriteDate
		{
			get { return _lastwritetime; }
			set { _lastwritetime = value; }
		}

		/// <summary>
		/// Gets or sets the file size in bytes.
		/// Only filled when size preferences are seted.
		/// </summary>
		/// <value>File size in bytes.</value>
		[XmlAttribute("size")]
		public long Size
		{
			get { return _size; }
			set { _size = value; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BackupFile"/> class.
		/// </summary>
		public BackupFile()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BackupFile"/> class.
		/// </summary>
		/// <param name="fileName">The new file name and path.</param>
		/// <param name="backupType">Type of the backup element, file or folder.</param>
		public BackupFile(string fileName, BackupElementType backupType)
		{
			// The name goes through the property so a null argument becomes empty.
			this.Type = backupType;
			this.Name = fileName;
		}

		#region ICloneable Members

		/// <summary>
		/// Strings and value fields are immutable, so the copy shares nothing that can change with
		/// the original.
		/// </summary>
		public object Clone()
		{
			return new BackupFile(this.Name, this.Type)
				{
					LastWriteDate = this._lastwritetime,
					Size = this._size,
				};
		}

		#endregion ICloneable Members

		#region IComparable<BackupFile> Members

		/// <summary>
		/// Other is compared against this, so names sort in descending culture order: "B" sorts
		/// before "A".
		/// </summary>
		public int CompareTo(BackupFile other)
		{
			return other._name.CompareTo(this._name);
		}

		#endregion IComparable<BackupFile> Members
	}
}
