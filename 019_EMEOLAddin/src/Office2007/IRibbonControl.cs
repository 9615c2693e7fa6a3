/*
 * Declares the COM interface of the control object that Office passes to ribbon callbacks,
 * exposing its Id and Tag as BSTR strings and its Context as an IDispatch object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EMEOLAddin.Office2007
{
	[Guid("000C0395-0000-0000-C000-000000000046")]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[ComImport]
	public interface IRibbonControl
	{
		[DispId(1)]
		string Id { [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }

		/// <summary>
		/// Context is the window holding the control, such as an Inspector, and arrives as a bare
		/// object to be cast.
		/// </summary>
		[DispId(2)]
		object Context { [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

		[DispId(3)]
		string Tag { [DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    }
}
