/*
 * Declares an IDispatch COM interface for a collection of characters that offers Count, a default
 * indexer and enumeration, with each call dispatched by its DispId.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace InDesign
{
	[Guid("EE964076-06C6-11D2-AAC9-00C04FA349C7")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[ComImport]
	[TypeIdentifier]
	public interface Characters : IEnumerable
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
