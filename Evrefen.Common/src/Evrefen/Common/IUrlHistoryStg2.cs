using System;
using System.Runtime.InteropServices;

namespace Evrefen.Common
{
	/// <summary>
	/// Enumerator over the URL history entries (urlhist.h).
	/// </summary>
	[ComImport, Guid("3C374A42-BAE4-11CF-BF7D-00AA006946EE"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IEnumSTATURL
	{
		/// <summary>
		/// PreserveSig hands back the HRESULT rather than throwing, so S_FALSE at the end of the
		/// list reaches the caller. pceltFetched tells how many entries were read.
		/// </summary>
		[PreserveSig]
		int Next(int celt, ref STATURL rgelt, out int pceltFetched);
		void Skip(int celt);
		void Reset();
		void Clone(out IEnumSTATURL ppenum);
		void SetFilter([MarshalAs(UnmanagedType.LPWStr)] string poszFilter, STATURLFLAGS dwFlags);
	}

	/// <summary>
	/// Internet Explorer URL history store (urlhist.h).
	/// </summary>
	[ComImport, Guid("3C374A41-BAE4-11CF-BF7D-00AA006946EE"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IUrlHistoryStg
	{
		/// <summary>
		/// Methods are in native vtable order. Moving one calls the wrong slot.
		/// </summary>
		void AddUrl(string pocsUrl, string pocsTitle, ADDURL_FLAG dwFlags);
		void DeleteUrl(string pocsUrl, int dwFlags);
		void QueryUrl([MarshalAs(UnmanagedType.LPWStr)] string pocsUrl, STATURL_QUERYFLAGS dwFlags, ref STATURL lpSTATURL);
		void BindToObject([In] string pocsUrl, [In] UUID riid, IntPtr ppvOut);
		IEnumSTATURL EnumUrls();
	}

	/// <summary>
	/// Internet Explorer URL history store with clearing (urlhist.h).
	/// </summary>
	[ComImport, Guid("AFA0DC11-C313-11D0-831A-00C04FD5AE38"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IUrlHistoryStg2 : IUrlHistoryStg
	{
		/// <summary>
		/// The base methods are declared again with new because COM interop lays out the vtable
		/// from this interface alone. Without them, AddUrlAndNotify and ClearHistory would map to
		/// the base slots.
		/// </summary>
		new void AddUrl(string pocsUrl, string pocsTitle, ADDURL_FLAG dwFlags);
		new void DeleteUrl(string pocsUrl, int dwFlags);
		new void QueryUrl([MarshalAs(UnmanagedType.LPWStr)] string pocsUrl, STATURL_QUERYFLAGS dwFlags, ref STATURL lpSTATURL);
		new void BindToObject([In] string pocsUrl, [In] UUID riid, IntPtr ppvOut);
		new IEnumSTATURL EnumUrls();
		/// <summary>
		/// Appended after the inherited methods, matching the order of IUrlHistoryStg2.
		/// </summary>
		void AddUrlAndNotify(string pocsUrl, string pocsTitle, int dwFlags, int fWriteHistory, object poctNotify, object punkISFolder);
		void ClearHistory();
	}
}
