/*
 * Declares a managed view of a COM interface so that .NET code can call a galvo driver object that
 * lives outside the runtime. The runtime matches the GUID to an interface identifier. Because no
 * interface type is given, it treats the interface as dual: early-bound calls go through vtable
 * slots in the order the members are declared here, and late-bound callers use the dispatch ids.
 * Each property accessor takes its own slot, getter before setter where both exist. Members have
 * no bodies; the runtime supplies stubs that marshal arguments and forward each call to the COM
 * object.
 */
namespace BRABETIX
{
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Casting a runtime-callable wrapper to this interface makes the runtime call QueryInterface
    /// with this GUID. If the COM object does not support that identifier, the cast throws
    /// InvalidCastException.
    /// </summary>
    [TypeLibType(((System.Int16)(4176)))]
    [Guid("E109C531-02EE-11D3-A17B-00A024A6E246")]
    [ComImport()]
    public interface IDrvMR2Galvo : IDrvMR2ControllerV1Device
    {
        /// <summary>
        /// Slots after the IDispatch methods start with this member, because for a COM-imported
        /// interface the runtime does not lay the base interface's members out ahead of it.
        /// Inserting, removing or reordering any member below shifts every later slot, so
        /// early-bound calls would reach the wrong native method.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        [TypeLibFunc(((System.Int16)(64)))]
        void Beep();
        
        /// <summary>
        /// Name crosses as a BSTR in both directions. The setter's In attribute means the string
        /// only travels into the COM object, so nothing the native side does to it is copied back.
        /// </summary>
        [DispId(2)]
        string Name
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(((System.Int16)(64)))]
            [DispId(2)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(2)]
            [TypeLibFunc(((System.Int16)(64)))]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// ID declares only a getter, so it takes a single slot and assigning to it from managed
        /// code does not compile.
        /// </summary>
        [DispId(3)]
        int ID
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(((System.Int16)(64)))]
            [DispId(3)]
            get;
        }
        
        /// <summary>
        /// Add sends the class string as a BSTR and returns whatever IDispatch pointer the object
        /// hands back, wrapped as a runtime object. Callers must cast it to a specific interface or
        /// use late binding to reach its members.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(100)]
        [TypeLibFunc(((System.Int16)(64)))]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In()][MarshalAs(UnmanagedType.BStr)] string sClass);
        
        [DispId(101)]
        string Class
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(101)]
            [TypeLibFunc(((System.Int16)(64)))]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        [DispId(102)]
        int SubNodes
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(102)]
            [TypeLibFunc(((System.Int16)(64)))]
            get;
        }
        
        [DispId(103)]
        int RefCount
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(((System.Int16)(64)))]
            [DispId(103)]
            get;
        }
        
        [DispId(104)]
        int State
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(104)]
            [TypeLibFunc(((System.Int16)(64)))]
            get;
        }
        
        /// <summary>
        /// State_Choices and the other _Choices properties return a VARIANT unpacked into a managed
        /// object. Its runtime type depends on what the COM side stores, so callers should check
        /// the type before casting.
        /// </summary>
        [DispId(105)]
        object State_Choices
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(((System.Int16)(64)))]
            [DispId(105)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        
        [DispId(106)]
        int Calibrateable
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(((System.Int16)(64)))]
            [DispId(106)]
            get;
        }
        
        /// <summary>
        /// DoCalibration carries no TypeLibFunc attribute, unlike its neighbours. That only affects
        /// type-library metadata, not how the call is dispatched or marshalled.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(107)]
        void DoCalibration();
        
        /// <summary>
        /// Dispatch id 0 makes this indexer the default member, so late-bound callers that index
        /// the object without naming a member reach it. The index travels as a VARIANT; which
        /// values are accepted is decided by the COM object.
        /// </summary>
        [DispId(0)]
        object this[[In()][MarshalAs(UnmanagedType.Struct)] object vIndex]
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            [TypeLibFunc(((System.Int16)(64)))]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        
        [DispId(108)]
        int TotalSubNodes
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(108)]
            [TypeLibFunc(((System.Int16)(64)))]
            get;
        }
        
        /// <summary>
        /// Controller is exchanged as an IDispatch pointer in both directions. The getter hands
        /// back an untyped wrapper, and a managed object assigned through the setter is exposed to
        /// the native side through IDispatch.
        /// </summary>
        [DispId(300)]
        object Controller
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(((System.Int16)(64)))]
            [DispId(300)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(((System.Int16)(64)))]
            [DispId(300)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.IDispatch)]
            set;
        }

        [DispId(301)]
        object Controller_Choices
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(((System.Int16)(64)))]
            [DispId(301)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        
        /// <summary>
        /// Type is a 32-bit integer copied by value both ways with no further marshalling. Its
        /// matching Type_Choices property returns a VARIANT.
        /// </summary>
        [DispId(500)]
        int Type
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(500)]
            [TypeLibFunc(((System.Int16)(64)))]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(((System.Int16)(64)))]
            [DispId(500)]
            [param: In()]
            set;
        }
        
        [DispId(501)]
        object Type_Choices
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(501)]
            [TypeLibFunc(((System.Int16)(64)))]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        
        /// <summary>
        /// Each int Dev bound and each double Min or Max bound below has its own slot and dispatch
        /// id. Nothing in this interface ties a Dev value to its double counterpart, so any
        /// relation between them is kept, if at all, by the COM object.
        /// </summary>
        [DispId(502)]
        int GainDevMin
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(((System.Int16)(64)))]
            [DispId(502)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(502)]
            [TypeLibFunc(((System.Int16)(64)))]
            [param: In()]
            set;
        }
        
        [DispId(503)]
        int GainDevMax
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(503)]
            [TypeLibFunc(((System.Int16)(64)))]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(((System.Int16)(64)))]
            [DispId(503)]
            [param: In()]
            set;
        }
        
        [DispId(504)]
        double GainMin
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(504)]
            [TypeLibFunc(((System.Int16)(64)))]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(504)]
            [TypeLibFunc(((System.Int16)(64)))]
            [param: In()]
            set;
        }
        
        [DispId(505)]
        double GainMax
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(((System.Int16)(64)))]
            [DispId(505)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(505)]
            [TypeLibFunc(((System.Int16)(64)))]
            [param: In()]
            set;
        }
        
        [DispId(506)]
        double OffsetMin
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(506)]
            [TypeLibFunc(((System.Int16)(64)))]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(((System.Int16)(64)))]
            [DispId(506)]
            [param: In()]
            set;
        }
        
        [DispId(507)]
        double OffsetMax
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(507)]
            [TypeLibFunc(((System.Int16)(64)))]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(507)]
            [TypeLibFunc(((System.Int16)(64)))]
            [param: In()]
            set;
        }
        
        [DispId(508)]
        int OffsetDevMin
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(508)]
            [TypeLibFunc(((System.Int16)(64)))]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(508)]
            [TypeLibFunc(((System.Int16)(64)))]
            [param: In()]
            set;
        }
        
        [DispId(509)]
        int OffsetDevMax
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(509)]
            [TypeLibFunc(((System.Int16)(64)))]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(((System.Int16)(64)))]
            [DispId(509)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// Dispatch ids jump from 509 to 512 here and later to 516. Late binding matches ids by
        /// value, and early binding uses slot position, so these gaps change neither binding path.
        /// </summary>
        [DispId(512)]
        int PositionDevMin
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(((System.Int16)(64)))]
            [DispId(512)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(512)]
            [TypeLibFunc(((System.Int16)(64)))]
            [param: In()]
            set;
        }
        
        [DispId(513)]
        int PositionDevMax
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(513)]
            [TypeLibFunc(((System.Int16)(64)))]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(((System.Int16)(64)))]
            [DispId(513)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// The _Unit properties are read-only BSTR returns. The marshaller copies each returned
        /// BSTR into a managed string and then frees the native copy, so callers hold no native
        /// memory.
        /// </summary>
        [DispId(516)]
        string OffsetMin_Unit
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(516)]
            [TypeLibFunc(((System.Int16)(64)))]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        [DispId(517)]
        string OffsetMax_Unit
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(((System.Int16)(64)))]
            [DispId(517)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// DampingDelay can be set from managed code, while its unit string, declared next, can
        /// only be read.
        /// </summary>
        [DispId(518)]
        int DampingDelay
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(518)]
            [TypeLibFunc(((System.Int16)(64)))]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(518)]
            [TypeLibFunc(((System.Int16)(64)))]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// As the last declared member this getter occupies the final slot. Any member appended
        /// after it keeps the earlier slots intact, but it must still match the COM object's actual
        /// vtable layout.
        /// </summary>
        [DispId(519)]
        string DampingDelay_Unit
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(((System.Int16)(64)))]
            [DispId(519)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }
}
