using System;
using System.Collections;
using CommonDataStructures;
using SoftwarePatterns;

namespace Quantification
{
	/// <summary>
	/// Keeps the range marker tables of one results set while the range markers are shown: every
	/// graph of the results gets a QuantificationResultObjectObserver, which puts a table of the
	/// marker positions and the graph values at them into the same results. Graphs that are added
	/// or removed later are followed; Dispose removes all the tables again.
	/// </summary>
	public class QuantificationResultsObserver : IDisposable
	{
		#region member variables
		/// <summary>
		/// Observes the results, whose entry changes when a result object is added or removed.
		/// </summary>
		private IObserver m_Observer;
		/// <summary>
		/// The observed results
		/// </summary>
		private QuantificationResults m_Results;
		/// <summary>
		/// Maps each observed graph result object to its QuantificationResultObjectObserver.
		/// </summary>
		private Hashtable m_ObjectObservers = new Hashtable();
		#endregion

		#region construction/destruction
		/// <summary>
		/// Constructor; the tables of the graphs already in the results are made at once.
		/// </summary>
		public QuantificationResultsObserver(QuantificationResults Results)
		{
			m_Results = Results;

			m_Observer = SubjectManager.CreateObserver("QuantificationResultsObserver");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(m_Results.SubjectEntry);

			UpdateObjectObservers();
		}

		/// <summary>
		/// The observer is disposed first, so removing the tables does not start a new update.
		/// </summary>
		public void Dispose()
		{
			if (null != m_Observer)
			{
				m_Observer.Dispose();
				m_Observer = null;
			}

			foreach (QuantificationResultObjectObserver observer in m_ObjectObservers.Values)
			{
				observer.Dispose();
			}
			m_ObjectObservers.Clear();
		}
		#endregion

		#region event handling
		private void OnUpdateObserver(object sender, EventArgs e)
		{
			if (m_Observer.HasEntryChanged(m_Results.SubjectEntry))
			{
				UpdateObjectObservers();
			}
		}

		/// <summary>
		/// Drops the observers of result objects that left the results and adds one for each graph
		/// that has none yet. The range tables themselves are no graphs, so they get no observer.
		/// </summary>
		private void UpdateObjectObservers()
		{
			ArrayList currentObjects = m_Results.GetAllResultObjects();

			ArrayList goneObjects = new ArrayList();
			foreach (ResultObject resultObject in m_ObjectObservers.Keys)
			{
				if (!currentObjects.Contains(resultObject))
				{
					goneObjects.Add(resultObject);
				}
			}
			foreach (ResultObject resultObject in goneObjects)
			{
				((QuantificationResultObjectObserver)m_ObjectObservers[resultObject]).Dispose();
				m_ObjectObservers.Remove(resultObject);
			}

			foreach (ResultObject resultObject in currentObjects)
			{
				if (resultObject.Object is IGraph && !m_ObjectObservers.Contains(resultObject))
				{
					m_ObjectObservers.Add(resultObject, new QuantificationResultObjectObserver(resultObject, m_Results));
				}
			}
		}
		#endregion
	}
}
