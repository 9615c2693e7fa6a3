/*
 * Declares the COM factory that creates custom task panes. CreateCTP takes a control ID and a
 * title as BSTR strings and an optional parent window, and returns the new pane.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.Expando;
using System.Runtime.CompilerServices;

namespace ELMCombineProOLAddin.Office2007
{
	[Guid("000C033D-0000-0000-C000-000000000046")]
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	public interface ICTPFactory
	{
		[DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		CustomTaskPane CreateCTP([MarshalAs(UnmanagedType.BStr), In] string CTPAxID, [MarshalAs(UnmanagedType.BStr), In] string CTPTitle, [MarshalAs(UnmanagedType.Struct), Optional, In] object CTPParentWindow);
	}
}
