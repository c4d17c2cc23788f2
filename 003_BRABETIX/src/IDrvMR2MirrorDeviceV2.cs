/*
 * Declares the managed view of a dual COM interface for a mirror device, so code holding the COM
 * object can call its members through runtime interop stubs. Strings cross as BSTRs, object-typed
 * values as VARIANTs or IDispatch pointers, and ints as 32-bit values. Members below dispatch ID
 * 500 repeat the IDs and signatures of the motor interface, and those from 500 up are specific to
 * this one.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace BRABETIX
{
	/// <summary>
	/// ComImport with this Guid makes a cast of a COM object to this interface run QueryInterface
	/// for that IID, and a changed Guid makes the cast throw InvalidCastException. Because the
	/// interface is dual, declaration order is vtable slot order, and each accessor takes its own
	/// slot in the order written, so reordering or removing members misroutes calls.
	/// </summary>
	[Guid("BA11E6C1-6A8F-11D3-875E-00104B555804"), ComImport, TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface IDrvMR2MirrorDeviceV2 : IDrvMR2ControllerV2Device
	{
		/// <summary>
		/// InternalCall means there is no managed body and the runtime's COM stub makes the call.
		/// FHidden only hides the member from type-library browsers.
		/// </summary>
		[DispId(1), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		void Beep();

		[DispId(2)]
		string Name { [DispId(2), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		get; [DispId(2), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		[param: In, MarshalAs(UnmanagedType.BStr)]
		set; }

		[DispId(3)]
		int ID { [DispId(3), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		get; }

		/// <summary>
		/// sClass is passed in as a BSTR, and the returned IDispatch pointer is wrapped in a
		/// runtime callable wrapper, with a null pointer coming back as null; its concrete type is
		/// reachable only by casting or late binding.
		/// </summary>
		[DispId(100), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);

		[DispId(101)]
		string Class { [DispId(101), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		get; }

		[DispId(102)]
		int SubNodes { [DispId(102), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		get; }

		[DispId(103)]
		int RefCount { [DispId(103), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		get; }

		[DispId(104)]
		int State { [DispId(104), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		get; }

		/// <summary>
		/// UnmanagedType.Struct on an object return means a VARIANT, so the CLR type of the result
		/// follows from whatever VARIANT type the COM object fills in.
		/// </summary>
		[DispId(105)]
		object State_Choices { [DispId(105), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		get; }

		[DispId(106)]
		int Calibrateable { [DispId(106), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		get; }

		[DispId(107), MethodImpl(MethodImplOptions.InternalCall)]
		void DoCalibration();

		/// <summary>
		/// DispId 0 makes this the default member that late-bound callers reach by indexing the
		/// object directly. vIndex travels as a VARIANT, so any value the marshaler can convert is
		/// accepted here and only the COM object checks it.
		/// </summary>
		[DispId(0)]
		object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [DispId(0), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		get; }

		[DispId(108)]
		int TotalSubNodes { [DispId(108), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		get; }

		[DispId(300)]
		object Controller { [DispId(300), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		get; [DispId(300), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		[param: In, MarshalAs(UnmanagedType.IDispatch)]
		set; }

		[DispId(301)]
		object Controller_Choices { [DispId(301), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		get; }

		/// <summary>
		/// Dispatch IDs mean something only per interface: 500 here is DeviceNumber, but on the
		/// motor interface it is DeviceType, so late-bound callers must know which object they
		/// hold.
		/// </summary>
		[DispId(500)]
		int DeviceNumber { [DispId(500), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		get; [DispId(500), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		[param: In]
		set; }

		[DispId(501)]
		int Position { [DispId(501), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		get; }

		[DispId(502)]
		int LeftMotorNumber { [DispId(502), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		get; [DispId(502), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		[param: In]
		set; }

		[DispId(503)]
		int RightMotorNumber { [DispId(503), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		get; [DispId(503), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		[param: In]
		set; }

		[DispId(504)]
		string DeviceStateLeft { [DispId(504), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		get; }

		[DispId(505)]
		string DeviceStateRight { [DispId(505), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		get; }

		[DispId(506)]
		int LogicalChannel { [DispId(506), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		get; [DispId(506), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		[param: In]
		set; }

		[DispId(507)]
		object LogicalChannel_Choices { [DispId(507), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		get; }

		[DispId(508)]
		int MotorTimeOut { [DispId(508), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		get; [DispId(508), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		[param: In]
		set; }

		/// <summary>
		/// The timeout is a bare integer and its unit comes only from this separate string, so a
		/// caller has to read both to interpret the value.
		/// </summary>
		[DispId(509)]
		string MotorTimeOut_Unit { [DispId(509), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		get; }

		[DispId(510)]
		int HysteresisSwitch { [DispId(510), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		get; [DispId(510), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		[param: In]
		set; }

		[DispId(511)]
		object HysteresisSwitch_Choices { [DispId(511), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		get; }
	}
}
