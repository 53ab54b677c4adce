using System;
using System.Runtime.InteropServices;

namespace Evrefen.Common.IconHelper
{
	/// <summary>
	/// shell32 declarations for reading the icon and type name the shell shows for a file.
	/// </summary>
	public class Shell32
	{
		/// <summary>
		/// Lengths of SHFILEINFO's two string buffers; changing them breaks the struct layout that
		/// the native call fills.
		/// </summary>
		public const int MAX_PATH = 260;
		public const int NAMESIZE = 80;

		public const uint SHGFI_ICON = 0x000000100;
		public const uint SHGFI_DISPLAYNAME = 0x000000200;
		public const uint SHGFI_TYPENAME = 0x000000400;
		public const uint SHGFI_ATTRIBUTES = 0x000000800;
		public const uint SHGFI_LINKOVERLAY = 0x000008000;
		public const uint SHGFI_SELECTED = 0x000010000;
		/// <summary>
		/// Zero, so large icons are returned whenever SHGFI_SMALLICON is not set.
		/// </summary>
		public const uint SHGFI_LARGEICON = 0x000000000;
		public const uint SHGFI_SMALLICON = 0x000000001;
		public const uint SHGFI_OPENICON = 0x000000002;
		public const uint SHGFI_SHELLICONSIZE = 0x000000004;
		public const uint SHGFI_USEFILEATTRIBUTES = 0x000000010;

		public const uint FILE_ATTRIBUTE_DIRECTORY = 0x00000010;
		public const uint FILE_ATTRIBUTE_NORMAL = 0x00000080;

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct SHFILEINFO
		{
			public IntPtr hIcon;
			public int iIcon;
			public uint dwAttributes;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_PATH)]
			public string szDisplayName;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = NAMESIZE)]
			public string szTypeName;
		}

		/// <summary>
		/// Pass Marshal.SizeOf of SHFILEINFO as cbFileInfo. With SHGFI_ICON, the caller must
		/// destroy the returned hIcon.
		/// </summary>
		[DllImport("Shell32.dll", CharSet = CharSet.Auto)]
		public static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);
	}
}
