/*
 * Declares an IDispatch COM interface for a collection of cells that offers Count, a default
 * indexer and enumeration, with each call dispatched by its DispId.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace InDesign
{
	[Guid("32123964-F287-47F8-A447-F291E6C4E2C8")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[TypeIdentifier]
	[ComImport]
	public interface Cells : IEnumerable
	{
		[DispId(1668183141)]
		int Count
		{
			[MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
			[DispId(1668183141)]
			get;
		}

		/// <summary>
		/// DispId 0 is the COM default member: the index is sent as a VARIANT and the item comes
		/// back as an IDispatch object.
		/// </summary>
		[DispId(0)]
		object this[[MarshalAs(UnmanagedType.Struct), In] object Index]
		{
			[return: MarshalAs(UnmanagedType.IDispatch)]
			[MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
			[DispId(0)]
			get;
		}
	}
}
