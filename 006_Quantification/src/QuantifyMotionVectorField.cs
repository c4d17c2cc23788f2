/*
 * Sets up motion quantification, in which a vector field calculator and a motion histogram
 * calculator fill three result sets (vector field, speed, direction) from the shared source data.
 * A validator watches the outer calculation-enabled entry and, if given, the current tool entry,
 * and drives a private MotionCalcEnabled entry. Both calculators get that entry as their enable
 * switch, so they only run while calculation is enabled and, when a tool entry exists, the vector
 * tool is selected. Dispose releases the calculators before the result sets, the subject and the
 * validator.
 */
using System;
using System.Collections;

using SoftwarePatterns;
using CommonDataStructures;

namespace Quantification
{
	public class QuantifyMotionVectorField : IDisposable
	{
		private CalculatorMotionHistogram m_Calculator;
		private CalculatorMotionVectorField m_CalcMotionVectorField;

		private QuantificationResultsCollection m_ResultsCollection;
		private QuantificationResults m_VectorFieldResults;
		private QuantificationResults m_SpeedResults;
		private QuantificationResults m_DirectionResults;

		protected ISubject m_Subject;
		protected CalculatorSourceData m_ResourceInfo;

		private ITSubjectEntry<bool> m_MotionCalcEnabled;

		#region Getter
		public ITSubjectEntry<int> CurrentImage
		{
			get
			{
				return m_ResourceInfo.ViewerCurrentImage;
			}
		}

		public ITSubjectEntry<int[] > ViewerDimPositions
		{
			get
			{
				return m_ResourceInfo.ViewerDimPositions;
			}
		}

		public ITSubjectEntry<ObjectChangeDescription> ROISet
		{
			get
			{
				return m_ResourceInfo.ROISetEntry;
			}
		}

		public QuantificationResults VectorFieldResults
		{
			get
			{
				return m_VectorFieldResults;
			}
		}
		public QuantificationResults SpeedResults
		{
			get
			{
				return m_SpeedResults;
			}
		}
		public QuantificationResults DirectionResults
		{
			get
			{
				return m_DirectionResults;
			}
		}
		#endregion

		public QuantifyMotionVectorField( CalculatorSourceData ResourceInfo,  ITSubjectEntry<EQuantifyMotionToolType> CurrentQuantifyToolEntry  )
		{
			m_Subject = SubjectManager.CreateSubject( "QuantifyMotionVectorField" );
			// Starts false, so nothing is calculated until the validator has run its handler at
			// least once.
			m_MotionCalcEnabled = m_Subject.CreateEntry<bool>( "MotionCalcEnabled", false );
			m_CurrentQuantifyToolEntry = CurrentQuantifyToolEntry;

			m_Validator = SubjectManager.CreateValidator( "QuantifyStackProfileWorkDimValidator" );
			m_Validator.UpdateEvent += new ObserverUpdateHandler(OnUpdateWorkDimValidator);
			// Set priority of validator directly before "normi" to be able to set parameters like normirange
			m_Validator.Priority = m_Validator.Priority-1 ;
			// Without a tool entry only calculation-enabled is watched, and the tool condition
			// always counts as met in the handler.
			if( m_CurrentQuantifyToolEntry != null )
			{
				m_Validator.Register( m_CurrentQuantifyToolEntry );
			}

			m_ResourceInfo = ResourceInfo;
			m_Validator.Register( m_ResourceInfo.CalculationEnabledEntry );

			// Each of the three result sets is keyed by a single "Channels" selector.
			ArrayList names = new ArrayList();
			names.Add( "Channels" );
			m_ResultsCollection = new QuantificationResultsCollection();
			m_VectorFieldResults   = m_ResultsCollection.CreateQuantificationResults( names );
			m_SpeedResults   = m_ResultsCollection.CreateQuantificationResults( names );
			m_DirectionResults   = m_ResultsCollection.CreateQuantificationResults( names );

			CalculatorSourceData data = m_ResourceInfo;
			// The calculators read their enable state from this entry, which the validator handler
			// sets.
			data.CalculationEnabledEntry = m_MotionCalcEnabled;

			m_CalcMotionVectorField = new CalculatorMotionVectorField( data, m_VectorFieldResults );
			// The histogram calculator gets the vector field results together with the speed and
			// direction sets it fills.
			m_Calculator = new CalculatorMotionHistogram( data, m_VectorFieldResults, m_SpeedResults, m_DirectionResults );
		}

		public void Dispose()
		{
			m_Calculator.Dispose();
			m_CalcMotionVectorField.Dispose();

			m_VectorFieldResults.Dispose();
			m_SpeedResults.Dispose();
			m_DirectionResults.Dispose();
			m_Subject.Dispose();
			m_Validator.Dispose();
		}

		private void OnUpdateWorkDimValidator(object sender, EventArgs e)
		{
			// A missing outer enable entry counts as enabled.
			bool calcEnabled = true;
			if( m_ResourceInfo.CalculationEnabledEntry != null )
			{
				calcEnabled = (bool)m_ResourceInfo.CalculationEnabledEntry.Get();
			}

			bool bCorrectTool = true;
			if( m_CurrentQuantifyToolEntry != null )
			{
				EQuantifyMotionToolType currMotionTool = (EQuantifyMotionToolType)m_CurrentQuantifyToolEntry.Get();
				bCorrectTool = ( currMotionTool == EQuantifyMotionToolType.eVector );
			}

			// Example: calculation enabled, tool eVector gives true; calculation enabled with any
			// other tool gives false.
			m_MotionCalcEnabled.Set( calcEnabled && bCorrectTool );
		}
		
		private ITSubjectEntry<EQuantifyMotionToolType> m_CurrentQuantifyToolEntry ;
		private IValidator m_Validator;
	}
}
