/*
 * Declares the creatable COM class that the other interfaces hang from. Calling new TCSClass()
 * makes the runtime create the COM object by the class Guid, and its members then forward through
 * ITCS and TCS to that object. Hardware configuration, loading and saving parameter settings,
 * status properties, and the ServerNodes and Scanner sub-objects are all reached from this one
 * instance. The events at the end let the server call back into managed handlers. Every member is
 * extern and InternalCall, so each call is dispatched through COM and a failing HRESULT becomes an
 * exception.
 */
namespace BRABETIX {
    
    
    /// <summary>
    /// FCanCreate lets clients create instances. FAppObject and FPreDeclId mark it as an
    /// application object with a predeclared instance, which matters to late-bound clients.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FAppObject | System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate | System.Runtime.InteropServices.TypeLibTypeFlags.FPreDeclId)]
    [System.Runtime.InteropServices.GuidAttribute("C661DC11-7942-11D2-BB7E-00104B43E7C1")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("TCSLIB._ITCSEvents\0\0")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public class TCSClass : BRABETIX.ITCS, BRABETIX.TCS, BRABETIX._ITCSEvents_Event {
        
        /// <summary>
        /// FHidden hides this method from browsers, but it remains callable. Nothing in the
        /// declaration prevents a second call, or calls to other members before this one.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(107)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual void Initialize();
        
        [System.Runtime.InteropServices.DispIdAttribute(108)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual void DeInitialize();
        
        /// <summary>
        /// Takes a setting name and an EUserGroup. GetActualInstrumentParameterSettingName returns
        /// the same pair of types, so its outputs can be fed straight back into this method.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(109)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual void LoadInstrumentParameterSetting([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string InstrumentParameterSettingName, BRABETIX.EUserGroup UserGroup);
        
        [System.Runtime.InteropServices.DispIdAttribute(110)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual void Beep();
        
        /// <summary>
        /// Takes only the name, with no EUserGroup, unlike LoadInstrumentParameterSetting.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(111)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual void SaveInstrumentParameterSetting([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string InstrumentParameterSettingName);
        
        [System.Runtime.InteropServices.DispIdAttribute(112)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual void SaveInstrumentParameterSettingAsFile([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string InstrumentParameterSettingName);
        
        [System.Runtime.InteropServices.DispIdAttribute(113)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual void LoadInstrumentParameterSettingFromFile([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string InstrumentParameterSettingName);
        
        /// <summary>
        /// Both outputs are out parameters, so uninitialised locals work; the name arrives as a
        /// BSTR converted to a managed string.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(114)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual void GetActualInstrumentParameterSettingName([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string InstrumentParameterSettingName, out BRABETIX.EUserGroup UserGroup);
        
        /// <summary>
        /// Returns its BSTR as the method result rather than through an out parameter, unlike the
        /// name getter above.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(115)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual string GetActualInstrumentParameterSettingFile();
        
        /// <summary>
        /// Takes an int rather than a bool, so any integer can be passed; the declaration does not
        /// say which values matter.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(128)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual void ShowHWTree(int newVal);
        
        /// <summary>
        /// Carries the whole command as one input-only BSTR, and the declaration performs no check
        /// on its content.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(130)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual void SendCommand([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string XMLDescription);
        
        /// <summary>
        /// Takes a file-name BSTR, an int flag word and a second BSTR. The last has no In
        /// attribute, but a string passed by value travels inward only anyway.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(131)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual void LoadHWConfig([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sConfigFileName, [System.Runtime.InteropServices.In()] int nFlags, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sMicName);
        
        /// <summary>
        /// Returns an int through pResonant and a VARIANT through pMicArray. Callers must inspect
        /// pMicArray's runtime type; a SAFEARRAY inside it arrives as a System.Array.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(132)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual void CheckHWConfig([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sConfigFileName, out int pResonant, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] out object pMicArray);
        
        /// <summary>
        /// Read-only BSTR; only a getter is declared.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(133)]
        public extern virtual string Path {
            [System.Runtime.InteropServices.DispIdAttribute(133)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// An int with both get and put rather than a bool, so any integer can be written.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(134)]
        public extern virtual int Visible {
            [System.Runtime.InteropServices.DispIdAttribute(134)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(134)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Read-only BSTR, so callers can only read it, for instance after catching the
        /// COMException raised by another member.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(135)]
        public extern virtual string LastError {
            [System.Runtime.InteropServices.DispIdAttribute(135)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Read-only bool, marshaled as VARIANT_BOOL by default.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(136)]
        public extern virtual bool RunsStandalone {
            [System.Runtime.InteropServices.DispIdAttribute(136)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Marshaled as UnmanagedType.Interface, so each read gives a runtime-callable wrapper for
        /// the ServerNodes object the server returns.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(137)]
        public extern virtual BRABETIX.ServerNodes ServerNodes {
            [System.Runtime.InteropServices.DispIdAttribute(137)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Returns the Scanner interface the same way, under DispId 138.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(138)]
        public extern virtual BRABETIX.Scanner Scanner {
            [System.Runtime.InteropServices.DispIdAttribute(138)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// The _ITCSEvents events; subscribing advises a sink on the server's connection point
        /// through _ITCSEvents_EventProvider.
        /// </summary>
        [method: System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual event BRABETIX._ITCSEvents_OnPhaseEventHandler OnPhase;
        /// <summary>
        /// Like every event in this block, the handler's parameters come from its
        /// _ITCSEvents_*EventHandler delegate. The handler runs when the server fires the matching
        /// method of the source interface.
        /// </summary>
        [method: System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual event BRABETIX._ITCSEvents_OnDetectorVoltageEventHandler OnDetectorVoltage;
        [method: System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual event BRABETIX._ITCSEvents_OnScanStateEventHandler OnScanState;
        [method: System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual event BRABETIX._ITCSEvents_OnPanelBoxEventHandler OnPanelBox;
        [method: System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual event BRABETIX._ITCSEvents_OnActorPosEventHandler OnActorPos;
        [method: System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual event BRABETIX._ITCSEvents_OnZDriveEventHandler OnZDrive;
        /// <summary>
        /// Subscribes through the same connection-point mechanism as OnPhase; only the delegate
        /// type differs.
        /// </summary>
        [method: System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual event BRABETIX._ITCSEvents_OnFrameReadyEventHandler OnFrameReady;
        [method: System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual event BRABETIX._ITCSEvents_On4PIShutterEventHandler On4PIShutter;
        [method: System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual event BRABETIX._ITCSEvents_OnGenericChangeMessageEventHandler OnGenericChangeMessage;
        [method: System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual event BRABETIX._ITCSEvents_OnServerNodes_ValueChangesEventHandler OnServerNodes_ValueChanges;
        [method: System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual event BRABETIX._ITCSEvents_OnRemoveNodesEventHandler OnRemoveNodes;
        [method: System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual event BRABETIX._ITCSEvents_OnNewNodesEventHandler OnNewNodes;
        [method: System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual event BRABETIX._ITCSEvents_OnSyncServerEventEventHandler OnSyncServerEvent;
        [method: System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual event BRABETIX._ITCSEvents_OnAsyncServerEventsEventHandler OnAsyncServerEvents;
        /// <summary>
        /// This is the last event in the class. Each event here pairs with a delegate type of the
        /// same name plus EventHandler, and adding a handler to any of them subscribes through the
        /// source interface listed on the class.
        /// </summary>
        [method: System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public extern virtual event BRABETIX._ITCSEvents_OnCheckClientAliveEventHandler OnCheckClientAlive;
    }
}
