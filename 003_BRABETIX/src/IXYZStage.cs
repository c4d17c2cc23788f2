/*
 * Declares a hidden, dual COM interface for a device object with this Guid. It restates
 * ILogicalDevice, then adds the physical-device property pair and a polling-frequency property
 * with its unit string. Vtable slots follow declaration order, so the last two properties sit
 * after every base member and after PhysicalDevice.
 */
namespace BRABETIX
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComImport with this Guid lets a wrapper be cast to IXYZStage only when the COM object
    /// answers QueryInterface for that ID.
    /// </summary>
    [ComImport, Guid("978DBF15-39CC-11D3-8734-00104B555804"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IXYZStage : ILogicalDevice
    {
        #region ILogicalDevice Members

        /// <summary>
        /// The base members are repeated in base order, so the added members keep their slot
        /// positions. Any change inside this region moves every slot below it.
        /// </summary>
        [DispId(1)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void Beep();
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
        /// DispId 0 is the default member, reached by late-bound indexing. The VARIANT index leaves
        /// type checks to the COM object.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [return: MarshalAs(UnmanagedType.IDispatch)] [DispId(0)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }
        [DispId(108)]
        int TotalSubNodes { [DispId(108)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }

        #endregion // ILogicalDevice Members
        /// <summary>
        /// Getter and setter each occupy a slot. The device crosses as an IDispatch pointer.
        /// </summary>
        [DispId(200)]
        object PhysicalDevice { [return: MarshalAs(UnmanagedType.IDispatch)] [DispId(200)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] get; [param: In] [param: MarshalAs(UnmanagedType.IDispatch)] [DispId(200)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] set; }
        [DispId(201)]
        object PhysicalDevice_Choices { [return: MarshalAs(UnmanagedType.Struct)] [DispId(201)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }
        /// <summary>
        /// The int crosses unchanged as a 32-bit value. The setter is marked In, so no value flows
        /// back to the caller.
        /// </summary>
        [DispId(300)]
        int PollPositionFreq { [DispId(300)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] get; [param: In] [DispId(300)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] set; }
        /// <summary>
        /// This property is read-only, so it adds one slot after PollPositionFreq's getter and
        /// setter. Its string arrives as a BSTR.
        /// </summary>
        [DispId(301)]
        string PollPositionFreq_Unit { [return: MarshalAs(UnmanagedType.BStr)] [DispId(301)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }
    }
}
