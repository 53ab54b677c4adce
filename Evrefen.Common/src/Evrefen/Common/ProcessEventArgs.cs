/*
 * Event data holding a value with a minimum and a maximum; only Maximum can be changed after
 * construction.
 */
using System;

namespace Evrefen.Common
{
	/// <summary>
	/// Summary description for ProcessEventArgs.
	/// </summary>
	[Serializable]
	public class ProcessEventArgs : EventArgs
	{
		private int _value;
		private int _minimum;
		private int _maximum;

		public int Value
		{
			get{return this._value;}
		}
		public int Minimum
		{
			get{return this._minimum;}
		}
		public int Maximum
		{
			get{return this._maximum;}
			set{this._maximum = value;}
		}
		/// <summary>
		/// Parameter order is value, maximum, minimum, with maximum before minimum, and no check
		/// that value lies between them.
		/// </summary>
		public ProcessEventArgs(int value, int maximum, int minimum)
		{
			this._value = value;
			this._maximum = maximum;
			this._minimum = minimum;
		}
	}
}
