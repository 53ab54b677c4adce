/*
 * Holds two plain data records: a personal folder file's profile, name, comment, path, size and
 * backup choice, and an attachment type's extension, description and blocked state. Every property
 * reads or writes its own backing field with no checks or conversion, so callers fill the objects
 * after construction and read them back unchanged.
 */
using System.IO;

namespace Evrefen.Outlook.Data
{
	#region PST File class
	
	/// <summary>
	/// The PSTFile class contains all fields related to a Personal Folder file.
	/// </summary>
	internal class PSTFile
	{
		#region Members
	
		private string _profile = null;
		private string _name = null;
		private string _comment = null;
		private string _filepath = null;
		private string _filename = null;
		private long _size = 0;
		/// <summary>
		/// Nothing here derives this text from _size, so a caller that changes FileSize must also
		/// set FormatedSize to keep the two matching.
		/// </summary>
		private string _formatetsize = null;
		/// <summary>
		/// Starts false, so a new record is not marked for backup until a caller sets DoBackup.
		/// </summary>
		private bool _dobackup = false;
		
		#endregion	//	members
		
		#region Properties
		
		internal string Profile
		{
			get
			{
				return _profile;
			}
			set
			{
				_profile = value;
			}
		}
		
		internal string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}
		
		internal string Comment
		{
			get
			{
				return _comment;
			}
			set
			{
				_comment = value;
			}
		}
		
		internal string FilePath
		{
			get
			{
				return _filepath;
			}
			set
			{
				_filepath = value;
			}
		}
		
		internal string FileName
		{
			get
			{
				return _filename;
			}
			set
			{
				_filename = value;
			}
		}
		
		internal long FileSize
		{
			get
			{
				return _size;
			}
			set
			{
				_size = value;
			}
		}
		
		internal string FormatedSize
		{
			get
			{
				return _formatetsize;
			}
			set
			{
				_formatetsize = value;
			}
		}
		
		internal bool DoBackup
		{
			get
			{
				return _dobackup;
			}
			set
			{
				_dobackup = value;
			}
		}
		
		#endregion	//	properties
		
		#region Constructor
		
		/// <summary>
		/// Leaves every string null and the size 0 until the properties are set.
		/// </summary>
		internal PSTFile()
		{
		}
		
		#endregion
		
	}

	#endregion
	
	#region Attachment class
	
	/// <summary>
	/// The Attachment class containis all fields associated with an attached file.
	/// </summary>
	internal class Attachment
	{
		#region Members
		
		private string _extension;
		private string _description;
		private bool _blocked = false;
		
		#endregion	//  members
		
		#region Properties
		
		internal string Extension
		{
			get
			{
				return this._extension;
			}
			set
			{
				this._extension = value;
			}
		}
		
		internal string Description
		{
			get
			{
				return this._description;
			}
			set
			{
				this._description = value;
			}
		}
		
		internal bool Blocked
		{
			get
			{
				return this._blocked;
			}
			set
			{
				this._blocked = value;
			}
		}
		
		#endregion	//	properties
		
		#region Constructor
		
		/// <summary>
		/// Extension and Description stay null and Blocked stays false until assigned.
		/// </summary>
		internal Attachment() {}
		
		#endregion

	}

	#endregion

}
