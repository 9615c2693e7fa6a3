/*
 * Declares the COM callback through which the host hands over an ICTPFactory. An implementer needs
 * that instance to call CreateCTP and create task panes later.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.Expando;
using System.Runtime.CompilerServices;

namespace ELMCombineProOLAddin.Office2007
{
	[Guid("000C033E-0000-0000-C000-000000000046")]
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	public interface ICustomTaskPaneConsumer
	{
		[DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
		void CTPFactoryAvailable([MarshalAs(UnmanagedType.Interface), In] ICTPFactory CTPFactoryInst);
	}
}
