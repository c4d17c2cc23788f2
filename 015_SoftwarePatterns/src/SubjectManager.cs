/*
 * Runs change propagation through one lazily created instance behind static methods. Subjects are
 * registered by ID. A changed entry is recorded through ActivateSubjectEntryForChange, which also
 * queues its validators by priority. Update then loops while the root status keeps moving: it runs
 * the queued validators, collects the observers whose last seen status of a changed entry differs,
 * and calls them either at once or through a posted message. Nested Update calls return at once,
 * and Analyse writes the current subjects, entries, observers, validators and instance counts to
 * XML.
 */
using System;
using System.Collections;
using Microsoft.Win32;
using System.Xml;
using System.Diagnostics;

namespace SoftwarePatterns
{
    public class SubjectManager
    {

        #region Constructor
        private static SubjectManager m_TheInstance = null;

        private SubjectManager()
        {
            m_SubjectInfos = new Hashtable();
            m_Validators = new Hashtable();
            // Root of the status tree: each subject's status is created with this as its parent,
            // and PrivateUpdate compares its value to decide whether anything is pending.
            m_Status = new Status(null);
            m_ActiveValidators = new ArrayList();
            m_ChangedSubjectEntries = new Hashtable();
            m_bUpdateInProgress = false;
            // Decoupled observers are called later, when their posted message arrives at
            // OnDecoupledObserverCall.
            PostMessage_ObserverDecouple.GetHandler().Event += new PostMessageChangeHandler(this.OnDecoupledObserverCall);
        }
        #endregion

        #region static members

        public static ISubject CreateSubject(string name)
        {
            return Instance.PrivateCreateSubject(name);
        }

        // Create Observer
        public static IObserver CreateObserver(string name)
        {
            return CreateObserver(name, EObserverUpdate.eInstant);
        }

        public static IObserver CreateObserver(string name, EObserverUpdate ObserverUpdate)
        {
            // Only ePostponed yields a decoupled observer; eInstant and any other value give one
            // called directly inside the update loop.
            return new Observer(name, ObserverUpdate == EObserverUpdate.ePostponed);
        }


        // Create Validator
        public static IValidator CreateValidator(string name)
        {
            // The removal callback lets a disposed validator take itself out of the active queue.
            return new Validator(name, new DelRemoveObject(Instance.RemoveValidatorCallback));
        }


        //Update notification
        static public void Update(IObserver ob)
        {
            Instance.PrivateUpdate(ob);
        }

        static public void Update()
        {
            Instance.PrivateUpdate();
        }

        // Analyse
        static public XmlDocument Analyse()
        {
            return Instance.PrivateAnalyse();
        }

        static public void ActivateSubjectEntryForChange( ISubjectEntry Entry)
        {
            Instance.PrivateActivateSubjectEntryForChange(Entry);
        }

        static public bool ValidationInProgress
        {
            get
            {
                return Instance.m_bValidationInProgress;
            }
        }

        #endregion

        private static SubjectManager Instance
        {
            get
            {
                if(m_TheInstance == null)
                {
                    m_TheInstance = new SubjectManager();
                }
                return m_TheInstance;
            }
        }

        #region private member


        //ISubject subject
        private ISubject PrivateCreateSubject(string name)
        {
            // The subject gets RemoveSubjectCallback so that its disposal unregisters it here.
            Subject NewSubject = new Subject(name, this.m_Status, new DelRemoveObject(RemoveSubjectCallback));
            SubjectInfo subjectInfo = new SubjectInfo(NewSubject);
            m_SubjectInfos.Add(NewSubject.ID, subjectInfo);
            return NewSubject;
        }




        // Update
        private Hashtable GetChangedObservers()
        {
            // Keyed by observer ID, so an observer watching several changed entries is collected
            // and called only once per pass.
            Hashtable ChangedObservers = new Hashtable();
            ArrayList Observers;
            foreach (DictionaryEntry deChangedSubjectEntry in m_ChangedSubjectEntries)
            {
                SubjectEntry changedSubjectEntry = (SubjectEntry)deChangedSubjectEntry.Value;
                Observers = changedSubjectEntry.GetObservers();
                foreach (Observer ob in Observers)
                {
                    // An observer counts as changed only if the status it last saw for this entry
                    // differs from the entry's current one, so observers already marked current by
                    // SetLastStatus are skipped.
                    if (ob.GetLastStatus(changedSubjectEntry) != changedSubjectEntry.Status)
                    {
                        try
                        {
                            if (!ChangedObservers.Contains(ob.ID))
                            {
                                ob.UpdateInAnyCase = true;  //Diableprüfung vor Aktualisierung, da sich die Entry verändert hat
                                ChangedObservers.Add(ob.ID, ob);
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            return ChangedObservers;
        }

        private void SetLastSubjectStatus()
        {
            foreach (DictionaryEntry de in m_SubjectInfos)
            {
                SubjectInfo subInfo = (SubjectInfo)de.Value;
                subInfo.LastStatus = subInfo.Subject.Status;
            }
        }



        private void Validate()
        {
            try
            {
                m_bValidationInProgress = true;

                // Takes the priority of the queue head, which is the highest since the queue is
                // kept in descending order; this loop runs at most once.
                ulong priority = 0;

                ArrayList AggregatedUpdate = new ArrayList();

                while (m_ActiveValidators.Count > 0)
                {
                    Validator val = (Validator)m_ActiveValidators[0];
                    priority = val.Priority;
                    break;
                }

                try
                {
                    while (m_ActiveValidators.Count > 0)
                    {
                        Validator val = (Validator)m_ActiveValidators[0];
                        m_ActiveValidators.RemoveAt(0);
                        AggregatedUpdate.Add(val);

                        // Priority may only fall within one pass: a validator queued during the
                        // loop with a higher priority than the last one run is dequeued without
                        // running. Example: after a 500 runs, a newly queued 800 is skipped while
                        // a 300 still runs.
                        if (priority >= val.Priority)
                        {
                            val.OnValidate();
                            // Marks every entry this validator watches as seen, so HasEntryChanged
                            // reports only later changes.
                            val.SetLastStatus();
                            priority = val.Priority;
                        }
                    }
                }
                finally
                {
                    // Flags are reset only after the loop, so a checker re-activated during this
                    // loop is not queued twice. If a checker throws, it and those dequeued before
                    // it are reset too, so they can be queued again.
                    foreach (Validator val in AggregatedUpdate)
                    {
                        val.ResetChangeRegistered();
                    }
                }

            }
            finally
            {
                m_bValidationInProgress = false;
            }
        }




        private void CallObservers(Hashtable Observers)
        {

            // Snapshot of the root status. If an observer changes an entry, the value moves and
            // the loop stops so PrivateUpdate can revalidate first. Observers not yet reached keep
            // their old last status and are collected again on the next pass, because the changed
            // entries are only cleared after the loop.
            ulong actStatus = m_Status.Value;
            foreach (DictionaryEntry deChanged in Observers)
            {
                Observer ob = (Observer)deChanged.Value;
                if (ob.bDecoupleUpdate)
                {
                    // The in-progress flag keeps one pending message per observer. The observer is
                    // not marked current here, so later passes collect it again but post nothing
                    // until the message is handled.
                    if (!ob.DecoupledUpdateInProgress)
                    {
                        ob.DecoupledUpdateInProgress = true;
                        PostMessage_ObserverDecouple NewMessage = new PostMessage_ObserverDecouple();
                        NewMessage.TheObserver = ob;
                        NewMessage.Fire();
                    }
                }
                else
                {
                    try
                    {
                        ob.OnChangeManagerUpdate();
                    }
                    catch (Exception e)
                    {
                        DebugTracer dt = new DebugTracer();
                        dt.WriteLine("Exception in observer!");
                        dt.Write(e);
                        dt.Trace();
                        // Rethrowing skips resetting UpdateInAnyCase and SetLastStatus for this
                        // observer and aborts the whole update.
                        throw;
                    }

                    ob.UpdateInAnyCase = false;
                    ob.SetLastStatus();
                }

                if (actStatus != m_Status.Value)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Marking the given observer current first means changes it made before this call are not
        /// reported back to it.
        /// </summary>
        private void PrivateUpdate(IObserver ob)
        {
            if (ob != null)
            {
                Observer observer = (Observer)ob;
                observer.SetLastStatus();
            }
            PrivateUpdate();

        }


        private void PrivateUpdate()
        {
            if (m_bUpdateInProgress)
            {
                return;
            }

            // Nothing has moved the root status since the last pass, so there is nothing to
            // validate or report; m_LastStatus starts at 0.
            if (m_LastStatus == m_Status.Value)
            {
                return;
            }
            HiResTimer ht = new HiResTimer();

            m_bUpdateInProgress = true;
            try
            {
                bool bContinue = true;
                while (bContinue)
                {
                    Validate();
                    // Recorded after validation, so changes made by validators alone do not force
                    // another iteration; only a status change during the observer calls does.
                    m_LastStatus = m_Status.Value;

                    Hashtable ChangedObservers = GetChangedObservers();
                    CallObservers(ChangedObservers);

                    bContinue = m_LastStatus != m_Status.Value;
                }
            }
            catch
            {
                // Only the in-progress flag is reset on failure; the changed entries stay recorded
                // for a later Update.
                m_bUpdateInProgress = false;
                throw;
            }
            m_ChangedSubjectEntries.Clear();

            double dTime = ht.CurrentTime() * 1000;
            // Timing output is off unless this debug flag is set; when on, it writes each update's
            // duration and keeps the highest.
            if (__JN_Time_Out)
            {
                Trace.WriteLine("Update Time: " + dTime.ToString() + " ms");
                if (dTime > __JN_Time_Out_Highest)
                {
                    __JN_Time_Out_Highest = dTime;
                }
            }
            m_bUpdateInProgress = false;
        }

        //Callback funktionen
        private void RemoveSubjectCallback(object Object)
        {
            // Drops the subject's entries from the changed set so a later Update does not reach
            // entries the subject is about to dispose, then forgets the subject.
            Subject subject = (Subject)Object;
            //Subject löschen
            foreach (ISubjectEntry entry in subject)
            {
                m_ChangedSubjectEntries.Remove(entry.ID);
            }
            m_SubjectInfos.Remove(subject.ID);
        }

        private void RemoveValidatorCallback(object Object)
        {
            Validator theValidator = (Validator)Object;
            int nCount = m_ActiveValidators.Count;
            // Walks backwards so RemoveAt does not shift positions still to be visited; every
            // queue position holding this ID is removed.
            for (int i = 0; i < nCount; i++)
            {
                int index = nCount - 1 - i;
                Validator Val = (Validator)m_ActiveValidators[index];
                if (theValidator.ID == Val.ID)
                {
                    m_ActiveValidators.RemoveAt(index);
                }
            }
        }

        private void PrivateCheckValidator(IValidator AValidator)
        {
            if (AValidator == null)
            {
                return;
            }
            try
            {
                Validator val = (Validator)AValidator;

                if (val.IsConnected())
                {
                    // Hashtable.Add throws for an ID already present; the catch below ignores
                    // that.
                    m_Validators.Add(val.ID, val);
                }
                else
                {
                    m_Validators.Remove(val.ID);
                }
            }
            catch (Exception)
            {
                int comment = 5;
                comment++;
            }
        }

        // Analyse

        private bool SetXMLAttribute(XmlNode Node, string AttribName, string Value)
        {
            if (Node == null)
            {
                return false;
            }
            if (Node.Attributes == null)
            {
                return false;
            }

            // An existing attribute is overwritten; a missing one is created on the owner document
            // and attached.
            XmlNode AttributeNode = Node.Attributes[AttribName];
            if (AttributeNode == null)
            {
                AttributeNode = Node.OwnerDocument.CreateAttribute(AttribName);
                Node.Attributes.SetNamedItem(AttributeNode);
            }

            AttributeNode.Value = Value;


            return true;
        }


        private void Analyse_Validator(XmlElement Parent, Validator val, SubjectEntry Entry)
        {
            XmlElement ObserverNode = Parent.OwnerDocument.CreateElement("Validator");
            Parent.AppendChild(ObserverNode);
            SetXMLAttribute(ObserverNode, "Name", val.Name);
            SetXMLAttribute(ObserverNode, "ID", val.ID.ToString());
        }

        private void Analyse_Observer(XmlElement Parent, Observer ob, SubjectEntry Entry)
        {
            XmlElement ObserverNode = Parent.OwnerDocument.CreateElement("Observer");
            Parent.AppendChild(ObserverNode);
            SetXMLAttribute(ObserverNode, "Name", ob.Name);
            SetXMLAttribute(ObserverNode, "ID", ob.ID.ToString());
            // The observer's last seen status for this entry; a value that differs from the
            // entry's Status attribute means a notification is still pending.
            SetXMLAttribute(ObserverNode, "Status", ob.GetLastStatus(Entry).ToString());
        }



        private void Analyse_SubjectEntry(XmlElement Parent, SubjectEntry Entry)
        {
            XmlElement SubjectEntryNode = Parent.OwnerDocument.CreateElement("SubjectEntry");
            Parent.AppendChild(SubjectEntryNode);
            try
            {
                SetXMLAttribute(SubjectEntryNode, "Name", Entry.Name);
                SetXMLAttribute(SubjectEntryNode, "ID", Entry.ID.ToString());
                SetXMLAttribute(SubjectEntryNode, "Status", Entry.Status.ToString());
                // If Get() returns null, ToString throws. The error is traced, the element keeps
                // the attributes set so far, and its observers and validators are still listed.
                SetXMLAttribute(SubjectEntryNode, "Value", Entry.Get().ToString());
            }
            catch (Exception e)
            {
                DebugTracer dt = new DebugTracer();
                dt.Write(e);
                dt.Trace();
            }

            //alle Beobachter der Entry ausgeben
            ArrayList observers = Entry.GetObservers();
            foreach (Observer ob in observers)
            {
                Analyse_Observer(SubjectEntryNode, ob, Entry);
            }

            {
                ArrayList validators = Entry.GetValidators();
                foreach (Validator val in validators)
                {
                    Analyse_Validator(SubjectEntryNode, val, Entry);
                }
            }

        }

        private void Analyse_Subject(XmlElement Parent, Subject ASubject)
        {
            XmlElement SubjectNode = Parent.OwnerDocument.CreateElement("Subject");
            Parent.AppendChild(SubjectNode);
            SetXMLAttribute(SubjectNode, "Name", ASubject.Name);
            SetXMLAttribute(SubjectNode, "ID", ASubject.ID.ToString());
            SetXMLAttribute(SubjectNode, "Status", ASubject.Status.ToString());
            //alle Elemente des Subjects anzeigen
            foreach (SubjectEntry entry in ASubject)
            {
                Analyse_SubjectEntry(SubjectNode, entry);
            }

        }

        private XmlDocument PrivateAnalyse()
        {
            XmlDocument doc = null;

            try
            {
                doc = new XmlDocument();
                XmlProcessingInstruction XmlPI = doc.CreateProcessingInstruction("xml", "version=\"1.0\"");
                doc.AppendChild(XmlPI);
                XmlElement RootNode = doc.CreateElement("SubjectManager");
                doc.AppendChild(RootNode);

                foreach (DictionaryEntry de in m_SubjectInfos)
                {
                    SubjectInfo subjectInfo = (SubjectInfo)de.Value;
                    Analyse_Subject(RootNode, subjectInfo.Subject);
                }

                // Live instance counts kept by DebugObject, so objects not yet finalized are still
                // counted.
                XmlElement ObjectCounter = RootNode.OwnerDocument.CreateElement("ObjectCounter");
                RootNode.AppendChild(ObjectCounter);
                SetXMLAttribute(ObjectCounter, "Observers", Observer.ReferenceCount.ToString());
                SetXMLAttribute(ObjectCounter, "Validators", Validator.ReferenceCount.ToString());
                SetXMLAttribute(ObjectCounter, "Subjects", Subject.ReferenceCount.ToString());
                SetXMLAttribute(ObjectCounter, "SubjectEntries", SubjectEntry.ReferenceCount.ToString());
            }
            catch (Exception e)
            {
                DebugTracer dt = new DebugTracer();
                dt.Write(e);
                dt.Trace();
            }

            // On an exception the partly built document is still returned; it is null only if
            // creating the XmlDocument itself fails.
            return doc;
        }

        private void PrivateActivateValidatorForChange(IValidator AValidator)
        {
            if (AValidator == null)
            {
                return;
            }

            if (!(AValidator is Validator))
            {
                return;
            }

            Validator val = (Validator)AValidator;

            // The flag, reset by Validate, makes this method queue a validator at most once until
            // the next validation pass.
            if (val.IsChangeRegistered())
            {
                return;
            }

            val.SetChangeRegistered();

            //In ActiveValidators eintragen falls er noch nicht drin ist
            int nCount = m_ActiveValidators.Count;

            bool bInserted = false;

            for (int i = 0; i < nCount; i++)
            {
                Validator compareVal = (Validator)m_ActiveValidators[i];

                // Inserts before the first entry of strictly lower priority, keeping the queue in
                // descending order with equal priorities in arrival order. Example: in [900, 500,
                // 500] a new 700 goes to index 1 and a new 500 is appended.
                if (val.Priority > compareVal.Priority)
                {
                    m_ActiveValidators.Insert(i, val);
                    bInserted = true;
                    break;
                }
            }

            if (!bInserted)
            {
                m_ActiveValidators.Add(val);
            }
        }

        public void PrivateActivateSubjectEntryForChange(ISubjectEntry Entry)
        {
            if (Entry == null)
            {
                return;
            }
            if (!(Entry is SubjectEntry))
            {
                return;
            }
            try
            {
                // Keyed by entry ID, so repeated changes to one entry before the next Update are
                // recorded once.
                if (!m_ChangedSubjectEntries.Contains(Entry.ID))
                {
                    m_ChangedSubjectEntries.Add(Entry.ID, (SubjectEntry)Entry);
                }
            }
            catch (Exception)
            {
                int comment = 5;
                comment++;
            }

            SubjectEntry se = (SubjectEntry)Entry;
            ArrayList validatorList = se.GetValidators();
            foreach (Validator val in validatorList)
            {
                PrivateActivateValidatorForChange(val);
            }
        }

        #endregion

        private Hashtable m_SubjectInfos;
        private Status m_Status;
        private bool m_bUpdateInProgress;
        /// <summary>
        /// Root status value at the end of the last validation step; PrivateUpdate compares it to
        /// skip idle updates.
        /// </summary>
        private ulong m_LastStatus;

        private Hashtable m_Validators;
        /// <summary>
        /// Validators queued for the next Validate call, in descending priority.
        /// </summary>
        private ArrayList m_ActiveValidators;
        /// <summary>
        /// Changed entries by ID, cleared after a completed update loop.
        /// </summary>
        private Hashtable m_ChangedSubjectEntries;
        private bool m_bValidationInProgress;

        #region debug
        private bool __JN_Time_Out = false;
        private double __JN_Time_Out_Highest = 0.0;
        #endregion

        public void OnDecoupledObserverCall(object source, PostMessageArgs Args)
        {
            PostMessage_ObserverDecouple message = (PostMessage_ObserverDecouple)Args.Information;
            // Cleared before the call so a change made during it can post a fresh message for this
            // observer.
            message.TheObserver.DecoupledUpdateInProgress = false;
            try
            {
                message.TheObserver.OnChangeManagerUpdate();
            }
            catch (Exception e)
            {
                DebugTracer dt = new DebugTracer();
                dt.WriteLine("Exception in observer!");
                dt.Write(e);
                dt.Trace();
                throw;
            }

            message.TheObserver.UpdateInAnyCase = false;
            message.TheObserver.SetLastStatus();
            message.TheObserver.Update();
        }
    }
}
