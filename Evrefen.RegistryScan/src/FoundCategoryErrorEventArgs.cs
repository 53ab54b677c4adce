using System;

namespace Evrefen.RegistryScan
{
	/// <summary>
	/// A category finished scanning with this many errors.
	/// </summary>
	public class FoundCategoryErrorEventArgs : EventArgs
	{
		public FoundCategoryErrorEventArgs(string category, int errorCount)
		{
			Category = category;
			ErrorCount = errorCount;
		}

		public string Category { get; private set; }

		public int ErrorCount { get; private set; }
	}
}
