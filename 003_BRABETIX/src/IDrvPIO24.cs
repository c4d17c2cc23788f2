/*
 * Declares the COM interop interface for the PIO24 driver object, exposing only the shared node
 * members found in the other interfaces. These are beep, name, ID, Add by class, class, node
 * counts, state, calibration and indexed access. Each member is a runtime stub that forwards to
 * the COM object under its dispatch ID, with strings as BSTRs and objects as IDispatch or VARIANT
 * values.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace BRABETIX{
	[Guid("611229D6-A07D-4F19-8C5F-9EE9E028204F")]
	[ComImport]
	[TypeLibType(4176)]
	public interface IDrvPIO24 : IPhysicalDevice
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
			[MethodImpl(MethodImplOptions.InternalCall)]
			[TypeLibFunc(64)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(102)]
		int SubNodes
		{
			[DispId(102)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[TypeLibFunc(64)]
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

		/// <summary>
		/// The result arrives as a VARIANT converted to object, so the caller must check its
		/// runtime type before using it.
		/// </summary>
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

		/// <summary>
		/// Takes no arguments and returns nothing, so a failure reported by the COM object surfaces
		/// as an exception from its failing HRESULT rather than as a result value.
		/// </summary>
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
	}
}
