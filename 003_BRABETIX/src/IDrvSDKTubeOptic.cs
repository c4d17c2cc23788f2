/*
 * Declares a second COM interface, with its own GUID, for a device node in the same driver SDK.
 * Its first eighteen members match IDrvSDKTube's in name, signature and dispatch ID; the rest
 * replace that interface's exit and polling members with magnification, scan and simulation
 * members. All members are InternalCall and forward to the COM object with the same BSTR,
 * IDispatch and VARIANT marshalling.
 */
namespace BRABETIX
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Because the GUID differs from IDrvSDKTube's, a cast to each interface is a separate
    /// QueryInterface, and one COM object may support either, both or neither; the vtable still
    /// follows declaration order here.
    /// </summary>
    [ComImport, Guid("FBBA9592-5D92-4BE9-B875-4A78BE8CC5C7"), TypeLibType((short) 0x1050)]
    public interface IDrvSDKTubeOptic : IDrvSDKDevice
    {
        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(1)]
        void Beep();
        [DispId(2)]
        string Name { [DispId(2), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(2), TypeLibFunc((short) 0x40)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(3)]
        int ID { [DispId(3), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] get; }

        /// <summary>
        /// The new node comes back as an untyped IDispatch object, so the caller casts it to
        /// whichever interface it expects.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(100), TypeLibFunc((short) 0x40)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
        [DispId(101)]
        string Class { [DispId(101), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(102)]
        int SubNodes { [DispId(102), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(103)]
        int RefCount { [DispId(103), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(104)]
        int State { [DispId(104), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(105)]
        object State_Choices { [TypeLibFunc((short) 0x40), DispId(105), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        [DispId(106)]
        int Calibrateable { [DispId(106), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(107), MethodImpl(MethodImplOptions.InternalCall)]
        void DoCalibration();
        /// <summary>
        /// As the default member (DispId 0), this indexer is what late-bound callers reach when
        /// they index the object directly; its result is also an untyped IDispatch object.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [return: MarshalAs(UnmanagedType.IDispatch)] [DispId(0), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(108)]
        int TotalSubNodes { [DispId(108), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] get; }

        [DispId(300)]
        object Microscope { [TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(300)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [DispId(300), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }

        [DispId(301)]
        object Microscope_Choices { [DispId(301), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        [DispId(302)]
        string DeviceType { [DispId(302), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(400)]
        int ControlMode { [TypeLibFunc((short) 0x40), DispId(400), MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// 0x191 to 0x196 are 401 to 406, so here dispatch IDs follow declaration order; IDs 403 to
        /// 405 name different members than in IDrvSDKTube, since each interface has its own
        /// dispatch space.
        /// </summary>
        [DispId(0x191)]
        object ControlMode_Choices { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x191), TypeLibFunc((short) 0x40)] [return: MarshalAs(UnmanagedType.Struct)] get; }

        /// <summary>
        /// Read-write int; the setter's value flows only to the server.
        /// </summary>
        [DispId(0x192)]
        int VariousMagnificationCount { [TypeLibFunc((short) 0x40), DispId(0x192), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x192), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        /// <summary>
        /// ScanMag is read-write, and the VARIANT from ScanMag_Choices below needs its runtime type
        /// checked before use.
        /// </summary>
        [DispId(0x193)]
        int ScanMag { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(0x193)] get; [TypeLibFunc((short) 0x40), DispId(0x193), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [DispId(0x194)]
        object ScanMag_Choices { [return: MarshalAs(UnmanagedType.Struct)] [TypeLibFunc((short) 0x40), DispId(0x194), MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// IsSimulated has dispatch ID 405 here but 406 in IDrvSDKTube, so an ID cached for one
        /// interface must not be reused with the other.
        /// </summary>
        [DispId(0x195)]
        int IsSimulated { [DispId(0x195), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(0x196)]
        object IsSimulated_Choices { [return: MarshalAs(UnmanagedType.Struct)] [DispId(0x196), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.InternalCall)] get; }
    }
}
