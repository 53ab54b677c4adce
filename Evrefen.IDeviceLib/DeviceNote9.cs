/*
 * Loads note accounts from the note store database used by versions 9 through 11.0, then attaches
 * attachment data and dates to each note. GetNoteAccounts reads the visible accounts and every
 * attachment row. It groups media-bearing rows by note and fills any empty fields from related
 * rows, ordered by width. It also resolves a local file through GetRealFullFilePath. SetNoteDates
 * takes creation and modification times from each note's ServerRecord plist. Results are cached
 * per instance under a lock shared by all instances, and ClearCache also resets two cache types
 * used for notes.
 */
using Evrefen.Common;
using Evrefen.Common.PList;
using Evrefen.Common.PList.Container;
using Evrefen.Common.PList.Primitives;
using Evrefen.IDeviceLib.Data;
using Evrefen.IDeviceLib.Data.iOS9;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.IDeviceLib
{
	public class DeviceNote9 : DeviceDataAccess
	{
		/// <summary>
		/// Returned as BackupDomain, so GetRealFullFilePath looks up attachment files under this
		/// domain in a backup.
		/// </summary>
		internal const string NotesDomain = "AppDomainGroup-group.com.apple.notes";

		protected internal override string BackupDomain { get { return NotesDomain; } }

		/// <summary>
		/// Static, so loads on different instances take turns.
		/// </summary>
		static readonly object _notesCacheLock = new object();

		/// <summary>
		/// Held per instance, so each device keeps its own cache; ClearCache empties only the
		/// cache of the instance it is called on.
		/// </summary>
		volatile INoteAccount[] _cachedAccounts;
		List<INote> _noteItems;

		internal DeviceNote9(Device device, string tempPath)
			: base(DatabaseType.Note, device, tempPath, DeviceDirectories.GetNoteStoreDatabasePath(device),
				new[] { DeviceDirectories.GetNoteStore_WALDatabasePath(device), DeviceDirectories.GetNoteStore_SHMDatabasePath(device) })
		{ }

		public INoteAccount[] GetNoteAccounts(bool reload = false)
		{
			Trace.WriteLine(TraceLevel.Info, "GetNoteAccounts =>");
			Trace.WriteLine(TraceLevel.Verbose, "Reload: {0}".Format(reload));

			if(!reload && _cachedAccounts != null)
			{
				Trace.WriteLine(TraceLevel.Verbose, "Get from cache");
				// Null slots are filtered out; ClearCache zeroes the cached array in place before
				// dropping it.
				return _cachedAccounts.Where(c => c != null)
					.ToArray();
			}

			ClearCache();
			ReInitialize();

			if(!IsBackupAccessible)
			{
				Trace.WriteLine(TraceLevel.Verbose, "No local copy of the note database exists.");
				return new INoteAccount[0];
			}

			lock(_notesCacheLock)
			{
				// Repeated inside the lock because another thread may have filled the cache after
				// ClearCache ran.
				if(_cachedAccounts == null || _cachedAccounts.Length == 0)
				{
					try
					{
						var accounts = new List<INoteAccount>();

						// For a major version below 9 nothing is added, and an empty array is
						// cached.
						if(Device.ProductVersion.Major >= 9)
						{
							var noteAccounts = NoteAccount.GetVisibleAll(Database);
							// Keyed by Id, so two rows with the same Id make ToDictionary throw,
							// and the catch below leaves an empty cache.
							var noteAttachments = NoteAttachment.GetAll(Database).ToDictionary(a => a.Id);
							var noteAttaIds = new Dictionary<uint, List<NoteAttachment>>();
							// Groups rows that have both a NoteId and a MediaId by note, e.g.
							// A(note 5, media 20) and B(note 5, media 21) give {5: [A, B]}.
							foreach(var noteAtta in noteAttachments.Values.Where(a => a.NoteId != null && a.MediaId != null))
							{
								if(noteAtta.NoteId != null)
								{
									if(!noteAttaIds.ContainsKey(noteAtta.NoteId.Value))
									{
										noteAttaIds.Add(noteAtta.NoteId.Value, new List<NoteAttachment>());
									}
									noteAttaIds[noteAtta.NoteId.Value].Add(noteAtta);
								}
							}
							// Each MediaId must be unique here or ToDictionary throws, so the
							// lookup below finds the very row being processed.
							var mediaAttaIds = noteAttachments.Values.Where(a => a.MediaId != null)
								.ToDictionary(a => a.MediaId.Value);
							foreach(var noteAccount in noteAccounts)
							{
								foreach(Note item in noteAccount.Items)
								{
									SetNoteDates(item);

									List<NoteAttachment> noteAttaList;
									if(noteAttaIds.TryGetValue(item.Id, out noteAttaList))
									{
										var noteAttas = new Dictionary<uint, List<INoteAttachment>>();

										foreach(var noteAtta in noteAttaList)
										{
											NoteAttachment mediaAttachment;
											if(mediaAttaIds.TryGetValue(noteAtta.MediaId.Value, out mediaAttachment))
											{
												// Takes rows whose AttachmentId or Attachment1Id
												// equals that row's Id. They are sorted by ascending
												// width, with a missing width ranked as
												// Int32.MaxValue. Because each field below is filled
												// only while empty, the first row that has a value
												// wins. For widths 320, 1024 and none, the 320 row
												// supplies Width.
												foreach(var addAttachment in noteAttachments.Values
													.Where(a => a.AttachmentId.Equals(mediaAttachment.Id) || a.Attachment1Id.Equals(mediaAttachment.Id))
													.OrderBy(d => d.Width.GetValueOrDefault(Int32.MaxValue)))
												{
													if(!noteAtta.Width.HasValue)
													{
														if(addAttachment.Width.HasValue)
														{
															noteAtta.Width = addAttachment.Width;
														}
													}
													if(!noteAtta.CreationDate.HasValue)
													{
														if(addAttachment.CreationDate.HasValue)
														{
															noteAtta.CreationDate = addAttachment.CreationDate;
														}
													}
													if(!noteAtta.AttachmentId.HasValue)
													{
														if(addAttachment.AttachmentId.HasValue)
														{
															noteAtta.AttachmentId = addAttachment.AttachmentId;
														}
													}
													if(String.IsNullOrWhiteSpace(noteAtta.FileName))
													{
														if(!String.IsNullOrWhiteSpace(addAttachment.FileName))
														{
															noteAtta.FileName = addAttachment.FileName;
														}
													}
													if(!noteAtta.FileSize.HasValue)
													{
														if(addAttachment.FileSize.HasValue)
														{
															noteAtta.FileSize = addAttachment.FileSize;
														}
													}
													if(!noteAtta.Height.HasValue)
													{
														if(addAttachment.Height.HasValue)
														{
															noteAtta.Height = addAttachment.Height;
														}
													}
													if(!noteAtta.ModificationDate.HasValue)
													{
														if(addAttachment.ModificationDate.HasValue)
														{
															noteAtta.ModificationDate = addAttachment.ModificationDate;
														}
													}
													if(String.IsNullOrWhiteSpace(noteAtta.Identifier))
													{
														if(!String.IsNullOrWhiteSpace(addAttachment.Identifier))
														{
															noteAtta.Identifier = addAttachment.Identifier;
														}
													}
													if(String.IsNullOrWhiteSpace(noteAtta.Type))
													{
														if(!String.IsNullOrWhiteSpace(addAttachment.Type))
														{
															noteAtta.Type = addAttachment.Type;
														}
													}
													if(!noteAtta.NoteId.HasValue)
													{
														if(addAttachment.NoteId.HasValue)
														{
															noteAtta.NoteId = addAttachment.NoteId;
														}
													}
													if(!noteAtta.Orientation.HasValue)
													{
														if(addAttachment.Orientation.HasValue)
														{
															noteAtta.Orientation = addAttachment.Orientation;
														}
													}

													// Uses the thumbnail path over the full file path.
													// The first related row whose path resolves to an
													// existing file sets FileInfo and replaces FileName
													// with that path's name, even if FileName was filled
													// above.
													if(noteAtta.FileInfo == null)
													{
														var noteAttaPreview = addAttachment.ThumbFilePath ?? addAttachment.FilePath;
														var noteAttaFilePath = this.GetRealFullFilePath(noteAttaPreview);
														if(noteAttaFilePath != null)
														{
															var fileInfo = new FileInfo(noteAttaFilePath);
															if(fileInfo.Exists)
															{
																noteAtta.FileInfo = new FilePathInfo(
																	noteAttaFilePath,
																	null,
																	(UInt64)fileInfo.Length,
																	FileType.Attachment);
																noteAtta.FileName = Path.GetFileName(noteAttaPreview);
															}
														}
													}
												}
												// NoteId came from the grouping above and was never
												// overwritten, so this key is always item.Id.
												if(!noteAttas.ContainsKey(noteAtta.NoteId.Value))
												{
													noteAttas.Add(noteAtta.NoteId.Value, new List<INoteAttachment>());
												}
												noteAttas[noteAtta.NoteId.Value].Add(noteAtta);
											}
										}
										{
											List<INoteAttachment> curAttas;
											// Attachments is assigned only when at least one row
											// was added, and is otherwise left unchanged.
											if(noteAttas.TryGetValue(item.Id, out curAttas))
											{
												item.Attachments = curAttas.ToArray();
											}
										}
									}
								}
							}
							accounts.AddRange(noteAccounts);
						}

						_cachedAccounts = new INoteAccount[accounts.Count];
						accounts.CopyTo(_cachedAccounts, 0);
					}
					catch(Exception exc)
					{
						Trace.WriteLine(TraceLevel.Error, exc);

						_cachedAccounts = new INoteAccount[0];
					}
				}
			}

			Trace.WriteLine(TraceLevel.Info, "GetNoteAccounts <=");

			return _cachedAccounts.ToArray();
		}

		/// <summary>
		/// In backup mode, returns the backup file's path when the domain lookup finds it.
		/// Otherwise it joins the path onto a fixed device directory, with a null path treated as
		/// empty.
		/// </summary>
		string GetRealFullFilePath(string filePath)
		{
			if(IsBackupMode)
			{
				var node = this.Device.Backup.FindBackupFile(BackupDomain, filePath);
				if(node != null)
				{
					return node.Path;
				}
			}

			// this is the real device path
			return FileSystem.CombinePath("/var/mobile/Applications/8276CDB6-A5A3-433C-A853-59F4CB6BDFFD/", filePath ?? String.Empty);
		}

		/// <summary>
		/// Parses the ServerRecord bytes as a plist. The dates are read only when the root is a
		/// dictionary. For each entry that passes the filter below and holds at least 12 elements,
		/// element 9 gives the creation date and element 11 gives the modification date.
		/// </summary>
		void SetNoteDates(Note note)
		{
			if(note == null || note.ServerRecord == null)
			{
				return;
			}

			PlistRoot plist;
			using(var buffer = new MemoryStream(note.ServerRecord))
			{
				plist = PlistRoot.Load(buffer);
			}
			if(plist == null || !(plist.Root is PListDict))
			{
				return;
			}

			foreach(var kv in (PListDict)plist.Root)
			{
				if(kv.Key != "$objects" && !(kv.Value is PListArray))
				{
					continue;
				}

				var array = (PListArray)kv.Value;
				if(array.Count < 12)
				{
					continue;
				}

				// Creation is set first because SetModificationDate falls back to the creation
				// date just written.
				SetCreationDate(array[9] as PListDict, note);
				SetModificationDate(array[11] as PListDict, note);
			}
		}

		/// <summary>
		/// Reads the value of the dictionary's first entry as a real, and leaves the note unchanged
		/// when that value is missing, not a real, or the dictionary is empty. A later modification
		/// date is kept, while an earlier one is raised. For example, creation 500 over
		/// modification 300 makes both 500.
		/// </summary>
		void SetCreationDate(PListDict dict, Note note)
		{
			var first = dict == null ? null : (KeyValuePair<string, IPListElement>?)dict.FirstOrDefault();
			var dateNumber = first.HasValue ? first.GetValueOrDefault().Value as PListReal : null;
			if(dateNumber == null)
			{
				return;
			}

			note.CreationDateInternal = dateNumber.Value;

			if(note.ModificationDateInternal < note.CreationDateInternal)
			{
				note.ModificationDateInternal = dateNumber.Value;
			}
		}

		/// <summary>
		/// Only a positive real is used. Zero, a negative value or a missing value makes
		/// modification equal creation, e.g. a value of 0 with creation 500 gives 500.
		/// </summary>
		void SetModificationDate(PListDict dict, Note note)
		{
			var first = dict == null ? null : (KeyValuePair<string, IPListElement>?)dict.FirstOrDefault();
			var dateNumber = first.HasValue ? first.GetValueOrDefault().Value as PListReal : null;
			if(dateNumber != null && dateNumber.Value > 0)
			{
				note.ModificationDateInternal = dateNumber.Value;
				return;
			}

			note.ModificationDateInternal = note.CreationDateInternal;
		}

		internal override void ClearCache()
		{
			Trace.WriteLine(TraceLevel.Info, "DeviceNote ClearCache =>");

			// Base state is cleared first, then this instance's accounts and note items.
			base.ClearCache();
			if(_cachedAccounts != null)
			{
				// The cached array is zeroed in place before the reference is dropped; callers
				// receive copies, so their arrays are not affected.
				Array.Clear(_cachedAccounts, 0, _cachedAccounts.Length);
			}
			_cachedAccounts = null;
			ClearNodeItemsCache();

			Trace.WriteLine(TraceLevel.Info, "DeviceNote ClearCache <=");
		}

		/// <summary>
		/// NotesCacheBase and Notes9CacheBase are cleared through their types, so the reset reaches
		/// beyond this instance.
		/// </summary>
		void ClearNodeItemsCache()
		{
			if(_noteItems != null)
			{
				_noteItems.Clear();
			}
			_noteItems = null;
			NotesCacheBase.ClearCache();
			Notes9CacheBase.ClearCache();
		}

		/// <summary>
		/// Fills the account cache with a reload up front, and skips it when no local copy of the
		/// database exists.
		/// </summary>
		internal void PreInitialize()
		{
			if(!IsBackupAccessible)
			{
				Trace.WriteLine(TraceLevel.Verbose, "No local copy of the note database exists.");
				return;
			}

			this.GetNoteAccounts(true);
		}
	}
}
