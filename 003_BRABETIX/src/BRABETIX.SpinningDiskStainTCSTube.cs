/*
 * Declares COM interop interfaces through which managed code calls a native server's device-node
 * objects and its top-level instrument object. ISpinningDiskModule, IStain and ITube repeat one
 * node layout: Beep, Name, ID, child creation with Add, counters, state and calibration members, a
 * default indexer and a PhysicalDevice link. IStain adds five members at DispIds 300 to 304. ITCS
 * extends IModel and carries the parameter-setting load and save calls, hardware-configuration
 * calls, and getters that return further COM objects. No managed code implements any of these
 * interfaces, so every call crosses into the native object through the runtime's COM wrapper.
 * Warning 108, which the compiler raises when a member hides an inherited one without new, is
 * switched off for the namespace block, so the redeclared members compile without it.
 */
namespace BRABETIX
{
    #pragma warning disable 108
    
    /// <summary>
    /// The interop layer maps calls by slot position, not by name, because this interface is
    /// declared with ComImport. Members must keep the order of the COM type library. Inserting,
    /// removing or reordering a declaration shifts every later slot, so calls land on the wrong
    /// native method.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("9D495A2B-463E-4EDD-90E1-496F9A3798C4")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
    public interface ISpinningDiskModule : ILogicalDevice
    {
        
        /// <summary>
        /// A ComImport interface gets no vtable slots from its .NET base interfaces, so each member
        /// must be declared again here even though the interface derives from ILogicalDevice. With
        /// no InterfaceType attribute, the interface is treated as dual. Beep therefore takes slot
        /// 7, counting from zero, after the three IUnknown and four IDispatch methods.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Beep();
        
        /// <summary>
        /// Each accessor of this property has its own vtable slot, and both carry DispId 2.
        /// Late-bound callers use that DispId with a get or put flag, while early-bound calls go
        /// straight to the accessor's slot.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        string Name
        {
            // The member has no PreserveSig attribute. The native method returns an HRESULT and
            // hands back the BSTR through a hidden out parameter. The runtime turns a failing
            // HRESULT into an exception, typically COMException, and converts and frees the BSTR
            // only when the call succeeds.
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // On set, the marshaller allocates a BSTR copy of the managed string for the call and
            // frees it afterwards. A null string is sent as a null BSTR rather than an empty one.
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Only a getter is declared, so managed callers can read this value through early binding
        /// but have no slot to assign it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        int ID
        {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// The result is a runtime wrapper around an IDispatch pointer. Casting it to one of the
        /// node interfaces makes the runtime call QueryInterface for that interface's GUID. The
        /// cast throws InvalidCastException when the native object does not answer for that GUID.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(100)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object Add([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sClass);
        
        /// <summary>
        /// Getter only. Each read is a separate call that returns a freshly converted string, so
        /// nothing is shared between two reads.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(101)]
        string Class
        {
            [System.Runtime.InteropServices.DispIdAttribute(101)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Getter only. The count is fetched from the native object on every read; the wrapper
        /// keeps no copy, so the value can change between reads.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(102)]
        int SubNodes
        {
            [System.Runtime.InteropServices.DispIdAttribute(102)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Getter only. The value is a plain int property of the native node, read fresh on each
        /// call through DispId 103.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(103)]
        int RefCount
        {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(103)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// No setter is declared on this interface, so State can only be observed from managed
        /// code. Two reads in a row are two native calls and may return different values.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(104)]
        int State
        {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(104)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// UnmanagedType.Struct on an object return means a VARIANT, which the runtime converts by
        /// its type tag. For example, a SAFEARRAY arrives as a managed System.Array, VT_I4 arrives
        /// as a boxed int, and VT_EMPTY arrives as null. Callers should check the runtime type
        /// before casting.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(105)]
        object State_Choices
        {
            [System.Runtime.InteropServices.DispIdAttribute(105)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Returned as a 32-bit int, not a bool, and no setter is declared. A caller testing it
        /// should compare with zero rather than cast it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(106)]
        int Calibrateable
        {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(106)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Unlike the members around it, DoCalibration carries no FHidden flag, so type-library
        /// browsers list it. The flag changes only visibility in such tools, not how the call is
        /// bound or made.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(107)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void DoCalibration();
        
        /// <summary>
        /// DispId 0 is the IDispatch default member. Late-bound callers reach it by indexing the
        /// node directly.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        object this[[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object vIndex]
        {
            // The getter returns a child node as IDispatch, under the same casting rule as Add.
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// This is separate from SubNodes (DispId 102), so the two counts are read through
        /// different slots and need not be equal.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(108)]
        int TotalSubNodes
        {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(108)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Reading returns a runtime wrapper for the native pointer. The runtime reuses one wrapper
        /// per COM identity, so two reads compare equal by reference only when the server hands
        /// back the same object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(200)]
        object PhysicalDevice
        {
            [System.Runtime.InteropServices.DispIdAttribute(200)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The setter takes an IDispatch, so the assigned object must be COM-visible for the
            // call to marshal.
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(200)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            set;
        }
        
        /// <summary>
        /// This is returned as a VARIANT, under the same marshalling as State_Choices.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(201)]
        object PhysicalDevice_Choices
        {
            [System.Runtime.InteropServices.DispIdAttribute(201)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
    }

    /// <summary>
    /// This interface uses the same slot order rule as ISpinningDiskModule. Its shared node members
    /// come first in the same order, and the stain-specific members follow with DispIds from 300
    /// up.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("9EDF6101-09E5-11D2-973B-006008657DC4")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
    public interface IStain : ILogicalDevice
    {
        
        /// <summary>
        /// The DispIds here match ISpinningDiskModule one for one. A late-bound Invoke with DispId
        /// 1 therefore reaches Beep on either kind of node, while early-bound calls go through this
        /// interface's own GUID and slot layout.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Beep();
        
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        string Name
        {
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Getter only, with the same 32-bit int return as the other node interfaces.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        int ID
        {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// The IDispatch result must be cast before early-bound use. A cast to IStain succeeds only
        /// when the returned native object answers QueryInterface for IStain's GUID.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(100)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object Add([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sClass);
        
        [System.Runtime.InteropServices.DispIdAttribute(101)]
        string Class
        {
            [System.Runtime.InteropServices.DispIdAttribute(101)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(102)]
        int SubNodes
        {
            [System.Runtime.InteropServices.DispIdAttribute(102)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(103)]
        int RefCount
        {
            [System.Runtime.InteropServices.DispIdAttribute(103)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Read fresh on every call and not settable through this interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(104)]
        int State
        {
            [System.Runtime.InteropServices.DispIdAttribute(104)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// The conversion follows the VARIANT's type tag. A numeric VARIANT such as VT_I2 becomes a
        /// boxed short, not an int, so an unboxing cast to int would throw InvalidCastException.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(105)]
        object State_Choices
        {
            [System.Runtime.InteropServices.DispIdAttribute(105)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(106)]
        int Calibrateable
        {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(106)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(107)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void DoCalibration();
        
        /// <summary>
        /// vIndex is sent as a VARIANT built from its runtime type, so a boxed int goes out as
        /// VT_I4 and a string as VT_BSTR. Which VARIANT types the server accepts is decided on its
        /// side, and a rejection comes back as a failing HRESULT and so as an exception.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        object this[[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object vIndex]
        {
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(108)]
        int TotalSubNodes
        {
            [System.Runtime.InteropServices.DispIdAttribute(108)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// The setter's IDispatch argument is passed as an interface pointer. A null reference goes
        /// out as a null pointer, and the effect of that depends on the server.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(200)]
        object PhysicalDevice
        {
            [System.Runtime.InteropServices.DispIdAttribute(200)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(200)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            set;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(201)]
        object PhysicalDevice_Choices
        {
            [System.Runtime.InteropServices.DispIdAttribute(201)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// DispIds 300 to 304 belong to this interface only. They are declared after the shared
        /// members so the shared vtable slots keep their positions.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(300)]
        int SpectrumBegin
        {
            // SpectrumBegin, SpectrumEnd and SpectrumStepSize are three separate native calls with
            // no shared lock. Reading all three while the server changes them can combine values
            // from different moments.
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(300)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(301)]
        int SpectrumEnd
        {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(301)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(302)]
        int SpectrumStepSize
        {
            // The value comes back unchecked, so as far as this declaration goes it may be zero or
            // negative. A step count a caller derives, such as (SpectrumEnd - SpectrumBegin) /
            // SpectrumStepSize with 400, 700 and 10 giving 30, needs its own guard against zero.
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(302)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// This is an int, not a bool, to match the native signature. Changing its type changes the
        /// marshalled size and breaks the slot's calling contract.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(303)]
        int ReadOnly
        {
            // The getter returns the raw int, so values other than 0 and 1 pass through unchanged.
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(303)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The setter has no MarshalAs, so the int goes out by value as a plain 4-byte integer.
            // If the server answers with a failing HRESULT, the runtime raises it as an exception.
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(303)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// This is a VARIANT that pairs with ReadOnly in the same way that State_Choices pairs with
        /// State.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(304)]
        object ReadOnly_Choices
        {
            [System.Runtime.InteropServices.DispIdAttribute(304)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
    }
    
    /// <summary>
    /// This interface is not marked FHidden, unlike the device node interfaces. Its members run
    /// from DispId 107 up in the order declared here, and that order fixes the vtable slots.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("22036761-7A0A-11D2-BB7E-00104B43E7C1")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
    public interface ITCS : IModel
    {
        /// <summary>
        /// Initialize and DeInitialize are declared as a pair. Their slot order must stay as shown.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(107)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Initialize();
        
        /// <summary>
        /// DeInitialize is hidden from type-library browsers like Initialize, but it can still be
        /// called early-bound. Nothing in the interface enforces calling Initialize first or
        /// pairing the two calls.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(108)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void DeInitialize();
        
        /// <summary>
        /// The name goes out as a BSTR and UserGroup as the enum's underlying integer. Neither
        /// parameter carries [In], but by-value parameters marshal in only by default, so no value
        /// comes back through them.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(109)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void LoadInstrumentParameterSetting([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string InstrumentParameterSettingName, EUserGroup UserGroup);
        
        /// <summary>
        /// Beep sits at DispId 110 here but at DispId 1 on the node interfaces. DispIds are scoped
        /// to a single interface, so a late-bound Beep must use the number of the interface
        /// actually being invoked.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(110)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Beep();
        
        /// <summary>
        /// SaveInstrumentParameterSetting, SaveInstrumentParameterSettingAsFile and
        /// LoadInstrumentParameterSettingFromFile each take one BSTR. The declarations give that
        /// string no format, and the native side decides how to interpret it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(111)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SaveInstrumentParameterSetting([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string InstrumentParameterSettingName);
        
        [System.Runtime.InteropServices.DispIdAttribute(112)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SaveInstrumentParameterSettingAsFile([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string InstrumentParameterSettingName);
        
        [System.Runtime.InteropServices.DispIdAttribute(113)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void LoadInstrumentParameterSettingFromFile([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string InstrumentParameterSettingName);
        
        /// <summary>
        /// Both values are Out parameters. The caller supplies no input, and any value in the
        /// variables before the call is discarded.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(114)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetActualInstrumentParameterSettingName([System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string InstrumentParameterSettingName, out EUserGroup UserGroup);
        
        /// <summary>
        /// The returned BSTR is converted to a managed string and the native copy is freed by the
        /// marshaller. A null BSTR comes back as a null string rather than an empty one.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(115)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string GetActualInstrumentParameterSettingFile();
        
        /// <summary>
        /// Takes an int, not a bool, and this interface declares no matching getter. The value last
        /// passed cannot be read back through these members.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(128)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ShowHWTree(int newVal);
        
        /// <summary>
        /// DispIds jump from 115 to 128 and on to 130. Late-bound callers rely on these exact
        /// numbers, so they must not be renumbered to close the gaps.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(130)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SendCommand([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string XMLDescription);
        
        /// <summary>
        /// sMicName has no [In] attribute but, as a by-value string, it still marshals in only. The
        /// two string parameters share a type and are positional, so swapping them compiles without
        /// complaint.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(131)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void LoadHWConfig([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sConfigFileName, [System.Runtime.InteropServices.In()] int nFlags, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sMicName);
        
        /// <summary>
        /// pResonant and pMicArray are out-only, so any value held before the call is not sent.
        /// pMicArray arrives as a converted VARIANT; for example, a SAFEARRAY of BSTR becomes
        /// string[] and VT_EMPTY becomes null.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(132)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void CheckHWConfig([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sConfigFileName, [System.Runtime.InteropServices.Out()] out int pResonant, [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] out object pMicArray);
        
        /// <summary>
        /// Folder of the server program, ending in a path separator, so callers append relative
        /// names such as "..\Calibration Data" directly. The members from here on follow
        /// CheckHWConfig, so the slots above keep their places.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(133)]
        string Path
        {
            // Only a getter is declared, so the value cannot be changed through this interface,
            // and each read calls the server again.
            [System.Runtime.InteropServices.DispIdAttribute(133)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Nonzero shows the server's own window, zero hides it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(134)]
        int Visible
        {
            [System.Runtime.InteropServices.DispIdAttribute(134)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The setter sends the int exactly as given, so 1 and -1 reach the server as different
            // values even though both are nonzero.
            [System.Runtime.InteropServices.DispIdAttribute(134)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Text of the last error the server met; reading it also tells the caller that the server
        /// still answers.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(135)]
        string LastError
        {
            // Each read is a new native call, and a null BSTR result surfaces as null rather than
            // an empty string.
            [System.Runtime.InteropServices.DispIdAttribute(135)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// True when the server process was started on its own rather than by this client.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(136)]
        bool RunsStandalone
        {
            // Declared as bool with no MarshalAs, so COM interop marshals it as a VARIANT_BOOL.
            // VARIANT_BOOL uses -1 for true and 0 for false, and any nonzero value converts to
            // true. The other flags in this file are plain ints instead.
            [System.Runtime.InteropServices.DispIdAttribute(136)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// The node tree of the server: GetNode, RegisterNode and ChangeNodes.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(137)]
        ServerNodes ServerNodes
        {
            // UnmanagedType.Interface hands the pointer back typed as the declared return type
            // rather than as IDispatch. The caller can use the result directly without a further
            // cast.
            [System.Runtime.InteropServices.DispIdAttribute(137)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(138)]
        Scanner Scanner
        {
            // Scanner is marshalled the same way as ServerNodes. Repeated reads yield the same
            // runtime wrapper whenever the server returns the same COM identity.
            [System.Runtime.InteropServices.DispIdAttribute(138)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
    }
    
    /// <summary>
    /// This interface uses the same shared node layout and slot order as ISpinningDiskModule and
    /// IStain, with no members of its own.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("B0637824-3411-4E4E-BB9C-1116EF8D4579")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
    public interface ITube : ILogicalDevice
    {
        
        /// <summary>
        /// ITube's node members match ISpinningDiskModule slot for slot but sit behind a different
        /// GUID. Moving from one interface to the other on the same object still goes through
        /// QueryInterface and can fail, even though both declarations read the same.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Beep();
        
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        string Name
        {
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Getter only. As on the other node interfaces, the ID is a 32-bit int with no setter.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        int ID
        {
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// The same child-creation rule as ISpinningDiskModule.Add applies here: the class string
        /// selects the kind of node, and the result must be cast.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(100)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object Add([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sClass);
        
        [System.Runtime.InteropServices.DispIdAttribute(101)]
        string Class
        {
            [System.Runtime.InteropServices.DispIdAttribute(101)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// SubNodes and TotalSubNodes are separate calls, so a caller comparing them reads two
        /// values that the server may update between the calls.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(102)]
        int SubNodes
        {
            [System.Runtime.InteropServices.DispIdAttribute(102)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(103)]
        int RefCount
        {
            [System.Runtime.InteropServices.DispIdAttribute(103)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// State is read-only here and fetched from the native object on every access.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(104)]
        int State
        {
            [System.Runtime.InteropServices.DispIdAttribute(104)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(105)]
        object State_Choices
        {
            [System.Runtime.InteropServices.DispIdAttribute(105)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Returned as an int with no setter. Compare it with zero rather than relying on a
        /// particular nonzero value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(106)]
        int Calibrateable
        {
            [System.Runtime.InteropServices.DispIdAttribute(106)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Unlike most members here, DoCalibration is not hidden from type-library browsers. If the
        /// native method fails, the caller sees an exception rather than an HRESULT.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(107)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void DoCalibration();
        
        /// <summary>
        /// As the default member (DispId 0), this indexer is what late-bound access to the tube
        /// object resolves to.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        object this[[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object vIndex]
        {
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// TotalSubNodes is a getter only, at DispId 108, the same number it has on the other node
        /// interfaces.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(108)]
        int TotalSubNodes
        {
            [System.Runtime.InteropServices.DispIdAttribute(108)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// This pairs with PhysicalDevice_Choices (DispId 201) in the same way as on the other node
        /// interfaces.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(200)]
        object PhysicalDevice
        {
            [System.Runtime.InteropServices.DispIdAttribute(200)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The setter passes the object as an IDispatch pointer. A managed object handed in is
            // exposed through a COM callable wrapper, and null goes out as a null pointer.
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [System.Runtime.InteropServices.DispIdAttribute(200)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            set;
        }
        
        /// <summary>
        /// PhysicalDevice_Choices is a getter-only VARIANT property, converted by its type tag like
        /// the other _Choices members.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(201)]
        object PhysicalDevice_Choices
        {
            // An empty VARIANT comes back as null, so callers must check for null before treating
            // the result as an array.
            [System.Runtime.InteropServices.DispIdAttribute(201)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
    }
}
