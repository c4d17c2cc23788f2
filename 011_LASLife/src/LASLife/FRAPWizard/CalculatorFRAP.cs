using System;
using System.Collections;
using CommonDataStructures;
using SoftwarePatterns;
using Quantification;

namespace LASLife.FRAPWizard
{
	/// <summary>
	/// Summary description for CalculatorFRAP.
	/// </summary>
	public class CalculatorFRAP : IDisposable
	{
		// needed to calculate intensity change from
		// stack profiles
		private QuantificationResults   m_SourceResults     = null;
		private IObserver  m_Observer          = null;        // Observer for updates

		// Calculation per ROI.
		private Hashtable m_ROICalculators = new Hashtable();
		private QuantificationResultsCollection m_ResultsCollection;

		/// <summary>
		/// Builds one calculator per stack profile graph straight away, then keeps them in step
		/// through the observer on the main results.
		/// </summary>
		public CalculatorFRAP(QuantificationResultsCollection ResultsCollection)
		{
			m_ResultsCollection = ResultsCollection;
			// The main results entry must exist in the collection; a null here fails at the
			// Register call below.
			m_SourceResults = (QuantificationResults)m_ResultsCollection.GetResults(m_ResultsCollection.MainQuantResultID);
			m_Observer = SubjectManager.CreateObserver(this.GetType().ToString());
			m_Observer.Register(m_SourceResults.SubjectEntry);
			m_Observer.UpdateEvent += new ObserverUpdateHandler(m_Observer_UpdateEvent);
			this.Update();
		}

		/// <summary>
		/// New Implement The Dispose Method
		/// </summary>
		public void Dispose()
		{
			//dispose managed resources
			m_SourceResults = null;

			// Each per-ROI calculator owns its own resources, so each is disposed before the table
			// is cleared.
			foreach ( CalculatorFRAP_SingleGraphAnalyse calculatorG2 in m_ROICalculators.Values )
			{
				calculatorG2.Dispose();
			}
			m_ROICalculators.Clear();

			// Free the observer
			if ( null != m_Observer )
			{
				m_Observer.Dispose();
			}

			m_Observer = null;
		}

		private void m_Observer_UpdateEvent(object source, EventArgs e)
		{
			Update();
		}

		/// <summary>
		/// Update All Calculators
		/// </summary>
		private void Update()
		{
			try
			{
				// Calculators for ROIs that still exist are moved to the new table, so their state
				// survives an update; whatever is left in the old table belonged to removed ROIs.
				Hashtable oldROICals = m_ROICalculators;

				// Create a new Collection for all the calculators.
				m_ROICalculators = new Hashtable();

				// For each of the current ROI results we make one calculator.
				ArrayList resultObjects = m_SourceResults.GetAllResultObjects();
				foreach ( ResultObject ro in resultObjects )
				{
					// Only stack profile results that hold a graph get a calculator; other result
					// objects are skipped.
					if ( ro.CalculatorName == "Stack Profile" && ro.Object is IGraph )
					{
						// The subject entry ID is the key, so one ROI result never gets two
						// calculators.
						ulong resultID = ro.SubjectEntry.ID;

						if ( oldROICals.Contains( resultID ))
						{
							m_ROICalculators.Add( resultID, oldROICals[resultID] );
							oldROICals.Remove( resultID );
						}
						else
						{
							m_ROICalculators.Add( resultID, new CalculatorFRAP_SingleGraphAnalyse( m_SourceResults, ro ));
						}
					}
				}

				// Dispose excessive calculators:
				foreach ( CalculatorFRAP_SingleGraphAnalyse calculatorG2 in oldROICals.Values )
				{
					calculatorG2.Dispose();
				}
				// make sure the not real hash table is emty
				oldROICals.Clear();
			}
			catch ( Exception coreException)
			{
				DebugTracer tempTracer = new DebugTracer();
				tempTracer.Write( coreException);

				tempTracer.Trace();
			}

			// Runs even when the rebuild threw, so the observer is still updated after a failed
			// pass.
			m_Observer.Update();
		}
	}
}
