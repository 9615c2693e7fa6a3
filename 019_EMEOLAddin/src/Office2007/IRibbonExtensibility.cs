/*
 * Declares the COM interface Office queries for ribbon markup: GetCustomUI receives the ribbon ID
 * as a BSTR and returns the custom UI XML for that ribbon as a BSTR string.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace EMEOLAddin.Office2007
{
	[Guid("000C0396-0000-0000-C000-000000000046")]
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IRibbonExtensibility
	{
		[return: MarshalAs(UnmanagedType.BStr)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)]
		string GetCustomUI([In, MarshalAs(UnmanagedType.BStr)] string RibbonID);
	}
}
