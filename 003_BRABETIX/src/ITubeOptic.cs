/*
 * Declares a hidden, dual COM interface so that managed code can call a device object bound to
 * this Guid through early binding instead of by name. Its members restate ILogicalDevice first and
 * then add the physical-device link. COM interop builds the vtable only from members declared on
 * this interface, in written order. The DispIds carry the same members for late-bound IDispatch
 * calls.
 */
namespace BRABETIX
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComImport means no implementation lives here and the runtime forwards every call to the COM
    /// object. The Guid must match the interface the object answers to in QueryInterface, or
    /// casting a wrapper to this type throws InvalidCastException.
    /// </summary>
    [ComImport, Guid("39158E90-9CDD-4001-8969-3E2CC9A2F8FB"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface ITubeOptic : ILogicalDevice
    {
        #region ILogicalDevice Members

        /// <summary>
        /// The base members are repeated so they fill the first vtable slots after IUnknown and
        /// IDispatch. Inserting, removing or reordering anything in this region shifts every later
        /// slot and misroutes early-bound calls.
        /// </summary>
        [DispId(1)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void Beep();
        /// <summary>
        /// A read-write property takes two vtable slots, getter first. Strings cross as BSTRs in
        /// both directions.
        /// </summary>
        [DispId(2)]
        string Name { [return: MarshalAs(UnmanagedType.BStr)] [DispId(2)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] get; [param: In] [param: MarshalAs(UnmanagedType.BStr)] [DispId(2)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] set; }
        [DispId(3)]
        int ID { [DispId(3)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(100)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
        [DispId(101)]
        string Class { [return: MarshalAs(UnmanagedType.BStr)] [DispId(101)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }
        [DispId(102)]
        int SubNodes { [DispId(102)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }
        [DispId(103)]
        int RefCount { [DispId(103)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }
        [DispId(104)]
        int State { [DispId(104)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }
        [DispId(105)]
        object State_Choices { [return: MarshalAs(UnmanagedType.Struct)] [DispId(105)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }
        [DispId(106)]
        int Calibrateable { [DispId(106)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }
        [DispId(107)]
        void DoCalibration();
        /// <summary>
        /// DispId 0 makes this indexer the default member. The index crosses as a VARIANT, so only
        /// the COM object decides which index types it accepts.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [return: MarshalAs(UnmanagedType.IDispatch)] [DispId(0)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }
        [DispId(108)]
        int TotalSubNodes { [DispId(108)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }

        #endregion // ILogicalDevice Members
        /// <summary>
        /// Added members start here, after the base block. The device value crosses as an IDispatch
        /// pointer on both get and set.
        /// </summary>
        [DispId(200)]
        object PhysicalDevice { [return: MarshalAs(UnmanagedType.IDispatch)] [DispId(200)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] get; [param: In] [param: MarshalAs(UnmanagedType.IDispatch)] [DispId(200)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] set; }
        [DispId(201)]
        object PhysicalDevice_Choices { [return: MarshalAs(UnmanagedType.Struct)] [DispId(201)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }
    }
}
