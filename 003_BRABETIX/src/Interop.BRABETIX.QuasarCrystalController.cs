/*
 * Declares a COM interface, identified by the GUID below, through which managed code drives a
 * native object. It has one parameterless call, read and write properties marshalled as BSTR, int,
 * double, IDispatch and VARIANT, an object-returning Add, a default indexer, and eight lettered
 * blocks of six settings each. Because the interface is ComImport with no InterfaceType attribute,
 * the runtime treats it as dual. Early-bound calls use vtable slots in declaration order, starting
 * after the seven IUnknown and IDispatch slots. Late-bound callers use the DispIds through
 * IDispatch::Invoke. No member sets PreserveSig, so a failing HRESULT from the native object
 * surfaces as an exception, typically a COMException carrying that HRESULT.
 */
namespace BRABETIX {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// IDrvQuasarCrystalControllerV1 Interface
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("416E1624-1C08-4267-AAF0-AA4FCA77BC06")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4176)))]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IDrvQuasarCrystalControllerV1 : IDrvQuasarControllerV1Device {
        
        /// <summary>
        /// This is the first declared member, so early-bound calls land on vtable slot 7, right
        /// after IUnknown (slots 0 to 2) and IDispatch (slots 3 to 6). Every later slot number is
        /// counted from here, so inserting a member above it shifts all the rest. The TypeLibFunc
        /// value 64 is the FHidden flag; it only hides the member from type-library browsers and
        /// does not block calls. InternalCall marks it as having no managed body; the runtime
        /// forwards the call to the native object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Beep();
        
        /// <summary>
        /// For a ComImport interface, members of the base interface IDrvQuasarControllerV1Device
        /// get no slots in this vtable. Every member the native vtable holds here must therefore be
        /// declared in this interface itself, in its native order. This property has a getter and a
        /// setter, so it takes two slots: 8 for get and 9 for set. Both share DispId 2, and
        /// late-bound callers tell them apart by the invoke kind (property get or property put).
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        string Name {
            // The getter's BSTR result is converted to a managed string, and the marshaller then
            // frees the native BSTR. A null BSTR comes back as a null string, so callers should
            // not assume a non-null value.
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // On set, the string is copied into a new BSTR that lives only for the call and is
            // freed afterwards. The In attribute means nothing is copied back to the caller.
            // Passing null sends a null BSTR, and any refusal by the object arrives as an
            // exception.
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// This is get-only, so it takes a single slot, 10. It crosses as a plain 32-bit integer
        /// with no conversion. Trying to assign it from managed code fails at compile time, because
        /// no setter is declared.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        int ID {
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Add occupies slot 11. The class string is passed as a temporary BSTR. The returned
        /// IDispatch pointer is wrapped in a runtime callable wrapper and typed as object, and a
        /// null pointer comes back as null. To use the result early-bound, cast it to another
        /// ComImport interface, which makes the runtime QueryInterface for that GUID and throws
        /// InvalidCastException if the object lacks it. Otherwise use it late-bound through
        /// dynamic. The wrapper keeps the native object referenced until it is released or
        /// finalized.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(100)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object Add([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sClass);
        
        /// <summary>
        /// This is get-only at slot 12 and starts the DispId 100 block. The DispIds in that block
        /// (100 to 108) do not follow declaration order, because the DispId 0 indexer is declared
        /// between 107 and 108. Slots follow declaration, never DispId.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(101)]
        string Class {
            [System.Runtime.InteropServices.DispIdAttribute(101)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// This is a get-only integer at slot 13 with DispId 102. Each read is a separate call to
        /// the native object, so two reads can differ if the object changes between them.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(102)]
        int SubNodes {
            [System.Runtime.InteropServices.DispIdAttribute(102)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// This is a get-only integer at slot 14 with DispId 103. It is an ordinary property read
        /// through this interface. It is separate from the wrapper's own count that
        /// Marshal.ReleaseComObject reports.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(103)]
        int RefCount {
            [System.Runtime.InteropServices.DispIdAttribute(103)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// This is a get-only integer at slot 15 with DispId 104. The value is returned as the
        /// object reports it, and no mapping to named values is applied on the managed side.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(104)]
        int State {
            [System.Runtime.InteropServices.DispIdAttribute(104)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// This takes slot 16. UnmanagedType.Struct on an object return means the value arrives as
        /// a VARIANT and is converted by its tag. For example, VT_I4 becomes a boxed int, VT_BSTR a
        /// string, a SAFEARRAY a managed array, and VT_EMPTY null. Callers must type-check the
        /// result before using it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(105)]
        object State_Choices {
            [System.Runtime.InteropServices.DispIdAttribute(105)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// This is a get-only integer at slot 17 with DispId 106. It is typed as int, so the
        /// marshaller passes the 32-bit value unchanged rather than converting a VARIANT_BOOL.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(106)]
        int Calibrateable {
            [System.Runtime.InteropServices.DispIdAttribute(106)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// DoCalibration takes slot 18 with DispId 107. Unlike its neighbours, it carries no
        /// TypeLibFunc flag; that difference affects only type-library metadata, not how the call
        /// is dispatched. It takes no arguments and returns nothing, so failure is visible only as
        /// an exception.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(107)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void DoCalibration();
        
        /// <summary>
        /// DispId 0 is DISPID_VALUE, which makes this the default member for late-bound callers. In
        /// C# it appears as the indexer, which the compiler emits as get_Item. Its early-bound slot
        /// is 19, set by its position between DoCalibration and TotalSubNodes, not by its DispId.
        /// Moving it would renumber TotalSubNodes and every slot after it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        object this[[System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object vIndex] {
            // The index is marshalled as a VARIANT. For example, passing the int 2 sends VT_I4 2,
            // passing a string sends VT_BSTR, and passing null sends VT_EMPTY. The result is an
            // IDispatch pointer wrapped as object, or null. With no setter declared, assigning
            // through the indexer does not compile.
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// This is a get-only integer at slot 20 with DispId 108. It is the last member of the 100
        /// block, and its slot depends on the indexer staying directly above it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(108)]
        int TotalSubNodes {
            [System.Runtime.InteropServices.DispIdAttribute(108)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// This is a read/write object property. The get takes slot 21 and the set slot 22, and
        /// both use DispId 300.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(300)]
        object Controller {
            // The getter returns an IDispatch pointer wrapped as object, or null if the pointer is
            // null. Reading twice may give back the same wrapper if the same native object is
            // returned.
            [System.Runtime.InteropServices.DispIdAttribute(300)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The value is passed as an IDispatch pointer. A wrapped COM object passes its
            // existing pointer, while a managed object is exposed through a COM callable wrapper.
            // A null reference sends a null pointer. Because of In, no object is handed back
            // through this parameter.
            [System.Runtime.InteropServices.DispIdAttribute(300)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            set;
        }
        
        /// <summary>
        /// This is a get-only VARIANT at slot 23 with DispId 301. Its contents must be type-checked
        /// the same way as State_Choices above.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(301)]
        object Controller_Choices {
            [System.Runtime.InteropServices.DispIdAttribute(301)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// This opens the DispId 500 block. As a read/write integer, its get takes slot 24 and its
        /// set slot 25.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(500)]
        int CrystalID {
            [System.Runtime.InteropServices.DispIdAttribute(500)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The int is passed by value, so nothing flows back to the caller. Any limit on
            // accepted values is enforced by the native object and reported as an exception.
            [System.Runtime.InteropServices.DispIdAttribute(500)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// This is a get-only integer at slot 26 with DispId 501. Its getter has no TypeLibFunc
        /// attribute, which changes only metadata and not the slot or the call.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(501)]
        int ChannelMax {
            [System.Runtime.InteropServices.DispIdAttribute(501)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// This is a read/write double. The get takes slot 27 and the set slot 28, both with DispId
        /// 502. A double is blittable and crosses as a 64-bit IEEE value. NaN and infinities are
        /// passed through unchanged, because the marshaller applies no range check.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(502)]
        double FreqMin {
            [System.Runtime.InteropServices.DispIdAttribute(502)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Any bound on the value is kept by the native object, not here. A rejected value
            // arrives as a COMException carrying the object's HRESULT.
            [System.Runtime.InteropServices.DispIdAttribute(502)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// The get takes slot 29 and the set slot 30, both with DispId 503. This declaration does
        /// not link the value to FreqMin. Setting both means two separate calls, so the object sees
        /// the pair in an intermediate state between them.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(503)]
        double FreqMax {
            [System.Runtime.InteropServices.DispIdAttribute(503)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(503)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// This is a read/write integer. The get takes slot 31 and the set slot 32, both with
        /// DispId 504.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(504)]
        int PowerMin {
            [System.Runtime.InteropServices.DispIdAttribute(504)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(504)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// This is a read/write integer. The get takes slot 33 and the set slot 34, both with
        /// DispId 505. As with the frequency pair, changing both limits takes two calls, and the
        /// object sees them one at a time.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(505)]
        int PowerMax {
            [System.Runtime.InteropServices.DispIdAttribute(505)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(505)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// This is a read/write double. The get takes slot 35 and the set slot 36, both with DispId
        /// 506. The value crosses unchanged.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(506)]
        double TempUpdateThreshold {
            [System.Runtime.InteropServices.DispIdAttribute(506)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(506)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// This is a read/write integer. The get takes slot 37 and the set slot 38, both with
        /// DispId 507.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(507)]
        int TempSensorChannel {
            [System.Runtime.InteropServices.DispIdAttribute(507)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(507)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// This is a read/write integer. The get takes slot 39 and the set slot 40, both with
        /// DispId 508.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(508)]
        int DeviceID {
            [System.Runtime.InteropServices.DispIdAttribute(508)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(508)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// This is typed as EFlashID and marshalled according to that type's declaration. The get
        /// takes slot 41 and the set slot 42, both with DispId 509.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(509)]
        EFlashID FlashID {
            [System.Runtime.InteropServices.DispIdAttribute(509)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(509)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// This is a get-only VARIANT at slot 43. Its DispId, 510, is the last one before the
        /// lettered blocks begin at 520, so 511 to 519 are unused.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(510)]
        object FlashID_Choices {
            [System.Runtime.InteropServices.DispIdAttribute(510)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Blocks A to H share one layout: Laserline, Freq1, Freq2, Power1, Power2 and Temp at
        /// DispId offsets 0 to 5. The block with index k (A=0 to H=7) uses DispIds 520+10k to
        /// 525+10k. Each of its six properties has a getter and a setter, so the block fills vtable
        /// slots 44+12k to 55+12k. For example, for C (k=2) that is DispIds 540 to 545 and slots 68
        /// to 79. For block A, this property uses DispId 520 and slots 44 and 45.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(520)]
        int LaserlineA {
            [System.Runtime.InteropServices.DispIdAttribute(520)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(520)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// This is offset 1 of block A, a double at DispId 521. The get takes slot 46 and the set
        /// slot 47.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(521)]
        double FreqA1 {
            [System.Runtime.InteropServices.DispIdAttribute(521)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(521)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// This is offset 2 of block A, a double at DispId 522, with slots 48 and 49. It is a
        /// separate property from FreqA1, so updating both takes two calls.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(522)]
        double FreqA2 {
            [System.Runtime.InteropServices.DispIdAttribute(522)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(522)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// This is offset 3 of block A, an integer at DispId 523, with slots 50 and 51.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(523)]
        int PowerA1 {
            [System.Runtime.InteropServices.DispIdAttribute(523)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(523)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// This is offset 4 of block A, an integer at DispId 524, with slots 52 and 53.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(524)]
        int PowerA2 {
            [System.Runtime.InteropServices.DispIdAttribute(524)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(524)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// This is offset 5 of block A, a double at DispId 525. Its setter takes slot 55, the last
        /// slot of block A, so block B starts at slot 56.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(525)]
        double TempA {
            [System.Runtime.InteropServices.DispIdAttribute(525)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(525)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// Block B (k=1) uses DispIds 530 to 535 and slots 56 to 67. This property, at offset 0,
        /// gets on slot 56 and sets on slot 57.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(530)]
        int LaserlineB {
            [System.Runtime.InteropServices.DispIdAttribute(530)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(530)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// This double at DispId 531 uses slots 58 and 59.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(531)]
        double FreqB1 {
            [System.Runtime.InteropServices.DispIdAttribute(531)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(531)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// This double at DispId 532 uses slots 60 and 61.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(532)]
        double FreqB2 {
            [System.Runtime.InteropServices.DispIdAttribute(532)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(532)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// This integer at DispId 533 uses slots 62 and 63.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(533)]
        int PowerB1 {
            [System.Runtime.InteropServices.DispIdAttribute(533)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(533)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// This integer at DispId 534 uses slots 64 and 65.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(534)]
        int PowerB2 {
            [System.Runtime.InteropServices.DispIdAttribute(534)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(534)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// This double at DispId 535 uses slots 66 and 67, which closes block B.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(535)]
        double TempB {
            [System.Runtime.InteropServices.DispIdAttribute(535)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(535)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// Block C (k=2) uses DispIds 540 to 545 and slots 68 to 79. This property, at offset 0,
        /// uses slots 68 and 69.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(540)]
        int LaserlineC {
            [System.Runtime.InteropServices.DispIdAttribute(540)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(540)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// This double at DispId 541 uses slots 70 and 71.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(541)]
        double FreqC1 {
            [System.Runtime.InteropServices.DispIdAttribute(541)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(541)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// This double at DispId 542 uses slots 72 and 73.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(542)]
        double FreqC2 {
            [System.Runtime.InteropServices.DispIdAttribute(542)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(542)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// This integer at DispId 543 uses slots 74 and 75.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(543)]
        int PowerC1 {
            [System.Runtime.InteropServices.DispIdAttribute(543)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(543)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// This integer at DispId 544 uses slots 76 and 77.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(544)]
        int PowerC2 {
            [System.Runtime.InteropServices.DispIdAttribute(544)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(544)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// This double at DispId 545 uses slots 78 and 79, which closes block C.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(545)]
        double TempC {
            [System.Runtime.InteropServices.DispIdAttribute(545)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(545)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// Block D (k=3) uses DispIds 550 to 555 and slots 80 to 91 (44+12×3=80). This property, at
        /// offset 0, uses slots 80 and 81.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(550)]
        int LaserlineD {
            [System.Runtime.InteropServices.DispIdAttribute(550)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(550)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// This double at DispId 551 uses slots 82 and 83.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(551)]
        double FreqD1 {
            [System.Runtime.InteropServices.DispIdAttribute(551)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(551)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// This double at DispId 552 uses slots 84 and 85.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(552)]
        double FreqD2 {
            [System.Runtime.InteropServices.DispIdAttribute(552)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(552)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// This integer at DispId 553 uses slots 86 and 87.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(553)]
        int PowerD1 {
            [System.Runtime.InteropServices.DispIdAttribute(553)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(553)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// This integer at DispId 554 uses slots 88 and 89.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(554)]
        int PowerD2 {
            [System.Runtime.InteropServices.DispIdAttribute(554)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(554)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// This double at DispId 555 uses slots 90 and 91, which closes block D.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(555)]
        double TempD {
            [System.Runtime.InteropServices.DispIdAttribute(555)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(555)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// Block E (k=4) uses DispIds 560 to 565 and slots 92 to 103. This property, at offset 0,
        /// uses slots 92 and 93.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(560)]
        int LaserlineE {
            [System.Runtime.InteropServices.DispIdAttribute(560)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(560)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// This double at DispId 561 uses slots 94 and 95.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(561)]
        double FreqE1 {
            [System.Runtime.InteropServices.DispIdAttribute(561)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(561)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// This double at DispId 562 uses slots 96 and 97.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(562)]
        double FreqE2 {
            [System.Runtime.InteropServices.DispIdAttribute(562)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(562)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// This integer at DispId 563 uses slots 98 and 99.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(563)]
        int PowerE1 {
            [System.Runtime.InteropServices.DispIdAttribute(563)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(563)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// This integer at DispId 564 uses slots 100 and 101.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(564)]
        int PowerE2 {
            [System.Runtime.InteropServices.DispIdAttribute(564)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(564)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// This double at DispId 565 uses slots 102 and 103, which closes block E.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(565)]
        double TempE {
            [System.Runtime.InteropServices.DispIdAttribute(565)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(565)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// Block F (k=5) uses DispIds 570 to 575 and slots 104 to 115. This property, at offset 0,
        /// uses slots 104 and 105.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(570)]
        int LaserlineF {
            [System.Runtime.InteropServices.DispIdAttribute(570)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(570)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// This double at DispId 571 uses slots 106 and 107.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(571)]
        double FreqF1 {
            [System.Runtime.InteropServices.DispIdAttribute(571)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(571)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// This double at DispId 572 uses slots 108 and 109.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(572)]
        double FreqF2 {
            [System.Runtime.InteropServices.DispIdAttribute(572)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(572)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// This integer at DispId 573 uses slots 110 and 111.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(573)]
        int PowerF1 {
            [System.Runtime.InteropServices.DispIdAttribute(573)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(573)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// This integer at DispId 574 uses slots 112 and 113.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(574)]
        int PowerF2 {
            [System.Runtime.InteropServices.DispIdAttribute(574)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(574)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// This double at DispId 575 uses slots 114 and 115, which closes block F.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(575)]
        double TempF {
            [System.Runtime.InteropServices.DispIdAttribute(575)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(575)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// Block G (k=6) uses DispIds 580 to 585 and slots 116 to 127. This property, at offset 0,
        /// uses slots 116 and 117.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(580)]
        int LaserlineG {
            [System.Runtime.InteropServices.DispIdAttribute(580)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(580)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// This double at DispId 581 uses slots 118 and 119.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(581)]
        double FreqG1 {
            [System.Runtime.InteropServices.DispIdAttribute(581)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(581)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// This double at DispId 582 uses slots 120 and 121.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(582)]
        double FreqG2 {
            [System.Runtime.InteropServices.DispIdAttribute(582)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(582)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// This integer at DispId 583 uses slots 122 and 123.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(583)]
        int PowerG1 {
            [System.Runtime.InteropServices.DispIdAttribute(583)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(583)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// This integer at DispId 584 uses slots 124 and 125.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(584)]
        int PowerG2 {
            [System.Runtime.InteropServices.DispIdAttribute(584)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(584)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// This double at DispId 585 uses slots 126 and 127, which closes block G.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(585)]
        double TempG {
            [System.Runtime.InteropServices.DispIdAttribute(585)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(585)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// Block H (k=7) is the last one. It uses DispIds 590 to 595 and slots 128 to 139. This
        /// property, at offset 0, uses slots 128 and 129.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(590)]
        int LaserlineH {
            [System.Runtime.InteropServices.DispIdAttribute(590)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(590)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// This double at DispId 591 uses slots 130 and 131.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(591)]
        double FreqH1 {
            [System.Runtime.InteropServices.DispIdAttribute(591)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(591)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// This double at DispId 592 uses slots 132 and 133.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(592)]
        double FreqH2 {
            [System.Runtime.InteropServices.DispIdAttribute(592)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(592)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// This integer at DispId 593 uses slots 134 and 135.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(593)]
        int PowerH1 {
            [System.Runtime.InteropServices.DispIdAttribute(593)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(593)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// This integer at DispId 594 uses slots 136 and 137.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(594)]
        int PowerH2 {
            [System.Runtime.InteropServices.DispIdAttribute(594)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(594)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// This double at DispId 595, the highest DispId here, uses slots 138 and 139. That makes
        /// slot 139 the last one the runtime expects, so the native vtable must have at least 140
        /// entries for every member to dispatch correctly.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(595)]
        double TempH {
            [System.Runtime.InteropServices.DispIdAttribute(595)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(595)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
    }
}
