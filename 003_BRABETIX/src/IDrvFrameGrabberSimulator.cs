/*
 * Declares a dual COM interface that extends IDrvFrameGrabber and adds WaitTime and WaitTime_Unit
 * at DispIds 400 and 401. COM interop does not carry a base interface's vtable slots into a
 * derived ComImport interface. For that reason every IDrvFrameGrabber member is declared again
 * here, in the same order and with the same DispIds. The new members sit after them in the vtable,
 * and all calls are stubs the runtime routes to the native object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BRABETIX
{
	/// <summary>
	/// The Guid is this interface's own IID, distinct from the base interface's, so the COM object
	/// must answer for both. Keeping the repeated members in exactly the base order keeps their
	/// vtable slots aligned. Any change to IDrvFrameGrabber has to be mirrored here.
	/// </summary>
	[ComImport, Guid("B86C6111-6B12-11D1-94E7-00A02479E7D5"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IDrvFrameGrabberSimulator : IDrvFrameGrabber
	{
		[DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
		void Beep();
		[DispId(2)]
		string Name
		{
			[DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
			[return: MarshalAs(UnmanagedType.BStr)]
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
		/// Same contract as the base Add: a BSTR class string goes in and an IDispatch object comes
		/// out.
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
		/// <summary>
		/// Returned as a VARIANT, so the managed object's type follows whatever the COM side places
		/// in it.
		/// </summary>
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
		/// Default member (DispId 0). It takes a VARIANT index built from the argument's runtime
		/// type and returns IDispatch.
		/// </summary>
		[DispId(0)]
		object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex]
		{
			[return: MarshalAs(UnmanagedType.IDispatch)]
			[DispId(0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
			get;
		}
		[DispId(0x6c)]
		int TotalSubNodes
		{
			[DispId(0x6c), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
			get;
		}
		/// <summary>
		/// Repeats the base interface's DispIds 300–302 (LockTimeout, its unit,
		/// UpdateLineThreshold) so that their slots precede the new members.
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
		[DispId(0x12d)]
		string LockTimeout_Unit
		{
			[DispId(0x12d), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
		[DispId(0x12e)]
		int UpdateLineThreshold
		{
			[DispId(0x12e), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
			get;
			// Listing DispId last in the attribute brackets has no effect, so this setter still
			// binds to 0x12e like the getter.
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 0x40), DispId(0x12e)]
			[param: In]
			set;
		}
		/// <summary>
		/// The first member beyond the base interface, a read-write int at DispId 400, occupies the
		/// next vtable slot after UpdateLineThreshold.
		/// </summary>
		[DispId(400)]
		int WaitTime
		{
			[DispId(400), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 0x40)]
			get;
			[DispId(400), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[param: In]
			set;
		}
		/// <summary>
		/// Read-only BSTR at DispId 401 (0x191) that returns text paired with WaitTime; the int
		/// value itself carries no unit.
		/// </summary>
		[DispId(0x191)]
		string WaitTime_Unit
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x191)]
			get;
		}
	}
}
