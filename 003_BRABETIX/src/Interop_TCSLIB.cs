/*
 * Declares two COM interfaces that managed code uses to call into unmanaged device objects. Both
 * begin with the same block of members: naming, child nodes, state, calibration and an attached
 * state machine. The first then adds position limits, and the second adds a detector number with
 * high-voltage and video-offset limits. A caller gets one of these interfaces by casting a COM
 * object, which makes the runtime query that object for the interface's GUID. Every member then
 * forwards into the unmanaged object, with strings crossing as BSTRs and loosely typed values as
 * VARIANTs or IDispatch pointers.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BRABETIX
{
    /// <summary>
    /// ComImport with this Guid means the interface has no managed implementation. Casting a
    /// runtime-callable wrapper to it queries the object for this IID, and throws
    /// InvalidCastException if the object does not support it. With no InterfaceType attribute the
    /// interface is treated as dual, so its vtable slots follow declaration order. The shared block
    /// must therefore stay first and keep this sequence, or early-bound calls land on the wrong
    /// slot.
    /// </summary>
    [ComImport()]
    [Guid("A61A8A91-E029-11D1-972E-006008657DC4")]
    [TypeLibType(4176)]
    public interface IDrvSMPinhole : BRABETIX.IDrvStateMachineDevice
    {
        /// <summary>
        /// InternalCall marks this as having no managed body: the call goes straight to the COM
        /// object. A failing HRESULT from the object surfaces as a COMException, and that holds for
        /// every member below.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        [TypeLibFunc(64)]
        void Beep();

        /// <summary>
        /// Read-write string passed as a BSTR in both directions. The setter's In attribute
        /// marshals the value toward the object only.
        /// </summary>
        [DispId(2)]
        string Name
        {
            [DispId(2)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(2)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(3)]
        int ID
        {
            [DispId(3)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            get;
        }

        /// <summary>
        /// Asks the object to create something from the class name given as a BSTR. The result
        /// comes back as an IDispatch pointer typed as object, so callers must cast it to a
        /// concrete interface or use late binding.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(100)]
        [TypeLibFunc(64)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In] [MarshalAs(UnmanagedType.BStr)] string sClass);

        [DispId(101)]
        string Class
        {
            [DispId(101)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(102)]
        int SubNodes
        {
            [DispId(102)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            get;
        }

        [DispId(103)]
        int RefCount
        {
            [DispId(103)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            get;
        }

        [DispId(104)]
        int State
        {
            [DispId(104)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            get;
        }

        /// <summary>
        /// UnmanagedType.Struct on an object return means a VARIANT. The managed value may
        /// therefore be an array, string, number or null, depending on what the object stores, so
        /// test its runtime type before use.
        /// </summary>
        [DispId(105)]
        object State_Choices
        {
            [DispId(105)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        /// Exposed as an int rather than a bool, and the marshaller does not convert it, so compare
        /// against the values the object actually returns.
        /// </summary>
        [DispId(106)]
        int Calibrateable
        {
            [DispId(106)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            get;
        }

        /// <summary>
        /// Takes no arguments and returns nothing; any outcome is visible only through an exception
        /// or through later reads of properties such as State.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(107)]
        void DoCalibration();

        /// <summary>
        /// DispId 0 makes this the default member, so late-bound callers that index the object
        /// directly reach this getter. vIndex crosses as a VARIANT, so an integer or a string can
        /// be passed, and the item comes back as IDispatch.
        /// </summary>
        [DispId(0)]
        object this[[In] [MarshalAs(UnmanagedType.Struct)] object vIndex]
        {
            [DispId(0)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(108)]
        int TotalSubNodes
        {
            [DispId(108)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            get;
        }

        /// <summary>
        /// Read-write IDispatch property; the setter hands the object an IDispatch pointer for
        /// whatever managed or COM object is assigned.
        /// </summary>
        [DispId(300)]
        object StateMachine
        {
            [DispId(300)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
            [DispId(300)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [param: In]
            [param: MarshalAs(UnmanagedType.IDispatch)]
            set;
        }

        /// <summary>
        /// Returned as a VARIANT like State_Choices, so the same runtime type checks apply.
        /// </summary>
        [DispId(301)]
        object StateMachine_Choices
        {
            [DispId(301)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        /// The integer pair at DispIds 400 and 401 is settable independently of the double pair
        /// that follows. Nothing on this side checks that a minimum stays below a maximum, so any
        /// such rule is enforced, if at all, by the object.
        /// </summary>
        [DispId(400)]
        int PositionDevMax
        {
            [DispId(400)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            get;
            [DispId(400)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [param: In]
            set;
        }

        [DispId(401)]
        int PositionDevMin
        {
            [DispId(401)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            get;
            [DispId(401)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [param: In]
            set;
        }

        /// <summary>
        /// Each double limit is followed by a read-only unit string from the object, and callers
        /// should display or convert the value using that unit. For example, PositionMax pairs with
        /// PositionMax_Unit at DispIds 402 and 403.
        /// </summary>
        [DispId(402)]
        double PositionMax
        {
            [DispId(402)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            get;
            [DispId(402)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [param: In]
            set;
        }

        [DispId(403)]
        string PositionMax_Unit
        {
            [DispId(403)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(404)]
        double PositionMin
        {
            [DispId(404)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            get;
            [DispId(404)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [param: In]
            set;
        }

        /// <summary>
        /// Last slot of this interface; its vtable ends here, so declarations above must keep their
        /// order.
        /// </summary>
        [DispId(405)]
        string PositionMin_Unit
        {
            [DispId(405)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }

    /// <summary>
    /// Repeats the shared block with the same DispIds, 1 through 301, as the first interface but
    /// under a distinct GUID. A given COM object therefore satisfies a cast only to the interfaces
    /// it actually implements.
    /// </summary>
    [ComImport()]
    [TypeLibType(4176)]
    [Guid("8B47B781-AECA-11D1-94FA-00A02479E7D5")]
    public interface IDrvSMPmt : BRABETIX.IDrvStateMachineDevice
    {
        /// <summary>
        /// Same call as the first interface's Beep, but dispatched through this interface's own
        /// vtable slot.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        [TypeLibFunc(64)]
        void Beep();

        [DispId(2)]
        string Name
        {
            [DispId(2)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(2)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(3)]
        int ID
        {
            [DispId(3)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(100)]
        [TypeLibFunc(64)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In] [MarshalAs(UnmanagedType.BStr)] string sClass);

        [DispId(101)]
        string Class
        {
            [DispId(101)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(102)]
        int SubNodes
        {
            [DispId(102)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            get;
        }

        [DispId(103)]
        int RefCount
        {
            [DispId(103)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            get;
        }

        [DispId(104)]
        int State
        {
            [DispId(104)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            get;
        }

        [DispId(105)]
        object State_Choices
        {
            [DispId(105)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        [DispId(106)]
        int Calibrateable
        {
            [DispId(106)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(107)]
        void DoCalibration();

        /// <summary>
        /// Default member again: vIndex crosses as a VARIANT and the result as IDispatch, as in the
        /// first interface.
        /// </summary>
        [DispId(0)]
        object this[[In] [MarshalAs(UnmanagedType.Struct)] object vIndex]
        {
            [DispId(0)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(108)]
        int TotalSubNodes
        {
            [DispId(108)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            get;
        }

        [DispId(300)]
        object StateMachine
        {
            [DispId(300)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
            [DispId(300)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [param: In]
            [param: MarshalAs(UnmanagedType.IDispatch)]
            set;
        }

        [DispId(301)]
        object StateMachine_Choices
        {
            [DispId(301)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        /// Read-write integer sent to the object as an in-only value.
        /// </summary>
        [DispId(400)]
        int DetectorNumber
        {
            [DispId(400)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            get;
            [DispId(400)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [param: In]
            set;
        }

        /// <summary>
        /// Here the integer pairs are declared minimum before maximum, the reverse of the first
        /// interface's position pair. Slot order must follow this declaration, not the first
        /// interface's pattern.
        /// </summary>
        [DispId(401)]
        int HighVoltageDevMin
        {
            [DispId(401)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            get;
            [DispId(401)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [param: In]
            set;
        }

        [DispId(402)]
        int HighVoltageDevMax
        {
            [DispId(402)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            get;
            [DispId(402)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [param: In]
            set;
        }

        /// <summary>
        /// The second integer pair, DispIds 403 and 404, is settable independently; as with the
        /// first pair, no ordering between minimum and maximum is checked here.
        /// </summary>
        [DispId(403)]
        int VideoOffsetDevMin
        {
            [DispId(403)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            get;
            [DispId(403)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [param: In]
            set;
        }

        [DispId(404)]
        int VideoOffsetDevMax
        {
            [DispId(404)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            get;
            [DispId(404)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [param: In]
            set;
        }

        /// <summary>
        /// From DispId 405 to 412 the members alternate between a settable double and its read-only
        /// unit string. For example, HighVoltageMin is 405 and its unit is 406, and VideoOffsetMax
        /// is 411 and its unit is 412.
        /// </summary>
        [DispId(405)]
        double HighVoltageMin
        {
            [DispId(405)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            get;
            [DispId(405)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [param: In]
            set;
        }

        [DispId(406)]
        string HighVoltageMin_Unit
        {
            [DispId(406)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(407)]
        double HighVoltageMax
        {
            [DispId(407)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            get;
            [DispId(407)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [param: In]
            set;
        }

        [DispId(408)]
        string HighVoltageMax_Unit
        {
            [DispId(408)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(409)]
        double VideoOffsetMin
        {
            [DispId(409)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            get;
            [DispId(409)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [param: In]
            set;
        }

        [DispId(410)]
        string VideoOffsetMin_Unit
        {
            [DispId(410)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Settable double with its unit in the next member; the unit string cannot be set from
        /// this side.
        /// </summary>
        [DispId(411)]
        double VideoOffsetMax
        {
            [DispId(411)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            get;
            [DispId(411)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [param: In]
            set;
        }

        /// <summary>
        /// Last slot of this interface; the unit string is supplied by the object, so a value read
        /// from VideoOffsetMax is meaningful only together with this string.
        /// </summary>
        [DispId(412)]
        string VideoOffsetMax_Unit
        {
            [DispId(412)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(64)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }
}
