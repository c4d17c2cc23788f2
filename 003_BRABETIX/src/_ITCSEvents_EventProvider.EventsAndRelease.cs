/*
 * Exposes the _ITCSEvents_Event events as explicit interface members and tears down the COM event
 * connection. Every accessor hands its delegate to the class's own add_ or remove_ method. Those
 * methods, Release and the finalizer all work on the same two fields, m_ConnectionPoint and
 * m_aEventSinkHelpers, and serialize on a lock taken on the provider itself. Release may run from
 * Dispose or from the finalizer thread. It leaves the provider with no connection point and no
 * helper list, and a repeated call finds nothing to undo.
 */
namespace BRABETIX
{
    using System;
    using System.Runtime.InteropServices;
    using System.Threading;

    /// <summary>
    /// Second piece of the event provider: the _ITCSEvents_Event events, each passed on to the
    /// matching add_ and remove_ method of the first piece, and the release of all connections
    /// that Dispose and the finalizer share.
    /// </summary>
    internal sealed partial class _ITCSEvents_EventProvider
    {
        #region _ITCSEvents_Event

        /// <summary>
        /// Explicit implementation, so a subscriber reaches these events only through an
        /// _ITCSEvents_Event reference. Each accessor keeps no state of its own: advising, the
        /// helper list and the locking all belong to add_OnPhase and remove_OnPhase, and every
        /// event below follows the same pattern.
        /// </summary>
        event _ITCSEvents_OnPhaseEventHandler _ITCSEvents_Event.OnPhase
        {
            add { add_OnPhase(value); }
            remove { remove_OnPhase(value); }
        }

        event _ITCSEvents_OnDetectorVoltageEventHandler _ITCSEvents_Event.OnDetectorVoltage
        {
            add { add_OnDetectorVoltage(value); }
            remove { remove_OnDetectorVoltage(value); }
        }

        event _ITCSEvents_OnScanStateEventHandler _ITCSEvents_Event.OnScanState
        {
            add { add_OnScanState(value); }
            remove { remove_OnScanState(value); }
        }

        event _ITCSEvents_OnPanelBoxEventHandler _ITCSEvents_Event.OnPanelBox
        {
            add { add_OnPanelBox(value); }
            remove { remove_OnPanelBox(value); }
        }

        event _ITCSEvents_OnActorPosEventHandler _ITCSEvents_Event.OnActorPos
        {
            add { add_OnActorPos(value); }
            remove { remove_OnActorPos(value); }
        }

        event _ITCSEvents_OnZDriveEventHandler _ITCSEvents_Event.OnZDrive
        {
            add { add_OnZDrive(value); }
            remove { remove_OnZDrive(value); }
        }

        event _ITCSEvents_OnFrameReadyEventHandler _ITCSEvents_Event.OnFrameReady
        {
            add { add_OnFrameReady(value); }
            remove { remove_OnFrameReady(value); }
        }

        event _ITCSEvents_On4PIShutterEventHandler _ITCSEvents_Event.On4PIShutter
        {
            add { add_On4PIShutter(value); }
            remove { remove_On4PIShutter(value); }
        }

        event _ITCSEvents_OnGenericChangeMessageEventHandler _ITCSEvents_Event.OnGenericChangeMessage
        {
            add { add_OnGenericChangeMessage(value); }
            remove { remove_OnGenericChangeMessage(value); }
        }

        event _ITCSEvents_OnServerNodes_ValueChangesEventHandler _ITCSEvents_Event.OnServerNodes_ValueChanges
        {
            add { add_OnServerNodes_ValueChanges(value); }
            remove { remove_OnServerNodes_ValueChanges(value); }
        }

        event _ITCSEvents_OnRemoveNodesEventHandler _ITCSEvents_Event.OnRemoveNodes
        {
            add { add_OnRemoveNodes(value); }
            remove { remove_OnRemoveNodes(value); }
        }

        event _ITCSEvents_OnNewNodesEventHandler _ITCSEvents_Event.OnNewNodes
        {
            add { add_OnNewNodes(value); }
            remove { remove_OnNewNodes(value); }
        }

        event _ITCSEvents_OnSyncServerEventEventHandler _ITCSEvents_Event.OnSyncServerEvent
        {
            add { add_OnSyncServerEvent(value); }
            remove { remove_OnSyncServerEvent(value); }
        }

        event _ITCSEvents_OnAsyncServerEventsEventHandler _ITCSEvents_Event.OnAsyncServerEvents
        {
            add { add_OnAsyncServerEvents(value); }
            remove { remove_OnAsyncServerEvents(value); }
        }

        event _ITCSEvents_OnCheckClientAliveEventHandler _ITCSEvents_Event.OnCheckClientAlive
        {
            add { add_OnCheckClientAlive(value); }
            remove { remove_OnCheckClientAlive(value); }
        }
        #endregion

        #region Release
        /// <summary>
        /// Unadvises every helper still recorded and lets go of the connection point, under the
        /// same lock as the add and remove methods. Failures are swallowed, since the server may
        /// already be gone when this runs. A later add connects again from scratch.
        /// </summary>
        private void Release()
        {
            // The lock is taken before the try, so the finally below only ever exits a monitor
            // this thread actually holds.
            Monitor.Enter(this);
            try
            {
                // A null connection point means nothing was ever advised, or Release already ran.
                // The finally still resets both fields, which makes a second call a harmless
                // no-op.
                if (m_ConnectionPoint != null)
                {
                    // The cast expects every entry in the list to be a _ITCSEvents_SinkHelper.
                    // Each m_dwCookie is the handle that unadvises exactly that helper's
                    // subscription.
                    int count = m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; index++)
                    {
                        _ITCSEvents_SinkHelper helper = (_ITCSEvents_SinkHelper)m_aEventSinkHelpers[index];
                        // If one Unadvise throws, the loop stops there and ReleaseComObject is
                        // skipped. The catch below discards the exception.
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                    }
                    // Lowers the reference count of the runtime callable wrapper, so the
                    // server-side connection point can be freed without waiting for garbage
                    // collection.
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Both fields are cleared even when unadvising failed, so no stale cookie or
                // wrapper is used afterwards.
                m_ConnectionPoint = null;
                m_aEventSinkHelpers = null;
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Runs on the finalizer thread and still takes the same lock through Release. If Dispose
        /// already released, this call finds m_ConnectionPoint null and does nothing.
        /// </summary>
        ~_ITCSEvents_EventProvider()
        {
            Release();
        }
        #endregion
    }
}
