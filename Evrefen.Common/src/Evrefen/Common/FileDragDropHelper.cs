using System;
using System.Windows.Forms;

namespace Evrefen.Common
{
	/// <summary>
	/// Data object of a drag to the shell whose files are made only when the drop target asks for
	/// them: the first request of the file drop list calls the given action once per file.
	/// </summary>
	public class FileDragDropHelper : DataObject
	{
		private readonly Action<string> _createFile;
		private bool _created;

		public FileDragDropHelper(Action<string> createFile)
		{
			_createFile = createFile;
		}

		public override object GetData(string format, bool autoConvert)
		{
			if (!_created && format == DataFormats.FileDrop && _createFile != null)
			{
				_created = true;
				foreach (var file in GetFileDropList())
					_createFile(file);
			}
			return base.GetData(format, autoConvert);
		}
	}
}
