/*
 * Gives managed code a dual COM interface onto a motor object, exposing its numbering, position
 * and calibration limits, and spectrum-range values, several of them paired with a separate unit
 * string. Calls go into the COM object through runtime stubs, with strings as BSTRs and object
 * values as VARIANTs or IDispatch pointers. Members up to the Controller pair repeat the dispatch
 * IDs and signatures of the mirror interface, and from ID 500 on the two interfaces differ.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace BRABETIX
{
	/// <summary>
	/// The IID differs from the mirror interface's, so a COM object answers casts to each
	/// independently. Member order fixes the vtable layout, so members must stay in the order
	/// written.
	/// </summary>
	[Guid("D27D3801-6A83-11D3-875E-00104B555804"), ComImport, TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface IDrvMR2MotorV2 : IDrvMR2ControllerV2Device
	{
		/// <summary>
		/// These signatures are not marked PreserveSig, so a failing HRESULT from any member is
		/// thrown as a COMException, and the managed return type stands for the COM retval
		/// argument.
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

		[DispId(105)]
		object State_Choices { [DispId(105), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		get; }

		[DispId(106)]
		int Calibrateable { [DispId(106), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		get; }

		/// <summary>
		/// This member and the mirror interface's DoCalibration are the only ones in the two
		/// interfaces without FHidden, so browsers list them, but they are marshaled like the rest.
		/// </summary>
		[DispId(107), MethodImpl(MethodImplOptions.InternalCall)]
		void DoCalibration();

		[DispId(0)]
		object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [DispId(0), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		get; }

		[DispId(108)]
		int TotalSubNodes { [DispId(108), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		get; }

		/// <summary>
		/// The setter passes the given object as an IDispatch pointer. A managed object without COM
		/// identity gets a COM callable wrapper, and null is sent as a null pointer.
		/// </summary>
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
		/// DeviceType's value and DeviceType_Choices come from the COM object as an int and a
		/// VARIANT, so any mapping from one to the other is made by the caller.
		/// </summary>
		[DispId(500)]
		int DeviceType { [DispId(500), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		get; [DispId(500), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		[param: In]
		set; }

		[DispId(501)]
		object DeviceType_Choices { [DispId(501), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		get; }

		/// <summary>
		/// This DeviceNumber is read-only, while the mirror interface gives its own a setter, so
		/// assigning it through this interface does not compile.
		/// </summary>
		[DispId(502)]
		int DeviceNumber { [DispId(502), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		get; }

		[DispId(503)]
		int PositionMin { [DispId(503), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		get; [DispId(503), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		[param: In]
		set; }

		[DispId(504)]
		int PositionMax { [DispId(504), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		get; [DispId(504), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		[param: In]
		set; }

		[DispId(505)]
		string MotorState { [DispId(505), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		get; }

		[DispId(506)]
		int MotorNumber { [DispId(506), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		get; [DispId(506), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		[param: In]
		set; }

		[DispId(507)]
		int CalPosDevMin { [DispId(507), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		get; [DispId(507), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		[param: In]
		set; }

		[DispId(508)]
		int CalPosDevMax { [DispId(508), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		get; [DispId(508), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		[param: In]
		set; }

		/// <summary>
		/// Spectrum limits are doubles, while position and calibration limits are 32-bit ints, so
		/// moving values between the two groups needs explicit conversion and may truncate.
		/// </summary>
		[DispId(509)]
		double SpectrumPosMin { [DispId(509), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		get; [DispId(509), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		[param: In]
		set; }

		[DispId(510)]
		string SpectrumPosMin_Unit { [DispId(510), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		get; }

		[DispId(511)]
		double SpectrumPosMax { [DispId(511), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		get; [DispId(511), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		[param: In]
		set; }

		[DispId(512)]
		string SpectrumPosMax_Unit { [DispId(512), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		get; }

		[DispId(513)]
		double SpectrumPhysicalRange { [DispId(513), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		get; [DispId(513), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		[param: In]
		set; }

		/// <summary>
		/// Every unit string is get-only and separate from its value, so SpectrumPhysicalRange must
		/// be paired with this text by the caller.
		/// </summary>
		[DispId(514)]
		string SpectrumPhysicalRange_Unit { [DispId(514), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		get; }
	}
}
