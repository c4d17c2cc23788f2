/*
 * Declares a hidden, dual COM interface for a device object with this Guid, for calls through a
 * runtime callable wrapper. The ILogicalDevice members come first and are followed by the
 * physical-device property pair. This layout matches the other device interfaces in this
 * namespace, apart from the Guid.
 */
namespace BRABETIX
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Guid picks the interface requested from the COM object. If the object does not expose
    /// it, a cast to ITurret fails with InvalidCastException.
    /// </summary>
    [ComImport, Guid("27DEC213-CAFD-11D1-9729-006008657DC4"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface ITurret : ILogicalDevice
    {
        #region ILogicalDevice Members

        /// <summary>
        /// Redeclaring the base members here puts them in this interface's own vtable. Without
        /// them, calls through an ITurret reference would hit the wrong slots, because inherited
        /// members are not laid out by COM interop.
        /// </summary>
        [DispId(1)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void Beep();
        [DispId(2)]
        string Name { [return: MarshalAs(UnmanagedType.BStr)] [DispId(2)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] get; [param: In] [param: MarshalAs(UnmanagedType.BStr)] [DispId(2)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] set; }
        [DispId(3)]
        int ID { [DispId(3)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }
        /// <summary>
        /// Add takes a class string as a BSTR and returns the new object as an IDispatch pointer,
        /// which reaches managed code as object.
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
        /// The default member (DispId 0) is the indexer. Its index is a VARIANT, so a number or a
        /// string both marshal, and only the COM object validates the value.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [return: MarshalAs(UnmanagedType.IDispatch)] [DispId(0)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }
        [DispId(108)]
        int TotalSubNodes { [DispId(108)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }

        #endregion // ILogicalDevice Members
        /// <summary>
        /// The setter takes its value marshalled as IDispatch. Passing an object without that
        /// interface fails during marshalling, before the call reaches the device.
        /// </summary>
        [DispId(200)]
        object PhysicalDevice { [return: MarshalAs(UnmanagedType.IDispatch)] [DispId(200)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] get; [param: In] [param: MarshalAs(UnmanagedType.IDispatch)] [DispId(200)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] set; }
        [DispId(201)]
        object PhysicalDevice_Choices { [return: MarshalAs(UnmanagedType.Struct)] [DispId(201)] [TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }
    }
}
