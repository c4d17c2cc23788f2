using System;
using System.Collections;
using CommonDataStructures;
using SoftwarePatterns;

namespace Quantification
{
	#region QuantifyCalculationValidator

	/// <summary>
	/// The class <c>QuantifyCalculationValidator</c> manages the calculation of all
	/// QuantifyCalculators belonging to the selected ROIChannel.
	/// It observes if something changed within a ROIChannel and send
	/// the new results (re)calculation to the QuantifyCalculationManager.
	/// </summary>
	public class QuantifyCalculationValidator : System.IDisposable
	{
		/// <summary>
		/// The Validator  for all subject entries.
		/// </summary>
		private	IValidator	m_Validator;

		/// <summary>
		/// The validator is created and subscribed before any entry is registered, so every later
		/// change on these five entries reaches Update.
		/// </summary>
		public	QuantifyCalculationValidator(ITSubjectEntry<int>						ViewerInputElementIDEntry,
																				 ITSubjectEntry<ObjectChangeDescription>	ROISetEntry,
																				 QuantificationResultsCollection        ResultCollection,
																				 ITSubjectEntry<ObjectChangeDescription>	ResultCollectionEntry,
																				 ITSubjectEntry<ArrayList>				CalculatorListEntry)
		{
			//
			//	Create the validator and register its Callback.
			//
			m_Validator	= SubjectManager.CreateValidator("QuantifyCalculationValidator");
			m_Validator.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(Update);

			//	copy the pointers to the needed subject entries.
			m_ResultsCollection		= ResultCollection;
			m_CalculatorListEntry	= CalculatorListEntry;
			m_ResultCollectionEntry	= ResultCollectionEntry;
			m_ROISetEntry			= ROISetEntry;
			m_ViewerInputElementIDEntry = ViewerInputElementIDEntry;

			//	register all needed subject entries.
			m_Validator.Register(m_ROISetEntry);
			m_Validator.Register(m_ResultCollectionEntry);
			m_Validator.Register(m_CalculatorListEntry);
			m_Validator.Register(m_ViewerInputElementIDEntry);
			// This dereferences MainQuantResult with no null check, so the results collection must
			// already hold a main result when this is constructed.
			m_Validator.Register(m_ResultsCollection.MainQuantResult.SubjectEntry);
		}


		/// <summary>
		///   The PatternManagers central update fo the validator.
		///   For example referrs to the CalcultionValidator function.
		/// </summary>
		/// <param name="source">
		///   The object (Publisher) which has changed the Subject and published
		///   the event. For more details see <C>SoftwarePatterns.ISubject</C>.
		/// </param>
		/// <param name="e">
		///   The parameter <C>e</C> is of no use here! 
		///   For more explanation see <C>SoftwarePatterns.ISubject</C>.
		/// </param>
		private void Update(object source, EventArgs e)
		{
			ValidateCalculationResults();
		}

		/// <summary>
		/// Update only forwards here, so changes on the registered entries currently have no
		/// effect.
		/// </summary>
		private void	ValidateCalculationResults()
		{
		}

		/// <summary>
		///	   This function updates the SubjectEntrys <Entry>.
		/// </summary>
		private void	UpdateEntries(ITSubjectEntry<ArrayList>		Entry,
																ArrayList											NewCalculatorList,
																string												SelectorName,
																string												CalculatorType)
		{
			// The table is keyed by name, so two old entries with the same name make Hashtable.Add
			// throw ArgumentException.
			Hashtable							NewCalcInfoHashTable	= new Hashtable();
			// This reads the calculator list entry, not the Entry argument, so the rebuilt list
			// always comes from m_CalculatorListEntry.
			ArrayList							OldCalculatorList		= (ArrayList)m_CalculatorListEntry.Get();

			//	put all calculatornames that are selected into the hash
			//	for easier identification.
			foreach(CalculatorInfo ObjCalcInfo in OldCalculatorList)
				NewCalcInfoHashTable.Add(ObjCalcInfo.name, ObjCalcInfo);

			//	clear the old list but we still have the pointer to all
			//	selected caclulators in the NewCalcInfoHashTable.
			OldCalculatorList.Clear();
			
			// The new names decide the order and membership. Old infos whose names are missing are
			// dropped, and names that match keep their earlier settings.
			foreach(string calcName in NewCalculatorList)
			{
				if(NewCalcInfoHashTable.Contains(calcName))
				{
					OldCalculatorList.Add((CalculatorInfo)NewCalcInfoHashTable[calcName]);
					// Removing the name means a duplicate in NewCalculatorList makes a fresh
					// default info the second time, not a second copy of the old one.
					NewCalcInfoHashTable.Remove(calcName);
				}
				else
				{
					// New calculators start selected (Selection 1) with type eNone, and the
					// CalculatorType argument is not used.
					CalculatorInfo ci = new CalculatorInfo();
					ci.SelectorName = SelectorName;
					ci.CalculatorType = EROIChannelCalculatorType.eNone;
					ci.name = calcName;
					ci.Selection = 1;
					OldCalculatorList.Add(ci);
				}
			}

			// The same list instance is set back, so observers are notified even though the
			// reference is unchanged.
			Entry.Set(OldCalculatorList);
		}

		public void Dispose()
		{
		}

		#region member definition area

		/// <summary>
		///	   Helper class to store the current selectet roi or channel names.
		/// </summary>
		private	ArrayList							m_CalculatorsNameList	= new ArrayList();
		
		/// <summary>
		///	   Holds the list of all calculators to calculate.
		/// </summary>
		private	ITSubjectEntry<ArrayList>				m_CalculatorListEntry;

		/// <summary>
		///	   Holds the collection of all quantification results.
		/// </summary>
		private QuantificationResultsCollection	m_ResultsCollection;

		/// <summary>
		///	   Holds the subject entry object of calculation results .
		/// </summary>
		private	ITSubjectEntry<ObjectChangeDescription>	m_ResultCollectionEntry;

		/// <summary>
		///	   Holds the subject entry object of the roi set .
		/// </summary>
		private	ITSubjectEntry<ObjectChangeDescription>	m_ROISetEntry;

		/// <summary>
		///	   Holds the subject entry object of the Viewer Input Elemnet ID .
		/// </summary>
		private	ITSubjectEntry<Int32>                   m_ViewerInputElementIDEntry;

		#endregion

	}
	#endregion
}
