/*
 * Plain holder for a file's modification time, creation time and size.
 */
using System;

namespace Evrefen.IO
{
    public sealed class BasicProperties
	{
		public DateTimeOffset DateModified {
			get;
			set;
		}
		public DateTimeOffset ItemDate {
			get;
			set;
		}
		public ulong Size {
			get;
			set;
		}
	}
}
