/*
 * Declares the managed view of a COM dual interface derived from IPhysicalDevice that adds
 * ShutterNumber, OnTime and OffTime. The inherited members are repeated with new and in base
 * order, because a ComImport interface's vtable is built only from its own declarations. The three
 * added properties have the same names and types as those on IDrvSMShutter but use DispIds 300 to
 * 302 instead of 400 to 402. Late-bound code written for one interface therefore does not reach
 * these properties on the other by ID.
 */
namespace BRABETIX
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The interface IDrvShutterSimulator.
    /// </summary>
    [ComImport]
    [Guid("27DEC21F-CAFD-11D1-9729-006008657DC4")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IDrvShutterSimulator : IPhysicalDevice
    {
        /// <summary>
        /// The attribute order differs from the Beep declaration of IDrvSMShutter, but attribute
        /// order has no effect on the vtable slot or the DispId.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(1)]
        new void Beep();

        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        [DispId(2)]
        new string Name
        {
            // The BSTR coming back from the getter is converted to a managed string.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(2)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // The setter's slot follows the getter's. The string is marshalled as an In-only BSTR
            // under the shared DispId 2.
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
        /// The class name goes out as a BSTR, and an untyped IDispatch-backed object comes back
        /// that must be cast or late-bound.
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
            // The result is a VARIANT, so its managed type depends on what the COM object stores
            // in it.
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
        /// Like the other DoCalibration declarations, this one has no TypeLibFunc attribute, which
        /// only changes type-library visibility.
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
            // DispId 0 marks the default member. The VARIANT index and IDispatch result follow the
            // same pattern as the other two interfaces.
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
        /// Gets or sets the ShutterNumber.
        /// </summary>
        [DispId(300)]
        int ShutterNumber
        {
            // ShutterNumber opens the slots specific to this interface, at DispId 300. That ID is
            // used by StateMachine on IDrvSMShutter and by SpeedDevMin on IDrvScanCtrlSimulator,
            // so a DispId alone identifies a member only within one interface.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(300)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
            // The int is forwarded without validation. Any value, including zero or a negative
            // one, reaches the COM object.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(300)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Gets or sets the OnTime.
        /// </summary>
        [DispId(301)]
        int OnTime
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(301)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
            // OnTime is a plain 32-bit integer in both directions. Nothing on the managed side
            // relates it to OffTime.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(301)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Gets or sets the OffTime.
        /// </summary>
        [DispId(302)]
        int OffTime
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(302)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
            // OffTime's setter is the final vtable slot here, so members must be appended after it
            // to keep the existing offsets unchanged.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(302)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In()]
            set;
        }
    }
}
