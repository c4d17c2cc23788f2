/*
 * Declares two COM interfaces through which managed code calls objects described by a type
 * library. One carries wavelength, bandpass, reflection, transmission, magnification and
 * simple-mode settings; the other carries only the leading members the two share. Neither is
 * implemented here: early-bound calls go through the vtable slot fixed by declaration order, and
 * late-bound callers use the DispId on each member. No member uses PreserveSig, so a failing
 * HRESULT from the object surfaces as an exception rather than a return value.
 */
namespace BRABETIX
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Guid is the interface identifier the runtime passes to QueryInterface when a COM object
    /// is cast to IFilter1, so it must match the type library. TypeLibType 4176 is 0x1000 + 0x40 +
    /// 0x10: the dispatchable, dual and hidden flags. The interface is therefore reachable both
    /// through IDispatch and through its vtable. Inserting, removing or reordering a member below
    /// shifts every later slot and sends early-bound calls to the wrong method.
    /// </summary>
    [ComImport, Guid("919F4F92-76EF-11D1-94EB-00A02479E7D5"), TypeLibType(4176)]
    public interface IFilter1 : ILogicalDevice
    {
        /// <summary>
        /// TypeLibFunc 0x40 marks a member hidden in the type library, which affects only browsing
        /// tools. InternalCall with MethodCodeType.Runtime means there is no managed body, and the
        /// runtime marshals the call to the COM object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1), TypeLibFunc(0x40)]
        void Beep();
        /// <summary>
        /// Name is marshaled as a BSTR in both directions, and the setter's parameter is In only,
        /// so nothing flows back through it.
        /// </summary>
        [DispId(2)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2), TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2), TypeLibFunc(0x40)] set; }
        [DispId(3)]
        int ID { [DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] get; }
        /// <summary>
        /// sClass goes out as a BSTR, and the result is an IDispatch pointer wrapped as object,
        /// which callers must cast or late-bind.
        /// </summary>
        [DispId(100), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
        /// <summary>
        /// DispIds jump from 3 to 100 (0x64) and then run 0x65 through 0x6c. Late-bound callers
        /// find members only by these numbers, so renumbering breaks them even when the vtable
        /// order is kept.
        /// </summary>
        [DispId(0x65)]
        string Class { [DispId(0x65), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x66)]
        int SubNodes { [DispId(0x66), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] get; }
        [DispId(0x67)]
        int RefCount { [DispId(0x67), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] get; }
        [DispId(0x68)]
        int State { [DispId(0x68), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] get; }
        /// <summary>
        /// UnmanagedType.Struct on an object return means a VARIANT, whose contents arrive boxed,
        /// so check the runtime type before casting.
        /// </summary>
        [DispId(0x69)]
        object State_Choices { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40), DispId(0x69)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(0x6a)]
        int Calibrateable { [DispId(0x6a), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        /// <summary>
        /// DoCalibration is the only member in this interface without TypeLibFunc 0x40, so it alone
        /// is visible in the type library; this does not change how it is called.
        /// </summary>
        [DispId(0x6b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void DoCalibration();
        /// <summary>
        /// DispId 0 is DISPID_VALUE, which makes this indexer the default member for late-bound
        /// callers. vIndex is marshaled as a VARIANT, so any boxable value can be passed, and the
        /// COM object decides which kinds it accepts.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [DispId(0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0x6c)]
        int TotalSubNodes { [DispId(0x6c), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] get; }
        /// <summary>
        /// The setter marshals its value as an IDispatch pointer, so only an object exposing
        /// IDispatch can be assigned.
        /// </summary>
        [DispId(200)]
        object PhysicalDevice { [DispId(200), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [param: In, MarshalAs(UnmanagedType.IDispatch)] [DispId(200), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        [DispId(0xc9)]
        object PhysicalDevice_Choices { [DispId(0xc9), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        /// <summary>
        /// The filter-specific members start at DispId 300 (0x12c) and take consecutive numbers
        /// from there.
        /// </summary>
        [DispId(300)]
        string InternalName { [DispId(300), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(300), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] set; }
        [DispId(0x12d)]
        string Type { [DispId(0x12d), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(0x12d), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        /// <summary>
        /// The six doubles from WaveLength1 to Transmission need no marshaling attribute, since a
        /// double crosses as-is. The unit of each is not part of the value and is read separately
        /// from the matching _Unit property.
        /// </summary>
        [DispId(0x12e)]
        double WaveLength1 { [DispId(0x12e), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(0x12e), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        [DispId(0x12f)]
        double WaveLength2 { [DispId(0x12f), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40), DispId(0x12f)] set; }
        [DispId(0x130)]
        double WaveLength3 { [DispId(0x130), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(0x130), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] set; }
        [DispId(0x131)]
        double BandpassWidth { [DispId(0x131), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x131), TypeLibFunc(0x40)] set; }
        [DispId(0x132)]
        double Reflection { [DispId(0x132), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(0x132), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] set; }
        [DispId(0x133)]
        double Transmission { [DispId(0x133), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] get; [param: In] [DispId(0x133), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        /// <summary>
        /// The _Unit properties have getters only, so units cannot be assigned through this
        /// interface.
        /// </summary>
        [DispId(0x134)]
        string WaveLength1_Unit { [DispId(0x134), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x135)]
        string WaveLength2_Unit { [DispId(0x135), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// 310 is written in decimal but equals 0x136, which fills the gap between 0x135 above and
        /// 0x137 below, keeping the sequence unbroken.
        /// </summary>
        [DispId(310)]
        string WaveLength3_Unit { [DispId(310), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x137)]
        string BandpassWidth_Unit { [DispId(0x137), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x138)]
        string Reflection_Unit { [DispId(0x138), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x139)]
        string Transmission_Unit { [DispId(0x139), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x13a)]
        double Magnification { [DispId(0x13a), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x13a), TypeLibFunc(0x40)] set; }
        /// <summary>
        /// Simple pairs with Simple_Choices just as State pairs with State_Choices, except that
        /// Simple can also be set.
        /// </summary>
        [DispId(0x13b)]
        int Simple { [DispId(0x13b), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(0x13b), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        [DispId(0x13c)]
        object Simple_Choices { [DispId(0x13c), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.Struct)] get; }
    }
    
    /// <summary>
    /// IFCSFLIM has its own Guid, so a cast to it is a separate QueryInterface from a cast to
    /// IFilter1. Its members repeat IFilter1's first fifteen with the same DispIds, signatures and
    /// order. Its vtable therefore matches IFilter1's up to PhysicalDevice_Choices and ends there.
    /// </summary>
    [ComImport, TypeLibType(4176), Guid("A7AB371C-FE31-430E-89AF-145132B2A6D2")]
    public interface IFCSFLIM : ILogicalDevice
    {
        /// <summary>
        /// As in IFilter1, the declaration order here sets the slot positions and must stay aligned
        /// with the type library.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1), TypeLibFunc(0x40)]
        void Beep();
        [DispId(2)]
        string Name { [DispId(2), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(2), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        [DispId(3)]
        int ID { [DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] get; }
        [DispId(100), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
        [DispId(0x65)]
        string Class { [DispId(0x65), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x66)]
        int SubNodes { [DispId(0x66), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] get; }
        [DispId(0x67)]
        int RefCount { [DispId(0x67), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] get; }
        [DispId(0x68)]
        int State { [DispId(0x68), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] get; }
        [DispId(0x69)]
        object State_Choices { [DispId(0x69), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(0x6a)]
        int Calibrateable { [DispId(0x6a), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(0x40)] get; }
        /// <summary>
        /// Here too DoCalibration alone lacks the hidden flag.
        /// </summary>
        [DispId(0x6b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void DoCalibration();
        /// <summary>
        /// The order of attributes inside the brackets differs from IFilter1's indexer but has no
        /// effect; only the DispId, the marshaling and the position matter.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [DispId(0), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0x6c)]
        int TotalSubNodes { [DispId(0x6c), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(200)]
        object PhysicalDevice { [DispId(200), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [param: In, MarshalAs(UnmanagedType.IDispatch)] [DispId(200), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        /// <summary>
        /// The VARIANT returned here is boxed like State_Choices, so its runtime type must be
        /// checked before use.
        /// </summary>
        [DispId(0xc9)]
        object PhysicalDevice_Choices { [DispId(0xc9), TypeLibFunc(0x40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Struct)] get; }
    }
}
