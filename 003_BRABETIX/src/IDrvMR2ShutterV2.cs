/*
 * Declares a second dual COM interface for a device object. It has the same members as
 * IDrvMR2Shutter up to ShutterNumber_Choices, then eight numbered channel properties, each with a
 * choices companion, and then OnTime and OffTime. No member has a managed body: the runtime
 * forwards each InternalCall accessor to the COM object. Strings are marshalled as BSTR, object
 * results as IDispatch, and Struct-marked values as VARIANTs. A cast from a COM object resolves
 * through QueryInterface on this Guid.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
#pragma warning disable 1591

namespace BRABETIX {
	#region IDrvMR2ShutterV2 Interface

	/// <summary>
	/// This Guid differs from IDrvMR2Shutter's, so COM treats the two as separate interfaces and a
	/// server object may answer for one without the other. Here too, declaration order fixes each
	/// member's vtable slot.
	/// </summary>
	[Guid("7E138BF0-9DAC-11D3-87A9-00104B555804")]
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	[ComImport]
	public interface IDrvMR2ShutterV2 : IDrvMR2ControllerV2Device {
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

		/// <summary>
		/// Add sends sClass as a BSTR and returns whatever IDispatch object the server hands back,
		/// wrapped for managed use.
		/// </summary>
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
		/// DoCalibration is the one member left out of the hidden flag, so only it shows up in
		/// type-library browsers.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(107)]
		void DoCalibration();

		/// <summary>
		/// Dispatch ID 0 marks this indexer as the default member. Late-bound code that indexes the
		/// object directly lands here, with the index wrapped in a VARIANT.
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

		/// <summary>
		/// ShutterNumber and ShutterNumber_Choices keep dispatch IDs 500 and 501, the same as in
		/// IDrvMR2Shutter, so late-bound code using only these two works against either interface.
		/// </summary>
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
		/// Each channel N from 1 to 8 has a read-write int at dispatch ID 500 + 2N and a read-only
		/// _Choices at 501 + 2N. For example, channel 1 uses 502 and 503, and channel 8 uses 516
		/// and 517. Any member inserted in this block moves the vtable slot of every member
		/// declared after it.
		/// </summary>
		[DispId(502)]
		int PhysicalChannel_1 {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(502)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(502)]
			[param: In]
			set;
		}

		/// <summary>
		/// The _Choices getters return a VARIANT boxed as object. Its runtime type depends on what
		/// the server puts in it, so callers check that type before casting.
		/// </summary>
		[DispId(503)]
		object PhysicalChannel_1_Choices {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(503)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
		}

		[DispId(504)]
		int PhysicalChannel_2 {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(504)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(504)]
			[param: In]
			set;
		}

		[DispId(505)]
		object PhysicalChannel_2_Choices {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(505)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
		}

		[DispId(506)]
		int PhysicalChannel_3 {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(506)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(506)]
			[param: In]
			set;
		}

		[DispId(507)]
		object PhysicalChannel_3_Choices {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(507)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
		}

		[DispId(508)]
		int PhysicalChannel_4 {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(508)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(508)]
			[param: In]
			set;
		}

		[DispId(509)]
		object PhysicalChannel_4_Choices {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(509)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
		}

		[DispId(510)]
		int PhysicalChannel_5 {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(510)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(510)]
			[param: In]
			set;
		}

		[DispId(511)]
		object PhysicalChannel_5_Choices {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(511)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
		}

		[DispId(512)]
		int PhysicalChannel_6 {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(512)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(512)]
			[param: In]
			set;
		}

		[DispId(513)]
		object PhysicalChannel_6_Choices {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(513)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
		}

		[DispId(514)]
		int PhysicalChannel_7 {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(514)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(514)]
			[param: In]
			set;
		}

		[DispId(515)]
		object PhysicalChannel_7_Choices {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(515)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
		}

		[DispId(516)]
		int PhysicalChannel_8 {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(516)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(516)]
			[param: In]
			set;
		}

		[DispId(517)]
		object PhysicalChannel_8_Choices {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(517)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
		}

		/// <summary>
		/// OnTime and OffTime sit after the channel block at 518 and 519, not at 502 and 503 as in
		/// IDrvMR2Shutter. A call that uses those lower numbers against this interface reaches
		/// PhysicalChannel_1 or its choices instead.
		/// </summary>
		[DispId(518)]
		int OnTime {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(518)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(518)]
			[param: In]
			set;
		}

		[DispId(519)]
		int OffTime {
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(519)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(519)]
			[param: In]
			set;
		}
	}

	#endregion
}
#pragma warning restore 1591
