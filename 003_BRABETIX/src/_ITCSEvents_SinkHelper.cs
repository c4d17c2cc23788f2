namespace BRABETIX
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Event sink that the COM server calls for each _ITCSEvents notification; every method
    /// forwards to the matching delegate field and does nothing when that field is null, so an
    /// unsubscribed event is silently dropped.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
public sealed class _ITCSEvents_SinkHelper : _ITCSEvents
{
    public _ITCSEvents_OnPhaseEventHandler m_OnPhaseDelegate;
    public _ITCSEvents_OnDetectorVoltageEventHandler m_OnDetectorVoltageDelegate;
    public _ITCSEvents_OnScanStateEventHandler m_OnScanStateDelegate;
    public _ITCSEvents_OnPanelBoxEventHandler m_OnPanelBoxDelegate;
    public _ITCSEvents_OnActorPosEventHandler m_OnActorPosDelegate;
    public _ITCSEvents_OnZDriveEventHandler m_OnZDriveDelegate;
    public _ITCSEvents_OnFrameReadyEventHandler m_OnFrameReadyDelegate;
    public _ITCSEvents_On4PIShutterEventHandler m_On4PIShutterDelegate;
    public _ITCSEvents_OnGenericChangeMessageEventHandler m_OnGenericChangeMessageDelegate;
    public _ITCSEvents_OnServerNodes_ValueChangesEventHandler m_OnServerNodes_ValueChangesDelegate;
    public _ITCSEvents_OnRemoveNodesEventHandler m_OnRemoveNodesDelegate;
    public _ITCSEvents_OnNewNodesEventHandler m_OnNewNodesDelegate;
    public _ITCSEvents_OnSyncServerEventEventHandler m_OnSyncServerEventDelegate;
    public _ITCSEvents_OnAsyncServerEventsEventHandler m_OnAsyncServerEventsDelegate;
    public _ITCSEvents_OnCheckClientAliveEventHandler m_OnCheckClientAliveDelegate;
    /// <summary>
    /// Connection-point cookie for this sink; zero means it is not currently advised.
    /// </summary>
    public int m_dwCookie;

    internal _ITCSEvents_SinkHelper()
    {
        this.m_dwCookie = 0;
        this.m_OnPhaseDelegate = null;
        this.m_OnDetectorVoltageDelegate = null;
        this.m_OnScanStateDelegate = null;
        this.m_OnPanelBoxDelegate = null;
        this.m_OnActorPosDelegate = null;
        this.m_OnZDriveDelegate = null;
        this.m_OnFrameReadyDelegate = null;
        this.m_On4PIShutterDelegate = null;
        this.m_OnGenericChangeMessageDelegate = null;
        this.m_OnServerNodes_ValueChangesDelegate = null;
        this.m_OnRemoveNodesDelegate = null;
        this.m_OnNewNodesDelegate = null;
        this.m_OnSyncServerEventDelegate = null;
        this.m_OnAsyncServerEventsDelegate = null;
        this.m_OnCheckClientAliveDelegate = null;
    }

    public void OnPhase(out double a)
    {
        // The value is an out parameter, so a registered handler must assign it and its value
        // goes back to the server; with no handler the server receives 0.0.
        a = 0.0;
        if (this.m_OnPhaseDelegate != null)
        {
            this.m_OnPhaseDelegate(out a);
        }
    }

    public void OnDetectorVoltage(EChannel a, double b)
    {
        if (this.m_OnDetectorVoltageDelegate != null)
        {
            this.m_OnDetectorVoltageDelegate(a, b);
        }
    }

    public void OnScanState(EScanState a)
    {
        if (this.m_OnScanStateDelegate != null)
        {
            this.m_OnScanStateDelegate(a);
        }
    }

    public void OnPanelBox(int a, int b, EPanel c)
    {
        if (this.m_OnPanelBoxDelegate != null)
        {
            this.m_OnPanelBoxDelegate(a, b, c);
        }
    }

    public void OnActorPos()
    {
        if (this.m_OnActorPosDelegate != null)
        {
            this.m_OnActorPosDelegate();
        }
    }

    public void OnZDrive(double a)
    {
        if (this.m_OnZDriveDelegate != null)
        {
            this.m_OnZDriveDelegate(a);
        }
    }

    public void OnFrameReady(int a)
    {
        if (this.m_OnFrameReadyDelegate != null)
        {
            this.m_OnFrameReadyDelegate(a);
        }
    }

    public void On4PIShutter(int a, int b)
    {
        if (this.m_On4PIShutterDelegate != null)
        {
            this.m_On4PIShutterDelegate(a, b);
        }
    }

    public void OnGenericChangeMessage(string a)
    {
        if (this.m_OnGenericChangeMessageDelegate != null)
        {
            this.m_OnGenericChangeMessageDelegate(a);
        }
    }

    /// <summary>
    /// The array is passed by ref, so a handler may replace it and the replacement is returned to
    /// the server.
    /// </summary>
    public void OnServerNodes_ValueChanges(ref Array a)
    {
        if (this.m_OnServerNodes_ValueChangesDelegate != null)
        {
            this.m_OnServerNodes_ValueChangesDelegate(ref a);
        }
    }

    public void OnRemoveNodes(ref Array a)
    {
        if (this.m_OnRemoveNodesDelegate != null)
        {
            this.m_OnRemoveNodesDelegate(ref a);
        }
    }

    public void OnNewNodes(ref Array a)
    {
        if (this.m_OnNewNodesDelegate != null)
        {
            this.m_OnNewNodesDelegate(ref a);
        }
    }

    /// <summary>
    /// This is the only notification whose handler result reaches the server; without a handler the
    /// server always receives 0.
    /// </summary>
    public int OnSyncServerEvent(string a)
    {
        if (this.m_OnSyncServerEventDelegate != null)
        {
            return this.m_OnSyncServerEventDelegate(a);
        }
        return 0;
    }

    public void OnAsyncServerEvents(string a)
    {
        if (this.m_OnAsyncServerEventsDelegate != null)
        {
            this.m_OnAsyncServerEventsDelegate(a);
        }
    }

    /// <summary>
    /// With no handler registered the call still returns normally, so the client keeps answering
    /// this liveness check even when nothing listens for it.
    /// </summary>
    public void OnCheckClientAlive()
    {
        if (this.m_OnCheckClientAliveDelegate != null)
        {
            this.m_OnCheckClientAliveDelegate();
        }
    }
}
}
