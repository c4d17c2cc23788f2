/*
 * Declares three COM interfaces that let managed code call a camera simulator, an FCSFLIM device
 * and a Titan frame grabber, both through direct vtable calls and through late-bound IDispatch
 * calls by DispId. Each interface declares again the same block of node members (DispIds 1 to 108)
 * and then adds its own device settings from DispId 300 or 400 upward. Because the default
 * interface type is dual, the order of declarations sets the vtable slots. Reordering, inserting
 * or removing a member shifts every later slot, and early-bound calls would then reach the wrong
 * native method.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BRABETIX
{
    /// <summary>
    /// The camera simulator interface. The GUID is the IID that the runtime asks for through
    /// QueryInterface, so it has to match the server's type library exactly. The inherited members
    /// are declared again here because a COM-imported interface builds its vtable only from its own
    /// declarations, not from its base interface.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("96FDC80A-C460-4151-B3F3-F7F552643E37")]
    [ComImport]
    public interface IDrvDigitalCameraSimulator : IPhysicalDevice
    {
        /// <summary>
        /// DispId 1 through 108 carry the same member names in all three interfaces in this file,
        /// so late-bound callers can use these numbers whichever device object they hold.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void Beep();

        /// <summary>
        /// The getter and the setter share DispId 2, and IDispatch tells them apart by property-get
        /// or property-put invoke flags. The string crosses the boundary as a BSTR in both
        /// directions.
        /// </summary>
        [DispId(2)]
        string Name { [DispId(2), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(2), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(3)]
        int ID { [DispId(3), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }

        /// <summary>
        /// The class name goes in as a BSTR. The result comes back as a raw IDispatch pointer
        /// wrapped in a runtime callable wrapper, so callers must cast it to a specific interface
        /// before they can make typed calls.
        /// </summary>
        [DispId(100), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);

        /// <summary>
        /// DispId 0 is the dispatch default member, so late-bound clients can index the object
        /// directly. The index is marshaled as a VARIANT, which means a number, a string or another
        /// variant type can be passed.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex]
        {
            [DispId(0), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(101)]
        string Class
        {
            [DispId(101), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(102)]
        int SubNodes { [DispId(102), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }

        [DispId(103)]
        int RefCount { [DispId(103), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }

        [DispId(104)]
        int State { [DispId(104), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }

        /// <summary>
        /// Marshaled as a VARIANT, so the managed object's runtime type depends entirely on what
        /// the server puts in it, and callers must inspect it before use.
        /// </summary>
        [DispId(105)]
        object State_Choices
        {
            [DispId(105), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        [DispId(106)]
        int Calibrateable { [DispId(106), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }

        /// <summary>
        /// Unlike the other members here, DoCalibration has no FHidden flag, so type-library
        /// browsers list it. The same holds in the other two interfaces.
        /// </summary>
        [DispId(107), MethodImpl(MethodImplOptions.InternalCall)]
        void DoCalibration();

        [DispId(108)]
        int TotalSubNodes { [DispId(108), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }

        /// <summary>
        /// Device-specific members start at DispId 300. The same numbers name different members in
        /// the other interfaces, for example 300 is LockTimeout on the Titan grabber, so a
        /// late-bound call by number only makes sense against a known interface.
        /// </summary>
        [DispId(300)]
        int CMountInterface { [DispId(300), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; [DispId(300), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] [param: In] set; }

        [DispId(301)]
        object CMountInterface_Choices
        {
            [DispId(301), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        /// Int property with a matching _Choices VARIANT at the next DispId, following the same
        /// pairing pattern as State and CMountInterface.
        /// </summary>
        [DispId(302)]
        int CCD_SensorSize { [DispId(302), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; [DispId(302), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] [param: In] set; }

        [DispId(303)]
        object CCD_SensorSize_Choices
        {
            [DispId(303), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        /// A double needs no MarshalAs, because it crosses the boundary as a plain 8-byte
        /// floating-point value in both getter and setter.
        /// </summary>
        [DispId(304)]
        double PixelSize { [DispId(304), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; [DispId(304), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] [param: In] set; }
    }

    /// <summary>
    /// The FCSFLIM device interface repeats the 1 to 108 node block with identical DispIds and
    /// vtable order, then adds a single member in the 400 range.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("682E6765-A41E-4710-849C-BDFAFEABDCAF")]
    [ComImport]
    public interface IDrvFCSFLIMOblavio : IPhysicalDevice
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void Beep();

        [DispId(2)]
        string Name { [DispId(2), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(2), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(3)]
        int ID { [DispId(3), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }

        [DispId(100), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);

        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex]
        {
            [DispId(0), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(101)]
        string Class
        {
            [DispId(101), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(102)]
        int SubNodes { [DispId(102), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }

        [DispId(103)]
        int RefCount { [DispId(103), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }

        [DispId(104)]
        int State { [DispId(104), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }

        [DispId(105)]
        object State_Choices
        {
            [DispId(105), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        [DispId(106)]
        int Calibrateable { [DispId(106), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }

        [DispId(107), MethodImpl(MethodImplOptions.InternalCall)]
        void DoCalibration();

        [DispId(108)]
        int TotalSubNodes { [DispId(108), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }

        /// <summary>
        /// Read/write BSTR string, and the only member of this interface beyond the shared node
        /// block.
        /// </summary>
        [DispId(400)]
        string HostName { [DispId(400), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(400), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
    }

    /// <summary>
    /// The Titan grabber interface derives from IDrvFrameGrabber rather than IPhysicalDevice, yet
    /// still declares the shared node block itself so its vtable layout starts with the same slots.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("0532FE5B-9874-4D35-8D31-13928EEDEAE7")]
    [ComImport]
    public interface IDrvFGrabTitan : IDrvFrameGrabber
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void Beep();

        [DispId(2)]
        string Name { [DispId(2), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(2), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(3)]
        int ID { [DispId(3), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }

        [DispId(100), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);

        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex]
        {
            [DispId(0), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(101)]
        string Class
        {
            [DispId(101), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(102)]
        int SubNodes { [DispId(102), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }

        [DispId(103)]
        int RefCount { [DispId(103), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }

        [DispId(104)]
        int State { [DispId(104), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }

        [DispId(105)]
        object State_Choices
        {
            [DispId(105), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        [DispId(106)]
        int Calibrateable { [DispId(106), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }

        [DispId(107), MethodImpl(MethodImplOptions.InternalCall)]
        void DoCalibration();

        [DispId(108)]
        int TotalSubNodes { [DispId(108), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; }

        /// <summary>
        /// Int timeout value. Its unit is reported separately as a read-only string at DispId 301,
        /// so callers should read LockTimeout_Unit rather than assume a unit.
        /// </summary>
        [DispId(300)]
        int LockTimeout { [DispId(300), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; [DispId(300), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] [param: In] set; }

        [DispId(301)]
        string LockTimeout_Unit
        {
            [DispId(301), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Read/write int at DispId 302. Its setter takes the value by value with [In], so nothing
        /// is returned through the parameter.
        /// </summary>
        [DispId(302)]
        int UpdateLineThreshold { [DispId(302), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; [DispId(302), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] [param: In] set; }

        /// <summary>
        /// The 400 range holds string settings, passed as BSTRs in both directions, alongside the
        /// DivTableNumber int.
        /// </summary>
        [DispId(400)]
        string RelativeConfigPath { [DispId(400), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(400), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(401)]
        string IniFile { [DispId(401), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(401), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// Last declared member, so it occupies the final vtable slot. Any new member must be
        /// appended after it to keep the existing slots in place.
        /// </summary>
        [DispId(402)]
        int DivTableNumber { [DispId(402), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] get; [DispId(402), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)] [param: In] set; }
    }
}
