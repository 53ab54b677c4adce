/*
 * Maps a WhatsApp media-item row and locates its file. FileInfo uses a backup copy when the app is
 * read in backup mode and one is found; otherwise it uses a device path built by ToFilePathInfo.
 * FileStream opens that file and caches the stream. FileAsImage, FileAsText and, for .vcf names,
 * FileAsVCard read from that cached stream. Each file-kind check matches extensions against the
 * name taken from the media path. Deserialize loads the item for one message, and Destroy deletes
 * its row.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using LumiSoft.Net.Mime.vCard;
using Evrefen.Serialization;
using Evrefen.Serialization.Attributes;
using Evrefen.Serialization.Helper;

namespace Evrefen.IDeviceLib.Data.WhatsApp2
{
	/// <summary>
	/// The media item of a WhatsApp message (ChatStorage.sqlite). The file behaviour is the one of
	/// the message database's attachment (iOS6.ShortMessageAttachment); the kind of file is told by
	/// its extension, as the media item has no MIME type column.
	/// </summary>
	[Serializable]
	[Table(TableName = "ZWAMEDIAITEM")]
	internal class Attachment : DataBase, IWhatsAppAttachment, IDestroy
	{
		/// <summary>
		/// The local paths of the media item are relative to the app's Library folder.
		/// </summary>
		private const string LIBRARY = "/Library/";

		private Stream _downloadedFileStream;
		private List<vCard> _vcard;
		private TextReader _fileAsText;
		private Image _fileAsImage;
		/// <summary>
		/// Once set, FileInfo returns this value without repeating the backup lookup. This also
		/// holds when the lookup failed and the device path was stored instead.
		/// </summary>
		private FilePathInfo _filePathInfo;

		private Attachment(IDataAccess dataAccess) : base(dataAccess) { }

		[MappingField(FieldName = "Z_PK", IsPrimaryKey = true, IsIdentity = true)]
		public uint? ID { get; private set; }

		[MappingField(FieldName = "ZFILESIZE")]
		public UInt64 FileSize { get; private set; }

		[MappingField(FieldName = "ZMOVIEDURATION")]
		public UInt32 Duration { get; private set; }

		[MappingField(FieldName = "ZMESSAGE")]
		public uint MessageID { get; private set; }

		[MappingField(FieldName = "ZMEDIALOCALPATH")]
		private string MediaLocalPath { get; set; }

		[MappingField(FieldName = "ZTHUMBNAILLOCALPATH")]
		private string ThumbnailLocalPath { get; set; }

		[MappingField(FieldName = "ZXMPPTHUMBPATH")]
		private string XMPPThumbPath { get; set; }

		/// <summary>
		/// The vCard text of a shared contact.
		/// </summary>
		[MappingField(FieldName = "ZVCARDSTRING")]
		private string VCardString { get; set; }

		[MappingField(FieldName = "ZTITLE")]
		public string Title { get; private set; }

		private string FileName
		{
			// For "Media/12/a.jpg" this gives "a.jpg". A blank path gives null, which makes every
			// extension check return false.
			get { return MediaLocalPath.IsNullOrTrimmedEmpty() ? null : Path.GetFileName(MediaLocalPath); }
		}

		public FilePathInfo FileInfo
		{
			get
			{
				if (_filePathInfo == null && Device.WhatsApp.IsBackupMode && FileName != null)
				{
					// The lookup uses only the file name within the WhatsApp backup domain. The
					// hit must exist on local disk, and its size is read from that local file.
					IBackupNode node = Device.Backup.FindBackupFile(Device.WhatsApp.BackupDomain, FileName);
					if (node != null && File.Exists(node.Path))
						return _filePathInfo = new FilePathInfo(node.Path, FileName, (ulong)new FileInfo(node.Path).Length, FileType.BackupFilePath);
				}
				return _filePathInfo ?? (_filePathInfo = ToFilePathInfo(MediaLocalPath));
			}
		}

		public FilePathInfo ThumbnailFileInfo
		{
			get { return ToFilePathInfo(ThumbnailLocalPath); }
		}

		public FilePathInfo XMPP_ThumbnailFileInfo
		{
			get { return ToFilePathInfo(XMPPThumbPath); }
		}

		public Stream FileStream
		{
			get
			{
				if (MediaLocalPath.IsNullOrTrimmedEmpty())
					return null;
				// The stream is reopened when none is cached or it can no longer be read. If no
				// file is found, the field stays null and null is returned.
				if (_downloadedFileStream == null || !_downloadedFileStream.CanRead)
				{
					// Backup copies are opened from local disk with read-write sharing. Device
					// paths are downloaded only when they exist on the device.
					if (FileInfo.Type == FileType.BackupFilePath)
					{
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
			get { return HasExtension(".jpg", ".jpeg", ".png", ".gif", ".heic"); }
		}

		public Image FileAsImage
		{
			get
			{
				if (_fileAsImage == null && IsImageFile && FileStream != null)
				{
					try
					{
						// Bitmap throws ArgumentException for data that is not an image. The field
						// then stays null, so the next read tries again.
						_fileAsImage = new Bitmap(FileStream);
					}
					catch (ArgumentException)
					{
						// not an image
					}
				}
				return _fileAsImage;
			}
		}

		public bool IsVideoFile
		{
			get { return HasExtension(".mov", ".mp4", ".m4v", ".3gp"); }
		}

		public bool IsCoreAudioFormatFile
		{
			get { return HasExtension(".caf"); }
		}

		public bool IsTextFile
		{
			get { return HasExtension(".txt"); }
		}

		public bool IsVoiceMessage
		{
			get { return HasExtension(".amr", ".aac", ".opus", ".m4a"); }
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
			// A shared contact can carry its vCard as text with no file at all. The prefix test
			// ignores case.
			get { return HasExtension(".vcf") || (VCardString != null && VCardString.StartsWith("BEGIN:VCARD", StringComparison.InvariantCultureIgnoreCase)); }
		}

		public List<vCard> FileAsVCard
		{
			get
			{
				if (_vcard == null && IsVCardFile)
				{
					// Without a .vcf name, the contact text is parsed as UTF-8 bytes from
					// VCardString instead of from a file.
					if (!HasExtension(".vcf"))
						_vcard = vCard.ParseMultiple(new MemoryStream(Encoding.UTF8.GetBytes(VCardString)), Encoding.UTF8);
					else if (FileStream != null)
						_vcard = vCard.ParseMultiple(FileStream, Encoding.UTF8);
				}
				// When nothing was parsed, a new empty list is returned and not cached, so parsing
				// is retried on the next read.
				return _vcard ?? new List<vCard>(0);
			}
		}

		private bool HasExtension(params string[] extensions)
		{
			if (FileName == null)
				return false;
			foreach (var extension in extensions)
			{
				// The comparison ignores case, so "A.JPG" matches ".jpg".
				if (FileName.EndsWith(extension, StringComparison.InvariantCultureIgnoreCase))
					return true;
			}
			return false;
		}

		private FilePathInfo ToFilePathInfo(string localPath)
		{
			// A blank path yields an empty info of type File with size 0. A relative "Media/x.jpg"
			// becomes "/Library/Media/x.jpg", while a path starting with "/" is kept as is.
			if (localPath.IsNullOrTrimmedEmpty())
				return new FilePathInfo(null, null, 0, FileType.File);
			return new FilePathInfo(Device.FileSystem, localPath.StartsWith("/") ? localPath : LIBRARY + localPath);
		}

		/// <summary>
		/// The media item of one message, or null.
		/// </summary>
		internal static Attachment Deserialize(IDataAccess dataAccess, uint messageID)
		{
			return dataAccess.Serializer.Deserialize<Attachment>(new Filter("ZMESSAGE", messageID));
		}

		public void Destroy()
		{
			this.Manager.Serializer.Destroy(this);
		}
	}
}
