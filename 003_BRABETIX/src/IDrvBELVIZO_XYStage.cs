/*
 * Declares the .NET view of a COM interface for an XY stage device, so managed code can call the
 * object's members through the runtime-callable wrapper. Every member is a runtime-implemented
 * stub that forwards the call to the COM object, with strings passed as BSTRs and objects as
 * IDispatch references or VARIANTs. The shared node members (dispatch IDs 0 to 108) come first and
 * the stage members (300 to 401) follow. A ComImport interface's slot layout follows its own
 * declaration order, so members must not be reordered or removed.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace BRABETIX{
	/// <summary>
	/// This GUID is the interface ID the runtime requests from the COM object when casting to this
	/// interface, so the cast fails if it does not match.
	/// </summary>
	[Guid("C4048FD0-82A5-4F2C-8E05-A573B0F7D243")]
	[ComImport]
	[TypeLibType(4176)]
	public interface IDrvBELVIZO_XYStage : IDrvBELVIZODevice
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1)]
		[TypeLibFunc(64)]
		void Beep();

		[DispId(2)]
		string Name
		{
			[DispId(2)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[TypeLibFunc(64)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(2)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[TypeLibFunc(64)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(3)]
		int ID
		{
			[DispId(3)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[TypeLibFunc(64)]
			get;
		}

		/// <summary>
		/// Sends the class name as a BSTR and returns the resulting object as an IDispatch
		/// reference, which callers cast or use late-bound.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(100)]
		[TypeLibFunc(64)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object Add([In][MarshalAs(UnmanagedType.BStr)] string sClass);

		[DispId(101)]
		string Class
		{
			[DispId(101)]
			[TypeLibFunc(64)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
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
			[DispId(103)]
			[TypeLibFunc(64)]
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
			[DispId(105)]
			[return: MarshalAs(UnmanagedType.Struct)]
			[TypeLibFunc(64)]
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

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(107)]
		void DoCalibration();

		/// <summary>
		/// Dispatch ID 0 makes this the default member, so late-bound indexing of the object
		/// reaches it. The index travels as a VARIANT, so any VARIANT-compatible value can be
		/// passed, and the COM object decides how to interpret it.
		/// </summary>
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
		/// Both accessors marshal through IDispatch, so a value assigned here must be exposable to
		/// COM as an IDispatch object.
		/// </summary>
		[DispId(300)]
		object Microscope
		{
			[DispId(300)]
			[TypeLibFunc(64)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
			[DispId(300)]
			[TypeLibFunc(64)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.IDispatch)]
			set;
		}

		[DispId(301)]
		object Microscope_Choices
		{
			[DispId(301)]
			[return: MarshalAs(UnmanagedType.Struct)]
			[TypeLibFunc(64)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(302)]
		string DeviceType
		{
			[DispId(302)]
			[TypeLibFunc(64)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(400)]
		int ControlMode
		{
			[DispId(400)]
			[TypeLibFunc(64)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(401)]
		object ControlMode_Choices
		{
			[DispId(401)]
			[TypeLibFunc(64)]
			[return: MarshalAs(UnmanagedType.Struct)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
	}
}
