/*
 * Declares the COM interface an add-in implements so that Office can hand it an ICTPFactory
 * through CTPFactoryAvailable, after which task panes can be created.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EMEOLAddin.Office2007
{
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable), Guid("000C033E-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[ComImport]
	public interface ICustomTaskPaneConsumer
	{
		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void CTPFactoryAvailable([In, MarshalAs(UnmanagedType.Interface)] ICTPFactory CTPFactoryInst);
	}
}
