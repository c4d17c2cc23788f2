/*
 * Declares a COM interop view of a stage controller device, so managed code calls into an existing
 * COM component instead of any managed body. The runtime maps each member to a slot of the dual
 * interface named by the GUID. Strings cross as BSTR and loosely typed values as VARIANT or
 * IDispatch. Members form three groups: node bookkeeping (name, children, state, calibration),
 * serial-port settings (port, timeout, polling) and motion limits with unit strings and speeds.
 */
namespace BRABETIX
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The GUID must equal the interface ID the component answers to, because a cast from the COM
    /// object to this interface queries for it and fails on a mismatch. COM interop does not place
    /// a base interface's members in this interface's vtable, so every slot used through it must be
    /// declared here in the component's order; inserting or reordering members shifts every later
    /// slot.
    /// </summary>
    [Guid("978DBF14-39CC-11D3-8734-00104B555804")]
    [TypeLibType(4176)]
    [ComImport]
    public interface IDrvMCX2StageController : IDrvV24Device
    {
        /// <summary>
        /// InternalCall with no body makes the runtime forward the call to the COM object. The
        /// TypeLibFunc value 0x40 on this and the other members flags them hidden, and
        /// DoCalibration is the only member declared without it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        [TypeLibFunc(0x40)]
        void Beep();

        /// <summary>
        /// Name is one of the few read-write members, and its string is marshaled as a BSTR in both
        /// directions.
        /// </summary>
        [DispId(2)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(2)] [TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(2)] [TypeLibFunc(0x40)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        
        [DispId(3)]
        int ID { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(0x40)] [DispId(3)] get; }
        
        /// <summary>
        /// Add passes a class name as a BSTR and returns whatever dispatch object the component
        /// gives back, typed only as object, so callers must cast it or late-bind it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(0x40)]
        [DispId(100)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);

        [DispId(101)]
        string Class { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(101)] [TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        
        [DispId(102)]
        int SubNodes { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(0x40)] [DispId(102)] get; }
        
        [DispId(103)]
        int RefCount { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(103)] [TypeLibFunc(0x40)] get; }
        
        [DispId(104)]
        int State { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(104)] [TypeLibFunc(0x40)] get; }
        
        /// <summary>
        /// This returns a VARIANT unmarshaled into object. Its concrete type depends on the
        /// component, so check it before casting.
        /// </summary>
        [DispId(0x69)]
        object State_Choices { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x69)] [TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        
        [DispId(106)]
        int Calibrateable { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(0x40)] [DispId(106)] get; }
        
        /// <summary>
        /// Takes no arguments and returns no result; Calibrateable above reports an int that
        /// callers can read beforehand.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6b)]
        void DoCalibration();

        /// <summary>
        /// Dispatch ID 0 makes this indexer the default member for late-bound callers. The index is
        /// passed as a VARIANT, so any key value the component accepts can be supplied.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(0x40)] [DispId(0)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        
        [DispId(0x6c)]
        int TotalSubNodes { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x6c)] [TypeLibFunc(0x40)] get; }
        
        /// <summary>
        /// The port is exchanged as an IDispatch object rather than a name or number, and the
        /// setter marshals the given object the same way.
        /// </summary>
        [DispId(300)]
        object ComPort { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(300)] [TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(300)] [TypeLibFunc(0x40)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }
        
        [DispId(0x12d)]
        object ComPort_Choices { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(0x40)] [DispId(0x12d)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        
        /// <summary>
        /// Timeout and StatusPollTime are plain ints with no unit fixed here; read the matching
        /// unit string, spelled TimeOut_Unit for this one, instead of assuming one.
        /// </summary>
        [DispId(0x12e)]
        int Timeout { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(0x40)] [DispId(0x12e)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x12e)] [TypeLibFunc(0x40)] [param: In] set; }
        
        [DispId(0x12f)]
        string TimeOut_Unit { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(0x40)] [DispId(0x12f)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        
        [DispId(400)]
        int StatusPollTime { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(0x40)] [DispId(400)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(400)] [TypeLibFunc(0x40)] [param: In] set; }
        
        [DispId(0x191)]
        string StatusPollTime_Unit { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(0x40)] [DispId(0x191)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        
        [DispId(0x192)]
        string VersionInfo { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(0x40)] [DispId(0x192)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        
        /// <summary>
        /// The six deviation limits are read-only doubles. Each has a unit string declared after
        /// them in the same order: X, Y, Z maximum, then X, Y, Z minimum.
        /// </summary>
        [DispId(0x193)]
        double XPosMaxDev { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x193)] [TypeLibFunc(0x40)] get; }
        
        [DispId(0x194)]
        double YPosMaxDev { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(0x40)] [DispId(0x194)] get; }
        
        [DispId(0x195)]
        double ZPosMaxDev { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x195)] [TypeLibFunc(0x40)] get; }
        
        [DispId(0x196)]
        double XPosMinDev { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(0x40)] [DispId(0x196)] get; }
        
        [DispId(0x197)]
        double YPosMinDev { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x197)] [TypeLibFunc(0x40)] get; }
        
        [DispId(0x198)]
        double ZPosMinDev { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(0x40)] [DispId(0x198)] get; }
        
        [DispId(0x199)]
        string XPosMaxDev_Unit { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x199)] [TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        
        [DispId(0x19a)]
        string YPosMaxDev_Unit { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x19a)] [TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        
        [DispId(0x19b)]
        string ZPosMaxDev_Unit { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(0x40)] [DispId(0x19b)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        
        [DispId(0x19c)]
        string XPosMinDev_Unit { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(0x40)] [DispId(0x19c)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        
        [DispId(0x19d)]
        string YPosMinDev_Unit { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(0x40)] [DispId(0x19d)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        
        [DispId(0x19e)]
        string ZPosMinDev_Unit { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x19e)] [TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        
        /// <summary>
        /// Speed and CalibrationSpeed are the only writable doubles and have no unit property. They
        /// hold the last slots, so any new member belongs after them.
        /// </summary>
        [DispId(0x19f)]
        double Speed { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x19f)] [TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(0x40)] [DispId(0x19f)] [param: In] set; }
        
        [DispId(0x1a0)]
        double CalibrationSpeed { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(0x40)] [DispId(0x1a0)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x1a0)] [TypeLibFunc(0x40)] [param: In] set; }
    }
}
