/*
 * Declares managed views of two COM driver objects, a light controller and a sequencer, both
 * derived from IDrvBELVIZODevice. Neither has managed code: every member is InternalCall, so the
 * runtime forwards each call to the COM object. Strings cross as BSTRs and objects as IDispatch or
 * VARIANT. Both interfaces open with the same sixteen device members in the same order, then add
 * their own settings starting at DispId 400.
 */
namespace BRABETIX
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Dual, hidden COM interface for the light controller. In a ComImport interface the
    /// declaration order fixes the vtable slots, including the members repeated from
    /// IDrvBELVIZODevice. Reordering, inserting or removing a member shifts every later slot, so
    /// early-bound calls would land on the wrong driver method.
    /// </summary>
    [Guid("F82B134E-4BF5-45E0-87B3-DD16263C0E5D")]
    [TypeLibType(0x1050)]
    [ComImport]
    public interface IDrvBELVIZOLightCtrl : IDrvBELVIZODevice
    {
        /// <summary>
        /// The runtime does not carry base-interface members into this vtable, which is why the
        /// device members are repeated here. On a dual interface the seven IUnknown and IDispatch
        /// methods come first, so Beep takes slot 7 (counting from 0). TypeLibFunc 0x40 marks the
        /// member hidden.
        /// </summary>
        [DispId(1)]
        [TypeLibFunc(0x40)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Beep();
        /// <summary>
        /// The getter and setter take separate, consecutive vtable slots, getter first, even though
        /// both share DispId 2.
        /// </summary>
        [DispId(2)]
        string Name { [DispId(2)] [TypeLibFunc(0x40)] [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(2)] [TypeLibFunc(0x40)] [MethodImpl(MethodImplOptions.InternalCall)] [param: MarshalAs(UnmanagedType.BStr), In] set; }
        /// <summary>
        /// Only a getter is declared, so ID takes a single slot and cannot be assigned from managed
        /// code.
        /// </summary>
        [DispId(3)]
        int ID { [DispId(3)] [TypeLibFunc(0x40)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// The class name goes out as a BSTR. The result comes back as an IDispatch object, so
        /// callers must cast it to a known interface or use late binding.
        /// </summary>
        [DispId(100)]
        [TypeLibFunc(0x40)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([MarshalAs(UnmanagedType.BStr), In] string sClass);
        /// <summary>
        /// DispIds 0x65 to 0x6c (101 to 108) run in sequence, but the slots follow declaration
        /// order, not DispId order.
        /// </summary>
        [DispId(0x65)]
        string Class { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x65)] get; }
        [DispId(0x66)]
        int SubNodes { [DispId(0x66)] [TypeLibFunc(0x40)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x67)]
        int RefCount { [DispId(0x67)] [TypeLibFunc(0x40)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x68)]
        int State { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(0x40)] [DispId(0x68)] get; }
        /// <summary>
        /// The value arrives as a VARIANT that the marshaller converts to a managed object, for
        /// example a SAFEARRAY to an array or VT_EMPTY to null. Callers must check the runtime type
        /// before using it.
        /// </summary>
        [DispId(0x69)]
        object State_Choices { [DispId(0x69)] [TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x6a)]
        int Calibrateable { [DispId(0x6a)] [TypeLibFunc(0x40)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// It has no TypeLibFunc flag, so unlike its neighbours it is not hidden in type-library
        /// browsers.
        /// </summary>
        [DispId(0x6b)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DoCalibration();
        /// <summary>
        /// DispId 0 is DISPID_VALUE, which makes this indexer the default member for late-bound
        /// callers. The index travels as a VARIANT, so its managed type reaches the driver as
        /// whatever variant type it maps to.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [return: MarshalAs(UnmanagedType.IDispatch)] [TypeLibFunc(0x40)] [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0)] get; }
        /// <summary>
        /// TotalSubNodes has the highest DispId in this run but sits after the indexer. Its slot
        /// depends on that position.
        /// </summary>
        [DispId(0x6c)]
        int TotalSubNodes { [DispId(0x6c)] [TypeLibFunc(0x40)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// DispId 300 starts the second repeated block. The setter passes the assigned object to
        /// the driver as an IDispatch pointer.
        /// </summary>
        [DispId(300)]
        object Microscope { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(0x40)] [DispId(300)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [DispId(300)] [TypeLibFunc(0x40)] [param: MarshalAs(UnmanagedType.IDispatch), In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0x12d)]
        object Microscope_Choices { [DispId(0x12d)] [TypeLibFunc(0x40)] [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(0x12e)]
        string DeviceType { [DispId(0x12e)] [TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// DispIds 400 to 410 name different members on the two interfaces: 400 is ControlMode here
        /// but Version on the sequencer. A dispatch ID is therefore only meaningful together with
        /// the interface it was read from.
        /// </summary>
        [DispId(400)]
        int ControlMode { [DispId(400)] [TypeLibFunc(0x40)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x191)]
        object ControlMode_Choices { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x191)] [TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(0x197)]
        int IsSimulated { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x197)] [TypeLibFunc(0x40)] get; }
        [DispId(0x198)]
        object IsSimulated_Choices { [DispId(0x198)] [TypeLibFunc(0x40)] [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        /// <summary>
        /// This settable integer is paired with WaitTimeForLightOn_Unit at DispId 410, which
        /// reports its unit as a string. Display or convert the value using that string rather than
        /// an assumed unit.
        /// </summary>
        [DispId(0x199)]
        int WaitTimeForLightOn { [DispId(0x199)] [TypeLibFunc(0x40)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [DispId(0x199)] [TypeLibFunc(0x40)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(410)]
        string WaitTimeForLightOn_Unit { [return: MarshalAs(UnmanagedType.BStr)] [DispId(410)] [TypeLibFunc(0x40)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }

    /// <summary>
    /// This interface uses the same type-library flags: 0x1050 = dispatchable 0x1000 + dual 0x40 +
    /// hidden 0x10. The same vtable rule applies as for the light controller. Its first sixteen
    /// members match the controller's in order and DispId, and only the members after DeviceType
    /// differ.
    /// </summary>
    [TypeLibType(0x1050)]
    [Guid("D9245394-6101-4963-B671-B8FC6681D8DA")]
    [ComImport]
    public interface IDrvBELVIZOSequencer : IDrvBELVIZODevice
    {
        [TypeLibFunc(0x40), DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        void Beep();
        [DispId(2)]
        string Name { [DispId(2)] [return: MarshalAs(UnmanagedType.BStr)] [TypeLibFunc(0x40)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: MarshalAs(UnmanagedType.BStr), In] [DispId(2)] [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40)] set; }
        [DispId(3)]
        int ID { [DispId(3), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(100), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([MarshalAs(UnmanagedType.BStr), In] string sClass);
        [DispId(0x65)]
        string Class { [DispId(0x65), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x66)]
        int SubNodes { [DispId(0x66), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40)] get; }
        [DispId(0x67)]
        int RefCount { [DispId(0x67), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x68)]
        int State { [DispId(0x68), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40)] get; }
        [DispId(0x69)]
        object State_Choices { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40), DispId(0x69)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(0x6a)]
        int Calibrateable { [DispId(0x6a), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// As on the controller, DoCalibration is the one repeated member without the hidden flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6b)]
        void DoCalibration();
        [DispId(0)]
        object this[[MarshalAs(UnmanagedType.Struct), In] object vIndex] { [DispId(0), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0x6c)]
        int TotalSubNodes { [DispId(0x6c), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40)] get; }
        [DispId(300)]
        object Microscope { [return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40), DispId(300)] get; [param: MarshalAs(UnmanagedType.IDispatch), In] [DispId(300), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0x12d)]
        object Microscope_Choices { [DispId(0x12d), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(0x12e)]
        string DeviceType { [DispId(0x12e), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// Version is read-only and reuses DispId 400, which on the controller belongs to
        /// ControlMode.
        /// </summary>
        [DispId(400)]
        string Version { [DispId(400), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// Each delay setting here is a settable integer paired with a read-only _Unit string. For
        /// example, BulbModeDelay at 0x191 (401) is followed by its unit at 0x192 (402).
        /// </summary>
        [DispId(0x191)]
        int BulbModeDelay { [DispId(0x191), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40), DispId(0x191)] [param: In] set; }
        [DispId(0x192)]
        string BulbModeDelay_Unit { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40), DispId(0x192)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x193)]
        int TimeModeDelay { [DispId(0x193), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall)] get; [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(0x193)] [param: In] set; }
        [DispId(0x194)]
        string TimeModeDelay_Unit { [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(0x194)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// The four FW_PosDelayGap values take consecutive DispIds 0x198 to 0x19b (408 to 411).
        /// DispIds 0x195 to 0x197 are not used on this interface, and these four settings have no
        /// unit companion.
        /// </summary>
        [DispId(0x198)]
        int FW_PosDelayGap0 { [DispId(0x198), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x198), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(0x199)]
        int FW_PosDelayGap1 { [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(0x199)] get; [TypeLibFunc(0x40), DispId(0x199), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(410)]
        int FW_PosDelayGap2 { [DispId(410), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40), DispId(410)] [param: In] set; }
        [DispId(0x19b)]
        int FW_PosDelayGap3 { [DispId(0x19b), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40)] get; [DispId(0x19b), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40)] [param: In] set; }
        /// <summary>
        /// DispId 420 is 0x1a4, directly below the shutter block. FW_PosBusytime has no unit
        /// property of its own.
        /// </summary>
        [DispId(420)]
        int FW_PosBusytime { [DispId(420), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall)] get; [TypeLibFunc(0x40), DispId(420), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        /// <summary>
        /// The IL_ and TL_ shutter settings run from 0x1a5 to 0x1ac (421 to 428), each value
        /// followed by its unit string. Setters pass the integer by value.
        /// </summary>
        [DispId(0x1a5)]
        int IL_ShutterDelay { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40), DispId(0x1a5)] get; [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40), DispId(0x1a5)] [param: In] set; }
        [DispId(0x1a6)]
        string IL_ShutterDelay_Unit { [DispId(0x1a6), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x1a7)]
        int TL_ShutterDelay { [TypeLibFunc(0x40), DispId(0x1a7), MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1a7), TypeLibFunc(0x40)] [param: In] set; }
        [DispId(0x1a8)]
        string TL_ShutterDelay_Unit { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40), DispId(0x1a8)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// Like the delays, these minimum on/off values are stored as plain integers. Their meaning
        /// depends on the unit strings read beside them.
        /// </summary>
        [DispId(0x1a9)]
        int IL_ShutterMinOnOff { [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(0x1a9)] get; [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(0x40), DispId(0x1a9)] [param: In] set; }
        [DispId(0x1aa)]
        string IL_ShutterMinOnOff_Unit { [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(0x1aa)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x1ab)]
        int TL_ShutterMinOnOff { [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(0x1ab)] get; [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(0x1ab)] [param: In] set; }
        [DispId(0x1ac)]
        string TL_ShutterMinOnOff_Unit { [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(0x1ac)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    }
}
