/*
 * Reads and edits the WhatsApp database taken from a device backup, building on DeviceDataAccess,
 * which supplies Database, IsBackupAccessible and the base cache reset. Chat lists come from
 * Chat.Deserialize: unfiltered results are cached in a static array shared by all instances, while
 * filtered chat and message queries are read fresh on every call. Deleting a chat removes its
 * messages, word rows, attachment records and attachment files inside one database transaction. It
 * then uploads a copy of the edited local database file back to its path on the device. ClearCache
 * drops the shared chat cache, so the next read loads fresh data.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Evrefen.Common;
using Evrefen.IDeviceLib.Data;
using Evrefen.IDeviceLib.Data.WhatsApp2;
using Evrefen.Serialization.Helper;
using TraceLevel = System.Diagnostics.TraceLevel;
using Message = Evrefen.IDeviceLib.Data.WhatsApp2.Message;

namespace Evrefen.IDeviceLib
{
	[Serializable]
	public class DeviceWhatsApp : DeviceDataAccess
	{
		internal const string HOMEDOMAIN = "AppDomainGroup-group.net.whatsapp.WhatsApp.shared";
		internal const string HOMEDOMAIN_DATA = "AppDomain-net.whatsapp.WhatsApp";
		private DeviceDataAccess _whatsAppContact;
		/// <summary>
		/// Static, so one cache serves every instance and every device. Null means the chats have
		/// not been loaded yet.
		/// </summary>
		private static IWhatsAppChat[] _chats;

		protected internal override string BackupDomain
		{
			get
			{
				// A product version of 8.x or higher selects the shared group domain, and 7.x or
				// lower selects the app data domain.
				if (Device.ProductVersion.Major > 7)
				{
					return HOMEDOMAIN;
				}
				return HOMEDOMAIN_DATA;
			}
		}

		/// <summary>
		/// Besides the database path, the base class gets the same path with -wal and -shm
		/// appended, so these companion files are handled along with the database.
		/// </summary>
		internal DeviceWhatsApp(Device device,string tempPath = null)
			: base(DatabaseType.WhatsAppMessage, device,tempPath, DeviceDirectories.GetWhatsAppDatabasePath(),
				new[]
				{
					"{0}-wal".FormatPlaceHolders(DeviceDirectories.GetWhatsAppDatabasePath()),
					"{0}-shm".FormatPlaceHolders(DeviceDirectories.GetWhatsAppDatabasePath())
				})
		{
		}

		public IWhatsAppChat[] GetMessageChats(WhatsAppSearchCriterias searchCriteria, bool reload)
		{
			if (!IsBackupAccessible)
			{
				Trace.WriteLine(null, TraceLevel.Verbose, "No local copy of the WhatsApp database exists.");
				return new IWhatsAppChat[0];
			}
			// A null criteria object or an empty DeserializationFilter falls through to the cached
			// unfiltered path.
			if (searchCriteria == null || searchCriteria.DeserializationFilter.Length==0)
			{
				return GetMessageChats( reload);
			}

			// A reload clears the caches under the static lock so it cannot interleave with a
			// cache rebuild in the other overload.
			lock (_recycleLock)
			{
				if (reload)
				{
					ClearCache();
					ReInitialize();
				}
			}
			// Filtered results are built fresh each call and never stored in _chats.
			var chats = Chat.Deserialize(Database,searchCriteria);
			var result = new IWhatsAppChat[chats.Length];
			chats.CopyTo(result, 0);
			return result;
		}
		
		private IWhatsAppChat[] GetMessageChats(bool reload)
		{
			if (!IsBackupAccessible)
			{
				Trace.WriteLine(null, TraceLevel.Verbose, "No local copy of the WhatsApp database exists.");
				return new IWhatsAppChat[0];
			}
			// This check runs outside the lock, so a cached array is returned without waiting on a
			// reload in progress.
			if (!reload && _chats != null && _chats.Length > 0)
			{
				return _chats;
			}

			lock (_recycleLock)
			{
				if (reload)
				{
					ClearCache();
					ReInitialize();
				}
				if (_chats == null || _chats.Length != 0)
				{
					var chats = Chat.Deserialize(Database);
					_chats = new IWhatsAppChat[chats.Length];
					chats.CopyTo(_chats, 0);
				}
			}
			return _chats;
		}


		public IWhatsAppMessage[] GetMessages(WhatsAppSearchCriterias searchCriteria)
		{
			// A null criteria yields an empty array rather than all messages.
			if (!IsBackupAccessible || searchCriteria == null)
			{
				return new IWhatsAppMessage[] {};
			}

			var messages = Message.Deserialize(Database, searchCriteria);
			var result = new IWhatsAppMessage[messages.Length];
			messages.CopyTo(result, 0);
			return result;
		}


		/// <summary>
		/// Returns false for a null chat, an inaccessible backup, or a chat that is not IDestroy.
		/// Returns true once the transaction has run, even if the upload fails, because upload
		/// errors go to exceptionHandler. Errors from the transaction are traced and rethrown.
		/// </summary>
		public bool Delete(IWhatsAppChat messageToDelete, Action<Exception, string, string> exceptionHandler, string customTempPath)
		{
			if (messageToDelete == null || !IsBackupAccessible)
			{
				return false;
			}
			try
			{
				Trace.WriteLine(null, TraceLevel.Info, "Delete WhatsApp messages =>");
				if (messageToDelete is IDestroy)
				{
					Database.ExecuteInTransaction(() =>
						{
							Trace.WriteLine(null, TraceLevel.Verbose, "Get messages => chat id: {0}".Format(messageToDelete.ID.GetValueOrDefault()));
							var allMessages = Message.Deserialize(Database, messageToDelete.ID.GetValueOrDefault());
							Trace.WriteLine(null, TraceLevel.Verbose, "Get messages <= count: {0}".Format(allMessages.Length));
							foreach (var message in allMessages)
							{
								Trace.WriteLine(null, TraceLevel.Verbose, "Delete message words => message id: {0}".Format(message.ID.GetValueOrDefault()));
								// The word rows that reference the message are removed with raw
								// SQL before the message itself is destroyed.
								Database.Store.Delete("DELETE FROM ZWAMESSAGEWORD WHERE ZMESSAGE = @MessageID", new[] { new Filter("MessageID", message.ID.GetValueOrDefault()) });
								Trace.WriteLine(null, TraceLevel.Verbose, "Delete message words <=");

								if (message.Attachment is Attachment)
								{
									var attachment = (Attachment) message.Attachment;
									// DeleteOldFiles logs and swallows errors, so a missing or
									// locked file does not abort the transaction.
									DeleteOldFiles(attachment.FileInfo.FullFilePath);
									DeleteOldFiles(attachment.ThumbnailFileInfo.FullFilePath);
									DeleteOldFiles(attachment.XMPP_ThumbnailFileInfo.FullFilePath);
									DeleteOldFiles(
										FileSystem.CombinePath(
											"/var/mobile/Applications/8276CDB6-A5A3-433C-A853-59F4CB6BDFFD/", "Caches",
											attachment.XMPP_ThumbnailFileInfo.Name));
									try
									{
										// The attachment folder is removed only when its recursive
										// file check finds nothing. A failure here is only logged.
										if (!Device.FileSystem.HasFiles(attachment.FileInfo.Path, true))
										{
											var dirDeleted = Device.FileSystem.DeleteDirectory(attachment.FileInfo.Path, true);
											Trace.WriteLine(null, TraceLevel.Verbose,
												"Deleted empty directories recursive; Result:{0}; Path:{1}".FormatPlaceHolders(dirDeleted,
													attachment.FileInfo.Path));
										}
									}
									catch (Exception e)
									{
										Trace.WriteLine(null, TraceLevel.Warning, e, "Deleting of empty directories failed");
									}

									Trace.WriteLine(null, TraceLevel.Verbose,
										"Delete attachment => attachment id: {0}".Format(attachment.ID.GetValueOrDefault()));
									attachment.Destroy();
									Trace.WriteLine(null, TraceLevel.Verbose, "Delete attachment <=");
								}

								Trace.WriteLine(null, TraceLevel.Verbose, "Delete message => message id: {0}".Format(message.ID.GetValueOrDefault()));
								message.Destroy();
								Trace.WriteLine(null, TraceLevel.Verbose, "Delete message <=");
							}

							Trace.WriteLine(null, TraceLevel.Verbose, "Destroy chat =>");
							(messageToDelete as IDestroy).Destroy();
							Trace.WriteLine(null, TraceLevel.Verbose, "Destroy chat <=");
						});
					// Declared outside the try so the general catch can pass the temp path to the
					// handler.
					string tempFile = null;
					try
					{
						var tempPath = Path.Combine(customTempPath ?? Path.GetTempPath(), "$$$TMP124");

						Trace.WriteLine(null, TraceLevel.Verbose, "Create temp dir {0}".FormatPlaceHolders(tempPath));

						// File.Copy without overwrite throws if the target exists, so any leftover
						// folder is removed first.
						if (Directory.Exists(tempPath))
						{
							Directory.Delete(tempPath, true);
						}
						Trace.WriteLine(null, TraceLevel.Verbose, "Copy WhatsApp DB =>");

						Directory.CreateDirectory(tempPath);
						tempFile = Path.Combine(tempPath, Path.GetFileName(CopyOfDatabaseFile) ?? string.Empty);
						File.Copy(CopyOfDatabaseFile, tempFile);

						Trace.WriteLine(null, TraceLevel.Verbose, "Copy WhatsApp DB <=");
						Trace.WriteLine(null, TraceLevel.Verbose, "Upload {0} to {1}".FormatPlaceHolders(tempFile, DatabaseFilePathOnDevice));
						// This runs after the transaction, so the uploaded copy already holds the
						// deletions.
						Device.FileSystem.Upload(tempFile, DatabaseFilePathOnDevice, DateTime.Now);
						Trace.WriteLine(null, TraceLevel.Verbose, "Uploaded");
						Directory.Delete(tempPath, true);
						Trace.WriteLine(null, TraceLevel.Verbose, "Deleted temp dir");
					}
					catch (NotSupportedException e)
					{
						// For NotSupportedException the handler gets null for both paths. Other
						// errors pass the source and temp file paths.
						if (exceptionHandler != null)
						{
							exceptionHandler(e, null, null);
						}
					}
					catch (Exception e)
					{
						if (exceptionHandler != null)
						{
							exceptionHandler(e, CopyOfDatabaseFile, tempFile);
						}
					}
					return true;
				}
				Trace.WriteLine(null, TraceLevel.Verbose, "Given IWhatsAppChat is not a Chat");
			}
			catch (Exception exc)
			{
				Trace.WriteLine(null, TraceLevel.Error, exc);
				throw;
			}
			finally
			{
				Trace.WriteLine(null, TraceLevel.Info, "Delete WhatsApp messages <=");
			}
			return false;
		}

		internal override void ClearCache()
		{
			Trace.WriteLine(null, TraceLevel.Info, "DeviceWhatsApp ClearCache =>");
			base.ClearCache();

			if (_chats != null)
			{
				// Callers holding the array returned by the cached path will see its entries
				// become null, because that is the same array instance.
				Array.Clear(_chats, 0, _chats.Length);
			}
			_chats = null;
			if (_whatsAppContact != null)
			{
				_whatsAppContact.ClearCache();
			}
			_whatsAppContact = null;
			Trace.WriteLine(null, TraceLevel.Info, "DeviceWhatsApp ClearCache <=");
		}



		/// <summary>
		/// Returns true only if the file existed and DeleteFile reported success. Exceptions are
		/// logged and give false.
		/// </summary>
		private bool DeleteOldFiles(string fullFilePath)
		{
			var result = false;
			try
			{
				if (Device.FileSystem.Exists(fullFilePath))
				{
					result = Device.FileSystem.DeleteFile(fullFilePath);
					Trace.WriteLine(null, TraceLevel.Verbose, "Deleted WhatsApp file; Result:{0}; Path:{1}".FormatPlaceHolders(result,fullFilePath));
				}
			}
			catch (Exception e)
			{
				Trace.WriteLine(null, TraceLevel.Warning, e, "Delete attachment file failed");
			}
			return result;
		}

		#region Fields

		/// <summary>
		/// Static like _chats, so reloads and cache rebuilds are serialized across all instances.
		/// </summary>
		private static readonly object _recycleLock = new object();

		#endregion
	}

	public class TransferFileInfo
	{
		public string FilePath { get; set; }

		public DateTime CreateDate { get; set; }

		public TransferFileInfo()
		{
			// Defaults to local construction time, and callers may overwrite it.
			CreateDate = DateTime.Now;
		}
	}
}
