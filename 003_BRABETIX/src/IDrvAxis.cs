/*
 * Declares a COM interface that a .NET caller uses to drive an axis device object living in a COM
 * server, so nothing here runs managed logic and every call is forwarded to the COM object. The
 * first group of members, at dispatch IDs 0 to 108, is the same set declared in
 * IDrvCypressUSBController. That set covers naming, identity, child nodes, state and calibration.
 * The members from 300 upward carry the axis settings, mostly numeric values paired with read-only
 * unit strings or choice lists. Callers obtain an instance from the COM server and cast it to this
 * interface.
 */
namespace BRABETIX
{
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// FDual lets the object be called both through its vtable and through IDispatch by DispId, and
    /// FDispatchable marks it as automation-compatible. For a ComImport interface the runtime maps
    /// members to vtable slots in declaration order, so reordering, inserting or removing members
    /// shifts every later call onto the wrong native method. The Guid must match the interface ID
    /// the server answers to in QueryInterface, or the cast from the COM object fails.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("0D64D581-572B-11D4-81C7-00105AF36AA1")]
    [ComImport()]
    public interface IDrvAxis : IPhysicalDevice
    {
        /// <summary>
        /// Has no managed body: InternalCall combined with ComImport means the call goes straight
        /// to the COM object, and any failing HRESULT from it surfaces as a COMException.
        /// </summary>
        [DispId(1)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Beep();
        
        /// <summary>
        /// The name crosses the boundary as a BSTR in both directions. Reading it gives the
        /// server's current string, and writing replaces it on the server side rather than in any
        /// managed field.
        /// </summary>
        [DispId(2)]
        string Name
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(2)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            
            // In() marshals the value one way only, into the server; the caller's string is not
            // updated from anything the server does with it.
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(2)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        [DispId(3)]
        int ID
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(3)]
            get;
        }
        
        /// <summary>
        /// Passes the class name as a BSTR and receives the created node as a bare IDispatch, typed
        /// here only as object. A caller has to cast the result, or use late binding, to reach its
        /// members; this interface declares no typed child to cast to.
        /// </summary>
        [DispId(100)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        object Add([In()] [MarshalAs(UnmanagedType.BStr)] string sClass);
        
        [DispId(101)]
        string Class
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(101)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        [DispId(102)]
        int SubNodes
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(102)]
            get;
        }
        
        [DispId(103)]
        int RefCount
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(103)]
            get;
        }
        
        [DispId(104)]
        int State
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(104)]
            get;
        }
        
        /// <summary>
        /// Struct marshalling makes this getter return a VARIANT converted to object, so its
        /// runtime type depends on what the server puts in it. Callers should check the type before
        /// casting rather than assume an array or a scalar.
        /// </summary>
        [DispId(105)]
        object State_Choices
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(105)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        
        [DispId(106)]
        int Calibrateable
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(106)]
            get;
        }
        
        /// <summary>
        /// Unlike the surrounding members it is not marked FHidden, so type-library browsers list
        /// it. Whether it does anything for a given device is not visible here; Calibrateable is
        /// the matching read-only flag.
        /// </summary>
        [DispId(107)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DoCalibration();
        
        /// <summary>
        /// DispId 0 is DISPID_VALUE, the COM default member, so late-bound callers reach this
        /// indexer without naming it. The index is sent as a VARIANT, so an int or a string can be
        /// passed. The server decides which kinds it accepts, and an unsupported index comes back
        /// as a failed HRESULT.
        /// </summary>
        [DispId(0)]
        object this[[In()] [MarshalAs(UnmanagedType.Struct)] object vIndex] {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        
        [DispId(108)]
        int TotalSubNodes
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(108)]
            get;
        }
        
        /// <summary>
        /// Dispatch IDs from 300 upward are the axis-specific settings; the common device members
        /// stop at 108. Active, Type, Channel and ReverseJoystick are plain ints, each paired with
        /// a *_Choices VARIANT getter at the next ID.
        /// </summary>
        [DispId(300)]
        int Active
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(300)]
            get;
            
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(300)]
            [param: In()]
            set;
        }
        
        [DispId(301)]
        object Active_Choices
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(301)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        
        [DispId(302)]
        int Type
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(302)]
            get;
            
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(302)]
            [param: In()]
            set;
        }
        
        [DispId(303)]
        object Type_Choices
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(303)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        
        [DispId(304)]
        int PosDevMin
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(304)]
            get;
            
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(304)]
            [param: In()]
            set;
        }
        
        [DispId(305)]
        int PosDevMax
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(305)]
            get;
            
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(305)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// Speed, thread pitch, position accuracy, step size and motor current are doubles. Each
        /// has a read-only *_Unit BSTR at the following ID, so a value should be shown or compared
        /// together with the unit the server reports.
        /// </summary>
        [DispId(306)]
        double SpeedMin
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(306)]
            get;
            
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(306)]
            [param: In()]
            set;
        }
        
        [DispId(307)]
        string SpeedMin_Unit
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(307)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        [DispId(308)]
        double SpeedMax
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(308)]
            get;
            
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(308)]
            [param: In()]
            set;
        }
        
        [DispId(309)]
        string SpeedMax_Unit
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(309)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        [DispId(310)]
        double ThreadPitch
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(310)]
            get;
            
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(310)]
            [param: In()]
            set;
        }
        
        [DispId(311)]
        string ThreadPitch_Unit
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(311)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        [DispId(312)]
        double PositionAccuracy
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(312)]
            get;
            
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(312)]
            [param: In()]
            set;
        }
        
        [DispId(313)]
        string PositionAccuracy_Unit
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(313)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// StepSize has only a getter, so unlike the neighbouring doubles it cannot be assigned
        /// through this interface.
        /// </summary>
        [DispId(314)]
        double StepSize
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(314)]
            get;
        }
        
        [DispId(315)]
        string StepSize_Unit
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(315)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        [DispId(316)]
        int Channel
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(316)]
            get;
            
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(316)]
            [param: In()]
            set;
        }
        
        [DispId(317)]
        object Channel_Choices
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(317)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        
        [DispId(318)]
        int ReverseJoystick
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(318)]
            get;
            
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(318)]
            [param: In()]
            set;
        }
        
        [DispId(319)]
        object ReverseJoystick_Choices
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(319)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        
        /// <summary>
        /// Set through a one-way In() double like the other writable numeric settings; range
        /// checking, if any, happens in the server.
        /// </summary>
        [DispId(320)]
        double MaxMotorCurrent
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(320)]
            get;
            
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(320)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// Last member of the interface. New members can only be appended after it without breaking
        /// the vtable order described above.
        /// </summary>
        [DispId(321)]
        string MaxMotorCurrent_Unit
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(321)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }
}
