/*
 * Declares the COM interop view of a frame-grabber driver object. It exposes the shared node
 * members, then read/write settings for a lock timeout, a line-update threshold, a configuration
 * path, an INI file and a table number. Each member is a runtime stub that marshals strings as
 * BSTRs and objects as IDispatch or VARIANT values. Declaration order fixes the slot order the
 * runtime uses, so the sequence must be kept even where names repeat those of the base interface.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace BRABETIX{
	/// <summary>
	/// Interface ID queried on the COM object; a mismatch makes casts to this interface fail.
	/// </summary>
	[Guid("C4BA79E1-542D-11D1-94D8-00A02479E7D5")]
	[ComImport]
	[TypeLibType(4176)]
	public interface IDrvPCImage : IDrvFrameGrabber
	{
		[DispId(1)]
		[TypeLibFunc(64)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Beep();

		[DispId(2)]
		string Name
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
		int ID
		{
			[DispId(3)]
			[TypeLibFunc(64)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(100)]
		[TypeLibFunc(64)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object Add([In][MarshalAs(UnmanagedType.BStr)] string sClass);

		[DispId(101)]
		string Class
		{
			[DispId(101)]
			[TypeLibFunc(64)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(102)]
		int SubNodes
		{
			[DispId(102)]
			[TypeLibFunc(64)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(103)]
		int RefCount
		{
			[TypeLibFunc(64)]
			[DispId(103)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(104)]
		int State
		{
			[DispId(104)]
			[TypeLibFunc(64)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(105)]
		object State_Choices
		{
			[return: MarshalAs(UnmanagedType.Struct)]
			[TypeLibFunc(64)]
			[DispId(105)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(106)]
		int Calibrateable
		{
			[DispId(106)]
			[TypeLibFunc(64)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(107)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void DoCalibration();

		[DispId(0)]
		object this[[In][MarshalAs(UnmanagedType.Struct)] object vIndex]
		{
			[DispId(0)]
			[TypeLibFunc(64)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}

		[DispId(108)]
		int TotalSubNodes
		{
			[DispId(108)]
			[TypeLibFunc(64)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		/// <summary>
		/// The int carries no unit in its type; LockTimeout_Unit supplies the unit as a string, so
		/// read it before comparing this value with other durations.
		/// </summary>
		[DispId(300)]
		int LockTimeout
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(300)]
			[TypeLibFunc(64)]
			get;
			[DispId(300)]
			[TypeLibFunc(64)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		/// <summary>
		/// Read-only, so the unit reported for LockTimeout cannot be changed from managed code.
		/// </summary>
		[DispId(301)]
		string LockTimeout_Unit
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[DispId(301)]
			[TypeLibFunc(64)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		/// <summary>
		/// Has no marshaling override, so it crosses as a plain 32-bit integer in both directions.
		/// </summary>
		[DispId(302)]
		int UpdateLineThreshold
		{
			[DispId(302)]
			[TypeLibFunc(64)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[param: In]
			[DispId(302)]
			[TypeLibFunc(64)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}

		[DispId(400)]
		string RelativeConfigPath
		{
			[DispId(400)]
			[TypeLibFunc(64)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[TypeLibFunc(64)]
			[param: In]
			[DispId(400)]
			[param: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}

		/// <summary>
		/// The setter's string is converted to a BSTR that the marshaler allocates before the call
		/// and frees after it, so the COM side must copy it if it keeps the value.
		/// </summary>
		[DispId(401)]
		string IniFile
		{
			[DispId(401)]
			[TypeLibFunc(64)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(401)]
			[TypeLibFunc(64)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		/// <summary>
		/// The managed side enforces no range, so any validation of the number happens inside the
		/// COM object.
		/// </summary>
		[DispId(402)]
		int DivTableNumber
		{
			[DispId(402)]
			[TypeLibFunc(64)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(402)]
			[TypeLibFunc(64)]
			[param: In]
			[MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}
	}
}
