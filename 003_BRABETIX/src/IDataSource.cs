/*
 * Declares a COM interface through which managed code calls an unmanaged object. The runtime
 * supplies every body, so each call is forwarded through COM interop rather than to managed code.
 * Values cross as BSTR strings, IDispatch objects or VARIANTs, as each MarshalAs attribute says.
 * The DispId numbers let late-bound callers reach the same members by dispatch id.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BRABETIX
{
    /// <summary>
    /// Casting a COM object to this type queries it for the IID given in Guid. Declaration order
    /// below sets the vtable slots, so inserting, removing or reordering members misroutes
    /// early-bound calls.
    /// </summary>
    [ComImport]
    [Guid("F646C605-7D34-470D-BC3C-4139D0DE83F3")]
    [TypeLibType(4176)]
    public interface IDataSource : ILogicalDevice
    {
        /// <summary>
        /// Dispatch id 0 makes this indexer the default member. The index is marshaled as a
        /// VARIANT, so the marshaler accepts any value convertible to one, and the result returns
        /// as an IDispatch reference.
        /// </summary>
        [DispId(0)]
        object this[[In][MarshalAs(UnmanagedType.Struct)] object vIndex] { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.IDispatch)][TypeLibFunc(64)][DispId(0)] get; }

        [TypeLibFunc(64)]
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Beep();

        [DispId(2)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)][TypeLibFunc(64)][DispId(2)] get; [MethodImpl(MethodImplOptions.InternalCall)][TypeLibFunc(64)][DispId(2)][param: In][param: MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(3)]
        int ID { [DispId(3)][TypeLibFunc(64)][MethodImpl(MethodImplOptions.InternalCall)] get; }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(64)]
        [DispId(100)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In][MarshalAs(UnmanagedType.BStr)] string sClass);

        [DispId(101)]
        string Class { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)][DispId(101)][TypeLibFunc(64)] get; }

        [DispId(102)]
        int SubNodes { [DispId(102)][TypeLibFunc(64)][MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(103)]
        int RefCount { [TypeLibFunc(64)][DispId(103)][MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(104)]
        int State { [MethodImpl(MethodImplOptions.InternalCall)][DispId(104)][TypeLibFunc(64)] get; }

        [DispId(105)]
        object State_Choices { [DispId(105)][MethodImpl(MethodImplOptions.InternalCall)][TypeLibFunc(64)][return: MarshalAs(UnmanagedType.Struct)] get; }

        [DispId(106)]
        int Calibrateable { [DispId(106)][TypeLibFunc(64)][MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(107)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DoCalibration();

        [DispId(108)]
        int TotalSubNodes { [DispId(108)][MethodImpl(MethodImplOptions.InternalCall)][TypeLibFunc(64)] get; }

        /// <summary>
        /// PhysicalDevice is the only object-valued property here that has a setter, and an
        /// assigned value must be marshalable as IDispatch.
        /// </summary>
        [DispId(200)]
        object PhysicalDevice { [return: MarshalAs(UnmanagedType.IDispatch)][DispId(200)][MethodImpl(MethodImplOptions.InternalCall)][TypeLibFunc(64)] get; [param: In][param: MarshalAs(UnmanagedType.IDispatch)] [DispId(200)][MethodImpl(MethodImplOptions.InternalCall)][TypeLibFunc(64)] set; }

        [DispId(201)]
        object PhysicalDevice_Choices { [DispId(201)][TypeLibFunc(64)][MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Struct)] get; }
    }
}
