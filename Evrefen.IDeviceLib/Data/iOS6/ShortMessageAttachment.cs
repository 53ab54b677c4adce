using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using LumiSoft.Net.Mime.vCard;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.iOS6
{
	/// <summary>
	/// An attachment of the message database (iOS 6 and later). The file behaviour is the one of
	/// the iOS 5 IMessageAttachment; the table and its columns are those of iOS 6.
	/// </summary>
	[Serializable]
	[Table(TableName = "attachment")]
	internal class ShortMessageAttachment : DataBase, IIMessageAttachment, IDestroy
	{
		private Stream _downloadedFileStream;
		private List<vCard> _vcard;
		private TextReader _fileAsText;
		private Image _fileAsImage;
		private FilePathInfo _filePathInfo;

		private ShortMessageAttachment(IDataAccess dataAccess) : base(dataAccess) { }

		[MappingField(FieldName = "rowid", IsPrimaryKey = true, IsIdentity = true)]
		public uint ID { get; private set; }

		[MappingField(FieldName = "guid")]
		public string AttachmentGUID { get; set; }

		[MappingField(FieldName = "created_date")]
		private double CreatedDateInternal { get; set; }

		public DateTime CreatedDate
		{
			get { return Helpers.FixFromUnixDateTime(CreatedDateInternal).FromUnixDateTime(); }
			set { CreatedDateInternal = Helpers.FixToUnixDateTime(value.ToUnixDateTime()); }
		}

		[MappingField(FieldName = "start_date")]
		private double StartDateInternal { get; set; }

		public DateTime StartDate
		{
			get { return Helpers.FixFromUnixDateTime(StartDateInternal).FromUnixDateTime(); }
			set { StartDateInternal = Helpers.FixToUnixDateTime(value.ToUnixDateTime()); }
		}

		/// <summary>
		/// Stored as "~/Library/SMS/Attachments/..." (the home of the mobile user).
		/// </summary>
		[MappingField(FieldName = "filename")]
		private string FilePath { get; set; }

		private string FileName
		{
			get { return FilePath.IsNullOrTrimmedEmpty() ? null : Path.GetFileName(FilePath); }
		}

		public FilePathInfo FileInfo
		{
			get
			{
				// In backup mode the backup is searched by bare file name within the attachment
				// domain.
				if (_filePathInfo == null && Device.ShortMessage.IsBackupMode && FileName != null)
				{
					// If the backup has no matching file, control falls through to the device
					// path. That device path info is then cached, so the backup is not searched
					// again.
					IBackupNode node = Device.Backup.FindBackupFile(Device.ShortMessage.BackupAttachmentDomain, FileName);
					if (node != null && File.Exists(node.Path))
						return _filePathInfo = new FilePathInfo(node.Path, FileName, (ulong)new FileInfo(node.Path).Length, FileType.BackupFilePath);
				}
				// "~/" stands for the mobile user's home and is expanded. Example:
				// "~/Library/SMS/Attachments/ab/x.jpg" becomes
				// "/var/mobile/Library/SMS/Attachments/ab/x.jpg". Other paths are used as stored.
				return _filePathInfo ?? (_filePathInfo = new FilePathInfo(Device.FileSystem, FilePath != null && FilePath.StartsWith("~/") ? "/var/mobile/" + FilePath.Substring(2) : FilePath));
			}
			set
			{
				// Every cached view of the file is dropped so the stream, image, text and vCards
				// are rebuilt from the new file. FilePath is updated as well so it matches.
				_downloadedFileStream = null;
				_fileAsImage = null;
				_fileAsText = null;
				_vcard = null;
				_filePathInfo = value;
				FilePath = value == null ? null : value.FullFilePath;
			}
		}

		public Stream FileStream
		{
			get
			{
				if (FilePath == null)
					return null;
				// A stream that has been closed (CanRead false) is reopened rather than returned.
				if (_downloadedFileStream == null || !_downloadedFileStream.CanRead)
				{
					if (FileInfo.Type == FileType.BackupFilePath)
					{
						// FileShare.ReadWrite lets the file be opened while another process holds
						// it for writing. A missing file leaves the stream null.
						if (File.Exists(FileInfo.Path))
							_downloadedFileStream = new FileStream(FileInfo.Path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
					}
					else if (Device.FileSystem.Exists(FileInfo.FullFilePath))
					{
						_downloadedFileStream = Device.FileSystem.Download(FileInfo.FullFilePath);
					}
				}
				return _downloadedFileStream;
			}
		}

		public bool IsImageFile
		{
			get { return MIME_Type != null && MIME_Type.StartsWith("image", StringComparison.InvariantCultureIgnoreCase); }
		}

		public Image FileAsImage
		{
			get
			{
				// The image, text and vCard views share this one stream. They do not collide
				// because the MIME checks make at most one of them apply.
				if (_fileAsImage == null && IsImageFile && FileStream != null)
				{
					try
					{
						// Bitmap keeps reading from the stream, so the stream must stay open while
						// the image is used.
						_fileAsImage = new Bitmap(FileStream);
					}
					catch (ArgumentException)
					{
						// not an image
					}
				}
				// When decoding fails the result stays null, and each access tries again.
				return _fileAsImage;
			}
		}

		public bool IsVideoFile
		{
			get
			{
				// Either a video MIME type or one of the .mov, .mp4 or .m4v extensions is enough.
				return (MIME_Type != null && MIME_Type.StartsWith("video", StringComparison.InvariantCultureIgnoreCase))
					|| (FileName != null && (FileName.EndsWith(".mov", StringComparison.InvariantCultureIgnoreCase)
					|| FileName.EndsWith(".mp4", StringComparison.InvariantCultureIgnoreCase)
					|| FileName.EndsWith(".m4v", StringComparison.InvariantCultureIgnoreCase)));
			}
		}

		public bool IsCoreAudioFormatFile
		{
			get { return FileName != null && FileName.EndsWith(".caf", StringComparison.InvariantCultureIgnoreCase); }
		}

		public bool IsTextFile
		{
			// "text/vcard" also starts with "text", so vCards are excluded here and handled by
			// FileAsVCard.
			get { return !IsVCardFile && MIME_Type != null && MIME_Type.StartsWith("text", StringComparison.InvariantCultureIgnoreCase); }
		}

		public bool IsVoiceMessage
		{
			get { return FileName != null && (FileName.EndsWith(".amr", StringComparison.InvariantCultureIgnoreCase) || FileName.EndsWith(".aac", StringComparison.InvariantCultureIgnoreCase)); }
		}

		public TextReader FileAsText
		{
			get
			{
				if (_fileAsText == null && IsTextFile && FileStream != null)
					_fileAsText = new StreamReader(FileStream);
				return _fileAsText;
			}
		}

		public bool IsVCardFile
		{
			get { return MIME_Type != null && MIME_Type.StartsWith("text/vcard", StringComparison.InvariantCultureIgnoreCase); }
		}

		public List<vCard> FileAsVCard
		{
			get
			{
				if (_vcard == null && IsVCardFile && FileStream != null)
					_vcard = vCard.ParseMultiple(FileStream, Encoding.UTF8);
				// Returns an empty list instead of null, so callers can iterate without a check.
				return _vcard ?? new List<vCard>(0);
			}
		}

		[MappingField(FieldName = "uti")]
		public string UTI_Type { get; set; }

		[MappingField(FieldName = "mime_type")]
		public string MIME_Type { get; set; }

		[MappingField(FieldName = "transfer_state")]
		public uint TransferState { get; set; }

		[MappingField(FieldName = "is_outgoing")]
		private bool IsOutgoing { get; set; }

		public bool IsIncoming
		{
			get { return !IsOutgoing; }
			set { IsOutgoing = !value; }
		}

		/// <summary>
		/// The attachments of one message, through message_attachment_join.
		/// </summary>
		internal static ShortMessageAttachment[] Deserialize(IDataAccess dataAccess, uint messageID)
		{
			// The attachments are joined through message_attachment_join in one query rather than
			// one lookup per join row.
			var dataSet = dataAccess.Store.ExecuteSQL("SELECT a.* FROM attachment a INNER JOIN message_attachment_join maj ON maj.attachment_id = a.rowid WHERE maj.message_id = @message_id",
				new[] { new Filter("message_id", messageID) });
			return dataAccess.Serializer.DeserializeArray<ShortMessageAttachment>(dataSet);
		}

		public void Destroy()
		{
			this.Manager.Serializer.Destroy(this);
		}
	}
}
