/*
 * Declares a dual COM interface through which managed code drives a device object held by a COM
 * server, either through its vtable or by dispatch ID. No member has a managed body. Every
 * accessor is InternalCall, so the runtime forwards each call to the COM object. Strings are
 * marshalled as BSTR, object results as IDispatch pointers, and Struct-marked values as VARIANTs.
 * Casting a COM object to this interface makes the runtime query it for the Guid below.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
#pragma warning disable 1591

namespace BRABETIX {
	#region IDrvMR2Shutter Interface

	/// <summary>
	/// The Guid must match the interface ID the server exposes, or the cast fails. The runtime maps
	/// members to vtable slots in declaration order, so inserting, removing or reordering members
	/// would route calls to the wrong slots.
	/// </summary>
	[Guid("341B5F40-9CE6-11D3-87A8-00104B555804")]
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	[ComImport]
	public interface IDrvMR2Shutter : IDrvMR2ControllerV2Device {
		[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(1)]
		void Beep();

		[DispId(2)]
		string Name {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(2)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(2)]
			[param: In, MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(3)]
		int ID {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(3)]
			get;
		}

		[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(100)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);

		[DispId(101)]
		string Class {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(101)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(102)]
		int SubNodes {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(102)]
			get;
		}

		[DispId(103)]
		int RefCount {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(103)]
			get;
		}

		[DispId(104)]
		int State {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(104)]
			get;
		}

		[DispId(105)]
		object State_Choices {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(105)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
		}

		[DispId(106)]
		int Calibrateable {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(106)]
			get;
		}

		/// <summary>
		/// DoCalibration is the one member without the hidden flag, so type-library browsers show
		/// it while every other member stays hidden.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(107)]
		void DoCalibration();

		/// <summary>
		/// Dispatch ID 0 makes this indexer the default member. The index crosses as a VARIANT, so
		/// the caller's value keeps its type and the server decides how to read it.
		/// </summary>
		[DispId(0)]
		object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}

		[DispId(108)]
		int TotalSubNodes {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(108)]
			get;
		}

		[DispId(300)]
		object Controller {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(300)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(300)]
			[param: In, MarshalAs(UnmanagedType.IDispatch)]
			set;
		}

		[DispId(301)]
		object Controller_Choices {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(301)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
		}

		[DispId(500)]
		int ShutterNumber {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(500)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(500)]
			[param: In]
			set;
		}

		[DispId(501)]
		object ShutterNumber_Choices {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(501)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
		}

		/// <summary>
		/// OnTime and OffTime take dispatch IDs 502 and 503. IDrvMR2ShutterV2 gives those IDs to
		/// PhysicalChannel_1 and its choices instead, so a call made by number must target the
		/// right interface.
		/// </summary>
		[DispId(502)]
		int OnTime {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(502)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(502)]
			[param: In]
			set;
		}

		[DispId(503)]
		int OffTime {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(503)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(503)]
			[param: In]
			set;
		}
	}

	#endregion
}
#pragma warning restore 1591
