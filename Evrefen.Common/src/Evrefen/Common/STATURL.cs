using System;
using System.Runtime.InteropServices;

namespace Evrefen.Common
{
	/// <summary>
	/// One entry of the Internet Explorer URL history (urlhist.h).
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	public struct STATURL
	{
		/// <summary>
		/// The fields follow the native struct in order and type. Reordering or inserting fields
		/// breaks marshaling; the properties do not affect the layout.
		/// </summary>
		public int cbSize;
		[MarshalAs(UnmanagedType.LPWStr)]
		public string pwcsUrl;
		[MarshalAs(UnmanagedType.LPWStr)]
		public string pwcsTitle;
		public System.Runtime.InteropServices.ComTypes.FILETIME ftLastVisited;
		public System.Runtime.InteropServices.ComTypes.FILETIME ftLastUpdated;
		public System.Runtime.InteropServices.ComTypes.FILETIME ftExpires;
		public STATURLFLAGS dwFlags;

		public string URL
		{
			get { return pwcsUrl; }
		}

		public string Title
		{
			get { return pwcsTitle; }
		}
	}
}
