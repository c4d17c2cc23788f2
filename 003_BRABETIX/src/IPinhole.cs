/*
 * Describes a dual COM interface, identified by the IID in its Guid, for a native object. It
 * carries the same members as the other device interfaces, plus a settable device link and
 * position limits. Members shared with the base interface are declared again because the runtime
 * builds a COM import interface's vtable only from its own declarations, in declaration order.
 * DISPIDs 1 to 108 match the other interfaces, so late-bound callers reach them by the same
 * numbers.
 */
namespace BRABETIX
{
    using System;
    using System.Runtime.InteropServices;

    [ComImport, Guid("15A5CF61-DF70-11D1-972E-006008657DC4"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IPinhole : ILogicalDevice
    {
        [DispId(1), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void Beep();
        [DispId(2)]
        string Name { [DispId(2), TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(2), TypeLibFunc(TypeLibFuncFlags.FHidden)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(3)]
        int ID { [DispId(3), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }

        /// <summary>
        /// Takes the string as a BSTR input and returns whatever the native side hands back as an
        /// IDispatch pointer, surfaced as object.
        /// </summary>
        [DispId(100), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);

        [DispId(101)]
        string Class { [DispId(101), TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(102)]
        int SubNodes { [DispId(102), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }

        [DispId(103)]
        int RefCount { [DispId(103), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }

        [DispId(104)]
        int State { [DispId(104), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }

        /// <summary>
        /// Returned as a VARIANT, so the managed type of the result depends on what the native
        /// object puts in it.
        /// </summary>
        [DispId(105)]
        object State_Choices { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(105)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        [DispId(106)]
        int Calibrateable { [DispId(106), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }

        [DispId(107)]
        void DoCalibration();

        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        [DispId(108)]
        int TotalSubNodes { [DispId(108), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }

        /// <summary>
        /// Getter and setter both use DISPID 200. The setter marshals the assigned value to native
        /// code as an IDispatch pointer.
        /// </summary>
        [DispId(200)]
        object PhysicalDevice { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(200)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(200)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }

        /// <summary>
        /// Comes back as a VARIANT, so callers receive it as object and must check its runtime
        /// type.
        /// </summary>
        [DispId(201)]
        object PhysicalDevice_Choices { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(201)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        /// <summary>
        /// The Dev limits at DISPIDs 300 and 301 are plain integers. PositionMax and PositionMin
        /// come back as doubles, and their unit strings are separate BSTR properties at DISPIDs 303
        /// and 305.
        /// </summary>
        [DispId(300)]
        int PositionDevMax { [DispId(300), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }

        [DispId(301)]
        int PositionDevMin { [DispId(301), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }

        [DispId(302)]
        double PositionMax { [DispId(302), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }

        [DispId(303)]
        string PositionMax_Unit { [DispId(303), TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(304)]
        double PositionMin { [DispId(304), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }

        [DispId(305)]
        string PositionMin_Unit { [DispId(305), TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    }
}
