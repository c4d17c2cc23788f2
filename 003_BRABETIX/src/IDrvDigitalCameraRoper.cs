/*
 * Exposes a COM camera driver to .NET through an interface identified by its Guid, forwarding each
 * member to the native object. After the redeclared IPhysicalDevice members it carries the same
 * camera settings at dispatch ids 300 to 304 as the other camera interfaces here. It then adds
 * ClearCount at 305 and an overlap-mode time offset at 306, whose unit text is read from 307.
 * Dispatch ids are scoped per interface, so 305 here names a different property than on the
 * Hamamatsu interface.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BRABETIX
{

	/// <summary>
	/// The Guid selects this interface during QueryInterface, so it must equal the one the driver
	/// exposes.
	/// </summary>
	[Guid("19DF4C1B-6139-484B-9702-3E46B5AAC2A0")]
	[TypeLibType(4176)]
	[ComImport]
	public interface IDrvDigitalCameraRoper : IPhysicalDevice
	{
		/// <summary>
		/// Base members are repeated in their inherited order because the vtable comes only from
		/// members declared here; a gap or swap misroutes every later call.
		/// </summary>
		[DispId(1)]
		[TypeLibFunc(64)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		new void Beep();

		[DispId(2)]
		new string Name
		{
			[DispId(2)]
			[TypeLibFunc(64)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(2)]
			[TypeLibFunc(64)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(3)]
		new int ID
		{
			[DispId(3)]
			[TypeLibFunc(64)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		/// <summary>
		/// Passes the class name as a BSTR and hands back the created child as an IDispatch
		/// reference.
		/// </summary>
		[DispId(100)]
		[TypeLibFunc(64)]
		[
			return:
				MarshalAs(UnmanagedType.IDispatch)
		]
		[MethodImpl(MethodImplOptions.InternalCall)]
		new object Add(
			[In]
			[MarshalAs(UnmanagedType.BStr)]
			string sClass);

		[DispId(101)]
		new string Class
		{
			[DispId(101)]
			[TypeLibFunc(64)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(102)]
		new int SubNodes
		{
			[DispId(102)]
			[TypeLibFunc(64)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(103)]
		new int RefCount
		{
			[DispId(103)]
			[TypeLibFunc(64)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(104)]
		new int State
		{
			[DispId(104)]
			[TypeLibFunc(64)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(105)]
		new object State_Choices
		{
			[DispId(105)]
			[TypeLibFunc(64)]
			[
				return:
					MarshalAs(UnmanagedType.Struct)
			]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(106)]
		new int Calibrateable
		{
			// Attribute order on an accessor has no effect, so this getter behaves like the
			// others.
			[TypeLibFunc(64)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(106)]
			get;
		}

		[DispId(107)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		new void DoCalibration();

		/// <summary>
		/// Dispatch id 0 makes this the default member, and its VARIANT index is passed through
		/// unchanged to the driver.
		/// </summary>
		[DispId(0)]
		new object this[
			[In]
			[MarshalAs(UnmanagedType.Struct)]
			object vIndex]
		{
			[DispId(0)]
			[TypeLibFunc(64)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}

		[DispId(108)]
		new int TotalSubNodes
		{
			[DispId(108)]
			[TypeLibFunc(64)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		/// <summary>
		/// Camera-specific members start at 300, and the next free id after this interface's last
		/// member is 308.
		/// </summary>
		[DispId(300)]
		int CMountInterface
		{
			[DispId(300)]
			[TypeLibFunc(64)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(300)]
			[TypeLibFunc(64)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		[DispId(301)]
		object CMountInterface_Choices
		{
			[DispId(301)]
			[TypeLibFunc(64)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
		}

		[DispId(302)]
		int CCD_SensorSize
		{
			[DispId(302)]
			[TypeLibFunc(64)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(302)]
			[TypeLibFunc(64)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		[DispId(303)]
		object CCD_SensorSize_Choices
		{
			[DispId(303)]
			[TypeLibFunc(64)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
		}

		[DispId(304)]
		double PixelSize
		{
			[DispId(304)]
			[TypeLibFunc(64)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(304)]
			[TypeLibFunc(64)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		/// <summary>
		/// The int is read-write, and nothing in this declaration checks its range, so the driver
		/// decides what values it accepts.
		/// </summary>
		[DispId(305)]
		int ClearCount
		{
			[DispId(305)]
			[TypeLibFunc(64)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(305)]
			[TypeLibFunc(64)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		/// <summary>
		/// The double carries no unit itself, so read TimeOffsetForOverlapMode_Unit to interpret
		/// it.
		/// </summary>
		[DispId(306)]
		double TimeOffsetForOverlapMode
		{
			[DispId(306)]
			[TypeLibFunc(64)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(306)]
			[TypeLibFunc(64)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		/// <summary>
		/// A read-only unit label for TimeOffsetForOverlapMode, returned as a BSTR and converted to
		/// a managed string.
		/// </summary>
		[DispId(307)]
		string TimeOffsetForOverlapMode_Unit
		{
			[DispId(307)]
			[TypeLibFunc(64)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
	}

}
