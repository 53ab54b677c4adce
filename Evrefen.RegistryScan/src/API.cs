using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Evrefen.RegistryScan
{
	//
	// Summary:
	//     Provides access to the Microsoft Win32 API function SetProcessWorkingSetSize
	//     for all applications.
	internal class API
	{
		/// <summary>
		/// Passing -1 for both sizes asks Windows to trim the process working set as far as
		/// possible.
		/// </summary>
		[
			DllImport("kernel32.dll", 
				 EntryPoint="SetProcessWorkingSetSize", 
				 CharSet=CharSet.Auto)
		]
		private static extern bool SetProcessWorkingSetSize(IntPtr procHandle, 
							  Int32 min, Int32 max);
		//
		// Summary:
		//     Reduces the working memory the application is using.
		internal static	void ReduceAppMemory()
		{
			try 
			{
				Process appProc = Process.GetCurrentProcess();
				SetProcessWorkingSetSize(appProc.Handle,-1,-1);
				appProc =null;
			} 
			catch 
			{
				//Don't disturb the user if something went wrong. (i.e. a Win9x system)
			}
		}
	}
}
