/*
 * Declares a dual COM interface for a native object with the shared device members, the DISPID 200
 * device link and one read-only string at DISPID 300. The Guid supplies the IID the runtime uses
 * when it queries the native object for this interface. The member order fixes the vtable slots,
 * so the shared members are repeated rather than inherited and must match the native declaration
 * order.
 */
namespace BRABETIX
{
    using System;
    using System.Runtime.InteropServices;

    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), ComImport, Guid("70A7F1D2-5F0B-11D5-9AE6-000102D904C6")]
    public interface IReferenceUnit : ILogicalDevice
    {
        [DispId(1), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void Beep();
        [DispId(2)]
        string Name { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(2)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(2), TypeLibFunc(TypeLibFuncFlags.FHidden)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(3)]
        int ID { [DispId(3), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }

        [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(100)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);

        [DispId(101)]
        string Class { [DispId(101), TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(102)]
        int SubNodes { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(102)] get; }

        [DispId(103)]
        int RefCount { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(103)] get; }

        [DispId(104)]
        int State { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(104)] get; }

        /// <summary>
        /// Returned as a VARIANT, so the managed type of the result depends on the native object.
        /// </summary>
        [DispId(105)]
        object State_Choices { [DispId(105), TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        [DispId(106)]
        int Calibrateable { [DispId(106), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }

        [DispId(107)]
        void DoCalibration();

        /// <summary>
        /// TotalSubNodes follows this indexer in the vtable even though its DISPID 108 is higher
        /// than the indexer's 0, so that order must be kept.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        [DispId(108)]
        int TotalSubNodes { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(108)] get; }

        [DispId(200)]
        object PhysicalDevice { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(200)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(200)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }

        [DispId(201)]
        object PhysicalDevice_Choices { [DispId(201), TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        /// <summary>
        /// Read-only, returned as a BSTR that becomes a managed string. DISPID 300 also appears in
        /// IPinhole for a different member, so these ids are unique only within one interface.
        /// </summary>
        [DispId(300)]
        string Channel { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(300)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    }
}
