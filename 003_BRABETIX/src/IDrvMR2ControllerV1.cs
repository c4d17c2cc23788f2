/*
 * Declares a COM interop view of a dispatch-capable object that combines tree-node members (name,
 * id, class, child count, reference count, state, indexed child lookup, adding children) with
 * controller settings such as SCSI vendor and product strings, phase and speed deviation limits,
 * magnification and system type. Callers never implement it; the runtime maps each call onto the
 * underlying COM object by vtable slot, or by DispId for late binding, and marshals strings as
 * BSTR, choice lists as VARIANT and object links as IDispatch.
 */
namespace BRABETIX
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Because this is a ComImport interface, the runtime builds its vtable only from the members
    /// declared here, in declaration order, so members are restated rather than inherited from
    /// IDrvMR2Controller. Reordering, inserting or removing a member shifts every later slot and
    /// makes calls land on the wrong native method.
    /// </summary>
    [ComImport, TypeLibType((short) 0x1050), Guid("FD509B91-E115-11D2-A167-00104B5785F5")]
    public interface IDrvMR2ControllerV1 : IDrvMR2Controller
    {
        /// <summary>
        /// MethodImplOptions.InternalCall marks each member as runtime-supplied, so there is no
        /// managed body. Each call is forwarded to the COM object behind the interface.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)]
        void Beep();
        [DispId(2)]
        string Name { [DispId(2), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(2), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(3)]
        int ID { [DispId(3), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] get; }
        [DispId(100), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
        [DispId(0x65)]
        string Class { [DispId(0x65), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x66)]
        int SubNodes { [DispId(0x66), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] get; }
        [DispId(0x67)]
        int RefCount { [DispId(0x67), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] get; }
        [DispId(0x68)]
        int State { [DispId(0x68), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] get; }
        [DispId(0x69)]
        object State_Choices { [DispId(0x69), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(0x6a)]
        int Calibrateable { [DispId(0x6a), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] get; }
        /// <summary>
        /// DoCalibration is the only member here declared without a TypeLibFunc flag, so it keeps
        /// its slot and DispId but does not carry the hidden marking.
        /// </summary>
        [DispId(0x6b), MethodImpl(MethodImplOptions.InternalCall)]
        void DoCalibration();
        /// <summary>
        /// DispId 0 makes this indexer the default member, so late-bound callers reach it with a
        /// bare index. vIndex is passed as a VARIANT, which lets it carry either a number or a
        /// string.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [DispId(0), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0x6c)]
        int TotalSubNodes { [DispId(0x6c), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] get; }
        /// <summary>
        /// Controller is read and assigned as an IDispatch pointer. Controller_Choices, just below,
        /// exposes the candidate values as a VARIANT.
        /// </summary>
        [DispId(300)]
        object Controller { [DispId(300), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [DispId(300), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }
        [DispId(0x12d)]
        object Controller_Choices { [DispId(0x12d), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(0x12e)]
        string SCSIVendor { [DispId(0x12e), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x12e), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x12f)]
        string SCSIProduct { [DispId(0x12f), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x12f), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// The phase and speed deviation minimum and maximum are separate settable integers, and no
        /// rule tying min to max is enforced on this side of the boundary.
        /// </summary>
        [DispId(0x130)]
        int PhaseDevMin { [DispId(0x130), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] get; [DispId(0x130), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] [param: In] set; }
        [DispId(0x131)]
        int PhaseDevMax { [DispId(0x131), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] get; [DispId(0x131), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] [param: In] set; }
        [DispId(0x132)]
        int SpeedDevMin { [DispId(0x132), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] get; [DispId(0x132), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] [param: In] set; }
        [DispId(0x133)]
        int SpeedDevMax { [DispId(0x133), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] get; [DispId(0x133), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] [param: In] set; }
        [DispId(0x134)]
        string Revision { [DispId(0x134), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x135)]
        double InternalMagnification { [DispId(0x135), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] get; [DispId(0x135), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] [param: In] set; }
        /// <summary>
        /// The SystemType setter carries TypeLibFunc 0x41 instead of the 0x40 used everywhere else,
        /// which adds the restricted flag in TypeLibFuncFlags to the hidden flag.
        /// </summary>
        [DispId(0x136)]
        int SystemType { [DispId(0x136), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] get; [DispId(0x136), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x41)] [param: In] set; }
        [DispId(0x137)]
        object SystemType_Choices { [DispId(0x137), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.Struct)] get; }
    }
}
