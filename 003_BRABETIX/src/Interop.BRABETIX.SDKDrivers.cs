/*
 * Declares managed views of three COM interfaces for an SDK driver layer, so .NET code can call
 * device objects that live outside the runtime. No member has a body: each call through one of
 * these interfaces goes to the COM object, with strings sent as BSTRs and object-typed values as
 * IDispatch pointers or VARIANTs. Every member and accessor carries the dispatch ID the COM side
 * expects. IDrvSDKFluorescenceModule extends IDrvSDKDevice and adds members from ID 400 on.
 * IDrvSDKMicroscopeController extends IPhysicalDevice and repeats the ID 0–3 and 100–108 members
 * before its own. With no InterfaceType attribute, each interface is dual by default, so
 * declaration order fixes the vtable slots and must match the COM definition.
 */
namespace BRABETIX {
    using System.Runtime.InteropServices;
    /// <summary>
    /// ComImport with this Guid ties the interface to an existing COM interface identifier. Casting
    /// a COM object's wrapper to it makes the runtime query the object for this GUID. If the object
    /// does not implement it, the cast throws InvalidCastException.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4176)))]
    [System.Runtime.InteropServices.GuidAttribute("630876E1-2BC6-11D4-B68C-00104B555804")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IDrvSDKDevice : IPhysicalDevice {
        
        /// <summary>
        /// Takes no arguments and returns nothing. Because PreserveSig is not set, a failure
        /// HRESULT from the COM object is thrown as an exception instead of being returned.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        void Beep();
        
        /// <summary>
        /// A read-write string under dispatch ID 2. Both accessors carry the same ID, as a COM
        /// property get/put pair does.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        string Name {
            // The getter receives a BSTR from the COM object, and the runtime converts it into a
            // managed string.
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
            // The In attribute marks the BSTR as flowing only into the COM object. Nothing is
            // copied back into the caller's string after the call.
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// A read-only integer under dispatch ID 3. Since no setter is declared, assigning to it
        /// from C# does not compile.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        int ID {
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        /// <summary>
        /// Sends the class string as a BSTR and returns the COM object's result as an IDispatch
        /// pointer, which the runtime wraps in a managed object. Callers must cast that object to a
        /// ComImport interface, or use late binding, to reach its members.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(100)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object Add([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string sClass);
        
        /// <summary>
        /// Dispatch IDs 100 through 108 are repeated with the same values in both interfaces below.
        /// A caller binding by ID therefore reaches the same dispatch member through any of the
        /// three views.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(101)]
        string Class {
            [System.Runtime.InteropServices.DispIdAttribute(101)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        /// <summary>
        /// A read-only integer. Each read is a fresh call into the COM object, since nothing in
        /// these interfaces caches a value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(102)]
        int SubNodes {
            [System.Runtime.InteropServices.DispIdAttribute(102)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        /// <summary>
        /// A plain dispatch property under ID 103, read from the COM object. It is a separate
        /// member from IUnknown AddRef and Release, which the runtime wrapper calls on its own.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(103)]
        int RefCount {
            [System.Runtime.InteropServices.DispIdAttribute(103)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        /// <summary>
        /// A read-only integer under ID 104. It follows the file's pattern of declaring a value and
        /// then a VARIANT-typed _Choices property with the next dispatch ID.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(104)]
        int State {
            [System.Runtime.InteropServices.DispIdAttribute(104)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        /// <summary>
        /// UnmanagedType.Struct on an object-typed member means a VARIANT. The runtime converts it
        /// to a managed object: a SAFEARRAY arrives as a managed array, and an empty VARIANT
        /// arrives as null.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(105)]
        object State_Choices {
            [System.Runtime.InteropServices.DispIdAttribute(105)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        /// <summary>
        /// Typed as int rather than bool, so callers get the raw integer the COM object returns.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(106)]
        int Calibrateable {
            [System.Runtime.InteropServices.DispIdAttribute(106)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        /// <summary>
        /// Unlike Beep and Add, this method has no TypeLibFunc attribute. A failing HRESULT from it
        /// still reaches the caller as an exception.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(107)]
        void DoCalibration();
        
        /// <summary>
        /// Dispatch ID 0 marks the default member, so late-bound code can index the object
        /// directly. The index is sent as a VARIANT, so any value the runtime can convert, such as
        /// an int or a string, may be passed. The result comes back wrapped as IDispatch.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        object this[[System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object vIndex] {
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        /// <summary>
        /// A read-only integer under ID 108. It is declared after the indexer, and that position is
        /// its vtable slot.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(108)]
        int TotalSubNodes {
            [System.Runtime.InteropServices.DispIdAttribute(108)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        /// <summary>
        /// The getter returns a runtime wrapper around a COM object. The setter hands the COM
        /// object a managed object as an IDispatch pointer, so whatever is assigned must be
        /// marshallable as IDispatch.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(300)]
        object Microscope {
            [System.Runtime.InteropServices.DispIdAttribute(300)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
            // Assigning null sends a null IDispatch pointer to the COM object.
            [System.Runtime.InteropServices.DispIdAttribute(300)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            set;
        }
        
        /// <summary>
        /// A VARIANT under ID 301, declared right after the property it pairs with by name.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(301)]
        object Microscope_Choices {
            [System.Runtime.InteropServices.DispIdAttribute(301)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        /// <summary>
        /// A read-only BSTR under ID 302. It is the last slot of this interface, and the derived
        /// fluorescence interface repeats it before adding its own members.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(302)]
        string DeviceType {
            [System.Runtime.InteropServices.DispIdAttribute(302)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
    }
    /// <summary>
    /// Has its own GUID and redeclares every IDrvSDKDevice member with new, in the same order and
    /// with the same dispatch IDs. The runtime builds a COM interface's vtable only from members
    /// the interface itself declares. Without these redeclarations, the members from ID 400 on
    /// would land in the wrong slots.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4176)))]
    [System.Runtime.InteropServices.GuidAttribute("E71E6912-B589-43A5-9228-775B9A5A4B78")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IDrvSDKFluorescenceModule : IDrvSDKDevice {
        
        /// <summary>
        /// The new modifier hides the inherited member for C# name lookup. A call through an
        /// IDrvSDKFluorescenceModule reference binds to this slot; the same call through an
        /// IDrvSDKDevice reference uses that interface's slot.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        new void Beep();

        /// <summary>
        /// Same ID, same BSTR marshalling, and same get/put pair as the base declaration. Changing
        /// any one of these here alone would make the two views disagree.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        new string Name {
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// A read-only integer under ID 3, repeated so that the slot count before ID 400 matches
        /// the base interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        new int ID {
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        /// <summary>
        /// Returns an IDispatch wrapper for the given class string, exactly as the base declaration
        /// does.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(100)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        new object Add([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string sClass);
        
        [System.Runtime.InteropServices.DispIdAttribute(101)]
        new string Class {
            [System.Runtime.InteropServices.DispIdAttribute(101)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(102)]
        new int SubNodes {
            [System.Runtime.InteropServices.DispIdAttribute(102)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(103)]
        new int RefCount {
            [System.Runtime.InteropServices.DispIdAttribute(103)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        /// <summary>
        /// A read-only integer under ID 104. Its VARIANT partner comes next at ID 105.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(104)]
        new int State {
            [System.Runtime.InteropServices.DispIdAttribute(104)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(105)]
        new object State_Choices {
            [System.Runtime.InteropServices.DispIdAttribute(105)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        /// <summary>
        /// An integer, not a bool, as in the base interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(106)]
        new int Calibrateable {
            [System.Runtime.InteropServices.DispIdAttribute(106)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        /// <summary>
        /// Lacks the TypeLibFunc attribute in this interface too.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(107)]
        new void DoCalibration();
        /// <summary>
        /// The default member (ID 0), redeclared with its VARIANT index and IDispatch result.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        new object this[[System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object vIndex] {
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(108)]
        new int TotalSubNodes {
            [System.Runtime.InteropServices.DispIdAttribute(108)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        /// <summary>
        /// A read-write IDispatch property under ID 300. Assigning it passes the managed object to
        /// COM as an IDispatch pointer.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(300)]
        new object Microscope {
            [System.Runtime.InteropServices.DispIdAttribute(300)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(300)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            set;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(301)]
        new object Microscope_Choices {
            [System.Runtime.InteropServices.DispIdAttribute(301)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        /// <summary>
        /// The last redeclared member. Every member after it in this interface is new to this view.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(302)]
        new string DeviceType {
            [System.Runtime.InteropServices.DispIdAttribute(302)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        /// <summary>
        /// A read-only integer under ID 400. It is the first member added beyond IDrvSDKDevice, so
        /// its slot follows DeviceType directly.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(400)]
        int ControlMode {
            [System.Runtime.InteropServices.DispIdAttribute(400)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        /// <summary>
        /// A VARIANT under ID 401, converted by the runtime into a managed object, array or null.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(401)]
        object ControlMode_Choices {
            [System.Runtime.InteropServices.DispIdAttribute(401)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        /// <summary>
        /// A read-write integer under ID 402. The setter passes the value in only.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(402)]
        int PositionCount {
            [System.Runtime.InteropServices.DispIdAttribute(402)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(402)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// Declared before ShutterControlMode even though its IDs (405, 406) are higher than that
        /// member's (403, 404). Slots follow declaration order, not dispatch IDs, so sorting these
        /// members by ID would break early-bound calls.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(405)]
        int ScanCube {
            [System.Runtime.InteropServices.DispIdAttribute(405)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(405)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// A VARIANT under ID 406, declared right after the property it pairs with by name.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(406)]
        object ScanCube_Choices {
            [System.Runtime.InteropServices.DispIdAttribute(406)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        /// <summary>
        /// A read-only integer under ID 403, placed after the 405/406 pair. Its position must stay
        /// as it is.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(403)]
        int ShutterControlMode {
            [System.Runtime.InteropServices.DispIdAttribute(403)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(404)]
        object ShutterControlMode_Choices {
            [System.Runtime.InteropServices.DispIdAttribute(404)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        /// <summary>
        /// A read-only integer under ID 407, not a bool. Callers compare the raw value the COM
        /// object returns.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(407)]
        int IsSimulated {
            [System.Runtime.InteropServices.DispIdAttribute(407)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        /// <summary>
        /// The last slot of this interface, under ID 408.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(408)]
        object IsSimulated_Choices {
            [System.Runtime.InteropServices.DispIdAttribute(408)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
    }
    /// <summary>
    /// Derives from IPhysicalDevice, not from IDrvSDKDevice. It repeats the members with IDs 0–3
    /// and 100–108 but not Microscope, Microscope_Choices or DeviceType (300–302), so those are
    /// unreachable through this view. Its own members start at ID 403.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4176)))]
    [System.Runtime.InteropServices.GuidAttribute("D2A7C851-2B0B-11D4-B68A-00104B555804")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IDrvSDKMicroscopeController : IPhysicalDevice {
        
        /// <summary>
        /// Redeclared with new for the same slot reason as in the fluorescence interface, under ID
        /// 1.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        new void Beep();
        
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        new string Name {
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        new int ID {
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        /// <summary>
        /// Sends the class string as a BSTR and returns an IDispatch wrapper, the same as in the
        /// other two interfaces.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(100)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        new object Add([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string sClass);
        
        [System.Runtime.InteropServices.DispIdAttribute(101)]
        new string Class {
            [System.Runtime.InteropServices.DispIdAttribute(101)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(102)]
        new int SubNodes {
            [System.Runtime.InteropServices.DispIdAttribute(102)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(103)]
        new int RefCount {
            [System.Runtime.InteropServices.DispIdAttribute(103)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(104)]
        new int State {
            [System.Runtime.InteropServices.DispIdAttribute(104)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(105)]
        new object State_Choices {
            [System.Runtime.InteropServices.DispIdAttribute(105)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(106)]
        new int Calibrateable {
            [System.Runtime.InteropServices.DispIdAttribute(106)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }

        /// <summary>
        /// Has no TypeLibFunc attribute, as in the other two interfaces.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(107)]
        new void DoCalibration();
        
        /// <summary>
        /// The default member under ID 0, taking a VARIANT index and returning IDispatch.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        new object this[[System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object vIndex] {
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        /// <summary>
        /// Under ID 108, the last repeated member. ConfigFileName's slot follows it directly.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(108)]
        new int TotalSubNodes {
            [System.Runtime.InteropServices.DispIdAttribute(108)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        /// <summary>
        /// Declared as an int with a getter and an In setter under ID 403. Its _Choices partner (ID
        /// 407) is declared after Inverse_Choices rather than next to it, and that position is its
        /// slot.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(403)]
        int ConfigFileName {
            [System.Runtime.InteropServices.DispIdAttribute(403)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(403)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// A read-write integer under ID 404. Its _Choices partner (ID 408) is declared further
        /// down, after ConfigFileName_Choices.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(404)]
        int PortName {
            [System.Runtime.InteropServices.DispIdAttribute(404)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(404)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// A read-write integer under ID 405. Its _Choices partner (ID 406) directly follows,
        /// unlike those of the two properties above.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(405)]
        int Inverse {
            [System.Runtime.InteropServices.DispIdAttribute(405)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(405)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// A VARIANT under ID 406, converted by the runtime into a managed object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(406)]
        object Inverse_Choices {
            [System.Runtime.InteropServices.DispIdAttribute(406)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        /// <summary>
        /// Declared after Inverse_Choices even though it pairs with ConfigFileName. Moving it next
        /// to that property would shift every later slot.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(407)]
        object ConfigFileName_Choices {
            [System.Runtime.InteropServices.DispIdAttribute(407)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(408)]
        object PortName_Choices {
            [System.Runtime.InteropServices.DispIdAttribute(408)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
        
        /// <summary>
        /// The only double in the file. It has no MarshalAs attribute, so it crosses as a COM
        /// double in both directions, and the setter passes it in only.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(409)]
        double ImageSizeFactor {
            [System.Runtime.InteropServices.DispIdAttribute(409)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(409)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// A read-write integer under ID 410, with its _Choices partner at ID 411 as the last slot
        /// of this interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(410)]
        int IsTurretMover {
            [System.Runtime.InteropServices.DispIdAttribute(410)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(410)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            [param: System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// A VARIANT under ID 411. Any member added after it would need its own new ID and would
        /// take the next slot.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(411)]
        object IsTurretMover_Choices {
            [System.Runtime.InteropServices.DispIdAttribute(411)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
            get;
        }
    }
}
