/*
 * Declares a dual COM interface, identified by the IID in its Guid, through which managed code
 * calls a native object by vtable slot or by DISPID through IDispatch. The runtime builds the
 * vtable from the member order here, so members must keep their order and signatures to match the
 * native side.
 */
namespace BRABETIX
{
    using System;
    using System.Runtime.InteropServices;

    [ComImport, Guid("249B1E21-4C51-11D1-94D4-00A02479E7D5"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IPhysicalDevice : IDevice
    {
        [DispId(1), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void Beep();
        /// <summary>
        /// Getter and setter share DISPID 2, and the string crosses as a BSTR in both directions.
        /// </summary>
        [DispId(2)]
        string Name { [DispId(2), TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(2), TypeLibFunc(TypeLibFuncFlags.FHidden)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(3)]
        int ID { [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(3)] get; }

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
        [DispId(105)]
        object State_Choices { [DispId(105), TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(106)]
        int Calibrateable { [DispId(106), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }
        [DispId(107)]
        void DoCalibration();
        /// <summary>
        /// DISPID 0 makes this indexer the default member. The index travels as a VARIANT, and the
        /// result comes back as an IDispatch pointer.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [DispId(0), TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        /// <summary>
        /// This member is declared after the indexer even though its DISPID is 108, because vtable
        /// position follows declaration order, not DISPID.
        /// </summary>
        [DispId(108)]
        int TotalSubNodes { [DispId(108), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }
    }
}
