/*
 * Declares the COM factory through which Office creates task panes: CreateCTP marshals its two
 * strings as BSTR, takes an optional parent window as a VARIANT, and returns the new pane as
 * CustomTaskPane.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EMEOLAddin.Office2007
{
	[Guid("000C033D-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	[ComImport]
	public interface ICTPFactory
	{
		[DispId(1)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		CustomTaskPane CreateCTP([In, MarshalAs(UnmanagedType.BStr)] string CTPAxID, [In, MarshalAs(UnmanagedType.BStr)] string CTPTitle, [In, Optional, MarshalAs(UnmanagedType.Struct)] object CTPParentWindow);
	}
}
