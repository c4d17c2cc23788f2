/*
 * Declares two COM dual interfaces through which managed code calls a native MA4 controller driver
 * object and its device object, either early-bound through the vtable or late-bound through
 * IDispatch dispatch IDs. Both interfaces begin with the same block of general members: name, ID,
 * Add, class, sub-node counts, state, calibration, the indexer and the controller link. The
 * controller interface then adds hardware settings, firmware version readouts, sequencer
 * programming, flash data block transfer and a raw command channel. Nothing is stored on the
 * managed side; each call is marshaled to the COM object, with strings as BSTR, objects as
 * IDispatch and choice lists as VARIANT.
 */
namespace BRABETIX
{
    using System;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Dual interface for DrvMA4ControllerV1 Class.
    /// 
    /// GUID        : {3B59009B-D0D9-11D4-8FC5-00C04FA150DA}
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("3B59009B-D0D9-11D4-8FC5-00C04FA150DA")]
    [ComImport()]
    public interface IDrvMA4ControllerV1 : IDrvMA4Controller
    {
        
        // Methods:
        [DispId(1)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void Beep();
        
        /// <summary>
        /// Strings cross as BSTR in both directions, and the setter's In attribute sends the value
        /// only into the COM object. No member sets PreserveSig, so a failing HRESULT from this or
        /// any other call is raised as an exception rather than returned.
        /// </summary>
        [DispId(2)]
        string Name
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Declaration order fixes each member's vtable slot for early-bound calls, so members must
        /// not be reordered, inserted or removed unless the native interface changes the same way.
        /// Dispatch IDs govern only late-bound calls.
        /// </summary>
        [DispId(3)]
        int ID
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// The class name goes in as a BSTR, and the result comes back as a late-bound IDispatch
        /// object that the caller must cast to a specific interface or invoke by dispatch ID.
        /// </summary>
        [DispId(100)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In(), MarshalAs(UnmanagedType.BStr)] string sClass);
        
        [DispId(101)]
        string Class
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        [DispId(102)]
        int SubNodes
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        [DispId(103)]
        int RefCount
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        [DispId(104)]
        int State
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// Returned as a VARIANT (UnmanagedType.Struct on an object), so the runtime type of the
        /// managed value depends on what the COM object stores in it; check that type before
        /// casting.
        /// </summary>
        [DispId(105)]
        object State_Choices
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        
        [DispId(106)]
        int Calibrateable
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        [DispId(107)]
        void DoCalibration();
        
        /// <summary>
        /// Dispatch ID 0 makes this the default member, so late-bound callers reach it without
        /// naming it. The index travels as a VARIANT, so the C# argument may be of any type that
        /// converts to one, and the result is an IDispatch.
        /// </summary>
        [DispId(0)]
        object this[[In(), MarshalAs(UnmanagedType.Struct)] object vIndex]
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        
        [DispId(108)]
        int TotalSubNodes
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        [DispId(300)]
        object Controller
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.IDispatch)]
            set;
        }
        
        [DispId(301)]
        object Controller_Choices
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        
        [DispId(302)]
        string EthernetVendor
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        [DispId(303)]
        string EthernetProduct
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// The min and max values are independent settable properties, and this declaration does
        /// not check that min stays at or below max.
        /// </summary>
        [DispId(304)]
        int PhaseDevMin
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In()]
            set;
        }
        
        [DispId(305)]
        int PhaseDevMax
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In()]
            set;
        }
        
        [DispId(306)]
        int SpeedDevMin
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In()]
            set;
        }
        
        [DispId(307)]
        int SpeedDevMax
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In()]
            set;
        }
        
        [DispId(308)]
        string Revision
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// A plain double, passed directly as an 8-byte floating value with no MarshalAs
        /// conversion.
        /// </summary>
        [DispId(309)]
        double InternalMagnification
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// A settable int that has a companion SystemType_Choices VARIANT, the same
        /// property-plus-choices pairing used by State and Controller.
        /// </summary>
        [DispId(310)]
        int SystemType
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In()]
            set;
        }
        
        [DispId(311)]
        object SystemType_Choices
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        
        /// <summary>
        /// The three FPGA version properties are read-only ints; nothing here can set them.
        /// </summary>
        [DispId(400)]
        int FPGA0_Version
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        [DispId(401)]
        int FPGA1_Version
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        [DispId(402)]
        int FPGA2_Version
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        [DispId(403)]
        int Sequencer_State
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// All five arguments are passed by value, and cmd crosses as a BSTR. Nothing in this
        /// declaration bounds line or the par values.
        /// </summary>
        [DispId(404)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void AssignSequencerLine(int line, [MarshalAs(UnmanagedType.BStr)] string cmd, int par1, int par2, int par3);
        
        [DispId(405)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void AssignSequencerRamp(int chan, int x1, int x2, int y1, int y2);
        
        /// <summary>
        /// The array must hold UDT_FLASHDATASTRUCT_VARIABLE records, because it is marshaled as a
        /// SAFEARRAY of VT_RECORD typed by that struct. Because it is marked In only, changes the
        /// COM object makes to the array are not copied back, while pVal still returns through out.
        /// </summary>
        [DispId(406)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void WriteFlashDataBlock(short ident, short Size, short ver, out int pVal, [In(), MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_RECORD, SafeArrayUserDefinedSubType=typeof(UDT_FLASHDATASTRUCT_VARIABLE))] ref System.Array ppsa);
        
        /// <summary>
        /// Unlike the write call, the array is marked In and Out, so the SAFEARRAY that the COM
        /// object fills or replaces is marshaled back into the caller's ref variable.
        /// </summary>
        [DispId(407)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void ReadFlashDataBlock(short ident, short Size, short ver, out int pVal, [In(), Out(), MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_RECORD, SafeArrayUserDefinedSubType=typeof(UDT_FLASHDATASTRUCT_VARIABLE))] ref System.Array ppsa);
        
        /// <summary>
        /// Command goes in as a BSTR, and Response comes back as a BSTR that is converted to a new
        /// managed string through out.
        /// </summary>
        [DispId(408)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void SendCmd([In(), MarshalAs(UnmanagedType.BStr)] string Command, [MarshalAs(UnmanagedType.BStr)] out string Response);
        
        /// <summary>
        /// This call and the next two take the same short ident, and the next two also take ver,
        /// matching the ident and ver parameters of the flash block transfer calls.
        /// </summary>
        [DispId(409)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        short GetLatestFlashDataVersion([In()] short ident);
        
        /// <summary>
        /// The result is an int, not a bool, so compare it against the values the COM object
        /// defines rather than treating any nonzero value as a fixed constant.
        /// </summary>
        [DispId(410)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        int IsFlashDataAvailable([In()] short ident, [In()] short ver);
        
        [DispId(411)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        short GetDataSizeOfFlashDataVersion([In()] short ident, [In()] short ver);
        
        /// <summary>
        /// Unlike the other V1 members, its accessors carry no FHidden flag, so type library
        /// browsers list it. The flag does not change how the property is called.
        /// </summary>
        [DispId(412)]
        int ScanStartDelay
        {
            get;
            [param: In()]
            set;
        }
    }
    
    /// <summary>
    /// Dual interface for DrvMA4ControllerV1Device Class.
    /// 
    /// GUID        : {48B3F78C-D66E-11D4-8FC6-00C04FA150DA}
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("48B3F78C-D66E-11D4-8FC6-00C04FA150DA")]
    [ComImport()]
    public interface IDrvMA4ControllerV1Device : IDrvMA4ControllerDevice
    {
        
        // Methods:
        [DispId(1)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void Beep();
        
        /// <summary>
        /// These members repeat the dispatch IDs and order of the controller interface's first
        /// block. This interface ends after Controller_Choices, so the hardware, sequencer and
        /// flash members cannot be reached through it.
        /// </summary>
        [DispId(2)]
        string Name
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        [DispId(3)]
        int ID
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        [DispId(100)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In(), MarshalAs(UnmanagedType.BStr)] string sClass);
        
        [DispId(101)]
        string Class
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        [DispId(102)]
        int SubNodes
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        [DispId(103)]
        int RefCount
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        [DispId(104)]
        int State
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        [DispId(105)]
        object State_Choices
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        
        [DispId(106)]
        int Calibrateable
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        [DispId(107)]
        void DoCalibration();
        
        [DispId(0)]
        object this[[In(), MarshalAs(UnmanagedType.Struct)] object vIndex]
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        
        [DispId(108)]
        int TotalSubNodes
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }
        
        /// <summary>
        /// Both the getter and the setter marshal the value as IDispatch, so a value read here is a
        /// late-bound COM object.
        /// </summary>
        [DispId(300)]
        object Controller
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.IDispatch)]
            set;
        }
        
        /// <summary>
        /// Returned as a VARIANT, like the other choice properties; check its runtime type before
        /// use.
        /// </summary>
        [DispId(301)]
        object Controller_Choices
        {
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
    }
}
