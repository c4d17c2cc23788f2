/*
 * Declares the managed view of a COM camera-driver interface so .NET code can call an object
 * implemented outside the runtime, identified by the Guid on the interface. The first block
 * redeclares the inherited IPhysicalDevice members with new, in the base order, so their vtable
 * slots come before the camera-specific members at dispatch ids 300 to 305. Casting a COM object
 * to this type performs a QueryInterface for the Guid, and each member call is then forwarded to
 * the native object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BRABETIX
{
	/// <summary>
	/// The Guid must match the one the native driver implements; if it does not, the cast fails
	/// with InvalidCastException.
	/// </summary>
	[Guid("4E4A268F-7453-4B03-A4EE-F05B62680BB7")]
	[TypeLibType(4176)]
	[ComImport]
	public interface IDrvDigitalCameraHamamatsu : IPhysicalDevice
	{
		/// <summary>
		/// Members from here through TotalSubNodes repeat the base interface in its order, because
		/// the runtime lays out a COM interface's vtable only from members it declares itself;
		/// dropping or reordering them shifts every later slot.
		/// </summary>
		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(64)]
		new void Beep();

		[DispId(2)]
		new string Name
		{
			// The string arrives as a BSTR and is converted to a managed string.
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
		/// Takes a class name as a BSTR and returns the created child as an IDispatch reference, so
		/// callers reach it through late binding or a cast.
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

		/// <summary>
		/// Struct marshalling turns the returned VARIANT into a managed object whose element type
		/// is not fixed by this declaration.
		/// </summary>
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
		/// Dispatch id 0 makes this indexer the default member, and the index travels as a VARIANT.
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
		/// Camera-specific members start at dispatch id 300; new ones belong after
		/// SynchronisationBufferTime so that existing slots keep their positions.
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

		/// <summary>
		/// This is the read-only VARIANT companion to CMountInterface, and the same
		/// int-plus-Choices pair repeats for CCD_SensorSize.
		/// </summary>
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
		/// The setter's [In] marks the int as flowing only to the driver.
		/// </summary>
		[DispId(305)]
		int SynchronisationBufferTime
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
	}

}
