/*
 * Declares two COM interfaces so that .NET code can drive existing driver objects through their
 * vtables. One is a device node with logging settings and Init/DeInit. The other is an axis with
 * position limits, homing, calibration and coded settings. Neither interface has a managed body. A
 * caller obtains a COM object, casts it to one of these interfaces, and each call then crosses
 * into the server. On that crossing the runtime marshals strings as BSTR, object results as
 * IDispatch or VARIANT, and numbers and enums as plain values. Member order matters throughout,
 * because the runtime lays out each vtable from the declaration order.
 */
namespace BRABETIX {
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// ComImport means the runtime never implements this interface itself. Casting a COM object to
    /// it runs QueryInterface with the GUID above, and an object that does not answer for that GUID
    /// makes the cast throw InvalidCastException. Every member is declared here in full, because a
    /// ComImport interface's vtable comes only from its own declarations. Moving, adding or
    /// removing a member shifts every later slot and breaks calls.
    /// </summary>
    [TypeLibTypeAttribute(((short)(4176)))]
    [GuidAttribute("960E53DB-CB71-45B7-8D93-D70F9F848873")]
    [ComImportAttribute()]
    public interface IDrvMC16USB : IPhysicalDevice {
        /// <summary>
        /// InternalCall with no body sends the call straight to the matching COM slot. PreserveSig
        /// is not set, so a failing HRESULT from the server surfaces as a COMException instead of a
        /// return value.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1)]
        [TypeLibFuncAttribute(((short)(64)))]
        void Beep();
        /// <summary>
        /// Both accessors marshal the string as a BSTR. The setter's [In] copies the managed string
        /// one way only, and a null string goes across as a null BSTR.
        /// </summary>
        [DispIdAttribute(2)]
        string Name {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [TypeLibFuncAttribute(((short)(64)))]
            [DispIdAttribute(2)]
            [return: MarshalAsAttribute(UnmanagedType.BStr)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(2)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: InAttribute()]
            [param: MarshalAsAttribute(UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        /// The getter has no setter, so from this interface the value can only be read.
        /// </summary>
        [DispIdAttribute(3)]
        int ID {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(3)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        /// <summary>
        /// The class string goes in as a BSTR, and the IDispatch pointer that comes back is wrapped
        /// in a runtime callable wrapper. To reach typed members, cast the result to a specific
        /// interface such as IDrvMA4StepperV1, which triggers another QueryInterface.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(100)]
        [TypeLibFuncAttribute(((short)(64)))]
        [return: MarshalAsAttribute(UnmanagedType.IDispatch)]
        object Add([InAttribute()] [MarshalAsAttribute(UnmanagedType.BStr)] string sClass);
        /// <summary>
        /// This is a read-only BSTR, copied into a new managed string on every read.
        /// </summary>
        [DispIdAttribute(101)]
        string Class {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [TypeLibFuncAttribute(((short)(64)))]
            [DispIdAttribute(101)]
            [return: MarshalAsAttribute(UnmanagedType.BStr)]
            get;
        }
        /// <summary>
        /// SubNodes and, further down, TotalSubNodes are separate int reads; nothing in this
        /// interface ties one to the other.
        /// </summary>
        [DispIdAttribute(102)]
        int SubNodes {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [TypeLibFuncAttribute(((short)(64)))]
            [DispIdAttribute(102)]
            get;
        }
        [DispIdAttribute(103)]
        int RefCount {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [TypeLibFuncAttribute(((short)(64)))]
            [DispIdAttribute(103)]
            get;
        }
        /// <summary>
        /// State is a plain int. The values it may take are offered separately by State_Choices
        /// below.
        /// </summary>
        [DispIdAttribute(104)]
        int State {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [TypeLibFuncAttribute(((short)(64)))]
            [DispIdAttribute(104)]
            get;
        }
        /// <summary>
        /// UnmanagedType.Struct marshals the result as a VARIANT. It therefore arrives as a boxed
        /// object whose runtime type depends on what the server puts in the VARIANT, so test the
        /// type before using it.
        /// </summary>
        [DispIdAttribute(105)]
        object State_Choices {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [TypeLibFuncAttribute(((short)(64)))]
            [DispIdAttribute(105)]
            [return: MarshalAsAttribute(UnmanagedType.Struct)]
            get;
        }
        /// <summary>
        /// Calibrateable is an int, not a bool, so compare it against the values the server uses
        /// rather than assuming 0 and 1.
        /// </summary>
        [DispIdAttribute(106)]
        int Calibrateable {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(106)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        /// <summary>
        /// Unlike its neighbours, this method has no TypeLibFunc attribute. That attribute only
        /// describes type-library metadata, so dispatch to DoCalibration works the same.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(107)]
        void DoCalibration();
        /// <summary>
        /// DispId 0 makes this indexer the default member for late-bound callers. The index goes
        /// across as a VARIANT, so any boxed value can be passed, and the result comes back as an
        /// IDispatch wrapper.
        /// </summary>
        [DispIdAttribute(0)]
        object this[[InAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] object vIndex] {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(0)]
            [TypeLibFuncAttribute(((short)(64)))]
            [return: MarshalAsAttribute(UnmanagedType.IDispatch)]
            get;
        }
        [DispIdAttribute(108)]
        int TotalSubNodes {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(108)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        /// <summary>
        /// OverlappedMode is readable and writable as a plain int; the setter's [In] sends the
        /// value one way only.
        /// </summary>
        [DispIdAttribute(300)]
        int OverlappedMode {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(300)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(300)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: InAttribute()]
            set;
        }
        /// <summary>
        /// Like State_Choices, this property returns a VARIANT whose content type is decided by the
        /// server.
        /// </summary>
        [DispIdAttribute(301)]
        object OverlappedMode_Choices {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [TypeLibFuncAttribute(((short)(64)))]
            [DispIdAttribute(301)]
            [return: MarshalAsAttribute(UnmanagedType.Struct)]
            get;
        }
        /// <summary>
        /// Both the getter and the setter marshal as BSTR, so reading the property back yields a
        /// fresh string rather than the instance passed to the setter.
        /// </summary>
        [DispIdAttribute(302)]
        string LogFilePathRelative {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [TypeLibFuncAttribute(((short)(64)))]
            [DispIdAttribute(302)]
            [return: MarshalAsAttribute(UnmanagedType.BStr)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [TypeLibFuncAttribute(((short)(64)))]
            [DispIdAttribute(302)]
            [param: InAttribute()]
            [param: MarshalAsAttribute(UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        /// LogFileName shares the BSTR get/set pattern of LogFilePathRelative; the two are stored
        /// as separate properties on the server.
        /// </summary>
        [DispIdAttribute(303)]
        string LogFileName {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [TypeLibFuncAttribute(((short)(64)))]
            [DispIdAttribute(303)]
            [return: MarshalAsAttribute(UnmanagedType.BStr)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [TypeLibFuncAttribute(((short)(64)))]
            [DispIdAttribute(303)]
            [param: InAttribute()]
            [param: MarshalAsAttribute(UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        /// Logging is an int switch. Its allowed values come from Logging_Choices rather than being
        /// fixed in this interface.
        /// </summary>
        [DispIdAttribute(304)]
        int Logging {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [TypeLibFuncAttribute(((short)(64)))]
            [DispIdAttribute(304)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(304)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: InAttribute()]
            set;
        }
        /// <summary>
        /// The result is again a VARIANT unboxed to object, so its element type depends on the
        /// server.
        /// </summary>
        [DispIdAttribute(305)]
        object Logging_Choices {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(305)]
            [TypeLibFuncAttribute(((short)(64)))]
            [return: MarshalAsAttribute(UnmanagedType.Struct)]
            get;
        }
        /// <summary>
        /// Init takes no arguments and returns nothing, so its only failure signal is a
        /// COMException raised from the HRESULT.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [TypeLibFuncAttribute(((short)(64)))]
        [DispIdAttribute(306)]
        void Init();
        /// <summary>
        /// DeInit is a separate void call; nothing in this interface enforces pairing it with Init.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(307)]
        [TypeLibFuncAttribute(((short)(64)))]
        void DeInit();
    }
    
    /// <summary>
    /// This interface has its own GUID, and its vtable is built only from the members listed below.
    /// DispIds 1 to 108 repeat those of IDrvMC16USB, so late-bound code using IDispatch can name
    /// these shared members the same way on either object. Early-bound calls, by contrast, go
    /// through this interface's own slot order.
    /// </summary>
    [TypeLibTypeAttribute(((short)(4176)))]
    [GuidAttribute("2D9EDD93-E6FD-11D4-9AED-0050DA7699C5")]
    [ComImportAttribute()]
    public interface IDrvMA4StepperV1 : IDrvMA4ControllerV1Device {
        /// <summary>
        /// Beep follows the same dispatch and exception rule as on IDrvMC16USB; it is declared
        /// again because this vtable includes only its own listed members.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1)]
        [TypeLibFuncAttribute(((short)(64)))]
        void Beep();
        [DispIdAttribute(2)]
        string Name {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(2)]
            [TypeLibFuncAttribute(((short)(64)))]
            [return: MarshalAsAttribute(UnmanagedType.BStr)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(2)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: InAttribute()]
            [param: MarshalAsAttribute(UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        /// ID is a read-only int, matching DispId 3 on the other interface.
        /// </summary>
        [DispIdAttribute(3)]
        int ID {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [TypeLibFuncAttribute(((short)(64)))]
            [DispIdAttribute(3)]
            get;
        }
        /// <summary>
        /// Add returns an IDispatch wrapper. Cast it to the needed interface before using typed
        /// members.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(100)]
        [TypeLibFuncAttribute(((short)(64)))]
        [return: MarshalAsAttribute(UnmanagedType.IDispatch)]
        object Add([InAttribute()] [MarshalAsAttribute(UnmanagedType.BStr)] string sClass);
        [DispIdAttribute(101)]
        string Class {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [TypeLibFuncAttribute(((short)(64)))]
            [DispIdAttribute(101)]
            [return: MarshalAsAttribute(UnmanagedType.BStr)]
            get;
        }
        [DispIdAttribute(102)]
        int SubNodes {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [TypeLibFuncAttribute(((short)(64)))]
            [DispIdAttribute(102)]
            get;
        }
        [DispIdAttribute(103)]
        int RefCount {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(103)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        [DispIdAttribute(104)]
        int State {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(104)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        [DispIdAttribute(105)]
        object State_Choices {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [TypeLibFuncAttribute(((short)(64)))]
            [DispIdAttribute(105)]
            [return: MarshalAsAttribute(UnmanagedType.Struct)]
            get;
        }
        [DispIdAttribute(106)]
        int Calibrateable {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [TypeLibFuncAttribute(((short)(64)))]
            [DispIdAttribute(106)]
            get;
        }
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(107)]
        void DoCalibration();
        /// <summary>
        /// The default-member indexer takes a VARIANT index, as on IDrvMC16USB.
        /// </summary>
        [DispIdAttribute(0)]
        object this[[InAttribute()] [MarshalAsAttribute(UnmanagedType.Struct)] object vIndex] {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(0)]
            [TypeLibFuncAttribute(((short)(64)))]
            [return: MarshalAsAttribute(UnmanagedType.IDispatch)]
            get;
        }
        [DispIdAttribute(108)]
        int TotalSubNodes {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(108)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        /// <summary>
        /// Both accessors marshal the object as IDispatch. A value given to the setter must
        /// therefore be something the runtime can expose as IDispatch, or the marshaller throws
        /// before the server is reached.
        /// </summary>
        [DispIdAttribute(300)]
        object Controller {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(300)]
            [TypeLibFuncAttribute(((short)(64)))]
            [return: MarshalAsAttribute(UnmanagedType.IDispatch)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [TypeLibFuncAttribute(((short)(64)))]
            [DispIdAttribute(300)]
            [param: InAttribute()]
            [param: MarshalAsAttribute(UnmanagedType.IDispatch)]
            set;
        }
        /// <summary>
        /// Controller_Choices returns a VARIANT, so the candidate controllers arrive in whatever
        /// shape the server places in it.
        /// </summary>
        [DispIdAttribute(301)]
        object Controller_Choices {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [TypeLibFuncAttribute(((short)(64)))]
            [DispIdAttribute(301)]
            [return: MarshalAsAttribute(UnmanagedType.Struct)]
            get;
        }
        /// <summary>
        /// PositionMin and PositionMax are doubles. The Phys position properties further down are
        /// ints, and this interface states no conversion between the two sets.
        /// </summary>
        [DispIdAttribute(502)]
        double PositionMin {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [TypeLibFuncAttribute(((short)(64)))]
            [DispIdAttribute(502)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(502)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: InAttribute()]
            set;
        }
        [DispIdAttribute(503)]
        double PositionMax {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [TypeLibFuncAttribute(((short)(64)))]
            [DispIdAttribute(503)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [TypeLibFuncAttribute(((short)(64)))]
            [DispIdAttribute(503)]
            [param: InAttribute()]
            set;
        }
        /// <summary>
        /// NumberOfCalPoints is read-only here, so a client cannot set the number of calibration
        /// points through this interface.
        /// </summary>
        [DispIdAttribute(504)]
        int NumberOfCalPoints {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(504)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        /// <summary>
        /// PositionDevPhys is readable and writable as an int; any effect of writing it belongs to
        /// the server.
        /// </summary>
        [DispIdAttribute(505)]
        int PositionDevPhys {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(505)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [TypeLibFuncAttribute(((short)(64)))]
            [DispIdAttribute(505)]
            [param: InAttribute()]
            set;
        }
        /// <summary>
        /// RunHome is void with no arguments. How and when it completes is not expressed here, and
        /// only a failing HRESULT reports an error.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(506)]
        [TypeLibFuncAttribute(((short)(64)))]
        void RunHome();
        /// <summary>
        /// The min and max Phys bounds are separate int properties. This interface does not check
        /// that min stays at or below max.
        /// </summary>
        [DispIdAttribute(507)]
        int PositionDevMinPhys {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(507)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(507)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: InAttribute()]
            set;
        }
        [DispIdAttribute(508)]
        int PositionDevMaxPhys {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(508)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [TypeLibFuncAttribute(((short)(64)))]
            [DispIdAttribute(508)]
            [param: InAttribute()]
            set;
        }
        /// <summary>
        /// CurrentState is a separate read-only int with its own DispId, distinct from State at
        /// 104.
        /// </summary>
        [DispIdAttribute(509)]
        int CurrentState {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(509)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        /// <summary>
        /// The enum is marshalled as its underlying integer type. A value the server returns
        /// outside the defined members still arrives, just as an unnamed enum value.
        /// </summary>
        [DispIdAttribute(510)]
        EFunctionCode FunctionCode {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(510)]
            [TypeLibFuncAttribute(((short)(64)))]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(510)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: InAttribute()]
            set;
        }
        /// <summary>
        /// FunctionCode_Choices is a VARIANT list for FunctionCode, read the same way as the other
        /// _Choices properties.
        /// </summary>
        [DispIdAttribute(511)]
        object FunctionCode_Choices {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(511)]
            [TypeLibFuncAttribute(((short)(64)))]
            [return: MarshalAsAttribute(UnmanagedType.Struct)]
            get;
        }
        /// <summary>
        /// FlashID follows the same enum marshalling as FunctionCode: any integer from the server
        /// is accepted.
        /// </summary>
        [DispIdAttribute(512)]
        EFlashID FlashID {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [TypeLibFuncAttribute(((short)(64)))]
            [DispIdAttribute(512)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [TypeLibFuncAttribute(((short)(64)))]
            [DispIdAttribute(512)]
            [param: InAttribute()]
            set;
        }
        [DispIdAttribute(513)]
        object FlashID_Choices {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [TypeLibFuncAttribute(((short)(64)))]
            [DispIdAttribute(513)]
            [return: MarshalAsAttribute(UnmanagedType.Struct)]
            get;
        }
        /// <summary>
        /// RotationFactor is a read/write double passed by value. This interface states no range.
        /// </summary>
        [DispIdAttribute(514)]
        double RotationFactor {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [TypeLibFuncAttribute(((short)(64)))]
            [DispIdAttribute(514)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(514)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: InAttribute()]
            set;
        }
        /// <summary>
        /// MotorTimeOut is an int whose unit is reported separately by MotorTimeOut_Unit, so do not
        /// assume seconds or milliseconds when setting it.
        /// </summary>
        [DispIdAttribute(515)]
        int MotorTimeOut {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [TypeLibFuncAttribute(((short)(64)))]
            [DispIdAttribute(515)]
            get;
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [DispIdAttribute(515)]
            [TypeLibFuncAttribute(((short)(64)))]
            [param: InAttribute()]
            set;
        }
        /// <summary>
        /// MotorTimeOut_Unit is a read-only BSTR from the server; read it at run time rather than
        /// hard-coding the unit.
        /// </summary>
        [DispIdAttribute(516)]
        string MotorTimeOut_Unit {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            [TypeLibFuncAttribute(((short)(64)))]
            [DispIdAttribute(516)]
            [return: MarshalAsAttribute(UnmanagedType.BStr)]
            get;
        }
    }
}
