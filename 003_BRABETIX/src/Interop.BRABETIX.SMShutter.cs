/*
 * Declares the managed view of a COM dual interface whose own members are ShutterNumber, OnTime,
 * OffTime and a StateMachine link, so .NET code can call the object through its runtime callable
 * wrapper. The interface derives from IDrvStateMachineDevice but repeats each inherited member
 * with new, because the CLR builds a ComImport interface's vtable only from the members it
 * declares itself, in declaration order. Removing or reordering any member, including the repeated
 * ones, would route calls to the wrong slot. Each accessor carries its own DispId and marshalling,
 * so vtable calls and late-bound IDispatch calls reach the same member.
 */
namespace BRABETIX
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The interface IDrvSMShutter.
    /// </summary>
    [ComImport]
    [Guid("27DEC21D-CAFD-11D1-9729-006008657DC4")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IDrvSMShutter : IDrvStateMachineDevice
    {
        /// <summary>
        /// InternalCall means the runtime supplies the body and forwards the call to the COM
        /// object. Because PreserveSig is not set, a failing HRESULT comes back as an exception
        /// rather than a return value.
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
            // BStr tells the marshaller to turn the BSTR returned by the getter into a managed
            // string.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(2)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // The setter takes its own vtable slot after the getter but shares DispId 2, so a
            // late-bound property put reaches the same member. The In attribute marks the value as
            // passed to the callee only.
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
            // With only a getter declared there is no put slot for DispId 3, so assigning ID does
            // not compile.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(3)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
        }

        /// <summary>
        /// The class name goes out as a BSTR and the result comes back as an IDispatch pointer
        /// wrapped in a plain object. Callers must cast it to a known interface or use late binding
        /// to reach its members.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(100)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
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
            // UnmanagedType.Struct on an object return means a VARIANT. The runtime converts it to
            // whatever managed type the variant holds, such as a boxed value or an array, so
            // callers should check the runtime type before using it.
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
        /// Unlike its neighbours, DoCalibration has no TypeLibFunc attribute. That only affects
        /// whether type-library browsers show it, not how it is called.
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
            // DispId 0 makes the indexer the default member, so a late-bound caller can index the
            // object directly. The index travels as a VARIANT and the result comes back as
            // IDispatch.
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
        /// Gets or sets the StateMachine.
        /// </summary>
        [DispId(300)]
        object StateMachine
        {
            // Both directions use IDispatch, so the getter returns a wrapped COM object and the
            // setter hands over an interface pointer rather than a copy.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(300)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(300)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.IDispatch)]
            set;
        }

        /// <summary>
        /// Gets the StateMachine_Choices.
        /// </summary>
        [DispId(301)]
        object StateMachine_Choices
        {
            // Follows the same VARIANT return pattern as State_Choices, so the managed type of the
            // result depends on what the object puts in the variant.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(301)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        /// Gets or sets the ShutterNumber.
        /// </summary>
        [DispId(400)]
        int ShutterNumber
        {
            // A managed int maps directly to a 32-bit COM integer, so no MarshalAs is needed here
            // or on the timing properties below.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(400)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
            // The managed side does no range check. Any int is passed straight to the COM object,
            // which accepts it or fails the call with an HRESULT.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(400)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Gets or sets the OnTime.
        /// </summary>
        [DispId(401)]
        int OnTime
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(401)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
            // OnTime sits at DispId 401, directly after ShutterNumber at 400. Late-bound callers
            // depend on these IDs matching the object's type library.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(401)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Gets or sets the OffTime.
        /// </summary>
        [DispId(402)]
        int OffTime
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(402)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            get;
            // OffTime's setter is the last slot in this vtable, so any new member must be added
            // after it to keep the existing slot offsets intact.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(402)]
            [TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In()]
            set;
        }
    }
}
