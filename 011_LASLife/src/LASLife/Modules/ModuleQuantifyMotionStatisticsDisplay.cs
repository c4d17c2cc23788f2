using System;
using System.Collections;
using System.Drawing;

using System.Windows.Forms;
using VelmeTro.GUI;

using Quantification;
using SoftwarePatterns;
using CommonDataStructures;

using TaldeVel;
using HWServerConnection;

namespace LASLife.Modules
{
	/// <summary>
	/// Summary description for ModuleMotionStatisticsDisplay.
	/// </summary>
	public class ModuleQuantifyMotionStatisticsDisplay:LMSControlPanel
	{
        protected    IObserver        m_Observer;
        protected    QuantificationSingleTableObserver    m_Table;
        private         ChartSubjectEntries             m_ChartSubjectEntries = null;
		
        protected   IQuantificationResults  m_MotionResults;

		/// <summary>
		/// Constructor
		/// </summary>
        /// <param name="MotionResults">store of results to be used in display</param>
        public ModuleQuantifyMotionStatisticsDisplay(IQuantificationResults MotionResults): base()
        {
			// chart subject entries
			m_ChartSubjectEntries = new ChartSubjectEntries("Motion");

            m_MotionResults = MotionResults;

			m_Table = new QuantificationSingleTableObserver();
			m_Table.Name = "Motion Table";
			m_Table.Visible = true;
			Controls.Add(m_Table);

            m_Observer = SubjectManager.CreateObserver("ModuleQuantifyMotionStatisticsDisplay");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(this.OnUpdateObserver);
            m_Observer.Register(m_MotionResults.SubjectEntry);

            this.LinkHelp("DLG_quantify_motion_statistics.html");

			//version 1.9.953: need to "refresh" table if results were updated before panel was opened
			UpdateTable();
        }

        /// <summary>
        /// Reload on change after initialise
        /// </summary>
        private void UpdateTable()
        {
            ArrayList ResultObjectList = m_MotionResults.Select(new Hashtable(), "");
            ArrayList ResultObjectListTmp = new ArrayList();

            // The table is hidden when there are no results; Init still runs, with an empty list.
            if (ResultObjectList.Count > 0)
                m_Table.Visible = true;
            else
                m_Table.Visible = false;

            foreach (ResultObject r in ResultObjectList)
            {
                if (r.Object is ITable)
                {
                    ResultObjectListTmp.Add(r);
                    // Only the first table result is passed on, even if more are present.
                    break;  // do this because old files can have two X_MOT ?!
                }
            }

            m_Table.Init(ResultObjectListTmp, "Channels");
        }

		/// <summary>
		/// Release resources
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (m_Observer != null) m_Observer.Dispose();
				if (m_ChartSubjectEntries != null) m_ChartSubjectEntries.Dispose();
			}
		
			base.Dispose(disposing);
		}

		/// <summary>
		/// OnResize()
		/// </summary>
		/// <param name="e"></param>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// The table fills the panel with a 10-pixel margin at the sides and bottom and a
			// 35-pixel band at the top.
			m_Table.Location = new Point(10, 35);
			m_Table.Size = new Size(Width-20, Height-45);
		}
		
		/// <summary>
		/// OnUpdateObserver
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        protected void OnUpdateObserver(object sender, EventArgs e)
        {
            if (m_Observer.HasEntryChanged(m_MotionResults.SubjectEntry))
            {
                UpdateTable();
            }
        }
    }
}
