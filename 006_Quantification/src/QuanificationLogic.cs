/*
 * Builds one shared quantification controller that wires several calculators and chart validators
 * to observer subject entries. Create must run once before Instance returns anything but null. The
 * private constructor copies the host's entries, plus three entries of its own, into one
 * CalculatorSourceData given to most calculators. It then creates chart entries, validators and
 * tool entries in an order where each step reads fields set by the one before. Afterwards it is
 * event driven: acquisition changes bump a counter that is published only during live update, and
 * tool, ROI set or data container changes choose the current intensity tool.
 */
#region Using Directives

using System;
using System.Collections;

using EATLUIMode = BRABETIX.EATLUIMode;
using SoftwarePatterns;
using CommonDataStructures;
using CommonDataStructures.ROIs;
using ResLibrary;
using HWServerConnection;
using ChartControl;

#endregion

namespace Quantification
{

	/// <summary>
	/// summary description for QuanificationLogic
	/// </summary>
	public class QuanificationLogic
	{
		/// <summary>
		/// delegate to add ROI to SpectralDB
		/// </summary>
		public delegate void DelegateAddROIToSpectralDB(IGraph TheGraph, string ANameSuggestion, bool Emission);
		// informations for quantification start
		private DelegateAddROIToSpectralDB m_AddROIToSpectralDB = null;
		/// <summary>
		/// resources, which are send from main application
		/// </summary>
		private QuantifySourceData m_QuantifySourceData;
		/// <summary>
		/// Singelton Implementation
		/// </summary>
		static private QuanificationLogic m_Instance = null;
		/// <summary>
		/// Informations for ValidatorStart
		/// </summary>
		private QuantifyChannnelROIValidator m_LineProfileValidator		= null;
		/// <summary>
		/// Chart validators filled once by CreateChildValidator and CreateMotionChildValidators;
		/// the null checks there keep a repeated call from replacing them.
		/// </summary>
		private QuantifyChannnelROIValidator m_StackProfileValidator	= null;
		private QuantifyChannnelROIValidator	m_HistogramValidator	= null;
		private QuantifyChannnelROIValidator			m_PSFValidator			= null;
		private QuantifyCalculationValidator m_StackProfileCalculationValidator = null;
		private QuantifyChannnelROIValidator m_MotionVectorSpeedValidator = null;
		private QuantifyChannnelROIValidator m_MotionVectorDirectionValidator = null;
		/// <summary>
		/// Informations for ValidatorEnd
		/// </summary>
		private ITSubjectEntry<string> m_HelpID = null;
		/// <summary>
		/// Informations for Quantification start
		/// </summary>
		private SoftwarePatterns.ISubject SubjectQuantification = null;
		/// <summary>
		/// LineProfileLogic
		/// </summary>
		private QuantifyLineProfile m_LineProfile	= null;
		/// <summary>
		/// HistogramLogic
		/// </summary>
		private QuantifyHistogram	m_Histogram		= null;
		/// <summary>
		/// PSFLogic
		/// </summary>
		private QuantifyPSF			m_PSF			= null;
		/// <summary>
		/// StackProfile-Logic
		/// </summary>
		private QuantifyStackProfile	m_StackProfile = null;
		/// <summary>
		/// The online stack profile and the 1D images both receive m_StackProfile.ResultsCollection
		/// in the constructor, so they write into the stack profile's result collection and
		/// m_StackProfile must be created before them.
		/// </summary>
		private QuantifyOnlineStackProfile	m_OnlineStackProfile = null;
		private QuantifyMotionVectorField		m_MotionVectorField = null;
		private QuantifyColocalization		m_Colocalization = null;
		private Quantify1DImage m_1DImages = null;
		/// <summary>
		/// Full FrameHistogram Logic
		/// </summary>
		private QuantifyCurrentFullFrameHistogram m_FullFrameHistogram = null;
		/// <summary>
		/// Built from the raw QuantifySourceData rather than the shared CalculatorSourceData; its
		/// results are reached through TrackingResults and TrackingResultsCollection.
		/// </summary>
		private QuantificationObjectTracker m_ObjectTracker = null;
		// informations for quantification end
		/// <summary>
		/// SubjectEntries of Quantifycation_start
		/// </summary>
		private SQuantifySubjectEntries m_QuantifyEntries;
		/// <summary>
		/// Counter entry handed to calculators; it only ever receives values of m_LiveUpdateCount,
		/// set in OnLiveUpdateValidator and in the LiveUpdateEnabled setter, starting at 0.
		/// </summary>
		private ITSubjectEntry<int> m_ImageDataCangendEntry;
		/// <summary>
		/// Mirrors LiveUpdateEnabled; it is also registered on the stack profile check validator,
		/// so switching live update re-evaluates whether stack profile updates are held back.
		/// </summary>
		private ITSubjectEntry<bool> m_CalculationEnabledEntry;
		// the current shading matrix.
		private ITSubjectEntry<int> m_ShadingMatrixIDEntry;
		/// <summary>
		/// When false, acquisition events are still counted but not published to
		/// m_ImageDataCangendEntry.
		/// </summary>
		private bool m_bLiveUpdateEnabled = false;
		
		/// <summary>
		/// Raises OnLiveUpdateValidator when the acquisition's in-frame position, live cycle or
		/// channel mask changes.
		/// </summary>
		private IValidator m_LiveUpdateValidator = null;
		/// <summary>
		/// Counts every live event since construction, whether or not live update is on; for
		/// example five events with live update off, then enabling it, publishes 5 at once.
		/// </summary>
		private int m_LiveUpdateCount = 0;

		/// <summary>
		/// Raises OnROITypeUpdateValidator when either tool entry, the ROI set entry or the data
		/// container parent ID changes.
		/// </summary>
		private IValidator m_CurrentROITypeValidator = null;
		// update dominant, if stack profile tool is active but all stack rois have been removed
		private EQuantifyIntensityToolType m_LastAreaType = EQuantifyIntensityToolType.eHistogram;

  	#region Constructor
		/// <summary>
		/// creates the singleton instance
		/// </summary>
		/// <param name="ResourceInfo"></param>
  		static public void Create(QuantifySourceData ResourceInfo,
								  DelegateAddROIToSpectralDB AddROIToSpectralDB)
		{
			// A second call is ignored together with its arguments, so the first caller's source
			// data and delegate stay in effect.
			if(null == m_Instance)
			{
				m_Instance = new QuanificationLogic(ResourceInfo,AddROIToSpectralDB);
			}
		}

		/// <summary>
		/// adds a ROI to the SpectralDB, if a handler is set
		/// </summary>
		public void AddROIToSpectralDB(IGraph TheGraph, string ANameSuggestion, bool Emission)
		{
			// Without a handler the request is dropped without any error.
			if (m_AddROIToSpectralDB != null)
			{
				m_AddROIToSpectralDB(TheGraph, ANameSuggestion, Emission);
			}
		}

		/// <summary>
		/// singleton instance
		/// </summary>
		static public QuanificationLogic Instance
		{
			// Null until Create has run.
			get
			{
				return m_Instance;
			}
		}
	
		/// <summary>
		/// Ctor
		/// </summary>
		/// <param name="ResourceInfo"></param>
		private QuanificationLogic(QuantifySourceData ResourceInfo,
								   DelegateAddROIToSpectralDB AddROIToSpectralDB)
		{
			// Order matters here: the entries created next go into SourceData, the calculators
			// must exist before CreateQuantifySubject reads their entries, and
			// CreateQuantifySubject must run before CreateChildValidator and before the tool
			// entries are registered on validators.
			m_AddROIToSpectralDB = AddROIToSpectralDB;
			// creating the subject entries.
			SubjectQuantification = SubjectManager.CreateSubject("SubjectQuantification");
			// Start values are counter 0, calculation disabled and shading matrix ID 0; these
			// three entries belong to this class and reach the calculators only through
			// SourceData.
			m_ImageDataCangendEntry = SubjectQuantification.CreateEntry<int>("ImageDataCangendEntry",0);
			m_CalculationEnabledEntry = SubjectQuantification.CreateEntry<bool>("CalculationEnabledEntry",false);
			m_ShadingMatrixIDEntry = SubjectQuantification.CreateEntry<int>("ShadingMatrixIDEntry",0);

			// The help entry is the host's own and is handed out unchanged by the HelpID property.
			m_HelpID=ResourceInfo.HelpID;
			m_QuantifySourceData = ResourceInfo;
			// CalculatorSourceData starts from its default value and is filled field by field, so
			// any field not assigned below keeps its default.
			CalculatorSourceData SourceData = default(CalculatorSourceData);
			SourceData.ViewerInputElementID=ResourceInfo.ViewerInputElementID;
			SourceData.ViewerCurrentImage=ResourceInfo.ViewerCurrentImage;
			SourceData.ViewerDimPositions=ResourceInfo.ViewerDimPositions;
			SourceData.ROISetEntry=ResourceInfo.ROISetEntry;
			// The counter and enabled entries handed to calculators are this class's own, so
			// LiveUpdateEnabled and OnLiveUpdateValidator decide what the calculators see through
			// them.
			SourceData.LiveImageDataCangendEntry = m_ImageDataCangendEntry;
			SourceData.CalculationEnabledEntry = m_CalculationEnabledEntry;
			SourceData.AcquisitionCurrentInFramePos = ResourceInfo.AcquisitionCurrentInFramePos;
			SourceData.AcquisitionCurrentFrameNr = ResourceInfo.AcquisitionCurrentFrameNr;
			SourceData.AcquisitionCurrentDCImageID = ResourceInfo.AcquisitionCurrentDCImageID;
			SourceData.AcquisitionCurrentChannelMask = ResourceInfo.AcquisitionCurrentChannelMask;
			SourceData.ShadingMatrixID = m_ShadingMatrixIDEntry;

			// create the validator for live updates
			m_LiveUpdateValidator = SubjectManager.CreateValidator("QuanificationLogic_LiveUpdateValidator");
			// A change to any of these three acquisition entries leads to OnLiveUpdateValidator
			// and one more counted event.
			m_LiveUpdateValidator.Register( ResourceInfo.AcquisitionCurrentInFramePos);
			m_LiveUpdateValidator.Register( ResourceInfo.AcquisitionCurrentLiveCycle);
			m_LiveUpdateValidator.Register( ResourceInfo.AcquisitionCurrentChannelMask);
			
			m_LiveUpdateValidator.UpdateEvent += new ObserverUpdateHandler(OnLiveUpdateValidator);

			m_LineProfile = new QuantifyLineProfile(SourceData);
			m_Histogram = new QuantifyHistogram(SourceData);
			m_PSF = new QuantifyPSF(SourceData);

			// Built before the online stack profile and the 1D images because both take its
			// ResultsCollection.
			m_StackProfile = new QuantifyStackProfile(SourceData,
													  null,
													  ResourceInfo.AcquisitionCurrentDCImageID);

			m_OnlineStackProfile = new QuantifyOnlineStackProfile(SourceData,
				ResourceInfo.AcquisitionCurrentDCParentID, ResourceInfo.AcquisitionLiveClock, 
				m_StackProfile.ResultsCollection);
			m_OnlineStackProfile.ClearResultsOnDisable = true;
			m_OnlineStackProfile.SetFirstTimePointToZero = true;

			m_1DImages = new Quantify1DImage(SourceData, 
				ResourceInfo.AcquisitionCurrentDCParentID, ResourceInfo.AcquisitionLiveClock, 
				m_StackProfile.ResultsCollection);

			m_Colocalization = new QuantifyColocalization(SourceData,
				ResourceInfo.ViewerActiveChannelMask,
				ResourceInfo.ViewerFilterPlugins,
				ResourceInfo.ViewerScatterplotMatrix);

			// The full frame histogram takes individual viewer and acquisition entries instead of
			// SourceData, including ROI scaling entries that no other calculator here receives.
			m_FullFrameHistogram = new QuantifyCurrentFullFrameHistogram(ResourceInfo.ViewerCurrentImage,
				ResourceInfo.ViewerDimPositions,
				ResourceInfo.ViewerFocusedChannelMask,
				ResourceInfo.AcquisitionCurrentLiveCycle,
				ResourceInfo.AcquisitionCurrentChannelMask,
				ResourceInfo.ROISetEntryScaling,
				ResourceInfo.ROIScalingEnabled,
				ResourceInfo.LiveAcquisitionChannelOffset,
				ResourceInfo.ViewerChannelCount);
				

			// CreateQuantifySubject fills m_QuantifyEntries, which CreateChildValidator and the
			// validator registrations below read; in the other order they would receive unset
			// entries.
			CreateQuantifySubject();
			CreateChildValidator();

			// create the validator for current roi type changes.
			m_CurrentROITypeValidator = SubjectManager.CreateValidator("QuanificationLogic_ROITypeValidator");
			// attach the validator to all necessary entries.
			m_CurrentROITypeValidator.Register( m_QuantifyEntries.CurrentIntensityTool);
			// ROI set changes and data container parent ID changes also land in
			// OnROITypeUpdateValidator, which tells the causes apart with HasEntryChanged.
			m_CurrentROITypeValidator.Register( m_QuantifyEntries.CurrentMotionTool);
			m_CurrentROITypeValidator.Register( ResourceInfo.ROISetEntry);//ROI-Set-Instance has changed
			m_CurrentROITypeValidator.Register( ResourceInfo.AcquisitionCurrentDCParentID);//DataContainer was removed, e.g. new image was loaded
			m_CurrentROITypeValidator.UpdateEvent += new ObserverUpdateHandler(OnROITypeUpdateValidator);

			// create a validator for stack profile calculation.
			m_CheckStackProfileValidator = SubjectManager.CreateValidator("QuanificationLogic_CheckStackValidator");
			// Tool changes and calculation enable changes re-run CheckStackProfile; the ATL mode
			// entry is added only when the server state root exists.
			m_CheckStackProfileValidator.Register( m_QuantifyEntries.CurrentIntensityTool);
			m_CheckStackProfileValidator.Register( m_CalculationEnabledEntry);
			// Only  if the TaskManager is available
			if (ServerStateNode_Root.Instance != null)
				m_CheckStackProfileValidator.Register(ServerStateNode_Root.Instance.Acquire.ATL.ATLMode);
			m_CheckStackProfileValidator.UpdateEvent += new ObserverUpdateHandler(OnCheckStackValidator);

			m_CheckStackProfileValidator.Priority -= 10;

			// Created after CreateQuantifySubject because it needs CurrentMotionTool, which that
			// method creates.
			m_MotionVectorField = new QuantifyMotionVectorField(SourceData, m_QuantifyEntries.CurrentMotionTool);
			m_ObjectTracker = new QuantificationObjectTracker(ResourceInfo);

			// One direct run so the display flags and PreventUpdate match the initial tool and
			// enabled state before the subjects are updated.
			CheckStackProfile();
			
			// update the subjects
			SubjectManager.Update();
		}

		/// <summary>
		/// Builds the speed and direction chart validators on the motion vector results; unlike the
		/// validators in CreateChildValidator they get null for the results collection. Each is
		/// created only if still null.
		/// </summary>
		private void CreateMotionChildValidators()
		{
			if (m_MotionVectorSpeedValidator == null)
			{
				m_MotionVectorSpeedValidator = new QuantifyChannnelROIValidator(m_QuantifyEntries.Sorting,
					m_QuantifyEntries.MotionVectorSpeedEntries.ROISelection,
					m_QuantifyEntries.MotionVectorSpeedEntries.ChannelSelection,
					m_QuantifyEntries.MotionVectorSpeedEntries.OtherGraphSelection,
					m_QuantifyEntries.MotionVectorSpeedEntries.GlobalChartDimensionEntry,
					m_QuantifyEntries.MotionVectorSpeedEntries.XAutoScalingTypeEntry,
					m_MotionVectorField.SpeedResults,
					null,
					m_ImageDataCangendEntry);
			}
			if (m_MotionVectorDirectionValidator == null)
			{
				m_MotionVectorDirectionValidator = new QuantifyChannnelROIValidator(m_QuantifyEntries.Sorting,
					m_QuantifyEntries.MotionVectorDirectionEntries.ROISelection,
					m_QuantifyEntries.MotionVectorDirectionEntries.ChannelSelection,
					m_QuantifyEntries.MotionVectorDirectionEntries.OtherGraphSelection,
					m_QuantifyEntries.MotionVectorDirectionEntries.GlobalChartDimensionEntry,
					m_QuantifyEntries.MotionVectorDirectionEntries.XAutoScalingTypeEntry,
					m_MotionVectorField.DirectionResults,
					null,
					m_ImageDataCangendEntry);
			}
		}
		#endregion



		/// <summary>
		/// Counts every acquisition change; the count is published only when live update is on, so
		/// while it is off events are counted without notifying the calculators.
		/// </summary>
		private void OnLiveUpdateValidator(object sender, System.EventArgs e)
		{
			m_LiveUpdateCount++;
			if (m_bLiveUpdateEnabled)
			{
				m_ImageDataCangendEntry.Set(m_LiveUpdateCount);
			}
		}

		private IValidator m_CheckStackProfileValidator = null;
		/// <summary>
		/// Decides from the current intensity tool, the calculation enabled flag and the ATL mode
		/// whether stack profile updates are held back and whether split charts and the image
		/// gallery are offered.
		/// </summary>
		private void CheckStackProfile()
		{
			EQuantifyIntensityToolType intensityTool = (EQuantifyIntensityToolType)m_QuantifyEntries.CurrentIntensityTool.Get();
			// deactivate stack online profile in an auto calculating context only
			bool doDeactivate = (intensityTool == EQuantifyIntensityToolType.eStackProfile
					&& m_CalculationEnabledEntry.Value);

			// Stays false when no server state root exists, so the image gallery is then never
			// shown.
			bool startAtlFromStackProfile = false;
			if (ServerStateNode_Root.Instance != null)
			{
				EATLUIMode atlMode = (EATLUIMode)ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get();
				startAtlFromStackProfile = atlMode == EATLUIMode.eATLUIModeElectroPhysiology;
			}

			// All chart groups share these Show entries (see CreateQuantifySubject), so one set
			// here affects every chart.
			m_QuantifyEntries.Show_SplitOtherCharts.Value = (intensityTool == EQuantifyIntensityToolType.eStackProfile);
			m_QuantifyEntries.Show_ShowImageGallery.Value = (intensityTool == EQuantifyIntensityToolType.eStackProfile) && startAtlFromStackProfile;

			// Example: stack profile selected with calculation enabled sets PreventUpdate to true;
			// switching to the histogram, or disabling calculation, sets it back to false.
			m_StackProfile.PreventUpdate.Set(doDeactivate);
		}

		private void OnCheckStackValidator(object sender, System.EventArgs e)
		{		
			CheckStackProfile();
		}

		/// <summary>
		/// Creates the chart entry groups and the tool entries. The line profile group's sorting
		/// and display flag entries become the shared ones and are assigned to the line profile,
		/// stack profile, histogram, PSF and motion speed groups, so one change shows in all of
		/// them.
		/// </summary>
		private void CreateQuantifySubject()
		{
			m_QuantifyEntries.LineProfileEntries	= new ChartSubjectEntries("Line Profile");
			m_QuantifyEntries.StackProfileEntries	= new ChartSubjectEntries("Stack Profile");
			m_QuantifyEntries.HistogramEntries		= new ChartSubjectEntries("Histogram");
			m_QuantifyEntries.PSFEntries			= new ChartSubjectEntries("PSF");
			m_QuantifyEntries.MotionVectorSpeedEntries = new ChartSubjectEntries("MotionVectorChartSpeed");
			m_QuantifyEntries.MotionVectorDirectionEntries = new ChartSubjectEntries("MotionVectorChartDirection");

			// The line profile group's own entries are taken as the shared instances; assigning
			// them back to that group below leaves it unchanged.
			m_QuantifyEntries.Sorting			 = m_QuantifyEntries.LineProfileEntries.Sorting;
			m_QuantifyEntries.Sorting_SplitOtherCharts	= m_QuantifyEntries.LineProfileEntries.Sorting_SplitOtherCharts;
			m_QuantifyEntries.Show_SplitOtherCharts		= m_QuantifyEntries.LineProfileEntries.Show_SplitOtherCharts;
			m_QuantifyEntries.Sorting_ShowImageGallery =  m_QuantifyEntries.LineProfileEntries.Sorting_ShowImageGallery;
			m_QuantifyEntries.Show_ShowImageGallery =  m_QuantifyEntries.LineProfileEntries.Show_ShowImageGallery;
			
			m_QuantifyEntries.LineProfileEntries.Sorting						= m_QuantifyEntries.Sorting;
			m_QuantifyEntries.LineProfileEntries.Sorting_SplitOtherCharts	= m_QuantifyEntries.Sorting_SplitOtherCharts;
			m_QuantifyEntries.LineProfileEntries.Show_SplitOtherCharts		= m_QuantifyEntries.Show_SplitOtherCharts;
			m_QuantifyEntries.LineProfileEntries.Sorting_ShowImageGallery =  m_QuantifyEntries.Sorting_ShowImageGallery;
			m_QuantifyEntries.LineProfileEntries.Show_ShowImageGallery =  m_QuantifyEntries.Show_ShowImageGallery;

			m_QuantifyEntries.StackProfileEntries.Sorting						= m_QuantifyEntries.Sorting;
			m_QuantifyEntries.StackProfileEntries.Sorting_SplitOtherCharts	= m_QuantifyEntries.Sorting_SplitOtherCharts;
			m_QuantifyEntries.StackProfileEntries.Show_SplitOtherCharts		= m_QuantifyEntries.Show_SplitOtherCharts;
			m_QuantifyEntries.StackProfileEntries.Sorting_ShowImageGallery =  m_QuantifyEntries.Sorting_ShowImageGallery;
			m_QuantifyEntries.StackProfileEntries.Show_ShowImageGallery =  m_QuantifyEntries.Show_ShowImageGallery;

			m_QuantifyEntries.HistogramEntries.Sorting						= m_QuantifyEntries.Sorting;
			m_QuantifyEntries.HistogramEntries.Sorting_SplitOtherCharts		= m_QuantifyEntries.Sorting_SplitOtherCharts;
			m_QuantifyEntries.HistogramEntries.Show_SplitOtherCharts		= m_QuantifyEntries.Show_SplitOtherCharts;
			m_QuantifyEntries.HistogramEntries.Sorting_ShowImageGallery =  m_QuantifyEntries.Sorting_ShowImageGallery;
			m_QuantifyEntries.HistogramEntries.Show_ShowImageGallery =  m_QuantifyEntries.Show_ShowImageGallery;

			m_QuantifyEntries.PSFEntries.Sorting							= m_QuantifyEntries.Sorting;
			m_QuantifyEntries.PSFEntries.Sorting_SplitOtherCharts			= m_QuantifyEntries.Sorting_SplitOtherCharts;
			m_QuantifyEntries.PSFEntries.Show_SplitOtherCharts				= m_QuantifyEntries.Show_SplitOtherCharts;
			m_QuantifyEntries.PSFEntries.Sorting_ShowImageGallery =  m_QuantifyEntries.Sorting_ShowImageGallery;
			m_QuantifyEntries.PSFEntries.Show_ShowImageGallery =  m_QuantifyEntries.Show_ShowImageGallery;

			m_QuantifyEntries.MotionVectorSpeedEntries.Sorting						= m_QuantifyEntries.Sorting;
			m_QuantifyEntries.MotionVectorSpeedEntries.Sorting_SplitOtherCharts		= m_QuantifyEntries.Sorting_SplitOtherCharts;
			m_QuantifyEntries.MotionVectorSpeedEntries.Show_SplitOtherCharts		= m_QuantifyEntries.Show_SplitOtherCharts;
			m_QuantifyEntries.MotionVectorSpeedEntries.Sorting_ShowImageGallery =  m_QuantifyEntries.Sorting_ShowImageGallery;
			m_QuantifyEntries.MotionVectorSpeedEntries.Show_ShowImageGallery =  m_QuantifyEntries.Show_ShowImageGallery;

			// These entries belong to the calculators and are only exposed through the chart
			// groups, so m_LineProfile and m_Histogram must exist before this method runs.
			m_QuantifyEntries.LineProfileEntries.Oversampling		= m_LineProfile.Oversampling;
			m_QuantifyEntries.HistogramEntries.DiscreteValues		= m_Histogram.DiscreteValues;

			// Start values: line profile intensity tool, vector motion tool, line profile overall
			// tool and intensity quantification.
			m_QuantifyEntries.CurrentIntensityTool = SubjectQuantification.CreateEntry<EQuantifyIntensityToolType>(
				"CurrentIntensityTool", EQuantifyIntensityToolType.eLineProfile);
			m_QuantifyEntries.CurrentMotionTool = SubjectQuantification.CreateEntry<EQuantifyMotionToolType>(
				"CurrentMotionTool", EQuantifyMotionToolType.eVector);
			m_QuantifyEntries.CurrentQuantifyTool = SubjectQuantification.CreateEntry<EQuantifyQuantifyToolType>(
				"CurrentQuantifyTool", EQuantifyQuantifyToolType.eLineProfile);

			m_QuantifyEntries.QuantificationType = SubjectQuantification.CreateEntry<EQuantification>(
				"QuantificationType", EQuantification.eIntensity);
			m_QuantifyEntries.CalculatorRepositoryActiveState = SubjectQuantification.CreateEntry<bool>(
				"CalculatorRepositoryActiveState", false);

			// These are the stack profile calculator's own dimension entries, exposed through the
			// shared struct.
			m_QuantifyEntries.StackDimensionArray = m_StackProfile.StackDimensionArray;
			m_QuantifyEntries.WorkingStackDimension = m_StackProfile.WorkingStackDimension;
			
			// The entry is registered under the name CurrentQuantifyCalculator, not
			// CurrentCalculator.
			m_QuantifyEntries.CurrentCalculator = SubjectQuantification.CreateEntry<EROIChannelCalculatorType>("CurrentQuantifyCalculator",EROIChannelCalculatorType.eNone);

			m_QuantifyEntries.PSFParameters = m_PSF.Parameters;
		}
		#region IQuanification member
		/// <summary>
		/// Creates one validator per chart, linking the shared sorting, that chart's selection and
		/// scaling entries, the calculator's per ROI and channel results, its collection and the
		/// counter. The stack profile also gets a calculation validator tied to viewer input, ROI
		/// set and its calculator selection.
		/// </summary>
		private void CreateChildValidator()
		{
			if (m_LineProfileValidator == null)
			{
				m_LineProfileValidator = new QuantifyChannnelROIValidator(
					m_QuantifyEntries.Sorting,
					m_QuantifyEntries.LineProfileEntries.ROISelection,
					m_QuantifyEntries.LineProfileEntries.ChannelSelection,
					m_QuantifyEntries.LineProfileEntries.OtherGraphSelection,
					m_QuantifyEntries.LineProfileEntries.GlobalChartDimensionEntry,
					m_QuantifyEntries.LineProfileEntries.XAutoScalingTypeEntry,
					m_LineProfile.ROIChannelResults,
					m_LineProfile.ResultsCollection,
					m_ImageDataCangendEntry);
			}
			if (m_StackProfileValidator == null)
			{
				m_StackProfileValidator = new QuantifyChannnelROIValidator(
					m_QuantifyEntries.Sorting,
					m_QuantifyEntries.StackProfileEntries.ROISelection,
					m_QuantifyEntries.StackProfileEntries.ChannelSelection,
					m_QuantifyEntries.StackProfileEntries.OtherGraphSelection,
					m_QuantifyEntries.StackProfileEntries.GlobalChartDimensionEntry,
					m_QuantifyEntries.StackProfileEntries.XAutoScalingTypeEntry,
					m_StackProfile.ROIChannelResults,
					m_StackProfile.ResultsCollection,
					m_ImageDataCangendEntry);
			}
			if (m_HistogramValidator == null)
			{
				m_HistogramValidator = new QuantifyChannnelROIValidator(
					m_QuantifyEntries.Sorting,
					m_QuantifyEntries.HistogramEntries.ROISelection,
					m_QuantifyEntries.HistogramEntries.ChannelSelection,
					m_QuantifyEntries.HistogramEntries.OtherGraphSelection,
					m_QuantifyEntries.HistogramEntries.GlobalChartDimensionEntry,
					m_QuantifyEntries.HistogramEntries.XAutoScalingTypeEntry,
					m_Histogram.ROIChannelResults,
					m_Histogram.ResultsCollection,
					m_ImageDataCangendEntry);
			}
			if (m_PSFValidator == null)
			{
				m_PSFValidator = new QuantifyChannnelROIValidator(
					m_QuantifyEntries.Sorting,
					m_QuantifyEntries.PSFEntries.ROISelection,
					m_QuantifyEntries.PSFEntries.ChannelSelection,
					m_QuantifyEntries.PSFEntries.OtherGraphSelection,
					m_QuantifyEntries.PSFEntries.GlobalChartDimensionEntry,
					m_QuantifyEntries.PSFEntries.XAutoScalingTypeEntry,
					m_PSF.ROIChannelResults,
					m_PSF.ResultsCollection,
					m_ImageDataCangendEntry);
			}
			// Reads StackProfileResults, so m_StackProfile must already exist when this runs.
			if (m_StackProfileCalculationValidator == null)
			{
				m_StackProfileCalculationValidator = new QuantifyCalculationValidator(
					m_QuantifySourceData.ViewerInputElementID,
					m_QuantifySourceData.ROISetEntry,
					this.StackProfileResults,
					this.StackProfileResults.SubjectEntry,
					m_QuantifyEntries.StackProfileEntries.CalculatorSelection);
			}
		}
		/// <summary>
		/// Exposes this class's own entries; setting the counter from outside does not change
		/// m_LiveUpdateCount, so the next live event overwrites it.
		/// </summary>
		public ITSubjectEntry<int> ImageDataCangendEntry
		{
			get
			{
				return m_ImageDataCangendEntry;
			}
		}
		public ITSubjectEntry<bool> CalculationEnabledEntry
		{
			get
			{
				return m_CalculationEnabledEntry;
			}
		}
		public ITSubjectEntry<int> ShadingMatrixIDEntry
		{
			get
			{
				return m_ShadingMatrixIDEntry;
			}
		}

		/// <summary>
		/// Turning it on publishes the accumulated count and runs SubjectManager.Update at once;
		/// turning it off only clears the enabled entry.
		/// </summary>
		public bool LiveUpdateEnabled
		{
			get
			{
				return m_bLiveUpdateEnabled;
			}
			set
			{
				m_bLiveUpdateEnabled = value;
				m_CalculationEnabledEntry.Set(m_bLiveUpdateEnabled);
				if (m_bLiveUpdateEnabled)
				{
					// Publishing the current count lets calculators catch up on changes counted
					// while live update was off.
					m_ImageDataCangendEntry.Set(m_LiveUpdateCount);
					SubjectManager.Update();
				}
			}
		}
		public QuantificationResultsCollection LineProfileResults
		{
			get
			{
				return m_LineProfile.ResultsCollection;
			}
		}
		public QuantificationResultsCollection StackProfileResults
		{
			get
			{
				return m_StackProfile.ResultsCollection;
			}
		}
		public QuantifyCurrentFullFrameHistogram FullFrameHistogram
		{
			get
			{
				return m_FullFrameHistogram;
			}
		}
		public System.Collections.SortedList StackProfileResultObservers
		{
			get
			{
				return m_StackProfile.StackProfileCalculationObservers;
			}
		}
		public QuantificationResults MotionVectorFieldResults
		{
			get
			{
				return m_MotionVectorField.VectorFieldResults;
			}
		}
		public QuantificationResults SpeedResults
		{
			get
			{
				return m_MotionVectorField.SpeedResults;
			}
		}
		public QuantificationResults DirectionResults
		{
			get
			{
				return m_MotionVectorField.DirectionResults;
			}
		}
		/// <summary>
		/// Reads the object tracker's public fields directly.
		/// </summary>
		public QuantificationResults TrackingResults
		{
			get
			{
				return m_ObjectTracker.mTrackingResults;
			}
		}
		public QuantificationResultsCollection TrackingResultsCollection
		{
			get
			{
				return m_ObjectTracker.mTrackingResultsCollection;
			}
		}
		public QuantificationResultsCollection HistogramResults
		{
			get
			{
				return  m_Histogram.ResultsCollection;
			}
		}
		public QuantificationResultsCollection PSFResults
		{
			get
			{
				return m_PSF.ResultsCollection;
			}
		}
		public QuantificationResultsCollection ColocalizationResults
		{
			get
			{
				return m_Colocalization.ResultsCollection;
			}
		}
		public ITSubjectEntry<string> HelpID
		{
			get
			{
				return m_HelpID;
			}
		}
		/// <summary>
		/// ObserverEntryies for Quantification
		/// </summary>
		public SQuantifySubjectEntries QuantifyEntries
		{
			// SQuantifySubjectEntries is a struct, so callers get a copy; they cannot replace
			// entries in the class's instance, but they share the entry objects themselves.
			get
			{
				return m_QuantifyEntries;
			}
		}
		/// <summary>
		/// SoucerInformations, which are send from viewer
		/// </summary>
		public QuantifySourceData SourceData
		{
			get
			{
				return m_QuantifySourceData;
			}
		}
		/// <summary>
		/// Stores all Subject that are used to implement Quantification from start
		/// </summary>
		public struct SQuantifySubjectEntries
		{
			/// <summary>
			/// One chart entry group per chart; after CreateQuantifySubject the first five share
			/// the same sorting and display flag entries.
			/// </summary>
			public ChartSubjectEntries LineProfileEntries;
			public ChartSubjectEntries StackProfileEntries;
			public ChartSubjectEntries HistogramEntries;
			public ChartSubjectEntries PSFEntries;
			public ChartSubjectEntries MotionVectorSpeedEntries;
			public ChartSubjectEntries MotionVectorDirectionEntries;

			/// <summary>
			/// Both refer to the stack profile calculator's entries.
			/// </summary>
			public ITSubjectEntry<EStackProfileDimIdentifier[]> StackDimensionArray;
			public ITSubjectEntry<EStackProfileDimIdentifier> WorkingStackDimension;

			/// <summary>
			/// Shared across chart groups; assigning a new entry here after CreateQuantifySubject
			/// would not reach the groups, which keep the instances assigned to them.
			/// </summary>
			public ITSubjectEntry<EQuantifyDisplaySort> Sorting;
			public ITSubjectEntry<bool> Sorting_SplitOtherCharts;
			public ITSubjectEntry<bool> Show_SplitOtherCharts;
			public ITSubjectEntry<bool> Sorting_ShowImageGallery;
			public ITSubjectEntry<bool> Show_ShowImageGallery;

			public ITSubjectEntry<EQuantifyIntensityToolType> CurrentIntensityTool;
			public ITSubjectEntry<EQuantifyMotionToolType> CurrentMotionTool;
			/// <summary>
			/// The tool chosen last, intensity or motion; it follows CurrentIntensityTool and
			/// CurrentMotionTool.
			/// </summary>
			public ITSubjectEntry<EQuantifyQuantifyToolType> CurrentQuantifyTool;
			public ITSubjectEntry<EQuantification> QuantificationType;
			public ITSubjectEntry<bool> CalculatorRepositoryActiveState;
			public ITSubjectEntry<EROIChannelCalculatorType> CurrentCalculator;
			/// <summary>
			/// The PSF calculator's parameter node, handed out as is.
			/// </summary>
			public QuantifyPSFSubjectNode PSFParameters;
		}
		#endregion IQuanification member

		/// <summary>
		/// Remembered from the last ROI set pass: per kind, the ROI count and the sum of each ROI's
		/// subject entry status, compared on the next pass to tell what changed.
		/// </summary>
		ulong m_StateLineROIs = 0;
		ulong m_StateAreaROIs = 0;
		int m_NumberOfLineROIs =0;
		int m_NumberOfAreaROIs =0;
		/// <summary>
		/// Validater for ROITypes
		/// </summary>
		private void OnROITypeUpdateValidator(object sender, System.EventArgs e)
		{
			// Picks the intensity tool after tool, data container or ROI set changes: more or
			// changed line ROIs select the line profile, more or changed area ROIs select the last
			// area tool, and the two flags are applied at the end in that order.
			bool reactivateLineProfile = false;
			bool reactivatePreviousType = false;

			// to guarantee an update of the quantification selector does not change quantification type
			if (m_CurrentROITypeValidator.HasEntryChanged(m_QuantifyEntries.CurrentIntensityTool))
			{
				EQuantifyIntensityToolType intensityTool = (EQuantifyIntensityToolType)m_QuantifyEntries.CurrentIntensityTool.Get();

				// Only stack profile and histogram are remembered as area tools; PSF is not, so
				// reactivation never picks PSF but leaves it in place if it is already current.
				if (intensityTool == EQuantifyIntensityToolType.eStackProfile || 
					intensityTool == EQuantifyIntensityToolType.eHistogram)
				{
					m_LastAreaType = intensityTool;
				}

				// check if spack profile is activatable
				this.CheckStackProfile();

				// The intensity tools come first in EQuantifyQuantifyToolType, in the same order.
				m_QuantifyEntries.CurrentQuantifyTool.Value = (EQuantifyQuantifyToolType)(int)intensityTool;
			}
			// At the start both tools count as changed; the motion tool is taken only for the motion
			// type, so the intensity type starts with its line profile.
			if (m_CurrentROITypeValidator.HasEntryChanged(this.m_QuantifyEntries.CurrentMotionTool)
				&& (EQuantification)m_QuantifyEntries.QuantificationType.Get() == EQuantification.eMotion)
			{
				// The object motion tool maps to the object quantify tool; every other motion tool
				// maps to vector.
				m_QuantifyEntries.CurrentQuantifyTool.Value =
					((EQuantifyMotionToolType)m_QuantifyEntries.CurrentMotionTool.Get() == EQuantifyMotionToolType.eObject)
					? EQuantifyQuantifyToolType.eObject : EQuantifyQuantifyToolType.eVector;
			}

			// A new non-zero data container resets the stack profile chart's X range to 0..10
			// without autoscaling and forces stack profile as the area tool, even if the ROI set
			// did not change.
			if (this.m_CurrentROITypeValidator.HasEntryChanged(this.m_QuantifySourceData.AcquisitionCurrentDCParentID))
			{
                // An ID != 0 indicates a presenent image data container
				uint dataContainer = (uint) this.m_QuantifySourceData.AcquisitionCurrentDCParentID.Get();
				if (dataContainer != 0)
				{
					// Reset the quantification graph when the parent id changes
					GlobalChartDimensions globDim = new GlobalChartDimensions();

					globDim.GlobalXMin = 0;
					globDim.GlobalXMax = 10;

					globDim.ViewXMin = 0;
					globDim.ViewXMax = 10;
					// use the line below for stack profile globaldim
					this.m_QuantifyEntries.StackProfileEntries.GlobalChartDimensionEntry.Set( globDim);
					// use the autoscalingtype below for stack profile
					this.m_QuantifyEntries.StackProfileEntries.XAutoScalingTypeEntry.Set( EAutoScalingType.eNone);

					reactivatePreviousType = true;
					m_LastAreaType = EQuantifyIntensityToolType.eStackProfile;
				}
			}

			// Without a ROI set change or a new container nothing more happens, and the stored
			// counts and sums stay as they were.
			if (!this.m_CurrentROITypeValidator.HasEntryChanged(this.m_QuantifySourceData.ROISetEntry) && !reactivatePreviousType)
				// ROISetInstance has not changed
				return;

			// The entry must hold an ObjectChangeDescription whose Object is a ROISet for these
			// casts to succeed.
			ObjectChangeDescription changeDescr = (ObjectChangeDescription) this.m_QuantifySourceData.ROISetEntry.Get();

			ROISet roiSet = (ROISet) changeDescr.Object;
			int numberOfLineROIs = 0;
			int numberOfAreaROIs = 0;
			ulong stateLineROIs = 0;
			ulong stateAreaROIs = 0;

			foreach (CommonDataStructures.ROIs.ROI roi in roiSet)
			{
				// Line and polyline ROIs count as line ROIs; every other type counts as an area
				// ROI.
				if ((roi.ROIType & (TaldeVel.EROIType.eLine | TaldeVel.EROIType.ePolyline)) != 0)
				{
					numberOfLineROIs++;
					// The per kind sum of Status values is compared with the previous pass to
					// notice changes to existing ROIs when the counts stay equal.
					stateLineROIs += roi.SubjectEntry.Status;
				}
				else
				{
					numberOfAreaROIs++;
					stateAreaROIs += roi.SubjectEntry.Status;
				}
			}

			// Example: before 2 line and 1 area ROI, now 3 line and 1 area; sameLineROIs is false,
			// sameAreaROIs true, fromAToB false, so the rise in line ROIs sets
			// reactivateLineProfile.
			bool sameLineROIs = (numberOfLineROIs == this.m_NumberOfLineROIs);
			bool sameAreaROIs = (numberOfAreaROIs == this.m_NumberOfAreaROIs);
			bool fromAToB = (!sameLineROIs && !sameAreaROIs);
			// True only when both sums differ; with equal counts, one kind's sum changing
			// reactivates that kind below, while both changing reactivates neither.
			bool changedState = (stateLineROIs != this.m_StateLineROIs && stateAreaROIs != this.m_StateAreaROIs);

			if (sameLineROIs && sameAreaROIs)
			{
				if (!changedState)
				{
					if (stateLineROIs != this.m_StateLineROIs)
						reactivateLineProfile = true;
					if (stateAreaROIs != this.m_StateAreaROIs)
						reactivatePreviousType = true;
				}
			}
			else if (!fromAToB)
			{
				// Reached when exactly one count changed; when both changed nothing is set here. A
				// rise of a count selects its kind, a drop selects nothing.
				if (numberOfLineROIs > this.m_NumberOfLineROIs)
					reactivateLineProfile = true;
				if (numberOfAreaROIs > this.m_NumberOfAreaROIs)
					reactivatePreviousType = true;
			}

			// special cases
			// if area number goes to zero, line graph tool should be shown
			if (numberOfAreaROIs == 0 && numberOfLineROIs > 0)
				reactivateLineProfile = true;

			// update dominant, if stack profile tool is active but all stack rois have been removed
			if (numberOfLineROIs == 0 && numberOfAreaROIs > 0)
				reactivatePreviousType = true;

			// Stored on every pass that gets this far, so the next pass compares against this ROI
			// set.
			this.m_StateLineROIs = stateLineROIs;
			this.m_StateAreaROIs = stateAreaROIs;
			this.m_NumberOfLineROIs = numberOfLineROIs;
			this.m_NumberOfAreaROIs = numberOfAreaROIs;

            // If both flags are set, the line profile is set first and then replaced by the area
            // tool, because the line profile is not one of the area tools checked below.
            if (reactivateLineProfile)
				this.m_QuantifyEntries.CurrentIntensityTool.Set(EQuantifyIntensityToolType.eLineProfile);

			if (reactivatePreviousType)
			{
				EQuantifyIntensityToolType intensityTool = (EQuantifyIntensityToolType)this.m_QuantifyEntries.CurrentIntensityTool.Get();
				if (!(intensityTool == EQuantifyIntensityToolType.eHistogram ||
					  intensityTool == EQuantifyIntensityToolType.eStackProfile ||
					  intensityTool == EQuantifyIntensityToolType.ePSF))
				{
					// m_LastAreaType starts as histogram, so with no earlier stack profile choice
					// and no new container the histogram is selected.
					this.m_QuantifyEntries.CurrentIntensityTool.Set(m_LastAreaType);
				}
			}
		}

		/// <summary>
		/// For intensity and motion this names the current tool of that kind; other types fall back
		/// to the name of the quantification type itself.
		/// </summary>
		public string CurrentToolName
		{
			get
			{
				EQuantification quant   = (EQuantification)m_QuantifyEntries.QuantificationType.Get();
				
				switch(quant)
				{
					case EQuantification.eIntensity:
						return GetIntensityToolName((EQuantifyIntensityToolType)m_QuantifyEntries.CurrentIntensityTool.Get());

					case EQuantification.eMotion:
						return GetMotionToolName((EQuantifyMotionToolType)m_QuantifyEntries.CurrentMotionTool.Get());

					default:
						return GetQuantificationToolName(quant);
				}
			}
		}

		/// <summary>
		/// Values without a case, and any new enum members, yield an empty string; the resource
		/// string is looked up on every call.
		/// </summary>
		public static string GetQuantificationToolName(EQuantification eQuant)
		{
			string name = string.Empty;
			switch(eQuant)
			{
				case EQuantification.eNone:
					name = ResObj.Instance.GetString(@"ID_QuantificationTool_None");
					break;

				case EQuantification.eIntensity:
					name = ResObj.Instance.GetString(@"ID_QuantificationTool_Intensity");
					break;

				case EQuantification.eMotion: 
					name = ResObj.Instance.GetString(@"ID_QuantificationTool_Motion");
					break;

				case EQuantification.eColocalization:
					name = ResObj.Instance.GetString(@"ID_QuantificationTool_Colocalization");
					break;

			}// switch

			return name;
		}

		/// <summary>
		/// Returns an empty string for any intensity tool without a case below.
		/// </summary>
		public static string GetIntensityToolName(EQuantifyIntensityToolType eIntensityTool)
		{
			string name = string.Empty;
			switch(eIntensityTool)
			{
				case EQuantifyIntensityToolType.eLineProfile:
					name = ResObj.Instance.GetString(@"ID_QuantificationIntensityTool_LineProfile");
					break;

				case EQuantifyIntensityToolType.eStackProfile:
					name = ResObj.Instance.GetString(@"ID_QuantificationIntensityTool_StackProfile");
					break;
				
				case EQuantifyIntensityToolType.eHistogram:
					name = ResObj.Instance.GetString(@"ID_QuantificationIntensityTool_Histogram");
					break;
				
				case EQuantifyIntensityToolType.ePSF:
					name = ResObj.Instance.GetString(@"ID_QuantificationIntensityTool_PSF");
					break;

			}// switch

			return name;
		}

		/// <summary>
		/// Returns an empty string for any motion tool other than object or vector.
		/// </summary>
		public static string GetMotionToolName(EQuantifyMotionToolType eMotionTool)
		{
			string name = string.Empty;
			switch(eMotionTool)
			{
				case EQuantifyMotionToolType.eObject:
					name = ResObj.Instance.GetString(@"ID_QuantificationMotionTool_Object");
					break;

				case EQuantifyMotionToolType.eVector:
					name = ResObj.Instance.GetString(@"ID_QuantificationMotionTool_Vector");
					break;

			}// switch

			return name;
		}
	}
}
