/*
 * Declares a hidden, dual COM interface for a device object with this Guid. It restates
 * ILogicalDevice so those members fill the start of this interface's vtable, then adds the
 * physical-device property pair. Early-bound calls depend on that declaration order, while
 * late-bound calls use the DispIds.
 */
namespace BRABETIX
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Attribute order here does not matter. The Guid alone names the interface requested from the
    /// object, and a wrong value makes casts to IZDriveActuator fail.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("27B52521-FDFD-11D2-A17A-00A024A6E246")]
    public interface IZDriveActuator : ILogicalDevice
    {
        #region ILogicalDevice Members

        /// <summary>
        /// This block mirrors the base interface in base order. Reordering it breaks early binding,
        /// even though late-bound calls by DispId would still work.
        /// </summary>
        [DispId(1)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void Beep();
        [DispId(2)]
        string Name { [return: MarshalAs(UnmanagedType.BStr)] [DispId(2)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] get; [param: In] [param: MarshalAs(UnmanagedType.BStr)] [DispId(2)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] set; }
        [DispId(3)]
        int ID { [DispId(3)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }
        /// <summary>
        /// The class name is passed as a BSTR, and the returned object is marshalled as an
        /// IDispatch pointer.
        /// </summary>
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
        /// DispId 0 marks the default member. The index is passed as a VARIANT, whose type the COM
        /// object checks.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [return: MarshalAs(UnmanagedType.IDispatch)] [DispId(0)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }
        [DispId(108)]
        int TotalSubNodes { [DispId(108)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }

        #endregion // ILogicalDevice Members
        /// <summary>
        /// These are added after the base block. The getter returns an IDispatch pointer and the
        /// setter takes one, each in its own slot.
        /// </summary>
        [DispId(200)]
        object PhysicalDevice { [return: MarshalAs(UnmanagedType.IDispatch)] [DispId(200)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] get; [param: In] [param: MarshalAs(UnmanagedType.IDispatch)] [DispId(200)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] set; }
        [DispId(201)]
        object PhysicalDevice_Choices { [return: MarshalAs(UnmanagedType.Struct)] [DispId(201)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }
    }
}
