/*
 * Declares the managed view of a COM dual interface derived from IPhysicalDevice, adding speed and
 * phase bounds, an internal magnification and a system type with its choices. Every inherited
 * member is declared again with new, in the same order as the base, because the vtable of a
 * ComImport interface comes only from its own declarations. The added properties follow in the
 * order the COM object lays out its slots. Their DispIds are not contiguous (300, 302, 304, 305,
 * 310, 311, 312), and each one must match the object's type library exactly.
 */
namespace BRABETIX
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The interface IDrvScanCtrlSimulator.
    /// </summary>
    [ComImport]
    [Guid("F77F8391-A777-11D1-94F9-00A02479E7D5")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IDrvScanCtrlSimulator : IPhysicalDevice
    {
        /// <summary>
        /// The body comes from the runtime, which forwards the call through the wrapper to the COM
        /// object. An error HRESULT is raised as an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        new void Beep();

        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        [DispId(2)]
        new string Name
        {
            // The getter's BSTR result is converted to a managed string by the BStr marshalling.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(2)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // This setter occupies the slot directly after the getter. Both use DispId 2, so
            // late-bound puts and gets name the same member.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(2)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Gets the ID.
        /// </summary>
        [DispId(3)]
        new int ID
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(3)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }

        /// <summary>
        /// Attribute order is irrelevant: TypeLibFunc before DispId here changes nothing compared
        /// with the other Add declarations. The returned IDispatch arrives as an untyped object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(100)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        new object Add([In()][MarshalAs(UnmanagedType.BStr)] string sClass);

        /// <summary>
        /// Gets the Class.
        /// </summary>
        [DispId(101)]
        new string Class
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(101)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Gets the SubNodes.
        /// </summary>
        [DispId(102)]
        new int SubNodes
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(102)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }

        /// <summary>
        /// Gets the RefCount.
        /// </summary>
        [DispId(103)]
        new int RefCount
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(103)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }

        /// <summary>
        /// Gets the State.
        /// </summary>
        [DispId(104)]
        new int State
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(104)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }

        /// <summary>
        /// Gets the State_Choices.
        /// </summary>
        [DispId(105)]
        new object State_Choices
        {
            // The VARIANT result can hold any automation type, so the managed object returned may
            // be a boxed value, a string or an array.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(105)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        /// Gets the Calibrateable.
        /// </summary>
        [DispId(106)]
        new int Calibrateable
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(106)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }

        /// <summary>
        /// DoCalibration has no return value. A failure from the COM side surfaces as an exception
        /// on the calling thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(107)]
        new void DoCalibration();

        /// <summary>
        /// Gets the item at vIndex.
        /// </summary>
        /// <param name="vIndex">The vIndex.</param>
        /// <returns>The object.</returns>
        [DispId(0)]
        new object this[
            [In()]
            [MarshalAs(UnmanagedType.Struct)] object vIndex]
        {
            // DispId 0 is the default member used when a late-bound caller indexes the object. The
            // index is marshalled as a VARIANT.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        /// <summary>
        /// Gets the TotalSubNodes.
        /// </summary>
        [DispId(108)]
        new int TotalSubNodes
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(108)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }

        /// <summary>
        /// Gets or sets the SpeedDevMin.
        /// </summary>
        [DispId(300)]
        int SpeedDevMin
        {
            // SpeedDevMin uses DispId 300, and SpeedDevMax uses 302. The skipped number has no
            // member here, and the gap does not affect the vtable, which depends only on
            // declaration order.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(300)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
            // The int is passed as a 32-bit value with no managed-side validation. It is also not
            // compared with SpeedDevMax, so a minimum above the maximum is forwarded unchanged.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(300)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Gets or sets the SpeedDevMax.
        /// </summary>
        [DispId(302)]
        int SpeedDevMax
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(302)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(302)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Gets or sets the PhaseDevMin.
        /// </summary>
        [DispId(304)]
        int PhaseDevMin
        {
            // PhaseDevMin and PhaseDevMax use consecutive IDs 304 and 305, unlike the speed pair,
            // so the spacing of DispIds carries no meaning for callers.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(304)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(304)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Gets or sets the PhaseDevMax.
        /// </summary>
        [DispId(305)]
        int PhaseDevMax
        {
            // As with the speed bounds, the getter returns whatever the COM object holds. Nothing
            // here keeps the minimum at or below the maximum.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(305)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(305)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Gets or sets the InternalMagnification.
        /// </summary>
        [DispId(310)]
        double InternalMagnification
        {
            // The double crosses as a 64-bit floating-point value with no conversion, so
            // fractional values such as 1.5 round-trip exactly.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(310)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
            // The setter forwards any double, including zero, negative or NaN values. Whether such
            // a value is accepted is decided by the COM object, which signals refusal through an
            // HRESULT exception.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(310)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Gets or sets the SystemType.
        /// </summary>
        [DispId(311)]
        int SystemType
        {
            // SystemType is a plain int. SystemType_Choices below returns the set to pick from,
            // but the setter does not check against it.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(311)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(311)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Gets the SystemType_Choices.
        /// </summary>
        [DispId(312)]
        object SystemType_Choices
        {
            // SystemType_Choices is the last slot in this vtable, so new members belong after it.
            // Its VARIANT result is converted to whatever managed type the variant holds.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(312)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
    }
}
