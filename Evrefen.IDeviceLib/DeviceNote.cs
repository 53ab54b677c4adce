/*
 * Reads a device's note accounts, and their notes, from the note database of a live device or a
 * backup. For major version 6 it uses the iOS6 reader, and for 7 or later the iOS7 reader. It then
 * appends accounts from a per-version helper built in the constructor: DeviceNote9 for versions 9,
 * 10 and 11.0, and DeviceNote11_1 for 11.1 and later. GetNoteAccounts caches accounts in
 * _cachedAccounts, GetAllNoteItems flattens their Items into _noteItems, and ClearCache drops
 * both.
 */
using Evrefen.Common;
using Evrefen.IDeviceLib.Data;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Evrefen.IDeviceLib.Data.iOS6;
using Evrefen.IDeviceLib.Data.iOS7;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.IDeviceLib
{
	[Serializable]
	public class DeviceNote : DeviceDataAccess
	{
		/// <summary>
		/// Static, so loads on every instance, across devices, take turns.
		/// </summary>
		static readonly object _notesCacheLock = new object();

		/// <summary>
		/// Left out of serialization, so a deserialized instance starts with no cache and reloads
		/// on first use.
		/// </summary>
		[NonSerialized]
		volatile INoteAccount[] _cachedAccounts;
		private List<INote> _noteItems;
		private readonly DeviceNote9 _deviceNote9;
		private readonly DeviceNote11_1 _deviceNote11;

		internal DeviceNote(Device device, string tempPath)
			: base(DatabaseType.Note, device, tempPath, DeviceDirectories.GetNoteDatabasePath(device),
				new[] { DeviceDirectories.GetNote_WALDatabasePath(device), DeviceDirectories.GetNote_SHMDatabasePath(device) })
		{
			// At most one helper is built: 9.x, 10.x or 11.0 gives DeviceNote9, 11.2 or 12.0 gives
			// DeviceNote11_1, and 8.x or a null device gives neither.
			if(device?.ProductVersion.Major == 9 ||
				device?.ProductVersion.Major == 10 ||
				(device?.ProductVersion.Major == 11 && device?.ProductVersion.Minor == 0))
			{
				_deviceNote9 = new DeviceNote9(device, tempPath);
			}
			else if(device?.ProductVersion.Major >= 11)
			{
				_deviceNote11 = new DeviceNote11_1(device, tempPath);
			}
		}

		public INoteAccount[] GetNoteAccounts(bool reload = false)
		{
			Trace.WriteLine(TraceLevel.Info, "GetNoteAccounts =>");
			Trace.WriteLine(TraceLevel.Verbose, "Reload: {0}".Format(reload));

			// Checked before taking the lock, so a filled cache returns without waiting on other
			// loads.
			if( !reload && _cachedAccounts != null)
			{
				Trace.WriteLine(TraceLevel.Verbose, "Get from cache");
				return _cachedAccounts.Where(c => c != null)
					.ToArray();
			}

			ClearCache();
			ReInitialize();

			// No cache is stored here, so the next call tries again.
			if(!IsBackupAccessible)
			{
				Trace.WriteLine(TraceLevel.Verbose, "No local copy of the note database exists.");
				return new INoteAccount[0];
			}

			lock(_notesCacheLock)
			{
				// Another thread may have filled the cache between ClearCache and taking the lock,
				// so the check is repeated.
				if(_cachedAccounts == null || _cachedAccounts.Length == 0)
				{
					try
					{
						var accounts = new List<INoteAccount>();
						if(this.Device.ProductVersion.Major == 6)
						{
							var noteAccounts = Data.iOS6.NoteAccount.Deserialize(this.Database);
							accounts.AddRange(noteAccounts);
						}
						else if(this.Device.ProductVersion.Major >= 7)
						{
							var noteAccounts = Data.iOS7.NoteAccount.Deserialize(this.Database);
							accounts.AddRange(noteAccounts);
						}
						else
						{
							_cachedAccounts = new INoteAccount[0];
						}

						// This test matches the constructor's, so the helper it calls is the one
						// that was built.
						if(this.Device.ProductVersion.Major == 9 || this.Device.ProductVersion.Major == 10 || (this.Device.ProductVersion.Major == 11 && this.Device.ProductVersion.Minor == 0))
						{
							// The helper keeps its own cache, so passing reload through
							// decides whether it reads its database again.
							var noteAccounts = this._deviceNote9.GetNoteAccounts(reload);
							accounts.AddRange(noteAccounts);
						}
						else if(this.Device.ProductVersion.Major >= 11)
						{
							var noteAccounts = this._deviceNote11.GetNoteAccounts(reload);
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

			// Callers get a copy, so clearing the cached array in place does not change arrays
			// already handed out.
			return _cachedAccounts.ToArray();
		}

		public INote[] GetAllNoteItems(bool reload = false)
		{
			Trace.WriteLine(TraceLevel.Info, "GetAllNotes =>");

			// GetNoteAccounts is called with false, so even when reload is true, existing cached
			// accounts are reused and only the flattened item list is rebuilt.
			if(reload || _cachedAccounts == null || _cachedAccounts.Length == 0)
			{
				if(_noteItems != null)
				{
					_noteItems.Clear();
				}
				GetNoteAccounts(false);
			}

			// An empty item list is not treated as cached and is rebuilt on each call.
			if(!reload && _noteItems != null && _noteItems.Count > 0)
			{
				return _noteItems.ToArray();
			}

			if(!this.IsBackupAccessible)
			{
				Trace.WriteLine(TraceLevel.Verbose, "No local copy of the note database exists.");
				return new INote[0];
			}

			_noteItems = new List<INote>();
			if(_cachedAccounts != null)
			{
				foreach(var acc in _cachedAccounts)
				{
					_noteItems.AddRange(acc.Items);
				}
			}

			Trace.WriteLine(TraceLevel.Verbose, "{0} notes found".FormatPlaceHolders(_noteItems.Count));

			Trace.WriteLine(TraceLevel.Info, "GetAllNotes <=");

			return _noteItems.ToArray();
		}

		internal override void ClearCache()
		{
			Trace.WriteLine(TraceLevel.Info, "DeviceNote ClearCache =>");

			base.ClearCache();
			if(_cachedAccounts != null)
			{
				Array.Clear(_cachedAccounts, 0, _cachedAccounts.Length);
			}
			_cachedAccounts = null;
			ClearNodeItemsCache();

			Trace.WriteLine(TraceLevel.Info, "DeviceNote ClearCache <=");
		}

		/// <summary>
		/// NotesCacheBase.ClearCache is called on the type, so it also resets that cache for every
		/// other instance.
		/// </summary>
		void ClearNodeItemsCache()
		{
			if(_noteItems != null)
			{
				_noteItems.Clear();
			}
			_noteItems = null;
			NotesCacheBase.ClearCache();
		}

		/// <summary>
		/// Loads accounts with reload so the caches are filled up front, but only when a local copy
		/// of the database exists.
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
