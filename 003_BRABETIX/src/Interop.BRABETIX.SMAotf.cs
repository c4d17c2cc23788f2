/*
 * Declares the early-bound COM view of a device object with a state-machine link, an intensity
 * range and eight laser-line slots, each with a value, a unit string and a physical channel.
 * Callers hold a runtime callable wrapper, and every member call is passed by the runtime to the
 * COM object, so nothing runs in managed code. Strings cross as BSTRs, object references as
 * IDispatch pointers, and loose values as VARIANTs. Member order and DispIds together define the
 * contract, so both must stay matched to the COM side.
 */
namespace BRABETIX
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComImport with this Guid makes the runtime ask the COM object for this IID when a wrapper is
    /// cast to the interface, and no managed implementation exists. The TypeLibType value 0x1050
    /// combines the TypeLibTypeFlags FDispatchable, FDual and FHidden. With no InterfaceType
    /// attribute the interface is treated as dual, so early-bound calls use vtable slots taken in
    /// declaration order. Inserting, removing or reordering members here shifts every later slot
    /// and calls the wrong native method.
    /// </summary>
    [ComImport]
    [Guid("2D2AA412-CF83-11D1-972A-006008657DC4"), TypeLibType(0x1050)]
    public interface IDrvSMAotf : IDrvStateMachineDevice
    {
        /// <summary>
        /// InternalCall with MethodCodeType.Runtime marks a member whose body the runtime's COM
        /// call path supplies. TypeLibFunc 0x40 is TypeLibFuncFlags.FHidden, which only hides the
        /// member from type-library browsers and does not change how it is called.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)]
        void Beep();
        /// <summary>
        /// The setter marshals the managed string in as a BSTR, and the getter turns the returned
        /// BSTR back into a managed string. A null string crosses as a null BSTR.
        /// </summary>
        [DispId(2)]
        string Name { [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(3)]
        int ID { [DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] get; }
        /// <summary>
        /// Add takes a class name as a BSTR and returns the new child as an IDispatch reference,
        /// surfaced as a plain object that callers late-bind or cast. The COM side decides which
        /// names are accepted.
        /// </summary>
        [DispId(100), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
        [DispId(0x65)]
        string Class { [DispId(0x65), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x66)]
        int SubNodes { [DispId(0x66), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] get; }
        [DispId(0x67)]
        int RefCount { [DispId(0x67), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] get; }
        [DispId(0x68)]
        int State { [DispId(0x68), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] get; }
        /// <summary>
        /// State_Choices comes back as a VARIANT (UnmanagedType.Struct), and the marshaller unpacks
        /// it into whatever managed type the VARIANT holds, so callers must check the runtime type.
        /// The other _Choices members behave the same way.
        /// </summary>
        [DispId(0x69)]
        object State_Choices { [DispId(0x69), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(0x6a)]
        int Calibrateable { [DispId(0x6a), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] get; }
        /// <summary>
        /// Unlike its neighbours, DoCalibration carries no TypeLibFunc flag, so it stays visible in
        /// type-library browsers.
        /// </summary>
        [DispId(0x6b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void DoCalibration();
        /// <summary>
        /// DispId 0 makes this indexer the default member, so a late-bound call that gives only an
        /// index reaches it. vIndex is passed in as a VARIANT, so an int, a string or any other
        /// VARIANT-compatible value can be given, and the result arrives as an IDispatch reference.
        /// </summary>
        [DispId(0)]
        object this[[MarshalAs(UnmanagedType.Struct), In] object vIndex] { [DispId(0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0x6c)]
        int TotalSubNodes { [DispId(0x6c), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] get; }
        /// <summary>
        /// StateMachine is read and assigned as an IDispatch reference, so the value set must be a
        /// COM-visible object that exposes IDispatch. DispIds 300 and 301 pair it with its _Choices
        /// member.
        /// </summary>
        [DispId(300)]
        object StateMachine { [DispId(300), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [DispId(300), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }
        [DispId(0x12d)]
        object StateMachine_Choices { [DispId(0x12d), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        /// <summary>
        /// IntensityMin (400) and IntensityMax (401) are plain ints in both directions. Nothing on
        /// this interface enforces Min &lt;= Max, so any such check happens in the COM object.
        /// </summary>
        [DispId(400)]
        int IntensityMin { [DispId(400), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] get; [DispId(400), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }
        [DispId(0x191)]
        int IntensityMax { [DispId(0x191), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(0x191), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] [param: In] set; }
        /// <summary>
        /// NumberOfLaserLines is read-only, and the interface declares eight slots, LaserLine0 to
        /// LaserLine7, whatever value it reports.
        /// </summary>
        [DispId(0x194)]
        int NumberOfLaserLines { [DispId(0x194), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        /// <summary>
        /// Each laser-line slot takes DispIds from a base of 405 plus 5 per index: the line value
        /// at +0, its unit string at +2 and its physical channel at +3, leaving +1 and +4 unused.
        /// For slot 7, 405 + 35 = 440 for LaserLine7, 442 (0x1ba) for LaserLine7_Unit and 443
        /// (0x1bb) for PhysicalChannel7. A slot 8 would begin at 445, which Type_Choices already
        /// uses.
        /// </summary>
        [DispId(0x195)]
        int LaserLine0 { [DispId(0x195), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x195), TypeLibFunc(0x40)] [param: In] set; }
        /// <summary>
        /// Unit strings are read-only BSTRs, and the int setter on the matching LaserLine carries
        /// no unit, so the unit only ever comes from the COM side.
        /// </summary>
        [DispId(0x197)]
        string LaserLine0_Unit { [DispId(0x197), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// PhysicalChannel0 is its own int property with its own DispId, so assigning LaserLine0
        /// does not set it from this interface.
        /// </summary>
        [DispId(0x198)]
        int PhysicalChannel0 { [TypeLibFunc(0x40), DispId(0x198), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x198)] [param: In] set; }
        /// <summary>
        /// The attributes on each accessor appear in varying order, which has no effect. Only the
        /// DispId values and the member's position matter.
        /// </summary>
        [DispId(410)]
        int LaserLine1 { [DispId(410), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40), DispId(410)] [param: In] set; }
        [DispId(0x19c)]
        string LaserLine1_Unit { [TypeLibFunc(0x40), DispId(0x19c), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x19d)]
        int PhysicalChannel1 { [DispId(0x19d), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] get; [DispId(0x19d), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }
        [DispId(0x19f)]
        int LaserLine2 { [DispId(0x19f), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(0x19f), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] [param: In] set; }
        [DispId(0x1a1)]
        string LaserLine2_Unit { [DispId(0x1a1), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x1a2)]
        int PhysicalChannel2 { [DispId(0x1a2), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(0x1a2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] [param: In] set; }
        [DispId(0x1a4)]
        int LaserLine3 { [DispId(0x1a4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40), DispId(0x1a4)] [param: In] set; }
        [DispId(0x1a6)]
        string LaserLine3_Unit { [TypeLibFunc(0x40), DispId(0x1a6), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x1a7)]
        int PhysicalChannel3 { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40), DispId(0x1a7)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40), DispId(0x1a7)] [param: In] set; }
        [DispId(0x1a9)]
        int LaserLine4 { [DispId(0x1a9), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] get; [DispId(0x1a9), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] [param: In] set; }
        [DispId(0x1ab)]
        string LaserLine4_Unit { [DispId(0x1ab), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x1ac)]
        int PhysicalChannel4 { [TypeLibFunc(0x40), DispId(0x1ac), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(0x1ac), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] [param: In] set; }
        [DispId(0x1ae)]
        int LaserLine5 { [DispId(0x1ae), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [TypeLibFunc(0x40), DispId(0x1ae), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }
        [DispId(0x1b0)]
        string LaserLine5_Unit { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40), DispId(0x1b0)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x1b1)]
        int PhysicalChannel5 { [DispId(0x1b1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] get; [DispId(0x1b1), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }
        [DispId(0x1b3)]
        int LaserLine6 { [TypeLibFunc(0x40), DispId(0x1b3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(0x1b3), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }
        [DispId(0x1b5)]
        string LaserLine6_Unit { [DispId(0x1b5), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x1b6)]
        int PhysicalChannel6 { [DispId(0x1b6), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40), DispId(0x1b6)] [param: In] set; }
        [DispId(440)]
        int LaserLine7 { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(440), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40), DispId(440)] [param: In] set; }
        [DispId(0x1ba)]
        string LaserLine7_Unit { [DispId(0x1ba), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x1bb)]
        int PhysicalChannel7 { [DispId(0x1bb), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] get; [DispId(0x1bb), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }
        /// <summary>
        /// Type and Type_Choices, like DoCalibration, carry no TypeLibFunc flag. Type is an int
        /// passed in by value, and Type_Choices returns a VARIANT in the same way as the other
        /// _Choices members.
        /// </summary>
        [DispId(0x1bc)]
        int Type { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x1bc)] get; [DispId(0x1bc), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }
        [DispId(0x1bd)]
        object Type_Choices { [DispId(0x1bd), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Struct)] get; }
    }
}
