/*
 * Declares COM interop views of three hidden, dual, dispatchable interfaces, so managed code can
 * call device objects either through the vtable or through IDispatch by DispId. Each interface
 * first declares the same common node members (DispIds 1 to 3, 100 to 108 and 0) and then adds its
 * own members numbered from 300. Code casts a COM object it got elsewhere to one of these types,
 * and the runtime marshals each value as the attributes say: strings as BSTR, object results as
 * IDispatch or VARIANT. Nothing here holds state, and every member call goes straight to the COM
 * object.
 */
namespace BRABETIX
{
    using System;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// The Guid is the interface ID that QueryInterface uses when a COM object is cast to this
    /// type. It must match the server's IID exactly, or the cast throws InvalidCastException.
    /// </summary>
    [ComImport()]
    [Guid("978DBF11-39CC-11D3-8734-00104B555804")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IDrvStageControllerSimulator : IPhysicalDevice
    {
        /// <summary>
        /// The common members are declared in full because a ComImport interface builds its vtable
        /// only from its own declarations. Their order sets the slot order, so moving, inserting or
        /// removing a member shifts every later slot and sends early-bound calls to the wrong
        /// method, even though DispId-based late binding would still work.
        /// </summary>
        [DispId(1)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void Beep();
        
        /// <summary>
        /// Name is read and written as a BSTR. The In attribute on the setter means the string only
        /// goes to the server and nothing is copied back.
        /// </summary>
        [DispId(2)]
        string Name
        {
            [DispId(2)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(2)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// ID is read-only through this interface because no setter is declared, so writing it
        /// fails at compile time rather than at the COM boundary.
        /// </summary>
        [DispId(3)]
        int ID
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [DispId(3)]
            get;
        }
        
        /// <summary>
        /// Add sends sClass as a BSTR and returns the result as an IDispatch pointer wrapped in
        /// object. Callers must cast it to a suitable interface or use late binding to reach its
        /// members.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(100)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In()] [MarshalAs(UnmanagedType.BStr)] string sClass);
        
        [DispId(101)]
        string Class
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [DispId(101)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        [DispId(102)]
        int SubNodes
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [DispId(102)]
            get;
        }
        
        [DispId(103)]
        int RefCount
        {
            [DispId(103)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        [DispId(104)]
        int State
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [DispId(104)]
            get;
        }
        
        /// <summary>
        /// State_Choices is marshaled as a VARIANT, so the managed type of the value depends on
        /// what the server stores in it. Check its runtime type before casting.
        /// </summary>
        [DispId(105)]
        object State_Choices
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [DispId(105)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        
        [DispId(106)]
        int Calibrateable
        {
            [DispId(106)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        [DispId(107)]
        void DoCalibration();
        
        /// <summary>
        /// DispId 0 makes this indexer the default member, so late-bound callers reach it through
        /// the object's default value. The index travels as a VARIANT, so any value convertible to
        /// a VARIANT can be passed, and the result comes back as IDispatch.
        /// </summary>
        [DispId(0)]
        object this[[In()] [MarshalAs(UnmanagedType.Struct)] object vIndex]
        {
            [DispId(0)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        
        /// <summary>
        /// TotalSubNodes and SubNodes are separate reads with different DispIds. Nothing in these
        /// declarations ties one to the other.
        /// </summary>
        [DispId(108)]
        int TotalSubNodes
        {
            [DispId(108)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// From here on the members are specific to this interface and must keep the DispIds and
        /// order the server's type library gives them.
        /// </summary>
        [DispId(300)]
        int ActiveAxes
        {
            [DispId(300)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// AutoWait, PosTimeout and Joystick each pair a read/write int with a read-only companion
        /// at the next DispId. Nothing here checks a written value against the matching _Choices
        /// value, so any such check happens in the server.
        /// </summary>
        [DispId(301)]
        int AutoWait
        {
            [DispId(301)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
            [DispId(301)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In()]
            set;
        }
        
        [DispId(302)]
        object AutoWait_Choices
        {
            [DispId(302)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        
        /// <summary>
        /// PosTimeout is a bare int, and its unit is reported separately as a string by
        /// PosTimeout_Unit. Read that property rather than assuming a scale.
        /// </summary>
        [DispId(303)]
        int PosTimeout
        {
            [DispId(303)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
            [DispId(303)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In()]
            set;
        }
        
        [DispId(304)]
        string PosTimeout_Unit
        {
            [DispId(304)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        [DispId(305)]
        int Joystick
        {
            [DispId(305)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
            [DispId(305)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// Joystick_Choices is the last slot of this interface. Members added after it take new
        /// vtable slots at the end, which leaves existing slots unchanged.
        /// </summary>
        [DispId(306)]
        object Joystick_Choices
        {
            [DispId(306)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
    }
    
    /// <summary>
    /// This interface has its own IID, so an object that supports one of these interfaces can be
    /// cast to another only if the server answers QueryInterface for that IID too.
    /// </summary>
    [ComImport()]
    [Guid("E9508391-5200-11D1-94D8-00A02479E7D5")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IDrvStateMachineBase : IPhysicalDevice
    {
        /// <summary>
        /// This common block matches the one in the interface above, DispId for DispId. Keep its
        /// order in step with this interface's own vtable and not with the other interfaces in this
        /// file.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(1)]
        void Beep();
        
        [DispId(2)]
        string Name
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [DispId(2)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [DispId(2)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        [DispId(3)]
        int ID
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [DispId(3)]
            get;
        }
        
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(100)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In()] [MarshalAs(UnmanagedType.BStr)] string sClass);
        
        [DispId(101)]
        string Class
        {
            [DispId(101)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        [DispId(102)]
        int SubNodes
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [DispId(102)]
            get;
        }
        
        [DispId(103)]
        int RefCount
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [DispId(103)]
            get;
        }
        
        [DispId(104)]
        int State
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [DispId(104)]
            get;
        }
        
        [DispId(105)]
        object State_Choices
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [DispId(105)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        
        [DispId(106)]
        int Calibrateable
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [DispId(106)]
            get;
        }
        
        [DispId(107)]
        void DoCalibration();
        
        [DispId(0)]
        object this[[In()] [MarshalAs(UnmanagedType.Struct)] object vIndex]
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        
        [DispId(108)]
        int TotalSubNodes
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [DispId(108)]
            get;
        }
        
        /// <summary>
        /// PIOInterface is marshaled as IDispatch in both directions. Any value assigned must be
        /// marshalable as IDispatch, or the setter call fails before it reaches the server.
        /// </summary>
        [DispId(300)]
        object PIOInterface
        {
            [DispId(300)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
            [DispId(300)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.IDispatch)]
            set;
        }
        
        /// <summary>
        /// PIOInterface_Choices comes back as a VARIANT. Inspect its runtime type before using any
        /// entry as a value for PIOInterface.
        /// </summary>
        [DispId(301)]
        object PIOInterface_Choices
        {
            [DispId(301)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        
        /// <summary>
        /// LockTimeout follows the same pattern as PosTimeout in the simulator interface: an int
        /// whose unit is read as a string from LockTimeout_Unit.
        /// </summary>
        [DispId(302)]
        int LockTimeout
        {
            [DispId(302)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [DispId(302)]
            [param: In()]
            set;
        }
        
        [DispId(303)]
        string LockTimeout_Unit
        {
            [DispId(303)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// SpeedDevMin and SpeedDevMax are independent read/write ints. Nothing here enforces Min
        /// at or below Max, so callers that set both should write values consistent with each
        /// other.
        /// </summary>
        [DispId(304)]
        int SpeedDevMin
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [DispId(304)]
            get;
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [DispId(304)]
            [param: In()]
            set;
        }
        
        [DispId(306)]
        int SpeedDevMax
        {
            [DispId(306)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
            [DispId(306)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Revision has no setter, so this interface exposes it as read-only. It is returned as a
        /// BSTR.
        /// </summary>
        [DispId(308)]
        string Revision
        {
            [DispId(308)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// PhaseDevMin and PhaseDevMax work like the speed pair: two separate ints with no ordering
        /// checked in these declarations.
        /// </summary>
        [DispId(309)]
        int PhaseDevMin
        {
            [DispId(309)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [DispId(309)]
            [param: In()]
            set;
        }
        
        [DispId(310)]
        int PhaseDevMax
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [DispId(310)]
            get;
            [DispId(310)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// InternalMagnification is the only double in this file and crosses the boundary as an
        /// 8-byte floating value. No unit property accompanies it.
        /// </summary>
        [DispId(315)]
        double InternalMagnification
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [DispId(315)]
            get;
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [DispId(315)]
            [param: In()]
            set;
        }
    }
    
    /// <summary>
    /// This third interface also has its own IID and repeats the common block before its own
    /// members, for the same vtable reasons as above.
    /// </summary>
    [ComImport()]
    [Guid("5DE48C21-B992-11D1-94FB-00A02479E7D5")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IDrvStateMachineDevice : IPhysicalDevice
    {
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(1)]
        void Beep();
        
        [DispId(2)]
        string Name
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [DispId(2)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [DispId(2)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        [DispId(3)]
        int ID
        {
            [DispId(3)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(100)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In()] [MarshalAs(UnmanagedType.BStr)] string sClass);
        
        [DispId(101)]
        string Class
        {
            [DispId(101)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        [DispId(102)]
        int SubNodes
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [DispId(102)]
            get;
        }
        
        [DispId(103)]
        int RefCount
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [DispId(103)]
            get;
        }
        
        [DispId(104)]
        int State
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [DispId(104)]
            get;
        }
        
        [DispId(105)]
        object State_Choices
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [DispId(105)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        
        [DispId(106)]
        int Calibrateable
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [DispId(106)]
            get;
        }
        
        [DispId(107)]
        void DoCalibration();
        
        /// <summary>
        /// The default indexer again uses DispId 0 with a VARIANT index and an IDispatch result,
        /// matching the other two interfaces.
        /// </summary>
        [DispId(0)]
        object this[[In()] [MarshalAs(UnmanagedType.Struct)] object vIndex]
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        
        [DispId(108)]
        int TotalSubNodes
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [DispId(108)]
            get;
        }
        
        /// <summary>
        /// StateMachine takes and returns an IDispatch-marshaled object. Writing it hands the
        /// server a reference to the assigned object rather than a copy of its data.
        /// </summary>
        [DispId(300)]
        object StateMachine
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [DispId(300)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [DispId(300)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.IDispatch)]
            set;
        }
        
        /// <summary>
        /// StateMachine_Choices is a read-only VARIANT at the next DispId. Check its runtime type
        /// before choosing a value to assign to StateMachine.
        /// </summary>
        [DispId(301)]
        object StateMachine_Choices
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [DispId(301)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
    }
}
