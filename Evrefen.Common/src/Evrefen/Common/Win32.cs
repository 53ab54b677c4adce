using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Forms;

namespace Evrefen.Common
{
	/// <summary>
	/// The fields are 4, 2, 2 and 8 bytes, 16 in all; Data4 must hold exactly 8 bytes when
	/// marshalled.
	/// </summary>
	public struct UUID
	{
		///UINT->unsigned int
		public int Data1;

		///unsigned short
		public short Data2;

		///unsigned short
		public short Data3;

		///BYTE[8]
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)] 
		public byte[] Data4;
	}

	[Flags]
	internal enum SLGP_FLAGS : int
	{
		/// <summary>Retrieves the standard short (8.3 format) file name</summary>
		SLGP_SHORTPATH = 0x1,
		/// <summary>Retrieves the Universal Naming Convention (UNC) path name of the file</summary>
		SLGP_UNCPRIORITY = 0x2,
		/// <summary>Retrieves the raw path name. A raw path is something that might not exist and may include environment variables that need to be expanded</summary>
		SLGP_RAWPATH = 0x4
	}

	public enum ADDURL_FLAG : uint {
		ADDURL_ADDTOHISTORYANDCACHE = 0,
		ADDURL_ADDTOCACHE = 1,
	}

	public enum STATURL_QUERYFLAGS : uint {
		/// <summary>
		/// Query flags start at bit 16 (0x00010000 and up), so they stay clear of the result flags
		/// below.
		/// </summary>
		STATURL_QUERYFLAG_ISCACHED = 0x00010000,
		STATURL_QUERYFLAG_NOURL = 0x00020000,
		STATURL_QUERYFLAG_NOTITLE = 0x00040000,
		STATURL_QUERYFLAG_TOPLEVEL = 0x00080000,
	}

	public enum STATURLFLAGS : uint {
		STATURLFLAG_ISCACHED = 0x00000001,
		STATURLFLAG_ISTOPLEVEL = 0x00000002,
	}
}
