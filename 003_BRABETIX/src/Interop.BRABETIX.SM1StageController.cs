/*
 * Declares a managed description of a COM interface so that .NET code can drive an unmanaged
 * controller object through a runtime callable wrapper. No member has a body: every method and
 * accessor is marked InternalCall, so the runtime forwards each call to the COM object, and all
 * behaviour, validation and state live there. Dispatch ids fall into the ranges 1–3, 100–108,
 * 300–303 and 400–417. Several settable values sit beside a read-only companion that returns
 * either a choice list as a VARIANT or a unit as a string. The interface is a ComImport type with
 * no InterfaceType attribute, so it is treated as dual, and the order of declarations fixes the
 * vtable slots the runtime calls through.
 */
namespace BRABETIX
{
    /// <summary>
    /// ComImport means no managed class implements this interface. An instance is obtained by
    /// casting an existing COM object, and that cast succeeds only if the object answers
    /// QueryInterface for the Guid below. Changing the Guid, or reordering, adding or removing
    /// members, changes which native slot each call lands in.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("C30AD210-48CE-11D3-8746-00104B555804")]
    [System.Runtime.InteropServices.TypeLibType(((short)(4176)))]
    public interface IDrvSM1StageController : IDrvV24Device
    {
        
        /// <summary>
        /// Beep takes no arguments and returns nothing. Because PreserveSig is not set, a failing
        /// HRESULT from the object is turned into an exception rather than returned, and that holds
        /// for every member here.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1)]
        [System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Beep();
        
        /// <summary>
        /// Name carries dispatch id 2 on the property and on both accessors, so early-bound and
        /// late-bound callers reach the same member.
        /// </summary>
        [System.Runtime.InteropServices.DispId(2)]
        string Name
        {
            // The getter returns a BSTR, which the marshaler converts to a managed string and then
            // frees.
            [System.Runtime.InteropServices.DispId(2)]
            [System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            
            // The In attribute marks the setter's string as input only, so nothing is copied back
            // to the caller after the call.
            [System.Runtime.InteropServices.DispId(2)]
            [System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// ID exposes only a getter, so assigning it from managed code does not compile.
        /// </summary>
        [System.Runtime.InteropServices.DispId(3)]
        int ID
        {
            [System.Runtime.InteropServices.DispId(3)]
            [System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Add sends sClass as a BSTR and receives an IDispatch pointer, which arrives as a plain
        /// object. Callers must cast it to a known interface or use late binding, because the
        /// declared return type says nothing more about it.
        /// </summary>
        [System.Runtime.InteropServices.DispId(100)]
        [System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object Add([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sClass);
        
        /// <summary>
        /// Class is a read-only string marshaled as a BSTR, in the same way as the Name getter.
        /// </summary>
        [System.Runtime.InteropServices.DispId(101)]
        string Class
        {
            [System.Runtime.InteropServices.DispId(101)]
            [System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// SubNodes is a read-only int computed on the COM side. TotalSubNodes under dispatch id
        /// 108 is a separate member, and the two are not interchangeable.
        /// </summary>
        [System.Runtime.InteropServices.DispId(102)]
        int SubNodes
        {
            [System.Runtime.InteropServices.DispId(102)]
            [System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// RefCount is an int read from the COM object. It is not the count the runtime callable
        /// wrapper keeps, so Marshal.ReleaseComObject neither reads nor changes it.
        /// </summary>
        [System.Runtime.InteropServices.DispId(103)]
        int RefCount
        {
            [System.Runtime.InteropServices.DispId(103)]
            [System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// State is read-only here. Its companion State_Choices under id 105 returns a VARIANT
        /// rather than an int.
        /// </summary>
        [System.Runtime.InteropServices.DispId(104)]
        int State
        {
            [System.Runtime.InteropServices.DispId(104)]
            [System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// UnmanagedType.Struct on an object property means the value travels as a VARIANT. Its
        /// managed type depends on what the object stores, for example a SAFEARRAY becomes a
        /// managed array.
        /// </summary>
        [System.Runtime.InteropServices.DispId(105)]
        object State_Choices
        {
            [System.Runtime.InteropServices.DispId(105)]
            [System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }
        
        /// <summary>
        /// Calibrateable is declared as an int, not a bool, so callers test its numeric value
        /// instead of receiving true or false.
        /// </summary>
        [System.Runtime.InteropServices.DispId(106)]
        int Calibrateable
        {
            [System.Runtime.InteropServices.DispId(106)]
            [System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// DoCalibration is the one method in the 100 range without a TypeLibFunc attribute. Like
        /// every member, it returns only after the COM call completes and throws if the object
        /// reports failure.
        /// </summary>
        [System.Runtime.InteropServices.DispId(107)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void DoCalibration();
        
        /// <summary>
        /// Dispatch id 0 is the COM default member, so late-bound clients can apply an index
        /// directly to the object. The index is passed as a VARIANT, and the COM object decides
        /// which kinds of index value it accepts.
        /// </summary>
        [System.Runtime.InteropServices.DispId(0)]
        object this[[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object vIndex]
        {
            // The indexer is read-only and returns an IDispatch pointer as object, just as Add
            // does.
            [System.Runtime.InteropServices.DispId(0)]
            [System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// TotalSubNodes has its own dispatch id, 108, and is read-only like the other counts in
        /// the 100 range.
        /// </summary>
        [System.Runtime.InteropServices.DispId(108)]
        int TotalSubNodes
        {
            [System.Runtime.InteropServices.DispId(108)]
            [System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// ComPort is both read and written as an IDispatch pointer, so the value is a
        /// dispatch-capable object rather than a number or name.
        /// </summary>
        [System.Runtime.InteropServices.DispId(300)]
        object ComPort
        {
            [System.Runtime.InteropServices.DispId(300)]
            [System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            
            // The setter marshals the supplied object as IDispatch, so it must be something the
            // runtime can expose through IDispatch. Its In attribute keeps the reference from
            // being copied back.
            [System.Runtime.InteropServices.DispId(300)]
            [System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            set;
        }
        
        /// <summary>
        /// ComPort_Choices returns a VARIANT beside the settable ComPort, in the same way as
        /// State_Choices.
        /// </summary>
        [System.Runtime.InteropServices.DispId(301)]
        object ComPort_Choices
        {
            [System.Runtime.InteropServices.DispId(301)]
            [System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Timeout is an int that can be read and written. The unit it is measured in comes from
        /// TimeOut_Unit, not from this property.
        /// </summary>
        [System.Runtime.InteropServices.DispId(302)]
        int Timeout
        {
            [System.Runtime.InteropServices.DispId(302)]
            [System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            
            // Setting Timeout passes the int by value with In, so no new value flows back into the
            // caller's variable.
            [System.Runtime.InteropServices.DispId(302)]
            [System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// TimeOut_Unit is spelled with a capital O, unlike Timeout. Managed code must use this
        /// exact casing because C# member names are case-sensitive.
        /// </summary>
        [System.Runtime.InteropServices.DispId(303)]
        string TimeOut_Unit
        {
            [System.Runtime.InteropServices.DispId(303)]
            [System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// XPosMaxDev is the first of six int settings with ids 400 to 405, one maximum and one
        /// minimum each for X, Y and Z.
        /// </summary>
        [System.Runtime.InteropServices.DispId(400)]
        int XPosMaxDev
        {
            [System.Runtime.InteropServices.DispId(400)]
            [System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            
            // Like every setter here, this one hands the value to the COM object. Any range check
            // or rejection happens there and surfaces as an exception.
            [System.Runtime.InteropServices.DispId(400)]
            [System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// YPosMaxDev follows the same get/set pattern as XPosMaxDev, under id 401.
        /// </summary>
        [System.Runtime.InteropServices.DispId(401)]
        int YPosMaxDev
        {
            [System.Runtime.InteropServices.DispId(401)]
            [System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            
            [System.Runtime.InteropServices.DispId(401)]
            [System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// ZPosMaxDev, under id 402, completes the maximum group for the three axes.
        /// </summary>
        [System.Runtime.InteropServices.DispId(402)]
        int ZPosMaxDev
        {
            [System.Runtime.InteropServices.DispId(402)]
            [System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            
            [System.Runtime.InteropServices.DispId(402)]
            [System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// XPosMinDev begins the minimum group under id 403. Any check that a minimum stays below
        /// its maximum is left to the COM object.
        /// </summary>
        [System.Runtime.InteropServices.DispId(403)]
        int XPosMinDev
        {
            [System.Runtime.InteropServices.DispId(403)]
            [System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            
            [System.Runtime.InteropServices.DispId(403)]
            [System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// YPosMinDev, under id 404, mirrors XPosMinDev for the Y axis.
        /// </summary>
        [System.Runtime.InteropServices.DispId(404)]
        int YPosMinDev
        {
            [System.Runtime.InteropServices.DispId(404)]
            [System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            
            [System.Runtime.InteropServices.DispId(404)]
            [System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// ZPosMinDev, under id 405, is the last of the six deviation settings.
        /// </summary>
        [System.Runtime.InteropServices.DispId(405)]
        int ZPosMinDev
        {
            [System.Runtime.InteropServices.DispId(405)]
            [System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            
            [System.Runtime.InteropServices.DispId(405)]
            [System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// AutoWait is a settable int. Its permitted values can be read from AutoWait_Choices under
        /// id 407.
        /// </summary>
        [System.Runtime.InteropServices.DispId(406)]
        int AutoWait
        {
            [System.Runtime.InteropServices.DispId(406)]
            [System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            
            [System.Runtime.InteropServices.DispId(406)]
            [System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// AutoWait_Choices is read-only and comes back as a VARIANT, like the other choice lists.
        /// </summary>
        [System.Runtime.InteropServices.DispId(407)]
        object AutoWait_Choices
        {
            [System.Runtime.InteropServices.DispId(407)]
            [System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// MotorTimeOut is a settable int distinct from Timeout under id 302. Its unit string comes
        /// from MotorTimeOut_Unit.
        /// </summary>
        [System.Runtime.InteropServices.DispId(408)]
        int MotorTimeOut
        {
            [System.Runtime.InteropServices.DispId(408)]
            [System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            
            [System.Runtime.InteropServices.DispId(408)]
            [System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// MotorTimeOut_Unit is read-only, so the unit cannot be changed from managed code; only
        /// the numeric value can.
        /// </summary>
        [System.Runtime.InteropServices.DispId(409)]
        string MotorTimeOut_Unit
        {
            [System.Runtime.InteropServices.DispId(409)]
            [System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// MotorPosAccuracy is a double, unlike the int settings above, so fractional values reach
        /// the COM object unchanged.
        /// </summary>
        [System.Runtime.InteropServices.DispId(410)]
        double MotorPosAccuracy
        {
            [System.Runtime.InteropServices.DispId(410)]
            [System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            
            [System.Runtime.InteropServices.DispId(410)]
            [System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// MotorPosAccuracy_Unit names the unit for MotorPosAccuracy and is returned as a BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispId(411)]
        string MotorPosAccuracy_Unit
        {
            [System.Runtime.InteropServices.DispId(411)]
            [System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// XMotorThreadPitch is a settable double, one of three per-axis values under ids 412, 414
        /// and 416, each followed by its own unit string.
        /// </summary>
        [System.Runtime.InteropServices.DispId(412)]
        double XMotorThreadPitch
        {
            [System.Runtime.InteropServices.DispId(412)]
            [System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            
            [System.Runtime.InteropServices.DispId(412)]
            [System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// XMotorThreadPitch_Unit is read-only and uses the odd id 413, right after its value's id
        /// 412.
        /// </summary>
        [System.Runtime.InteropServices.DispId(413)]
        string XMotorThreadPitch_Unit
        {
            [System.Runtime.InteropServices.DispId(413)]
            [System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// YMotorThreadPitch repeats the X pattern for the Y axis under id 414.
        /// </summary>
        [System.Runtime.InteropServices.DispId(414)]
        double YMotorThreadPitch
        {
            [System.Runtime.InteropServices.DispId(414)]
            [System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            
            [System.Runtime.InteropServices.DispId(414)]
            [System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// YMotorThreadPitch_Unit under id 415 is the unit string for the Y pitch.
        /// </summary>
        [System.Runtime.InteropServices.DispId(415)]
        string YMotorThreadPitch_Unit
        {
            [System.Runtime.InteropServices.DispId(415)]
            [System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// ZMotorThreadPitch under id 416 is the last settable value declared. Adding members after
        /// it keeps existing slots in place, but inserting members before it moves them.
        /// </summary>
        [System.Runtime.InteropServices.DispId(416)]
        double ZMotorThreadPitch
        {
            [System.Runtime.InteropServices.DispId(416)]
            [System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            
            [System.Runtime.InteropServices.DispId(416)]
            [System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// ZMotorThreadPitch_Unit under id 417 closes the interface, and it holds the last vtable
        /// slot the runtime calls through.
        /// </summary>
        [System.Runtime.InteropServices.DispId(417)]
        string ZMotorThreadPitch_Unit
        {
            [System.Runtime.InteropServices.DispId(417)]
            [System.Runtime.InteropServices.TypeLibFunc(((short)(64)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
    }
}
