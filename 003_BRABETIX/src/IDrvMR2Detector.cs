/*
 * Declares a dual COM interface through which managed code drives an existing COM object. The CLR
 * supplies no implementation: each call is forwarded by the runtime either through the object's
 * vtable or, for late binding, through IDispatch using the listed DispIds. A caller gets the
 * interface by casting a COM object reference, which triggers a QueryInterface for the GUID on the
 * attribute; the cast fails if the object does not expose that interface. Strings cross as BSTRs
 * and object-typed values as VARIANTs or IDispatch pointers, and members with only a getter are
 * read-only here.
 */
namespace BRABETIX
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The GUID must match the interface identifier the COM object answers to in QueryInterface.
    /// Early-bound calls go through vtable slots taken from the declaration order, so reordering or
    /// removing members would shift every later slot and route calls to the wrong native method.
    /// </summary>
    [ComImport, Guid("3D009BD1-0381-11D3-9088-006097525BC2"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FHidden)]
    public interface IDrvMR2Detector : IDrvMR2ControllerV1Device
    {
        /// <summary>
        /// InternalCall with the Runtime code type marks a member with no managed body; the CLR
        /// generates the transition to the native method. FHidden only hides the member from type
        /// library browsers and does not restrict calls.
        /// </summary>
        [DispId(1), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Beep();
        /// <summary>
        /// The getter receives a BSTR that the marshaler converts to a string and then frees. The
        /// setter passes a temporary BSTR copy that lives only for the duration of the call.
        /// </summary>
        [DispId(2)]
        string Name
        {
            [DispId(2), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(2), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [DispId(3)]
        int ID
        {
            [DispId(3), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        /// <summary>
        /// The class string goes out as a BSTR, and whatever IDispatch object the native side hands
        /// back is surfaced as object. The caller must cast it or use late binding to reach its
        /// members.
        /// </summary>
        [DispId(100), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
        [DispId(101)]
        string Class
        {
            [DispId(101), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        [DispId(102)]
        int SubNodes
        {
            [DispId(102), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        [DispId(103)]
        int RefCount
        {
            [DispId(103), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        [DispId(104)]
        int State
        {
            [DispId(104), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        /// <summary>
        /// Returned as a VARIANT, so the object may hold a boxed scalar, an array or null,
        /// depending on what the native side puts in it. Callers have to check its runtime type
        /// before using it.
        /// </summary>
        [DispId(105)]
        object State_Choices
        {
            [DispId(105), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        [DispId(106)]
        int Calibrateable
        {
            [DispId(106), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        /// <summary>
        /// Unlike the members around it, this one carries no FHidden flag, so it is listed in type
        /// library browsers. The call returns only when the native method returns.
        /// </summary>
        [DispId(107), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void DoCalibration();
        /// <summary>
        /// DispId 0 makes this the default member, so late-bound callers can index the object
        /// directly. The index travels as a VARIANT, so any VARIANT-compatible value can be passed;
        /// which kinds are accepted is decided by the native side. The result comes back as an
        /// IDispatch reference.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex]
        {
            [DispId(0), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        [DispId(108)]
        int TotalSubNodes
        {
            [DispId(108), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        /// <summary>
        /// Both accessors marshal the value as an IDispatch pointer. A COM object passed to the
        /// setter goes through as-is, while a plain managed object would be wrapped in a
        /// COM-callable wrapper first.
        /// </summary>
        [DispId(300)]
        object Controller
        {
            [DispId(300), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
            [DispId(300), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In, MarshalAs(UnmanagedType.IDispatch)]
            set;
        }
        /// <summary>
        /// Read-only VARIANT like State_Choices above, so the same runtime type check applies
        /// before its contents are used.
        /// </summary>
        [DispId(301)]
        object Controller_Choices
        {
            [DispId(301), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        /// <summary>
        /// The [param: In] on this int setter changes nothing, since a by-value int is already
        /// passed in one direction only.
        /// </summary>
        [DispId(500)]
        int DetectorNumber
        {
            [DispId(500), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(500), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In]
            set;
        }
        /// <summary>
        /// Minimum and maximum are separate properties, and nothing in this declaration ties them
        /// together. A caller changing a range therefore sets each bound in its own call across the
        /// COM boundary, and the two values can briefly disagree between those calls.
        /// </summary>
        [DispId(501)]
        int HighVoltageDevMin
        {
            [DispId(501), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(501), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In]
            set;
        }
        [DispId(502)]
        int HighVoltageDevMax
        {
            [DispId(502), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(502), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In]
            set;
        }
        [DispId(503)]
        int VideoOffsetDevMin
        {
            [DispId(503), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(503), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In]
            set;
        }
        [DispId(504)]
        int VideoOffsetDevMax
        {
            [DispId(504), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(504), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In]
            set;
        }
        /// <summary>
        /// Each double bound is paired with a read-only _Unit string at the next DispId; for
        /// example, HighVoltageMin is at 505 and HighVoltageMin_Unit at 506. The unit text comes
        /// from the native side and cannot be set through this interface.
        /// </summary>
        [DispId(505)]
        double HighVoltageMin
        {
            [DispId(505), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(505), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In]
            set;
        }
        /// <summary>
        /// Getter only, so there is no setter slot for this property in the vtable.
        /// </summary>
        [DispId(506)]
        string HighVoltageMin_Unit
        {
            [DispId(506), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        [DispId(507)]
        double HighVoltageMax
        {
            [DispId(507), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(507), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In]
            set;
        }
        [DispId(508)]
        string HighVoltageMax_Unit
        {
            [DispId(508), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        [DispId(509)]
        double VideoOffsetMin
        {
            [DispId(509), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(509), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In]
            set;
        }
        [DispId(510)]
        string VideoOffsetMin_Unit
        {
            [DispId(510), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        [DispId(511)]
        double VideoOffsetMax
        {
            [DispId(511), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(511), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In]
            set;
        }
        /// <summary>
        /// Last of the four unit strings; the same read-only BSTR pattern as DispIds 506, 508 and
        /// 510 applies here.
        /// </summary>
        [DispId(512)]
        string VideoOffsetMax_Unit
        {
            [DispId(512), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        /// <summary>
        /// Settable as an int, with candidate values offered through LogicalChannel_Choices below
        /// as a VARIANT. This declaration does not check a new value against those choices.
        /// </summary>
        [DispId(513)]
        int LogicalChannel
        {
            [DispId(513), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
            [DispId(513), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In]
            set;
        }
        /// <summary>
        /// Read with the same runtime type check as the other _Choices properties, since its
        /// VARIANT contents are decided by the native side.
        /// </summary>
        [DispId(514)]
        object LogicalChannel_Choices
        {
            [DispId(514), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
    }
}
