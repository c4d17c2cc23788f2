/*
 * Connects managed handlers to a COM object's outgoing event interface through the standard
 * connection-point protocol. The constructor stores the object as an IConnectionPointContainer,
 * and the first add_ call looks up the connection point through Init. Each add_ method wraps its
 * handler in a new sink helper, calls Advise, and keeps the cookie and helper in one shared list.
 * Each remove_ method finds the first helper with an equal delegate, calls Unadvise on its cookie
 * and drops it; when the last helper goes, the connection point is released and both fields are
 * reset to null. All of this runs under a lock on the instance.
 */
namespace BRABETIX
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Threading;

    internal sealed partial class _ITCSEvents_EventProvider : _ITCSEvents_Event, IDisposable
    {
        /// <summary>
        /// Set once by the constructor and kept for the provider's life; Init asks it for the
        /// connection point whenever that point is null.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Holds one sink helper per successful add_ call, for all event kinds, in the order they
        /// were added. It is null before the first add_ and again after the last helper is removed,
        /// which is why the remove_ methods test it for null first.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// The single connection point every helper is advised on. It also acts as the initialised
        /// flag, since the add_ methods call Init whenever it is null.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Called only from the add_ methods while the lock is held. It looks up the connection
        /// point for one event interface and starts an empty helper list.
        /// </summary>
        private void Init()
        {
            IConnectionPoint point = null;
            // The 16-byte array becomes the interface identifier that FindConnectionPoint is asked
            // for. Guid(byte[]) needs exactly 16 bytes, and the id must match one the container
            // exposes or the lookup fails.
            Guid eventInterfaceId = new Guid(new byte[0x10] { 0xb1, 0xfd, 0x6b, 0x51, 0x36, 0xcb, 210, 0x11, 0xbb, 0xba, 0, 0x10, 0x4b, 0x43, 0xe7, 0xc1 });
            // The result lands in a local and is copied to the field only after the lookup
            // returns. A lookup that throws therefore leaves m_ConnectionPoint null, and the next
            // add_ tries Init again.
            m_ConnectionPointContainer.FindConnectionPoint(ref eventInterfaceId, out point);
            m_ConnectionPoint = point;
            // A fresh list for the helpers advised on this connection point; removing the last
            // helper nulls both fields together.
            m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// Registers a handler for OnActorPos. It creates a sink helper carrying only this
        /// delegate, advises it on the shared connection point, and keeps it in the list so
        /// remove_OnActorPos can find it and its cookie. Adding the same handler twice makes two
        /// helpers and two cookies, and each needs its own remove_ call.
        /// </summary>
        public void add_OnActorPos(_ITCSEvents_OnActorPosEventHandler handler)
        {
            // Locking this instance serialises every add_ and remove_, so the lazy Init, the list
            // and the connection point are never changed by two threads at once.
            Monitor.Enter(this);
            try
            {
                // Null on the first add_ of any event, and again after a remove_ dropped the last
                // helper, so Init may run more than once over the provider's life.
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                // Each handler gets its own helper object, so each is a separate COM sink with its
                // own cookie rather than a slot in a combined delegate.
                _ITCSEvents_SinkHelper helper = new _ITCSEvents_SinkHelper();
                // Advise hands the helper to the COM object as an event sink and returns the
                // cookie for this connection. If it throws, nothing has been added to the list
                // yet, and finally still releases the lock.
                m_ConnectionPoint.Advise(helper, out int cookie);
                // The cookie is stored because Unadvise in remove_OnActorPos needs exactly this
                // value to break the connection.
                helper.m_dwCookie = cookie;
                // Only this delegate field is set, so the null check in the other remove_ methods
                // skips this helper. A null handler is still advised, but no remove_ can match it.
                helper.m_OnActorPosDelegate = handler;
                // Added last, after Advise succeeded, so the list holds only helpers that are
                // actually connected.
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                // Runs whether or not Init or Advise threw, so the lock is never left held.
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Same steps as add_OnActorPos, but the handler goes into m_On4PIShutterDelegate, the
        /// field remove_On4PIShutter compares. Helpers for different events share one list and one
        /// connection point.
        /// </summary>
        public void add_On4PIShutter(_ITCSEvents_On4PIShutterEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                _ITCSEvents_SinkHelper helper = new _ITCSEvents_SinkHelper();
                m_ConnectionPoint.Advise(helper, out int cookie);
                helper.m_dwCookie = cookie;
                helper.m_On4PIShutterDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Stores the handler in m_OnAsyncServerEventsDelegate. For example, after add_OnActorPos
        /// and then add_OnAsyncServerEvents, the list holds two helpers whose cookies come from two
        /// Advise calls on the same point, and Init ran only for the first.
        /// </summary>
        public void add_OnAsyncServerEvents(_ITCSEvents_OnAsyncServerEventsEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                _ITCSEvents_SinkHelper helper = new _ITCSEvents_SinkHelper();
                m_ConnectionPoint.Advise(helper, out int cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnAsyncServerEventsDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Stores the handler in m_OnCheckClientAliveDelegate. Because the lock is on this
        /// instance, outside code that also locks the provider object blocks these calls until it
        /// lets go.
        /// </summary>
        public void add_OnCheckClientAlive(_ITCSEvents_OnCheckClientAliveEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                _ITCSEvents_SinkHelper helper = new _ITCSEvents_SinkHelper();
                m_ConnectionPoint.Advise(helper, out int cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnCheckClientAliveDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Stores the handler in m_OnDetectorVoltageDelegate. If the container has no connection
        /// point for the requested interface, Init throws here on the first add_, the exception
        /// reaches the caller, and nothing is registered.
        /// </summary>
        public void add_OnDetectorVoltage(_ITCSEvents_OnDetectorVoltageEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                _ITCSEvents_SinkHelper helper = new _ITCSEvents_SinkHelper();
                m_ConnectionPoint.Advise(helper, out int cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnDetectorVoltageDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Stores the handler in m_OnFrameReadyDelegate. The helper's other delegate fields are
        /// left as its constructor set them, and each remove_ method tests its own field for null
        /// before comparing.
        /// </summary>
        public void add_OnFrameReady(_ITCSEvents_OnFrameReadyEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                _ITCSEvents_SinkHelper helper = new _ITCSEvents_SinkHelper();
                m_ConnectionPoint.Advise(helper, out int cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnFrameReadyDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Stores the handler in m_OnGenericChangeMessageDelegate. The helper is appended, so among
        /// equal handlers the one added first is the one remove_OnGenericChangeMessage detaches
        /// first.
        /// </summary>
        public void add_OnGenericChangeMessage(_ITCSEvents_OnGenericChangeMessageEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                _ITCSEvents_SinkHelper helper = new _ITCSEvents_SinkHelper();
                m_ConnectionPoint.Advise(helper, out int cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnGenericChangeMessageDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Stores the handler in m_OnNewNodesDelegate, following the same order of steps as every
        /// other add_ method: Init if needed, Advise, record the cookie and delegate, then append
        /// to the list.
        /// </summary>
        public void add_OnNewNodes(_ITCSEvents_OnNewNodesEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                _ITCSEvents_SinkHelper helper = new _ITCSEvents_SinkHelper();
                m_ConnectionPoint.Advise(helper, out int cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnNewNodesDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Stores the handler in m_OnPanelBoxDelegate. Each call makes one Advise call on the COM
        /// object, so registering n handlers makes n connections on the same point.
        /// </summary>
        public void add_OnPanelBox(_ITCSEvents_OnPanelBoxEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                _ITCSEvents_SinkHelper helper = new _ITCSEvents_SinkHelper();
                m_ConnectionPoint.Advise(helper, out int cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnPanelBoxDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Stores the handler in m_OnPhaseDelegate. A handler can be registered here even after
        /// every other handler was removed, because the null connection point sends this call back
        /// through Init.
        /// </summary>
        public void add_OnPhase(_ITCSEvents_OnPhaseEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                _ITCSEvents_SinkHelper helper = new _ITCSEvents_SinkHelper();
                m_ConnectionPoint.Advise(helper, out int cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnPhaseDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Stores the handler in m_OnRemoveNodesDelegate. The list is not checked for an existing
        /// equal handler, so duplicates are allowed.
        /// </summary>
        public void add_OnRemoveNodes(_ITCSEvents_OnRemoveNodesEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                _ITCSEvents_SinkHelper helper = new _ITCSEvents_SinkHelper();
                m_ConnectionPoint.Advise(helper, out int cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnRemoveNodesDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Stores the handler in m_OnScanStateDelegate; the int cookie goes into m_dwCookie
        /// straight from Advise's out parameter.
        /// </summary>
        public void add_OnScanState(_ITCSEvents_OnScanStateEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                _ITCSEvents_SinkHelper helper = new _ITCSEvents_SinkHelper();
                m_ConnectionPoint.Advise(helper, out int cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnScanStateDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Stores the handler in m_OnServerNodes_ValueChangesDelegate. Like every add_, it depends
        /// on the container stored by the constructor, which Init uses without a null check.
        /// </summary>
        public void add_OnServerNodes_ValueChanges(_ITCSEvents_OnServerNodes_ValueChangesEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                _ITCSEvents_SinkHelper helper = new _ITCSEvents_SinkHelper();
                m_ConnectionPoint.Advise(helper, out int cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnServerNodes_ValueChangesDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Stores the handler in m_OnSyncServerEventDelegate. Each successful add_ grows the list
        /// by one, so after k adds across any events with no removes the list holds k helpers.
        /// </summary>
        public void add_OnSyncServerEvent(_ITCSEvents_OnSyncServerEventEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                _ITCSEvents_SinkHelper helper = new _ITCSEvents_SinkHelper();
                m_ConnectionPoint.Advise(helper, out int cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnSyncServerEventDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Stores the handler in m_OnZDriveDelegate, using the same lock, Init, Advise and record
        /// sequence as the other add_ methods.
        /// </summary>
        public void add_OnZDrive(_ITCSEvents_OnZDriveEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                _ITCSEvents_SinkHelper helper = new _ITCSEvents_SinkHelper();
                m_ConnectionPoint.Advise(helper, out int cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnZDriveDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Only stores the container; no connection point is looked up until the first add_, so
        /// creating a provider makes no COM call. The cast throws InvalidCastException if the
        /// object does not expose IConnectionPointContainer.
        /// </summary>
        public _ITCSEvents_EventProvider(object container)
        {
            m_ConnectionPointContainer = (IConnectionPointContainer)container;
        }

        /// <summary>
        /// Calls Release and then GC.SuppressFinalize, so the garbage collector does not also run
        /// this object's finalizer later.
        /// </summary>
        public void Dispose()
        {
            Release();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Detaches the first helper, in list order, whose OnActorPos delegate equals handler. It
        /// removes the helper from the list and calls Unadvise on its cookie; if it was the only
        /// helper left of any event kind, it also releases the connection point and clears both
        /// fields. It does nothing when there is no list or no match.
        /// </summary>
        public void remove_OnActorPos(_ITCSEvents_OnActorPosEventHandler handler)
        {
            // The same lock as the add_ methods, so a removal cannot interleave with an Init or
            // Advise in progress.
            Monitor.Enter(this);
            try
            {
                // Null before any add_ and after the last helper was removed; in either case there
                // is nothing to detach.
                if (m_aEventSinkHelpers != null)
                {
                    // Count is read once, before the loop. That works only because the loop breaks
                    // right after RemoveAt, so the shrunken list is never indexed with the old
                    // count.
                    int count = m_aEventSinkHelpers.Count;
                    int index = 0;
                    // Guards the empty list, which the do-while would otherwise enter with index
                    // 0.
                    if (0 < count)
                    {
                        do
                        {
                            // The list holds helpers for every event kind, so most entries may
                            // belong to other events.
                            _ITCSEvents_SinkHelper helper = (_ITCSEvents_SinkHelper)m_aEventSinkHelpers[index];
                            // Helpers added for other events leave this field unset and are
                            // skipped by the null test. Delegate.Equals then needs the same
                            // delegate, or one built from the same method and target, as the one
                            // that was added.
                            if (helper.m_OnActorPosDelegate != null && helper.m_OnActorPosDelegate.Equals(handler))
                            {
                                // The helper leaves the list before Unadvise. Only the first match
                                // goes, so a handler added twice needs two remove_ calls.
                                m_aEventSinkHelpers.RemoveAt(index);
                                // The stored cookie identifies exactly this helper's connection;
                                // other helpers on the same point stay advised.
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // count was taken before RemoveAt, so count > 1 means other
                                // helpers remain and the connection point must stay. For example,
                                // with three helpers and a match at index 1: RemoveAt(1),
                                // Unadvise, 3 > 1, break, leaving two helpers connected.
                                if (count > 1)
                                {
                                    break;
                                }
                                // Reached only when the removed helper was the last one (count was
                                // 1); this releases the runtime's reference to the connection
                                // point.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                // Nulling the field makes the next add_ of any event call Init
                                // again and look up the connection point anew.
                                m_ConnectionPoint = null;
                                // The emptied list is dropped too, so both fields return to their
                                // state before the first add_.
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            // No match at this index; move on, and if index reaches count the loop
                            // ends with nothing changed.
                            index++;
                        } while (index < count);
                    }
                }
            }
            finally
            {
                // Always releases the lock, also when Unadvise or ReleaseComObject throws.
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Same search as remove_OnActorPos, comparing m_On4PIShutterDelegate. For example, with
        /// list [OnActorPos helper, On4PIShutter helper], index 0 fails the null test and index 1
        /// matches; it is removed and unadvised, and since count was 2 the connection point stays.
        /// </summary>
        public void remove_On4PIShutter(_ITCSEvents_On4PIShutterEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < count)
                    {
                        do
                        {
                            _ITCSEvents_SinkHelper helper = (_ITCSEvents_SinkHelper)m_aEventSinkHelpers[index];
                            if (helper.m_On4PIShutterDelegate != null && helper.m_On4PIShutterDelegate.Equals(handler))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count > 1)
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            index++;
                        } while (index < count);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Compares m_OnAsyncServerEventsDelegate. When the one matching helper is the only one
        /// left, count is 1, so the removal also releases the connection point and nulls the list.
        /// </summary>
        public void remove_OnAsyncServerEvents(_ITCSEvents_OnAsyncServerEventsEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < count)
                    {
                        do
                        {
                            _ITCSEvents_SinkHelper helper = (_ITCSEvents_SinkHelper)m_aEventSinkHelpers[index];
                            if (helper.m_OnAsyncServerEventsDelegate != null && helper.m_OnAsyncServerEventsDelegate.Equals(handler))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count > 1)
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            index++;
                        } while (index < count);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Compares m_OnCheckClientAliveDelegate. A handler that was never added walks the whole
        /// list and changes nothing; with a null handler Equals is never true, so nothing is
        /// removed.
        /// </summary>
        public void remove_OnCheckClientAlive(_ITCSEvents_OnCheckClientAliveEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < count)
                    {
                        do
                        {
                            _ITCSEvents_SinkHelper helper = (_ITCSEvents_SinkHelper)m_aEventSinkHelpers[index];
                            if (helper.m_OnCheckClientAliveDelegate != null && helper.m_OnCheckClientAliveDelegate.Equals(handler))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count > 1)
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            index++;
                        } while (index < count);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Compares m_OnDetectorVoltageDelegate. Calling it a second time for a handler added once
        /// finds nothing, or returns at once if the first call nulled the list.
        /// </summary>
        public void remove_OnDetectorVoltage(_ITCSEvents_OnDetectorVoltageEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < count)
                    {
                        do
                        {
                            _ITCSEvents_SinkHelper helper = (_ITCSEvents_SinkHelper)m_aEventSinkHelpers[index];
                            if (helper.m_OnDetectorVoltageDelegate != null && helper.m_OnDetectorVoltageDelegate.Equals(handler))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count > 1)
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            index++;
                        } while (index < count);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Compares m_OnFrameReadyDelegate. RemoveAt shifts later helpers down one index, which
        /// does no harm because the loop exits right after.
        /// </summary>
        public void remove_OnFrameReady(_ITCSEvents_OnFrameReadyEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < count)
                    {
                        do
                        {
                            _ITCSEvents_SinkHelper helper = (_ITCSEvents_SinkHelper)m_aEventSinkHelpers[index];
                            if (helper.m_OnFrameReadyDelegate != null && helper.m_OnFrameReadyDelegate.Equals(handler))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count > 1)
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            index++;
                        } while (index < count);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Compares m_OnGenericChangeMessageDelegate. Once the last helper is released here, any
        /// later remove_ of any event finds m_aEventSinkHelpers null and returns without touching
        /// the connection point.
        /// </summary>
        public void remove_OnGenericChangeMessage(_ITCSEvents_OnGenericChangeMessageEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < count)
                    {
                        do
                        {
                            _ITCSEvents_SinkHelper helper = (_ITCSEvents_SinkHelper)m_aEventSinkHelpers[index];
                            if (helper.m_OnGenericChangeMessageDelegate != null && helper.m_OnGenericChangeMessageDelegate.Equals(handler))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count > 1)
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            index++;
                        } while (index < count);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Compares m_OnNewNodesDelegate and detaches at most one helper per call: the earliest one
        /// added with an equal handler.
        /// </summary>
        public void remove_OnNewNodes(_ITCSEvents_OnNewNodesEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < count)
                    {
                        do
                        {
                            _ITCSEvents_SinkHelper helper = (_ITCSEvents_SinkHelper)m_aEventSinkHelpers[index];
                            if (helper.m_OnNewNodesDelegate != null && helper.m_OnNewNodesDelegate.Equals(handler))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count > 1)
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            index++;
                        } while (index < count);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Compares m_OnPanelBoxDelegate. The check uses the count from before removal, so removing
        /// the only helper (count 1) takes the release branch.
        /// </summary>
        public void remove_OnPanelBox(_ITCSEvents_OnPanelBoxEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < count)
                    {
                        do
                        {
                            _ITCSEvents_SinkHelper helper = (_ITCSEvents_SinkHelper)m_aEventSinkHelpers[index];
                            if (helper.m_OnPanelBoxDelegate != null && helper.m_OnPanelBoxDelegate.Equals(handler))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count > 1)
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            index++;
                        } while (index < count);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Compares m_OnPhaseDelegate. Between the last remove_ and the next add_ no connection
        /// point is held, so events raised in that gap reach no sink.
        /// </summary>
        public void remove_OnPhase(_ITCSEvents_OnPhaseEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < count)
                    {
                        do
                        {
                            _ITCSEvents_SinkHelper helper = (_ITCSEvents_SinkHelper)m_aEventSinkHelpers[index];
                            if (helper.m_OnPhaseDelegate != null && helper.m_OnPhaseDelegate.Equals(handler))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count > 1)
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            index++;
                        } while (index < count);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Compares m_OnRemoveNodesDelegate. The cookie goes to Unadvise on the same connection
        /// point that issued it, because that point is not replaced while helpers remain.
        /// </summary>
        public void remove_OnRemoveNodes(_ITCSEvents_OnRemoveNodesEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < count)
                    {
                        do
                        {
                            _ITCSEvents_SinkHelper helper = (_ITCSEvents_SinkHelper)m_aEventSinkHelpers[index];
                            if (helper.m_OnRemoveNodesDelegate != null && helper.m_OnRemoveNodesDelegate.Equals(handler))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count > 1)
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            index++;
                        } while (index < count);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Compares m_OnScanStateDelegate. The do-while behind the 0 &lt; count guard visits
        /// indices 0 to count - 1, like a for loop.
        /// </summary>
        public void remove_OnScanState(_ITCSEvents_OnScanStateEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < count)
                    {
                        do
                        {
                            _ITCSEvents_SinkHelper helper = (_ITCSEvents_SinkHelper)m_aEventSinkHelpers[index];
                            if (helper.m_OnScanStateDelegate != null && helper.m_OnScanStateDelegate.Equals(handler))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count > 1)
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            index++;
                        } while (index < count);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Compares m_OnServerNodes_ValueChangesDelegate. Like the other remove_ methods, it holds
        /// the lock across Unadvise, so a slow COM call here also delays every add_.
        /// </summary>
        public void remove_OnServerNodes_ValueChanges(_ITCSEvents_OnServerNodes_ValueChangesEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < count)
                    {
                        do
                        {
                            _ITCSEvents_SinkHelper helper = (_ITCSEvents_SinkHelper)m_aEventSinkHelpers[index];
                            if (helper.m_OnServerNodes_ValueChangesDelegate != null && helper.m_OnServerNodes_ValueChangesDelegate.Equals(handler))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count > 1)
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            index++;
                        } while (index < count);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Compares m_OnSyncServerEventDelegate. For example, with list [OnSyncServerEvent h,
        /// OnSyncServerEvent h], one call removes index 0 and breaks because count was 2, leaving
        /// the second helper advised.
        /// </summary>
        public void remove_OnSyncServerEvent(_ITCSEvents_OnSyncServerEventEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < count)
                    {
                        do
                        {
                            _ITCSEvents_SinkHelper helper = (_ITCSEvents_SinkHelper)m_aEventSinkHelpers[index];
                            if (helper.m_OnSyncServerEventDelegate != null && helper.m_OnSyncServerEventDelegate.Equals(handler))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count > 1)
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            index++;
                        } while (index < count);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Compares m_OnZDriveDelegate, applying the same search, Unadvise and release-on-last
        /// rules as every other remove_ method.
        /// </summary>
        public void remove_OnZDrive(_ITCSEvents_OnZDriveEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < count)
                    {
                        do
                        {
                            _ITCSEvents_SinkHelper helper = (_ITCSEvents_SinkHelper)m_aEventSinkHelpers[index];
                            if (helper.m_OnZDriveDelegate != null && helper.m_OnZDriveDelegate.Equals(handler))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count > 1)
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            index++;
                        } while (index < count);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
    }
}
