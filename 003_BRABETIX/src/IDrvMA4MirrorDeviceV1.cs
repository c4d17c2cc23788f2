/*
 * Declares a managed view of a COM dual interface, so that C# code can drive an existing COM
 * object without implementing anything itself. The runtime supplies every member body and forwards
 * each call to the object, either through its vtable or through IDispatch using the listed
 * dispatch IDs. Callers obtain an instance by casting a runtime callable wrapper to this
 * interface, which makes the runtime query the object for the GUID below. Members are grouped by
 * dispatch ID: general node members from 0 to 108, a controller link at 300 and 301, and
 * left/right position, motor, flash and timeout members from 501 upward. No state is kept on the
 * managed side; every read, write and call goes to the COM object.
 */
namespace BRABETIX {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// FDual and FDispatchable mark the interface as callable both through the vtable and through
    /// IDispatch, while FHidden only hides it from type library browsers and does not change how
    /// calls run. ComImport tells the runtime that the COM object supplies the implementation, and
    /// the GUID is the interface identifier sent with QueryInterface when a wrapper is cast to this
    /// type. If the GUID is changed, that cast fails because the object no longer recognises the
    /// interface.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden | System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.GuidAttribute("524A6AED-0965-49DD-9A2A-B681EF5FE2ED")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IDrvMA4MirrorDeviceV1 : BRABETIX.IDrvMA4ControllerV1Device {
        
        /// <summary>
        /// No InterfaceType attribute is given, so the runtime treats this ComImport interface as
        /// dual and assigns vtable slots after the IDispatch methods in the order members are
        /// declared here. Members inherited from the base interface get no slots in this layout.
        /// Moving, adding or removing a member therefore shifts every later slot. No member uses
        /// PreserveSig, so a failing HRESULT from any call is thrown as a managed exception instead
        /// of being returned.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Beep();

        /// <summary>
        /// The getter and setter share dispatch ID 2. IDispatch tells a property get from a
        /// property put by the invoke flags, not by a separate ID.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        string Name {
            // The returned BSTR is copied into a managed string by the marshaler, and a null BSTR
            // arrives as null.
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The value is sent as an input-only BSTR that the marshaler allocates from the
            // managed string, so the string itself is never changed. Assigning null sends a null
            // BSTR.
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// ID has only a getter, so assigning to it does not compile. Its value is fetched from the
        /// COM object on every read and is not cached here.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        int ID {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Add sends sClass as a BSTR and receives an IDispatch pointer, which the runtime wraps
        /// and returns as object. A null pointer comes back as null. Casting the result to a typed
        /// interface triggers a QueryInterface on the returned object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(100)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object Add([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sClass);

        /// <summary>
        /// Dispatch IDs 101 through 108 are all read-only properties, apart from DoCalibration,
        /// which is a method. Each read makes a separate call to the COM object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(101)]
        string Class {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(101)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// SubNodes (102) and TotalSubNodes (108) are distinct dispatch members, and this interface
        /// does not define how their two counts relate.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(102)]
        int SubNodes {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(102)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// RefCount is an int reported by the COM object. It is not the count the runtime keeps on
        /// the wrapper, which is the value Marshal.ReleaseComObject returns.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(103)]
        int RefCount {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(103)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// State and State_Choices (105) are read with two separate calls, so if the object changes
        /// between them the two values can come from different moments.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(104)]
        int State {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(104)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Every _Choices property is marshaled as a VARIANT and arrives as whatever managed type
        /// that VARIANT maps to. For example, a SAFEARRAY of VARIANTs becomes object[] and a BSTR
        /// becomes string, so check the runtime type before casting.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(105)]
        object State_Choices {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(105)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Calibrateable is an int rather than a bool, so the object's value arrives unconverted
        /// and callers must choose their own test, such as comparing with zero.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(106)]
        int Calibrateable {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(106)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// DoCalibration is the only method here without the FHidden function flag, so it is the
        /// one method that type library browsers list. The flag has no effect on how the call runs.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(107)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void DoCalibration();

        /// <summary>
        /// Dispatch ID 0 is the default member, so late-bound callers that apply an argument
        /// directly to the object reach this indexer. vIndex travels as a VARIANT: this[1] sends a
        /// VT_I4 and a string index sends a VT_BSTR, and the COM object decides how to interpret
        /// each.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        object this[[System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object vIndex] {
            // The result is an IDispatch pointer wrapped as object, with the same null and casting
            // behavior as Add. There is no setter, so indexed assignment does not compile.
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// TotalSubNodes is declared after the indexer, so its vtable slot follows the indexer's
        /// even though its dispatch ID continues the 101–107 sequence.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(108)]
        int TotalSubNodes {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(108)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Controller is the only writable member whose type is an IDispatch object. Reading it
        /// returns a wrapper for the object's current value, which may be null.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(300)]
        object Controller {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(300)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The assigned object is handed to the COM side as an IDispatch pointer, and assigning
            // null sends a null pointer.
            [System.Runtime.InteropServices.DispIdAttribute(300)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// This is the read-only VARIANT companion of Controller. Its dispatch ID is one above the
        /// property it follows, a pattern that repeats for State (104/105), LogicalChannel
        /// (506/507), both FunctionCode properties and FlashID.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(301)]
        object Controller_Choices {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(301)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Position at 501 is read-only, while the per-side physical positions at 515 and 516 also
        /// have setters.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(501)]
        int Position {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(501)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// The left and right device states are read-only BSTR strings fetched with separate calls,
        /// so reading both does not give one atomic snapshot.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(504)]
        string DeviceStateLeft {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(504)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// This property mirrors DeviceStateLeft, with the same null handling for a null BSTR as
        /// the other string getters.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(505)]
        string DeviceStateRight {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(505)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// The setter passes a plain int by value. Its [In] attribute does not change how the value
        /// is sent.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(506)]
        int LogicalChannel {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(506)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(506)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// Call this again after changing LogicalChannel if a current value is needed, because
        /// nothing on the managed side caches the earlier result.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(507)]
        object LogicalChannel_Choices {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(507)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// EFunctionCode values are exchanged as the enum's underlying integer. If the object
        /// returns a number that matches no named member, it still arrives as that enum type
        /// without an exception.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(508)]
        BRABETIX.EFunctionCode FunctionCodeRightMotor {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(508)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The setter sends whatever integer the enum value holds, including values outside its
            // named members, such as (EFunctionCode)999, with no check on the managed side.
            [System.Runtime.InteropServices.DispIdAttribute(508)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(509)]
        object FunctionCodeRightMotor_Choices {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(509)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// This mirrors FunctionCodeRightMotor for the other side. Right is declared first, so the
        /// right pair holds the lower dispatch IDs (508/509) and the left pair the higher ones
        /// (510/511).
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(510)]
        BRABETIX.EFunctionCode FunctionCodeLeftMotor {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(510)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(510)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(511)]
        object FunctionCodeLeftMotor_Choices {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(511)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// FlashID uses EFlashID with the same integer marshaling and the same lack of value
        /// checking as the function-code properties.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(512)]
        BRABETIX.EFlashID FlashID {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(512)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(512)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// This VARIANT companion of FlashID needs the same runtime type check as every other
        /// _Choices property.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(513)]
        object FlashID_Choices {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(513)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// NumberOfCalPoints is read-only and comes straight from the object as an int, with no
        /// managed-side check for zero or negative values.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(514)]
        int NumberOfCalPoints {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(514)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// The physical right position can be written. Nothing in this interface compares a written
        /// value with PositionDevMinPhysRight or PositionDevMaxPhysRight, so any range check is
        /// done by the COM object or by the caller.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(515)]
        int PositionDevPhysRight {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(515)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(515)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// This mirrors PositionDevPhysRight for the left side. The right and left setters are
        /// independent calls, so changing both takes two round trips that can fail separately.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(516)]
        int PositionDevPhysLeft {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(516)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(516)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// The four Min/Max properties from 517 to 520 are read-only ints, each fetched with its
        /// own call.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(517)]
        int PositionDevMinPhysRight {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(517)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(518)]
        int PositionDevMaxPhysRight {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(518)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// The left-side bounds follow the right-side ones in both dispatch ID and vtable order.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(519)]
        int PositionDevMinPhysLeft {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(519)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(520)]
        int PositionDevMaxPhysLeft {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(520)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// RunHomeLeft, RunHomeRight and RunHome take no arguments and return nothing. The managed
        /// call returns when the COM method returns, and the COM object alone decides whether its
        /// work is complete at that point.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(521)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void RunHomeLeft();

        [System.Runtime.InteropServices.DispIdAttribute(522)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void RunHomeRight();

        /// <summary>
        /// RunHome has its own dispatch ID (523) and vtable slot, separate from the per-side
        /// methods at 521 and 522.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(523)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void RunHome();
        
        /// <summary>
        /// MotorTimeOut is a raw int whose unit is not fixed by this interface but reported as text
        /// by MotorTimeOut_Unit. Code that converts it, for example into a TimeSpan, should read
        /// that unit instead of assuming one.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(524)]
        int MotorTimeOut {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(524)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The setter passes the int by value in whatever unit the object uses, without any
            // conversion or range check on the managed side.
            [System.Runtime.InteropServices.DispIdAttribute(524)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// The unit string is read-only and is fetched as a BSTR on every read, so the unit cannot
        /// be changed through this interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(525)]
        string MotorTimeOut_Unit {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(525)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
    }
}
