/*
 * Declares managed views of three COM dual interfaces so that .NET code can call objects of an
 * external COM server either through their vtable or through IDispatch. Each interface is
 * ComImport with a fixed GUID. Casting a runtime-callable wrapper to one of them makes the runtime
 * QueryInterface for that GUID, and the cast throws InvalidCastException if the object lacks it.
 * All three share one member block with DISPIDs 1–3, 100–108 and 200–201, then diverge at 300:
 * IObjectiveSlot uses 300–301 for SlotEntry members, while the panel interfaces use 300–303 for
 * timeout and priority members.
 */
namespace BRABETIX
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The flags mark the interface as hidden, dual and dispatchable. Bound early, calls go through
    /// the vtable, which starts after the seven IUnknown and IDispatch slots and follows the
    /// declaration order below. Moving a member shifts every later slot and sends calls to the
    /// wrong COM method.
    /// </summary>
    [ComImport()]
    [Guid("5C652601-C314-11D1-94FF-00A02479E7D5")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IObjectiveSlot : ISlot
    {
        /// <summary>
        /// InternalCall with no body: the runtime forwards the call to the COM object. Because
        /// PreserveSig is absent, a failing HRESULT surfaces as a COMException rather than a return
        /// value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(1)]
        void Beep();

        /// <summary>
        /// The name crosses as a BSTR both ways. The getter's BSTR is copied into a managed string
        /// and released by the marshaler, and the setter sends an input-only BSTR.
        /// </summary>
        [DispId(2)]
        string Name
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(3)]
        int ID
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }

        /// <summary>
        /// sClass goes out as an input-only BSTR. The returned pointer is wrapped as an
        /// IDispatch-based object, so callers must cast it to a concrete interface or use late
        /// binding to reach its members. Which classes are accepted, and what an unknown one
        /// yields, is up to the COM object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(100)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);

        [DispId(101)]
        string Class
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// SubNodes, RefCount, State and Calibrateable are read-only ints with no setter. They are
        /// blittable, so they need no MarshalAs and pass through unchanged.
        /// </summary>
        [DispId(102)]
        int SubNodes
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }

        [DispId(103)]
        int RefCount
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }

        [DispId(104)]
        int State
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }

        /// <summary>
        /// UnmanagedType.Struct marshals the result as a VARIANT. The managed object can therefore
        /// be a boxed scalar, a string, an array, or null for an empty VARIANT, depending on what
        /// the COM side returns.
        /// </summary>
        [DispId(105)]
        object State_Choices
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        [DispId(106)]
        int Calibrateable
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }

        /// <summary>
        /// DoCalibration is the only member in this block without FHidden, so type-library browsers
        /// list it. It still lacks PreserveSig, so a failure throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(107)]
        void DoCalibration();

        /// <summary>
        /// DISPID 0 makes this the default member, so late-bound callers reach it by invoking the
        /// object itself with one argument. vIndex travels as a VARIANT, letting a caller pass an
        /// int such as 2 or a string; how it is read is left to the COM object.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex]
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        /// <summary>
        /// Read-only count, declared after the indexer although its DISPID is 108. Vtable order
        /// comes from declaration order, not from DISPID, so this position must stay.
        /// </summary>
        [DispId(108)]
        int TotalSubNodes
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }

        /// <summary>
        /// The setter marshals the assigned value as an IDispatch pointer, so it must be a COM
        /// object or a managed object the runtime can expose through IDispatch.
        /// </summary>
        [DispId(200)]
        object PhysicalDevice
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In, MarshalAs(UnmanagedType.IDispatch)]
            set;
        }

        [DispId(201)]
        object PhysicalDevice_Choices
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        /// On IPanelBox, DISPIDs 300 and 301 name different members. A late-bound call made by
        /// number alone must know which interface the object implements.
        /// </summary>
        [DispId(300)]
        object SlotEntry_Choices
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        /// SlotEntry is declared after SlotEntry_Choices although its DISPID is higher. Swapping
        /// the two would swap their vtable slots.
        /// </summary>
        [DispId(301)]
        object SlotEntry
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In, MarshalAs(UnmanagedType.IDispatch)]
            set;
        }
    }

    /// <summary>
    /// The first fifteen members match IObjectiveSlot's in order, DISPID and marshaling. They are
    /// declared again here because the runtime builds a ComImport interface's vtable only from that
    /// interface's own declarations.
    /// </summary>
    [ComImport()]
    [Guid("CE57B892-4BC8-11D2-A13A-00104B5785F5")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IPanelBox : ILogicalDevice
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(1)]
        void Beep();

        [DispId(2)]
        string Name
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(3)]
        int ID
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(100)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);

        [DispId(101)]
        string Class
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(102)]
        int SubNodes
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }

        [DispId(103)]
        int RefCount
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }

        [DispId(104)]
        int State
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }

        [DispId(105)]
        object State_Choices
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        [DispId(106)]
        int Calibrateable
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(107)]
        void DoCalibration();

        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex]
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(108)]
        int TotalSubNodes
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }

        [DispId(200)]
        object PhysicalDevice
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In, MarshalAs(UnmanagedType.IDispatch)]
            set;
        }

        [DispId(201)]
        object PhysicalDevice_Choices
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        /// A plain int setter with no managed-side range check. If the COM object rejects a value,
        /// the rejection arrives as a COMException from the failing HRESULT.
        /// </summary>
        [DispId(300)]
        int ShuttdownTimeout
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In]
            set;
        }

        /// <summary>
        /// Read-only BSTR with no setter, so this value can only be read through this interface.
        /// </summary>
        [DispId(301)]
        string ShuttdownTimeout_Unit
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Read-write int; any int value is passed through unchecked, as with ShuttdownTimeout.
        /// </summary>
        [DispId(302)]
        int ThreadPriority
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In]
            set;
        }

        /// <summary>
        /// Returned as a VARIANT, like the other _Choices members, so the managed result's type
        /// depends on what the COM object fills in.
        /// </summary>
        [DispId(303)]
        object ThreadPriority_Choices
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
    }

    /// <summary>
    /// IPanelBoxEx declares no member beyond the nineteen of IPanelBox. It lets the object be
    /// reached under a second GUID. Every member is repeated with new, in the same order and with
    /// the same DISPIDs, so this interface's vtable lines up with the COM layout.
    /// </summary>
    [ComImport()]
    [Guid("86D169A0-447A-4A5C-9578-E1C654A01881")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IPanelBoxEx : IPanelBox
    {
        /// <summary>
        /// new hides the inherited IPanelBox member and gives this declaration its own slot in
        /// IPanelBoxEx's vtable. Calls made through an IPanelBox reference still use IPanelBox's
        /// slot.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(1)]
        new void Beep();

        [DispId(2)]
        new string Name
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(3)]
        new int ID
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(100)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        new object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);

        [DispId(101)]
        new string Class
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(102)]
        new int SubNodes
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }

        [DispId(103)]
        new int RefCount
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }

        [DispId(104)]
        new int State
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }

        [DispId(105)]
        new object State_Choices
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        [DispId(106)]
        new int Calibrateable
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(107)]
        new void DoCalibration();

        /// <summary>
        /// The indexer is redeclared as the default member with DISPID 0. C# code holding an
        /// IPanelBoxEx reference binds to this one rather than the hidden IPanelBox indexer.
        /// </summary>
        [DispId(0)]
        new object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex]
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(108)]
        new int TotalSubNodes
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }

        [DispId(200)]
        new object PhysicalDevice
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In, MarshalAs(UnmanagedType.IDispatch)]
            set;
        }

        [DispId(201)]
        new object PhysicalDevice_Choices
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        /// Same position and DISPID as in IPanelBox. If they differed, early-bound calls would
        /// reach whichever method the COM vtable holds at that position.
        /// </summary>
        [DispId(300)]
        new int ShuttdownTimeout
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In]
            set;
        }

        [DispId(301)]
        new string ShuttdownTimeout_Unit
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(302)]
        new int ThreadPriority
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In]
            set;
        }

        /// <summary>
        /// Last vtable slot of IPanelBoxEx. Members added to the COM interface later would have to
        /// be declared after this one.
        /// </summary>
        [DispId(303)]
        new object ThreadPriority_Choices
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
    }
}
