/*
 * Derives FRAP summary values from one stack-profile graph and publishes them as a table result
 * next to that graph. The constructor subscribes to the graph result's subject entry and then runs
 * Update once, so the table is available right away and is recomputed on every notification.
 * Update splits the graph's points into a pre-bleach part and a first post-bleach point, fills a
 * Table_FRAP and stores it in a single result object that is created once and then reused. Dispose
 * releases that table result together with the observer.
 */
using System;
using System.Xml.XPath;
using System.Windows;

using Quantification;

using CommonDataStructures;
using CommonDataStructures.Attachments;

using SoftwarePatterns;
using HWServerConnection;
using TaldeVel;

namespace LASLife.FRAPWizard
{
	/// <summary>
	/// Holds the five named entries that Update fills; a new table is built on each Update and
	/// assigned to the same result object.
	/// </summary>
	class Table_FRAP : Table
	{
		public TableEntry_Common Pre;
		public TableEntry_Common FirstPre;
		public TableEntry_Common LastPre;
		public TableEntry_Common FirstPost;
		public TableEntry_Common LastPost;
		public Table_FRAP()
			: base(2)
		{
			Pre        = CreateCommonEntry("Average Pre Bleach");
			FirstPre  = CreateCommonEntry("First Pre Bleach");
			LastPre   = CreateCommonEntry("Last Pre Bleach");
			FirstPost = CreateCommonEntry("First Post Bleach");
			LastPost  = CreateCommonEntry("Last Post Bleach");
		}
	}



	/// <summary>
	/// Class to calculate FRAP values of a single selected graph object held in Result structure
	/// </summary>
    public class CalculatorFRAP_SingleGraphAnalyse : IDisposable
	{
		IObserver                       m_Observer;
		ResultObject					m_GraphResultObject;
        /// <summary>
        /// Created on the first successful Update and reused afterwards; set back to null whenever
        /// the graph yields no post-bleach point.
        /// </summary>
        ResultObject					m_TableResult;
		QuantificationResults           m_Results;

		/// <summary>
		/// Constructor
		/// </summary>
		public CalculatorFRAP_SingleGraphAnalyse(QuantificationResults Results, ResultObject GraphResultObject)
		{
			m_Results = Results;

			m_GraphResultObject = GraphResultObject;

			// init observer - observing the generic results repository 
            // will tell us when the single item we are observing is destroyed...
			m_Observer = SubjectManager.CreateObserver(GetType().ToString());
			m_Observer.UpdateEvent += new ObserverUpdateHandler(this.m_Observer_UpdateEvent);
            m_Observer.Register(GraphResultObject.SubjectEntry);

			Update();
		}


		/// <summary>
		/// Release resources.
		/// </summary>
		public void Dispose()
		{
			m_Results = null;
			if (m_Observer != null) m_Observer.Dispose();
			m_Observer = null;
			if (m_TableResult != null) m_TableResult.Dispose();
			m_TableResult = null;
		}

		void m_Observer_UpdateEvent(object source, EventArgs e)
		{
			Update();
		}


		void Update()
		{
            try
            {

                if (m_GraphResultObject == null) return;
                IGraph graph = m_GraphResultObject.Object as IGraph;
                if (graph == null)
                {
                    if (m_TableResult != null) m_TableResult.Dispose();
                    m_TableResult = null;
                    return;
                }

                UInt32 noOfValues = graph.Count;
                double preSum = 0.0;
                double preCount = 0.0;
                bool bPost = false; // we are in the post photo bleach part 
                bool bOk = false;
                double firstPost = 0.0;
                double lastPre = 0.0;
                CommonDataStructures.Attachments.DoNotEvaluateAttachment DoNotEvaluateAttachmentInfo =
                    graph.Axis.GetAttachment("DoNotEvaluate") as DoNotEvaluateAttachment;
                // Without a DoNotEvaluate attachment, both boundaries sit at one past the axis
                // count, so the test at 242 passes for every axis index up to the count and only a
                // PauseAfter flag switches to post-bleach.
                int AbsoluteBasisForPre = (int)graph.Axis.Count + 1;
                int AbsoluteBasisForPost = (int)graph.Axis.Count + 1;
                if (DoNotEvaluateAttachmentInfo != null)
                {
                    // With the attachment, points before StartPos count as pre-bleach, the
                    // NumberOfFrames points from StartPos are skipped, and the point at
                    // StartPos+NumberOfFrames is the first post-bleach point. Example: StartPos 5
                    // and NumberOfFrames 3 sum positions 0 to 4, skip 5 to 7 and take position 8,
                    // unless a PauseAfter flag ends the pre part earlier.
                    AbsoluteBasisForPost = DoNotEvaluateAttachmentInfo.StartPos;
                    AbsoluteBasisForPre = DoNotEvaluateAttachmentInfo.StartPos
                        + DoNotEvaluateAttachmentInfo.NumberOfFrames;
                }

                double dLastPostValueOnDoNotEValuate = 0.0;
                for (UInt32 i = 0; i < noOfValues; i++)
                {
                    bool bIsSequential = false;
                    int AbsolutePosition = (int)graph[i].AxisIndex;
                    PhysicalGraphValue gv = graph.GetPhysValAt(i);
                    if(!bPost && AbsolutePosition == AbsoluteBasisForPre)
                    {
                        bPost = true;
                        bIsSequential =  DoNotEvaluateAttachmentInfo.IsSequential;
                    }
                    if (!bPost)
                    {
                        if (AbsolutePosition < AbsoluteBasisForPost)
                        {
                            lastPre = gv.Value;
                            preSum += gv.Value;
                            preCount++;
                        }

                    }
                    else
                    {
                        if (!bOk)
                        {
                            // In sequential mode the first post value is taken from the point just
                            // before this one, which is kept in dLastPostValueOnDoNotEValuate at
                            // the end of each iteration; in the example above that is the point at
                            // position 7.
                            if (bIsSequential) firstPost = dLastPostValueOnDoNotEValuate;
                            else
                                firstPost = gv.Value;
                            bOk = true;
                            // Only the first post-bleach point is needed, so the loop ends here
                            // and later points are never read.
                            break;
                        }
                    }
                    // A pause after this point makes the next point the first post-bleach one,
                    // with bIsSequential left false so that point's own value is used.
                    if (gv.PauseAfter)
                    {
                        bPost = true;
                    }
                    dLastPostValueOnDoNotEValuate = gv.Value;
                }

                if (bOk)
                {
                    Table_FRAP table = new Table_FRAP();

                    table.Pre.SetDouble(preSum / preCount, "");
                    // FirstPre and LastPost are the graph's first and last points regardless of
                    // the window, while Pre averages only the summed pre points.
                    table.FirstPre.SetDouble(graph[0].Value, "");
                    table.LastPre.SetDouble(lastPre, "");
                    table.FirstPost.SetDouble(firstPost, "");
                    table.LastPost.SetDouble(graph[graph.Count - 1].Value, "");

                    if (m_TableResult == null)
                        m_TableResult = m_Results.CreateResultObject(
                            m_GraphResultObject.SelectorMap,
                            "FRET_SE");
                    m_TableResult.Object = table;

                    SubjectManager.Update();
                }
                else
                {
                    // When no post-bleach point is found, any earlier table is removed rather than
                    // left stale.
                    if (m_TableResult != null) m_TableResult.Dispose();
                    m_TableResult = null;

                }
                SubjectManager.Update();


            }
            catch (Exception exc)
            {
                DebugTracer tracer = new DebugTracer();
                tracer.Write(exc);
                tracer.Trace();
            }

        }
	}
}
