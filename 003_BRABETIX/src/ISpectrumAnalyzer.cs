/*
 * Declares the COM interop interface for a spectrum analyzer device, bound by GUID to an existing
 * dual COM interface whose members the runtime forwards to the COM object. It carries only the
 * shared device block, from Beep through PhysicalDevice_Choices, with the same dispatch IDs and
 * order as ISpectrophotometer and ISpectrophotometerUnit, and adds no settings of its own.
 */
namespace BRABETIX
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FHidden)]
    [Guid("DE022E62-35FC-4D44-99B6-D98D0FF3BF9E")]
    [ComImport]
    public interface ISpectrumAnalyzer : ILogicalDevice
    {
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        void Beep();
        /// <summary>
        /// The name crosses as a BSTR. The setter's In attribute marshals the value only toward the
        /// COM object.
        /// </summary>
        [DispId(2)]
        string Name { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(2), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(2), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(3)]
        int ID { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(3), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(100)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
        [DispId(0x65)]
        string Class { [return: MarshalAs(UnmanagedType.BStr)] [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x65), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x66)]
        int SubNodes { [DispId(0x66), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x67)]
        int RefCount { [DispId(0x67), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }
        [DispId(0x68)]
        int State { [DispId(0x68), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// Returned as a VARIANT, so the managed type depends on what the COM object places in it.
        /// </summary>
        [DispId(0x69)]
        object State_Choices { [return: MarshalAs(UnmanagedType.Struct)] [DispId(0x69), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }
        [DispId(0x6a)]
        int Calibrateable { [DispId(0x6a), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }
        /// <summary>
        /// DoCalibration is not hidden from type-library browsers. It takes and returns nothing, so
        /// any failure shows up only as an exception translated from its HRESULT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6b)]
        void DoCalibration();
        /// <summary>
        /// Dispatch ID 0 is the default member, reachable by indexing the object directly in
        /// late-bound code.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [MethodImpl(MethodImplOptions.InternalCall), DispId(0), TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0x6c)]
        int TotalSubNodes { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x6c), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// Both accessors pass the device as an IDispatch reference. A managed object given to the
        /// setter must be exposable through IDispatch.
        /// </summary>
        [DispId(200)]
        object PhysicalDevice { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(200), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall), DispId(200)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }
        [DispId(0xc9)]
        object PhysicalDevice_Choices { [DispId(0xc9), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }
    }
}
