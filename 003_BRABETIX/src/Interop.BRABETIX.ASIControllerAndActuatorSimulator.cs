namespace BRABETIX
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Provide access to the Component Object Model (COM) component DrvASIController.
    /// </summary>
    [ComImport]
    [Guid("826E575E-77C8-4BA2-A78D-FDE5E1468ED7")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IDrvASIController : IDrvV24Device
    {
   
        /// <summary>
        /// Provide access to the native Component Object Model (COM) component method Beep.
        /// </summary>
        [DispId(1)]
        [TypeLibFunc((short)(0x0040))]
        new void Beep();

        /// <summary>
        /// Provide access to the native Component Object Model (COM) component property Name.
        /// </summary>
        [DispId(2)]
        new string Name
        {
            // TypeLibFunc 0x0040 is the FHidden flag. It only hides this accessor from
            // type-library browsers, and calls through the vtable or IDispatch still reach it.
            [TypeLibFunc((short)(0x0040))]
            [DispId(2)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;

            // The getter is declared before the setter because a ComImport interface takes its
            // vtable slots from declaration order. Swapping them would send each call to the wrong
            // native slot.
            [TypeLibFunc((short)(0x0040))]
            [DispId(2)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Provide access to the native Component Object Model (COM) component property ID.
        /// </summary>
        [DispId(3)]
        new int ID
        {
            // ID has no setter here. Adding one would insert a vtable slot and shift every later
            // member, so this layout must follow the native interface exactly.
            [TypeLibFunc((short)(0x0040))]
            [DispId(3)]
            get;
        }

        /// <summary>
        /// Provide access to the native Component Object Model (COM) component method Add.
        /// </summary>
        [DispId(100)]
        [TypeLibFunc((short)(0x0040))]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        new object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);

        /// <summary>
        /// Provide access to the native Component Object Model (COM) component property Class.
        /// </summary>
        [DispId(101)]
        new string Class
        {
            // Base-interface members are redeclared with new because COM interop does not place
            // inherited members into this interface's vtable. Dropping or moving one misaligns
            // every later slot.
            [TypeLibFunc((short)(0x0040))]
            [DispId(101)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Provide access to the native Component Object Model (COM) component property SubNodes.
        /// </summary>
        [DispId(102)]
        new int SubNodes
        {
            [TypeLibFunc((short)(0x0040))]
            [DispId(102)]
            get;
        }

        /// <summary>
        /// Provide access to the native Component Object Model (COM) component property RefCount.
        /// </summary>
        [DispId(103)]
        new int RefCount
        {
            [TypeLibFunc((short)(0x0040))]
            [DispId(103)]
            get;
        }

        /// <summary>
        /// Provide access to the native Component Object Model (COM) component property State.
        /// </summary>
        [DispId(104)]
        new int State
        {
            [TypeLibFunc((short)(0x0040))]
            [DispId(104)]
            get;
        }

        /// <summary>
        /// Provide access to the native Component Object Model (COM) component property State_Choices.
        /// </summary>
        [DispId(105)]
        new object State_Choices
        {
            // UnmanagedType.Struct marshals the result as a VARIANT, so callers receive whatever
            // boxed value or array the native side puts in it.
            [TypeLibFunc((short)(0x0040))]
            [DispId(105)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        /// Provide access to the native Component Object Model (COM) component property Calibrateable.
        /// </summary>
        [DispId(106)]
        new int Calibrateable
        {
            [TypeLibFunc((short)(0x0040))]
            [DispId(106)]
            get;
        }

        /// <summary>
        /// Provide access to the native Component Object Model (COM) component method DoCalibration.
        /// </summary>
        [DispId(107)]
        new void DoCalibration();

        /// <summary>
        /// Provide access to the native Component Object Model (COM) component property this.
        /// </summary>
        [DispId(0)]
        new object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex]
        {
            // DispId 0 is the default-member id, so late-bound callers can index the object
            // directly. vIndex travels as a VARIANT, so the native side receives the type the
            // caller boxed.
            [TypeLibFunc((short)(0x0040))]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        /// <summary>
        /// Provide access to the native Component Object Model (COM) component property TotalSubNodes.
        /// </summary>
        [DispId(108)]
        new int TotalSubNodes
        {
            [TypeLibFunc((short)(0x0040))]
            [DispId(108)]
            get;
        }

        /// <summary>
        /// Provide access to the native Component Object Model (COM) component property ComPort.
        /// </summary>
        [DispId(300)]
        new object ComPort
        {
            // ComPort comes back as an IDispatch pointer, so it must be used late-bound or cast to
            // a matching ComImport interface.
            [TypeLibFunc((short)(0x0040))]
            [DispId(300)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;

            // [param: In] passes the value to the native side only. The object set here is
            // marshaled as an IDispatch pointer, so it has to expose IDispatch or marshaling
            // fails.
            [TypeLibFunc((short)(0x0040))]
            [DispId(300)]
            [param: In]
            [param: MarshalAs(UnmanagedType.IDispatch)]
            set;
        }

        /// <summary>
        /// Provide access to the native Component Object Model (COM) component property ComPort_Choices.
        /// </summary>
        [DispId(301)]
        new object ComPort_Choices
        {
            [TypeLibFunc((short)(0x0040))]
            [DispId(301)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        /// Provide access to the native Component Object Model (COM) component property Timeout.
        /// </summary>
        [DispId(302)]
        new int Timeout
        {
            // Timeout is a plain int, and its unit is reported separately by TimeOut_Unit at
            // DispId 303.
            [TypeLibFunc((short)(0x0040))]
            [DispId(302)]
            get;

            [TypeLibFunc((short)(0x0040))]
            [DispId(302)]
            [param: In]
            set;
        }

        /// <summary>
        /// Provide access to the native Component Object Model (COM) component property TimeOut_Unit.
        /// </summary>
        [DispId(303)]
        new string TimeOut_Unit
        {
            // TimeOut_Unit is read-only, and its text comes from the native side. Note that its
            // spelling differs from Timeout.
            [TypeLibFunc((short)(0x0040))]
            [DispId(303)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Provide access to the native Component Object Model (COM) component property MotorNumber.
        /// </summary>
        [DispId(406)]
        new int MotorNumber
        {
            // DispIds jump from 303 to 406 here and skip 408 further down. Late-bound callers
            // depend on these exact numbers, so they must match the native type library rather
            // than be renumbered.
            [TypeLibFunc((short)(0x0040))]
            [DispId(406)]
            get;

            [TypeLibFunc((short)(0x0040))]
            [DispId(406)]
            [param: In]
            set;
        }

        /// <summary>
        /// Provide access to the native Component Object Model (COM) component property TestDelay.
        /// </summary>
        [DispId(407)]
        new int TestDelay
        {
            [TypeLibFunc((short)(0x0040))]
            [DispId(407)]
            get;

            [TypeLibFunc((short)(0x0040))]
            [DispId(407)]
            [param: In]
            set;
        }

        /// <summary>
        /// Provide access to the native Component Object Model (COM) component property PosDelayGap0.
        /// </summary>
        [DispId(409)]
        new int PosDelayGap0
        {
            // PosDelayGap0 to PosDelayGap3 keep consecutive DispIds 409 to 412. Their vtable slots
            // follow this declaration order, so they cannot be reordered.
            [TypeLibFunc((short)(0x0040))]
            [DispId(409)]
            get;

            [TypeLibFunc((short)(0x0040))]
            [DispId(409)]
            [param: In]
            set;
        }

        /// <summary>
        /// Provide access to the native Component Object Model (COM) component property PosDelayGap1.
        /// </summary>
        [DispId(410)]
        new int PosDelayGap1
        {
            [TypeLibFunc((short)(0x0040))]
            [DispId(410)]
            get;

            [TypeLibFunc((short)(0x0040))]
            [DispId(410)]
            [param: In]
            set;
        }

        /// <summary>
        /// Provide access to the native Component Object Model (COM) component property PosDelayGap2.
        /// </summary>
        [DispId(411)]
        new int PosDelayGap2
        {
            [TypeLibFunc((short)(0x0040))]
            [DispId(411)]
            get;

            [TypeLibFunc((short)(0x0040))]
            [DispId(411)]
            [param: In]
            set;
        }

        /// <summary>
        /// Provide access to the native Component Object Model (COM) component property PosDelayGap3.
        /// </summary>
        [DispId(412)]
        new int PosDelayGap3
        {
            [TypeLibFunc((short)(0x0040))]
            [DispId(412)]
            get;

            [TypeLibFunc((short)(0x0040))]
            [DispId(412)]
            [param: In]
            set;
        }
    }

    /// <summary>
    /// Provide access to the Component Object Model (COM) component DrvActuatorSimulator.
    /// </summary>
    [ComImport]
    [Guid("4D7EEBC1-A3C7-11D1-94F8-00A02479E7D5")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IDrvActuatorSimulator : IPhysicalDevice
    {
   
        /// <summary>
        /// Provide access to the native Component Object Model (COM) component method Beep.
        /// </summary>
        [DispId(1)]
        [TypeLibFunc((short)(0x0040))]
        new void Beep();

        /// <summary>
        /// Provide access to the native Component Object Model (COM) component property Name.
        /// </summary>
        [DispId(2)]
        new string Name
        {
            // The same hidden flag, get-before-set order and new redeclaration rules from the
            // controller interface apply to this block.
            [TypeLibFunc((short)(0x0040))]
            [DispId(2)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;

            [TypeLibFunc((short)(0x0040))]
            [DispId(2)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Provide access to the native Component Object Model (COM) component property ID.
        /// </summary>
        [DispId(3)]
        new int ID
        {
            [TypeLibFunc((short)(0x0040))]
            [DispId(3)]
            get;
        }

        /// <summary>
        /// Provide access to the native Component Object Model (COM) component method Add.
        /// </summary>
        [DispId(100)]
        [TypeLibFunc((short)(0x0040))]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        new object Add([In, MarshalAs(UnmanagedType.BStr)] string sClass);

        /// <summary>
        /// Provide access to the native Component Object Model (COM) component property Class.
        /// </summary>
        [DispId(101)]
        new string Class
        {
            [TypeLibFunc((short)(0x0040))]
            [DispId(101)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Provide access to the native Component Object Model (COM) component property SubNodes.
        /// </summary>
        [DispId(102)]
        new int SubNodes
        {
            [TypeLibFunc((short)(0x0040))]
            [DispId(102)]
            get;
        }

        /// <summary>
        /// Provide access to the native Component Object Model (COM) component property RefCount.
        /// </summary>
        [DispId(103)]
        new int RefCount
        {
            [TypeLibFunc((short)(0x0040))]
            [DispId(103)]
            get;
        }

        /// <summary>
        /// Provide access to the native Component Object Model (COM) component property State.
        /// </summary>
        [DispId(104)]
        new int State
        {
            [TypeLibFunc((short)(0x0040))]
            [DispId(104)]
            get;
        }

        /// <summary>
        /// Provide access to the native Component Object Model (COM) component property State_Choices.
        /// </summary>
        [DispId(105)]
        new object State_Choices
        {
            [TypeLibFunc((short)(0x0040))]
            [DispId(105)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        /// Provide access to the native Component Object Model (COM) component property Calibrateable.
        /// </summary>
        [DispId(106)]
        new int Calibrateable
        {
            [TypeLibFunc((short)(0x0040))]
            [DispId(106)]
            get;
        }

        /// <summary>
        /// Provide access to the native Component Object Model (COM) component method DoCalibration.
        /// </summary>
        [DispId(107)]
        new void DoCalibration();

        /// <summary>
        /// Provide access to the native Component Object Model (COM) component property this.
        /// </summary>
        [DispId(0)]
        new object this[[In, MarshalAs(UnmanagedType.Struct)] object vIndex]
        {
            [TypeLibFunc((short)(0x0040))]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        /// <summary>
        /// Provide access to the native Component Object Model (COM) component property TotalSubNodes.
        /// </summary>
        [DispId(108)]
        new int TotalSubNodes
        {
            [TypeLibFunc((short)(0x0040))]
            [DispId(108)]
            get;
        }

        /// <summary>
        /// Provide access to the native Component Object Model (COM) component property ActuatorType.
        /// </summary>
        [DispId(300)]
        int ActuatorType
        {
            // ActuatorType reuses DispId 300, which is ComPort on IDrvASIController. DispIds are
            // scoped per interface, so the two do not clash as long as each call goes through its
            // own interface.
            [TypeLibFunc((short)(0x0040))]
            [DispId(300)]
            get;

            [TypeLibFunc((short)(0x0040))]
            [DispId(300)]
            [param: In]
            set;
        }

        /// <summary>
        /// Provide access to the native Component Object Model (COM) component property ActuatorType_Choices.
        /// </summary>
        [DispId(301)]
        object ActuatorType_Choices
        {
            // ActuatorType_Choices is a read-only VARIANT, marshaled the same way as
            // State_Choices.
            [TypeLibFunc((short)(0x0040))]
            [DispId(301)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        /// Provide access to the native Component Object Model (COM) component property DeviceNumber.
        /// </summary>
        [DispId(302)]
        int DeviceNumber
        {
            // Unlike ActuatorType, DeviceNumber has no setter, so its value is fixed by the native
            // side.
            [TypeLibFunc((short)(0x0040))]
            [DispId(302)]
            get;
        }

        /// <summary>
        /// Provide access to the native Component Object Model (COM) component property GainMin.
        /// </summary>
        [DispId(303)]
        int GainMin
        {
            // Gain, offset, position-deviation and scan-deviation limits come in Min/Max pairs
            // with consecutive DispIds. This interface enforces no ordering between a pair, so any
            // Min ≤ Max rule rests with the native side.
            [TypeLibFunc((short)(0x0040))]
            [DispId(303)]
            get;

            [TypeLibFunc((short)(0x0040))]
            [DispId(303)]
            [param: In]
            set;
        }

        /// <summary>
        /// Provide access to the native Component Object Model (COM) component property GainMax.
        /// </summary>
        [DispId(304)]
        int GainMax
        {
            [TypeLibFunc((short)(0x0040))]
            [DispId(304)]
            get;

            [TypeLibFunc((short)(0x0040))]
            [DispId(304)]
            [param: In]
            set;
        }

        /// <summary>
        /// Provide access to the native Component Object Model (COM) component property OffsetMin.
        /// </summary>
        [DispId(305)]
        int OffsetMin
        {
            [TypeLibFunc((short)(0x0040))]
            [DispId(305)]
            get;

            [TypeLibFunc((short)(0x0040))]
            [DispId(305)]
            [param: In]
            set;
        }

        /// <summary>
        /// Provide access to the native Component Object Model (COM) component property OffsetMax.
        /// </summary>
        [DispId(306)]
        int OffsetMax
        {
            [TypeLibFunc((short)(0x0040))]
            [DispId(306)]
            get;

            [TypeLibFunc((short)(0x0040))]
            [DispId(306)]
            [param: In]
            set;
        }

        /// <summary>
        /// Provide access to the native Component Object Model (COM) component property PositionDevMin.
        /// </summary>
        [DispId(307)]
        int PositionDevMin
        {
            [TypeLibFunc((short)(0x0040))]
            [DispId(307)]
            get;

            [TypeLibFunc((short)(0x0040))]
            [DispId(307)]
            [param: In]
            set;
        }

        /// <summary>
        /// Provide access to the native Component Object Model (COM) component property PositionDevMax.
        /// </summary>
        [DispId(308)]
        int PositionDevMax
        {
            [TypeLibFunc((short)(0x0040))]
            [DispId(308)]
            get;

            [TypeLibFunc((short)(0x0040))]
            [DispId(308)]
            [param: In]
            set;
        }

        /// <summary>
        /// Provide access to the native Component Object Model (COM) component property PositionMin.
        /// </summary>
        [DispId(309)]
        double PositionMin
        {
            // PositionMin and PositionMax are doubles, marshaled as 8-byte floating values, while
            // the neighbouring limits are 32-bit ints.
            [TypeLibFunc((short)(0x0040))]
            [DispId(309)]
            get;

            [TypeLibFunc((short)(0x0040))]
            [DispId(309)]
            [param: In]
            set;
        }

        /// <summary>
        /// Provide access to the native Component Object Model (COM) component property PositionMax.
        /// </summary>
        [DispId(310)]
        double PositionMax
        {
            [TypeLibFunc((short)(0x0040))]
            [DispId(310)]
            get;

            [TypeLibFunc((short)(0x0040))]
            [DispId(310)]
            [param: In]
            set;
        }

        /// <summary>
        /// Provide access to the native Component Object Model (COM) component property PositionMax_Unit.
        /// </summary>
        [DispId(311)]
        string PositionMax_Unit
        {
            // PositionMax_Unit comes before PositionMin_Unit in both DispId and vtable order, the
            // reverse of the value properties. Keep this order when editing, or the slots shift.
            [TypeLibFunc((short)(0x0040))]
            [DispId(311)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Provide access to the native Component Object Model (COM) component property PositionMin_Unit.
        /// </summary>
        [DispId(312)]
        string PositionMin_Unit
        {
            [TypeLibFunc((short)(0x0040))]
            [DispId(312)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Provide access to the native Component Object Model (COM) component property ScanPosDevMin.
        /// </summary>
        [DispId(313)]
        int ScanPosDevMin
        {
            [TypeLibFunc((short)(0x0040))]
            [DispId(313)]
            get;

            [TypeLibFunc((short)(0x0040))]
            [DispId(313)]
            [param: In]
            set;
        }

        /// <summary>
        /// Provide access to the native Component Object Model (COM) component property ScanPosDevMax.
        /// </summary>
        [DispId(314)]
        int ScanPosDevMax
        {
            [TypeLibFunc((short)(0x0040))]
            [DispId(314)]
            get;

            [TypeLibFunc((short)(0x0040))]
            [DispId(314)]
            [param: In]
            set;
        }

        /// <summary>
        /// Provide access to the native Component Object Model (COM) component property DampingDelay.
        /// </summary>
        [DispId(315)]
        int DampingDelay
        {
            // DampingDelay is an int, and its unit is reported separately by DampingDelay_Unit.
            [TypeLibFunc((short)(0x0040))]
            [DispId(315)]
            get;

            [TypeLibFunc((short)(0x0040))]
            [DispId(315)]
            [param: In]
            set;
        }

        /// <summary>
        /// Provide access to the native Component Object Model (COM) component property DampingDelay_Unit.
        /// </summary>
        [DispId(316)]
        string DampingDelay_Unit
        {
            [TypeLibFunc((short)(0x0040))]
            [DispId(316)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }
}
