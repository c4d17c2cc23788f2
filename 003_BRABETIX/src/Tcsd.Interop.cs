/*
 * Declares managed views of two COM interfaces so .NET code can call objects implemented outside
 * the runtime. One derives from ILogicalDevice and adds device, node and calibration members; the
 * other derives from IModel and adds document name, path and lifetime operations. Both are marked
 * ComImport with fixed GUIDs, so a cast to either one is resolved by asking the object for that
 * GUID, not by managed type identity. Both are flagged dual and dispatchable, so callers can bind
 * early through the vtable or late through IDispatch by each member's DispId.
 */
namespace BRABETIX {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// The Microtome Interface
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden | System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.GuidAttribute("2A42449E-31E6-4AD2-A8B2-C261EDD27184")]
    public interface IMicrotome : BRABETIX.ILogicalDevice {
        
        /// <summary>
        /// Member order in a ComImport interface fixes its vtable slots, so inserting or reordering
        /// declarations breaks early-bound calls even though the DispIds keep late-bound calls
        /// working.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        void Beep();
        
        /// <summary>
        /// The getter and setter share dispatch id 2; IDispatch tells them apart by the
        /// property-get and property-put flags, and the string crosses as a BSTR in both
        /// directions.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        string Name { [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        get; [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [param: System.Runtime.InteropServices.InAttribute()]
        [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        set; }
        
        /// <summary>
        /// Only a getter is declared for dispatch id 3, so managed code cannot assign this property
        /// through this interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        int ID { [System.Runtime.InteropServices.DispIdAttribute(3)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        get; }
        
        /// <summary>
        /// The class name goes in as an in-only BSTR, and the result comes back as an IDispatch
        /// pointer wrapped in a runtime callable wrapper. Callers must cast it to a managed
        /// interface or use dynamic binding to reach its members.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(100)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object Add([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string sClass);
        
        [System.Runtime.InteropServices.DispIdAttribute(101)]
        string Class { [System.Runtime.InteropServices.DispIdAttribute(101)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        get; }
        
        /// <summary>
        /// Declared as a plain 32-bit int, like TotalSubNodes further down. Any difference between
        /// the two is decided by the implementing object, not by this declaration.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(102)]
        int SubNodes { [System.Runtime.InteropServices.DispIdAttribute(102)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        get; }
        
        [System.Runtime.InteropServices.DispIdAttribute(103)]
        int RefCount { [System.Runtime.InteropServices.DispIdAttribute(103)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        get; }
        
        [System.Runtime.InteropServices.DispIdAttribute(104)]
        int State { [System.Runtime.InteropServices.DispIdAttribute(104)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        get; }
        
        /// <summary>
        /// Marshalled as a VARIANT because of UnmanagedType.Struct on an object, so the managed
        /// type depends on what the object stores. For example, a SAFEARRAY arrives as a managed
        /// array and a BSTR as a string, so callers must test the type before using it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(105)]
        object State_Choices { [System.Runtime.InteropServices.DispIdAttribute(105)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        get; }
        
        /// <summary>
        /// Declared as int rather than bool, so the raw 32-bit value is passed through without any
        /// boolean conversion.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(106)]
        int Calibrateable { [System.Runtime.InteropServices.DispIdAttribute(106)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        get; }
        
        /// <summary>
        /// With the default signature handling, a failing HRESULT from the object surfaces in
        /// managed code as an exception rather than a return value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(107)]
        void DoCalibration();
        
        /// <summary>
        /// Dispatch id 0 is DISPID_VALUE, which makes this the default member, so late-bound
        /// callers can index the object directly. The index goes in as a VARIANT, so an int, a
        /// string or another variant type is accepted, and the item comes back as IDispatch.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        object this[[System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object vIndex] { [System.Runtime.InteropServices.DispIdAttribute(0)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        get; }
        
        [System.Runtime.InteropServices.DispIdAttribute(108)]
        int TotalSubNodes { [System.Runtime.InteropServices.DispIdAttribute(108)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        get; }
        
        /// <summary>
        /// Both accessors marshal the value as an IDispatch pointer, so anything assigned must be
        /// marshallable to IDispatch.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(200)]
        object PhysicalDevice { [System.Runtime.InteropServices.DispIdAttribute(200)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        get; [System.Runtime.InteropServices.DispIdAttribute(200)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [param: System.Runtime.InteropServices.InAttribute()]
        [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        set; }
        
        /// <summary>
        /// Like State_Choices, this is returned as a VARIANT whose managed type is known only at
        /// run time.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(201)]
        object PhysicalDevice_Choices { [System.Runtime.InteropServices.DispIdAttribute(201)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        get; }
    }

    /// <summary>
    /// Model (base for document and collection of documents)
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden | System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.GuidAttribute("A283F251-EC15-11D2-97F4-006008716C0B")]
    public interface IModelDocument : BRABETIX.IModel {
        
        /// <summary>
        /// FullName, Name and Path are getter-only BSTR properties. Unlike the members of
        /// IMicrotome, they carry no FHidden flag, so type-library browsers list them.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(700)]
        string FullName { [System.Runtime.InteropServices.DispIdAttribute(700)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        get; }
        
        [System.Runtime.InteropServices.DispIdAttribute(701)]
        string Name { [System.Runtime.InteropServices.DispIdAttribute(701)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        get; }
        
        [System.Runtime.InteropServices.DispIdAttribute(702)]
        string Path { [System.Runtime.InteropServices.DispIdAttribute(702)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        get; }
        
        /// <summary>
        /// Close document
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(703)]
        void Close();
        
        /// <summary>
        /// Save document
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(704)]
        void Save();
        
        /// <summary>
        /// Activate the program owning the document
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(706)]
        void Activate();
        
        /// <summary>
        /// Print the document
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(707)]
        void Print();
    }
}
