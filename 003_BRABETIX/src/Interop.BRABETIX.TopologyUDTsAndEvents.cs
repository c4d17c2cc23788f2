/*
 * Declares COM interop contracts: the Topology automation interface, with settable properties and
 * a parameterless Do method; fixed-layout records that cross the COM boundary; and the _ITCSEvents
 * dispatch source interface, with one delegate per event. Managed callers reach Topology members
 * through their DispIds. The structs fix field order and packing so their bytes line up with the
 * native records. Event sinks implement _ITCSEvents, and the delegates repeat each event's
 * signature so the same callbacks can be used as .NET event handlers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BRABETIX
{
    /// <summary>
    /// TypeLibType 4160 is 0x1040, the dispatchable and dual flags, so the object can be called
    /// through IDispatch by DispId or through its vtable. Vtable calls follow member declaration
    /// order, so reordering members breaks them. ComImport means the COM object supplies the
    /// implementation.
    /// </summary>
    [Guid("414A535E-2729-4918-B44A-C54BB416A694")]
    [ComImport]
    [TypeLibType(4160)]
    public interface Topology
    {
        /// <summary>
        /// The getter and setter share DispId 300, and COM tells them apart by invoke kind
        /// (property get or put). Both marshal the string as a BSTR.
        /// </summary>
        [DispId(300)]
        string Source_Image { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] [DispId(300)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(300)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(301)]
        int Threshold { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(301)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(301)] [param: In] set; }
        [DispId(303)]
        bool InvertDirection { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(303)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(303)] [param: In] set; }
        [DispId(304)]
        ETopoMethod TopoMethod { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(304)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(304)] [param: In] set; }

        /// <summary>
        /// There is no PreserveSig here, so a failing HRESULT from the COM object surfaces as a
        /// .NET exception instead of a return value.
        /// </summary>
        [DispId(400)] [MethodImpl(MethodImplOptions.InternalCall)] void Do();
    }
    /// <summary>
    /// Sequential layout with Pack 4 places the fields in declaration order, aligned to at most 4
    /// bytes. Fields are matched to the native record by position, not by name, so all 34 enum
    /// fields must keep this exact order.
    /// </summary>
    [Guid("FBA7F672-8860-45AE-AEB8-76968BA37663")]
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct UDT_ALL_ENUMS
    {
        public EBinningMode BinningMode;
        public EWideFieldStackFlowMode WideFieldStackFlowMode;
        public EDataSource DataSource;
        public EZUseMode ZUseMode;
        public EATLBlockType ATLBlockType;
        public EATLSettingType ATLSettingType;
        public ECalDataPos CalDataPos;
        public EMicroscopeLightModes MicroscopeLightModes;
        public EMicroscopeFastFilterType MicroscopeFastFilterType;
        public ELambdaBandWidthMode LambdaBandWidthMode;
        public EATLUIMode ATLUIMode;
        public EFRAPDefinitionStep FRAPDefinitionStep;
        public EFRAPStep FRAPStep;
        public EFRET_ABStep FRET_ABStep;
        public EFRET_SEStep FRET_SEStep;
        public EFRET_SE_CorrectionType FRET_SE_CorrectionType;
        public EPanelBoxDisableInfo PanelBoxDisableInfo;
        public EFCS_Step FCS_Step;        
        public EFLIM_Step FLIM_Step;
        public EISM ISM;
        public ELDMEventType LDMEventType;
        public EAutoFocusMode AutoFocusMode;
        public EWFTriggerMode WFTriggerMode;
        public EExcitationLambdaModeType ExcitationLambdaModeType;
        public EWellPlateScreening_Step WellPlateScreening_Step;
        public EAutoFocusTechnique AutoFocusTechnique;
        public EInScanPauseResumeMode InScanPauseResumeMode;
        public EFlimAcquisitionTimeMode FlimAcquisitionTimeMode;
        public EAutoFocusHSRangeOperationMode AutoFocusHSRangeOperationMode;
        public EAutoFocusHSWorkflowSequence AutoFocusHSWorkflowSequence;
        public EAutoFocusHSWorkflowTimelapse AutoFocusHSWorkflowTimelapse;
        public EAutoFocusHSWorkflowZStack AutoFocusHSWorkflowZStack;
        public EAutoFocusHSWorkflowXY AutoFocusHSWorkflowXY;
        public EAutoFocusHSConfigMode AutoFocusHSConfigMode;
    }    
    
    /// <summary>
    /// With Pack 4, nIntValue sits at offset 0, fFloatValue at 4 and bIsFloatValue at 8, and the
    /// struct is padded to 12 bytes.
    /// </summary>
    [Guid("2F3A4701-8207-49C0-8C15-12C19ECB7CF3")]
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct UDT_FLASHDATASTRUCT_VARIABLE
    {
        public int nIntValue;
        public float fFloatValue;
        /// <summary>
        /// Declared as a signed byte rather than bool, so it marshals as exactly one byte instead
        /// of the 4-byte default used for bool fields.
        /// </summary>
        public sbyte bIsFloatValue;
    }
    /// <summary>
    /// Pack 8 lets the VARIANT field keep 8-byte alignment: NodeID sits at offset 0, four padding
    /// bytes follow, and Value starts at offset 8.
    /// </summary>
    [Guid("B0E15697-07DF-4D12-B1E0-50DD268D89DA")]
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct UDT_SERVERNODE_CHANGE
    {
        public int NodeID;
        /// <summary>
        /// UnmanagedType.Struct on an object field marshals it as a VARIANT, so Value can carry any
        /// automation type the server supplies for the node.
        /// </summary>
        [MarshalAs(UnmanagedType.Struct)] public object Value;
    }
    /// <summary>
    /// With Pack 4, n_dMin is at offset 0 and n_dMax at 2. The four single-byte fields fill offsets
    /// 4 through 7, nMaxHomeSteps is at 8 and nStrategy at 12, and trailing padding gives a 16-byte
    /// size.
    /// </summary>
    [Guid("F4EC5A1C-E877-4EBD-91EE-B8234C75E5F5")]
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct UDT_STEPPER_PARAMETER_VARIABLE
    {
        public short n_dMin;
        public short n_dMax;
        public byte nAccel;
        public byte nAmplH;
        public byte nAmplL;
        public sbyte bReversedDirection;
        public int nMaxHomeSteps;
        public byte nStrategy;
    }


    /// <summary>
    /// InterfaceType 2 makes this a pure dispinterface, so the source reaches sinks only through
    /// IDispatch.Invoke with the DispIds below. Member order does not matter here, but each DispId
    /// must match the source's.
    /// </summary>
    [Guid("516BFDB1-CB36-11D2-BBBA-00104B43E7C1")]
    [InterfaceType(2)]
    [TypeLibType(0x1000)]
    [ComImport]
    public interface _ITCSEvents
    {
        /// <summary>
        /// PreserveSig on every event stops HRESULT translation, so each declared return type is
        /// the real return. OnPhase passes a double back to the caller through its out parameter.
        /// </summary>
        [DispId(1)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] void OnPhase(out double pdValue);
        [DispId(2)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] void OnDetectorVoltage([In] EChannel Channel, [In] double dValue);
        [DispId(3)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] void OnScanState([In] EScanState ScanState);
        [DispId(4)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] void OnPanelBox([In] int lIncrement, [In] int lRange, [In] EPanel Panel);
        [DispId(5)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] void OnActorPos();
        [DispId(6)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] void OnZDrive([In] double ZPos);
        [DispId(7)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] void OnFrameReady([In] int Frame);
        /// <summary>
        /// TypeLibFunc 0x40 is the hidden flag. This event and the ones after it are left out of
        /// type-library browsers but are still dispatched normally.
        /// </summary>
        [DispId(8)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [TypeLibFunc(0x40)] void On4PIShutter([In] int Shutter1, [In] int Shutter2);
        [DispId(9)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [TypeLibFunc(0x40)] void OnGenericChangeMessage([MarshalAs(UnmanagedType.BStr)][In] string XMLDescription);
        /// <summary>
        /// The array arrives as a SAFEARRAY of VT_RECORD elements whose record type is
        /// UDT_SERVERNODE_CHANGE, matched through that struct's Guid.
        /// </summary>
        [DispId(10)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [TypeLibFunc(0x40)] void OnServerNodes_ValueChanges([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_RECORD, SafeArrayUserDefinedSubType=typeof (UDT_SERVERNODE_CHANGE))][In] ref Array pChangeArray);
        [DispId(11)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [TypeLibFunc(0x40)] void OnRemoveNodes([In] ref Array IDArray);
        [DispId(12)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [TypeLibFunc(0x40)] void OnNewNodes([In] ref Array IDArray);
        /// <summary>
        /// This is the only event with a non-void return, so the source can read an int result from
        /// the sink for each XML description it sends.
        /// </summary>
        [DispId(13)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [TypeLibFunc(0x40)] int OnSyncServerEvent([MarshalAs(UnmanagedType.BStr)][In] string XMLDescription);
        [DispId(14)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [TypeLibFunc(0x40)] void OnAsyncServerEvents([MarshalAs(UnmanagedType.BStr)][In] string XMLDescription);
        [DispId(15)] [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [TypeLibFunc(0x40)] void OnCheckClientAlive();
    }
    /// <summary>
    /// Each delegate copies the signature and marshaling attributes of one _ITCSEvents member, so a
    /// handler attached through it receives the same arguments. ComVisible false keeps the
    /// delegates out of any type library exported from this assembly.
    /// </summary>
    [ComVisible(false)] public delegate void _ITCSEvents_On4PIShutterEventHandler([In] int Shutter1, [In] int Shutter2);
    [ComVisible(false)] public delegate void _ITCSEvents_OnActorPosEventHandler();
    [ComVisible(false)] public delegate void _ITCSEvents_OnAsyncServerEventsEventHandler([MarshalAs(UnmanagedType.BStr)][In] string XMLDescription);
    [ComVisible(false)] public delegate void _ITCSEvents_OnCheckClientAliveEventHandler();
    [ComVisible(false)] public delegate void _ITCSEvents_OnDetectorVoltageEventHandler([In] EChannel Channel, [In] double dValue);
    [ComVisible(false)] public delegate void _ITCSEvents_OnFrameReadyEventHandler([In] int Frame);
    [ComVisible(false)] public delegate void _ITCSEvents_OnGenericChangeMessageEventHandler([MarshalAs(UnmanagedType.BStr)][In] string XMLDescription);
    [ComVisible(false)] public delegate void _ITCSEvents_OnNewNodesEventHandler([In] ref Array IDArray);
    [ComVisible(false)] public delegate void _ITCSEvents_OnPanelBoxEventHandler([In] int lIncrement, [In] int lRange, [In] EPanel Panel);
    [ComVisible(false)] public delegate void _ITCSEvents_OnPhaseEventHandler(out double pdValue);
    [ComVisible(false)] public delegate void _ITCSEvents_OnRemoveNodesEventHandler([In] ref Array IDArray);
    [ComVisible(false)] public delegate void _ITCSEvents_OnScanStateEventHandler([In] EScanState ScanState);
    [ComVisible(false)] public delegate void _ITCSEvents_OnServerNodes_ValueChangesEventHandler([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_RECORD, SafeArrayUserDefinedSubType=typeof (UDT_SERVERNODE_CHANGE))][In] ref Array pChangeArray);
    /// <summary>
    /// Returns int like OnSyncServerEvent. When several handlers are combined into one multicast
    /// delegate, only the last handler's return value is kept.
    /// </summary>
    [ComVisible(false)] public delegate int _ITCSEvents_OnSyncServerEventEventHandler([MarshalAs(UnmanagedType.BStr)][In] string XMLDescription);
    [ComVisible(false)] public delegate void _ITCSEvents_OnZDriveEventHandler([In] double ZPos);
}
