/*
 * Declares three COM interfaces through which managed code calls native driver objects: a device,
 * a microscope controller and a turret. Each member has no managed body; the runtime forwards
 * every call to the COM object behind the interface. Calls use the vtable slot given by
 * declaration order, while late-bound callers use the DispId. All three begin with the same block
 * of members and DispIds, from Beep to TotalSubNodes, then add their own properties, many paired
 * with a _Choices property returned as a VARIANT.
 */
namespace BRABETIX
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Guid is the interface ID used by QueryInterface when a COM object is cast to this type.
    /// It must match the ID the native driver exposes, or the cast throws InvalidCastException.
    /// TypeLibType(4176) is Dispatchable, Dual and Hidden from TypeLibTypeFlags.
    /// </summary>
    [Guid("C6AA65C2-F700-11D2-A179-00A024A6E246")]
    [TypeLibType(4176)]
    [ComImport]
    public interface IDrvDMDevice : IPhysicalDevice
    {
        /// <summary>
        /// TypeLibFunc(0x40) is FHidden: it hides the member from type-library browsers but does
        /// not change how calls are made. InternalCall marks the method as bodiless, with the call
        /// going to the COM object.
        /// </summary>
        [DispId(1)]
        [TypeLibFunc(0x40)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Beep();

        /// <summary>
        /// Name is read/write and marshalled as a BSTR both ways. Getter and setter share DispId 2,
        /// so late-bound get and put resolve to one property.
        /// </summary>
        [DispId(2)]
        string Name { [DispId(2)][TypeLibFunc(0x40)][MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; [DispId(2)][TypeLibFunc(0x40)][MethodImpl(MethodImplOptions.InternalCall)][param: In][param: MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(3)]
        int ID { [DispId(3)][TypeLibFunc(0x40)][MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// Add passes the class string as a BSTR and returns a raw IDispatch pointer. The caller
        /// gets an untyped object and must cast it to a specific interface, which runs a
        /// QueryInterface.
        /// </summary>
        [DispId(100)]
        [TypeLibFunc(0x40)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        object Add([In][MarshalAs(UnmanagedType.BStr)] string sClass);

        [DispId(101)]
        string Class { [DispId(101)][TypeLibFunc(0x40)][MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(102)]
        int SubNodes { [DispId(102)][TypeLibFunc(0x40)][MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(103)]
        int RefCount { [DispId(103)][MethodImpl(MethodImplOptions.InternalCall)][TypeLibFunc(0x40)] get; }

        [DispId(104)]
        int State { [DispId(104)][TypeLibFunc(0x40)][MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// UnmanagedType.Struct on an object marshals it as a VARIANT. The managed type of the
        /// result depends on what the native side puts in the variant, so callers must test it
        /// before use. The same holds for every _Choices property here.
        /// </summary>
        [DispId(105)]
        object State_Choices { [DispId(105)][TypeLibFunc(0x40)][MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Struct)] get; }

        /// <summary>
        /// Calibrateable is an int, not a bool, so callers compare it numerically. DoCalibration
        /// takes and returns nothing, so a failure reaches managed code only as a COMException
        /// raised from the returned HRESULT.
        /// </summary>
        [DispId(106)]
        int Calibrateable { [DispId(106)][TypeLibFunc(0x40)][MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(107)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DoCalibration();

        /// <summary>
        /// DispId(0) makes this indexer the default member, so late-bound callers reach it without
        /// naming it. The index travels as a VARIANT and the result comes back as IDispatch.
        /// </summary>
        [DispId(0)]
        object this[[In][MarshalAs(UnmanagedType.Struct)] object vIndex] { [TypeLibFunc(0x40)][DispId(0)][return: MarshalAs(UnmanagedType.IDispatch)][MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(108)]
        int TotalSubNodes { [DispId(108)][TypeLibFunc(0x40)][MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// Microscope is read and written as an IDispatch reference. Microscope_Choices beside it
        /// follows the VARIANT pattern.
        /// </summary>
        [DispId(300)]
        object Microscope { [DispId(300)][TypeLibFunc(0x40)][MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.IDispatch)] get; [DispId(300)][TypeLibFunc(0x40)][MethodImpl(MethodImplOptions.InternalCall)][param: In][param: MarshalAs(UnmanagedType.IDispatch)] set; }

        [DispId(301)]
        object Microscope_Choices { [DispId(301)][TypeLibFunc(0x40)][MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Struct)] get; }
    }

    [Guid("C6AA65C1-F700-11D2-A179-00A024A6E246")]
    [TypeLibType(4176)]
    [ComImport]
    public interface IDrvDMMicroscopeController : IDrvV24Device
    {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(0x40)]
        void Beep();

        [DispId(2)]
        string Name { [DispId(2)][TypeLibFunc(0x40)][MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; [TypeLibFunc(0x40)][MethodImpl(MethodImplOptions.InternalCall)][DispId(2)][param: In][param: MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(3)]
        int ID { [TypeLibFunc(0x40)][DispId(3)][MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(100)]
        [TypeLibFunc(0x40)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        object Add([In][MarshalAs(UnmanagedType.BStr)] string sClass);

        [DispId(101)]
        string Class { [DispId(101)][TypeLibFunc(0x40)][MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(102)]
        int SubNodes { [DispId(102)][MethodImpl(MethodImplOptions.InternalCall)][TypeLibFunc(0x40)] get; }

        [DispId(103)]
        int RefCount { [DispId(103)][TypeLibFunc(0x40)][MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(104)]
        int State { [DispId(104)][MethodImpl(MethodImplOptions.InternalCall)][TypeLibFunc(0x40)] get; }

        [DispId(105)]
        object State_Choices { [DispId(105)][TypeLibFunc(0x40)][MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Struct)] get; }

        [DispId(106)]
        int Calibrateable { [TypeLibFunc(0x40)][MethodImpl(MethodImplOptions.InternalCall)][DispId(106)] get; }

        [DispId(107)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DoCalibration();

        [DispId(0)]
        object this[[In][MarshalAs(UnmanagedType.Struct)] object vIndex] { [TypeLibFunc(0x40)][DispId(0)][MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.IDispatch)] get; }

        [DispId(108)]
        int TotalSubNodes { [DispId(108)][TypeLibFunc(0x40)][MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// ComPort reuses DispIds 300 and 301, which Microscope uses on the other interfaces. This
        /// does not clash, because DispIds are scoped to each interface.
        /// </summary>
        [DispId(300)]
        object ComPort { [TypeLibFunc(0x40)][MethodImpl(MethodImplOptions.InternalCall)][DispId(300)][return: MarshalAs(UnmanagedType.IDispatch)] get; [TypeLibFunc(0x40)][DispId(300)][MethodImpl(MethodImplOptions.InternalCall)][param: In][param: MarshalAs(UnmanagedType.IDispatch)] set; }

        [DispId(301)]
        object ComPort_Choices { [DispId(301)][TypeLibFunc(0x40)][MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Struct)] get; }

        /// <summary>
        /// Timeout is a read/write int, and TimeOut_Unit is a read-only BSTR beside it. The unit is
        /// exposed only as text.
        /// </summary>
        [DispId(302)]
        int Timeout { [MethodImpl(MethodImplOptions.InternalCall)][TypeLibFunc(0x40)][DispId(302)] get; [DispId(302)][TypeLibFunc(0x40)][MethodImpl(MethodImplOptions.InternalCall)][param: In] set; }

        [DispId(303)]
        string TimeOut_Unit { [TypeLibFunc(0x40)][DispId(303)][MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(400)]
        int Type { [TypeLibFunc(0x40)][DispId(400)][MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)][TypeLibFunc(0x40)][DispId(400)][param: In] set; }

        [DispId(401)]
        object Type_Choices { [DispId(401)][TypeLibFunc(0x40)][return: MarshalAs(UnmanagedType.Struct)][MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// VersionInfo, Inverse and Inverse_Choices carry no TypeLibFunc attribute, so unlike their
        /// neighbours they are not flagged hidden. This changes only type-library browsing, not
        /// calls.
        /// </summary>
        [DispId(402)]
        string VersionInfo { [MethodImpl(MethodImplOptions.InternalCall)][DispId(402)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(403)]
        int Inverse { [DispId(403)][MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(403)][param: In] set; }

        [DispId(404)]
        object Inverse_Choices { [DispId(404)][MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Struct)] get; }

        /// <summary>
        /// ImageSizeFactor is the only double in these interfaces and is passed by value in both
        /// directions.
        /// </summary>
        [DispId(405)]
        double ImageSizeFactor { [DispId(405)][MethodImpl(MethodImplOptions.InternalCall)][TypeLibFunc(0x40)] get; [DispId(405)][MethodImpl(MethodImplOptions.InternalCall)][TypeLibFunc(0x40)][param: In] set; }

        /// <summary>
        /// IsTurretMover is a read/write int paired with the VARIANT-typed IsTurretMover_Choices
        /// below.
        /// </summary>
        [DispId(406)]
        int IsTurretMover { [DispId(406)][TypeLibFunc(0x40)][MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(406)][TypeLibFunc(0x40)][MethodImpl(MethodImplOptions.InternalCall)][param: In] set; }

        [DispId(407)]
        object IsTurretMover_Choices { [TypeLibFunc(0x40)][DispId(407)][MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Struct)] get; }
    }

    [TypeLibType(4176)]
    [Guid("C6AA65C4-F700-11D2-A179-00A024A6E246")]
    [ComImport]
    public interface IDrvDMTurret : IDrvDMDevice
    {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(0x40)]
        void Beep();

        [DispId(2)]
        string Name { [DispId(2)][TypeLibFunc(0x40)][MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; [DispId(2)][TypeLibFunc(0x40)][MethodImpl(MethodImplOptions.InternalCall)][param: In][param: MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(3)]
        int ID { [DispId(3)][TypeLibFunc(0x40)][MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(100)]
        [TypeLibFunc(0x40)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        object Add([In][MarshalAs(UnmanagedType.BStr)] string sClass);

        [DispId(101)]
        string Class { [DispId(101)][TypeLibFunc(0x40)][MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(102)]
        int SubNodes { [DispId(102)][TypeLibFunc(0x40)][MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(103)]
        int RefCount { [DispId(103)][TypeLibFunc(0x40)][MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(104)]
        int State { [DispId(104)][TypeLibFunc(0x40)][MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(105)]
        object State_Choices { [DispId(105)][TypeLibFunc(0x40)][return: MarshalAs(UnmanagedType.Struct)][MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(106)]
        int Calibrateable { [DispId(106)][TypeLibFunc(0x40)][MethodImpl(MethodImplOptions.InternalCall)] get; }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(107)]
        void DoCalibration();

        [DispId(0)]
        object this[[In][MarshalAs(UnmanagedType.Struct)] object vIndex] { [DispId(0)][TypeLibFunc(0x40)][MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.IDispatch)] get; }

        [DispId(108)]
        int TotalSubNodes { [TypeLibFunc(0x40)][DispId(108)][MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(300)]
        object Microscope { [DispId(300)][TypeLibFunc(0x40)][MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.IDispatch)] get; [TypeLibFunc(0x40)][MethodImpl(MethodImplOptions.InternalCall)][DispId(300)][param: In][param: MarshalAs(UnmanagedType.IDispatch)] set; }

        [DispId(301)]
        object Microscope_Choices { [DispId(301)][TypeLibFunc(0x40)][return: MarshalAs(UnmanagedType.Struct)][MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// SlotCount is read/write. ControlMode is read-only, and its _Choices companion follows
        /// the VARIANT pattern.
        /// </summary>
        [DispId(400)]
        int SlotCount { [DispId(400)][TypeLibFunc(0x40)][MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(400)][TypeLibFunc(0x40)][MethodImpl(MethodImplOptions.InternalCall)][param: In] set; }

        [DispId(401)]
        int ControlMode { [TypeLibFunc(0x40)][DispId(401)][MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(402)]
        object ControlMode_Choices { [TypeLibFunc(0x40)][DispId(402)][return: MarshalAs(UnmanagedType.Struct)][MethodImpl(MethodImplOptions.InternalCall)] get; }
    }
}
