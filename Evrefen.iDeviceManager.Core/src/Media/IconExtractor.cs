using System;
using System.Collections.Concurrent;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Evrefen.iDeviceManager.Media
{
    /// <summary>
    /// The shell's small icon for a file name (looked up by the name's extension only, so the file need not
    /// exist here), as a frozen WPF image. Icons are kept per extension.
    /// </summary>
    public sealed class IconExtractor
    {
        private const uint ShgfiIcon = 0x100;
        private const uint ShgfiSmallIcon = 0x1;
        private const uint ShgfiUseFileAttributes = 0x10;
        private const uint FileAttributeNormal = 0x80;

        private readonly ConcurrentDictionary<string, ImageSource> _icons = new ConcurrentDictionary<string, ImageSource>(StringComparer.OrdinalIgnoreCase);

        public Task<ImageSource> GetFileIconImage(string fileName)
        {
            var extension = Path.GetExtension(fileName) ?? string.Empty;
            return Task.FromResult(_icons.GetOrAdd(extension, Extract));
        }

        private static ImageSource Extract(string extension)
        {
            var info = new ShFileInfo();
            SHGetFileInfo("file" + extension, FileAttributeNormal, ref info, (uint)Marshal.SizeOf(info), ShgfiIcon | ShgfiSmallIcon | ShgfiUseFileAttributes);
            if (info.hIcon == IntPtr.Zero)
            {
                return null;
            }

            try
            {
                var image = Imaging.CreateBitmapSourceFromHIcon(info.hIcon, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                image.Freeze();
                return image;
            }
            finally
            {
                User32.DestroyIcon(info.hIcon);
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct ShFileInfo
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref ShFileInfo psfi, uint cbFileInfo, uint uFlags);
    }
}
