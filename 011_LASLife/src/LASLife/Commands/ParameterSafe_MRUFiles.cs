/*
 * Singleton list of the most recently used experiment paths, newest first, limited to MaxCount
 * entries (4 by default). Each Add, and each Reset, increments ExpTreeSubjectNode's FileOperation
 * counter. Add also calls SubjectManager.Update so observers can rebuild their file lists.
 * OnSerialize stores the count as "FileCount" and each path under "Filename0", "Filename1" and so
 * on, and reads them back in the same order.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using SoftwarePatterns;
using CommonDataStructures;

namespace GUISubject.ParameterSafes
{
	/// <summary>
	/// Summary description for ParameterSafe_MRUFiles.
	/// </summary>
	public class ParameterSafe_MRUFiles : ParameterSafe
	{
		// the singleton instance
        private static ParameterSafe_MRUFiles m_Instance = 
			new ParameterSafe_MRUFiles();

        /// <summary>
        /// Paths as strings; index 0 is the most recent.
        /// </summary>
        private ArrayList m_Filenames;

        /// <summary>
        /// The number of experiments currently stored in this MRU class
        /// </summary>
        public int FileCount
        {
            get {return m_Filenames.Count;}
        }

        /// <summary>
        /// Upper bound used by Add; a smaller value takes effect only when Add next trims the list.
        /// </summary>
        private int            m_maxCount = 4;
        /// <summary>
        /// The maximum number for experiments stored in this MRU class
        /// positive values only
        /// </summary>
        public int MaxCount
        {
            get {return m_maxCount;}
            set 
            {
                if(value > 0)
                {
                    m_maxCount = value;
                }
                else
                {
                    throw new ArgumentOutOfRangeException("MaxCount", "Value must be > 0");
                }
            }
        }

        public string[] Filenames
        {
            get 
            {
                // Returns a new array, so callers cannot change the list through it.
                return (string []) m_Filenames.ToArray(typeof(string));
            }
        }

        public void Add(string filename)
        {
            // limit MRU files to "m_maxCount" defined number
            while(m_Filenames.Count >= m_maxCount)
            {
                m_Filenames.RemoveAt(m_Filenames.Count-1);
            }

            for(int i=m_Filenames.Count; i>0;i--)
            {
                string cstr = (string) m_Filenames[i-1];
                // Paths are compared exactly with string ==, so the same file written with a
                // different letter case gets its own entry.
                if(cstr == filename)
                {
                    m_Filenames.RemoveAt(i-1);
                    break;
                }
            }
            m_Filenames.Insert(0, filename);

            // Incrementing the counter is the change signal to subject observers; its value has no
            // other meaning.
            ExpTreeSubjectNode.Instance.FileOperation.Set(
                (int) ExpTreeSubjectNode.Instance.FileOperation.Get() + 1);
            SubjectManager.Update();
        }
        


		// construction
		private ParameterSafe_MRUFiles() : base(ESystem.eAllSystems, "ImageProcessing", 
            "MostRecentlyUsed") 
        {
            m_Filenames = new ArrayList();
        }

		// get the singleton
		public static ParameterSafe_MRUFiles Instance
		{
			get {return m_Instance;}
		}


		// implementation

		// ParameterSafe::OnSerialize
		public override void OnSerialize(ParameterSafeArchive ar) 
		{
			if (ar.SerializeAndCheckVersion(1) != 1)
			{
                DebugSystem.Trace("Wrong Version in " + this.GetType().ToString() + "::OnSerialize\r\n");
            }

            if(ar.IsStoring)
            {
                int iCount = m_Filenames.Count;
                ar.SerializeParam("FileCount", ref iCount);
                string cstrFileName = "";
                for(int i=0; i<iCount; i++)
                {
                    string cstrTemp = "Filename" + i.ToString();
                    cstrFileName = (string) m_Filenames[i];
                    ar.SerializeParam(cstrTemp, ref cstrFileName);
                }
            }
            else
            {
                m_Filenames.Clear();
                // After Clear this is 0; the archive overwrites it with the stored FileCount.
                int iCount = m_Filenames.Count;
                ar.SerializeParam("FileCount", ref iCount);
                string cstrFileName = "";
                for(int i=0; i<iCount; i++)
                {
                    string cstrTemp = "Filename" + i.ToString();
                    ar.SerializeParam(cstrTemp, ref cstrFileName);
                    // Entries are added in stored order, so the newest-first order is kept, and
                    // MaxCount is not applied on load.
                    m_Filenames.Add(cstrFileName);
                }
            }
		}

		public override void Reset()
		{
            m_Filenames.Clear();
            // Clearing also increments FileOperation, so observers see the list emptied, but
            // SubjectManager.Update is not called here.
            ExpTreeSubjectNode.Instance.FileOperation.Set(
                (int) ExpTreeSubjectNode.Instance.FileOperation.Get() + 1);
		}
	}
}
