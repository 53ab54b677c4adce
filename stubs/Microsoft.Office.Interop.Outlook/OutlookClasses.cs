/*
 * Imitates a few Outlook COM interop types; the Attachments and _MailItem interfaces here declare
 * only Add and a handful of the mail item's properties and methods, far fewer members than
 * Outlook's interfaces have.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace Microsoft.Office.Interop.Outlook
{
	#region Enums
	
	[TypeIdentifier("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.OlAttachmentType")]
	public enum OlAttachmentType
	{
		olByValue = 1,
		olByReference = 4,
		olEmbeddeditem = 5,
		olOLE = 6
	}

	[TypeIdentifier("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.OlBodyFormat")]
	public enum OlBodyFormat
	{
		olFormatUnspecified = 0,
		olFormatPlain = 1,
		olFormatHTML = 2,
		olFormatRichText = 3
	}

	[TypeIdentifier("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.OlItemType")]
	public enum OlItemType
	{
		olMailItem = 0,
		olAppointmentItem = 1,
		olContactItem = 2,
		olTaskItem = 3,
		olJournalItem = 4,
		olNoteItem = 5,
		olPostItem = 6,
		olDistributionListItem = 7,
		olMobileItemSMS = 11,
		olMobileItemMMS = 12
	}
	#endregion
	
	#region Interfaces

	[TypeIdentifier, Guid("0006303C-0000-0000-C000-000000000046")]
	[ComImport]
	[DefaultMember("Item")]
	public interface Attachments : IEnumerable
	{
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(101)]
		Attachment Add([In, MarshalAs(UnmanagedType.Struct)] object Source, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Type,
					   [In, Optional, MarshalAs(UnmanagedType.Struct)] object Position, [In, Optional, MarshalAs(UnmanagedType.Struct)] object DisplayName);
	}
		
	[TypeIdentifier, Guid("00063034-0000-0000-C000-000000000046")]
	[ComImport]
	public interface _MailItem
	{
		[DispId(0x0000F815)]
		Attachments Attachments
		{
			[DispId(0x0000F815)]
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		
		[DispId(0x00009100)]
		string Body
		{
			[DispId(0x00009100)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(0x00009100)]
			[param: In, MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}
		
		[DispId(0x00000037)]
		string Subject
		{
			[DispId(0x00000037)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(0x00000037)]
			[param: In, MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}
		
		[DispId(0x0000F01C)]
		bool UnRead
		{
			[DispId(0x0000F01C)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(0x0000F01C)]
			[param: In]
			[MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}
		
		[DispId(0x0000F0A6)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Display([In, Optional, MarshalAs(UnmanagedType.Struct)] object Modal);
		
		[DispId(0x0000F034)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		object Move([In, MarshalAs(UnmanagedType.Interface)] MAPIFolder DestFldr);
		
		[DispId(0x0000F404)]
		string HTMLBody
		{
			[DispId(0x0000F404)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(0x0000F404)]
			[param: In, MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}
		
		[DispId(0x00000E04)]
		string To
		{
			[DispId(0x00000E04)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(0x00000E04)]
			[param: In, MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}
		
		[DispId(0x0000FA49)]
		OlBodyFormat BodyFormat
		{
			[DispId(0x0000FA49)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(0x0000FA49)]
			[param: In]
			[MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}
	}

	#endregion
}
