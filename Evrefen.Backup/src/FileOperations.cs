using System;
using Evrefen.Common;

namespace Evrefen.Backup
{
	/// <summary>
	/// Deletes backup files, into the recycle bin or for good as chosen when it was made.
	/// </summary>
	public class FileOperations : IDisposable
	{
		private readonly bool _toRecycleBin;
		private FileFunctions _fileFunctions = new FileFunctions();

		public FileOperations(bool toRecycleBin)
		{
			_toRecycleBin = toRecycleBin;
		}

		public bool Delete(string file)
		{
			return _fileFunctions.Delete(file, _toRecycleBin);
		}

		public bool Delete(string[] files)
		{
			return _fileFunctions.Delete(files, _toRecycleBin);
		}

		public void Dispose()
		{
			_fileFunctions = null;
		}
	}
}
