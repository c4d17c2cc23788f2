/*
 * Declares a COM interface that managed code uses to drive a laser device object from a COM
 * server, with each member bound to a dispatch identifier. Every call goes from a runtime-made
 * stub straight to the COM object, so the interface holds no state of its own. Strings cross as
 * BSTRs, variant results as VARIANTs, and child objects come back as IDispatch pointers. The
 * members fall into DispId blocks: one from 0 to 0x6c, one from 300 and one from 400.
 */
namespace BRABETIX
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// TypeLibType 0x1050 combines the TypeLibTypeFlags FDispatchable (0x1000), FDual (0x40) and
    /// FHidden (0x10), so callers can reach the interface through its vtable or through IDispatch.
    /// ComImport with this Guid makes the runtime bind to the COM interface with that IID instead
    /// of expecting a managed implementation.
    /// </summary>
    [TypeLibType((short) 0x1050)]
    [Guid("48FC96B7-AA5B-4234-8264-1C6BB38E731E")]
    [ComImport]
    public interface IDrvLaserWLL : IDrvV24Device
    {
        /// <summary>
        /// InternalCall with MethodCodeType.Runtime means the runtime's COM stub supplies the body,
        /// and TypeLibFunc 0x40 is FHidden. In an imported interface the declaration order sets the
        /// vtable slots, so reordering, inserting or removing members breaks calls unless the COM
        /// side changes to match.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1), TypeLibFunc(0x40)]
        void Beep();
        /// <summary>
        /// The getter turns a returned BSTR into a managed string and the setter passes one in.
        /// Both accessors carry DispId 2, so late-bound callers reach get and put through the same
        /// dispatch identifier.
        /// </summary>
        [DispId(2)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2), TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2), TypeLibFunc(0x40)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(3)]
        int ID { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3), TypeLibFunc(0x40)] get; }
        /// <summary>
        /// The BSTR argument goes in and the result comes back as an IDispatch pointer typed as
        /// object. Callers must cast it or use late binding to reach its members.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40), DispId(100)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
        [DispId(0x65)]
        string Class { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x65), TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x66)]
        int SubNodes { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x66), TypeLibFunc(0x40)] get; }
        [DispId(0x67)]
        int RefCount { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x67), TypeLibFunc(0x40)] get; }
        [DispId(0x68)]
        int State { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x68), TypeLibFunc(0x40)] get; }
        /// <summary>
        /// Struct marshaling on the return means the value arrives as a VARIANT and becomes
        /// whatever managed type it holds, so callers must check its runtime type. ComPort_Choices
        /// and AutoWait_Choices work the same way.
        /// </summary>
        [DispId(0x69)]
        object State_Choices { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x69), TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(0x6a)]
        int Calibrateable { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6a), TypeLibFunc(0x40)] get; }
        [DispId(0x6b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void DoCalibration();
        /// <summary>
        /// DispId 0 is DISPID_VALUE, which makes this indexer the default member. The index is
        /// passed as a VARIANT, and the item comes back as IDispatch.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0), TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0x6c)]
        int TotalSubNodes { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6c), TypeLibFunc(0x40)] get; }
        /// <summary>
        /// Hex and decimal DispIds are mixed here. 300 with 0x12d (301), 0x12e (302) and 0x12f
        /// (303) form one consecutive block, and 400 with 0x191 to 0x197 (401 to 407) form another.
        /// </summary>
        [DispId(300)]
        object ComPort { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(300), TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(300), TypeLibFunc(0x40)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }
        [DispId(0x12d)]
        object ComPort_Choices { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x12d), TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(0x12e)]
        int Timeout { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x12e), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x12e), TypeLibFunc(0x40)] [param: In] set; }
        [DispId(0x12f)]
        string TimeOut_Unit { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x12f), TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(400)]
        string LaserName { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(400), TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(400), TypeLibFunc(0x40)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// Plain int properties have no MarshalAs and travel as 32-bit integers. The setter takes
        /// its value as an In parameter only.
        /// </summary>
        [DispId(0x191)]
        int WavelengthMin { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x191), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x191), TypeLibFunc(0x40)] [param: In] set; }
        [DispId(0x192)]
        int WavelengthMax { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x192), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x192), TypeLibFunc(0x40)] [param: In] set; }
        [DispId(0x193)]
        int PollFrequency { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x193), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x193), TypeLibFunc(0x40)] [param: In] set; }
        [DispId(0x194)]
        string PollFrequency_Unit { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x194), TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x195)]
        int AutoWait { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x195), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x195), TypeLibFunc(0x40)] [param: In] set; }
        [DispId(0x196)]
        object AutoWait_Choices { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x196), TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        /// <summary>
        /// The command goes in as a BSTR and the reply comes back through an out BSTR. The call
        /// returns only after the COM object has filled Response, and callers must pass a variable
        /// with out.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x197), TypeLibFunc(0x40)]
        void SendCmdToWLL([In, MarshalAs(UnmanagedType.BStr)] string Command, [MarshalAs(UnmanagedType.BStr)] out string Response);
    }
}
