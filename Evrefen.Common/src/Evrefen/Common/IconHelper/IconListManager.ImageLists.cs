using System.Windows.Forms;

namespace Evrefen.Common.IconHelper
{
	public partial class IconListManager
	{
		/// <summary>
		/// Returns the stored instance on every call, never a copy.
		/// </summary>
		public ImageList SmallImageList
		{
			get { return _smallImageList; }
		}

		public ImageList LargeImageList
		{
			get { return _largeImageList; }
		}
	}
}
