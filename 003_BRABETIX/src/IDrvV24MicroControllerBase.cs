/*
 * Declares IDrvV24MicroControllerBase, a dual COM interface that extends IDrvV24Device with a
 * version string, a busy-wait time and that time's unit. A ComImport interface takes no vtable
 * slots from the interfaces it derives from. For that reason the members of IDrvV24Device are
 * declared again here, in the same order and with the same DispIds, before the three added ones.
 * These redeclarations hide the inherited ones, so a call through this type binds to this
 * interface's own slots.
 */
namespace BRABETIX
{
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	/// <summary>
	/// This Guid differs from IDrvV24Device's, so casting to this type asks the COM object for a
	/// separate interface.
	/// </summary>
	[ComImport, TypeLibType((short) 4176), Guid("F6FFBE82-F497-11D1-9732-006008657DC4")]
	public interface IDrvV24MicroControllerBase : IDrvV24Device
	{
		/// <summary>
		/// The repeated members must stay identical to IDrvV24Device's in order and signature. If
		/// that interface changes and this list does not, the Version slot and every slot after it
		/// point at the wrong methods.
		/// </summary>
		[DispId(1), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void Beep();

		[DispId(2)]
		string Name { [return: MarshalAs(UnmanagedType.BStr)] [TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [TypeLibFunc((short) 0x40), DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
		[DispId(3)]
		int ID { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3), TypeLibFunc((short) 0x40)] get; }
		[TypeLibFunc((short) 0x40), DispId(100), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
		[DispId(0x65)]
		string Class { [TypeLibFunc((short) 0x40), DispId(0x65), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }
		[DispId(0x66)]
		int SubNodes { [DispId(0x66), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
		[DispId(0x67)]
		int RefCount { [TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x67)] get; }
		[DispId(0x68)]
		int State { [TypeLibFunc((short) 0x40), DispId(0x68), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
		[DispId(0x69)]
		object State_Choices { [DispId(0x69), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Struct)] get; }
		[DispId(0x6a)]
		int Calibrateable { [DispId(0x6a), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
		/// <summary>
		/// Unlike the members around it, DoCalibration carries no TypeLibFunc attribute; only its
		/// DispId and the runtime-call attribute are set.
		/// </summary>
		[DispId(0x6b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void DoCalibration();
		[DispId(0)]
		object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [return: MarshalAs(UnmanagedType.IDispatch)] [DispId(0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] get; }
		[DispId(0x6c)]
		int TotalSubNodes { [TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6c)] get; }
		[DispId(300)]
		object ComPort { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(300), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [param: In] [param: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40), DispId(300)] set; }
		[DispId(0x12d)]
		object ComPort_Choices { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x12d), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.Struct)] get; }
		[DispId(0x12e)]
		int Timeout { [TypeLibFunc((short) 0x40), DispId(0x12e), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x12e)] set; }
		[DispId(0x12f)]
		string TimeOut_Unit { [DispId(0x12f), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }
		/// <summary>
		/// The added members start at DispId 400 (0x190), past the 300-range ids used by the port
		/// and timeout members. This keeps late-bound calls by id distinct from the inherited ones.
		/// </summary>
		[DispId(400)]
		string Version { [return: MarshalAs(UnmanagedType.BStr)] [DispId(400), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
		/// <summary>
		/// BusyWaitTime is read and written as an int. BusyWaitTime_Unit, paired with it by name,
		/// is read-only and returns a BSTR.
		/// </summary>
		[DispId(0x191)]
		int BusyWaitTime { [DispId(0x191), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] get; [param: In] [TypeLibFunc((short) 0x40), DispId(0x191), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
		[DispId(0x192)]
		string BusyWaitTime_Unit { [DispId(0x192), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; }
	}
}
