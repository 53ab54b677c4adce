using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using LumiSoft.Net.Mime.vCard;
using Evrefen.Common;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;
using Field = Evrefen.Serialization.Attributes.MappingFieldAttribute;
using TableName = Evrefen.Serialization.Attributes.TableAttribute;

namespace Evrefen.IDeviceLib.Data.iOS5
{
	/// <summary>
	/// Represents a File object in an iMessage
	/// </summary>
	[Serializable]
	[TableName(TableName = "madrid_attachment")]
	internal class IMessageAttachment : DataBase, IIMessageAttachment, ISerialize
	{
		/// <summary>
		/// Gets the primary key.
		/// </summary>
		[Field(FieldName = "rowid", IsPrimaryKey = true, IsIdentity = true)]
		public UInt32 ID { get; private set; }

		/// <summary>
		/// Gets or sets the attachment unique id.
		/// </summary>
		[Field(FieldName = "attachment_guid")]
		public String AttachmentGUID { get; set; }

		/// <summary>
		/// The _created date internal
		/// </summary>
		[Field(FieldName = "created_date")]
		private Double CreatedDateInternal { get; set; }

		/// <summary>
		/// Gets the file creation date.
		/// </summary>
		public DateTime CreatedDate
		{
			// The stored value goes through FixFromUnixDateTime before conversion, and the setter
			// applies FixToUnixDateTime after it, so the two must stay inverse or a round trip
			// will shift the date.
			get { return Helpers.FixFromUnixDateTime(CreatedDateInternal).FromUnixDateTime(); }
			set { CreatedDateInternal = Helpers.FixToUnixDateTime(value.ToUnixDateTime()); }
		}

		/// <summary>
		/// The _start date internal
		/// </summary>
		[Field(FieldName = "start_date")]
		private Double StartDateInternal { get; set; }

		/// <summary>
		/// Gets the file start date.
		/// </summary>
		public DateTime StartDate
		{
			// This uses the same conversion pair as CreatedDate and must stay symmetric with the
			// setter below.
			get { return Helpers.FixFromUnixDateTime(StartDateInternal).FromUnixDateTime(); }
			set { StartDateInternal = Helpers.FixToUnixDateTime(value.ToUnixDateTime()); }
		}

		/// <summary>
		/// Gets or sets the attachment full file path (platform dependent) or FileGUID from backup 
		/// for backup mode!!!!!!
		/// </summary>
		[Field(FieldName = "filename")]
		private String FilePath { get; set; }

		/// <summary>
		/// Gets the attachment file name only.
		/// </summary>
		private String FileName
		{
			// A null, empty or whitespace path gives a null name, which makes every extension
			// check below return false.
			get { return FilePath.IsNullOrTrimmedEmpty() ? null : Path.GetFileName(FilePath); }
		}

		/// <summary>
		/// Gets or sets the file path info.
		/// </summary>
		public FilePathInfo FileInfo
		{
			get
			{
				// In backup mode the stored value is resolved to a file inside the backup. If that
				// file does not exist, this falls through to a device file system path, and that
				// result is cached, so later reads never retry the backup lookup.
				if(_filePathInfo == null && Device.ShortMessage.IsBackupMode)
				{
					String path = GetRealFullFilePath(FilePath);
					FileInfo fileInfo = path == null ? null : new FileInfo(path);
					if(fileInfo != null && fileInfo.Exists)
					{
						// The null-coalescing keeps an earlier cached instance, so this object is
						// created only once.
						return _filePathInfo ?? (_filePathInfo = new FilePathInfo(path, FileName,
																				  (UInt64)fileInfo.Length,
																				  FileType.BackupFilePath));
					}
				}
				return _filePathInfo ?? (_filePathInfo = new FilePathInfo(Device.FileSystem, FilePath));
			}
			set
			{
				// Clear the cached stream, image, text reader and vCards so they are rebuilt from
				// the new path instead of the old file.
				_downloadedFileStream = null;
				_fileAsImage = null;
				_fileAsText = null;
				_vcard = null;
				if(value == null)
				{
					FilePath = null;
					return;
				}
				// Cache the given info and keep FilePath in step, so the mapped filename column
				// takes the new full path.
				_filePathInfo = value;
				FilePath = value.FullFilePath;
			}
		}

		/// <summary>
		/// Gets the file stream.
		/// </summary>
		public Stream FileStream
		{
			get
			{
				if(FilePath == null)
				{
					return null;
				}
				// Reopen when no stream exists yet or the cached one can no longer be read, for
				// example after a caller disposed it.
				if(_downloadedFileStream == null || !_downloadedFileStream.CanRead)
				{
					if(Device.ShortMessage.IsBackupMode)
					{
						if(File.Exists(FileInfo.Path))
						{
							// Opened with ReadWrite share so the backup file can still be opened
							// while another handle holds it.
							_downloadedFileStream = new FileStream(FileInfo.Path, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);
						}
					}
					else if(Device.FileSystem.Exists(FileInfo.FullFilePath))
					{
						// If the file is missing on the device the stream stays null, and this
						// check runs again on the next access.
						_downloadedFileStream = Device.FileSystem.Download(FileInfo.FullFilePath, (Action<string, ProgressEventArgs>)null);
					}
				}
				return _downloadedFileStream;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this file is image.
		/// </summary>
		public Boolean IsImageFile
		{
			get { return MIME_Type != null && MIME_Type.StartsWith("image", StringComparison.InvariantCultureIgnoreCase); }
		}

		/// <summary>
		/// Gets an image from file stream.
		/// </summary>
		public Image FileAsImage
		{
			get
			{
				// The image, text reader and vCard readers all share the one cached stream and
				// read from its current position, so an earlier consumer can leave it past the
				// start.
				if(_fileAsImage == null && FileStream != null && IsImageFile)
				{
					try
					{
						// A stream that is not a decodable image leaves the cache null, so every
						// access tries again.
						_fileAsImage = new Bitmap(FileStream);
					}
					catch
					{
						//do nothing, this is not an image throws ArgumentException
					}
				}
				return _fileAsImage;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this file is video.
		/// </summary>
		public Boolean IsVideoFile
		{
			get
			{
				return FileName != null && (FileName.EndsWith(".mov", StringComparison.InvariantCultureIgnoreCase)
											|| FileName.EndsWith(".mp4", StringComparison.InvariantCultureIgnoreCase)
											|| FileName.EndsWith(".m4v", StringComparison.InvariantCultureIgnoreCase));
			}
		}

		/// <summary>
		/// Gets a value indicating whether this file is audio message.
		/// </summary>
		public Boolean IsCoreAudioFormatFile
		{
			get { return FileName != null && FileName.EndsWith(".caf", StringComparison.InvariantCultureIgnoreCase); }
		}

		/// <summary>
		/// Gets the value indicating if this is text file.
		/// </summary>
		public Boolean IsTextFile
		{
			get
			{
				// vCard MIME types also start with "text", so they are excluded here and handled
				// only by FileAsVCard.
				return !IsVCardFile && MIME_Type != null
				       && MIME_Type.StartsWith("text", StringComparison.InvariantCultureIgnoreCase);
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is voice message.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is voice message; otherwise, <c>false</c>.
		/// </value>
		public Boolean IsVoiceMessage
		{
			get { return FileName != null && FileName.EndsWith(".aac", StringComparison.InvariantCultureIgnoreCase); }
		}

		/// <summary>
		/// The file as TextReader stream.
		/// </summary>
		public TextReader FileAsText
		{
			get
			{
				if(_fileAsText == null && FileStream != null && IsTextFile)
				{
					_fileAsText = new StreamReader(FileStream);
				}
				return _fileAsText;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this file is VCard file.
		/// </summary>
		public Boolean IsVCardFile
		{
			get
			{
				return MIME_Type != null && MIME_Type.StartsWith("text/vcard", StringComparison.InvariantCultureIgnoreCase);
			}
		}

		/// <summary>
		/// The file as VCard.
		/// </summary>
		public List<vCard> FileAsVCard
		{
			get
			{
				if(_vcard == null && FileStream != null && IsVCardFile)
				{
					// The stream is decoded with Windows code page 1252.
					_vcard = vCard.ParseMultiple(FileStream, Encoding.GetEncoding(1252));
				}
				// When there is nothing to parse, a new empty list is returned each time and never
				// cached, so a parse is tried again on the next access.
				return _vcard ?? new List<vCard>(0);
			}
		}

		/// <summary>
		/// Gets or sets the universal type identifier.
		/// </summary>
		[Field]
		public String UTI_Type { get; set; }

		/// <summary>
		/// Gets or sets the MIME type of the file.
		/// </summary>
		[Field]
		public String MIME_Type { get; set; }

		/// <summary>
		/// Gets or sets the transfer state.
		/// </summary>
		[Field(FieldName = "transfer_state")]
		public UInt32 TransferState { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this message was received.
		/// </summary>
		[Field(FieldName = "is_incoming")]
		public Boolean IsIncoming { get; set; }

		/// <summary>
		/// Gets or sets the message unique ID 
		/// </summary>
		[Field(FieldName = "message_id")]
		public UInt32 MessageId { get; set; }

		/// <summary>
		/// The _downloaded file stream
		/// </summary>
		private Stream _downloadedFileStream;

		/// <summary>
		/// The _VCard
		/// </summary>
		private List<vCard> _vcard;

		/// <summary>
		/// The _text reader
		/// </summary>
		private TextReader _fileAsText;

		/// <summary>
		/// The _file as image
		/// </summary>
		private Image _fileAsImage;

		/// <summary>
		/// The _file path info
		/// </summary>
		private FilePathInfo _filePathInfo;

		/// <summary>
		/// Initializes a new instance of the IMessageAttachment class.
		/// </summary>
		/// <param name="dataAccess">The data access.</param>
		private IMessageAttachment(IDataAccess dataAccess) : base(dataAccess)
		{

		}

		/// <summary>
		/// deserialize as public object
		/// </summary>
		/// <param name="dataAccess">The data access.</param>
		/// <param name="id">The id.</param>
		/// <returns>deserialized object</returns>
		public static IMessageAttachment Deserialize(IDataAccess dataAccess, UInt32 id)
		{
			return dataAccess.Serializer.Deserialize<IMessageAttachment>(new Filter("rowid", id));
		}

		/// <summary>
		/// public array deserialize
		/// </summary>
		/// <param name="dataAccess">The data access.</param>
		/// <param name="attachmentInfoGUID">The attachment info unique identifier.</param>
		/// <returns>deserialized object</returns>
		public static IMessageAttachment[] Deserialize(IDataAccess dataAccess, String attachmentInfoGUID)
		{
			return dataAccess.Serializer.DeserializeArray<IMessageAttachment>(new Filter("attachment_guid", attachmentInfoGUID));
		}

		/// <summary>
		/// Serialize
		/// </summary>
		public virtual void Serialize()
		{
			Manager.Serializer.Serialize(this);
		}

		/// <summary>
		/// Gets the real full path to the attachment.
		/// </summary>
		/// <param name="filePath">The file path.</param>
		private String GetRealFullFilePath(String filePath)
		{
			if(Device.ShortMessage.IsBackupMode)
			{
				String fileName = Path.GetFileName(filePath);
				// The lookup uses only the file name within the short message backup domain, so
				// any directory part of the stored path is ignored.
				IBackupNode node = Device.Backup.FindBackupFile(Device.ShortMessage.BackupDomain, fileName);
				if(node != null)
				{
					return node.Path;
				}
			}
			// Outside backup mode, or when no backup node matches, the stored path is returned
			// unchanged.
			return filePath;
		}
	}
}
