/*
 * Defines a tree node that carries a numeric job ID with its name. Its ArrayList constructor
 * copies each child into a fresh node holding only name and ID, then labels the parent with the
 * child count.
 */
using System;
using System.Collections;
using System.Linq;
using System.Diagnostics;

using SoftwarePatterns;
using VelmeTro.GUI;

namespace LASAF
{
    class JobNode : RALVONOTreeNode
    {
        #region [Properties]

        private uint _ID;

        public uint ID
        {
          get
          {
            return this._ID;
          }
          set
          {
            this._ID = value;
          }
        }

        #endregion [Properties]

        #region [Constructor]

        private JobNode()
        {
            // Just to prevent empty instantiation, because name must be set
        }

        public JobNode(string sName, uint nID)
          : base(sName)
        {
          this.Name = sName;
          this.ID = nID;
        }

        public JobNode(string sName, JobNode[] children)
          : base(sName, children)
        {
        }

        public static JobNode[] Convert(ArrayList children)
        {
          // Copies only each child's name and ID, so the children of the children are not carried
          // over.
          JobNode[] children2 = new JobNode[children.Count];

          int cnt = 0;
          DebugTracer dt;

          // If an element is null or not a JobNode, the error is traced and the array is still
          // returned, with that slot and every later slot left null.
          try
          {

            foreach (JobNode j in children)
            {
                children2[cnt++] = new JobNode(j.Name, j.ID);
            }

          }
          catch (Exception sExc)
          {
            dt = new DebugTracer();
            dt.Write(sExc);
            dt.Trace();
          }

          return children2;
        }

        /// <summary>
        /// For sName "Jobs" and three children, the node's label becomes "Jobs (3)".
        /// </summary>
        public JobNode(string sName, ArrayList children)
          : base(
            string.Format("{0} ({1})", sName, children.Count),
            Convert(children)
          )
        {
        }
        #endregion [Constructor]
    }
}
