/*
 * Declares a dual COM interface for a native object, reached through vtable slots or IDispatch
 * DispIds. It repeats the common member block (DispIds 1–3 and 100–108) seen in the other two
 * interfaces here. It then adds three properties at DispIds 300–302: two read-write ints and a
 * read-only string. The runtime generates every call stub, so behaviour and validation live
 * entirely on the COM side.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BRABETIX
{
	/// <summary>
	/// The Guid is the IID used when the runtime queries the COM object, so changing it breaks
	/// casts. Member order fixes the vtable slots used by early-bound calls, so nothing may be
	/// reordered or dropped. IDrvFrameGrabberSimulator depends on this same order too.
	/// </summary>
	[ComImport, Guid("E9508392-5200-11D1-94D8-00A02479E7D5"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IDrvFrameGrabber : IPhysicalDevice
	{
		[DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
		void Beep();
		[DispId(2)]
		string Name
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
			get;
			[DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
			[param: In, MarshalAs(UnmanagedType.BStr)]
			set;
		}
		[DispId(3)]
		int ID
		{
			[DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
			get;
		}
		/// <summary>
		/// The string is sent as a BSTR, and the created object is returned as IDispatch for late
		/// binding or casting.
		/// </summary>
		[DispId(100), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
		[DispId(0x65)]
		string Class
		{
			[DispId(0x65), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
		[DispId(0x66)]
		int SubNodes
		{
			[DispId(0x66), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
			get;
		}
		[DispId(0x67)]
		int RefCount
		{
			[DispId(0x67), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
			get;
		}
		[DispId(0x68)]
		int State
		{
			[DispId(0x68), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
			get;
		}
		[DispId(0x69)]
		object State_Choices
		{
			[DispId(0x69), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
		}
		[DispId(0x6a)]
		int Calibrateable
		{
			[DispId(0x6a), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
			get;
		}
		[DispId(0x6b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void DoCalibration();
		/// <summary>
		/// DispId 0 is the default member. The index travels as a VARIANT built from the boxed
		/// argument's runtime type, and the result comes back as IDispatch.
		/// </summary>
		[DispId(0)]
		object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex]
		{
			[return: MarshalAs(UnmanagedType.IDispatch)]
			[DispId(0), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			get;
		}
		[DispId(0x6c)]
		int TotalSubNodes
		{
			[DispId(0x6c), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
			get;
		}
		/// <summary>
		/// The setter passes a plain int by value; [In] matches the default for value types and
		/// changes nothing in marshaling.
		/// </summary>
		[DispId(300)]
		int LockTimeout
		{
			[DispId(300), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			get;
			[DispId(300), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[param: In]
			set;
		}
		/// <summary>
		/// A separate read-only BSTR property at DispId 301 returns text paired with LockTimeout;
		/// the int itself carries no unit.
		/// </summary>
		[DispId(0x12d)]
		string LockTimeout_Unit
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[DispId(0x12d), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
			get;
		}
		/// <summary>
		/// A read-write int at DispId 302 (0x12e), marshaled the same way as LockTimeout.
		/// </summary>
		[DispId(0x12e)]
		int UpdateLineThreshold
		{
			[DispId(0x12e), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
			get;
			[DispId(0x12e), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
			[param: In]
			set;
		}
	}
}
