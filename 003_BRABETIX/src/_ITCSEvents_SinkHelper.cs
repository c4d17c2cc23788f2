/*
 * Receives the callbacks of the _ITCSEvents interface and hands each one to a matching public
 * delegate field, so managed code can subscribe to the server's events by assigning or combining
 * delegates. Every callback checks its own field for null and does nothing when no handler is set.
 * The two callbacks that produce a value instead return a default in that case. The delegate
 * fields and m_dwCookie are public and shared with the code that creates the helper, and only code
 * in the same assembly can do so because the constructor is internal.
 */
namespace BRABETIX
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ClassInterfaceType.None stops COM interop from generating a class interface, so COM callers
    /// reach this object only through _ITCSEvents. FHidden marks the type as hidden in type-library
    /// browsers.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
public sealed class _ITCSEvents_SinkHelper : _ITCSEvents
{
    /// <summary>
    /// Each callback has one field, and a null field means that callback is ignored. Combining
    /// several delegates into one field runs each handler in turn, in the order they were combined.
    /// </summary>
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
    /// This class only sets the cookie to 0 and never reads it, so whatever value it holds is
    /// managed by the helper's owner.
    /// </summary>
    public int m_dwCookie;

    /// <summary>
    /// Starts with no handlers and a cookie of 0, so every callback is a no-op until a field is
    /// assigned.
    /// </summary>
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

    public void OnPhase(out double pdValue)
    {
        // The value is an out parameter, so a registered handler must assign it and its value
        // goes back to the server; with no handler the server receives 0.0.
        pdValue = 0.0;
        if (this.m_OnPhaseDelegate != null)
        {
            // If several handlers are combined, each one assigns pdValue in turn, and the value
            // from the last one is what is returned.
            this.m_OnPhaseDelegate(out pdValue);
        }
    }

    public void OnDetectorVoltage(EChannel Channel, double dValue)
    {
        if (this.m_OnDetectorVoltageDelegate != null)
        {
            this.m_OnDetectorVoltageDelegate(Channel, dValue);
        }
    }

    public void OnScanState(EScanState ScanState)
    {
        if (this.m_OnScanStateDelegate != null)
        {
            this.m_OnScanStateDelegate(ScanState);
        }
    }

    public void OnPanelBox(int lIncrement, int lRange, EPanel Panel)
    {
        if (this.m_OnPanelBoxDelegate != null)
        {
            this.m_OnPanelBoxDelegate(lIncrement, lRange, Panel);
        }
    }

    public void OnActorPos()
    {
        if (this.m_OnActorPosDelegate != null)
        {
            this.m_OnActorPosDelegate();
        }
    }

    public void OnZDrive(double ZPos)
    {
        if (this.m_OnZDriveDelegate != null)
        {
            this.m_OnZDriveDelegate(ZPos);
        }
    }

    public void OnFrameReady(int Frame)
    {
        if (this.m_OnFrameReadyDelegate != null)
        {
            this.m_OnFrameReadyDelegate(Frame);
        }
    }

    public void On4PIShutter(int Shutter1, int Shutter2)
    {
        if (this.m_On4PIShutterDelegate != null)
        {
            this.m_On4PIShutterDelegate(Shutter1, Shutter2);
        }
    }

    public void OnGenericChangeMessage(string XMLDescription)
    {
        if (this.m_OnGenericChangeMessageDelegate != null)
        {
            this.m_OnGenericChangeMessageDelegate(XMLDescription);
        }
    }

    /// <summary>
    /// The array is passed by ref, so a handler may assign a different array, and that reference is
    /// written back to the caller's variable.
    /// </summary>
    public void OnServerNodes_ValueChanges(ref Array pChangeArray)
    {
        if (this.m_OnServerNodes_ValueChangesDelegate != null)
        {
            this.m_OnServerNodes_ValueChangesDelegate(ref pChangeArray);
        }
    }

    /// <summary>
    /// The same ref rule applies to IDArray here and in OnNewNodes.
    /// </summary>
    public void OnRemoveNodes(ref Array IDArray)
    {
        if (this.m_OnRemoveNodesDelegate != null)
        {
            this.m_OnRemoveNodesDelegate(ref IDArray);
        }
    }

    public void OnNewNodes(ref Array IDArray)
    {
        if (this.m_OnNewNodesDelegate != null)
        {
            this.m_OnNewNodesDelegate(ref IDArray);
        }
    }

    /// <summary>
    /// Returns the handler's result, or 0 when no handler is set. With combined handlers, only the
    /// last handler's return value is kept.
    /// </summary>
    public int OnSyncServerEvent(string XMLDescription)
    {
        if (this.m_OnSyncServerEventDelegate != null)
        {
            return this.m_OnSyncServerEventDelegate(XMLDescription);
        }
        return 0;
    }

    public void OnAsyncServerEvents(string XMLDescription)
    {
        if (this.m_OnAsyncServerEventsDelegate != null)
        {
            this.m_OnAsyncServerEventsDelegate(XMLDescription);
        }
    }

    /// <summary>
    /// Takes no arguments and returns nothing, so it returns normally to the caller whether or not
    /// a handler is set.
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
