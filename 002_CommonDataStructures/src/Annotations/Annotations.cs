using System;
using System.Collections;

namespace CommonDataStructures.Annotations
{
    /// <summary>
    /// Class to hold multiple annotations
    /// </summary>
    public class Annotations
    {
        /// <summary>
        /// Maximum number of annotations
        /// </summary>
        private const int    MAX_ANNOTATIONS = 100;
        /// <summary>
        /// Collection of annotations
        /// </summary>
        private ArrayList   m_Entries;

        /// <summary>
        /// Constructor
        /// </summary>
        public Annotations()
        {
            // The initial capacity is the cap that Add enforces. Because Add refuses to grow past
            // it, the capacity stays at MAX_ANNOTATIONS.
            m_Entries = new ArrayList(MAX_ANNOTATIONS);
        }

        /// <summary>
        /// Adds an annotation
        /// </summary>
        /// <param name="ann"></param>
        /// <returns></returns>
        public bool Add(Annotation ann)
        {
            bool bRet = true;

            // Once MAX_ANNOTATIONS entries are stored, the annotation is not added and false is
            // returned.
            if(m_Entries.Count < m_Entries.Capacity)
                m_Entries.Add(ann);
            else
                bRet = false;

            return bRet;
        }

        /// <summary>
        /// Removes a single annotation
        /// </summary>
        /// <param name="nPosition"></param>
        /// <returns></returns>
        public void RemoveAt(int nPosition) 
        {
            // An index outside 0 to Count-1 throws ArgumentOutOfRangeException.
            m_Entries.RemoveAt(nPosition);
        }

        /// <summary>
        /// Removes all annotations
        /// </summary>
        public void Clear()
        {
            m_Entries.Clear();
        }

        /// <summary>
        /// Removes a single annotation
        /// </summary>
        /// <param name="ann"></param>
        /// <returns></returns>
        public bool Remove(Annotation ann)
        {
            bool bRet = false;

            for (int i = 0; i < m_Entries.Count; ++i)
            {
                // Only the first matching entry is removed, even if the same annotation was added
                // more than once.
                if (((Annotation)m_Entries[i]) == ann)
                {
                    m_Entries.RemoveAt(i);
                    bRet = true;
                    break;
                }
            }
            return bRet;
        }
    }
}
