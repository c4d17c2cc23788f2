using System;
using System.Drawing;
using CommonDataStructures;
using SoftwarePatterns;
namespace Quantification
{
	/// <summary>
	/// Quantifies the stack profile online, during an acquisition.
	/// </summary>
	public class QuantifyOnlineStackProfile : IDisposable
	{
		/// <summary>
		/// The online calculator instance
		/// </summary>
		private CalculatorOnlineStackProfile m_OnlineCalculator;
		/// <summary>
		/// The collection of results of all quantification intstances for this document.
		/// </summary>
		private QuantificationResultsCollection m_Results;
		/// <summary>
		/// Object observer subject for on sample acquisition (online) changes.
		/// </summary>
		private IValidator m_Validator;
		/// <summary>
		/// Subject entry for the image id of the online document active during acquisition
		/// </summary>
		private ITSubjectEntryReadOnly<uint> m_AcquisitionCurrentDCImageID;
		/// <summary>
		/// Subject entry for the active global _parent_ image id that is just being acquired
		/// </summary>
		private ITSubjectEntryReadOnly<uint> m_AcquisitionCurrentDCParentID;
		/// <summary>
		/// Subject entry that defines the position in the current image data collection
		/// </summary>
		private ITSubjectEntryReadOnly<uint> m_AcquisitionCurrentInFramePos;
		/// <summary>
		/// Subject entry that enables the online resource calculation
		/// </summary>
		private ITSubjectEntry<bool> m_OnlineCalcEnabled;
		/// <summary>
		/// The collection of results for we will display the Event Markers
		/// </summary>
		private QuantificationResultsCollection m_TiggermarkerResultsCollection;
		/// <summary>
		/// The QuantifyOnlineStackProfile's subject
		/// </summary>
		protected ISubject m_Subject;
		/// <summary>
		/// The basic source definition. This is the source (data) used for calculating a new value.
		/// </summary>
		protected CalculatorSourceData m_ResourceInfo;
		/// <summary>
		/// Current Image Subject entry
		/// </summary>
		public ITSubjectEntry<int> CurrentImage {
			get {
				return m_ResourceInfo.ViewerCurrentImage;
			}
		}
		/// <summary>
		/// ViewerDimPositions entry
		/// </summary>
		public ITSubjectEntry<int[]> ViewerDimPositions {
			get {
				return m_ResourceInfo.ViewerDimPositions;
			}
		}
		/// <summary>
		/// ROISet entry
		/// </summary>
		public ITSubjectEntry<ObjectChangeDescription> ROISet
		{
			get
			{
				return m_ResourceInfo.ROISetEntry;
			}
		}
		public QuantificationResultsCollection ResultsCollection
		{
			get
			{
				return m_OnlineCalculator.Results.OwnerCollection;
			}
		}

		public QuantificationResults ROIChannelResults{
			get{
				return m_OnlineCalculator.Results;
			}
		}
		/// <summary>
		/// Inspect or setModify the ClearResultsOnDisable flag that indicates whether the m_OnlineCalculator.results
		/// will be deleted when exporting and then disabling this class.
		/// </summary>
		/// <value>
		/// Bool
		/// </value>
		public bool ClearResultsOnDisable{
			get{
				return m_OnlineCalculator.ClearResultsOnDisable;
			}
			set{
				m_OnlineCalculator.ClearResultsOnDisable = value;
			}
		}
		/// <summary>
		/// Inspect or setModify the SetFirstTimePointToZero flag that indicates whether the m_OnlineCalculator will set the very first
		/// point on its timeline to 0.
		/// </summary>
		/// <value>
		/// Bool
		/// </value>
		public bool SetFirstTimePointToZero
		{
			get{
				return m_OnlineCalculator.SetFirstTimePointToZero;
			}
			set{
				m_OnlineCalculator.SetFirstTimePointToZero = value;
			}
		}
		#region CTOR-DTOR
		/// <summary>
		/// The QuantifyOnlineStackProfile Constructor.
		/// </summary>
		/// <param name="ResourceInfo">The class for generiric Source Input resources</param>
		/// <param name="AcquisitionCurrentDCParentID">The global parent image id from the Control of the online acquisition</param>
		/// <param name="AcquisitionLiveClock">The live clock of the acquisition</param>
		/// <param name="ExternalResultsCollection">An optional external results collection</param>
		public QuantifyOnlineStackProfile(CalculatorSourceData ResourceInfo,
		                                  ITSubjectEntryReadOnly<uint> AcquisitionCurrentDCParentID,
		                                  ITSubjectEntryReadOnly<double> AcquisitionLiveClock,
		                                  QuantificationResultsCollection ExternalResultsCollection)
		{
			m_Subject = SubjectManager.CreateSubject("QuantifyStackProfile");
			// The entry starts false, so the calculator stays off until OnUpdateWorkDimValidator
			// has run once and set it.
			m_OnlineCalcEnabled = m_Subject.CreateEntry("OfflineCalcEnabled",false);
			
			m_AcquisitionCurrentDCImageID =ResourceInfo.AcquisitionCurrentDCImageID;
			m_AcquisitionCurrentDCParentID =AcquisitionCurrentDCParentID;
			m_AcquisitionCurrentInFramePos =ResourceInfo.AcquisitionCurrentInFramePos;
			m_ResourceInfo = ResourceInfo;
			
			m_Results = new QuantificationResultsCollection();
			// By default the event markers use this instance's own collection; an external
			// collection replaces it below.
			m_TiggermarkerResultsCollection = m_Results;
			
			//init categories of results
			System.Collections.ArrayList categories = new System.Collections.ArrayList();
			categories.Add("Channels");
			categories.Add("ROIs");
			
			QuantificationResults res = null;
			if(ExternalResultsCollection != null){
				// With an external collection, its main result is reused and m_Results only holds
				// the empty collection created above.
				res = (QuantificationResults)ExternalResultsCollection.MainQuantResult;
				m_TiggermarkerResultsCollection = ExternalResultsCollection;
			}else{
			 res = m_Results.CreateQuantificationResults(categories);
			}
			
			// This is created before the validator is registered, so a parent-ID change always
			// finds a manager to check or dispose.
			m_EventMarkerManager = new QuantifyEventMarkerManager(m_TiggermarkerResultsCollection);

			m_Validator = SubjectManager.CreateValidator("QuantifyStackProfileWorkDimValidator");
			m_Validator.UpdateEvent += new ObserverUpdateHandler(OnUpdateWorkDimValidator);
			//we want this validator to be handled a bit earlier than the normal online calculatorsource => give it a higher priority
			m_Validator.Priority -= 1; //priority has to be decreased
			m_Validator.Register(m_ResourceInfo.ViewerInputElementID);
			m_Validator.Register(m_AcquisitionCurrentDCImageID);
			// The parent ID is optional; when it is null, the handler treats the parent ID as 0.
			if(m_AcquisitionCurrentDCParentID!=null){
				m_Validator.Register(m_AcquisitionCurrentDCParentID);
			}
			if(m_ResourceInfo.CalculationEnabledEntry != null)
				m_Validator.Register(m_ResourceInfo.CalculationEnabledEntry);
			
			//manipulate the resource info
			CalculatorSourceData recInfo = m_ResourceInfo;
			// The calculator now sees this class's own enabled entry instead of the caller's. The
			// original entry was registered above and is still read in OnUpdateWorkDimValidator.
			// recInfo is a local copy, but whether that copy shares state with m_ResourceInfo
			// depends on whether CalculatorSourceData is a class or a struct.
			recInfo.CalculationEnabledEntry = m_OnlineCalcEnabled;
			
			//we can initialize now
			m_OnlineCalculator = new CalculatorOnlineStackProfile(recInfo,res,m_AcquisitionCurrentInFramePos,
			                                                      ResourceInfo.AcquisitionCurrentChannelMask,
			                                                      AcquisitionLiveClock);
				//Synch the position markers
				m_OnlineCalculator.PositionMarkerAxisValue	=res.PositionMarkerAxisValue;
				m_OnlineCalculator.PositionMarkerEnabled	=res.PositionMarkerEnabled;
				m_OnlineCalculator.PositionMarkerAxisIndex	=res.PositionMarkerAxisIndex;

		}
		/// <summary>
		/// Dispose
		/// </summary>
		public void Dispose()
		{
			// The calculator is disposed first because it writes into the results, which are
			// disposed next.
			m_OnlineCalculator.Dispose();
			m_Results.Dispose();
			m_Validator.Dispose();
			
			if(m_EventMarkerManager!=null){
				m_EventMarkerManager.Dispose();
			}
			// This is set to null so that a later CheckParentColection call creates a new manager
			// instead of using a disposed one.
			m_EventMarkerManager = null;
			
			if(m_Subject != null)
				m_Subject.Dispose();
		}
		#endregion
		/// <summary>
		/// Reset onlinecalculator results
		/// </summary>
		public void Reset()
		{
			m_OnlineCalculator.Reset();
		}
		
		#region privates
		
		/// <summary>
		/// Update worker-subject
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void OnUpdateWorkDimValidator(object sender, System.EventArgs e)
		{
			uint parentID = 0;
			if(m_AcquisitionCurrentDCParentID!=null){
				parentID = (uint)m_AcquisitionCurrentDCParentID.Get();
				if(m_Validator.HasEntryChanged(m_AcquisitionCurrentDCParentID)){
					// A new parent acquisition updates the markers first and then clears the
					// previous results.
					CheckParentColection();
					Reset();
				}
			}
					
			bool isAcquired =false;
			
			int curAcquisitionID = (int)(uint)m_AcquisitionCurrentDCImageID.Get();
			int curViewerID = (int)m_ResourceInfo.ViewerInputElementID.Get();
			// Calculation is blocked only while the viewer shows an image other than the one being
			// acquired, and only when there is no parent acquisition (parent ID 0).
			isAcquired =(curAcquisitionID != curViewerID) && parentID == 0;

			// When there is no parent, the timeline starts at zero; a parent acquisition keeps its
			// own time offset.
			m_OnlineCalculator.SetFirstTimePointToZero = (parentID==0);

			bool currentCalcEnabled  = true;
			if(m_ResourceInfo.CalculationEnabledEntry != null)
				currentCalcEnabled = (bool)m_ResourceInfo.CalculationEnabledEntry.Get();
	
			// When the viewer is not showing the image being acquired, the calculator is forced
			// off; otherwise the caller's enabled setting applies, or true if there is none.
			m_OnlineCalcEnabled.Set(isAcquired?false:currentCalcEnabled);
		}

		#endregion
		
		#region EventMarkerManager
		
		private QuantifyEventMarkerManager 	m_EventMarkerManager;
		
		/// <summary>
		/// A parent ID of 0 removes the markers; a non-zero ID creates the manager if needed and
		/// checks that parent's collection.
		/// </summary>
		private void CheckParentColection(){
			
			try
			{
				uint parentID = (uint)m_AcquisitionCurrentDCParentID.Get();
				if(parentID == 0){
					//We are running a separate acquisition, so dispose the markers
					if(m_EventMarkerManager!=null){
						m_EventMarkerManager.Dispose();
					}
					m_EventMarkerManager = null;

				}else
				{
					if(m_EventMarkerManager==null){
						m_EventMarkerManager = new QuantifyEventMarkerManager(m_TiggermarkerResultsCollection );	
					}
					
					m_EventMarkerManager.CheckParentCollection((int )parentID);
				}
			}
			catch(Exception ex)
			{
				// Exceptions are traced and not rethrown, so a marker failure does not stop the
				// validator update.
				DebugTracer tracer = new DebugTracer();
				tracer.Write(ex);
				tracer.Trace();
			}
		}
		
	#endregion

	}
}
