/*
 * Declares a managed binding to a COM interface for a detector device, so .NET code can drive that
 * device through runtime interop. No member has a C# body: each one marked InternalCall is
 * supplied by the runtime and forwarded to the underlying COM object. DispId values identify
 * members for late-bound calls, and MarshalAs attributes convert strings to BSTRs and object
 * values to VARIANTs or IDispatch pointers. Each double limit has a read-only unit string beside
 * it, and several settings have a matching _Choices property that returns a VARIANT.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BRABETIX
{
	/// <summary>
	/// ComImport means the runtime creates no implementation; the Guid must match the COM
	/// interface's identifier or casts to this type fail. For the default dual layout, member order
	/// sets vtable slots, so members must not be reordered, removed or inserted.
	/// </summary>
	[ComImport, Guid("E7C77013-4C7B-49E1-9F75-28D709A1DC26"), TypeLibType(4176)]
	public interface IDrvQuasarDetectorV1 : IDrvQuasarControllerV1Device
	{
		/// <summary>
		/// InternalCall here and on the other members routes the call through the COM interop layer
		/// instead of a managed method body.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(1), TypeLibFunc(64)]
		void Beep();

		/// <summary>
		/// One DispId (2) covers both accessors, so late-bound reads and writes of Name reach the
		/// same COM member.
		/// </summary>
		[DispId(2)]
		string Name
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall), DispId(2), TypeLibFunc(64)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall), DispId(2), TypeLibFunc(64)]
			[param: In, MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(3)]
		int ID
		{
			[DispId(3), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(64)]
			get;
		}

		/// <summary>
		/// The class name travels as a BSTR and the result comes back as an IDispatch object, typed
		/// only as object, so callers must cast or call it late-bound.
		/// </summary>
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[DispId(100), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(64)]
		object Add([In][MarshalAs(UnmanagedType.BStr)] string sClass);

		[DispId(101)]
		string Class
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[DispId(101), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(102)]
		int SubNodes
		{
			[TypeLibFunc(64), DispId(102), MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(103)]
		int RefCount
		{
			[DispId(103), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(64)]
			get;
		}

		[DispId(104)]
		int State
		{
			[TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall), DispId(104)]
			get;
		}

		/// <summary>
		/// Marshaled as a VARIANT; the shape of its contents depends on the COM object.
		/// </summary>
		[DispId(105)]
		object State_Choices
		{
			[TypeLibFunc(64), DispId(105), MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
		}

		[DispId(106)]
		int Calibrateable
		{
			[DispId(106), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		/// <summary>
		/// Unlike most members here, this one has no TypeLibFunc attribute but is still an interop
		/// call.
		/// </summary>
		[DispId(107), MethodImpl(MethodImplOptions.InternalCall)]
		void DoCalibration();

		/// <summary>
		/// DispId 0 makes this the default member for late-bound callers. The index is marshaled as
		/// a VARIANT, so any value that converts to one can be passed.
		/// </summary>
		[DispId(0)]
		object this[[In][MarshalAs(UnmanagedType.Struct)] object vIndex]
		{
			[return: MarshalAs(UnmanagedType.IDispatch)]
			[DispId(0), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(64)]
			get;
		}

		[DispId(108)]
		int TotalSubNodes
		{
			[MethodImpl(MethodImplOptions.InternalCall), DispId(108), TypeLibFunc(64)]
			get;
		}

		/// <summary>
		/// The setter takes an IDispatch pointer, so the assigned object must be COM-visible
		/// through IDispatch.
		/// </summary>
		[DispId(300)]
		object Controller
		{
			[return: MarshalAs(UnmanagedType.IDispatch)]
			[DispId(300), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(64), DispId(300)]
			[param: In, MarshalAs(UnmanagedType.IDispatch)]
			set;
		}

		[DispId(301)]
		object Controller_Choices
		{
			[TypeLibFunc(64), DispId(301), MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
		}

		[DispId(500)]
		int DetectorNumber
		{
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(64), DispId(500)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(64), DispId(500)]
			[param: In]
			set;
		}

		/// <summary>
		/// The Dev properties are integers, while the plain Min and Max limits further down are
		/// doubles with unit strings.
		/// </summary>
		[DispId(501)]
		int HighVoltageDevMin
		{
			[TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall), DispId(501)]
			get;
			[TypeLibFunc(64), DispId(501), MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		[DispId(502)]
		int HighVoltageDevMax
		{
			[TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall), DispId(502)]
			get;
			[DispId(502), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		[DispId(503)]
		int VideoOffsetDevMin
		{
			[TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall), DispId(503)]
			get;
			[DispId(503), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(64)]
			[param: In]
			set;
		}

		[DispId(504)]
		int VideoOffsetDevMax
		{
			[DispId(504), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(64)]
			get;
			[DispId(504), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(64)]
			[param: In]
			set;
		}

		/// <summary>
		/// The unit for this value is read separately from HighVoltageMin_Unit, which has no
		/// setter.
		/// </summary>
		[DispId(505)]
		double HighVoltageMin
		{
			[TypeLibFunc(64), DispId(505), MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall), DispId(505), TypeLibFunc(64)]
			[param: In]
			set;
		}

		[DispId(506)]
		string HighVoltageMin_Unit
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[DispId(506), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(507)]
		double HighVoltageMax
		{
			[TypeLibFunc(64), DispId(507), MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(64), DispId(507)]
			[param: In]
			set;
		}

		[DispId(508)]
		string HighVoltageMax_Unit
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[TypeLibFunc(64), DispId(508), MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(509)]
		double VideoOffsetMin
		{
			[TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall), DispId(509)]
			get;
			[DispId(509), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(64)]
			[param: In]
			set;
		}

		[DispId(510)]
		string VideoOffsetMin_Unit
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall), DispId(510)]
			get;
		}

		[DispId(511)]
		double VideoOffsetMax
		{
			[TypeLibFunc(64), DispId(511), MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(511), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		[DispId(512)]
		string VideoOffsetMax_Unit
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[DispId(512), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(513)]
		int LogicalChannel
		{
			[TypeLibFunc(64), DispId(513), MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall), DispId(513)]
			[param: In]
			set;
		}

		[DispId(514)]
		object LogicalChannel_Choices
		{
			[return: MarshalAs(UnmanagedType.Struct)]
			[TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall), DispId(514)]
			get;
		}

		/// <summary>
		/// Settable, with a separate NonCal counterpart (DispId 516) next to it.
		/// </summary>
		[DispId(515)]
		int VideoOffsetDev
		{
			[TypeLibFunc(64), DispId(515), MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(515), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		[DispId(516)]
		int VideoOffsetDevNonCal
		{
			[TypeLibFunc(64), DispId(516), MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(64), DispId(516)]
			[param: In]
			set;
		}

		/// <summary>
		/// Typed as the EFlashID enum; FlashID_Choices (518) returns a VARIANT next to it.
		/// </summary>
		[DispId(517)]
		EFlashID FlashID
		{
			[MethodImpl(MethodImplOptions.InternalCall), DispId(517), TypeLibFunc(64)]
			get;
			[DispId(517), TypeLibFunc(64), MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		[DispId(518)]
		object FlashID_Choices
		{
			[DispId(518), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(64)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
		}

		/// <summary>
		/// The channel goes in by value and the reading comes back as the return value.
		/// </summary>
		[DispId(519), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(64)]
		int GetDetectorADCValue([In] int Channel);

		/// <summary>
		/// C# cannot declare a named property that takes an argument, so DetectorLEDValue appears
		/// as a get/set method pair. SpecialName and the shared DispId 520 link the pair as one COM
		/// property.
		/// </summary>
		[TypeLibFunc(64), SpecialName, DispId(520), MethodImpl(MethodImplOptions.InternalCall)]
		int get_DetectorLEDValue([In] int Channel);

		/// <summary>
		/// The channel comes first and the new value second, which matches the property's setter
		/// signature.
		/// </summary>
		[SpecialName, MethodImpl(MethodImplOptions.InternalCall), DispId(520), TypeLibFunc(64)]
		void set_DetectorLEDValue([In] int Channel, [In] int pVal);
	}
}
