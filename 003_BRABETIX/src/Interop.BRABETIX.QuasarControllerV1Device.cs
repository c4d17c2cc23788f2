/*
 * Declares a COM dual interface that .NET code uses to reach a device node implemented outside the
 * runtime. Every member carries a dispatch ID, so late-bound callers bind by number rather than by
 * name. Strings cross as BSTR, object results as IDispatch, and variant values are boxed as
 * object.
 */
namespace BRABETIX
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.Expando;

    /// <summary>
    /// Because of ComImport, the runtime only wraps an existing COM object, and member declaration
    /// order fixes the vtable slots, so reordering members breaks early-bound calls.
    /// </summary>
    [ComImport()]
    [Guid("C6B2A21D-128B-4F7A-B586-CF8A1BC04292")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FHidden)]
    public interface IDrvQuasarControllerV1Device : IDrvQuasarControllerDevice
    {

        [DispId(1)]
        [TypeLibFunc(64)]
        void Beep();

        [DispId(2)]
        string Name { [DispId(2)][TypeLibFunc(64)][return: MarshalAs(UnmanagedType.BStr)] get; [DispId(2)][TypeLibFunc(64)][param: In][param: MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(3)]
        int ID { [DispId(3)][TypeLibFunc(64)]get; }

        /// <summary>
        /// The class string goes in as a BSTR; the returned IDispatch pointer arrives wrapped as
        /// object.
        /// </summary>
        [DispId(100)]
        [TypeLibFunc(64)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In][MarshalAs(UnmanagedType.BStr)] string sClass);

        [DispId(101)]
        string Class { [DispId(101)][TypeLibFunc(64)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(102)]
        int SubNodes { [DispId(102)][TypeLibFunc(64)]get; }

        [DispId(103)]
        int RefCount { [DispId(103)][TypeLibFunc(64)]get; }

        [DispId(104)]
        int State { [DispId(104)][TypeLibFunc(64)]get; }

        /// <summary>
        /// Marshalled as VARIANT, so callers must check the runtime type.
        /// </summary>
        [DispId(105)]
        object State_Choices { [DispId(105)][TypeLibFunc(64)][return: MarshalAs(UnmanagedType.Struct)] get; }

        [DispId(106)]
        int Calibrateable { [DispId(106)][TypeLibFunc(64)]get; }

        [DispId(107)]
        void DoCalibration();

        /// <summary>
        /// DispId 0 makes this the default member, and the VARIANT index lets callers pass any
        /// index type.
        /// </summary>
        [DispId(0)]
        object this[[In][MarshalAs(UnmanagedType.Struct)] object vIndex] { [DispId(0)][TypeLibFunc(64)][return: MarshalAs(UnmanagedType.IDispatch)] get; }

        [DispId(108)]
        int TotalSubNodes { [DispId(108)][TypeLibFunc(64)]get; }

        [DispId(300)]
        object Controller { [DispId(300)][TypeLibFunc(64)][return: MarshalAs(UnmanagedType.IDispatch)] get; [DispId(300)][TypeLibFunc(64)][param: In][param: MarshalAs(UnmanagedType.IDispatch)] set; }

        [DispId(301)]
        object Controller_Choices { [DispId(301)][TypeLibFunc(64)][return: MarshalAs(UnmanagedType.Struct)] get; }
    }
}
