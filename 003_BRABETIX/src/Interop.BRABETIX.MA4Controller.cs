/*
 * Declares two COM interfaces through which managed code calls a native device object. Each member
 * call goes through the runtime's COM interop layer to the native implementation, with strings
 * marshaled as BSTR, object references as IDispatch and untyped values as VARIANT.
 * IDrvMA4Controller has the full member set, while IDrvMA4ControllerDevice repeats the same
 * DISPIDs and signatures only up to 301. Both extend IPhysicalDevice and hold no managed state, so
 * every value read or written lives in the native object.
 */
namespace BRABETIX
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The GUID is the interface ID requested when a COM object is cast to this type, so changing
    /// it makes the cast fail. Declaration order sets the vtable slot order for early-bound calls,
    /// so members must not be reordered, inserted or removed.
    /// </summary>
    [ComImport]
    [TypeLibType(0x1050)]
    [Guid("5BB973C5-8D4F-4FAC-9B41-5C6351F318A6")]
    public interface IDrvMA4Controller : IPhysicalDevice
    {
        /// <summary>
        /// InternalCall marks a member with no managed body, so the runtime forwards the call to
        /// the native method in this slot.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(0x40)]
        [DispId(1)]
        void Beep();
        /// <summary>
        /// Both accessors marshal the string as a BSTR, and the setter passes it one way into the
        /// native object.
        /// </summary>
        [DispId(2)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(0x40)] [DispId(2)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(0x40)] [DispId(2)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(3)]
        int ID { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(3)] [TypeLibFunc(0x40)] get; }
        /// <summary>
        /// The class name goes in as a BSTR, and the result comes back as an IDispatch reference
        /// typed only as object. Callers must cast it or use late binding to reach its members.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(0x40)]
        [DispId(100)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In][MarshalAs(UnmanagedType.BStr)] string sClass);
        [DispId(101)]
        string Class { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(0x40)] [DispId(101)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(102)]
        int SubNodes { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(102)] [TypeLibFunc(0x40)] get; }
        [DispId(103)]
        int RefCount { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(0x40)] [DispId(103)] get; }
        [DispId(104)]
        int State { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(0x40)] [DispId(104)] get; }
        /// <summary>
        /// The value arrives as a VARIANT, so the runtime type of the returned object depends on
        /// what the native side stores. Test its type before casting it.
        /// </summary>
        [DispId(105)]
        object State_Choices { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(105)] [TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(106)]
        int Calibrateable { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(0x40)] [DispId(106)] get; }
        /// <summary>
        /// A failing HRESULT from the native call surfaces in managed code as an exception instead
        /// of a return value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(107)]
        void DoCalibration();
        /// <summary>
        /// DISPID 0 makes this the default member, so late-bound callers can index the object
        /// directly. Because vIndex is marshaled as a VARIANT, any value that converts to one can
        /// be passed.
        /// </summary>
        [DispId(0)]
        object this[[In][MarshalAs(UnmanagedType.Struct)] object vIndex] { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0)] [TypeLibFunc(0x40)][return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(108)]
        int TotalSubNodes { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(108)] [TypeLibFunc(0x40)] get; }
        /// <summary>
        /// The setter hands an IDispatch reference to the native object, and the getter returns one
        /// as a plain object.
        /// </summary>
        [DispId(300)]
        object Controller { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(0x40)] [DispId(300)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(0x40)] [DispId(300)] [param: In] [param: MarshalAs(UnmanagedType.IDispatch)] set; }
        [DispId(301)]
        object Controller_Choices { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(301)] [TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(302)]
        string EthernetVendor { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(0x40)] [DispId(302)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(0x40)] [DispId(302)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(303)]
        string EthernetProduct { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(303)] [TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(303)] [TypeLibFunc(0x40)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// The managed side performs no range check, so any int goes straight to the native setter.
        /// This holds for every Min/Max pair below.
        /// </summary>
        [DispId(304)]
        int PhaseDevMin { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(304)] [TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(304)] [TypeLibFunc(0x40)] [param: In] set; }
        [DispId(305)]
        int PhaseDevMax { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(0x40)] [DispId(305)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(305)] [TypeLibFunc(0x40)] [param: In] set; }
        [DispId(306)]
        int SpeedDevMin { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(0x40)] [DispId(306)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(306)] [TypeLibFunc(0x40)] [param: In] set; }
        [DispId(307)]
        int SpeedDevMax { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(307)] [TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(307)] [TypeLibFunc(0x40)] [param: In] set; }
        [DispId(308)]
        string Revision { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(308)] [TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// This value is marshaled as a double in both directions, unlike the int-valued settings
        /// around it.
        /// </summary>
        [DispId(309)]
        double InternalMagnification { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(309)] [TypeLibFunc(0x40)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(309)] [TypeLibFunc(0x40)] [param: In] set; }
        [DispId(310)]
        int SystemType { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(0x40)] [DispId(310)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(310)] [TypeLibFunc(0x40)] [param: In] set; }
        /// <summary>
        /// This choices value is also a VARIANT and has no setter, the same as State_Choices and
        /// Controller_Choices.
        /// </summary>
        [DispId(311)]
        object SystemType_Choices { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(0x40)] [DispId(311)] [return: MarshalAs(UnmanagedType.Struct)] get; }
    }

    /// <summary>
    /// This interface has its own GUID, so a cast to it asks the native object for a different
    /// interface ID. The cast succeeds only if that object implements this interface.
    /// </summary>
    [ComImport]
    [TypeLibType(0x1050)]
    [Guid("22A7F8D0-3106-4DF8-9AA6-A8800A8141C5")]
    public interface IDrvMA4ControllerDevice : IPhysicalDevice
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        [TypeLibFunc(0x40)]
        void Beep();
        [DispId(2)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(2)] [TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(0x40)] [DispId(2)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(3)]
        int ID { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(0x40)] [DispId(3)] get; }
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(0x40)]
        [DispId(100)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In][MarshalAs(UnmanagedType.BStr)] string sClass);
        [DispId(101)]
        string Class { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(101)] [TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(102)]
        int SubNodes { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(0x40)] [DispId(102)] get; }
        [DispId(103)]
        int RefCount { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(0x40)] [DispId(103)] get; }
        [DispId(104)]
        int State { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(0x40)] [DispId(104)] get; }
        [DispId(105)]
        object State_Choices { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(105)] [TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(106)]
        int Calibrateable { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(106)] [TypeLibFunc(0x40)] get; }
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(107)]
        void DoCalibration();
        /// <summary>
        /// The same default-member indexer as in IDrvMA4Controller, taking a VARIANT index and
        /// returning an IDispatch reference.
        /// </summary>
        [DispId(0)]
        object this[[In][MarshalAs(UnmanagedType.Struct)] object vIndex] { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0)] [TypeLibFunc(0x40)][return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(108)]
        int TotalSubNodes { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(0x40)] [DispId(108)] get; }
        /// <summary>
        /// From here on, slots and DISPIDs match IDrvMA4Controller exactly. This keeps calls on
        /// either interface going to the same DISPIDs up to 301.
        /// </summary>
        [DispId(300)]
        object Controller { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(0x40)] [DispId(300)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(0x40)] [DispId(300)] [param: In] [param: MarshalAs(UnmanagedType.IDispatch)] set; }
        /// <summary>
        /// This is the last member of this interface, so settings with DISPIDs above 301 can only
        /// be reached through IDrvMA4Controller.
        /// </summary>
        [DispId(301)]
        object Controller_Choices { [MethodImpl(MethodImplOptions.InternalCall)] [TypeLibFunc(0x40)] [DispId(301)] [return: MarshalAs(UnmanagedType.Struct)] get; }
    }
}
