using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.Expando;
using System.Runtime.CompilerServices;

namespace EasyMailTrimmerOLAddin.Office2007
{
	[Guid("000C0396-0000-0000-C000-000000000046")]
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface IRibbonExtensibility
	{
		/// <summary>
		/// Office calls this for each ribbon type and passes its RibbonID; return the ribbon XML
		/// for that type.
		/// </summary>
		[DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetCustomUI([MarshalAs(UnmanagedType.BStr), In] string RibbonID);
	}
}
