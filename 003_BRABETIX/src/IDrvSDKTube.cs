/*
 * Declares the COM interface, identified by the GUID on its declaration, through which managed
 * code reaches a device node in an unmanaged driver SDK. No member has a managed body: each is
 * marked InternalCall, so every call crosses into the COM object, with strings marshalled as BSTR,
 * object references as IDispatch pointers and loosely typed values as VARIANTs. A caller gets an
 * instance by casting a runtime callable wrapper to this type, which makes the runtime
 * QueryInterface for this GUID and fails with InvalidCastException if the object does not answer.
 */
namespace BRABETIX
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// For a ComImport interface the runtime builds the vtable from the order in which members are
    /// declared here, so reordering, inserting or removing a member shifts every later slot and
    /// sends calls to the wrong native function.
    /// </summary>
    [ComImport, Guid("E14658A9-67B6-48A9-B760-825049894667"), TypeLibType((short) 0x1050)]
    public interface IDrvSDKTube : IDrvSDKDevice
    {
        /// <summary>
        /// Failing HRESULTs from the native side come back as exceptions, typically COMException,
        /// since no member here preserves signatures.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)]
        void Beep();
        [DispId(2)]
        string Name { [TypeLibFunc((short) 0x40), DispId(2), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(2)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(3)]
        int ID { [DispId(3), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// sClass goes in as an input-only BSTR; the returned node arrives as a plain object
        /// wrapping an IDispatch pointer, so callers must cast it or bind to it late.
        /// </summary>
        [DispId(100), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
        [DispId(101)]
        string Class { [return: MarshalAs(UnmanagedType.BStr)] [DispId(101), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(102)]
        int SubNodes { [DispId(102), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] get; }

        [DispId(103)]
        int RefCount { [DispId(103), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] get; }

        [DispId(104)]
        int State { [DispId(104), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// Every _Choices property is marshalled as a VARIANT, so the managed value is whatever
        /// type the server put in it; check its runtime type before use.
        /// </summary>
        [DispId(105)]
        object State_Choices { [return: MarshalAs(UnmanagedType.Struct)] [DispId(105), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(106)]
        int Calibrateable { [DispId(106), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(107), MethodImpl(MethodImplOptions.InternalCall)]
        void DoCalibration();
        /// <summary>
        /// DispId 0 makes this indexer the default member for late-bound callers; the index travels
        /// as a VARIANT, so which kinds of value are accepted is decided by the server.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        [DispId(108)]
        int TotalSubNodes { [DispId(108), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] get; }

        /// <summary>
        /// The setter takes any object that can be marshalled as an IDispatch pointer and hands
        /// that reference to the server.
        /// </summary>
        [DispId(300)]
        object Microscope { [TypeLibFunc((short) 0x40), DispId(300), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [DispId(300), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }

        [DispId(301)]
        object Microscope_Choices { [DispId(301), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        [DispId(302)]
        string DeviceType { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(302)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(400)]
        int ControlMode { [DispId(400), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(401)]
        object ControlMode_Choices { [TypeLibFunc((short) 0x40), DispId(401), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        /// <summary>
        /// Read-write; [param: In] means the new count flows only to the server and nothing is
        /// copied back.
        /// </summary>
        [DispId(402)]
        int ActiveExitCount { [DispId(402), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(402), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] [param: In] set; }

        /// <summary>
        /// 0x193 is 403, so in declaration order the dispatch IDs run 400, 401, 402, 403, 406, 407,
        /// 404, 405; late-bound calls use these IDs while vtable calls use declaration order, so
        /// neither order constrains the other.
        /// </summary>
        [DispId(0x193)]
        string ActiveExits { [TypeLibFunc((short) 0x40), DispId(0x193), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(406)]
        int IsSimulated { [DispId(406), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(0x197)]
        object IsSimulated_Choices { [return: MarshalAs(UnmanagedType.Struct)] [DispId(0x197), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] get; }

        /// <summary>
        /// 0x194 is 404 and the unit property below is 405; both getter and setter go through the
        /// same dispatch ID.
        /// </summary>
        [DispId(0x194)]
        int PollSensorFreq { [TypeLibFunc((short) 0x40), DispId(0x194), MethodImpl(MethodImplOptions.InternalCall)] get; [TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(0x194)] [param: In] set; }

        [DispId(0x195)]
        string PollSensorFreq_Unit { [TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(0x195)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    }
}
