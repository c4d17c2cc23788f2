/*
 * Gives .NET code a typed view of an external COM object. The runtime does not run any managed
 * body for these members. It forwards each call to the native object, through the vtable or
 * through IDispatch using each member's DispId. DispIds 1–108 cover naming, the child count,
 * state, calibration and indexed lookup. DispIds 200 and up carry a physical-device link and many
 * optical values with their unit strings. No state is kept on the managed side, so every get or
 * set reads or writes the live object, and values may differ between two reads.
 */
namespace BRABETIX
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// TypeLibType 4176 is TypeLibTypeFlags FDispatchable | FDual | FHidden (4096 + 64 + 16), so
    /// the interface is dual and can be called both by vtable and late-bound. With ComImport the
    /// Guid must equal the IID the server implements. The order of members here fixes the vtable
    /// slots, so inserting, removing or reordering members shifts every later slot and sends calls
    /// to the wrong native method.
    /// </summary>
    [TypeLibType(4176)]
    [Guid("919F4F91-76EF-11D1-94EB-00A02479E7D5")]
    [ComImport()]
    public interface IObjective : ILogicalDevice
    {
        
        /// <summary>
        /// TypeLibFunc(64) is FHidden. InternalCall marks that the body lives in the COM object.
        /// The runtime does not lay out base-interface members in this interface's vtable, so any
        /// slots the native layout expects must be declared here in order.
        /// </summary>
        [DispId(1)]
        [TypeLibFunc(64)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Beep();
        
        /// <summary>
        /// Strings cross as BSTR. The setter's [In] means the value only goes to the object and is
        /// never copied back.
        /// </summary>
        [DispId(2)]
        string Name { [DispId(2)][TypeLibFunc(64)][return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(2)][TypeLibFunc(64)] [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] [param: MarshalAs(UnmanagedType.BStr)] set; }
        
        [DispId(3)]
        int ID { [DispId(3)][TypeLibFunc(64)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        
        /// <summary>
        /// Takes a class name as BSTR and returns an IDispatch reference typed as object. Callers
        /// must cast it or use late binding, because nothing here fixes its managed type.
        /// </summary>
        [TypeLibFunc(64)]
        [DispId(100)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In()] [MarshalAs(UnmanagedType.BStr)] string sClass);
        
        [DispId(101)]
        string Class { [DispId(101)][TypeLibFunc(64)][return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        
        [DispId(102)]
        int SubNodes { [DispId(102)][TypeLibFunc(64)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        
        [DispId(103)]
        int RefCount { [DispId(103)][TypeLibFunc(64)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        
        [DispId(104)]
        int State { [DispId(104)][TypeLibFunc(64)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        
        /// <summary>
        /// Each *_Choices property returns a VARIANT (UnmanagedType.Struct on object). It arrives
        /// as whatever managed type the variant holds, for example an array for a SAFEARRAY, so
        /// check the runtime type before casting.
        /// </summary>
        [DispId(105)]
        object State_Choices { [DispId(105)][TypeLibFunc(64)][return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        
        [DispId(106)]
        int Calibrateable { [DispId(106)][TypeLibFunc(64)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        
        /// <summary>
        /// Unlike its neighbours, DoCalibration carries no TypeLibFunc flag, so it is not marked
        /// hidden.
        /// </summary>
        [DispId(107)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DoCalibration();
        
        /// <summary>
        /// DispId 0 is DISPID_VALUE, the default member, so late-bound callers reach this indexer
        /// without naming it. The index travels as a VARIANT, so an int goes as VT_I4 and a string
        /// as VT_BSTR.
        /// </summary>
        [DispId(0)]
        object this[[In()] [MarshalAs(UnmanagedType.Struct)] object vIndex] { [DispId(0)][TypeLibFunc(64)][return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        
        [DispId(108)]
        int TotalSubNodes { [DispId(108)][TypeLibFunc(64)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        
        /// <summary>
        /// The setter hands an IDispatch reference to the object. A managed object assigned here
        /// must be exposable to COM as IDispatch, or marshaling fails.
        /// </summary>
        [DispId(200)]
        object PhysicalDevice { [DispId(200)][TypeLibFunc(64)][return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(200)][TypeLibFunc(64)] [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] [param: MarshalAs(UnmanagedType.IDispatch)] set; }
        
        [DispId(201)]
        object PhysicalDevice_Choices { [DispId(201)][TypeLibFunc(64)][return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        
        /// <summary>
        /// From DispId 300 the members are the object's own values. Doubles cross as 8-byte floats
        /// and ints as 32-bit signed values, with no range checks on the managed side.
        /// </summary>
        [DispId(300)]
        string Type { [DispId(300)][TypeLibFunc(64)][return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(300)][TypeLibFunc(64)] [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] [param: MarshalAs(UnmanagedType.BStr)] set; }
        
        [DispId(301)]
        double Magnification { [DispId(301)][TypeLibFunc(64)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(301)][TypeLibFunc(64)] [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] set; }
        
        [DispId(302)]
        double NumericalAperture { [DispId(302)][TypeLibFunc(64)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(302)][TypeLibFunc(64)] [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] set; }
        
        /// <summary>
        /// Distances have read-only companion *_Unit strings (304, 318, 320). The double is in
        /// whatever unit that string reports, so read both rather than assuming a unit.
        /// </summary>
        [DispId(303)]
        double FreeWorkingDistance { [DispId(303)][TypeLibFunc(64)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(303)][TypeLibFunc(64)] [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] set; }
        
        [DispId(304)]
        string FreeWorkingDistance_Unit { [DispId(304)][TypeLibFunc(64)][return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        
        [DispId(305)]
        string Immersion { [DispId(305)][TypeLibFunc(64)][return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(305)][TypeLibFunc(64)] [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] [param: MarshalAs(UnmanagedType.BStr)] set; }
        
        /// <summary>
        /// DispIds skip 306–310. IDispatch matches by ID, not by position, so gaps are harmless,
        /// but each ID must equal the one the server assigns.
        /// </summary>
        [DispId(311)]
        int OrderNumber { [DispId(311)][TypeLibFunc(64)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(311)][TypeLibFunc(64)] [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] set; }
        
        [DispId(312)]
        int UV { [DispId(312)][TypeLibFunc(64)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(312)][TypeLibFunc(64)] [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] set; }
        
        [DispId(313)]
        object UV_Choices { [DispId(313)][TypeLibFunc(64)][return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        
        [DispId(314)]
        int ColorRef { [DispId(314)][TypeLibFunc(64)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(314)][TypeLibFunc(64)] [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] set; }
        
        [DispId(315)]
        string CoverGlass { [DispId(315)][TypeLibFunc(64)][return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(315)][TypeLibFunc(64)] [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] [param: MarshalAs(UnmanagedType.BStr)] set; }
        
        [DispId(316)]
        string Technique { [DispId(316)][TypeLibFunc(64)][return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(316)][TypeLibFunc(64)] [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] [param: MarshalAs(UnmanagedType.BStr)] set; }
        
        [DispId(317)]
        double ResolutionXY { [DispId(317)][TypeLibFunc(64)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(317)][TypeLibFunc(64)] [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] set; }
        
        [DispId(318)]
        string ResolutionXY_Unit { [DispId(318)][TypeLibFunc(64)][return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        
        [DispId(319)]
        double ResolutionXZ { [DispId(319)][TypeLibFunc(64)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(319)][TypeLibFunc(64)] [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] set; }
        
        [DispId(320)]
        string ResolutionXZ_Unit { [DispId(320)][TypeLibFunc(64)][return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        
        /// <summary>
        /// UVLensOld and UVLensNew are each paired with a *_Choices VARIANT. Only the server
        /// decides which strings the setters accept, since nothing managed validates them.
        /// </summary>
        [DispId(321)]
        string UVLensOld { [DispId(321)][TypeLibFunc(64)][return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(321)][TypeLibFunc(64)] [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] [param: MarshalAs(UnmanagedType.BStr)] set; }
        
        [DispId(322)]
        object UVLensOld_Choices { [DispId(322)][TypeLibFunc(64)][return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        
        [DispId(323)]
        string UVLensNew { [DispId(323)][TypeLibFunc(64)][return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(323)][TypeLibFunc(64)] [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] [param: MarshalAs(UnmanagedType.BStr)] set; }
        
        [DispId(324)]
        object UVLensNew_Choices { [DispId(324)][TypeLibFunc(64)][return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        
        [DispId(325)]
        double RelBrightness { [DispId(325)][TypeLibFunc(64)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(325)][TypeLibFunc(64)] [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] set; }
        
        [DispId(326)]
        double FocusDepth { [DispId(326)][TypeLibFunc(64)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(326)][TypeLibFunc(64)] [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] set; }
        
        [DispId(327)]
        double FocusOffset { [DispId(327)][TypeLibFunc(64)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(327)][TypeLibFunc(64)] [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] set; }
        
        [DispId(328)]
        string PhaseRing { [DispId(328)][TypeLibFunc(64)][return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(328)][TypeLibFunc(64)] [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] [param: MarshalAs(UnmanagedType.BStr)] set; }
        
        [DispId(329)]
        string ICPrism { [DispId(329)][TypeLibFunc(64)][return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(329)][TypeLibFunc(64)] [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] [param: MarshalAs(UnmanagedType.BStr)] set; }
        
        /// <summary>
        /// This is the last member and so fills the final vtable slot. New members go after it only
        /// in the order the server defines them.
        /// </summary>
        [DispId(330)]
        string Description { [DispId(330)][TypeLibFunc(64)][return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(330)][TypeLibFunc(64)] [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] [param: MarshalAs(UnmanagedType.BStr)] set; }
    }
}
