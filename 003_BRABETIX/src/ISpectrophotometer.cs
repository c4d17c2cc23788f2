/*
 * Declares a managed COM interop view of a spectrophotometer device object, so managed code can
 * call an existing COM object through its dual interface, either by vtable slot or by dispatch ID.
 * No member has a body: each is marked InternalCall, and the runtime forwards the call to the COM
 * object behind the interface GUID. The members begin with a block whose order and dispatch IDs
 * match those in ISpectrophotometerUnit and ISpectrumAnalyzer. After that come the detection and
 * excitation spectrum bounds, and each numeric bound has its own read-only unit string.
 */
namespace BRABETIX
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// ComImport with this GUID makes the runtime bind to an existing COM interface instead of
    /// defining a new one. Because the flags mark it dual, the order of declarations here must
    /// match the COM vtable slot order. The hidden flag keeps it out of type-library browsers.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FHidden)]
    [Guid("C9F39AB6-04ED-11D2-9737-006008657DC4")]
    [ComImport]
    public interface ISpectrophotometer : ILogicalDevice
    {
        [DispId(1)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Beep();
        /// <summary>
        /// The string crosses the boundary as a BSTR both ways. The setter's In attribute means the
        /// value is only marshaled toward the COM object.
        /// </summary>
        [DispId(2)]
        string Name { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(2)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(2), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(3)]
        int ID { [DispId(3), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// Returns an IDispatch reference typed as object, so the caller reaches its members by
        /// casting to a matching interface or through late binding.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(100)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
        [DispId(0x65)]
        string Class { [return: MarshalAs(UnmanagedType.BStr)] [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x65)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x66)]
        int SubNodes { [DispId(0x66), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x67)]
        int RefCount { [DispId(0x67), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x68)]
        int State { [DispId(0x68), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// Marshaled as a VARIANT (UnmanagedType.Struct), so the runtime hands back whatever
        /// managed type matches the variant's contents.
        /// </summary>
        [DispId(0x69)]
        object State_Choices { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x69), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(0x6a)]
        int Calibrateable { [DispId(0x6a), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// Unlike its neighbours this method is not hidden from type-library browsers. A failing
        /// HRESULT from the COM object surfaces as a managed exception.
        /// </summary>
        [DispId(0x6b)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DoCalibration();
        /// <summary>
        /// Dispatch ID 0 makes this indexer the default member, so late-bound callers can index the
        /// object directly. The index travels as a VARIANT and can be any value a variant can
        /// carry.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0x6c)]
        int TotalSubNodes { [DispId(0x6c), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(200)]
        object PhysicalDevice { [DispId(200), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [DispId(200), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }
        [DispId(0xc9)]
        object PhysicalDevice_Choices { [DispId(0xc9), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        /// <summary>
        /// Device-specific dispatch IDs start at 300 (0x12C). Each numeric bound is followed by the
        /// next ID for its unit string: 300 pairs with 0x12D, 0x12E with 0x12F, 0x130 with 0x131
        /// and 0x132 with 0x133.
        /// </summary>
        [DispId(300)]
        double DetectionSpectrumBegin { [DispId(300), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(300), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] [param: In] set; }
        [DispId(0x12d)]
        string DetectionSpectrumBegin_Unit { [DispId(0x12d), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x12e)]
        double DetectionSpectrumEnd { [DispId(0x12e), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] get; [TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall), DispId(0x12e)] [param: In] set; }
        [DispId(0x12f)]
        string DetectionSpectrumEnd_Unit { [DispId(0x12f), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x130)]
        double ExcitationSpectrumBegin { [DispId(0x130), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] get; [TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall), DispId(0x130)] [param: In] set; }
        [DispId(0x131)]
        string ExcitationSpectrumBegin_Unit { [DispId(0x131), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x132)]
        double ExcitationSpectrumEnd { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x132), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x132), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] [param: In] set; }
        [DispId(0x133)]
        string ExcitationSpectrumEnd_Unit { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x133), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    }
}
