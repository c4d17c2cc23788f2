/*
 * Sets up a full frame histogram. It creates a result collection holding one set keyed by ROIs and
 * channels and one channel-keyed set named "Histogram". The histogram set goes to
 * CalculatorCurrentFullFrameHistogram together with two entries of this instance's own subject:
 * the current channel index and an RGB flag. A validator on the focused channel mask keeps those
 * two entries up to date. The calculator's result objects are exposed singly or as an RGB map.
 */
using System;
using System.Collections;
using SoftwarePatterns;
using CommonDataStructures;
using System.Collections.Generic;
using TaldeVel;

namespace Quantification
{
	/// <summary>
	/// Summary description for QuantifyROIChannelHistogram.
	/// </summary>
	public class QuantifyCurrentFullFrameHistogram : IDisposable
	{
		#region member variables

		private QuantificationResultsCollection m_ResultCollection;
		private CalculatorCurrentFullFrameHistogram m_Calculator;

		private ISubject						  m_Subject;
		private IValidator						  m_Validator;

		/// <summary>
		/// Entries created on m_Subject, which owns them; the calculator receives the index and RGB
		/// entries as inputs.
		/// </summary>
		protected ITSubjectEntry<int>		 m_CurrentChannelIndex;
		protected ITSubjectEntry<uint>	 m_FocusedChannelMask;
		protected ITSubjectEntry<bool>	 m_CouldBeRGB;

		#endregion

		public QuantificationResultsCollection ResultsCollection
		{
			get
			{
				return m_ResultCollection;
			}
		}
		/// <summary>
		/// Each call creates a new client from the OperationRequired instance whose IsRequired
		/// entry is passed to the calculator.
		/// </summary>
		public OperationRequiredClient CreateOperationRequiredClient()
		{
			return m_OperationRequired.CreateClient();
		}

		public ResultObject GraphResultObject
		{
			get
			{
				return m_Calculator.ResultObject;
			}
		}
		/// <summary>
		/// Builds a new dictionary on each access: red maps to the main result object, and green
		/// and blue to the calculator's extra objects.
		/// </summary>
		public Dictionary<EChannelTag, ResultObject> GetRGBGraphResultObjects
		{
			get
			{
				Dictionary<EChannelTag, ResultObject> res = new Dictionary<EChannelTag, ResultObject>();

				res.Add( EChannelTag.rgb_red, m_Calculator.ResultObject );
				res.Add( EChannelTag.rgb_green, m_Calculator.ResultObjectGreen );
				res.Add( EChannelTag.rgb_blue, m_Calculator.ResultObjectBlue );

				return res;
			}
		}
		

		private OperationRequired m_OperationRequired = new OperationRequired();

		#region construction/destruction

		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="currentImageID"></param>
		/// <param name="ViewerDimPositions"></param>
		/// <param name="FocusedChannelMask"></param>
		/// <param name="updateTrigger">ROI set ID or the 1DImageID</param>
		/// <param name="AquisitionChannelMask"></param>
		/// <param name="ROISet"></param>
		/// <param name="ROIScalingEnabled"></param>
		/// <param name="LiveAcquisitionChannelOffset"></param>
		/// <param name="ViewerChannelCount"></param>
		public QuantifyCurrentFullFrameHistogram( ITSubjectEntry<int> currentImageID,
			ITSubjectEntry<int[]> ViewerDimPositions, 
			ITSubjectEntry<uint> FocusedChannelMask, 
			ITSubjectEntryReadOnly<uint> updateTrigger, 
			ITSubjectEntryReadOnly<uint> AquisitionChannelMask, 
			ITSubjectEntry<ObjectChangeDescription> ROISet, 
			ITSubjectEntry<bool> ROIScalingEnabled,
			ITSubjectEntry<uint> LiveAcquisitionChannelOffset,
			ITSubjectEntry<int> ViewerChannelCount)
		{
			m_FocusedChannelMask = FocusedChannelMask;

			m_ResultCollection = new QuantificationResultsCollection();

			m_Subject = SubjectManager.CreateSubject( GetType().ToString() );
			m_CurrentChannelIndex = m_Subject.CreateEntry<Int32>( "CurrentChannelIndex", 0 );
			m_CouldBeRGB = m_Subject.CreateEntry<Boolean>( "CouldBeRGB", false );

			// results that are based on the ROI setting.
			ArrayList ROIKeyList = new ArrayList();

			ROIKeyList.Add( "ROIs" );
			ROIKeyList.Add( "Channels" );

			// This set is not stored in a field; it remains reachable only through the collection.
			m_ResultCollection.CreateQuantificationResults( ROIKeyList );

			// results that depend on the FFImage...
			ROIKeyList.Clear();
			ROIKeyList.Add( "Channels" );

			QuantificationResults Result = m_ResultCollection.CreateQuantificationResults( ROIKeyList );
			Result.Name = "Histogram";

			m_Calculator = new CalculatorCurrentFullFrameHistogram( Result, 
																	currentImageID,
																	ViewerDimPositions,
																	m_CurrentChannelIndex,
																	m_CouldBeRGB,
																	updateTrigger,
																	AquisitionChannelMask,
																	m_OperationRequired.IsRequired,
																	ROISet,
																	ROIScalingEnabled,
																	LiveAcquisitionChannelOffset,
																	ViewerChannelCount);


			// Validator with priority 50, registered on the focused channel mask only.
			m_Validator = SubjectManager.CreateValidator( "QuantifyStackProfileWorkDimValidator" );
			m_Validator.UpdateEvent += new ObserverUpdateHandler( OnUpdateValidator );
			m_Validator.Priority = 50;
			m_Validator.Register( m_FocusedChannelMask );
		}

		public void Dispose()
		{

			// The validator is disposed first, before the subject whose entries it writes and
			// before the calculator.
			m_Validator.Dispose();

			m_Subject.Dispose();
			m_Calculator.Dispose();
			m_ResultCollection.Dispose();
			m_OperationRequired.Dispose();
		}

		#endregion


		/// <summary>
		/// Derives the index of the lowest set mask bit. Mask 0b11100 gives index 2, and the
		/// shifted mask is 7, so RGB is true. Mask 0b101 gives index 0 and shifts to 5, so RGB is
		/// false. Mask 0b100 alone gives index 2 and stays non-RGB because no other bit is set.
		/// </summary>
		private void OnUpdateValidator(object sender, EventArgs e)
		{
			uint FocusedChannelMask = (uint)m_FocusedChannelMask.Get();
			// A mask of 0 skips the search, which publishes -1 as the index and false for RGB.
			int iIndex = -1;
			bool bCouldBeRGB = false;
			if ( FocusedChannelMask != 0 )
			{
				// find the lowest set bit
				do
				{
					iIndex++;

					uint uBit = 1u << iIndex;
					// Subtracting the found bit leaves nonzero exactly when other bits are set.
					if ( (FocusedChannelMask & uBit) != 0 )
					{
						// do we have more bits than the current one?
						if ( FocusedChannelMask - uBit != 0 )
						{
							// shift down so we don't check bits twice
							FocusedChannelMask >>= iIndex;
							// RGB only when exactly three consecutive channels are focused
							bCouldBeRGB = (FocusedChannelMask == 7u);
						}
						break;
					}
				} 
				while( iIndex < 100 );
			}
			m_CurrentChannelIndex.Set( iIndex );
			m_CouldBeRGB.Set( bCouldBeRGB );
		}
	}
}
