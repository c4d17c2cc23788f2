/*
 * Keeps one marker observer per current quantification result while range markers are switched on,
 * and rebuilds that set when the stack profile results or the marker state change. One subject
 * observer routes all notifications to OnUpdate. RegisterQuantificationResults refreshes the
 * watched result list, then UpdateObservers disposes the old marker observers and creates new ones
 * from it.
 */
using System;
using System.Collections;
using CommonDataStructures;
using SoftwarePatterns;

namespace Quantification
{
	public class QuantifyChartRangeDataAnalyzer : IDisposable
	{
		protected IObserver m_Observer = null;
		
		protected ITSubjectEntry<TwoValues> m_RangeDataEntry = null;
		
		/// <summary>
		/// These are the results registered with m_Observer, in the order
		/// GetExistingQuantificationResultsByOrder returns. UpdateObservers builds from this list,
		/// so it must be refreshed first.
		/// </summary>
		protected ArrayList m_CurrentQuantificationResults = new ArrayList();

		/// <summary>
		/// Marker observers owned here; each is disposed before the list is cleared.
		/// </summary>
		protected ArrayList m_ObserverList = new ArrayList();
		
		#region constructor
		/// <summary>
		/// constructor
		/// </summary>
		public QuantifyChartRangeDataAnalyzer()
		{
			m_Observer = SubjectManager.CreateObserver("QuantifyChartRangeDataAnalyzer");

			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdate);

			m_RangeDataEntry	
				= QuanificationLogic.Instance.QuantifyEntries.StackProfileEntries.ChartCommonRangeData;

			m_Observer.Register(m_RangeDataEntry);
			

			m_Observer.Register(QuanificationLogic.Instance.StackProfileResults.SubjectEntry);
			m_Observer.Register(QuanificationLogic.Instance.SourceData.ViewerCurrentImage);
			m_Observer.Register(QuantificationSubjectNode.Instance.RangeMarkerActiveState);
				
			RegisterQuantificationResults();
				
			this.UpdateObservers();
			
		}
		#endregion

		#region event handling
		private void OnUpdate(object source, EventArgs e)
		{	
			// Re-registration comes before the rebuild so that UpdateObservers reads the new
			// result list.
			if(m_Observer.HasEntryChanged(QuanificationLogic.Instance.StackProfileResults.SubjectEntry))
			{
				RegisterQuantificationResults();
				UpdateObservers();
			}
			if(m_Observer.HasEntryChanged(QuantificationSubjectNode.Instance.RangeMarkerActiveState))
			{
				UpdateObservers();
			}
			
		}
		#endregion

		#region quantification results registration
		
		private void DestroyObservers()
		{
			foreach(QuantificationResultsObserver observer in m_ObserverList)
			{
				observer.Dispose();
			}

			m_ObserverList.Clear();
		}

		private void UpdateObservers()
		{
			this.DestroyObservers();

			// When this is false, the list stays empty after the dispose above, which removes
			// every marker.
			bool bShowMarkers 
				= (bool)(QuantificationSubjectNode.Instance.RangeMarkerActiveState.Get());

			if(bShowMarkers)
			{
				foreach(QuantificationResults results in m_CurrentQuantificationResults)
				{
					QuantificationResultsObserver observer 
						= new QuantificationResultsObserver(results);
					m_ObserverList.Add(observer);
				}
			}
		}
		
		private void RegisterQuantificationResults()
		{
			ArrayList candidates = QuanificationLogic.Instance.StackProfileResults.GetExistingQuantificationResultsByOrder();

			// Unregistering before the clear stops m_Observer from reporting results that are no
			// longer listed.
			foreach(QuantificationResults results in m_CurrentQuantificationResults)
			{
				m_Observer.UnRegister(results.SubjectEntry);
				foreach(ResultObject ro in results.GetAllResultObjects())
				{
					m_Observer.UnRegister(ro.SubjectEntry);
				}
			}
	
			m_CurrentQuantificationResults.Clear();

			foreach(QuantificationResults results in candidates)
			{
				m_Observer.Register(results.SubjectEntry );
				m_CurrentQuantificationResults.Add(results);
			}

		}


		#endregion

		#region cleanup
		/// <summary>
		/// The observer and the marker observers in the list are disposed here.
		/// </summary>
		public void Dispose()
		{
			// Marker observers are released first; the null check makes a second Dispose call do
			// nothing more.
			this.DestroyObservers();

			if ( null != m_Observer )
			{
				m_Observer.Dispose();
				m_Observer = null;
			}

		}
		#endregion

	}
}
