/*
 * Declares a COM interface so managed code can drive a laser device object through COM interop.
 * The laser logic does not run here. Each member is marked InternalCall with no body, so the
 * runtime forwards every call to the COM object behind the interface pointer. Strings cross as
 * BSTRs, object-typed values as VARIANTs or IDispatch pointers, and ints and doubles as plain
 * values. DispIds fall into the blocks 0–3, 100–108, 300–301 and 500–515, and a late-bound caller
 * finds each member by its DispId.
 */
namespace BRABETIX {
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// The GUID is the COM interface ID; the runtime uses it in QueryInterface when a COM object is
    /// cast to this type, so it must match the registered interface exactly. ComImport marks the
    /// interface as defined outside .NET. With no InterfaceTypeAttribute, the default is a dual
    /// interface, so early-bound calls map members to vtable slots in declaration order.
    /// Reordering, inserting or removing members therefore shifts every later slot and misroutes
    /// calls. The interface derives from IDrvMA4ControllerV1Device.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("C685A4DE-4D14-4F56-9DD7-5E089FAF1D5D")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4176)))]
    public interface IDrvMA4LaserV1 : IDrvMA4ControllerV1Device {
        
        /// <summary>
        /// Parameterless call with no return value; the COM object alone decides what it does. Any
        /// failing HRESULT it returns surfaces in managed code as an exception.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Beep();
        
        /// <summary>
        /// Read/write string property. The property and both accessors carry DispId 2. IDispatch
        /// tells a get from a put by the invoke flags, not by a separate ID.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        string Name {
            // The returned BSTR is turned into a managed string by the marshaller.
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // InAttribute marshals the value one way only, from caller to COM object. The managed
            // string is passed as a BSTR.
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// Read-only integer with no setter. Assigning it from managed code does not compile.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        int ID {
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Takes a class string, marshaled in as a BSTR, and returns an IDispatch pointer wrapped
        /// as object. Callers must cast it or call it late-bound, since its concrete interface is
        /// not declared here.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(100)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.IDispatch)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object Add([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.BStr)] string sClass);
        
        /// <summary>
        /// Read-only string, opening the 100-series block of DispIds that runs to 108 together with
        /// the default indexer at DispId 0.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(101)]
        string Class {
            // BSTR return, converted to a managed string.
            [System.Runtime.InteropServices.DispIdAttribute(101)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Read-only count exposed as an int. DispId 108 (TotalSubNodes) sits next to it in the
        /// same block.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(102)]
        int SubNodes {
            [System.Runtime.InteropServices.DispIdAttribute(102)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Read-only integer taken straight from the COM object, with no managed-side caching.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(103)]
        int RefCount {
            [System.Runtime.InteropServices.DispIdAttribute(103)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Read-only integer. The companion State_Choices (DispId 105) is declared right after it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(104)]
        int State {
            [System.Runtime.InteropServices.DispIdAttribute(104)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Each *_Choices member in this interface is a read-only getter placed right after the
        /// property with the same stem, one DispId higher. Its value arrives as a VARIANT,
        /// marshaled to object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(105)]
        object State_Choices {
            // UnmanagedType.Struct on an object return means the native value is a VARIANT. Its
            // runtime type depends on the variant type the COM object fills in.
            [System.Runtime.InteropServices.DispIdAttribute(105)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Read-only integer. It is reported as an int rather than a bool, so callers compare
        /// against the raw values the object returns.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(106)]
        int Calibrateable {
            [System.Runtime.InteropServices.DispIdAttribute(106)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Unlike the other members, this method has no TypeLibFuncAttribute. That attribute only
        /// records type-library metadata and does not change marshaling, so the call behaves like
        /// the others. It takes no arguments and returns nothing.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(107)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void DoCalibration();
        
        /// <summary>
        /// DispId 0 is the standard COM default member (DISPID_VALUE). Late-bound callers that
        /// index the object without naming a member reach this indexer.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        object this[[System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.Struct)] object vIndex] {
            // The index goes in as a VARIANT, so a number or a string can be passed. The result
            // comes back as an IDispatch pointer wrapped as object.
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.IDispatch)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Read-only int, DispId 108, the last ID in the 100-series block. It is declared after the
        /// default indexer, and that placement fixes its vtable slot.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(108)]
        int TotalSubNodes {
            [System.Runtime.InteropServices.DispIdAttribute(108)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Read/write property that holds another COM object as an IDispatch pointer, opening the
        /// 300-series block.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(300)]
        object Controller {
            // Returns the IDispatch pointer as a managed object. That object is a runtime-callable
            // wrapper, not a copy.
            [System.Runtime.InteropServices.DispIdAttribute(300)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.IDispatch)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The assigned object must be exposable as IDispatch for the marshaller to pass it.
            [System.Runtime.InteropServices.DispIdAttribute(300)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.IDispatch)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// VARIANT-valued companion of Controller, at the next DispId (301).
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(301)]
        object Controller_Choices {
            // Read-only VARIANT getter, marshaled to object.
            [System.Runtime.InteropServices.DispIdAttribute(301)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Read/write string opening the 500-series block. All members from here to the end use
        /// DispIds 500–515 in steps of one, in declaration order.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(500)]
        string LaserName {
            // BSTR in, managed string out.
            [System.Runtime.InteropServices.DispIdAttribute(500)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The value is sent as a BSTR, one way, to the COM object.
            [System.Runtime.InteropServices.DispIdAttribute(500)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// Read/write int. This interface does not check whether it stays at or below WavelengthMax
        /// (DispId 502); any such rule lives in the COM object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(501)]
        int WavelengthMin {
            // Plain int getter; a 32-bit integer needs no marshaling conversion.
            [System.Runtime.InteropServices.DispIdAttribute(501)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Setter passes the int by value with InAttribute, so nothing is copied back to the
            // caller.
            [System.Runtime.InteropServices.DispIdAttribute(501)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// Paired with WavelengthMin. Both are independent read/write ints as far as this
        /// declaration shows.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(502)]
        int WavelengthMax {
            // Int getter at DispId 502.
            [System.Runtime.InteropServices.DispIdAttribute(502)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Int setter at DispId 502, same ID as the getter.
            [System.Runtime.InteropServices.DispIdAttribute(502)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// Read/write int whose allowed values the COM object may list through Pulsing_Choices at
        /// DispId 504.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(503)]
        int Pulsing {
            // Int getter at DispId 503.
            [System.Runtime.InteropServices.DispIdAttribute(503)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Int setter at DispId 503. Validation, if any, happens on the COM side and would fail
            // as an HRESULT exception.
            [System.Runtime.InteropServices.DispIdAttribute(503)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// VARIANT companion of Pulsing, read-only.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(504)]
        object Pulsing_Choices {
            // Returned as object, holding whatever variant the COM object supplies.
            [System.Runtime.InteropServices.DispIdAttribute(504)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Read/write int with a *_Choices companion at DispId 506.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(505)]
        int PowerControl {
            // Int getter at DispId 505.
            [System.Runtime.InteropServices.DispIdAttribute(505)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Int setter at DispId 505.
            [System.Runtime.InteropServices.DispIdAttribute(505)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// VARIANT companion of PowerControl.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(506)]
        object PowerControl_Choices {
            // Read-only VARIANT getter.
            [System.Runtime.InteropServices.DispIdAttribute(506)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Read/write ints PowerDevMin and PowerDevMax (507, 508) are integers. PowerMin and
        /// PowerMax (509, 510) are doubles, so the two pairs are not interchangeable.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(507)]
        int PowerDevMin {
            // Int getter at DispId 507.
            [System.Runtime.InteropServices.DispIdAttribute(507)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Int setter at DispId 507.
            [System.Runtime.InteropServices.DispIdAttribute(507)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// Upper member of the integer pair started by PowerDevMin.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(508)]
        int PowerDevMax {
            // Int getter at DispId 508.
            [System.Runtime.InteropServices.DispIdAttribute(508)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Int setter at DispId 508.
            [System.Runtime.InteropServices.DispIdAttribute(508)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// Double-valued read/write property. The 8-byte floating value is passed directly, with no
        /// conversion.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(509)]
        double PowerMin {
            // Double getter at DispId 509.
            [System.Runtime.InteropServices.DispIdAttribute(509)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Double setter at DispId 509.
            [System.Runtime.InteropServices.DispIdAttribute(509)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// Double counterpart to PowerMin at DispId 510. No ordering between the two is enforced
        /// here.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(510)]
        double PowerMax {
            // Double getter at DispId 510.
            [System.Runtime.InteropServices.DispIdAttribute(510)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Double setter at DispId 510.
            [System.Runtime.InteropServices.DispIdAttribute(510)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// Typed as EFunctionCode instead of int. Its companion FunctionCode_Choices at DispId 512
        /// still returns a plain VARIANT.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(511)]
        EFunctionCode FunctionCode {
            // Getter returns an EFunctionCode value.
            [System.Runtime.InteropServices.DispIdAttribute(511)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Setter takes an EFunctionCode value, passed one way with InAttribute.
            [System.Runtime.InteropServices.DispIdAttribute(511)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// VARIANT companion of FunctionCode.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(512)]
        object FunctionCode_Choices {
            // Read-only VARIANT getter.
            [System.Runtime.InteropServices.DispIdAttribute(512)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Read/write int with a *_Choices companion at DispId 514.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(513)]
        int ManualPowered {
            // Int getter at DispId 513.
            [System.Runtime.InteropServices.DispIdAttribute(513)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Int setter at DispId 513.
            [System.Runtime.InteropServices.DispIdAttribute(513)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
        
        /// <summary>
        /// VARIANT companion of ManualPowered.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(514)]
        object ManualPowered_Choices {
            // Read-only VARIANT getter.
            [System.Runtime.InteropServices.DispIdAttribute(514)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Final member, DispId 515 and the last vtable slot. New members added after it do not
        /// disturb existing slots, but members inserted earlier do.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(515)]
        int RampIncrement {
            // Int getter at DispId 515.
            [System.Runtime.InteropServices.DispIdAttribute(515)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Int setter at DispId 515.
            [System.Runtime.InteropServices.DispIdAttribute(515)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.InAttribute()]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }
    }
}
