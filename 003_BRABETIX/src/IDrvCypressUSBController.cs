/*
 * Declares a COM interface through which .NET code reaches a USB controller device object in a COM
 * server; every member is forwarded to that object and has no managed body. It starts with the
 * same common device members as IDrvAxis at dispatch IDs 0 to 108. From 300 upward come controller
 * settings: a host name, a transfer timeout with its unit, and log file path, name, on/off state
 * and size limit.
 */
namespace BRABETIX
{
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Same dual, dispatchable ComImport layout as IDrvAxis but with its own interface Guid. The
    /// cast from the COM object succeeds only if the server implements that ID, and member order
    /// must stay fixed to keep the vtable slots aligned.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("9B18E6C9-7C7A-43D0-959D-00676A2CD540")]
    [ComImport()]
    public interface IDrvCypressUSBController : IPhysicalDevice
    {
        [DispId(1)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Beep();
        
        [DispId(2)]
        string Name
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(2)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            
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
        /// Returns the created node as an untyped IDispatch, so callers must cast or late-bind to
        /// use it.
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
        /// Not marked FHidden, unlike its neighbours; Calibrateable is the read-only companion
        /// value.
        /// </summary>
        [DispId(107)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DoCalibration();
        
        /// <summary>
        /// Default member via DISPID_VALUE, taking a VARIANT index and returning IDispatch. Invalid
        /// indexes are rejected by the server as a failed HRESULT.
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
        /// First controller-specific member. The host name is a BSTR in both directions, and
        /// writing it only passes the string to the server; nothing here checks or resolves it.
        /// </summary>
        [DispId(300)]
        string HostName
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(300)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(300)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// An int whose unit is not fixed by this interface. TransferTimeout_Unit, at the next
        /// dispatch ID, reports the unit as a string and is the only source for how the number is
        /// meant.
        /// </summary>
        [DispId(301)]
        int TransferTimeout
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(301)]
            get;
            
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(301)]
            [param: In()]
            set;
        }
        
        [DispId(302)]
        string TransferTimeout_Unit
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(302)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// The log location is split into a relative path and a separate file name, each a
        /// read-write BSTR. Combining them and resolving the path happens in the server.
        /// </summary>
        [DispId(303)]
        string LogFilePathRelative
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(303)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(303)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        [DispId(304)]
        string LogFileName
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(304)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(304)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Logging is an int rather than a bool. Logging_Choices returns a VARIANT whose contents
        /// come from the server, so it is the place to learn the values the server offers.
        /// </summary>
        [DispId(305)]
        int Logging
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
        
        [DispId(306)]
        object Logging_Choices
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(306)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        
        /// <summary>
        /// The limit is an int with its unit exposed as a read-only string at DispId 308. This is
        /// the last member, so any later additions go after it to keep existing slots unchanged.
        /// </summary>
        [DispId(307)]
        int LogFileLimit
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(307)]
            get;
            
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(307)]
            [param: In()]
            set;
        }
        
        [DispId(308)]
        string LogFileLimit_Unit
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(308)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }
}
