/*
 * Combines the Required flags of any number of clients into one bool entry, CalculationAllowed, on
 * a subject of its own. The entry is true when at least one client requires it. CreateClient hands
 * out clients whose callback is Update, so every flag write or client disposal recomputes the OR,
 * sets the entry and runs SubjectManager.Update. Dispose first disposes the clients, each
 * reporting its deletion back, and then the subject.
 */
using System;

namespace SoftwarePatterns
{
    public class OperationRequired : IDisposable
    {
        public ITSubjectEntry<bool> IsRequired
        {
            get
            {
                return this.m_IsRequired;
            }
        }

        System.Collections.ArrayList m_ClientList = new System.Collections.ArrayList();

        public OperationRequired()
        {
            this.m_Subject = SubjectManager.CreateSubject(this.GetType().ToString());
            this.m_IsRequired = this.m_Subject.CreateEntry<bool>("CalculationAllowed", false);
        }

        public OperationRequiredClient CreateClient()
        {
            
            OperationRequiredClient client = new OperationRequiredClient(false, new OperationRequiredClient.UpdateFkt(Update));
            m_ClientList.Add(client);
            return client;
        }

        public void Dispose()
        {

            // Enumerates a copy because each client's Dispose calls Update with eDelete, which
            // removes that client from m_ClientList.
            foreach (OperationRequiredClient client in m_ClientList.ToArray())
            {
                client.Dispose();
            }

            m_ClientList.Clear();

            this.m_Subject.Dispose();
        }


        /// <summary>
        /// A write of true sets the result without scanning; a false write or a deletion rescans
        /// all remaining clients. Example: with A=true and B=false, setting A to false scans A and
        /// B and yields false.
        /// </summary>
        void Update(OperationRequiredClient changedClient, OperationRequiredClient.EUpdateReason Reason)
        {
            bool CompleteUpdate = false;

            
            bool CValue = false;

            if (Reason == OperationRequiredClient.EUpdateReason.eDelete)
            {
                // client mus be removed
                m_ClientList.Remove(changedClient);
                CompleteUpdate = true;
            }
            else
            {
                //Change, Value always "ored"
                CValue = CValue || changedClient.Required;
                if (!CValue)
                {
                    // false=>false is reaseon, that no or operation is possible
                    // all other  clients must be checked
                    CompleteUpdate = true;
                }
            }

            if (CompleteUpdate)
            {
                foreach (OperationRequiredClient client in m_ClientList)
                {
                    CValue = CValue || client.Required;
                }
            }

            // set new value
            m_IsRequired.Set(CValue);

            SubjectManager.Update();
        }


        ITSubjectEntry<bool> m_IsRequired;
        ISubject m_Subject;
    }
}
