/*
 * Declares late-bound IDispatch COM interfaces for Inventor, embedded as type-equivalent types,
 * exposing only a few members. Calls travel by the DispId on each member, so GUIDs and DispIds
 * must match the type library, while names are free. Access runs from Application through
 * ApplicationAddIns, indexed by a client id, to an add-in's Automation object.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Reflection;

namespace Inventor
{
	/// <summary>
	/// Type is the default member, so default-member access on the application object reads its
	/// object type.
	/// </summary>
	[ComImport]
	[Guid("70109AA0-63C1-11D2-B78B-0060B0EC020B")]
	[DefaultMember("Type")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[TypeIdentifier]
	public interface Application
	{
		[DispId(0)]
		ObjectTypeEnum Type
		{
			[DispId(0)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			get;
		}
		[DispId(50331941)]
		ApplicationAddIns ApplicationAddIns
		{
			[DispId(50331941)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
		/// <summary>
		/// The main frame window handle is returned as an int and needs converting to IntPtr for
		/// Win32 calls.
		/// </summary>
		[DispId(50331946)]
		int MainFrameHWND
		{
			[DispId(50331946)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			get;
		}
	}

	[ComImport]
	[Guid("A0481EEA-2031-11D3-B78D-0060B0F159EF")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[TypeIdentifier]
	public interface ApplicationAddIns : IEnumerable
	{
		/// <summary>
		/// The indexer is exposed under the name ItemById and takes the add-in client id marshalled
		/// as a BSTR.
		/// </summary>
		[IndexerName("ItemById")]
		[DispId(50335746)]
		ApplicationAddIn this[[MarshalAs(UnmanagedType.BStr), In] string ClientId]
		{
			[DispId(50335746)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}

	[ComImport]
	[Guid("A0481EEB-2031-11D3-B78D-0060B0F159EF")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[TypeIdentifier]
	public interface ApplicationAddIn
	{
		/// <summary>
		/// Returned as a bare IDispatch object, so its members can only be reached through late
		/// binding.
		/// </summary>
		[DispId(50336005)]
		object Automation
		{
			[DispId(50336005)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}
	}

	[TypeIdentifier("d98a091d-3a0f-4c3e-b36e-61f62068d488", "Inventor.ObjectTypeEnum")]
	public enum ObjectTypeEnum
	{
		/// <summary>
		/// The value that Application.Type reports for the application object.
		/// </summary>
		kApplicationObject = 50331904
	}
}
