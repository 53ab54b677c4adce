/*
 * Holds one type's remaining quota and the day its window started; both are filled lazily when
 * first read.
 */
namespace Evrefen.IDeviceManager.Limitation
{
	using System;

	[Serializable]
	public class Limit
	{
		private DateTime? _lastUsed;
		private uint? _availableCount;
		private readonly uint _maxAvailableCount;
		private readonly Type _classType;

		public uint AvailableCount
		{
			// Until it is set, the count is stamped with the maximum on first read.
			get { return this._availableCount ?? (this._availableCount = this._maxAvailableCount).Value; }
		}

		public DateTime LastUsed
		{
			// A new Limit fixes its window start to the day LastUsed is first read, and Subtract
			// never moves it.
			get { return this._lastUsed ?? (this._lastUsed = DateTime.Today).Value; }
		}

		public bool TodayLastUsed
		{
			get { return Math.Abs(DateTime.Today.Subtract(this.LastUsed).TotalDays) < double.Epsilon; }
		}

		public Type ClassType
		{
			get { return this._classType; }
		}

		public Limit(Type classType, uint maxAvailableCount)
		{
			this._classType = classType;
			this._maxAvailableCount = maxAvailableCount;
		}

		internal Limit(Type classType, uint maxAvailableCount, uint? availableCount, DateTime lastUsed)
			: this(classType, maxAvailableCount)
		{
			this._lastUsed = lastUsed;
			this._availableCount = availableCount;
		}

		internal void Subtract()
		{
			// Reading AvailableCount first ensures _availableCount has a value, so the decrement
			// never works on null.
			if (this.AvailableCount > 0)
				this._availableCount = this._availableCount - 1;
		}
	}
}
