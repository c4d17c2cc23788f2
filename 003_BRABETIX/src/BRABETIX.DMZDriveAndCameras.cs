/*
 * Declares three COM interfaces that let managed code call device objects implemented in native
 * code: one for a drive and two cameras with identical member lists. Each interface is ComImport
 * with a fixed Guid. A COM object is cast to the interface by that identifier, and the runtime
 * supplies every member body, which is why each member is InternalCall with no code. Late-bound
 * callers reach members by DispId. Vtable callers reach them by slot, and slots follow declaration
 * order. Strings cross as BSTR, and the _Choices values and indexer arguments cross as VARIANT.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BRABETIX
{
	/// <summary>
	/// The Guid must match the interface identifier the native object answers to in QueryInterface;
	/// if it does not, casting the COM object to this type throws InvalidCastException.
	/// </summary>
	[ComImport, Guid("C6AA65C3-F700-11D2-A179-00A024A6E246"), TypeLibType(4176)]
	public interface IDrvDMZDrive : IDrvDMDevice
	{
		[DispId(1), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)]
		void Beep();
		
		[DispId(2)]
		string Name
		{
			// The getter and setter share DispId 2 and are told apart by property get and put, not
			// by number; the value is marshaled as a BSTR both ways.
			[DispId(2), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(2), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.BStr)]
			set;
		}
		
		[DispId(3)]
		int ID
		{
			[DispId(3), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		/// <summary>
		/// Takes the class string as a BSTR and returns an IDispatch reference typed as object.
		/// Callers must cast it to an imported interface or use late binding to reach its members.
		/// </summary>
		[DispId(100), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.IDispatch)]
		object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
		
		[DispId(101)]
		string Class
		{
			[DispId(101), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(102)]
		int SubNodes
		{
			[DispId(102), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		
		[DispId(103)]
		int RefCount
		{
			[DispId(103), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		
		[DispId(104)]
		int State
		{
			[DispId(104), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		
		[DispId(105)]
		object State_Choices
		{
			// Returned as a VARIANT and unwrapped to object, so its runtime type depends on what
			// the native side stores in it. State beside it is read-only.
			[DispId(105), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Struct)]
			get;
		}
		
		[DispId(106)]
		int Calibrateable
		{
			[DispId(106), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		
		/// <summary>
		/// Unlike the members around it, this one has no TypeLibFunc flag. Being void, a failing
		/// HRESULT from the native call surfaces as a managed exception.
		/// </summary>
		[DispId(107), MethodImpl(MethodImplOptions.InternalCall)]
		void DoCalibration();

		/// <summary>
		/// DispId 0 makes this the default member, so late-bound callers can index the object
		/// directly. The index crosses as a VARIANT, so an int or a string both marshal, and the
		/// element comes back as IDispatch.
		/// </summary>
		[DispId(0)]
		object this[[MarshalAs(UnmanagedType.Struct), In] object vIndex]
		{
			[DispId(0), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}

		[DispId(108)]
		int TotalSubNodes
		{
			[DispId(108), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		
		[DispId(300)]
		object Microscope
		{
			[DispId(300), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.IDispatch)]
			get;
			// The setter takes an IDispatch reference, so any object assigned must be reachable
			// through IDispatch. The getter hands one back the same way.
			[DispId(300), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.IDispatch)]
			set;
		}

		[DispId(301)]
		object Microscope_Choices
		{
			[DispId(301), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Struct)]
			get;
		}
		
		/// <summary>
		/// PositionDevMax and PositionDevMin are ints, while PositionMax and PositionMin are
		/// doubles with separate unit strings. Keep each type as declared, because a vtable call
		/// with a mismatched type misreads its argument.
		/// </summary>
		[DispId(400)]
		int PositionDevMax
		{
			[DispId(400), MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(400), MethodImpl(MethodImplOptions.InternalCall)][param: In]
			set;
		}
		
		[DispId(401)]
		int PositionDevMin
		{
			[DispId(401), MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(401), MethodImpl(MethodImplOptions.InternalCall)][param: In]
			set;
		}
		
		[DispId(402)]
		double PositionMax
		{
			[DispId(402), MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(402), MethodImpl(MethodImplOptions.InternalCall)][param: In]
			set;
		}
		
		[DispId(403)]
		string PositionMax_Unit
		{
			// Read-only BSTR with no setter, so the unit can't be changed through this interface.
			[DispId(403), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
		
		[DispId(404)]
		double PositionMin
		{
			[DispId(404), MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(404), MethodImpl(MethodImplOptions.InternalCall)][param: In]
			set;
		}
		
		[DispId(405)]
		string PositionMin_Unit
		{
			[DispId(405), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
		
		[DispId(406)]
		double PositionStepSize
		{
			// A double passed by value with no marshaling attribute; its unit comes separately
			// from PositionStepSize_Unit.
			[DispId(406), MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(406), MethodImpl(MethodImplOptions.InternalCall)][param: In]
			set;
		}
		
		[DispId(407)]
		string PositionStepSize_Unit
		{
			[DispId(407), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
		
		[DispId(408)]
		int ControlMode
		{
			// ControlMode is read-only here, while DevelopmentMode below also has a setter. Each
			// is paired with a _Choices VARIANT getter.
			[DispId(408), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(409)]
		object ControlMode_Choices
		{
			[DispId(409), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Struct)]
			get;
		}
		
		[DispId(410)]
		int DevelopmentMode
		{
			[DispId(410), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(410), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)][param: In]
			set;
		}
		
		[DispId(411)]
		object DevelopmentMode_Choices
		{
			[DispId(411), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Struct)]
			get;
		}
	}
	
	/// <summary>
	/// Matches the drive interface for DispIds 1 through 108, then adds camera members from 300.
	/// Its Guid is the only thing that separates it from the next interface, whose member list is
	/// the same.
	/// </summary>
	[ComImport, Guid("4E4A268F-7453-4B03-A4EE-F05B62680BB8"), TypeLibType(4176)]
	public interface IDrvDigitalCameraAndor : IPhysicalDevice
	{
		[DispId(1), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(64)]
		void Beep();
		
		[DispId(2)]
		string Name
		{
			[DispId(2), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(2), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.BStr)]
			set;
		}
		
		[DispId(3)]
		int ID
		{
			[DispId(3), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		/// <summary>
		/// Attribute order here differs from the drive interface's Add; that changes neither
		/// marshaling nor slot order.
		/// </summary>
		[DispId(100), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(64)][return: MarshalAs(UnmanagedType.IDispatch)]
		object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
		
		[DispId(101)]
		string Class
		{
			[DispId(101), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
		
		[DispId(102)]
		int SubNodes
		{
			[DispId(102), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		
		[DispId(103)]
		int RefCount
		{
			[DispId(103), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		
		[DispId(104)]
		int State
		{
			[DispId(104), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		
		[DispId(105)]
		object State_Choices
		{
			[DispId(105), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Struct)]
			get;
		}
		
		[DispId(106)]
		int Calibrateable
		{
			[DispId(106), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		
		[DispId(107), MethodImpl(MethodImplOptions.InternalCall)]
		void DoCalibration();

		[DispId(0)]
		object this[[MarshalAs(UnmanagedType.Struct), In] object vIndex]
		{
			// Same default member as on the drive: a VARIANT index in, an IDispatch element out.
			[DispId(0), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}

		[DispId(108)]
		int TotalSubNodes
		{
			[DispId(108), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		
		/// <summary>
		/// CMountInterface and CCD_SensorSize are read-write ints, each paired with a _Choices
		/// VARIANT getter. PixelSize is a double with no unit property.
		/// </summary>
		[DispId(300)]
		int CMountInterface
		{
			[DispId(300), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(300), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)][param: In]
			set;
		}
		
		[DispId(301)]
		object CMountInterface_Choices
		{
			[DispId(301), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Struct)]
			get;
		}
		
		[DispId(302)]
		int CCD_SensorSize
		{
			[DispId(302), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(302), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)][param: In]
			set;
		}
		
		[DispId(303)]
		object CCD_SensorSize_Choices
		{
			[DispId(303), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Struct)]
			get;
		}
		
		[DispId(304)]
		double PixelSize
		{
			[DispId(304), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(304), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)][param: In]
			set;
		}
	}
	
	/// <summary>
	/// Members, DispIds and marshaling repeat the previous interface; only the Guid differs. A COM
	/// object is bound to one or the other by which identifier it answers to.
	/// </summary>
	[ComImport, Guid("2CE68EB2-A658-4353-A451-E86F210CF971"), TypeLibType(4176)]
	public interface IDrvDigitalCameraDFC : IPhysicalDevice
	{
		[DispId(1), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)]
		void Beep();
		
		[DispId(2)]
		string Name
		{
			[DispId(2), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(2), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.BStr)]
			set;
		}
		
		[DispId(3)]
		int ID
		{
			[DispId(3), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(100), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.IDispatch)]
		object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
		
		[DispId(101)]
		string Class
		{
			[DispId(101), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
		
		[DispId(102)]
		int SubNodes
		{
			[DispId(102), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		
		[DispId(103)]
		int RefCount
		{
			[DispId(103), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		
		[DispId(104)]
		int State
		{
			[DispId(104), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		
		[DispId(105)]
		object State_Choices
		{
			[DispId(105), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Struct)]
			get;
		}
		
		[DispId(106)]
		int Calibrateable
		{
			[DispId(106), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		
		[DispId(107), MethodImpl(MethodImplOptions.InternalCall)]
		void DoCalibration();

		/// <summary>
		/// The index marshals as a VARIANT, so the native object decides which index types it
		/// accepts.
		/// </summary>
		[DispId(0)]
		object this[[MarshalAs(UnmanagedType.Struct), In] object vIndex]
		{
			[DispId(0), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}

		[DispId(108)]
		int TotalSubNodes
		{
			[DispId(108), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		
		[DispId(300)]
		int CMountInterface
		{
			[DispId(300), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(300), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)][param: In]
			set;
		}
		
		[DispId(301)]
		object CMountInterface_Choices
		{
			[DispId(301), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Struct)]
			get;
		}
		
		[DispId(302)]
		int CCD_SensorSize
		{
			[DispId(302), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(302), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)][param: In]
			set;
		}
		
		[DispId(303)]
		object CCD_SensorSize_Choices
		{
			[DispId(303), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Struct)]
			get;
		}
		
		[DispId(304)]
		double PixelSize
		{
			// Last vtable slot of this interface. A member added after it gets the next slot, and
			// the native object must have a slot there too.
			[DispId(304), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(304), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)][param: In]
			set;
		}
	}
}
