/*
 * Declares for COM interop the Office task pane interface that an add-in receives from CreateCTP,
 * together with the enums for its dock position and dock restriction. Members are bound by vtable
 * order and DispId, so the order and numbers of the declarations must match the COM interface
 * exactly.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace EMEOLAddin.Office2007
{
	/// <summary>
	/// Values start at 0 in declaration order, so Left is 0 and Floating is 4; reordering them
	/// would change what DockPosition sends to Office.
	/// </summary>
	public enum MsoCTPDockPosition
	{
		msoCTPDockPositionLeft,
		msoCTPDockPositionTop,
		msoCTPDockPositionRight,
		msoCTPDockPositionBottom,
		msoCTPDockPositionFloating
	}

	/// <summary>
	/// Likewise numbered 0 through 3 by position.
	/// </summary>
	public enum MsoCTPDockPositionRestrict
	{
		msoCTPDockPositionRestrictNone,
		msoCTPDockPositionRestrictNoChange,
		msoCTPDockPositionRestrictNoHorizontal,
		msoCTPDockPositionRestrictNoVertical
	}

	/// <summary>
	/// DefaultMember names Title, which matches its DispId 0, the dispatch default member.
	/// </summary>
	[DefaultMember("Title")]
	[Guid("000C033B-0000-0000-C000-000000000046")]
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface _CustomTaskPane
	{
		[DispId(0)]
		string Title { [DispId(0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }

		/// <summary>
		/// Occupies two vtable slots so that Visible sits at the slot position the COM interface
		/// gives it.
		/// </summary>
		[SpecialName]
		void _VtblGap1_2();

		[DispId(3)]
		bool Visible { [DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

		/// <summary>
		/// The hosted content comes back as a plain object marshalled from IDispatch and must be
		/// cast by the caller.
		/// </summary>
		[DispId(4)]
		object ContentControl { [DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

		[SpecialName]
		void _VtblGap2_2();

		[DispId(6)]
		int Width { [DispId(6), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(6), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

		[DispId(7)]
		MsoCTPDockPosition DockPosition { [DispId(7), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(7), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
	}

	/// <summary>
	/// The pane object that ICTPFactory.CreateCTP returns.
	/// </summary>
	[ComImport]
	[Guid("000C033B-0000-0000-C000-000000000046")]
	public interface CustomTaskPane : _CustomTaskPane
	{
	}
}
