/*
 * Declares the managed view of a COM interface, so that .NET code can drive a controller object
 * through its runtime-callable wrapper. Casting a COM object to this type makes the runtime query
 * that object for the GUID below. After that, each member call goes through the object's vtable
 * slot, matched in the order the members are declared here. Late-bound IDispatch callers use the
 * DispIds instead, which fall in four ranges: 1–3, 100–108, 300–312 and 400–425. The managed side
 * holds no state: every get, set and call crosses to the COM object, and the result comes back
 * from there.
 */
namespace BRABETIX
{
    using System.Runtime.CompilerServices;
    using Microsoft.CSharp;
    using System;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// ComImport plus the Guid tells the runtime that this type describes an existing COM
    /// interface. A cast of a wrapped COM object to it triggers QueryInterface for this IID, and if
    /// the object refuses, the cast throws InvalidCastException. With no InterfaceType attribute,
    /// the interface is treated as dual. The runtime builds its vtable from the members declared in
    /// this body, in declaration order, and not from the listed base interface. Inserting, removing
    /// or reordering any member below therefore shifts every later slot and sends calls to the
    /// wrong native method.
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.GuidAttribute("655090E7-30EF-4D9D-9130-DD82A1C0436C")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4176)))]
    public interface IDrvQuasarControllerV1 : IDrvQuasarController
    {
        
        /// <summary>
        /// Takes nothing and returns nothing, so the only sign of failure is an exception.
        /// PreserveSig is absent, so a failing HRESULT from the object is turned into a managed
        /// exception instead of being returned. The TypeLibFunc flag on this and most other members
        /// is type-library metadata only and does not change how the call is marshaled.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
        void Beep();
        
        /// <summary>
        /// The getter and setter occupy two consecutive vtable slots, getter first, and both carry
        /// DispId 2. For late-bound calls, IDispatch tells them apart by the invoke flags (property
        /// get versus property put), not by the id.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        string Name
        {
            // The returned BSTR is converted into a new managed string, and the marshaler frees
            // the native BSTR, so the caller owns nothing to release.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            // The managed string is copied into a BSTR for the duration of the call, and a null
            // string goes across as a null BSTR. Because the value is In only, nothing is copied
            // back into the caller's string.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Only a getter is declared, so assigning ID from C# does not compile, and this interface
        /// has no vtable slot for setting it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        int ID
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            get;
        }
        
        /// <summary>
        /// Sends the class name as a BSTR and receives an IDispatch pointer, which the runtime
        /// wraps and hands back as object. The caller must cast it to a known interface or use late
        /// binding to reach its members. A null pointer from the object comes back as null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
        [System.Runtime.InteropServices.DispIdAttribute(100)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object Add([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.In()] string sClass);
        
        /// <summary>
        /// Read-only string, fetched fresh from the object on each access and never cached on the
        /// managed side.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(101)]
        string Class
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
            [System.Runtime.InteropServices.DispIdAttribute(101)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Each read is a separate cross-boundary call. Code that loops on this value should read
        /// it once into a local, unless it needs to see changes made during the loop.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(102)]
        int SubNodes
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
            [System.Runtime.InteropServices.DispIdAttribute(102)]
            get;
        }
        
        /// <summary>
        /// An ordinary property get that returns a 32-bit int. Reading it makes no AddRef or
        /// Release call of its own and does not affect the wrapper's lifetime.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(103)]
        int RefCount
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
            [System.Runtime.InteropServices.DispIdAttribute(103)]
            get;
        }
        
        /// <summary>
        /// Read-only 32-bit value. The set of values the object accepts is published separately
        /// through State_Choices.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(104)]
        int State
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(104)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
            get;
        }
        
        /// <summary>
        /// UnmanagedType.Struct on an object return means a VARIANT. The runtime unpacks it into
        /// whatever managed type the VARIANT holds (for example, a SAFEARRAY arrives as a managed
        /// array), so callers must test the runtime type before casting.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(105)]
        object State_Choices
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(105)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }
        
        /// <summary>
        /// Arrives as a plain 32-bit int, not a bool, so callers decide how to test it, for example
        /// by comparing against zero.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(106)]
        int Calibrateable
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(106)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
            get;
        }
        
        /// <summary>
        /// Takes no arguments and returns nothing. Any outcome shows up only as an exception from a
        /// failing HRESULT or in values read afterwards. Unlike its neighbours, it has no
        /// TypeLibFunc attribute, which changes metadata only, not the call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(107)]
        void DoCalibration();
        
        /// <summary>
        /// DispId 0 is the COM default member, so late-bound clients can index the object directly.
        /// The index is marshaled as a VARIANT, which means any VARIANT-convertible value (an int,
        /// a string and so on) can be passed. Which values the object accepts is decided on the
        /// native side.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        object this[[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.In()] object vIndex]
        {
            // The element comes back as an IDispatch pointer wrapped as object. A missing element
            // surfaces either as null or as an exception, depending on what the object returns.
            [System.Runtime.InteropServices.DispIdAttribute(0)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
            get;
        }
        
        /// <summary>
        /// A separate read from SubNodes with its own DispId. The two are independent calls, so
        /// reading both does not give a consistent snapshot if the object changes between them.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(108)]
        int TotalSubNodes
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
            [System.Runtime.InteropServices.DispIdAttribute(108)]
            get;
        }
        
        /// <summary>
        /// Read-write property whose value crosses as an IDispatch pointer in both directions, with
        /// the getter and setter in consecutive slots under DispId 300.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(300)]
        object Controller
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(300)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
            // The assigned object must be exposable as IDispatch, meaning a COM object or a
            // COM-visible managed object, or marshaling fails before the call. Assigning null
            // sends a null pointer.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
            [System.Runtime.InteropServices.DispIdAttribute(300)]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Returned as a VARIANT, the same as State_Choices, so its managed type must be checked
        /// before it is used.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(301)]
        object Controller_Choices
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(301)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }
        
        /// <summary>
        /// Read-write string. Each assignment is sent to the object immediately as a BSTR, with no
        /// local buffering.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(302)]
        string USBVendor
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
            [System.Runtime.InteropServices.DispIdAttribute(302)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            // In-only BSTR. A null string goes across as a null BSTR, and the caller's string is
            // never modified.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
            [System.Runtime.InteropServices.DispIdAttribute(302)]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Same marshaling as USBVendor under its own DispId 303, with the getter and setter in two
        /// consecutive vtable slots.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(303)]
        string USBProduct
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
            [System.Runtime.InteropServices.DispIdAttribute(303)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
            [System.Runtime.InteropServices.DispIdAttribute(303)]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Read-write 32-bit int. The managed side checks no range and no relation to PhaseDevMax:
        /// setting PhaseDevMin to 10 while PhaseDevMax is 5 passes straight through to the object
        /// unchanged.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(304)]
        int PhaseDevMin
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
            [System.Runtime.InteropServices.DispIdAttribute(304)]
            get;
            // The int is passed by value, so the In attribute only restates the default direction.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
            [System.Runtime.InteropServices.DispIdAttribute(304)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Upper partner of PhaseDevMin. Nothing here keeps the two ordered, so any check lies with
        /// the object's own handling of the call.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(305)]
        int PhaseDevMax
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
            [System.Runtime.InteropServices.DispIdAttribute(305)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
            [System.Runtime.InteropServices.DispIdAttribute(305)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Read-write 32-bit int, paired with SpeedDevMax. As with the phase pair, neither setter
        /// compares against the other.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(306)]
        int SpeedDevMin
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
            [System.Runtime.InteropServices.DispIdAttribute(306)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
            [System.Runtime.InteropServices.DispIdAttribute(306)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Upper partner of SpeedDevMin. The value crosses unchecked as a 32-bit int.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(307)]
        int SpeedDevMax
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
            [System.Runtime.InteropServices.DispIdAttribute(307)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
            [System.Runtime.InteropServices.DispIdAttribute(307)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Read-only BSTR, converted into a new managed string on each read.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(308)]
        string Revision
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
            [System.Runtime.InteropServices.DispIdAttribute(308)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Crosses as an 8-byte double (VT_R8) in both directions, so fractional values are kept
        /// exactly as a double holds them.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(309)]
        double InternalMagnification
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
            [System.Runtime.InteropServices.DispIdAttribute(309)]
            get;
            // Writes the double straight through. No rounding or range check takes place on the
            // managed side.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
            [System.Runtime.InteropServices.DispIdAttribute(309)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Read-write 32-bit int. The values the object offers are published through
        /// SystemType_Choices.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(310)]
        int SystemType
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
            [System.Runtime.InteropServices.DispIdAttribute(310)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
            [System.Runtime.InteropServices.DispIdAttribute(310)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// VARIANT result, like the other _Choices properties. Inspect its runtime type before
        /// casting.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(311)]
        object SystemType_Choices
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(311)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }
        
        /// <summary>
        /// Read-write BSTR, handled the same way as USBVendor and USBProduct.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(312)]
        string USBDevice
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
            [System.Runtime.InteropServices.DispIdAttribute(312)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
            [System.Runtime.InteropServices.DispIdAttribute(312)]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Read-only 32-bit int, one of three FPGA version getters that differ only in DispId (400,
        /// 401, 402) and vtable slot.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(400)]
        int FPGA0_Version
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
            [System.Runtime.InteropServices.DispIdAttribute(400)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(401)]
        int FPGA1_Version
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
            [System.Runtime.InteropServices.DispIdAttribute(401)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(402)]
        int FPGA2_Version
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
            [System.Runtime.InteropServices.DispIdAttribute(402)]
            get;
        }
        
        /// <summary>
        /// Read-write 32-bit int. It shares the 400 range with the sequencer calls below, but no
        /// ordering between this property and those calls is enforced on the managed side.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(403)]
        int Sequencer_State
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
            [System.Runtime.InteropServices.DispIdAttribute(403)]
            get;
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
            [System.Runtime.InteropServices.DispIdAttribute(403)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Five by-value arguments, marshaled in declaration order: three ints after a BSTR command
        /// string. A null cmd crosses as a null BSTR. The marshaler checks no ranges on line or the
        /// parameters.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
        [System.Runtime.InteropServices.DispIdAttribute(404)]
        void AssignSequencerLine(
                    int line, 
                    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string cmd, 
                    int par1, 
                    int par2, 
                    int par3);
        
        /// <summary>
        /// All five arguments are 32-bit ints passed by value, so nothing is copied back.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
        [System.Runtime.InteropServices.DispIdAttribute(405)]
        void AssignSequencerRamp(int chan, int x1, int x2, int y1, int y2);
        
        /// <summary>
        /// ppsa is marshaled as a SAFEARRAY of VT_RECORD laid out as UDT_FLASHDATASTRUCT_VARIABLE,
        /// so the managed array's element type must be that struct or marshaling throws. Size
        /// travels as a separate short that the marshaler never compares with the array length. The
        /// array is ref but In only, so the caller's reference is not updated on return. pVal is
        /// out, so its value before the call is ignored and it holds what the object wrote.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
        [System.Runtime.InteropServices.DispIdAttribute(406)]
        void WriteFlashDataBlock(
                    short ident, 
                    short Size, 
                    short ver, 
                    out int pVal, 
                    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.SafeArray, SafeArraySubType=System.Runtime.InteropServices.VarEnum.VT_RECORD, SafeArrayUserDefinedSubType=typeof(UDT_FLASHDATASTRUCT_VARIABLE))] [System.Runtime.InteropServices.In()] ref System.Array ppsa);
        
        /// <summary>
        /// Same layout as WriteFlashDataBlock, but ppsa is In and Out. After return, the caller's
        /// variable refers to an array rebuilt from the SAFEARRAY the object handed back, so code
        /// must read ppsa after the call and not a copy taken before it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
        [System.Runtime.InteropServices.DispIdAttribute(407)]
        void ReadFlashDataBlock(
                    short ident, 
                    short Size, 
                    short ver, 
                    out int pVal, 
                    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.SafeArray, SafeArraySubType=System.Runtime.InteropServices.VarEnum.VT_RECORD, SafeArrayUserDefinedSubType=typeof(UDT_FLASHDATASTRUCT_VARIABLE))] [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Array ppsa);
        
        /// <summary>
        /// ppsa has no MarshalAs, so it goes across as a SAFEARRAY whose element type the runtime
        /// derives from the managed array. bufferlength is a separate int that marshaling does not
        /// tie to the array size. pBytesTransfered is in and out, so its value is sent and then
        /// overwritten with whatever the object stores.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(408)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
        void SendCmd(
                    [System.Runtime.InteropServices.In()] int Request, 
                    [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Array ppsa, 
                    [System.Runtime.InteropServices.In()] int bufferlength, 
                    [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref int pBytesTransfered, 
                    [System.Runtime.InteropServices.In()] int Direction, 
                    [System.Runtime.InteropServices.In()] int Value, 
                    [System.Runtime.InteropServices.In()] int Index);
        
        /// <summary>
        /// Returns a short, the same type as the ver argument of the flash calls. Its result can
        /// therefore be passed straight into IsFlashDataAvailable, GetDataSizeOfFlashDataVersion or
        /// the flash block calls for the same ident.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
        [System.Runtime.InteropServices.DispIdAttribute(409)]
        short GetLatestFlashDataVersion([System.Runtime.InteropServices.In()] short ident);
        
        /// <summary>
        /// Takes the same ident and ver shorts as the flash block calls and returns a 32-bit int
        /// rather than a bool.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(410)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
        int IsFlashDataAvailable([System.Runtime.InteropServices.In()] short ident, [System.Runtime.InteropServices.In()] short ver);
        
        /// <summary>
        /// The returned short has the same type as the Size argument of ReadFlashDataBlock and
        /// WriteFlashDataBlock, so it can be passed on for the same ident and ver.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(411)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
        short GetDataSizeOfFlashDataVersion([System.Runtime.InteropServices.In()] short ident, [System.Runtime.InteropServices.In()] short ver);
        
        /// <summary>
        /// The stepper parameters struct is passed by value and marshaled by its declared layout.
        /// Changes the object makes to it are not seen by the caller.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
        [System.Runtime.InteropServices.DispIdAttribute(412)]
        void SetStepperParameters(
                    [System.Runtime.InteropServices.In()] short FunctionCode, 
                    [System.Runtime.InteropServices.In()] UDT_STEPPER_PARAMETER_VARIABLE stepperparams);
        
        /// <summary>
        /// The struct comes back as the call's return value and is copied into a new managed value.
        /// A failing HRESULT throws instead of returning a default struct.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
        [System.Runtime.InteropServices.DispIdAttribute(413)]
        UDT_STEPPER_PARAMETER_VARIABLE GetStepperParameters([System.Runtime.InteropServices.In()] short FunctionCode);
        
        /// <summary>
        /// Both arguments go by value: a 16-bit FunctionCode and a 32-bit position.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
        [System.Runtime.InteropServices.DispIdAttribute(414)]
        void SetStepperPosition([System.Runtime.InteropServices.In()] short FunctionCode, [System.Runtime.InteropServices.In()] int StepperPos);
        
        /// <summary>
        /// The position comes back as a 32-bit int, the same width used by SetStepperPosition.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
        [System.Runtime.InteropServices.DispIdAttribute(415)]
        int GetStepperPosition([System.Runtime.InteropServices.In()] short FunctionCode);
        
        /// <summary>
        /// StepperPage is a C# long, so it crosses as a 64-bit integer. Adress is a 16-bit short.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
        [System.Runtime.InteropServices.DispIdAttribute(416)]
        void WriteStepperPage([System.Runtime.InteropServices.In()] short FunctionCode, [System.Runtime.InteropServices.In()] short Adress, [System.Runtime.InteropServices.In()] long StepperPage);
        
        /// <summary>
        /// pStepperPage is out, so it receives the 64-bit value the object writes, and its prior
        /// value is ignored.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
        [System.Runtime.InteropServices.DispIdAttribute(417)]
        void ReadStepperPage([System.Runtime.InteropServices.In()] short FunctionCode, [System.Runtime.InteropServices.In()] short Adress, out long pStepperPage);
        
        /// <summary>
        /// Returns a 32-bit int rather than a bool. Code that polls it until it changes pays one
        /// cross-boundary call per read.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(418)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
        int IsStepperBusy([System.Runtime.InteropServices.In()] short FunctionCode);
        
        /// <summary>
        /// Returns a 64-bit integer, selected by the same kind of FunctionCode short as the other
        /// stepper calls.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
        [System.Runtime.InteropServices.DispIdAttribute(419)]
        long GetStepperSerial([System.Runtime.InteropServices.In()] short FunctionCode);
        
        /// <summary>
        /// Takes a 16-bit Device argument and returns a 64-bit integer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(420)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
        long GetBoardSerial([System.Runtime.InteropServices.In()] short Device);
        
        /// <summary>
        /// Writes one 64-bit value for the given Device and Address. Despite its parameter name,
        /// the call is keyed by Device rather than FunctionCode.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
        [System.Runtime.InteropServices.DispIdAttribute(421)]
        void WriteOneWirePage([System.Runtime.InteropServices.In()] short Device, [System.Runtime.InteropServices.In()] short Address, [System.Runtime.InteropServices.In()] long StepperPage);
        
        /// <summary>
        /// The out parameter is filled with the 64-bit value the object writes for that Device and
        /// Address.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
        [System.Runtime.InteropServices.DispIdAttribute(422)]
        void ReadOneWirePage([System.Runtime.InteropServices.In()] short Device, [System.Runtime.InteropServices.In()] short Address, out long pStepperPage);
        
        /// <summary>
        /// ppsa has no MarshalAs and goes across as a SAFEARRAY typed from the managed array. It is
        /// ref but In only, so the caller's array reference is unchanged on return. Size is a
        /// separate short that marshaling does not check against the array length.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
        [System.Runtime.InteropServices.DispIdAttribute(423)]
        void WriteOneWireMemory(
                    [System.Runtime.InteropServices.In()] short Device, 
                    [System.Runtime.InteropServices.In()] short Address, 
                    [System.Runtime.InteropServices.In()] short Size, 
                    [System.Runtime.InteropServices.In()] ref System.Array ppsa);
        
        /// <summary>
        /// Same shape as WriteOneWireMemory, except that ppsa is In and Out. After the call, the
        /// caller's variable refers to the array the object returned.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
        [System.Runtime.InteropServices.DispIdAttribute(424)]
        void ReadOneWireMemory(
                    [System.Runtime.InteropServices.In()] short Device, 
                    [System.Runtime.InteropServices.In()] short Address, 
                    [System.Runtime.InteropServices.In()] short Size, 
                    [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref System.Array ppsa);
        
        /// <summary>
        /// Returns a 64-bit integer. As the last declared member, it occupies the final vtable
        /// slot, so any new member must be added after it to keep earlier slots in place.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(((short)(0x40)))]
        [System.Runtime.InteropServices.DispIdAttribute(425)]
        long GetPicVersion();
    }
}
