/*
 * Declares two imported COM interfaces, IDrvPanelBox and IDrvPanelBoxUSB. Through them managed
 * code calls into existing COM objects, either by vtable slot in declaration order or by IDispatch
 * using the DispId on each member. The members in the 1 to 3, 100 to 108 and 302 to 406 ranges
 * share names and DispIds across both interfaces. At 300 and 301, ComPort is replaced by
 * MC16UsbPort in the USB interface, which alone adds the two LCD settings at 407 and 408.
 */
namespace BRABETIX
{
    /// <summary>
    /// ComImport with this GUID makes the interface a view onto an existing COM interface. Casting
    /// a runtime callable wrapper to it sends QueryInterface for exactly this IID and throws
    /// InvalidCastException if the object refuses, so the GUID must not be edited. FDual with
    /// FDispatchable makes it reachable both by vtable and by IDispatch.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("CE57B891-4BC8-11D2-A13A-00104B5785F5")]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(global::System.Runtime.InteropServices.TypeLibTypeFlags.FHidden | global::System.Runtime.InteropServices.TypeLibTypeFlags.FDual | global::System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface IDrvPanelBox : BRABETIX.IDrvV24Device
    {
        /// <summary>
        /// For an imported interface the runtime assigns vtable slots from the order of the members
        /// declared here, after the IDispatch methods. Inserting, removing or reordering a member
        /// shifts every later slot, and early-bound calls then reach the wrong native method. Beep
        /// takes and returns nothing, and late-bound callers reach it as DispId 1.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        void Beep();

        /// <summary>
        /// Name is read-write and crosses the boundary as a BSTR both ways. The In attribute on the
        /// setter value marks it as passed into the COM object only, with nothing copied back.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        string Name { [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] get; [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [param: System.Runtime.InteropServices.InAttribute()] [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] set; }

        /// <summary>
        /// ID has only a getter, so no managed code can assign it through this interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        int ID { [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] get; }

        /// <summary>
        /// Add sends a class name as a BSTR and returns an IDispatch pointer wrapped as a plain
        /// object. Callers must cast it or use late binding before they can use it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(100)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object Add([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sClass);

        /// <summary>
        /// Class, SubNodes, RefCount and State are getter-only. Their values come from the COM
        /// object on every read, so nothing here caches them.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(101)]
        string Class { [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] get; }

        [System.Runtime.InteropServices.DispIdAttribute(102)]
        int SubNodes { [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] get; }

        [System.Runtime.InteropServices.DispIdAttribute(103)]
        int RefCount { [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] get; }

        [System.Runtime.InteropServices.DispIdAttribute(104)]
        int State { [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] get; }

        /// <summary>
        /// Marshalling as Struct means the value arrives as a VARIANT converted to a managed type,
        /// such as an array, a string or a boxed number. Check the runtime type of the returned
        /// object before using it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(105)]
        object State_Choices { [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] get; }

        /// <summary>
        /// Calibrateable is a 32-bit integer, not a bool, so no conversion to true or false happens
        /// at the boundary.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(106)]
        int Calibrateable { [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] get; }

        /// <summary>
        /// DoCalibration is the only method in this interface without FHidden on its own
        /// attributes. If the COM object returns a failing HRESULT, the runtime raises it as an
        /// exception here.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(107)]
        void DoCalibration();

        /// <summary>
        /// DispId 0 is the COM default-member slot, so late-bound callers reach this indexer
        /// without naming it. The index goes over as a VARIANT, so its type and meaning are left to
        /// the COM object, and the result comes back as an IDispatch object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        object this[[System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object vIndex] { [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] get; }

        /// <summary>
        /// TotalSubNodes is a separate getter at 108, and nothing here ties its value to SubNodes
        /// at 102, so do not compute one from the other.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(108)]
        int TotalSubNodes { [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] get; }

        /// <summary>
        /// ComPort is read-write and travels as an IDispatch pointer in both directions. The USB
        /// interface gives DispIds 300 and 301 to MC16UsbPort and MC16UsbPort_Choices instead.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(300)]
        object ComPort { [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] get; [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [param: System.Runtime.InteropServices.InAttribute()] [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] set; }

        /// <summary>
        /// ComPort_Choices is returned as a VARIANT like State_Choices and needs the same runtime
        /// type check.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(301)]
        object ComPort_Choices { [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] get; }

        /// <summary>
        /// Timeout is a read-write int while TimeOut_Unit at 303 is getter-only. A caller can
        /// change the number but not the unit string paired with it by DispId.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(302)]
        int Timeout { [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] get; [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [param: System.Runtime.InteropServices.InAttribute()] set; }

        /// <summary>
        /// Every _Unit member in both interfaces is a getter-only BSTR. Keep them declared right
        /// after their settable int so the slot order stays as it is.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(303)]
        string TimeOut_Unit { [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] get; }

        /// <summary>
        /// Panels opens the 400 range of read-write ints. The interface enforces no range on them,
        /// so any check happens inside the COM object and surfaces as an exception on the setter.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(400)]
        int Panels { [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] get; [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [param: System.Runtime.InteropServices.InAttribute()] set; }

        /// <summary>
        /// Renaming ShuttdownTimeout in managed code would change neither its DispId nor its slot.
        /// It would still break every managed caller compiled against this spelling.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(401)]
        int ShuttdownTimeout { [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] get; [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [param: System.Runtime.InteropServices.InAttribute()] set; }

        /// <summary>
        /// ShuttdownTimeout_Unit sits at 402, directly after the 401 value it is paired with by
        /// number.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(402)]
        string ShuttdownTimeout_Unit { [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] get; }

        /// <summary>
        /// SleepTime follows the same read-write int pattern at 403, with In on its setter.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(403)]
        int SleepTime { [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] get; [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [param: System.Runtime.InteropServices.InAttribute()] set; }

        /// <summary>
        /// SleepTime_Unit is getter-only at 404.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(404)]
        string SleepTime_Unit { [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] get; }

        /// <summary>
        /// Steps is read-write at 405. No bounds exist on this side, so values go to the COM object
        /// unchanged.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(405)]
        int Steps { [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] get; [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [param: System.Runtime.InteropServices.InAttribute()] set; }

        /// <summary>
        /// Steps_Unit is the last member of IDrvPanelBox. New members added at the end leave all
        /// earlier slots unchanged.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(406)]
        string Steps_Unit { [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] get; }
    }
    
    /// <summary>
    /// IDrvPanelBoxUSB has its own GUID and derives from IDrvMC16USBDevice rather than
    /// IDrvV24Device. A given COM object may answer for either interface, both or neither, so code
    /// handling both variants must try each cast separately.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("210E8988-8158-42B3-9FAB-DD469BF95657")]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(global::System.Runtime.InteropServices.TypeLibTypeFlags.FHidden | global::System.Runtime.InteropServices.TypeLibTypeFlags.FDual | global::System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface IDrvPanelBoxUSB : BRABETIX.IDrvMC16USBDevice
    {
        /// <summary>
        /// The members from Beep up to Steps_Unit reuse the DispIds of IDrvPanelBox. Still, each
        /// interface has its own vtable, so edits to one never adjust the other.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        void Beep();

        /// <summary>
        /// Name here is again a read-write BSTR with an In-only setter value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        string Name { [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] get; [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [param: System.Runtime.InteropServices.InAttribute()] [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] set; }

        /// <summary>
        /// ID is getter-only here as well.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        int ID { [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] get; }

        /// <summary>
        /// Add again returns an IDispatch object that the caller must cast or late-bind.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(100)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object Add([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sClass);

        /// <summary>
        /// Class, SubNodes, RefCount and State repeat the getter-only block at DispIds 101 to 104.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(101)]
        string Class { [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] get; }

        [System.Runtime.InteropServices.DispIdAttribute(102)]
        int SubNodes { [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] get; }

        [System.Runtime.InteropServices.DispIdAttribute(103)]
        int RefCount { [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] get; }

        [System.Runtime.InteropServices.DispIdAttribute(104)]
        int State { [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] get; }

        /// <summary>
        /// State_Choices arrives as a VARIANT, so check its runtime type before use.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(105)]
        object State_Choices { [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] get; }

        [System.Runtime.InteropServices.DispIdAttribute(106)]
        int Calibrateable { [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] get; }

        /// <summary>
        /// DoCalibration again lacks FHidden and reports a failing HRESULT as an exception.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(107)]
        void DoCalibration();

        /// <summary>
        /// The indexer holds the default-member DispId 0 in this interface too, taking a VARIANT
        /// index and returning IDispatch.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        object this[[System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object vIndex] { [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] get; }

        [System.Runtime.InteropServices.DispIdAttribute(108)]
        int TotalSubNodes { [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] get; }

        /// <summary>
        /// MC16UsbPort takes DispId 300, the slot ComPort has in IDrvPanelBox. Late-bound code
        /// calling DispId 300 therefore gets whichever port property the object exposes.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(300)]
        object MC16UsbPort { [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] get; [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [param: System.Runtime.InteropServices.InAttribute()] [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] set; }

        /// <summary>
        /// MC16UsbPort_Choices is a VARIANT at 301 and needs a runtime type check like the other
        /// _Choices members.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(301)]
        object MC16UsbPort_Choices { [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] get; }

        /// <summary>
        /// Timeout and the members up to Steps_Unit match IDrvPanelBox in type, accessors and
        /// DispId.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(302)]
        int Timeout { [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] get; [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [param: System.Runtime.InteropServices.InAttribute()] set; }

        [System.Runtime.InteropServices.DispIdAttribute(303)]
        string TimeOut_Unit { [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] get; }

        /// <summary>
        /// Panels is read-write with no range enforced on this side.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(400)]
        int Panels { [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] get; [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [param: System.Runtime.InteropServices.InAttribute()] set; }

        [System.Runtime.InteropServices.DispIdAttribute(401)]
        int ShuttdownTimeout { [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] get; [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [param: System.Runtime.InteropServices.InAttribute()] set; }

        [System.Runtime.InteropServices.DispIdAttribute(402)]
        string ShuttdownTimeout_Unit { [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] get; }

        [System.Runtime.InteropServices.DispIdAttribute(403)]
        int SleepTime { [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] get; [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [param: System.Runtime.InteropServices.InAttribute()] set; }

        [System.Runtime.InteropServices.DispIdAttribute(404)]
        string SleepTime_Unit { [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] get; }

        [System.Runtime.InteropServices.DispIdAttribute(405)]
        int Steps { [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] get; [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [param: System.Runtime.InteropServices.InAttribute()] set; }

        [System.Runtime.InteropServices.DispIdAttribute(406)]
        string Steps_Unit { [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] get; }

        /// <summary>
        /// LCD_Intensity at 407 exists only on this interface. Code holding just an IDrvPanelBox
        /// cannot reach it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(407)]
        int LCD_Intensity { [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] get; [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [param: System.Runtime.InteropServices.InAttribute()] set; }

        /// <summary>
        /// LCD_Contrast is declared last, so new members belong after it to keep every existing
        /// slot stable.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(408)]
        int LCD_Contrast { [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] get; [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)] [param: System.Runtime.InteropServices.InAttribute()] set; }
    }
}
