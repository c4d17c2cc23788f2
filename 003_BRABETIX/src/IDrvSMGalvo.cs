/*
 * Declares the COM interop contract for a native galvo device object, so managed code can call it
 * early-bound through the vtable or late-bound through the DispId numbers. Its members cover
 * node-tree access (Add, the indexer, SubNodes, TotalSubNodes), state and state-machine binding
 * with their _Choices lists, calibration, and paired Min/Max tuning limits. No state is held on
 * the managed side, so every call or property access goes to the native object.
 */
namespace BRABETIX
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Guid is the IID requested through QueryInterface when a COM object is cast to this
    /// interface, and changing it makes that cast fail. Vtable slots follow declaration order and
    /// count only the members declared here, so reordering, inserting or removing one shifts every
    /// later slot and sends calls to the wrong native method.
    /// </summary>
    [Guid("759141D1-6738-11D1-94E7-00A02479E7D5")]
    [TypeLibType((short)4176)]
    [ComImport]
    public interface IDrvSMGalvo : IDrvStateMachineDevice
    {
        /// <summary>
        /// ComImport with InternalCall means the runtime supplies the body and forwards the call to
        /// the native object; a failing HRESULT comes back as an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        [TypeLibFunc((short)0x40)]
        void Beep();
        /// <summary>
        /// Getter and setter share DispId 2, so a late-bound caller uses one id and chooses get or
        /// put by call kind; the string is marshalled as a BSTR both ways.
        /// </summary>
        [DispId(2)]
        string Name { [DispId(2), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short)0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(2), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short)0x40)] set; }
        [DispId(3)]
        int ID { [MethodImpl(MethodImplOptions.InternalCall), DispId(3), TypeLibFunc((short)0x40)] get; }
        /// <summary>
        /// The class name goes in as a BSTR and the result comes back as an IDispatch pointer typed
        /// as plain object, so callers must cast it to a concrete interface themselves.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc((short)0x40)]
        [DispId(100)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);
        [DispId(0x65)]
        string Class { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short)0x40), DispId(0x65)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x66)]
        int SubNodes { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short)0x40), DispId(0x66)] get; }
        [DispId(0x67)]
        int RefCount { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short)0x40), DispId(0x67)] get; }
        [DispId(0x68)]
        int State { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68), TypeLibFunc((short)0x40)] get; }
        /// <summary>
        /// UnmanagedType.Struct marshals the result as a VARIANT, so the managed type of the value
        /// depends on what the native side stores in it.
        /// </summary>
        [DispId(0x69)]
        object State_Choices { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x69), TypeLibFunc((short)0x40)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(0x6a)]
        int Calibrateable { [DispId(0x6a), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short)0x40)] get; }
        [DispId(0x6b)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DoCalibration();
        /// <summary>
        /// DispId 0 is DISPID_VALUE, which makes this indexer the default member for late-bound
        /// callers; the index travels as a VARIANT, so the native object decides how to read it.
        /// </summary>
        [DispId(0)]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex] { [MethodImpl(MethodImplOptions.InternalCall), DispId(0), TypeLibFunc((short)0x40)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0x6c)]
        int TotalSubNodes { [DispId(0x6c), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short)0x40)] get; }
        /// <summary>
        /// The setter takes an IDispatch pointer, so the assigned object must expose IDispatch to
        /// the native side.
        /// </summary>
        [DispId(300)]
        object StateMachine { [DispId(300), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short)0x40)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [param: In, MarshalAs(UnmanagedType.IDispatch)] [TypeLibFunc((short)0x40), DispId(300), MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0x12d)]
        object StateMachine_Choices { [DispId(0x12d), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short)0x40)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(400)]
        int ActuatorNumber { [DispId(400), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short)0x40)] get; [param: In] [DispId(400), TypeLibFunc((short)0x40), MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// The interface does not keep Min at or below Max, because no managed code runs here, so
        /// any such check can only happen in the native object.
        /// </summary>
        [DispId(0x192)]
        int GainDevMin { [TypeLibFunc((short)0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(0x192)] get; [param: In] [DispId(0x192), TypeLibFunc((short)0x40), MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0x193)]
        int GainDevMax { [DispId(0x193), TypeLibFunc((short)0x40), MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [DispId(0x193), TypeLibFunc((short)0x40), MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0x194)]
        double GainMin { [TypeLibFunc((short)0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(0x194)] get; [param: In] [DispId(0x194), TypeLibFunc((short)0x40), MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0x195)]
        double GainMax { [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short)0x40), DispId(0x195)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short)0x40), DispId(0x195)] set; }
        [DispId(0x196)]
        double OffsetMin { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x196), TypeLibFunc((short)0x40)] get; [param: In] [TypeLibFunc((short)0x40), DispId(0x196), MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0x197)]
        double OffsetMax { [DispId(0x197), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short)0x40)] get; [param: In] [DispId(0x197), TypeLibFunc((short)0x40), MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0x198)]
        int OffsetDevMin { [DispId(0x198), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short)0x40)] get; [param: In] [TypeLibFunc((short)0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(0x198)] set; }
        [DispId(0x199)]
        int OffsetDevMax { [TypeLibFunc((short)0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(0x199)] get; [param: In] [TypeLibFunc((short)0x40), MethodImpl(MethodImplOptions.InternalCall), DispId(0x199)] set; }
        /// <summary>
        /// DispIds need not be contiguous: early binding depends only on declaration order and late
        /// binding only on the number, so gaps such as 0x19a to 0x19b are harmless.
        /// </summary>
        [DispId(0x19c)]
        int PositionDevMin { [DispId(0x19c), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short)0x40)] get; [param: In] [DispId(0x19c), TypeLibFunc((short)0x40), MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0x19d)]
        int PositionDevMax { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x19d), TypeLibFunc((short)0x40)] get; [param: In] [TypeLibFunc((short)0x40), DispId(0x19d), MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// The unit properties have no setter, so their text always comes from the native object.
        /// </summary>
        [DispId(0x1a0)]
        string OffsetMin_Unit { [TypeLibFunc((short)0x40), DispId(0x1a0), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x1a1)]
        string OffsetMax_Unit { [DispId(0x1a1), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short)0x40)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// DampingDelay is a read-write integer whose unit is reported by the read-only
        /// DampingDelay_Unit property declared after it.
        /// </summary>
        [DispId(0x206)]
        int DampingDelay { [DispId(0x206), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short)0x40)] get; [param: In] [DispId(0x206), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short)0x40)] set; }
        [DispId(0x207)]
        string DampingDelay_Unit { [DispId(0x207), TypeLibFunc((short)0x40), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    }
}
