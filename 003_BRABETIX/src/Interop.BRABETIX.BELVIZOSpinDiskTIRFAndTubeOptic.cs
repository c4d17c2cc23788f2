/*
 * Declares three COM interfaces for driver objects of a spinning-disk module, a TIRF module and a
 * tube optic. Each interface derives from IDrvBELVIZODevice, and the COM runtime supplies its
 * calls through InternalCall stubs. All three repeat the same leading block of members with the
 * same DispIds, from Beep at 1 through ControlMode_Choices at 0x191, and then add their own
 * members. Callers cast a COM object to one of these interfaces and read or set its properties.
 * Each property named X_Choices returns a VARIANT and has a DispId one above X. No state is held
 * on the managed side: every value lives in the COM object.
 */
namespace BRABETIX
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;

    /// <summary>
    /// ComImport dual interface: late-bound calls reach each member by DispId, early-bound calls
    /// by its declaration order, so both must match the type library exactly. TypeLibType
    /// 0x1050 is the flag value the type library gives this interface.
    /// </summary>
    [ComImport, Guid("D1F4BAD4-09A5-42E2-9C91-B0CA34A33A02"), TypeLibType((short) 0x1050)]
    public interface IDrvBELVIZOSpinDiskModule : IDrvBELVIZODevice
    {
        /// <summary>
        /// The inherited members are declared again because a ComImport interface's vtable is built
        /// only from its own declarations, so dropping them would shift every later slot.
        /// TypeLibFunc 0x40 is TypeLibFuncFlags.FHidden, which hides the member from type-library
        /// browsers without changing how it is called.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1), TypeLibFunc(0x40)]
        void Beep();
        /// <summary>
        /// Name is the only string property here with a setter. The setter marshals the managed
        /// string into a BSTR passed in only, and the getter converts the returned BSTR back to a
        /// managed string.
        /// </summary>
        [DispId(2)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall), DispId(2), TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40), DispId(2)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(3)]
        int ID { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40), DispId(3)] get; }
        /// <summary>
        /// DispId 100 starts a second numbering block after the 1 to 3 block. The class name is
        /// passed as a BSTR, and the result comes back as an IDispatch reference typed object, so
        /// callers cast it to the interface they expect.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40), DispId(100)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
        /// <summary>
        /// 0x65 is 101, which continues the block begun by Add at 100: Class through DoCalibration
        /// take 101 to 107 (0x6b).
        /// </summary>
        [DispId(0x65)]
        string Class { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40), DispId(0x65)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x66)]
        int SubNodes { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x66), TypeLibFunc(0x40)] get; }
        [DispId(0x67)]
        int RefCount { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x67), TypeLibFunc(0x40)] get; }
        [DispId(0x68)]
        int State { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40), DispId(0x68)] get; }
        /// <summary>
        /// State_Choices at 0x69 sits one above State at 0x68. MarshalAs Struct delivers the value
        /// as a VARIANT, so its runtime type depends on what the COM object puts in it.
        /// </summary>
        [DispId(0x69)]
        object State_Choices { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40), DispId(0x69)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(0x6a)]
        int Calibrateable { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40), DispId(0x6a)] get; }
        /// <summary>
        /// DoCalibration carries no TypeLibFunc flag, unlike the members around it, so it is not
        /// marked hidden.
        /// </summary>
        [DispId(0x6b), MethodImpl(MethodImplOptions.InternalCall)]
        void DoCalibration();
        /// <summary>
        /// vIndex is marshaled as a VARIANT, so a caller may pass any key type the COM object
        /// accepts. The element comes back as an IDispatch reference.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [MethodImpl(MethodImplOptions.InternalCall), DispId(0), TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        /// <summary>
        /// TotalSubNodes takes 0x6c, which is 108, the next number after DoCalibration at 107.
        /// </summary>
        [DispId(0x6c)]
        int TotalSubNodes { [DispId(0x6c), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// Microscope starts a third block at 300 (0x12c), with Microscope_Choices and DeviceType
        /// at 301 and 302. Its setter hands the COM object an IDispatch reference, passed in only.
        /// </summary>
        [DispId(300)]
        object Microscope { [TypeLibFunc(0x40), DispId(300), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [DispId(300), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }
        [DispId(0x12d)]
        object Microscope_Choices { [TypeLibFunc(0x40), DispId(0x12d), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(0x12e)]
        string DeviceType { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40), DispId(0x12e)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// ControlMode opens the block at 400 (0x190) and has no setter, so it can be read but not
        /// changed through this interface. ControlMode_Choices follows at 401.
        /// </summary>
        [DispId(400)]
        int ControlMode { [TypeLibFunc(0x40), DispId(400), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x191)]
        object ControlMode_Choices { [DispId(0x191), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        /// <summary>
        /// 0x194 is 404, and PortName_Choices follows at 405 (0x195). The value crosses as a plain
        /// 32-bit integer in both directions, with [In] on the setter parameter.
        /// </summary>
        [DispId(0x194)]
        int PortName { [TypeLibFunc(0x40), DispId(0x194), MethodImpl(MethodImplOptions.InternalCall)] get; [TypeLibFunc(0x40), DispId(0x194), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(0x195)]
        object PortName_Choices { [DispId(0x195), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }
    }

    /// <summary>
    /// Shares the common members and DispIds of the spinning-disk interface up to
    /// ControlMode_Choices at 0x191. It ends with a read-only IsSimulated pair instead of PortName.
    /// </summary>
    [ComImport, Guid("27CF54B6-EE03-4560-AEF3-EFB244045C47"), TypeLibType((short) 0x1050)]
    public interface IDrvOOMICITIRFModule : IDrvBELVIZODevice
    {
        [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        void Beep();
        [DispId(2)]
        string Name { [DispId(2), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40), DispId(2)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(3)]
        int ID { [DispId(3), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(100), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
        [DispId(0x65)]
        string Class { [DispId(0x65), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x66)]
        int SubNodes { [DispId(0x66), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40)] get; }
        [DispId(0x67)]
        int RefCount { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x67), TypeLibFunc(0x40)] get; }
        [DispId(0x68)]
        int State { [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(0x68)] get; }
        [DispId(0x69)]
        object State_Choices { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x69), TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(0x6a)]
        int Calibrateable { [DispId(0x6a), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6b)]
        void DoCalibration();
        /// <summary>
        /// DispId 0 marks the default member for late-bound callers. It is declared before
        /// TotalSubNodes, as in the spinning-disk and the other module interfaces, because
        /// early-bound calls go by declaration order.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0x6c)]
        int TotalSubNodes { [DispId(0x6c), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(300)]
        object Microscope { [DispId(300), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [DispId(300), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }
        [DispId(0x12d)]
        object Microscope_Choices { [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(0x12d)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(0x12e)]
        string DeviceType { [DispId(0x12e), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(400)]
        int ControlMode { [DispId(400), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x191)]
        object ControlMode_Choices { [DispId(0x191), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        /// <summary>
        /// 0x197 is 407, and IsSimulated_Choices follows at 408. IsSimulated is an int with no
        /// setter, so the meaning of its values comes from the COM object.
        /// </summary>
        [DispId(0x197)]
        int IsSimulated { [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(0x197)] get; }
        [DispId(0x198)]
        object IsSimulated_Choices { [DispId(0x198), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.Struct)] get; }
    }

    /// <summary>
    /// Repeats the same common block as the other two interfaces. It then adds SlotCount at 0x192
    /// (402), ScanPosition at 0x193 (403) and ScanPosition_Choices at 0x194 (404).
    /// </summary>
    [ComImport, Guid("E799A61C-0BF9-4622-A469-1649E9407B7D"), TypeLibType((short) 0x1050)]
    public interface IDrvBELVIZOTubeOptic : IDrvBELVIZODevice
    {
        [TypeLibFunc(0x40), DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        void Beep();
        [DispId(2)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40), DispId(2)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(2), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(3)]
        int ID { [TypeLibFunc(0x40), DispId(3), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [TypeLibFunc(0x40), DispId(100), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
        [DispId(0x65)]
        string Class { [DispId(0x65), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x66)]
        int SubNodes { [TypeLibFunc(0x40), DispId(0x66), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x67)]
        int RefCount { [DispId(0x67), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40)] get; }
        [DispId(0x68)]
        int State { [DispId(0x68), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40)] get; }
        [DispId(0x69)]
        object State_Choices { [DispId(0x69), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(0x6a)]
        int Calibrateable { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40), DispId(0x6a)] get; }
        [DispId(0x6b), MethodImpl(MethodImplOptions.InternalCall)]
        void DoCalibration();
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0x6c)]
        int TotalSubNodes { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40), DispId(0x6c)] get; }
        [DispId(300)]
        object Microscope { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40), DispId(300)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40), DispId(300)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }
        [DispId(0x12d)]
        object Microscope_Choices { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40), DispId(0x12d)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(0x12e)]
        string DeviceType { [DispId(0x12e), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(400)]
        int ControlMode { [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(400)] get; }
        [DispId(0x191)]
        object ControlMode_Choices { [DispId(0x191), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        /// <summary>
        /// SlotCount and ScanPosition are both read-write 32-bit integers. DispIds are scoped to
        /// each interface, so 0x194 names ScanPosition_Choices here while the same number names
        /// PortName on the spinning-disk interface.
        /// </summary>
        [DispId(0x192)]
        int SlotCount { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40), DispId(0x192)] get; [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(0x192)] [param: In] set; }
        [DispId(0x193)]
        int ScanPosition { [DispId(0x193), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40)] get; [DispId(0x193), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40)] [param: In] set; }
        /// <summary>
        /// ScanPosition_Choices is read-only and returns a VARIANT one DispId above ScanPosition,
        /// following the pairing every _Choices member uses.
        /// </summary>
        [DispId(0x194)]
        object ScanPosition_Choices { [DispId(0x194), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }
    }
}
