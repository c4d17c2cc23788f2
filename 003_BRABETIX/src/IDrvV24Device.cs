/*
 * Declares IDrvV24Device, the managed view of a dual COM interface. The runtime supplies every
 * member body and forwards each call to the COM object behind the reference, so no state is held
 * on the managed side. Callers cast a COM object to this type and then read or set its properties
 * or call its methods. Strings cross as BSTRs, and object results cross as IDispatch pointers or
 * VARIANTs, as each MarshalAs states.
 */
namespace BRABETIX
{
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	/// <summary>
	/// The Guid is the interface id that QueryInterface is asked for when a COM object is cast to
	/// this type, so it must match the type library. ComImport tells the runtime that the type is
	/// defined in COM rather than in managed code.
	/// </summary>
	[TypeLibType((short) 4176), Guid("F6FFBE81-F497-11D1-9732-006008657DC4")]
	[ComImport]
	public interface IDrvV24Device : IPhysicalDevice
	{
		/// <summary>
		/// Members are declared in COM slot order. Early-bound calls go through the vtable by
		/// position, so inserting or reordering declarations shifts every later slot and calls the
		/// wrong method. The DispId values serve late-bound IDispatch calls.
		/// </summary>
		[DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
		void Beep();

		[DispId(2)]
		string Name { [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In] [param: MarshalAs(UnmanagedType.BStr)] [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] set; }
		[DispId(3)]
		int ID { [TypeLibFunc((short) 0x40), DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[DispId(100), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
		[DispId(0x65)]
		string Class { [DispId(0x65), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }
		[DispId(0x66)]
		int SubNodes { [DispId(0x66), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] get; }
		[DispId(0x67)]
		int RefCount { [TypeLibFunc((short) 0x40), DispId(0x67), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
		[DispId(0x68)]
		int State { [TypeLibFunc((short) 0x40), DispId(0x68), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
		[DispId(0x69)]
		object State_Choices { [TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x69)] [return: MarshalAs(UnmanagedType.Struct)] get; }
		[DispId(0x6a)]
		int Calibrateable { [TypeLibFunc((short) 0x40), DispId(0x6a), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
		[DispId(0x6b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void DoCalibration();
		/// <summary>
		/// DispId 0 makes this indexer the object's default member. vIndex is passed as a VARIANT,
		/// so the type does not restrict which index values are sent, and the element comes back as
		/// an IDispatch reference.
		/// </summary>
		[DispId(0)]
		object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [DispId(0), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
		[DispId(0x6c)]
		int TotalSubNodes { [DispId(0x6c), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] get; }
		/// <summary>
		/// ComPort is marshalled as IDispatch in both directions, so the setter passes the COM
		/// object an interface reference. ComPort_Choices below returns a VARIANT.
		/// </summary>
		[DispId(300)]
		object ComPort { [TypeLibFunc((short) 0x40), DispId(300), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [param: In] [param: MarshalAs(UnmanagedType.IDispatch)] [TypeLibFunc((short) 0x40), DispId(300), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
		[DispId(0x12d)]
		object ComPort_Choices { [TypeLibFunc((short) 0x40), DispId(0x12d), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Struct)] get; }
		/// <summary>
		/// Timeout is a plain int with no unit in its type. The unit string is read separately from
		/// TimeOut_Unit, whose spelling differs from Timeout's.
		/// </summary>
		[DispId(0x12e)]
		int Timeout { [DispId(0x12e), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] get; [param: In] [TypeLibFunc((short) 0x40), DispId(0x12e), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
		[DispId(0x12f)]
		string TimeOut_Unit { [DispId(0x12f), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; }
	}
}
