/*
 * Declares the COM interface of a custom task pane, exposing its title, visibility, hosted
 * content, width and dock position. The _VtblGap methods keep slot order, so each declared member
 * maps to the right vtable entry.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.Expando;
using System.Runtime.CompilerServices;
using System.Reflection;

namespace ELMCombineProOLAddin.Office2007
{
	[Guid("000C033B-0000-0000-C000-000000000046")]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	[ComImport]
	[DefaultMember("Title")]
	public interface _CustomTaskPane
	{
		[DispId(0)]
		string Title
		{
			[DispId(0), MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
		/// <summary>
		/// Occupies two vtable slots that this declaration does not use. Removing it would shift
		/// Visible and every later member onto the wrong entries.
		/// </summary>
		[SpecialName]
		void _VtblGap1_2();
		[DispId(3)]
		bool Visible
		{
			[DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
		[DispId(4)]
		object ContentControl
		{
			[DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}
		/// <summary>
		/// Likewise reserves two slots between ContentControl and Width, so Width and DockPosition
		/// stay aligned.
		/// </summary>
		[SpecialName]
		void _VtblGap2_2();
		[DispId(6)]
		int Width
		{
			[DispId(6), MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(6), MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
		[DispId(7)]
		MsoCTPDockPosition DockPosition
		{
			[DispId(7), MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(7), MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
	}
}
