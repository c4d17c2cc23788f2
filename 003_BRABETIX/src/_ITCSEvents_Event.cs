using System.Runtime.InteropServices;

namespace BRABETIX
{
    /// <summary>
    /// The events of the server's _ITCSEvents source interface as managed events. Subscribing
    /// goes through _ITCSEvents_EventProvider, which advises one sink helper per handler on the
    /// server's connection point; each event uses the _ITCSEvents_ delegate of the same name.
    /// </summary>
    [ComEventInterface(typeof(_ITCSEvents), typeof(_ITCSEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _ITCSEvents_Event
    {
        event _ITCSEvents_OnPhaseEventHandler OnPhase;
        event _ITCSEvents_OnDetectorVoltageEventHandler OnDetectorVoltage;
        event _ITCSEvents_OnScanStateEventHandler OnScanState;
        event _ITCSEvents_OnPanelBoxEventHandler OnPanelBox;
        event _ITCSEvents_OnActorPosEventHandler OnActorPos;
        event _ITCSEvents_OnZDriveEventHandler OnZDrive;
        event _ITCSEvents_OnFrameReadyEventHandler OnFrameReady;
        event _ITCSEvents_On4PIShutterEventHandler On4PIShutter;
        event _ITCSEvents_OnGenericChangeMessageEventHandler OnGenericChangeMessage;
        event _ITCSEvents_OnServerNodes_ValueChangesEventHandler OnServerNodes_ValueChanges;
        event _ITCSEvents_OnRemoveNodesEventHandler OnRemoveNodes;
        event _ITCSEvents_OnNewNodesEventHandler OnNewNodes;
        event _ITCSEvents_OnSyncServerEventEventHandler OnSyncServerEvent;
        event _ITCSEvents_OnAsyncServerEventsEventHandler OnAsyncServerEvents;
        event _ITCSEvents_OnCheckClientAliveEventHandler OnCheckClientAlive;
    }
}
