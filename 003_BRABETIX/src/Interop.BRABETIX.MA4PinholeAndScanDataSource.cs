/*
 * Declares two COM interfaces through which managed code calls objects of an external COM server.
 * One has position, homing, calibration, function-code, flash and motor-timeout members; the other
 * adds one threshold setting to the shared members. Neither has managed bodies: every accessor is
 * marked InternalCall, so the runtime forwards each call through the object's interface pointer.
 * Strings cross as BSTR, object values as VARIANT, and returned objects as IDispatch. Casting a
 * COM object to either type asks the object for that type's GUID, so a cast works only on objects
 * that answer to it.
 */
namespace BRABETIX
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// This GUID is the interface identifier requested when a COM object is cast to this type, and
    /// it must match the server's interface exactly or the cast throws InvalidCastException. The
    /// numeric type library flags here and on the members mirror the server's type library and
    /// should be kept as they are.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("2D9EDD91-E6FD-11D4-9AED-0050DA7699C5")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [TypeLibType(((short)(4176)))]
    public interface IDrvMA4PinholeV1 : IDrvMA4ControllerV1Device {
        
        /// <summary>
        /// Members are declared in the server's slot order. For a ComImport interface the runtime
        /// builds the call slots from this declaration list alone, without the base interface's
        /// members, which is why the members shared with the other interface are listed again here.
        /// Inserting, removing or reordering a member shifts every later slot, and calls then reach
        /// the wrong server method.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(((short)(64)))]
        [DispId(1)]
        void Beep();
        
        /// <summary>
        /// The setter marshals the managed string into a BSTR for the call only, and the getter
        /// converts the returned BSTR back into a managed string.
        /// </summary>
        [DispId(2)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(((short)(64)))] [DispId(2)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In()] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(((short)(64)))] [DispId(2)] set; }
        
        [DispId(3)]
        int ID { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(((short)(64)))] [DispId(3)] get; }
        
        /// <summary>
        /// sClass goes out as a BSTR, and the result comes back as an IDispatch pointer wrapped in
        /// a runtime callable wrapper. Casting that result to a specific interface queries the
        /// server for the matching GUID.
        /// </summary>
        [DispId(100)]
        [TypeLibFunc(((short)(64)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([MarshalAs(UnmanagedType.BStr), In()] string sClass);
        
        [DispId(101)]
        string Class { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(((short)(64)))] [DispId(101)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        
        [DispId(102)]
        int SubNodes { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(((short)(64)))] [DispId(102)] get; }
        
        [DispId(103)]
        int RefCount { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(((short)(64)))] [DispId(103)] get; }
        
        [DispId(104)]
        int State { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(((short)(64)))] [DispId(104)] get; }
        
        /// <summary>
        /// Returned as a VARIANT converted to a managed object, so its runtime type depends on what
        /// the server puts in it. Check the type before casting; the same holds for every _Choices
        /// member below.
        /// </summary>
        [DispId(105)]
        object State_Choices { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(((short)(64)))] [DispId(105)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        
        /// <summary>
        /// Exposed as an int rather than a bool at this boundary, so the interop layer does no
        /// conversion.
        /// </summary>
        [DispId(106)]
        int Calibrateable { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(((short)(64)))] [DispId(106)] get; }
        
        [DispId(107)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DoCalibration();
        
        /// <summary>
        /// DispId 0 makes this indexer the default member, so late-bound callers that use the
        /// object's default property land here. vIndex is marshalled as a VARIANT, so any managed
        /// value convertible to one can be passed. Which kinds the server accepts is decided by the
        /// server, not here.
        /// </summary>
        [DispId(0)]
        object this[[MarshalAs(UnmanagedType.Struct), In()] object vIndex] { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(((short)(64)))] [DispId(0)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        
        [DispId(108)]
        int TotalSubNodes { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(((short)(64)))] [DispId(108)] get; }
        
        /// <summary>
        /// The setter hands the managed object to the server as an IDispatch pointer, so it must be
        /// a COM object or a type that can be exposed through IDispatch.
        /// </summary>
        [DispId(300)]
        object Controller { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(((short)(64)))] [DispId(300)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [param: In()] [param: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(((short)(64)))] [DispId(300)] set; }
        
        [DispId(301)]
        object Controller_Choices { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(((short)(64)))] [DispId(301)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        
        /// <summary>
        /// The device limits are ints, while PositionMax and PositionMin are doubles, each paired
        /// with a separate unit string. This interface does no conversion between the two scales.
        /// </summary>
        [DispId(500)]
        int PositionDevMax { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(((short)(64)))] [DispId(500)] get; }
        
        [DispId(501)]
        int PositionDevMin { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(((short)(64)))] [DispId(501)] get; }
        
        [DispId(502)]
        double PositionMax { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(((short)(64)))] [DispId(502)] get; }
        
        [DispId(503)]
        string PositionMax_Unit { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(((short)(64)))] [DispId(503)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        
        [DispId(504)]
        double PositionMin { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(((short)(64)))] [DispId(504)] get; }
        
        [DispId(505)]
        string PositionMin_Unit { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(((short)(64)))] [DispId(505)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        
        [DispId(506)]
        string DeviceState { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(((short)(64)))] [DispId(506)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        
        [DispId(510)]
        int NumberOfCalPoints { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(((short)(64)))] [DispId(510)] get; }
        
        /// <summary>
        /// Read and write both pass a plain int, so any range checking against the device limits
        /// above happens in the server, not in managed code.
        /// </summary>
        [DispId(511)]
        int PositionDevPhys { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(((short)(64)))] [DispId(511)] get; [param: In()] [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(((short)(64)))] [DispId(511)] set; }
        
        /// <summary>
        /// Takes and returns nothing, so the only failure signal a caller sees is the exception
        /// raised from the server's error result.
        /// </summary>
        [DispId(512)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(((short)(64)))]
        void RunHome();
        
        [DispId(513)]
        int PositionDevMinPhys { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(((short)(64)))] [DispId(513)] get; }
        
        [DispId(514)]
        int PositionDevMaxPhys { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(((short)(64)))] [DispId(514)] get; }
        
        [DispId(515)]
        int CurrentState { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(((short)(64)))] [DispId(515)] get; }
        
        /// <summary>
        /// Enum values cross the boundary as their underlying integer, so a managed value outside
        /// the server's accepted set is not rejected by the marshaller. The same applies to
        /// FlashID.
        /// </summary>
        [DispId(516)]
        EFunctionCode FunctionCode { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(((short)(64)))] [DispId(516)] get; [param: In()] [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(((short)(64)))] [DispId(516)] set; }
        
        [DispId(517)]
        object FunctionCode_Choices { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(((short)(64)))] [DispId(517)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        
        [DispId(518)]
        EFlashID FlashID { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(((short)(64)))] [DispId(518)] get; [param: In()] [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(((short)(64)))] [DispId(518)] set; }
        
        [DispId(519)]
        object FlashID_Choices { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(((short)(64)))] [DispId(519)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        
        /// <summary>
        /// The value is a bare int, and its unit comes only from MotorTimeOut_Unit; nothing here
        /// scales it.
        /// </summary>
        [DispId(520)]
        int MotorTimeOut { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(((short)(64)))] [DispId(520)] get; [param: In()] [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(((short)(64)))] [DispId(520)] set; }
        
        [DispId(521)]
        string MotorTimeOut_Unit { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(((short)(64)))] [DispId(521)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    }

    /// <summary>
    /// A separate interface identifier from the one above, so a single server object may answer to
    /// one interface and not the other.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("AA1CB224-E227-11D4-A8BD-006008716C0B")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [TypeLibType(((short)(4176)))]
    public interface IDrvMA4ScanDataSourceV1 : IDrvMA4ControllerV1Device {

        /// <summary>
        /// The leading members repeat the other interface's shared members with the same DispIds
        /// and order. Each interface has its own slot layout, so a change to one list must be
        /// checked against its own server rather than copied across blindly.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(((short)(64)))]
        [DispId(1)]
        void Beep();
        
        [DispId(2)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(((short)(64)))] [DispId(2)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In()] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(((short)(64)))] [DispId(2)] set; }
        
        [DispId(3)]
        int ID { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(((short)(64)))] [DispId(3)] get; }
        
        [DispId(100)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(((short)(64)))]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([MarshalAs(UnmanagedType.BStr), In()] string sClass);
        
        [DispId(101)]
        string Class { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(((short)(64)))] [DispId(101)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        
        [DispId(102)]
        int SubNodes { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(((short)(64)))] [DispId(102)] get; }
        
        [DispId(103)]
        int RefCount { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(((short)(64)))] [DispId(103)] get; }
        
        [DispId(104)]
        int State { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(((short)(64)))] [DispId(104)] get; }
        
        [DispId(105)]
        object State_Choices { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(((short)(64)))] [DispId(105)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        
        [DispId(106)]
        int Calibrateable { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(((short)(64)))] [DispId(106)] get; }
        
        [DispId(107)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DoCalibration();
        
        [DispId(0)]
        object this[[MarshalAs(UnmanagedType.Struct), In()] object vIndex] { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(((short)(64)))] [DispId(0)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        
        [DispId(108)]
        int TotalSubNodes { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(((short)(64)))] [DispId(108)] get; }
        
        [DispId(300)]
        object Controller { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(((short)(64)))] [DispId(300)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [param: In()] [param: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(((short)(64)))] [DispId(300)] set; }
        
        [DispId(301)]
        object Controller_Choices { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(((short)(64)))] [DispId(301)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        
        /// <summary>
        /// The only member beyond the shared ones. It gets and sets a plain int, so range checks
        /// are left to the server.
        /// </summary>
        [DispId(400)]
        int UpdateLineThreshold { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(((short)(64)))] [DispId(400)] get; [param: In()] [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(((short)(64)))] [DispId(400)] set; }
    }
}
