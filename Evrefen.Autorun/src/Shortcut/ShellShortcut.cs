using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;

namespace Evrefen.Autorun.Shortcut
{
	/// <summary>
	/// A Windows shortcut (.lnk) read and written through the shell's IShellLink object. An
	/// existing file is loaded in the constructor; Save writes the file.
	/// </summary>
	public class ShellShortcut : IDisposable
	{
		/// <summary>
		/// Buffer sizes in characters for the shell's Get methods. Longer values come back cut to
		/// fit.
		/// </summary>
		private const int INFOTIPSIZE = 1024;
		private const int MAX_PATH = 260;
		/// <summary>
		/// Show-command values as stored in the shortcut.
		/// </summary>
		private const int SW_SHOWNORMAL = 1;
		private const int SW_SHOWMINIMIZED = 2;
		private const int SW_SHOWMAXIMIZED = 3;
		private const int SW_SHOWMINNOACTIVE = 7;

		/// <summary>
		/// The shell link coclass. new creates the COM object through its CLSID.
		/// </summary>
		[ComImport, Guid("00021401-0000-0000-C000-000000000046")]
		private class ShellLinkObject
		{
		}

		/// <summary>
		/// Members must stay in the native vtable order. Reordering or removing one makes calls
		/// land in the wrong slot.
		/// </summary>
		[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("000214F9-0000-0000-C000-000000000046")]
		private interface IShellLinkW
		{
			void GetPath([Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszFile, int cchMaxPath, IntPtr pfd, SLGP_FLAGS fFlags);
			void GetIDList(out IntPtr ppidl);
			void SetIDList(IntPtr pidl);
			void GetDescription([Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszName, int cchMaxName);
			void SetDescription([MarshalAs(UnmanagedType.LPWStr)] string pszName);
			void GetWorkingDirectory([Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszDir, int cchMaxPath);
			void SetWorkingDirectory([MarshalAs(UnmanagedType.LPWStr)] string pszDir);
			void GetArguments([Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszArgs, int cchMaxPath);
			void SetArguments([MarshalAs(UnmanagedType.LPWStr)] string pszArgs);
			void GetHotkey(out short pwHotkey);
			void SetHotkey(short wHotkey);
			void GetShowCmd(out int piShowCmd);
			void SetShowCmd(int iShowCmd);
			void GetIconLocation([Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszIconPath, int cchIconPath, out int piIcon);
			void SetIconLocation([MarshalAs(UnmanagedType.LPWStr)] string pszIconPath, int iIcon);
			void SetRelativePath([MarshalAs(UnmanagedType.LPWStr)] string pszPathRel, int dwReserved);
			void Resolve(IntPtr hwnd, int fFlags);
			void SetPath([MarshalAs(UnmanagedType.LPWStr)] string pszFile);
		}

		private IShellLinkW _link;
		private readonly string _path;

		/// <param name="linkPath">Path of the .lnk file; it is loaded when it exists.</param>
		public ShellShortcut(string linkPath)
		{
			_path = linkPath;
			// An empty link is kept when the file does not exist. Save then creates it.
			_link = (IShellLinkW)new ShellLinkObject();
			if (File.Exists(linkPath))
			{
				((IPersistFile)_link).Load(linkPath, 0);
			}
		}

		public string Arguments
		{
			get
			{
				StringBuilder sb = new StringBuilder(INFOTIPSIZE);
				_link.GetArguments(sb, sb.Capacity);
				return sb.ToString();
			}
			set { _link.SetArguments(value); }
		}

		public string Description
		{
			get
			{
				StringBuilder sb = new StringBuilder(INFOTIPSIZE);
				_link.GetDescription(sb, sb.Capacity);
				return sb.ToString();
			}
			set { _link.SetDescription(value); }
		}

		public string WorkingDirectory
		{
			get
			{
				StringBuilder sb = new StringBuilder(MAX_PATH);
				_link.GetWorkingDirectory(sb, sb.Capacity);
				return sb.ToString();
			}
			set { _link.SetWorkingDirectory(value); }
		}

		/// <summary>
		/// The target path as stored, without expanding environment variables.
		/// </summary>
		public string Path
		{
			get
			{
				StringBuilder sb = new StringBuilder(MAX_PATH);
				_link.GetPath(sb, sb.Capacity, IntPtr.Zero, SLGP_FLAGS.SLGP_RAWPATH);
				return sb.ToString();
			}
			set { _link.SetPath(value); }
		}

		public string IconPath
		{
			get
			{
				int index;
				StringBuilder sb = new StringBuilder(MAX_PATH);
				_link.GetIconLocation(sb, sb.Capacity, out index);
				return sb.ToString();
			}
			// Path and index share one location. Each setter writes the other's current value back
			// with it, so they stay paired.
			set { _link.SetIconLocation(value, IconIndex); }
		}

		public int IconIndex
		{
			get
			{
				int index;
				StringBuilder sb = new StringBuilder(MAX_PATH);
				_link.GetIconLocation(sb, sb.Capacity, out index);
				return index;
			}
			// Reads IconPath before storing the new index, so the stored path is kept.
			set { _link.SetIconLocation(IconPath, value); }
		}

		/// <summary>
		/// The icon of the icon file, or of the target when the shortcut names no icon file; null
		/// when neither file exists.
		/// </summary>
		public Icon Icon
		{
			get
			{
				string file = IconPath;
				if (string.IsNullOrEmpty(file) || !File.Exists(file))
				{
					file = Path;
				}
				if (string.IsNullOrEmpty(file) || !File.Exists(file))
				{
					return null;
				}
				// Returns a new Icon that the caller disposes.
				return Icon.ExtractAssociatedIcon(file);
			}
		}

		public ProcessWindowStyle WindowStyle
		{
			get
			{
				int cmd;
				_link.GetShowCmd(out cmd);
				switch (cmd)
				{
					// Both minimized commands read as Minimized. Any other value, including
					// unknown ones, reads as Normal.
					case SW_SHOWMINIMIZED:
					case SW_SHOWMINNOACTIVE:
						return ProcessWindowStyle.Minimized;
					case SW_SHOWMAXIMIZED:
						return ProcessWindowStyle.Maximized;
					default:
						return ProcessWindowStyle.Normal;
				}
			}
			set
			{
				switch (value)
				{
					// Minimized is stored as SW_SHOWMINNOACTIVE, so the window opens without
					// taking focus. Hidden and other styles store SW_SHOWNORMAL.
					case ProcessWindowStyle.Minimized:
						_link.SetShowCmd(SW_SHOWMINNOACTIVE);
						break;
					case ProcessWindowStyle.Maximized:
						_link.SetShowCmd(SW_SHOWMAXIMIZED);
						break;
					default:
						_link.SetShowCmd(SW_SHOWNORMAL);
						break;
				}
			}
		}

		/// <summary>
		/// Writes to the path given to the constructor. true makes that file the link's current
		/// file.
		/// </summary>
		public void Save()
		{
			((IPersistFile)_link).Save(_path, true);
		}

		/// <summary>
		/// After Dispose, _link is null and every other member throws NullReferenceException. A
		/// second Dispose does nothing.
		/// </summary>
		public void Dispose()
		{
			if (_link != null)
			{
				Marshal.ReleaseComObject(_link);
				_link = null;
			}
		}
	}
}
