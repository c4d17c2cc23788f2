/*
 * Declares the COM dual interface for a container of device objects, reached through runtime
 * interop with no managed bodies. Devices cross as IDispatch pointers, strings as BSTRs and the
 * index as a VARIANT. The dispatch IDs run from 0 to 10, and the declaration order sets the vtable
 * slots, which IDeviceTreeContainer repeats member for member.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BRABETIX
{
    [ComImport, Guid("04CB9CE3-3028-11D1-94AF-00A02479E7D5"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FHidden)]
    public interface IDeviceContainer
    {
        [DispId(1)]
        int Count
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }

        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void DeleteAll();

        /// <summary>
        /// Activate, DeActivate and get_IsActivated take the device by ref, so the native side
        /// receives a pointer to the caller's variable and may replace the reference it holds.
        /// Callers must therefore pass a variable, not an expression.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void Activate([MarshalAs(UnmanagedType.IDispatch)] ref object device);

        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void DeActivate([MarshalAs(UnmanagedType.IDispatch)] ref object device);

        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        int get_IsActivated([MarshalAs(UnmanagedType.IDispatch)] ref object device);

        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void SaveAs([In, MarshalAs(UnmanagedType.BStr)] string newVal);

        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void Save();

        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void Load([In, MarshalAs(UnmanagedType.BStr)] string newVal);

        [DispId(9)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        int AutoDetectMicrocontrollerVersion([In, MarshalAs(UnmanagedType.BStr)] string newVal);

        [DispId(10)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string AutoDetectMicrocontrollerStatus([In, MarshalAs(UnmanagedType.BStr)] string newVal);

        /// <summary>
        /// This is a plain get_Item method rather than an indexer, so C# callers write
        /// get_Item(index). DispId 0 still makes it the default member for late-bound callers.
        /// </summary>
        [DispId(0)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object get_Item([In, MarshalAs(UnmanagedType.Struct)] object vIndex);
    }
}
