/*
 * Declares a dual COM interface for a controller node. It first redeclares, with new and fixed
 * dispatch IDs, members inherited from its base interface, then adds FPGA version readouts, a
 * sequencer state with line and ramp assignment, and a calibration save. Callers cast a COM object
 * to it and reach members either through the vtable or late-bound through IDispatch.
 */
using System;
using System.Runtime.InteropServices;

namespace BRABETIX
{
    /// <summary>
    /// The GUID identifies the interface to COM, so it must match what the native component
    /// registers; the flags mark it hidden, dual and dispatchable.
    /// </summary>
    [ComImport, Guid("E964A775-79AF-11D4-8139-00C04FA0B3E2"), InterfaceType(ComInterfaceType.InterfaceIsDual), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IDrvMR2ControllerV2 : IDrvMR2Controller
    {
        /// <summary>
        /// Inherited members are redeclared because a .NET COM interface's vtable holds only the
        /// members declared on it, in declaration order; removing or reordering one would shift
        /// every later slot, including those from DispId 400.
        /// </summary>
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
        /// <summary>
        /// DispId 0 makes this indexer the default member, so late-bound callers reach it without a
        /// name; the index travels as a VARIANT.
        /// </summary>
        [DispId(0)]
        new object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex]
        {
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        [DispId(108)]
        new int TotalSubNodes { get; }
        [DispId(300)]
        new object Controller { [return: MarshalAs(UnmanagedType.IDispatch)] get; [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }
        [DispId(301)]
        new object Controller_Choices { get; }
        [DispId(302)]
        new string SCSIVendor { get; set; }
        [DispId(303)]
        new string SCSIProduct { get; set; }
        [DispId(304)]
        new int PhaseDevMin { get; set; }
        [DispId(305)]
        new int PhaseDevMax { get; set; }
        [DispId(306)]
        new int SpeedDevMin { get; set; }
        [DispId(307)]
        new int SpeedDevMax { get; set; }
        [DispId(308)]
        new string Revision { get; }
        [DispId(309)]
        new double InternalMagnification { get; set; }
        [DispId(310)]
        new int SystemType { get; set; }
        [DispId(311)]
        new object SystemType_Choices { get; }
        /// <summary>
        /// Members from here on are declared only on this interface, so their slots follow all the
        /// redeclared ones.
        /// </summary>
        [DispId(400)]
        int FPGA0_Version { get; }
        [DispId(401)]
        int FPGA1_Version { get; }
        [DispId(402)]
        int FPGA2_Version { get; }
        [DispId(403)]
        int Sequencer_State { get; set; }
        [DispId(404)]
        void AssignSequencerLine(int line, [MarshalAs(UnmanagedType.BStr)] string cmd, int par1, int par2, int par3);
        [DispId(405)]
        void AssignSequencerRamp(int chan, int x1, int x2, int y1, int y2);
        [DispId(406)]
        void SaveAotfCrystalCalibration();
    }
}
