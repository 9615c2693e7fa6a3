using System.Runtime.InteropServices;

namespace EasyMailTrimmerOLAddin.Office2007
{
	/// <summary>
	/// The ribbon handed to the customUI's onLoad callback; Invalidate makes Office query the
	/// callbacks again.
	/// </summary>
	[ComImport]
	[Guid("000C03A7-0000-0000-C000-000000000046")]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IRibbonUI
	{
		[DispId(1)]
		void Invalidate();

		[DispId(2)]
		void InvalidateControl([In, MarshalAs(UnmanagedType.BStr)] string ControlID);
	}
}
