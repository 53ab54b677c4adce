using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;

namespace Evrefen.Common.IconHelper
{
	/// <summary>
	/// Reads the icon the shell shows for a file or folder. Where the shell cannot be asked, the
	/// file's associated icon (or the application icon) is returned.
	/// </summary>
	public class IconReader
	{
		public enum IconSize
		{
			Large = 0,
			Small = 1
		}

		public enum FolderType
		{
			Open = 0,
			Closed = 1
		}

		public static Icon GetFileIcon(string name, IconSize size, bool linkOverlay)
		{
			uint flags = Shell32.SHGFI_ICON | Shell32.SHGFI_USEFILEATTRIBUTES;
			if (linkOverlay)
				flags |= Shell32.SHGFI_LINKOVERLAY;
			flags |= size == IconSize.Small ? Shell32.SHGFI_SMALLICON : Shell32.SHGFI_LARGEICON;
			Icon icon = GetShellIcon(name, Shell32.FILE_ATTRIBUTE_NORMAL, flags);
			if (icon != null)
				return icon;
			try
			{
				if (File.Exists(name))
					return Icon.ExtractAssociatedIcon(name);
			}
			catch (Exception)
			{
			}
			return (Icon)SystemIcons.Application.Clone();
		}

		public static Icon GetFolderIcon(IconSize size, FolderType folderType)
		{
			uint flags = Shell32.SHGFI_ICON | Shell32.SHGFI_USEFILEATTRIBUTES;
			if (folderType == FolderType.Open)
				flags |= Shell32.SHGFI_OPENICON;
			flags |= size == IconSize.Small ? Shell32.SHGFI_SMALLICON : Shell32.SHGFI_LARGEICON;
			Icon icon = GetShellIcon(Environment.GetFolderPath(Environment.SpecialFolder.System), Shell32.FILE_ATTRIBUTE_DIRECTORY, flags);
			return icon ?? (Icon)SystemIcons.Application.Clone();
		}

		private static Icon GetShellIcon(string path, uint attributes, uint flags)
		{
			try
			{
				Shell32.SHFILEINFO shfi = new Shell32.SHFILEINFO();
				Shell32.SHGetFileInfo(path, attributes, ref shfi, (uint)Marshal.SizeOf(shfi), flags);
				if (shfi.hIcon == IntPtr.Zero)
					return null;
				// Clone so the handle the shell handed out can be released at once.
				Icon icon = (Icon)Icon.FromHandle(shfi.hIcon).Clone();
				User32.DestroyIcon(shfi.hIcon);
				return icon;
			}
			catch (Exception)
			{
				// no shell here (DllNotFoundException / EntryPointNotFoundException)
				return null;
			}
		}
	}
}
