namespace BRABETIX
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Declares a COM dual interface imported from a type library, so the runtime wraps an existing
    /// native object instead of expecting a .NET implementation. The Guid must match the interface
    /// ID the COM server answers to in QueryInterface, or casting the object to this interface
    /// throws InvalidCastException.
    /// </summary>
    [TypeLibType((short) 4176), ComImport, Guid("02F77C71-69D1-11D3-875D-00104B555804")]
    public interface IDrvMR2PinholeV2 : IDrvMR2ControllerV2Device
    {
        /// <summary>
        /// InternalCall members have no managed body; the runtime's COM interop layer forwards each
        /// call to the native object. TypeLibFunc 0x40 is the library's hidden flag, which hides
        /// the member from browsers but does not change how it is called.
        /// </summary>
        [DispId(1), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)]
        void Beep();
        /// <summary>
        /// The string crosses as a BSTR both ways; on the setter, In means the value is marshaled
        /// to the native side only and nothing is copied back.
        /// </summary>
        [DispId(2)]
        string Name { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(2)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(2), TypeLibFunc((short) 0x40)] set; }

        [DispId(3)]
        int ID { [MethodImpl(MethodImplOptions.InternalCall), DispId(3), TypeLibFunc((short) 0x40)] get; }

        /// <summary>
        /// The class name goes in as a BSTR and the result comes back as an IDispatch pointer typed
        /// as object, so callers reach its members by casting to another imported interface or
        /// through dynamic dispatch.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(100)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([MarshalAs(UnmanagedType.BStr), In] string sClass);
        /// <summary>
        /// The returned BSTR is converted into a new managed string, and the interop layer frees
        /// the native copy after conversion.
        /// </summary>
        [DispId(101)]
        string Class { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(101), TypeLibFunc((short) 0x40)] get; }

        [DispId(102)]
        int SubNodes { [MethodImpl(MethodImplOptions.InternalCall), DispId(102), TypeLibFunc((short) 0x40)] get; }

        [DispId(103)]
        int RefCount { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(103)] get; }

        [DispId(104)]
        int State { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(104)] get; }

        /// <summary>
        /// MarshalAs Struct maps object to a VARIANT, so this value arrives as whatever the VARIANT
        /// holds, such as a boxed scalar or a managed array when the server returns a SAFEARRAY;
        /// check the runtime type before use.
        /// </summary>
        [DispId(105)]
        object State_Choices { [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall), DispId(105), TypeLibFunc((short) 0x40)] get; }

        [DispId(106)]
        int Calibrateable { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(106)] get; }

        [MethodImpl(MethodImplOptions.InternalCall), DispId(107)]
        void DoCalibration();
        /// <summary>
        /// DispId 0 is the COM default member, so late-bound clients reach this indexer by indexing
        /// the object directly. The index travels as a VARIANT, so an int or a string both marshal,
        /// and the native side decides which kinds it accepts.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall), DispId(0), TypeLibFunc((short) 0x40)] get; }

        [DispId(108)]
        int TotalSubNodes { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(108)] get; }

        /// <summary>
        /// The setter passes the value as an IDispatch pointer, so it must be a COM object or a
        /// COM-visible managed object that exposes IDispatch.
        /// </summary>
        [DispId(300)]
        object Controller { [return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall), DispId(300), TypeLibFunc((short) 0x40)] get; [param: In, MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall), DispId(300), TypeLibFunc((short) 0x40)] set; }

        [DispId(301)]
        object Controller_Choices { [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(301)] get; }

        /// <summary>
        /// Limits come in two forms: integer PositionDevMin/PositionDevMax, and double
        /// PositionMin/PositionMax, each paired with its own unit string. The managed side applies
        /// no conversion, so read each double together with its unit property.
        /// </summary>
        [DispId(500)]
        int PositionDevMax { [MethodImpl(MethodImplOptions.InternalCall), DispId(500), TypeLibFunc((short) 0x40)] get; }

        [DispId(501)]
        int PositionDevMin { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(501)] get; }

        [DispId(502)]
        double PositionMax { [MethodImpl(MethodImplOptions.InternalCall), DispId(502), TypeLibFunc((short) 0x40)] get; }

        [DispId(503)]
        string PositionMax_Unit { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(503)] get; }

        [DispId(504)]
        double PositionMin { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(504)] get; }

        [DispId(505)]
        string PositionMin_Unit { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(505)] get; }

        [DispId(506)]
        string DeviceState { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(506), TypeLibFunc((short) 0x40)] get; }

        /// <summary>
        /// MotorNumber can be read and written, while DeviceNumber below can only be read; both are
        /// ints passed by value and need no marshaling attributes.
        /// </summary>
        [DispId(507)]
        int MotorNumber { [MethodImpl(MethodImplOptions.InternalCall), DispId(507), TypeLibFunc((short) 0x40)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(507)] set; }

        [DispId(508)]
        int DeviceNumber { [MethodImpl(MethodImplOptions.InternalCall), DispId(508)] get; }
    }

    /// <summary>
    /// Its members match the pinhole interface through DispId 301, but it derives from
    /// IDrvMR2ControllerV1Device and has its own interface ID, so an object that answers only to
    /// one of these IDs fails a cast to the other.
    /// </summary>
    [TypeLibType((short) 4176), ComImport, Guid("207CE781-E363-11D2-A169-00104B5785F5")]
    public interface IDrvMR2ScanDataSource : IDrvMR2ControllerV1Device
    {
        [TypeLibFunc((short) 0x40), DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        void Beep();
        [DispId(2)]
        string Name { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(2), TypeLibFunc((short) 0x40)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(2)] set; }

        [DispId(3)]
        int ID { [MethodImpl(MethodImplOptions.InternalCall), DispId(3), TypeLibFunc((short) 0x40)] get; }

        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(100)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
        [DispId(101)]
        string Class { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(101), TypeLibFunc((short) 0x40)] get; }

        [DispId(102)]
        int SubNodes { [MethodImpl(MethodImplOptions.InternalCall), DispId(102), TypeLibFunc((short) 0x40)] get; }

        [DispId(103)]
        int RefCount { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(103)] get; }

        [DispId(104)]
        int State { [MethodImpl(MethodImplOptions.InternalCall), DispId(104), TypeLibFunc((short) 0x40)] get; }

        [DispId(105)]
        object State_Choices { [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall), DispId(105), TypeLibFunc((short) 0x40)] get; }

        [DispId(106)]
        int Calibrateable { [MethodImpl(MethodImplOptions.InternalCall), DispId(106), TypeLibFunc((short) 0x40)] get; }

        [MethodImpl(MethodImplOptions.InternalCall), DispId(107)]
        void DoCalibration();
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall), DispId(0), TypeLibFunc((short) 0x40)] get; }

        [DispId(108)]
        int TotalSubNodes { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(108)] get; }

        [DispId(300)]
        object Controller { [return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall), DispId(300), TypeLibFunc((short) 0x40)] get; [param: In, MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall), DispId(300), TypeLibFunc((short) 0x40)] set; }

        [DispId(301)]
        object Controller_Choices { [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall), DispId(301), TypeLibFunc((short) 0x40)] get; }

        /// <summary>
        /// This interface gives UpdateLineThreshold DispId 500, while IDrvMR2ScanDataSourceV2 gives
        /// it 400. Late-bound code that invokes it by ID must use the ID of the version the object
        /// exposes; early-bound calls go through the vtable slot and are unaffected.
        /// </summary>
        [DispId(500)]
        int UpdateLineThreshold { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(500)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(500), TypeLibFunc((short) 0x40)] set; }
    }

    /// <summary>
    /// Its members match the V1 scan data source, but it derives from IDrvMR2ControllerV2Device,
    /// like IDrvMR2PinholeV2, and has a different interface ID. Code written against that shared
    /// base type can therefore hold either device.
    /// </summary>
    [Guid("1C1DCD81-0F80-11D3-908D-006097525BC2"), TypeLibType((short) 4176), ComImport]
    public interface IDrvMR2ScanDataSourceV2 : IDrvMR2ControllerV2Device
    {
        [TypeLibFunc((short) 0x40), DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        void Beep();
        [DispId(2)]
        string Name { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(2)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(2)] set; }

        [DispId(3)]
        int ID { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(3)] get; }

        [TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(100)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([MarshalAs(UnmanagedType.BStr), In] string sClass);
        [DispId(101)]
        string Class { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall), DispId(101), TypeLibFunc((short) 0x40)] get; }

        [DispId(102)]
        int SubNodes { [MethodImpl(MethodImplOptions.InternalCall), DispId(102), TypeLibFunc((short) 0x40)] get; }

        [DispId(103)]
        int RefCount { [MethodImpl(MethodImplOptions.InternalCall), DispId(103), TypeLibFunc((short) 0x40)] get; }

        [DispId(104)]
        int State { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(104)] get; }

        [DispId(105)]
        object State_Choices { [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(105)] get; }

        [DispId(106)]
        int Calibrateable { [MethodImpl(MethodImplOptions.InternalCall), DispId(106), TypeLibFunc((short) 0x40)] get; }

        [MethodImpl(MethodImplOptions.InternalCall), DispId(107)]
        void DoCalibration();
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall), DispId(0), TypeLibFunc((short) 0x40)] get; }

        [DispId(108)]
        int TotalSubNodes { [MethodImpl(MethodImplOptions.InternalCall), DispId(108), TypeLibFunc((short) 0x40)] get; }

        [DispId(300)]
        object Controller { [return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall), DispId(300), TypeLibFunc((short) 0x40)] get; [param: In, MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall), DispId(300), TypeLibFunc((short) 0x40)] set; }

        [DispId(301)]
        object Controller_Choices { [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(301)] get; }

        /// <summary>
        /// As the last declaration it occupies the final vtable slot of this interface, so a member
        /// added above it would shift this slot.
        /// </summary>
        [DispId(400)]
        int UpdateLineThreshold { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(400)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(400), TypeLibFunc((short) 0x40)] set; }
    }
}
