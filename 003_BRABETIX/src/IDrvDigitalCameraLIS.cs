/*
 * Gives .NET code a typed handle on a COM camera-driver object identified by the Guid below, with
 * each member forwarded to native code. Up to dispatch id 304 (PixelSize) it has the same shape as
 * the other two camera interfaces in this namespace, and it adds nothing beyond that id. Inherited
 * IPhysicalDevice members are redeclared first so the camera members follow them in the vtable.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BRABETIX
{

	/// <summary>
	/// Casting a COM object to this type queries for this Guid and throws InvalidCastException if
	/// the driver does not implement it.
	/// </summary>
	[Guid("38FCDA9C-D5D4-4461-AC19-024315FFEC8F")]
	[TypeLibType(4176)]
	[ComImport]
	public interface IDrvDigitalCameraLIS : IPhysicalDevice
	{
		/// <summary>
		/// Redeclared base members keep IPhysicalDevice's order because the vtable is built only
		/// from members listed here; reordering them would send calls to the wrong native method.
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
		/// Returns the new child as an IDispatch reference typed as object.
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
			[DispId(106)]
			[TypeLibFunc(64)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(107)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		new void DoCalibration();

		/// <summary>
		/// Default member (dispatch id 0), indexed by a VARIANT and returning an IDispatch
		/// reference.
		/// </summary>
		[DispId(0)]
		new object this[
			[In]
			[MarshalAs(UnmanagedType.Struct)]
			object vIndex]
		{
			[DispId(0)]
			[TypeLibFunc(64)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			[MethodImpl(MethodImplOptions.InternalCall)]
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
		/// Camera members begin at 300, and these numbers must match the driver's type library for
		/// late-bound calls to reach the right property.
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

		/// <summary>
		/// PixelSize fills the last slot of this interface, and both accessors pass the double
		/// straight to the driver.
		/// </summary>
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
	}

}
