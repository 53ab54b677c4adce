using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Evrefen.Common.IconHelper
{
	/// <summary>
	/// Keeps a small and a large ImageList filled with file icons. AddFileIcon stores one icon per
	/// file extension; AddFullFileIcon one per full path (for files with their own icon, like
	/// programs). Both return the image index, which is the same in both lists.
	/// </summary>
	public partial class IconListManager
	{
		private readonly Hashtable _extensionList = new Hashtable();
		private readonly ImageList _smallImageList;
		private readonly ImageList _largeImageList;

		public IconListManager(ImageList smallImageList, ImageList largeImageList)
		{
			_smallImageList = smallImageList;
			_largeImageList = largeImageList;
		}

		public int AddFileIcon(string filePath)
		{
			string extension = Path.GetExtension(filePath);
			if (string.IsNullOrEmpty(extension))
				extension = filePath;
			return AddIcon(extension, filePath);
		}

		public int AddFileIcon(Icon icon, string filePath)
		{
			if (_extensionList.ContainsKey(filePath))
				return (int)_extensionList[filePath];
			int pos = _smallImageList.Images.Count;
			_extensionList.Add(filePath, pos);
			_smallImageList.Images.Add(icon);
			_largeImageList.Images.Add(icon);
			return pos;
		}

		public int AddFullFileIcon(string filePath)
		{
			return AddIcon(filePath, filePath);
		}

		private int AddIcon(string key, string filePath)
		{
			if (_extensionList.ContainsKey(key))
				return (int)_extensionList[key];
			int pos = _smallImageList.Images.Count;
			_extensionList.Add(key, pos);
			_smallImageList.Images.Add(IconReader.GetFileIcon(filePath, IconReader.IconSize.Small, false));
			_largeImageList.Images.Add(IconReader.GetFileIcon(filePath, IconReader.IconSize.Large, false));
			return pos;
		}

		/// <summary>
		/// Empties both lists.
		/// </summary>
		public void ClearLists()
		{
			_smallImageList.Images.Clear();
			_largeImageList.Images.Clear();
			_extensionList.Clear();
		}
	}
}
