/*
 * Declares the managed view of a dual COM interface for a controller device that extends
 * IDrvV24Device; the runtime implements every accessor and method by forwarding the call to the
 * underlying COM object, so no managed logic runs here. Members fall into DispId ranges: 1–3 and
 * 100–108 cover identity and the node tree (Add, the default indexer, sub-node counts), 300–303
 * the port and timeout, 400–409 limits, delays and temperature settings, and 420–495 eight
 * repeating blocks lettered A to H. Late-bound callers reach members by DispId, while early-bound
 * calls go through vtable slots that follow declaration order.
 */
namespace BRABETIX {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComImport makes the runtime create a wrapper around an existing COM object instead of a
    /// managed implementation, and the Guid must equal the interface's IID or casts to this
    /// interface fail. TypeLibType 4176 combines the FDispatchable, FDual and FHidden flags. COM
    /// interop does not carry IDrvV24Device's members into this vtable, so slots follow only the
    /// members declared here, in order; reordering, inserting or removing any member or accessor
    /// shifts every later slot.
    /// </summary>
    [ComImport, Guid("8AFC78F9-E8AC-4F4D-AF6C-C07ED66D51E5"), TypeLibType(4176)]
    public interface IDrvAOBSController : IDrvV24Device {
        /// <summary>
        /// TypeLibFunc(0x40) is TypeLibFuncFlags.FHidden, which keeps the member out of browsers of
        /// the type library but does not stop calls. Most accessors here carry it; DoCalibration
        /// and the ChannelMax getter are the only members without it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1), TypeLibFunc(0x40)]
        void Beep();

        /// <summary>
        /// The string crosses the boundary as a BSTR in both directions, and the In marshaling on
        /// the setter means the COM side gets a copy of the caller's value, with nothing copied
        /// back.
        /// </summary>
        [DispId(2)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall), DispId(2), TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(2), TypeLibFunc(0x40)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// Read-only: only a getter is declared, so the managed interface gives no way to assign
        /// it, and its vtable slot is a single entry.
        /// </summary>
        [DispId(3)]
        int ID { [MethodImpl(MethodImplOptions.InternalCall), DispId(3), TypeLibFunc(0x40)] get; }

        /// <summary>
        /// DispIds jump from 3 to 100 here, starting the node group (100–108). Add takes a class
        /// string as a BSTR and returns whatever object the COM side creates, wrapped through
        /// IDispatch, so the caller gets it late-bound and must cast or use dynamic calls to reach
        /// its members.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(100), TypeLibFunc(0x40)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);

        /// <summary>
        /// DispId 0x65 is 101; this group mixes decimal and hexadecimal literals, so compare values
        /// numerically when adding members to avoid collisions.
        /// </summary>
        [DispId(0x65)]
        string Class { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x65), TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// SubNodes (0x66 = 102) and TotalSubNodes (0x6c = 108) are separate read-only counts; the
        /// code gives no relation between them beyond both being plain 32-bit ints.
        /// </summary>
        [DispId(0x66)]
        int SubNodes { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x66), TypeLibFunc(0x40)] get; }

        [DispId(0x67)]
        int RefCount { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x67), TypeLibFunc(0x40)] get; }

        /// <summary>
        /// State (0x68 = 104) is paired with State_Choices at the next DispId, the same layout used
        /// by ComPort and ComPort_Choices at 300 and 301.
        /// </summary>
        [DispId(0x68)]
        int State { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68), TypeLibFunc(0x40)] get; }

        /// <summary>
        /// UnmanagedType.Struct on an object return marshals it as a VARIANT, so the managed value
        /// can be any type the COM side places in it (for example an array or a string); callers
        /// must test the runtime type before using it.
        /// </summary>
        [DispId(0x69)]
        object State_Choices { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x69), TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        /// <summary>
        /// Returned as a 32-bit int rather than a bool, so callers should compare against the
        /// values the COM side actually returns instead of assuming 0 and 1.
        /// </summary>
        [DispId(0x6a)]
        int Calibrateable { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6a), TypeLibFunc(0x40)] get; }

        /// <summary>
        /// A void method with no parameters; any failure surfaces only as a COM exception raised by
        /// the runtime from the returned HRESULT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6b)]
        void DoCalibration();

        /// <summary>
        /// DispId 0 is DISPID_VALUE, the default member, which lets late-bound clients write
        /// obj(index). The index goes in as a VARIANT, so any boxed value can be passed, and the
        /// result returns through IDispatch like Add.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [MethodImpl(MethodImplOptions.InternalCall), DispId(0), TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        [DispId(0x6c)]
        int TotalSubNodes { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6c), TypeLibFunc(0x40)] get; }

        /// <summary>
        /// ComPort is read and written as an IDispatch object rather than a name or number, so
        /// assigning it requires a COM-visible object; a managed object passed in is exposed to COM
        /// through its IDispatch wrapper.
        /// </summary>
        [DispId(300)]
        object ComPort { [MethodImpl(MethodImplOptions.InternalCall), DispId(300), TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(300), TypeLibFunc(0x40)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }

        /// <summary>
        /// Read-only companion of ComPort at DispId 301, marshaled as a VARIANT like State_Choices.
        /// </summary>
        [DispId(0x12d)]
        object ComPort_Choices { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x12d), TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        /// <summary>
        /// Timeout (0x12e = 302) is a plain int; the unit it is measured in is reported as a string
        /// by TimeOut_Unit at DispId 303, whose differing capitalisation is how the member is named
        /// here.
        /// </summary>
        [DispId(0x12e)]
        int Timeout { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x12e), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x12e), TypeLibFunc(0x40)] [param: In] set; }

        [DispId(0x12f)]
        string TimeOut_Unit { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x12f), TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// Starts the settings range 400–409 (0x190–0x199); ChannelMax at 401 is the only read-only
        /// member in this range.
        /// </summary>
        [DispId(400)]
        int CrystalID { [MethodImpl(MethodImplOptions.InternalCall), DispId(400), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(400), TypeLibFunc(0x40)] [param: In] set; }

        /// <summary>
        /// Unlike its neighbours, this getter carries no TypeLibFunc attribute, so it is not marked
        /// hidden in the type library.
        /// </summary>
        [DispId(0x191)]
        int ChannelMax { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x191)] get; }

        /// <summary>
        /// FreqMin and FreqMax are doubles while PowerMin and PowerMax below are ints; assigning a
        /// fractional power from late-bound code leaves conversion to the COM side.
        /// </summary>
        [DispId(0x192)]
        double FreqMin { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x192), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x192), TypeLibFunc(0x40)] [param: In] set; }

        [DispId(0x193)]
        double FreqMax { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x193), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x193), TypeLibFunc(0x40)] [param: In] set; }

        [DispId(0x194)]
        int PowerMin { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x194), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x194), TypeLibFunc(0x40)] [param: In] set; }

        [DispId(0x195)]
        int PowerMax { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x195), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x195), TypeLibFunc(0x40)] [param: In] set; }

        /// <summary>
        /// TestDelay1 and TestDelay2 are independent int settings at 406 and 407; no ordering
        /// between them is enforced by this interface.
        /// </summary>
        [DispId(0x196)]
        int TestDelay1 { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x196), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x196), TypeLibFunc(0x40)] [param: In] set; }

        [DispId(0x197)]
        int TestDelay2 { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x197), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x197), TypeLibFunc(0x40)] [param: In] set; }

        /// <summary>
        /// TempUpdateThreshold (408) is a double and TempSensorChannel (409) an int; each setter
        /// takes its value by In only.
        /// </summary>
        [DispId(0x198)]
        double TempUpdateThreshold { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x198), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x198), TypeLibFunc(0x40)] [param: In] set; }

        [DispId(0x199)]
        int TempSensorChannel { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x199), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x199), TypeLibFunc(0x40)] [param: In] set; }

        /// <summary>
        /// Each lettered block occupies ten DispIds starting at 420 plus ten per letter: the
        /// Laserline value at the base, Freq1 at +1, Freq2 at +2, Power1 at +3, Power2 at +4 and
        /// Temp at +5, leaving +6 to +9 unused. For block A that gives 420, 0x1a5 = 421 through
        /// 0x1a9 = 425.
        /// </summary>
        [DispId(420)]
        int LaserlineA { [MethodImpl(MethodImplOptions.InternalCall), DispId(420), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(420), TypeLibFunc(0x40)] [param: In] set; }

        [DispId(0x1a5)]
        double FreqA1 { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1a5), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1a5), TypeLibFunc(0x40)] [param: In] set; }

        [DispId(0x1a6)]
        double FreqA2 { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1a6), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1a6), TypeLibFunc(0x40)] [param: In] set; }

        [DispId(0x1a7)]
        int PowerA1 { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1a7), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1a7), TypeLibFunc(0x40)] [param: In] set; }

        [DispId(0x1a8)]
        int PowerA2 { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1a8), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1a8), TypeLibFunc(0x40)] [param: In] set; }

        [DispId(0x1a9)]
        double TempA { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1a9), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1a9), TypeLibFunc(0x40)] [param: In] set; }

        /// <summary>
        /// Block B starts at 430 (0x1ae), so FreqB1 is 0x1af = 431 and TempB is 0x1b3 = 435,
        /// following the same +1 to +5 offsets.
        /// </summary>
        [DispId(430)]
        int LaserlineB { [MethodImpl(MethodImplOptions.InternalCall), DispId(430), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(430), TypeLibFunc(0x40)] [param: In] set; }

        [DispId(0x1af)]
        double FreqB1 { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1af), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1af), TypeLibFunc(0x40)] [param: In] set; }

        [DispId(0x1b0)]
        double FreqB2 { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1b0), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1b0), TypeLibFunc(0x40)] [param: In] set; }

        [DispId(0x1b1)]
        int PowerB1 { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1b1), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1b1), TypeLibFunc(0x40)] [param: In] set; }

        [DispId(0x1b2)]
        int PowerB2 { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1b2), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1b2), TypeLibFunc(0x40)] [param: In] set; }

        [DispId(0x1b3)]
        double TempB { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1b3), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1b3), TypeLibFunc(0x40)] [param: In] set; }

        /// <summary>
        /// Block C: base 440, FreqC1 0x1b9 = 441, TempC 0x1bd = 445.
        /// </summary>
        [DispId(440)]
        int LaserlineC { [MethodImpl(MethodImplOptions.InternalCall), DispId(440), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(440), TypeLibFunc(0x40)] [param: In] set; }

        [DispId(0x1b9)]
        double FreqC1 { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1b9), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1b9), TypeLibFunc(0x40)] [param: In] set; }

        [DispId(0x1ba)]
        double FreqC2 { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1ba), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1ba), TypeLibFunc(0x40)] [param: In] set; }

        [DispId(0x1bb)]
        int PowerC1 { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1bb), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1bb), TypeLibFunc(0x40)] [param: In] set; }

        [DispId(0x1bc)]
        int PowerC2 { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1bc), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1bc), TypeLibFunc(0x40)] [param: In] set; }

        [DispId(0x1bd)]
        double TempC { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1bd), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1bd), TypeLibFunc(0x40)] [param: In] set; }

        /// <summary>
        /// Block D: base 450, FreqD1 0x1c3 = 451, TempD 0x1c7 = 455.
        /// </summary>
        [DispId(450)]
        int LaserlineD { [MethodImpl(MethodImplOptions.InternalCall), DispId(450), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(450), TypeLibFunc(0x40)] [param: In] set; }

        [DispId(0x1c3)]
        double FreqD1 { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1c3), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1c3), TypeLibFunc(0x40)] [param: In] set; }

        [DispId(0x1c4)]
        double FreqD2 { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1c4), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1c4), TypeLibFunc(0x40)] [param: In] set; }

        [DispId(0x1c5)]
        int PowerD1 { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1c5), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1c5), TypeLibFunc(0x40)] [param: In] set; }

        [DispId(0x1c6)]
        int PowerD2 { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1c6), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1c6), TypeLibFunc(0x40)] [param: In] set; }

        [DispId(0x1c7)]
        double TempD { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1c7), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1c7), TypeLibFunc(0x40)] [param: In] set; }

        /// <summary>
        /// Block E: base 460, FreqE1 0x1cd = 461, TempE 0x1d1 = 465.
        /// </summary>
        [DispId(460)]
        int LaserlineE { [MethodImpl(MethodImplOptions.InternalCall), DispId(460), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(460), TypeLibFunc(0x40)] [param: In] set; }

        [DispId(0x1cd)]
        double FreqE1 { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1cd), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1cd), TypeLibFunc(0x40)] [param: In] set; }

        [DispId(0x1ce)]
        double FreqE2 { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1ce), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1ce), TypeLibFunc(0x40)] [param: In] set; }

        [DispId(0x1cf)]
        int PowerE1 { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1cf), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1cf), TypeLibFunc(0x40)] [param: In] set; }

        [DispId(0x1d0)]
        int PowerE2 { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1d0), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1d0), TypeLibFunc(0x40)] [param: In] set; }

        [DispId(0x1d1)]
        double TempE { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1d1), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1d1), TypeLibFunc(0x40)] [param: In] set; }

        /// <summary>
        /// Block F: base 470, FreqF1 0x1d7 = 471, TempF 0x1db = 475.
        /// </summary>
        [DispId(470)]
        int LaserlineF { [MethodImpl(MethodImplOptions.InternalCall), DispId(470), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(470), TypeLibFunc(0x40)] [param: In] set; }

        [DispId(0x1d7)]
        double FreqF1 { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1d7), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1d7), TypeLibFunc(0x40)] [param: In] set; }

        [DispId(0x1d8)]
        double FreqF2 { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1d8), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1d8), TypeLibFunc(0x40)] [param: In] set; }

        [DispId(0x1d9)]
        int PowerF1 { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1d9), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1d9), TypeLibFunc(0x40)] [param: In] set; }

        [DispId(0x1da)]
        int PowerF2 { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1da), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1da), TypeLibFunc(0x40)] [param: In] set; }

        [DispId(0x1db)]
        double TempF { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1db), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1db), TypeLibFunc(0x40)] [param: In] set; }

        /// <summary>
        /// Block G: base 480, FreqG1 0x1e1 = 481, TempG 0x1e5 = 485.
        /// </summary>
        [DispId(480)]
        int LaserlineG { [MethodImpl(MethodImplOptions.InternalCall), DispId(480), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(480), TypeLibFunc(0x40)] [param: In] set; }

        [DispId(0x1e1)]
        double FreqG1 { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1e1), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1e1), TypeLibFunc(0x40)] [param: In] set; }

        [DispId(0x1e2)]
        double FreqG2 { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1e2), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1e2), TypeLibFunc(0x40)] [param: In] set; }

        [DispId(0x1e3)]
        int PowerG1 { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1e3), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1e3), TypeLibFunc(0x40)] [param: In] set; }

        [DispId(0x1e4)]
        int PowerG2 { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1e4), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1e4), TypeLibFunc(0x40)] [param: In] set; }

        [DispId(0x1e5)]
        double TempG { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1e5), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1e5), TypeLibFunc(0x40)] [param: In] set; }

        /// <summary>
        /// Block H is the last: base 490 (0x1ea), FreqH1 0x1eb = 491, TempH 0x1ef = 495. A further
        /// block would follow the pattern at 500, but adding it also appends new vtable slots after
        /// TempH's setter.
        /// </summary>
        [DispId(490)]
        int LaserlineH { [MethodImpl(MethodImplOptions.InternalCall), DispId(490), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(490), TypeLibFunc(0x40)] [param: In] set; }

        [DispId(0x1eb)]
        double FreqH1 { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1eb), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1eb), TypeLibFunc(0x40)] [param: In] set; }

        [DispId(0x1ec)]
        double FreqH2 { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1ec), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1ec), TypeLibFunc(0x40)] [param: In] set; }

        [DispId(0x1ed)]
        int PowerH1 { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1ed), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1ed), TypeLibFunc(0x40)] [param: In] set; }

        [DispId(0x1ee)]
        int PowerH2 { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1ee), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1ee), TypeLibFunc(0x40)] [param: In] set; }

        /// <summary>
        /// The final member; its getter and setter are the last two vtable slots, so new members
        /// belong after it to leave earlier slots unchanged.
        /// </summary>
        [DispId(0x1ef)]
        double TempH { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1ef), TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1ef), TypeLibFunc(0x40)] [param: In] set; }
    }
}
