/*
 * Keeps the result collection's event markers in line with the acquisition-events attachment of
 * one data collection. CheckParentCollection loads the collection for an ID, reads its attachment
 * and rebases event times on the collection's first time stamp. It then adds events built from
 * each image node's trigger-out settings and publishes the list together with the collection's ID.
 * An observer on the markers' subject entry writes edited markers back into the attachment while
 * the IDs match, and data container change messages for the current collection rerun the load.
 */
using System;
using System.Collections.Generic;

using SoftwarePatterns;
using CommonDataStructures;
using CommonDataStructures.Attachments;
using TaldeVel;
using System.Collections;

namespace Quantification
{
    /// <summary>
    /// A class providing the integration from acquisition events into
    /// the quantification results collection.
    /// Functionality: On a change in the current Data Manager Collection, 
    /// the Group of Data Manager Events is transfered to QuantificationResultsCollection.
    /// </summary>
    public class QuantifyEventMarkerManager : IDisposable
    {
        /// <summary>
        /// Collection whose events are shown. It is null when none is loaded, after Reset, or when
        /// the ID did not resolve to a DMCollection.
        /// </summary>
        private DMCollection m_CurrentColection = null;
        private QuantificationResultsCollection m_ResultCollection;
        private IObserver m_Observer;

        /// <summary>
        /// Initializes the internal ResultCollection and attaches to Messages.
        /// </summary>
        /// <param name="ResultCollection"></param>
        public QuantifyEventMarkerManager(QuantificationResultsCollection ResultCollection)
        {
            // ResultCollection and its EventMarkers must be non-null, because the observer
            // registers on the markers' subject entry right away.
            m_ResultCollection = ResultCollection;
            m_Observer = SubjectManager.CreateObserver("QuantifyEventMarkerManager");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            m_Observer.Register(m_ResultCollection.EventMarkers.SubjectEntry);
            PostMessage_DataContainerChange.GetHandler().Event += new PostMessageChangeHandler(OnDataManagerUpdate);
        }

        private void OnUpdateObserver(object sender, EventArgs e)
        {
            try
            {
                // The ID check keeps markers loaded for another collection from being written into
                // the current one.
                if (m_CurrentColection != null && m_ResultCollection.EventMarkers.EventsID == m_CurrentColection.ElementID)
                {
                    AcquisitionEventsAttachment EventsAttachment = new AcquisitionEventsAttachment();
                    EventsAttachment.EventList = m_ResultCollection.EventMarkers.Events;
                    m_CurrentColection.SetAttachment(EventsAttachment, true);
                }
            }
            catch (Exception ex)
            {
                DebugTracer Tracer = new DebugTracer();
                Tracer.Write(ex);
                Tracer.Trace();
            }
        }

        public void Reset()
        {
            // EventsID is left unchanged, but with no current collection the observer cannot write
            // anything back.
            m_ResultCollection.EventMarkers.Events = new List<AcquisitionEvent>();
            m_CurrentColection = null;
        }

        private void AddTriggerOutEvents(List<AcquisitionEvent> events)
        {
            try
            {
                if (m_CurrentColection != null)
                {
                    // Only DMImage nodes below the collection are inspected. Each node can
                    // contribute a start event, a series of pulse events and an end event.
                    List<DCNode> aList = ExperimentManager.CreateInputList(m_CurrentColection.ElementID, typeof(DMImage), false);
                    foreach (DCNode node in aList)
                    {
                        DMTriggerOutValues triggerOut = node.TriggerOutValues;
                        // WARNING ugly 3 (Bug in Register)
             
                        // one part of the On Start OUT005 event
                        if (triggerOut.OutTriggerOnSeriesStart > -1)
                        {

                            
                            ArrayList timeStampList = node.TimeStampList;
                            // The continue skips the rest of this node; its later branches would
                            // find the same empty list anyway.
                            if (timeStampList.Count == 0)
                                continue; // skip this channel as it has no contents
                            double relativeTime = 0.0;
                            DateTime fileTime = (DateTime)timeStampList[0];
                            // Seconds from the collection time stamp, shifted earlier by the start
                            // delta. For example, a first frame 2.5 s after the collection stamp
                            // with a delta of 0.5 gives 2.0 s, and FileTime becomes that stamp
                            // plus 2.0 s.
                            relativeTime = fileTime.Subtract(m_CurrentColection.GetTimeStamp()).TotalSeconds - triggerOut.OutTriggerOnStartDeltaTime;
                            AcquisitionEvent newEvent = new AcquisitionEvent();
                            newEvent.Name = "On Start OUT" + (triggerOut.OutTriggerOnSeriesStart-3);
                            newEvent.FileTime = m_CurrentColection.GetTimeStamp().AddSeconds(relativeTime).ToFileTime();
                            newEvent.Type = 99;
                            newEvent.Description = "";
                            newEvent.RelativeTime = relativeTime;
                            if (!ContainsEvent(events, newEvent))
                            {
                                events.Add(newEvent);
                            }
                        }
                        // the actual OUT005 events
                        if (triggerOut.OutTrigger > -1)
                        {
                            int syncOutTriggerStartOffset = triggerOut.SyncOutTriggerStartOffset;
                            int syncOutTriggerPulseCount = triggerOut.SyncOutTriggerPulseCount;
                            int syncOutTriggerCycle = triggerOut.SyncOutTriggerCycle;
                            int eventsCounter = 0;

                            // A cycle below 1 becomes 1, and a negative pulse count means no
                            // limit, so the loop then stops only at the end of the time stamps.
                            if (syncOutTriggerCycle < 1)
                                syncOutTriggerCycle = 1;
                            if (syncOutTriggerPulseCount < 0)
                                syncOutTriggerPulseCount = Int32.MaxValue;
                            //correction for the first event
                            syncOutTriggerStartOffset = Math.Max(0, syncOutTriggerStartOffset - 1);

                            ArrayList timeStampList = node.TimeStampList;
                            if (timeStampList.Count == 0)
                                continue; // skip this channel

                            // Time stamps of all channels are interleaved, so one cycle spans
                            // cycle × NumberOfChannels entries. For example, offset 3, cycle 2,
                            // two channels, pulse count 3 and 20 stamps visit indices 2, 6 and 10.
                            for (int i = syncOutTriggerStartOffset; i < timeStampList.Count && eventsCounter < syncOutTriggerPulseCount; i += syncOutTriggerCycle * node.ImageDescription.NumberOfChannels)
                            {
                                double relativeTime = 0.0;
                                if (i < timeStampList.Count && i >= 0)
                                {
                                    DateTime fileTime = (DateTime)timeStampList[i];
                                    relativeTime = fileTime.Subtract(m_CurrentColection.GetTimeStamp()).TotalSeconds - triggerOut.SyncOutTriggerDeltaTime;
                                    AcquisitionEvent newEvent = new AcquisitionEvent();
                                    newEvent.Name = String.Format("OUT {0:D}", triggerOut.OutTrigger - 3);// WARNING ugly 3 (Bug in Register)
                                    newEvent.FileTime = m_CurrentColection.GetTimeStamp().AddSeconds(relativeTime).ToFileTime();
                                    newEvent.Type = 99;
                                    newEvent.Description = "";
                                    newEvent.RelativeTime = relativeTime;
                                    if (!ContainsEvent(events, newEvent))
                                    {
                                        events.Add(newEvent);
                                    }
                                    // Counted even when the event was a duplicate and not added,
                                    // so the pulse limit counts visited pulses rather than added
                                    // events.
                                    ++eventsCounter;
                                }
                            }
                        }

                        // the other part of the On Start OUT005 event
                        if (triggerOut.OutTriggerOnSeriesEnd > -1)
                        {
                            ArrayList timeStampList = node.TimeStampList;
                            if (timeStampList.Count != 0)
                            {
                                DateTime fileTime = (DateTime)timeStampList[timeStampList.Count - 1];
                                // The end event uses the last frame's time with no delta
                                // correction, and its FileTime comes straight from that frame.
                                double relativeTime = fileTime.Subtract(m_CurrentColection.GetTimeStamp()).TotalSeconds;
                                AcquisitionEvent newEvent = new AcquisitionEvent();
                                newEvent.Name = "On End OUT " + (triggerOut.OutTriggerOnSeriesEnd-3);   // WARNING ugly 3 (Bug in Register)
                                newEvent.FileTime = fileTime.ToFileTime();
                                newEvent.Type = 99;
                                newEvent.Description = "";
                                newEvent.RelativeTime = relativeTime;
                                if (!ContainsEvent(events, newEvent))
                                {
                                    events.Add(newEvent);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Events added before a failure stay in the list, and the caller still publishes
                // that list.
                DebugTracer Tracer = new DebugTracer();
                Tracer.Write(ex);
                Tracer.Trace();
            }
        }

        /// <summary>
        /// Two events count as the same when their FileTime values are equal, whatever their names
        /// or types. A synthesized event that lands on an existing event's instant is therefore
        /// dropped.
        /// </summary>
        private bool ContainsEvent(List<AcquisitionEvent> events, AcquisitionEvent AE)
        {
            foreach (AcquisitionEvent current in events)
            {
                if (AE.FileTime == current.FileTime)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the collection's own time stamp if it has one. Otherwise it returns the earliest
        /// first-frame stamp among its DMImage nodes, so nodes starting at t+5 s and t+2 s give t+2
        /// s. DateTime.MinValue means that no stamp was found.
        /// </summary>
        public static DateTime GetFirstTimeStamp(DMCollection Collection)
        {
            DateTime dtTimeStamp = DateTime.MinValue;
            if (Collection.HasTimeStamp())
            {
                dtTimeStamp = Collection.GetTimeStamp();
            }
            else
            {
                List<DCNode> aList = ExperimentManager.CreateInputList(Collection.ElementID, typeof(DMImage), false);
                foreach (DCNode node in aList)
                {
                    if (node.TimeStampList.Count > 0)
                    {
                        DateTime dtFrameTimeStamp = (DateTime)node.TimeStampList[0];
                        // MinValue also serves as "nothing found yet", so the first frame stamp
                        // seen is taken as it is.
                        if (dtTimeStamp == DateTime.MinValue)
                        {
                            dtTimeStamp = dtFrameTimeStamp;
                        }
                        else if (dtTimeStamp > dtFrameTimeStamp)
                        {
                            dtTimeStamp = dtFrameTimeStamp;
                        }
                    }
                }
            }
            return dtTimeStamp;
        }

        public void CheckParentCollection(int DataContainerID)
        {
            try
            {
                // Unregistering keeps the observer from reacting to the Events and EventsID writes
                // below. The finally block registers it again, even after a failure.
                m_Observer.UnRegister(m_ResultCollection.EventMarkers.SubjectEntry);
                // A different ID drops the cached collection, and the same ID keeps the cached
                // object. ID 0 leaves the field null.
                if (m_CurrentColection != null && DataContainerID != m_CurrentColection.GetElementID())
                {
                    m_CurrentColection = null;
                }

                if (m_CurrentColection == null && DataContainerID != 0)
                {
                    // The as cast yields null when the element is not a DMCollection, which leads
                    // to the empty branch below.
                    m_CurrentColection = DataContainerClient.Instance().GetFactory().GetElement(DataContainerID) as DMCollection;
                }

                if (m_CurrentColection != null)
                {
                    AcquisitionEventsAttachment EventsAttachment = new AcquisitionEventsAttachment();
                    // The attachment is read fresh on each call, and its event list is the one
                    // that gets extended and published.
                    m_CurrentColection.GetAttachment(EventsAttachment);

                    DateTime dtFirstTimeStamp = GetFirstTimeStamp(m_CurrentColection);
                    // Without any time stamp, the relative times stored in the attachment are kept
                    // unchanged.
                    if (dtFirstTimeStamp > DateTime.MinValue)
                    {
                        foreach (AcquisitionEvent Event in EventsAttachment.EventList)
                        {
                            DateTime EventTime = DateTime.FromFileTime(Event.FileTime);
                            TimeSpan Diff = EventTime.Subtract(dtFirstTimeStamp);
                            // Seconds from the first time stamp: an event 1.5 s after it gets 1.5,
                            // and an event before it gets a negative value. When the collection
                            // has its own stamp, this is the same base that AddTriggerOutEvents
                            // uses.
                            Event.RelativeTime = (double)Diff.TotalSeconds;
                        }
                    }
                    
                    AddTriggerOutEvents(EventsAttachment.EventList);
                    m_ResultCollection.EventMarkers.Events = EventsAttachment.EventList;
                    // EventsID ties the published list to this collection, which is what the
                    // observer's write-back check compares against.
                    m_ResultCollection.EventMarkers.EventsID = m_CurrentColection.ElementID;
                }
                else
                {
                    // Without a collection, EventsID becomes 0 and the list is emptied, so the
                    // observer's ID check cannot match a loaded collection.
                    m_ResultCollection.EventMarkers.EventsID = 0;
                    m_ResultCollection.EventMarkers.Events = new List<AcquisitionEvent>();
                }
            }
            catch(Exception ex)
            {
                DebugTracer Tracer = new DebugTracer();
                Tracer.Write(ex);
                Tracer.Trace();
            }
            finally
            {
                m_Observer.Register(m_ResultCollection.EventMarkers.SubjectEntry);
            }
        }

        private void OnDataManagerUpdate(object source, PostMessageArgs Args)
        {
            // Reacts only when the message's ID table contains the current collection; it then
            // reloads that collection and notifies through the subject manager.
            if (m_CurrentColection != null)
            {
                // Args.Information must be a PostMessage_DataContainerChange; any other type
                // throws on this cast.
                PostMessage_DataContainerChange pm = (PostMessage_DataContainerChange)Args.Information;
                int ElementID = m_CurrentColection.GetElementID();
                if (pm.IDTable.Contains(ElementID))
                {
                    CheckParentCollection(ElementID);
                    SubjectManager.Update(m_Observer);
                }
            }
        }
        public void Dispose()
        {
            m_Observer.Dispose();

            // A new delegate for the same method and target compares equal, so this removes the
            // subscription made in the constructor.
            PostMessage_DataContainerChange.GetHandler().Event -= new PostMessageChangeHandler(OnDataManagerUpdate);
        }
    }
}
