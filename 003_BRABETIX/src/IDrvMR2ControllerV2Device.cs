/*
 * Declares a dual COM interface for a controller device that redeclares, with new and the same
 * dispatch IDs, members inherited from its base device interface and adds none of its own. Casting
 * a COM object to it checks for this interface's GUID, while calls resolve to the same dispatch
 * IDs as on the base.
 */
using System;
using System.Runtime.InteropServices;

namespace BRABETIX
{
    [ComImport, Guid("5116A251-0E90-11D3-908D-006097525BC2"), InterfaceType(ComInterfaceType.InterfaceIsDual), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IDrvMR2ControllerV2Device : IDrvMR2ControllerDevice
    {
        [DispId(1)]
        new void Beep();
        [DispId(2)]
        new string Name { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(3)]
        new int ID { get; }
        [DispId(100)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        new object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
        [DispId(101)]
        new string Class { get; }
        [DispId(102)]
        new int SubNodes { get; }
        [DispId(103)]
        new int RefCount { get; }
        [DispId(104)]
        new int State { get; }
        [DispId(105)]
        new object State_Choices { get; }
        [DispId(106)]
        new int Calibrateable { get; }
        [DispId(107)]
        new void DoCalibration();
        [DispId(0)]
        new object this[[MarshalAs(UnmanagedType.Struct), In] object vIndex]
        {
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        /// <summary>
        /// TotalSubNodes sits after the indexer, so its vtable slot follows the indexer's; moving
        /// it would change which native method each call reaches.
        /// </summary>
        [DispId(108)]
        new int TotalSubNodes { get; }
        [DispId(300)]
        new object Controller { [return: MarshalAs(UnmanagedType.IDispatch)] get; [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }
        [DispId(301)]
        new object Controller_Choices { get; }
    }
}
