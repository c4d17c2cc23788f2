/*
 * Wraps a subject in an owning object: SubjectNode creates one from a name and disposes it with
 * itself. SubjectNodeArray adds a list of child nodes and publishes their number in a Count entry
 * on its own subject. It calls SubjectManager.Update after each add, remove or clear, so observers
 * of that entry hear at once. Removed or cleared children are disposed.
 */
using System;
using System.Collections;


namespace SoftwarePatterns
{
    public abstract class SubjectNode : IDisposable
    {
        protected ISubject m_Subject;

        protected SubjectNode(string name)
        {
            m_Subject = SubjectManager.CreateSubject(name);
        }

        public ISubject Subject
        {
            get
            {
                return m_Subject;
            }
        }

        public virtual void Dispose()
        {
            if(m_Subject != null)
            {
                m_Subject.Dispose();
            }
        }
    }

    public abstract class SubjectNodeArray : SubjectNode, IEnumerable
    {
        protected ArrayList m_SubjectNodes = new ArrayList();
        private ISubjectEntry m_CountEntry;
        
        protected SubjectNodeArray(string name) : base(name)
        {
            // Runs after the base constructor, which has already created m_Subject.
            InitializeEntries();
        }

        void InitializeEntries()
        {
            m_CountEntry = m_Subject.CreateEntry("Count", 0);
        }


        protected void AddNode(SubjectNode node)
        {
            m_SubjectNodes.Add(node);
            m_CountEntry.Set(m_SubjectNodes.Count);
            SubjectManager.Update();
        }


        public ISubjectEntry CountEntry
        {
            get
            {
                return m_CountEntry;
            }
        }

        public int Count
        {
            get{ return  m_SubjectNodes.Count; }
        }

        public void RemoveNode(SubjectNode node)
        {
            m_SubjectNodes.Remove(node);
            m_CountEntry.Set(m_SubjectNodes.Count);
            // Observers are updated before the removed node is disposed, so they run while it
            // still exists.
            SubjectManager.Update();
            node.Dispose();
        }

        public void Clear()
        {
            // Children are disposed before the count drops to 0 and observers run.
            foreach (SubjectNode node in m_SubjectNodes)
            {
                node.Dispose();
            }

            m_SubjectNodes.Clear();
            m_CountEntry.Set(0);
            SubjectManager.Update();
        }


        public override void Dispose()
        {
            foreach( SubjectNode node in m_SubjectNodes)
            {
                node.Dispose();
            }

            m_SubjectNodes.Clear();
            m_SubjectNodes= null;
            base.Dispose();
        }


        public IEnumerator GetEnumerator()
        {
            return new SubjectNodeArrayEnumerator(m_SubjectNodes);
        }

        /// <summary>
        /// Reads the live list by index with no version check, so changes made while enumerating
        /// are seen rather than rejected; Current before the first MoveNext uses index -1 and
        /// throws.
        /// </summary>
        private class SubjectNodeArrayEnumerator : IEnumerator
        {
            private ArrayList m_NodeArray;
            private int m_Index;
            public SubjectNodeArrayEnumerator(ArrayList NodeArray)
            {
                m_NodeArray = NodeArray;
                m_Index = -1;
            }

            public void Reset()
            {
                m_Index = -1;
            }

            public object Current
            {
                get{ return m_NodeArray[m_Index];}
            }

            public bool MoveNext()
            {
                m_Index++;
                if(m_Index >= m_NodeArray.Count)
                {
                    return false;
                }

                return true;
            }
      
        }
    }

}
