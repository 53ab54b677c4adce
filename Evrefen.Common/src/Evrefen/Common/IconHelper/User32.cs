using System;
using System.Runtime.InteropServices;

namespace Evrefen.Common.IconHelper
{
	/// <summary>
	/// user32 declaration for releasing an icon handle the shell handed out.
	/// </summary>
	public class User32
	{
		[DllImport("User32.dll")]
		public static extern int DestroyIcon(IntPtr hIcon);
	}
}
