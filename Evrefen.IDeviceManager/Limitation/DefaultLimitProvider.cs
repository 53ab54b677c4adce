/*
 * Tracks per-type usage quotas for an unregistered install and keeps them in a per-user,
 * per-assembly isolated storage file. The constructor records whether the license is unregistered
 * and loads still-valid quotas through Read. Callers then query or spend quota with GetLimit and
 * Subtract, keyed either by the caller's declaring type or by an explicit type that carries
 * LimitationAttribute. Each effective Subtract, and Dispose, rewrites the whole file via Save.
 * Subclasses change the quota size, the window length in days and the file name.
 */
namespace Evrefen.IDeviceManager.Limitation
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Globalization;
	using System.IO;
	using System.IO.IsolatedStorage;

	[Serializable]
	public class DefaultLimitProvider : IDisposable
	{
		private readonly bool _islimited;
		/// <summary>
		/// Quotas keyed by the marked type, filled by Read and lazily by GetLimitInternal, and
		/// rewritten in full by Save.
		/// </summary>
		private readonly IDictionary<Type, Limit> _limits;

		public bool IsLimited
		{
			get { return this._islimited; }
		}

		public virtual uint MaxAvailableCount
		{
			get { return 100; }
		}

		public virtual byte LimitedDays
		{
			get { return 1; }
		}

		public virtual string FileName
		{
			get { return "DefaultLimit.dat"; }
		}

		public DefaultLimitProvider(Evrefen.Lima.LicenseChecker checker)
		{
			if (checker == null)
				throw new ArgumentNullException("checker");

			this._limits = new Dictionary<Type, Limit>();
			// Any status other than Registered counts as limited; nothing else in this class reads
			// the flag, so Subtract and GetLimit work either way.
			this._islimited = !(checker.LicenseStatus == Evrefen.Lima.LicenseStatus.Registered);
			this.Read();
		}

		public virtual void Subtract()
		{
			// Frame 1 is the method that called this one, so the quota is charged to that method's
			// declaring type.
			var frame = new StackFrame(1);
			var classType = this.GetClassType(frame);
			this.Subtract(classType);
		}

		public virtual void Subtract(Type classType)
		{
			if (!this.HasLimitationAttribute(classType))
				throw new MissingLimitationAttributeException(classType);

			var limit = this.GetLimitInternal(classType);
			// At zero nothing changes and nothing is saved; spending an exhausted quota does not
			// throw.
			if (limit.AvailableCount > 0)
			{
				limit.Subtract();
				this.Save();
			}
		}

		public Limit GetLimit()
		{
			var frame = new StackFrame(1);
			var classType = this.GetClassType(frame);
			return this.GetLimit(classType);
		}

		public Limit GetLimit(Type classType)
		{
			if (!this.HasLimitationAttribute(classType))
				throw new MissingLimitationAttributeException(classType);

			return this.GetLimitInternal(classType);
		}

		public void Dispose()
		{
			this.Save();
		}

		private Limit GetLimitInternal(Type classType)
		{
			// The first request for a type starts a full quota of MaxAvailableCount.
			if (!this._limits.ContainsKey(classType))
				this._limits.Add(classType, new Limit(classType, this.MaxAvailableCount));

			return this._limits[classType];
		}

		private Type GetClassType(StackFrame stack)
		{
			return stack.GetMethod().DeclaringType;
		}

		private bool HasLimitationAttribute(Type classType)
		{
			// The attribute must sit on the exact type passed in, because inherited attributes are
			// not looked up.
			return classType != null && classType.GetCustomAttributes(typeof(LimitationAttribute), false).Length > 0;
		}

		private void Read()
		{
			try
			{
				var store = IsolatedStorageFile.GetUserStoreForAssembly();
				if (!store.FileExists(this.FileName))
					return;

				using (var stream = store.OpenFile(this.FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
				using (var reader = new StreamReader(stream))
				{
					string line;
					while ((line = reader.ReadLine()) != null)
					{
						if (line.IsNullOrTrimmedEmpty())
							continue;

						line = CryptoService.DecryptNative(line);

						var parts = line.Split('|');
						// Lines that do not decrypt into exactly three fields (type, last use,
						// count) are skipped.
						if (parts.Length != 3)
							continue;

						var typeKey = Type.GetType(parts[0]);
						DateTime lastUsed;
						if (!DateTime.TryParse(parts[1], CultureInfo.InvariantCulture, DateTimeStyles.None, out lastUsed))
							lastUsed = DateTime.Now;
						uint availableCount;
						uint.TryParse(parts[2], out availableCount);

						// Expired windows are dropped: with LimitedDays 7 and a last use on day 0,
						// diff is negative on days 0 to 6, so the entry is kept, and from day 7 it
						// is ignored.
						var diff = DateTime.Today.Subtract(lastUsed.AddDays(this.LimitedDays)).TotalDays;
						if (diff >= 0)
							continue;

						// For a duplicate type the first line wins.
						if (typeKey != null && !this._limits.ContainsKey(typeKey))
							this._limits.Add(typeKey, new Limit(typeKey, this.MaxAvailableCount, availableCount, lastUsed));
					}
				}
			}
			catch (Exception exception)
			{
				// Any failure is traced and swallowed, keeping whatever entries were loaded before
				// it.
				Common.Trace.WriteLine(null, TraceLevel.Info, exception);
			}
		}

		private void Save()
		{
			try
			{
				var store = IsolatedStorageFile.GetUserStoreForAssembly();
				// Deleting first means an empty dictionary leaves no file at all.
				if (store.FileExists(this.FileName))
					store.DeleteFile(this.FileName);

				if (this._limits.Count == 0)
					return;

				using (var stream = store.CreateFile(this.FileName))
				using (var writer = new StreamWriter(stream))
				{
					foreach (var limitPair in this._limits)
					{
						// Untouched quotas are not written, since a missing entry already yields a
						// full quota on the next Read.
						if (limitPair.Value.AvailableCount >= this.MaxAvailableCount)
							continue;

						var today = DateTime.Today;
						if (today.Subtract(limitPair.Value.LastUsed.AddDays(this.LimitedDays)).TotalDays >= 0)
							continue;

						// The invariant-culture date text matches the invariant parse in Read.
						writer.WriteLine(CryptoService.EncryptNative("{0}|{1}|{2}".FormatPlaceHolders(limitPair.Key.FullName, limitPair.Value.LastUsed.ToString(CultureInfo.InvariantCulture), limitPair.Value.AvailableCount)));
					}
				}
			}
			catch (Exception exception)
			{
				Common.Trace.WriteLine(null, TraceLevel.Info, exception);
			}
		}
	}
}
