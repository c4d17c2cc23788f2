/*
 * Declares three COM interfaces that the runtime binds to an existing COM server by IID, so
 * managed code can drive folder and device nodes through runtime-callable wrappers. IFolder and
 * IFolderDevice derive from ILogicalDevice, and IFolderFilters derives from IFolder. Each still
 * restates every member, because a ComImport interface's vtable is laid out only from its own
 * declarations, so member order must match the server's slot order. The DispIds serve late-bound
 * IDispatch callers, and the shared members carry the same DispIds in all three interfaces.
 * Strings cross as BSTR and objects as IDispatch pointers or VARIANTs, as each MarshalAs states.
 */
namespace BRABETIX
{
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// COM identifies IFolderFilters by the GUID below, which QueryInterface uses when an RCW is
    /// cast to this interface. With no InterfaceType attribute it is treated as dual, so
    /// early-bound calls go through vtable slots in declaration order. The TypeLibType value is
    /// carried over from the type library as metadata. Although it extends IFolder, it repeats
    /// IFolder's member list in the same order. Reordering, inserting or removing a member shifts
    /// every later slot, and calls then reach the wrong server method.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4176)))]
    [System.Runtime.InteropServices.GuidAttribute("9EDF6102-09E5-11D2-973B-006008657DC4")]
    [System.Runtime.InteropServices.ComImport()]
    public interface IFolderFilters : IFolder {
        
        /// <summary>
        /// Beep takes no arguments and returns nothing. Late-bound callers invoke it by DispId 1,
        /// which is the same in all three interfaces.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        void Beep();
        
        /// <summary>
        /// Name is read and written as a BSTR. The getter converts the server's BSTR to a managed
        /// string, and the setter converts the string to a BSTR that is passed in only.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        string Name { [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        get; [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [param: System.Runtime.InteropServices.InAttribute()]
        [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        set; }
        
        /// <summary>
        /// ID is read-only here, and its int maps to a 32-bit COM integer without conversion.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        int ID { [System.Runtime.InteropServices.DispIdAttribute(3)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        get; }
        
        /// <summary>
        /// Add passes sClass to the server as an in-only BSTR and returns what the server creates
        /// as an IDispatch pointer wrapped in an RCW. The caller gets a plain object and must cast
        /// it or late-bind to use it. A failing HRESULT from the server surfaces as an exception.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(100)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object Add([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sClass);
        
        /// <summary>
        /// Class can only be read; it comes back as a BSTR converted to a managed string.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(101)]
        string Class { [System.Runtime.InteropServices.DispIdAttribute(101)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        get; }
        
        /// <summary>
        /// SubNodes and TotalSubNodes (DispIds 102 and 108) are separate read-only counts, and the
        /// server decides which nodes each one includes.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(102)]
        int SubNodes { [System.Runtime.InteropServices.DispIdAttribute(102)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        get; }
        
        /// <summary>
        /// RefCount is a read-only int property reached through its own slot and DispId.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(103)]
        int RefCount { [System.Runtime.InteropServices.DispIdAttribute(103)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        get; }
        
        /// <summary>
        /// State is a read-only int; the values it can take are listed by State_Choices rather than
        /// here.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(104)]
        int State { [System.Runtime.InteropServices.DispIdAttribute(104)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        get; }
        
        /// <summary>
        /// State_Choices is marshalled as a VARIANT (UnmanagedType.Struct on object), so the
        /// runtime type of the boxed value depends on what the server stores in it. Check its type
        /// before casting. PhysicalDevice_Choices and Test_Choices behave the same way.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(105)]
        object State_Choices { [System.Runtime.InteropServices.DispIdAttribute(105)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        get; }
        
        /// <summary>
        /// Calibrateable is reported as an int rather than a bool, so compare it to the server's
        /// value instead of treating it as a managed Boolean.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(106)]
        int Calibrateable { [System.Runtime.InteropServices.DispIdAttribute(106)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        get; }
        
        /// <summary>
        /// DoCalibration takes no arguments, and its slot sits directly after Calibrateable's
        /// getter. Slot order, not the member name, selects the server method.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(107)]
        void DoCalibration();
        
        /// <summary>
        /// DispId 0 makes this indexer the default member, so late-bound clients reach it without
        /// naming it, and C# uses it as folder[x]. vIndex is marshalled as a VARIANT, so any
        /// variant-compatible boxed value can be passed, and the server decides which kinds it
        /// accepts. The result comes back as an IDispatch object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        object this[[System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object vIndex] { [System.Runtime.InteropServices.DispIdAttribute(0)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        get; }
        
        /// <summary>
        /// TotalSubNodes sits after the indexer in slot order even though its DispId is 108.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(108)]
        int TotalSubNodes { [System.Runtime.InteropServices.DispIdAttribute(108)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        get; }
        
        /// <summary>
        /// PhysicalDevice is read and written as an IDispatch pointer. A value given to the setter
        /// is marshalled as IDispatch, so an object that cannot be exposed that way fails at the
        /// call.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(200)]
        object PhysicalDevice { [System.Runtime.InteropServices.DispIdAttribute(200)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        get; [System.Runtime.InteropServices.DispIdAttribute(200)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [param: System.Runtime.InteropServices.InAttribute()]
        [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        set; }
        
        /// <summary>
        /// PhysicalDevice_Choices returns a VARIANT, so check the boxed value's type before using
        /// it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(201)]
        object PhysicalDevice_Choices { [System.Runtime.InteropServices.DispIdAttribute(201)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        get; }
    }
    
    /// <summary>
    /// IFolder has its own IID and lists its members in full, since members inherited from
    /// ILogicalDevice add no vtable slots to a ComImport interface. IFolderFilters repeats this
    /// list member for member, so the two declarations are kept in step.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4176)))]
    [System.Runtime.InteropServices.GuidAttribute("76935B51-51E5-11D1-94D8-00A02479E7D5")]
    [System.Runtime.InteropServices.ComImport()]
    public interface IFolder : ILogicalDevice {
        
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        void Beep();
        
        /// <summary>
        /// Name here has the same BSTR marshalling in both directions as in IFolderFilters.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        string Name { [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        get; [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [param: System.Runtime.InteropServices.InAttribute()]
        [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        set; }
        
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        int ID { [System.Runtime.InteropServices.DispIdAttribute(3)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        get; }
        
        [System.Runtime.InteropServices.DispIdAttribute(100)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object Add([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sClass);
        
        [System.Runtime.InteropServices.DispIdAttribute(101)]
        string Class { [System.Runtime.InteropServices.DispIdAttribute(101)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        get; }
        
        /// <summary>
        /// SubNodes is read-only, and the server computes the count.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(102)]
        int SubNodes { [System.Runtime.InteropServices.DispIdAttribute(102)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        get; }
        
        [System.Runtime.InteropServices.DispIdAttribute(103)]
        int RefCount { [System.Runtime.InteropServices.DispIdAttribute(103)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        get; }
        
        [System.Runtime.InteropServices.DispIdAttribute(104)]
        int State { [System.Runtime.InteropServices.DispIdAttribute(104)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        get; }
        
        [System.Runtime.InteropServices.DispIdAttribute(105)]
        object State_Choices { [System.Runtime.InteropServices.DispIdAttribute(105)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        get; }
        
        [System.Runtime.InteropServices.DispIdAttribute(106)]
        int Calibrateable { [System.Runtime.InteropServices.DispIdAttribute(106)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        get; }
        
        [System.Runtime.InteropServices.DispIdAttribute(107)]
        void DoCalibration();
        
        /// <summary>
        /// This is the same default-member indexer as in IFolderFilters, with DispId 0, a VARIANT
        /// index and an IDispatch result.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        object this[[System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object vIndex] { [System.Runtime.InteropServices.DispIdAttribute(0)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        get; }
        
        [System.Runtime.InteropServices.DispIdAttribute(108)]
        int TotalSubNodes { [System.Runtime.InteropServices.DispIdAttribute(108)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        get; }
        
        /// <summary>
        /// PhysicalDevice uses the same IDispatch get and set pair as in IFolderFilters, at the
        /// same slot position.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(200)]
        object PhysicalDevice { [System.Runtime.InteropServices.DispIdAttribute(200)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        get; [System.Runtime.InteropServices.DispIdAttribute(200)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [param: System.Runtime.InteropServices.InAttribute()]
        [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        set; }
        
        [System.Runtime.InteropServices.DispIdAttribute(201)]
        object PhysicalDevice_Choices { [System.Runtime.InteropServices.DispIdAttribute(201)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        get; }
    }
    
    /// <summary>
    /// IFolderDevice derives from ILogicalDevice, not IFolder, so in managed code an IFolderDevice
    /// reference is not an IFolder. Casting between them makes the runtime QueryInterface the COM
    /// object for the other IID, which succeeds only if the object implements it. Its first members
    /// mirror IFolder's slot for slot, and three Test members follow at the end.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4176)))]
    [System.Runtime.InteropServices.GuidAttribute("0AFC8132-3991-11D1-94CF-00A02479E7D5")]
    [System.Runtime.InteropServices.ComImport()]
    public interface IFolderDevice : ILogicalDevice {
        
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        void Beep();
        
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        string Name { [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        get; [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [param: System.Runtime.InteropServices.InAttribute()]
        [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        set; }
        
        /// <summary>
        /// ID is read-only, as in the other two interfaces.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        int ID { [System.Runtime.InteropServices.DispIdAttribute(3)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        get; }
        
        [System.Runtime.InteropServices.DispIdAttribute(100)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object Add([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sClass);
        
        [System.Runtime.InteropServices.DispIdAttribute(101)]
        string Class { [System.Runtime.InteropServices.DispIdAttribute(101)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        get; }
        
        [System.Runtime.InteropServices.DispIdAttribute(102)]
        int SubNodes { [System.Runtime.InteropServices.DispIdAttribute(102)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        get; }
        
        [System.Runtime.InteropServices.DispIdAttribute(103)]
        int RefCount { [System.Runtime.InteropServices.DispIdAttribute(103)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        get; }
        
        [System.Runtime.InteropServices.DispIdAttribute(104)]
        int State { [System.Runtime.InteropServices.DispIdAttribute(104)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        get; }
        
        [System.Runtime.InteropServices.DispIdAttribute(105)]
        object State_Choices { [System.Runtime.InteropServices.DispIdAttribute(105)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        get; }
        
        [System.Runtime.InteropServices.DispIdAttribute(106)]
        int Calibrateable { [System.Runtime.InteropServices.DispIdAttribute(106)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        get; }
        
        [System.Runtime.InteropServices.DispIdAttribute(107)]
        void DoCalibration();
        
        /// <summary>
        /// The indexer again has DispId 0 and takes a VARIANT index.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        object this[[System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object vIndex] { [System.Runtime.InteropServices.DispIdAttribute(0)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        get; }
        
        [System.Runtime.InteropServices.DispIdAttribute(108)]
        int TotalSubNodes { [System.Runtime.InteropServices.DispIdAttribute(108)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        get; }
        
        [System.Runtime.InteropServices.DispIdAttribute(200)]
        object PhysicalDevice { [System.Runtime.InteropServices.DispIdAttribute(200)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        get; [System.Runtime.InteropServices.DispIdAttribute(200)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [param: System.Runtime.InteropServices.InAttribute()]
        [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        set; }
        
        [System.Runtime.InteropServices.DispIdAttribute(201)]
        object PhysicalDevice_Choices { [System.Runtime.InteropServices.DispIdAttribute(201)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        get; }
        
        /// <summary>
        /// Test is a read/write int sent as a 32-bit value, and the In on the setter's parameter
        /// marks it as passed into the server only.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(300)]
        int Test { [System.Runtime.InteropServices.DispIdAttribute(300)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        get; [System.Runtime.InteropServices.DispIdAttribute(300)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [param: System.Runtime.InteropServices.InAttribute()]
        set; }
        
        /// <summary>
        /// Test_Unit is a read-only string kept separate from Test, and nothing in these
        /// declarations adjusts the int value by it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(301)]
        string Test_Unit { [System.Runtime.InteropServices.DispIdAttribute(301)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        get; }
        
        /// <summary>
        /// Test_Choices comes back as a VARIANT like the other Choices members. As the last member
        /// it occupies the final vtable slot, so new members placed after it leave every existing
        /// slot unchanged.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(302)]
        object Test_Choices { [System.Runtime.InteropServices.DispIdAttribute(302)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(64)))]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        get; }
    }
}
