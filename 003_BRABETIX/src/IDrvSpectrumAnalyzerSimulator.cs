/*
 * Declares a dual COM interface whose members repeat the Avantes spectrum interface's DispIds 0 to
 * 302 exactly but stop before its SatDet members at 303 to 306. Code written against both can
 * therefore share only the node block, DetectorName and the wavelength pair. Calls go through
 * runtime stubs that marshal strings as BSTR and subobjects as IDispatch.
 */
namespace BRABETIX
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Guid differs from the Avantes interface, so an object that supports one need not support
    /// the other. Casting tests this through QueryInterface.
    /// </summary>
    [ComImport, Guid("f57bdf7e-086e-4eb8-a5fc-d70cfe12e121"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IDrvSpectrumAnalyzerSimulator : IPhysicalDevice
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void Beep();

        [DispId(2)]
        string Name { [DispId(2), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(2), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(3)]
        int ID { [DispId(3), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// Add sends sClass as a BSTR and returns an IDispatch subobject typed as object.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall), DispId(100)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);

        [DispId(101)]
        string Class { [DispId(101), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(102)]
        int SubNodes { [DispId(102), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(103)]
        int RefCount { [DispId(103), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }

        [DispId(104)]
        int State { [DispId(104), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(105)]
        object State_Choices { [DispId(105), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        [DispId(106)]
        int Calibrateable { [DispId(106), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }

        [DispId(107), MethodImpl(MethodImplOptions.InternalCall)]
        void DoCalibration();

        /// <summary>
        /// DispId 0 makes this indexer the default member. A VARIANT index goes in and an IDispatch
        /// item comes back.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [DispId(0), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        [DispId(108)]
        int TotalSubNodes { [DispId(108), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// DetectorName keeps DispId 300, as in the Avantes interface, so a late-bound call by that
        /// ID reaches the same-named member on either object.
        /// </summary>
        [DispId(300)]
        string DetectorName { [TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall), DispId(300)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// WavelengthMin and WavelengthMax are read-only ints, and no ordering between them is
        /// enforced here.
        /// </summary>
        [DispId(301)]
        int WavelengthMin { [DispId(301), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(302)]
        int WavelengthMax { [DispId(302), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)] get; }
    }
}
