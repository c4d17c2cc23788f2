/*
 * Declares the COM interface through which managed code drives a native stage-controller object;
 * none of its members has a managed body, so each call or property access is passed by the runtime
 * callable wrapper to the native object. The first block, Beep through TotalSubNodes, holds the
 * generic device members. The block from dispatch id 400 adds the controller settings. Most of
 * these settings are a read-write value followed, at the next dispatch id, by a read-only _Choices
 * VARIANT or _Unit string. Declaration order matters because, without an InterfaceType attribute,
 * an imported interface is treated as dual and each member's position fixes its vtable slot.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BRABETIX
{
    /// <summary>
    /// ComImport with this GUID marks the interface as implemented by a native object. Casting a
    /// wrapped native object to this type succeeds only when that object answers QueryInterface for
    /// this exact GUID, so the GUID must stay as it is.
    /// </summary>
    [ComImport]
    [Guid("5FBFB51C-4450-4D52-89E3-82100500FABE")]
    [TypeLibType((short)4176)]
    public interface IDrvLStepStageController : IPhysicalDevice
    {
        /// <summary>
        /// Beep takes and returns nothing. A failing HRESULT from the native side reaches managed
        /// code as a COMException, not as a return value. The raw TypeLibFunc short only records
        /// type-library flags and does not change how the call is made.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc((short)64)]
        [DispId(1)]
        void Beep();
        /// <summary>
        /// Name is read-write, and both accessors share dispatch id 2, as the two halves of a COM
        /// property do.
        /// </summary>
        [DispId(2)]
        string Name
        {
            // The returned BSTR is converted by the marshaler into a managed string, so callers
            // never handle the native string directly.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(2)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // With [param: In] the new name travels one way only; the native side cannot hand a
            // changed string back through this setter.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(2)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        /// ID has no setter, so managed code can read it but never assign it through this
        /// interface.
        /// </summary>
        [DispId(3)]
        int ID
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(3)]
            get;
        }
        /// <summary>
        /// The class name goes out as a BSTR, and the result comes back as a bare IDispatch pointer
        /// typed as object. Callers must cast it to a concrete interface or use late binding to
        /// reach its members.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc((short)64)]
        [DispId(100)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In] [MarshalAs(UnmanagedType.BStr)] string sClass);
        [DispId(101)]
        string Class
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(101)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        [DispId(102)]
        int SubNodes
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(102)]
            get;
        }
        [DispId(103)]
        int RefCount
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(103)]
            get;
        }
        [DispId(104)]
        int State
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(104)]
            get;
        }
        /// <summary>
        /// State_Choices is marshaled as a VARIANT (UnmanagedType.Struct), so its managed type
        /// depends on what the native side stores. Check its runtime type before casting.
        /// </summary>
        [DispId(105)]
        object State_Choices
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(105)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        [DispId(106)]
        int Calibrateable
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(106)]
            get;
        }
        /// <summary>
        /// DoCalibration has no arguments and no result, so success can only be inferred from the
        /// absence of a COMException. Unlike its neighbours, it carries no TypeLibFunc flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(107)]
        void DoCalibration();
        /// <summary>
        /// Dispatch id 0 makes this indexer the default member, so late-bound callers can index the
        /// object directly. The index may be any value that fits a VARIANT, and each hit comes back
        /// as an IDispatch object.
        /// </summary>
        [DispId(0)]
        object this[[In] [MarshalAs(UnmanagedType.Struct)] object vIndex]
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        [DispId(108)]
        int TotalSubNodes
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(108)]
            get;
        }
        /// <summary>
        /// Controller-specific members begin at dispatch id 400. ComPort is a read-write int whose
        /// allowed values are exposed separately through ComPort_Choices at 401.
        /// </summary>
        [DispId(400)]
        int ComPort
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(400)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(400)]
            [param: In]
            set;
        }
        [DispId(401)]
        object ComPort_Choices
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(401)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        /// <summary>
        /// The int carries no unit of its own. Its unit string is read from MotorStepsPerTurn_Unit
        /// at 403, which has no setter.
        /// </summary>
        [DispId(402)]
        int MotorStepsPerTurn
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(402)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(402)]
            [param: In]
            set;
        }
        [DispId(403)]
        string MotorStepsPerTurn_Unit
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(403)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        /// <summary>
        /// AutoWait is an int setting paired with AutoWait_Choices at 405, following the same
        /// value-plus-choices pattern as ComPort.
        /// </summary>
        [DispId(404)]
        int AutoWait
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(404)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(404)]
            [param: In]
            set;
        }
        [DispId(405)]
        object AutoWait_Choices
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(405)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        /// <summary>
        /// PosTimeout and StatusPollTime are read-write ints, each followed by a read-only _Unit
        /// BSTR at the next dispatch id. Read that string before converting a value into another
        /// unit.
        /// </summary>
        [DispId(406)]
        int PosTimeout
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(406)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(406)]
            [param: In]
            set;
        }
        [DispId(407)]
        string PosTimeout_Unit
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(407)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        [DispId(408)]
        int StatusPollTime
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(408)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(408)]
            [param: In]
            set;
        }
        [DispId(409)]
        string StatusPollTime_Unit
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(409)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        /// <summary>
        /// VersionInfo and SerialNr are read-only BSTRs with no companion property.
        /// </summary>
        [DispId(410)]
        string VersionInfo
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(410)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        [DispId(411)]
        string SerialNr
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(411)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        /// <summary>
        /// Speed, CalibrationSpeed and Acceleration are doubles rather than ints, each with its own
        /// _Unit string at the next odd dispatch id. Reading one unit says nothing about the
        /// others.
        /// </summary>
        [DispId(412)]
        double Speed
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(412)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(412)]
            [param: In]
            set;
        }
        [DispId(413)]
        string Speed_Unit
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(413)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        [DispId(414)]
        double CalibrationSpeed
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(414)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(414)]
            [param: In]
            set;
        }
        [DispId(415)]
        string CalibrationSpeed_Unit
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(415)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        [DispId(416)]
        double Acceleration
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(416)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(416)]
            [param: In]
            set;
        }
        [DispId(417)]
        string Acceleration_Unit
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(417)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        /// <summary>
        /// ActiveAxes is read-only, so managed code can observe it but not change it through this
        /// interface.
        /// </summary>
        [DispId(418)]
        int ActiveAxes
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(418)]
            get;
        }
        /// <summary>
        /// Joystick, InverseStage, TBMode, BaudRate, SwitchActive and SwitchPolarity all follow the
        /// int value-plus-choices pattern. Each list comes back as a VARIANT, whose contents are
        /// decided by the native side.
        /// </summary>
        [DispId(419)]
        int Joystick
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(419)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(419)]
            [param: In]
            set;
        }
        [DispId(420)]
        object Joystick_Choices
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(420)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        [DispId(421)]
        int InverseStage
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(421)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(421)]
            [param: In]
            set;
        }
        [DispId(422)]
        object InverseStage_Choices
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(422)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        /// <summary>
        /// CurrentReduction and TBFactor are read-write doubles with neither a _Choices nor a _Unit
        /// companion, so nothing in this interface describes their range or unit.
        /// </summary>
        [DispId(423)]
        double CurrentReduction
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(423)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(423)]
            [param: In]
            set;
        }
        [DispId(424)]
        int TBMode
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(424)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(424)]
            [param: In]
            set;
        }
        [DispId(425)]
        object TBMode_Choices
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(425)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        [DispId(426)]
        double TBFactor
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(426)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(426)]
            [param: In]
            set;
        }
        [DispId(427)]
        int BaudRate
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(427)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(427)]
            [param: In]
            set;
        }
        [DispId(428)]
        object BaudRate_Choices
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(428)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        [DispId(429)]
        int SwitchActive
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(429)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(429)]
            [param: In]
            set;
        }
        [DispId(430)]
        object SwitchActive_Choices
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(430)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        [DispId(431)]
        int SwitchPolarity
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(431)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(431)]
            [param: In]
            set;
        }
        /// <summary>
        /// SwitchPolarity_Choices is the last declared member and so holds the final vtable slot.
        /// Any new member must go after it to keep all earlier slots where the native object
        /// expects them.
        /// </summary>
        [DispId(432)]
        object SwitchPolarity_Choices
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc((short)64)]
            [DispId(432)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
    }
}
