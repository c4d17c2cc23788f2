/*
 * Declares a COM-imported interface; the runtime marshals every call on it to an external COM
 * object, so no managed code runs behind any member. The members fall into three bands by dispatch
 * ID: generic node members at 1 to 3 and 100 to 108 (naming, creating and looking up child
 * objects, state, calibration), device settings at 300 to 307, and eight lettered blocks A to H.
 * Each block holds a laser-line number, two frequencies, two powers and a temperature. Each
 * property get or set is its own COM call, so reading several values costs several round trips.
 * Because PreserveSig is never set, a failure HRESULT from the object is raised as an exception.
 */
namespace BRABETIX
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Guid must match the interface ID the COM object accepts in QueryInterface, or casting a
    /// wrapper to this type throws InvalidCastException. TypeLibType(4176) is the TypeLibTypeFlags
    /// sum FDispatchable (0x1000), FDual (0x40) and FHidden (0x10). With no InterfaceType
    /// attribute, the runtime treats the interface as dual and calls through vtable slots in
    /// declaration order, starting right after IDispatch's. Base-interface members add no slots
    /// here, so reordering, inserting or removing any member or accessor shifts every later slot.
    /// </summary>
    [ComImport, Guid("393C551A-6311-4CED-91E9-1164CABA1847"), TypeLibType(4176)]
    public interface IDrvAOTFControllerCTI : IPhysicalDevice
    {
        /// <summary>
        /// Takes no arguments and returns nothing. TypeLibFunc(0x40) is TypeLibFuncFlags.FHidden,
        /// which hides the member in the type library listing but does not change how the call is
        /// made.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1), TypeLibFunc(0x40)]
        void Beep();
        /// <summary>
        /// A read-write string marshaled as a BSTR in both directions. The getter and setter are
        /// two separate vtable slots, taken in the order the accessors are written.
        /// </summary>
        [DispId(2)]
        string Name { [DispId(2), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(2), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// A read-only int with no setter, so it takes one slot; the value comes from the object on
        /// every read.
        /// </summary>
        [DispId(3)]
        int ID { [DispId(3), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        /// <summary>
        /// Sends sClass as a BSTR and wraps the returned IDispatch pointer as a plain object.
        /// Casting that object to a specific imported interface succeeds only if the object answers
        /// QueryInterface for it. Which sClass values are accepted, and what an unknown one does,
        /// is decided by the object; a failure arrives as a COMException.
        /// </summary>
        [DispId(100), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
        /// <summary>
        /// Class (101) follows Add (100), and the generic band runs contiguously up to 108 (0x6c).
        /// </summary>
        [DispId(0x65)]
        string Class { [TypeLibFunc(0x40), DispId(0x65), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// Both SubNodes (102) and TotalSubNodes (108) are read-only ints fetched from the object.
        /// This interface computes neither and does not relate one to the other.
        /// </summary>
        [DispId(0x66)]
        int SubNodes { [TypeLibFunc(0x40), DispId(0x66), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        /// <summary>
        /// Reading this is an ordinary property call at DispId 103, not an IUnknown AddRef or
        /// Release, so it neither raises nor lowers any count held on the wrapper.
        /// </summary>
        [DispId(0x67)]
        int RefCount { [DispId(0x67), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        /// <summary>
        /// State is a read-only int; State_Choices, next, is the only member here returned as a
        /// VARIANT rather than a fixed type.
        /// </summary>
        [DispId(0x68)]
        int State { [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x68)] get; }
        /// <summary>
        /// UnmanagedType.Struct marshals the result as a VARIANT, which is unwrapped to whatever
        /// managed type it holds; an array variant, for example, becomes a managed array. Check the
        /// runtime type before casting.
        /// </summary>
        [DispId(0x69)]
        object State_Choices { [TypeLibFunc(0x40), DispId(0x69), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        /// <summary>
        /// Declared as a 32-bit int, not bool, so the raw value passes through unchanged; nothing
        /// here maps it to true or false.
        /// </summary>
        [DispId(0x6a)]
        int Calibrateable { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40), DispId(0x6a)] get; }
        /// <summary>
        /// Unlike most members, this method carries no TypeLibFunc attribute, so it is not flagged
        /// hidden. It takes no arguments, and nothing in the interface checks Calibrateable before
        /// the call goes out.
        /// </summary>
        [DispId(0x6b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void DoCalibration();
        /// <summary>
        /// DispId 0 is DISPID_VALUE, the default member, so late-bound callers reach it without
        /// naming it. vIndex is sent as a VARIANT, so an int, a string or any other
        /// VARIANT-compatible value can be passed; the result is an IDispatch pointer wrapped as
        /// object. Accepted index types, valid ranges and the outcome of a bad index are up to the
        /// object, and a failing HRESULT becomes an exception.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [DispId(0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        /// <summary>
        /// TotalSubNodes (108) closes the generic band; the device-setting band begins at 300.
        /// </summary>
        [DispId(0x6c)]
        int TotalSubNodes { [DispId(0x6c), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        /// <summary>
        /// Device settings occupy 300 through 307 (0x133) contiguously; CrystalID is a read-write
        /// int.
        /// </summary>
        [DispId(300)]
        int CrystalID { [TypeLibFunc(0x40), DispId(300), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [TypeLibFunc(0x40), DispId(300), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }
        /// <summary>
        /// Read-only, and its getter has no TypeLibFunc flag, unlike its neighbours. The interface
        /// does not use it to bound anything, including the number of lettered blocks, which is
        /// fixed at eight by declaration.
        /// </summary>
        [DispId(0x12d)]
        int ChannelMax { [DispId(0x12d), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        /// <summary>
        /// FreqMin and FreqMax are doubles while PowerMin and PowerMax are ints, the same types as
        /// each block's Freq and Power members. Nothing in this interface keeps FreqMin below
        /// FreqMax or checks a block value against either.
        /// </summary>
        [DispId(0x12e)]
        double FreqMin { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40), DispId(0x12e)] get; [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x12e)] [param: In] set; }
        /// <summary>
        /// The setter passes the double by value; if the object rejects it, the rejection comes
        /// back as a COMException and is not clamped here.
        /// </summary>
        [DispId(0x12f)]
        double FreqMax { [DispId(0x12f), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x12f)] [param: In] set; }
        /// <summary>
        /// PowerMin (304) is a read-write int; like every setter here, assigning it is a
        /// synchronous COM call.
        /// </summary>
        [DispId(0x130)]
        int PowerMin { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40), DispId(0x130)] get; [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x130)] [param: In] set; }
        /// <summary>
        /// PowerMax (305); no ordering against PowerMin is kept on this side.
        /// </summary>
        [DispId(0x131)]
        int PowerMax { [TypeLibFunc(0x40), DispId(0x131), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40), DispId(0x131)] [param: In] set; }
        /// <summary>
        /// TempUpdateThreshold (306) is a read-write double; the interface does not tie it to any
        /// block's Temp member.
        /// </summary>
        [DispId(0x132)]
        double TempUpdateThreshold { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40), DispId(0x132)] get; [TypeLibFunc(0x40), DispId(0x132), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }
        /// <summary>
        /// TempSensorChannel (307) ends the device band. DispIds 308 to 319 are unused, and the
        /// lettered blocks start at 320.
        /// </summary>
        [DispId(0x133)]
        int TempSensorChannel { [TypeLibFunc(0x40), DispId(0x133), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x133), TypeLibFunc(0x40)] [param: In] set; }
        /// <summary>
        /// Block k (A = 0 through H = 7) has base 320 + 10·k. Laserline sits at the base, Freq1 at
        /// base+1, Freq2 at base+2, Power1 at base+3, Power2 at base+4 and Temp at base+5, leaving
        /// base+6 to base+9 unused. For block A that gives 320 to 325 (0x145).
        /// </summary>
        [DispId(320)]
        int LaserlineA { [TypeLibFunc(0x40), DispId(320), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(320), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }
        /// <summary>
        /// FreqA1 is 320 + 1 = 321 (0x141). In every block the two frequencies are doubles and the
        /// two powers are ints, all read-write.
        /// </summary>
        [DispId(0x141)]
        double FreqA1 { [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x141)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40), DispId(0x141)] [param: In] set; }
        [DispId(0x142)]
        double FreqA2 { [DispId(0x142), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(0x142), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }
        /// <summary>
        /// PowerA1 is 323 (0x143). Every block member has a getter and a setter, so each block
        /// takes 12 vtable slots, and a member added mid-block would move all 12 slots of every
        /// later block.
        /// </summary>
        [DispId(0x143)]
        int PowerA1 { [DispId(0x143), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40), DispId(0x143)] [param: In] set; }
        [DispId(0x144)]
        int PowerA2 { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40), DispId(0x144)] get; [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x144)] [param: In] set; }
        /// <summary>
        /// TempA is read-write like the rest of the block; setting it sends the value to the object
        /// with no check against the device settings.
        /// </summary>
        [DispId(0x145)]
        double TempA { [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x145)] get; [DispId(0x145), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] [param: In] set; }
        /// <summary>
        /// Block B has base 320 + 10·1 = 330, so TempB is 335 (0x14f).
        /// </summary>
        [DispId(330)]
        int LaserlineB { [TypeLibFunc(0x40), DispId(330), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(330)] [param: In] set; }
        [DispId(0x14b)]
        double FreqB1 { [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x14b)] get; [DispId(0x14b), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }
        [DispId(0x14c)]
        double FreqB2 { [DispId(0x14c), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] get; [TypeLibFunc(0x40), DispId(0x14c), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }
        [DispId(0x14d)]
        int PowerB1 { [TypeLibFunc(0x40), DispId(0x14d), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [TypeLibFunc(0x40), DispId(0x14d), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }
        [DispId(0x14e)]
        int PowerB2 { [DispId(0x14e), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [TypeLibFunc(0x40), DispId(0x14e), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }
        [DispId(0x14f)]
        double TempB { [TypeLibFunc(0x40), DispId(0x14f), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(0x14f), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }
        /// <summary>
        /// Block C has base 340, so FreqC2 is 342 (0x156) and PowerC1 is 343 (0x157).
        /// </summary>
        [DispId(340)]
        int LaserlineC { [TypeLibFunc(0x40), DispId(340), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(340), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] [param: In] set; }
        [DispId(0x155)]
        double FreqC1 { [DispId(0x155), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] get; [DispId(0x155), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] [param: In] set; }
        [DispId(0x156)]
        double FreqC2 { [DispId(0x156), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(0x156), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] [param: In] set; }
        [DispId(0x157)]
        int PowerC1 { [DispId(0x157), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [TypeLibFunc(0x40), DispId(0x157), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }
        [DispId(0x158)]
        int PowerC2 { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x158), TypeLibFunc(0x40)] get; [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x158)] [param: In] set; }
        [DispId(0x159)]
        double TempC { [TypeLibFunc(0x40), DispId(0x159), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x159)] [param: In] set; }
        /// <summary>
        /// Block D has base 320 + 10·3 = 350 (0x15e), so PowerD1 is 353 (0x161).
        /// </summary>
        [DispId(0x15e)]
        int LaserlineD { [TypeLibFunc(0x40), DispId(0x15e), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x15e), TypeLibFunc(0x40)] [param: In] set; }
        [DispId(0x15f)]
        double FreqD1 { [DispId(0x15f), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [TypeLibFunc(0x40), DispId(0x15f), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }
        [DispId(0x160)]
        double FreqD2 { [DispId(0x160), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] get; [TypeLibFunc(0x40), DispId(0x160), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }
        [DispId(0x161)]
        int PowerD1 { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40), DispId(0x161)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40), DispId(0x161)] [param: In] set; }
        [DispId(0x162)]
        int PowerD2 { [DispId(0x162), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] get; [DispId(0x162), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }
        [DispId(0x163)]
        double TempD { [DispId(0x163), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40), DispId(0x163)] [param: In] set; }
        /// <summary>
        /// Block E has base 360, so PowerE2 is 364 (0x16c) and TempE is 365 (0x16d).
        /// </summary>
        [DispId(360)]
        int LaserlineE { [DispId(360), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40), DispId(360)] [param: In] set; }
        [DispId(0x169)]
        double FreqE1 { [TypeLibFunc(0x40), DispId(0x169), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40), DispId(0x169)] [param: In] set; }
        [DispId(0x16a)]
        double FreqE2 { [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x16a)] get; [DispId(0x16a), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }
        [DispId(0x16b)]
        int PowerE1 { [DispId(0x16b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] get; [TypeLibFunc(0x40), DispId(0x16b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }
        [DispId(0x16c)]
        int PowerE2 { [TypeLibFunc(0x40), DispId(0x16c), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40), DispId(0x16c)] [param: In] set; }
        [DispId(0x16d)]
        double TempE { [TypeLibFunc(0x40), DispId(0x16d), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x16d)] [param: In] set; }
        /// <summary>
        /// Block F has base 370, so FreqF1 is 371 (0x173).
        /// </summary>
        [DispId(370)]
        int LaserlineF { [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(370)] get; [DispId(370), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }
        [DispId(0x173)]
        double FreqF1 { [DispId(0x173), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] get; [DispId(0x173), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }
        [DispId(0x174)]
        double FreqF2 { [TypeLibFunc(0x40), DispId(0x174), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(0x174), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }
        [DispId(0x175)]
        int PowerF1 { [TypeLibFunc(0x40), DispId(0x175), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(0x175), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] [param: In] set; }
        [DispId(0x176)]
        int PowerF2 { [TypeLibFunc(0x40), DispId(0x176), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(0x176), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] [param: In] set; }
        [DispId(0x177)]
        double TempF { [TypeLibFunc(0x40), DispId(0x177), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(0x177), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] [param: In] set; }
        /// <summary>
        /// Block G has base 380, so TempG is 385 (0x181).
        /// </summary>
        [DispId(380)]
        int LaserlineG { [TypeLibFunc(0x40), DispId(380), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(380)] [param: In] set; }
        [DispId(0x17d)]
        double FreqG1 { [DispId(0x17d), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] get; [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x17d)] [param: In] set; }
        [DispId(0x17e)]
        double FreqG2 { [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x17e)] get; [DispId(0x17e), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] [param: In] set; }
        [DispId(0x17f)]
        int PowerG1 { [DispId(0x17f), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] get; [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x17f)] [param: In] set; }
        [DispId(0x180)]
        int PowerG2 { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40), DispId(0x180)] get; [DispId(0x180), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }
        [DispId(0x181)]
        double TempG { [DispId(0x181), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x181), TypeLibFunc(0x40)] [param: In] set; }
        /// <summary>
        /// Block H, the last one, has base 390, so PowerH2 is 394 (0x18a) and TempH at 395 (0x18b)
        /// is the highest DispId declared.
        /// </summary>
        [DispId(390)]
        int LaserlineH { [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(390)] get; [DispId(390), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }
        [DispId(0x187)]
        double FreqH1 { [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x187)] get; [DispId(0x187), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }
        [DispId(0x188)]
        double FreqH2 { [DispId(0x188), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] get; [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x188)] [param: In] set; }
        [DispId(0x189)]
        int PowerH1 { [DispId(0x189), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] get; [DispId(0x189), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] [param: In] set; }
        [DispId(0x18a)]
        int PowerH2 { [DispId(0x18a), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x18a)] [param: In] set; }
        /// <summary>
        /// TempH's setter is the final vtable slot of the interface; any member appended after it
        /// takes slots beyond every existing one.
        /// </summary>
        [DispId(0x18b)]
        double TempH { [DispId(0x18b), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x18b)] [param: In] set; }
    }
}
