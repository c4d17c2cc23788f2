/*
 * Declares the COM interop interface for a spectrophotometer unit object, bound by GUID to an
 * existing dual COM interface. Every member is implemented by the COM object and reached through
 * InternalCall stubs that the runtime forwards. It repeats the same leading members, in the same
 * order and with the same dispatch IDs, as ISpectrophotometer and ISpectrumAnalyzer. From dispatch
 * ID 300 it adds its own settings: a wavelength margin and a minimum lambda step size, each with a
 * read-only unit string, plus a read-only channel string.
 */
namespace BRABETIX
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FHidden)]
    [Guid("C9F39AB5-04ED-11D2-9737-006008657DC4")]
    [ComImport]
    public interface ISpectrophotometerUnit : ILogicalDevice
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(1)]
        void Beep();
        [DispId(2)]
        string Name { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(2)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(2), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(3)]
        int ID { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(3), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(100)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
        [DispId(0x65)]
        string Class { [DispId(0x65), TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x66)]
        int SubNodes { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x66)] get; }
        [DispId(0x67)]
        int RefCount { [DispId(0x67), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x68)]
        int State { [DispId(0x68), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x69)]
        object State_Choices { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x69), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(0x6a)]
        int Calibrateable { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x6a)] get; }
        /// <summary>
        /// This is the one member not marked hidden. A failing HRESULT comes back as a managed
        /// exception.
        /// </summary>
        [DispId(0x6b)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DoCalibration();
        /// <summary>
        /// Dispatch ID 0 makes this indexer the default member. Its VARIANT index lets late-bound
        /// callers pass any variant-compatible value.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0x6c)]
        int TotalSubNodes { [DispId(0x6c), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// 0xC8 is decimal 200, the same dispatch ID that ISpectrophotometer writes as 200.
        /// Late-bound callers therefore reach PhysicalDevice through one ID on either object.
        /// </summary>
        [DispId(0xc8)]
        object PhysicalDevice { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0xc8)] [return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0xc8), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }
        [DispId(0xc9)]
        object PhysicalDevice_Choices { [MethodImpl(MethodImplOptions.InternalCall), DispId(0xc9), TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        /// <summary>
        /// Dispatch ID 300 here names a different property than on ISpectrophotometer, so an ID
        /// only identifies a member together with the interface it is called through.
        /// </summary>
        [DispId(300)]
        double WaveLengthMarginMin { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(300), MethodImpl(MethodImplOptions.InternalCall)] get; [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(300), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(0x12d)]
        string WaveLengthMarginMin_Unit { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x12d)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// Channel is read-only and sits between the margin pair and the step-size pair, so its ID
        /// 0x12E falls between theirs. Moving it would change the vtable slots of every member
        /// below it.
        /// </summary>
        [DispId(0x12e)]
        string Channel { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x12e), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }
        [DispId(0x12f)]
        double LambdaStepsizeMin { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x12f)] get; [DispId(0x12f), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] [param: In] set; }
        [DispId(0x130)]
        string LambdaStepsizeMin_Unit { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(0x130), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }
    }
}
