/*
 * Imports the Win32 DestroyIcon function for freeing icon handles.
 */
using System;
using System.Runtime.InteropServices;

namespace Evrefen.iDeviceManager
{
	sealed internal class User32
	{
		[DllImport("User32.dll", EntryPoint = "DestroyIcon")]
		internal extern static int DestroyIcon(IntPtr hIcon);
	}
}
