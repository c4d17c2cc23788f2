/*
 * Declares the dual COM interface, keyed by the IID in its Guid, through which managed code drives
 * a native object. The object exposes the shared device members plus a read-write physical device
 * link. The runtime lays out a COM import interface's vtable only from its own members and in
 * declaration order. For that reason the base members are repeated here, and no member may be
 * reordered, inserted or removed without breaking early-bound calls.
 */
namespace BRABETIX
{
    using System;
    using System.Runtime.InteropServices;

    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("9E9F0871-494F-11D1-94D2-00A02479E7D5"), ComImport]
    public interface IPositioningActuator : ILogicalDevice
    {
        [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(1)]
        void Beep();
        [DispId(2)]
        string Name { [DispId(2), TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.BStr)] get; [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(2)] [param: MarshalAs(UnmanagedType.BStr), In] set; }
        [DispId(3)]
        int ID { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(3)] get; }

        /// <summary>
        /// The class string goes in as a BSTR, and the result returns as an IDispatch pointer.
        /// </summary>
        [DispId(100), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
        [DispId(101)]
        string Class { [DispId(101), TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(102)]
        int SubNodes { [DispId(102), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }
        [DispId(103)]
        int RefCount { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(103)] get; }
        [DispId(104)]
        int State { [DispId(104), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }
        /// <summary>
        /// Returned as a VARIANT, so the managed type depends on what the native object stores in
        /// it.
        /// </summary>
        [DispId(105)]
        object State_Choices { [DispId(105), TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(106)]
        int Calibrateable { [DispId(106), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }
        [DispId(107)]
        void DoCalibration();
        /// <summary>
        /// This is the default member through DISPID 0, and it takes its index as a VARIANT.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [DispId(0), TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(108)]
        int TotalSubNodes { [DispId(108), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }

        /// <summary>
        /// Reachable by DISPID 200 for both reading and writing, with values crossing as IDispatch
        /// pointers.
        /// </summary>
        [DispId(200)]
        object PhysicalDevice { [DispId(200), TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(200)] [param: MarshalAs(UnmanagedType.IDispatch), In] set; }

        [DispId(201)]
        object PhysicalDevice_Choices { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(201)] [return: MarshalAs(UnmanagedType.Struct)] get; }
    }
}
