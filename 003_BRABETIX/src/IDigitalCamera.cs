/*
 * Declares the COM dual interface for a camera device that exposes a readable and writable
 * PhysicalDevice object. It derives from ILogicalDevice, but a COM interface's vtable is built
 * only from its own declared members. So it redeclares with new the full member list that IDevice
 * declares, in the same order and with the same DispIds, before adding its own members at DispIds
 * 200 and 201. Every call goes through runtime interop to the native object; strings cross as
 * BSTRs, objects as IDispatch pointers and the choice lists as VARIANTs.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BRABETIX
{
    [ComImport, Guid("B9CAFF38-2B8A-4D62-B692-9DA5CC6F5E45"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FHidden)]
    public interface IDigitalCamera : ILogicalDevice
    {
        /// <summary>
        /// Keep the order, signatures and DispIds of the redeclared members from here through
        /// TotalSubNodes unchanged. A moved or removed entry shifts every later vtable slot,
        /// including PhysicalDevice, so early-bound calls would reach the wrong native method.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        new void Beep();

        [DispId(2)]
        new string Name
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(2)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(2)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(3)]
        new int ID
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(3)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }

        [DispId(100)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        new object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);

        [DispId(101)]
        new string Class
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(101)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(102)]
        new int SubNodes
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(102)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }

        [DispId(103)]
        new int RefCount
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(103)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }

        [DispId(104)]
        new int State
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(104)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }

        [DispId(105)]
        new object State_Choices
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(105)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        [DispId(106)]
        new int Calibrateable
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(106)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }

        /// <summary>
        /// Like its IDevice counterpart, DoCalibration has no FHidden flag, so type-library
        /// browsers list it while hiding the other members.
        /// </summary>
        [DispId(107)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void DoCalibration();

        [DispId(0)]
        new object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex]
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(108)]
        new int TotalSubNodes
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(108)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }

        /// <summary>
        /// PhysicalDevice uses DispId 200 for both accessors and moves the device as an IDispatch
        /// pointer. The setter marks its value In, so nothing is marshaled back to the caller on
        /// assignment.
        /// </summary>
        [DispId(200)]
        object PhysicalDevice
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(200)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(200)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In, MarshalAs(UnmanagedType.IDispatch)]
            set;
        }

        /// <summary>
        /// PhysicalDevice_Choices returns a VARIANT, so the managed result takes whatever type the
        /// runtime maps the native variant to. Callers must check that type before casting instead
        /// of assuming one.
        /// </summary>
        [DispId(201)]
        object PhysicalDevice_Choices
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(201)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
    }
}
