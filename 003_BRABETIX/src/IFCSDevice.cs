/*
 * Exposes a native COM logical device to .NET as a dual interface of InternalCall stubs routed to
 * the COM object. It carries the same node members as the turret-actuator interfaces under DispIds
 * 1–3 and 100–108. In place of their port block, it has a PhysicalDevice link under DispIds
 * 200–201. Late binding goes by DispId and early binding by declaration order, so neither may
 * change.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BRABETIX
{
    /// <summary>
    /// Listing ILogicalDevice as base does not give this ComImport interface that interface's
    /// vtable slots, so the base members are redeclared below, ahead of this interface's own.
    /// </summary>
    [ComImport]
    [TypeLibType(4176)]
    [Guid("83BB0370-8CB6-4A7C-BEF0-F777EAAECA2F")]
    public interface IFCSDevice : ILogicalDevice
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(64)]
        [DispId(1)]
        void Beep();

        [DispId(2)]
        string Name
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [DispId(2)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [DispId(2)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(3)]
        int ID
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [DispId(3)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(64)]
        [DispId(100)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In] [MarshalAs(UnmanagedType.BStr)] string sClass);

        [DispId(101)]
        string Class
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [DispId(101)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(102)]
        int SubNodes
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [DispId(102)]
            get;
        }

        [DispId(103)]
        int RefCount
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [DispId(103)]
            get;
        }

        [DispId(104)]
        int State
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [DispId(104)]
            get;
        }

        [DispId(105)]
        object State_Choices
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [DispId(105)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        [DispId(106)]
        int Calibrateable
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [DispId(106)]
            get;
        }

        /// <summary>
        /// As in the turret-actuator interfaces, this is the only member without TypeLibFunc(64)
        /// and so the only one not flagged hidden.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(107)]
        void DoCalibration();

        /// <summary>
        /// Indexing passes the key as a VARIANT and returns the matched child as an untyped
        /// IDispatch object.
        /// </summary>
        [DispId(0)]
        object this[[In] [MarshalAs(UnmanagedType.Struct)] object vIndex]
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(108)]
        int TotalSubNodes
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [DispId(108)]
            get;
        }

        /// <summary>
        /// The physical device is exchanged as a COM object reference; the setter hands the native
        /// side an IDispatch pointer, and the native side decides which objects it accepts.
        /// </summary>
        [DispId(200)]
        object PhysicalDevice
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [DispId(200)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [DispId(200)]
            [param: In]
            [param: MarshalAs(UnmanagedType.IDispatch)]
            set;
        }

        /// <summary>
        /// Read-only VARIANT, returned to managed code as a boxed object whose type has to be
        /// checked before casting.
        /// </summary>
        [DispId(201)]
        object PhysicalDevice_Choices
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [DispId(201)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
    }
}
