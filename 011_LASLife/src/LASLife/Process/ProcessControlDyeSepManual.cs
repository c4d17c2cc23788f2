/*
 * Runs a manual dye separation inside the processing workflow. Reference spectra that the user
 * collects as stored profile objects become the rows of an intensity matrix, which is handed to a
 * ManualDyeSeparationFilter. The constructor builds a subject node holding the parameter set and a
 * stack flag, creates the filter, and registers one observer on those entries and on global
 * selection, workflow, acquisition and measurement-area entries. It then builds the settings
 * module and validates the selected image. OnUpdateObserver handles each changed entry.
 * CreateTempResultImage, Preview and Apply run the separation from the current stored graphs, and
 * Preview and Apply do so only when more than one object is stored.
 */
using GUISubject;
using LASLife.Viewer.Decorator;
using GUISubject.SubjectNodes;
using CommonDataStructures;
using CommonDataStructures.ROIs;
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using TaldeVel;
using ImageProcessing;
using ImageConversion;
using CommonDataStructures.License;
using Quantification;
using SoftwarePatterns;
using LASLife.Viewer;
using ResLibrary;
using BRABETIX;
using HWServerConnection;
using DoubleViewerSubjectNode = LASLife.Viewer.ViewerControlDouble.SubjectNode;

namespace LASLife.Process
{
	/// <summary>
	/// Control implementing manual DyeSep workflow
	/// </summary>
	public partial class ProcessControlDyeSepManual : ProcessControlDyeSepWithViewer
	{
		#region SubjectNode Declaration
		/// <summary>
		/// Define SubjectNode DyeSepSplitOptions and its sticky entries.
		/// </summary>
		public class SubjectNode : ProcessControl.SubjectNode
		{
			#region Constructor

			/// <summary>
			/// The base node is registered under the control's name, and the entries are created
			/// here so that every entry field is set once construction returns.
			/// </summary>
			public SubjectNode()
				: base("ProcessControlDyeSepManual")
			{
				InitializeEntries();
			}
			#endregion

			#region Subject Node (DyeSepSplitOptions) Properties

			/// <summary>
			/// Value that Reset writes back into the viewer's MeasurementArea entry;
			/// OnUpdateObserver then forwards it to SetCrosshairDiameter.
			/// </summary>
			public const int DyeSepDefaultMeasurementArea = 10;

			/// <summary>
			/// Parameter set for the filter; its IntensityMatrix has one row per reference object
			/// and one column per channel, as the code that fills it sizes it.
			/// </summary>
			public ITSubjectEntry<ManualDyeSeparationFilter.ParameterSet> ManualDyeSepParameterSet;
			/// <summary>
			/// Shared with the settings module; OnUpdateObserver enables Preview and Apply from its
			/// value, and when it turns false it also resets the wanted dimensions and redraws the
			/// chart.
			/// </summary>
			public ITSubjectEntry<bool> StackContents;
			/// <summary>
			/// Refers to the shared viewer node instance rather than creating a new one.
			/// </summary>
			public DoubleViewerSubjectNode Dimensions = DoubleViewerSubjectNode.Instance;
			#endregion

			/// <summary>
			/// Initializes the subject node.
			/// </summary>
			private void InitializeEntries()
			{
				// The starting matrix is a 2x2 identity; ValidateInputImage replaces it with a 1 x
				// channel-count matrix as soon as a valid image is selected.
				ManualDyeSeparationFilter.ParameterSet ps = new ManualDyeSeparationFilter.ParameterSet();
				double[,] init =
					{
						{ 1.0f, 0.0f },
					  { 0.0f, 1.0f}
					};
				ps.IntensityMatrix = init;
				// Entry keys differ from the field names; other code that looks up these entries
				// has to use the key strings.
				ManualDyeSepParameterSet = m_Subject.CreateEntry("ChannelDyeSepParameterSet", ps);
				StackContents = m_Subject.CreateEntry("ChannelDyeSepRestart", false);
			}


		}

		#endregion

		#region Attributes
		/// <summary>
		/// Single observer for every entry this control watches; Dispose unhooks and releases it.
		/// </summary>
		private SoftwarePatterns.IObserver m_Observer = null;
		private SubjectNode m_ControlDyeSepManualSubject; // Pointer to control specific subject node
		#region GUI
		/// <summary>
		/// Created in InitControl; ValidateInputImage sets its Enabled flag, so InitControl must
		/// run before the first validation.
		/// </summary>
		private LASLife.Modules.ModuleDyeSepChannel m_ModuleDyeSepManualSettings = null;
		#endregion GUI

		#region Image Processing
		/// <summary>
		/// One filter instance is reused for every temporary result; Cancel stops it through
		/// StopExecution.
		/// </summary>
		private ManualDyeSeparationFilter m_DyeSepManualFilter = null;
		#endregion

		#region Various

		/// <summary>
		/// Connects the filter's progress to the subject's Progress entry.
		/// </summary>
		private ProcessFilterProgressAdapter m_ProgressAdapter = null;
		#endregion
        private ArrayList m_RequiredGraphObjects = null;
		#endregion Attributes

		#region Constructor

		/// <summary>
		/// Constructor,
		/// </summary>
		public ProcessControlDyeSepManual()
		{
			// The order of steps matters: the subject node and filter must exist before the
			// observer registers their entries, and the settings module must exist before
			// ValidateInputImage touches it.
			try
			{
				m_ControlDyeSepManualSubject = new SubjectNode();
				// Create filter
				m_DyeSepManualFilter = new ManualDyeSeparationFilter();
				// Progress reported by the filter during a run is routed into the Progress entry
				// of this control's subject node.
				m_ProgressAdapter = new ProcessFilterProgressAdapter(m_DyeSepManualFilter, m_ControlDyeSepManualSubject.Progress);

				// Create observer
				m_Observer = SubjectManager.CreateObserver("ProcessControlDyeSepManual");
				// All entry changes registered below arrive in OnUpdateObserver, which checks one
				// by one which entry changed.
				m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

				// Register with observer
				m_Observer.Register(m_ControlDyeSepManualSubject.ManualDyeSepParameterSet);

				// m_ViewerSubject comes from the base class; watching MeasurementArea keeps the
				// crosshair diameter in step with it.
				m_Observer.Register(m_ViewerSubject.MeasurementArea);

				m_Observer.Register(m_ControlDyeSepManualSubject.StackContents);

				// A change of the selected element makes OnUpdateObserver revalidate the image and
				// reset the parameter matrix.
				m_Observer.Register(ExpTreeSubjectNode.Instance.SelectedElementID);

				// The workflow bar and the acquisition mode together decide whether the crosshair
				// ROI action is active.
				m_Observer.Register(GUISubjectNode.Instance.WorkflowBar);

				m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.ATLMode);

				// Changes of CanDoAddEntry are mirrored into the Preview and Apply buttons.
				m_Observer.Register(m_StkProfile.CanDoAddEntry);

				// set Crosshair to show Area in Crosshair Diameter Field
                (new Commands.Command_AddROISet() { ROISetID = ROIRepository.ROISetID_Crosshair }).Do(); 
                // Images whose values come from a lambda or HScan dimension are drawn as line
                // graphs and all others as bar graphs; for example, a single-channel image with 32
                // lambda elements gives a line chart of 32 points.
                GetNumberOfChannelsInImage(out bool bLambda);
                if (bLambda)
                {
                    CreateChart(EGraphAppearance.eLine);
                }
                else
                {
                    CreateChart(EGraphAppearance.eBar);
                }

                // Builds the settings module and the viewer decorator, which ValidateInputImage
                // relies on.
                InitControl();
				ValidateInputImage();
				SubjectManager.Update(m_Observer);
                if (Operational)
                {
                    // Remembers which element the temporary result belongs to before it is reset.
                    m_OriginalImageElementID = ExpTreeSubjectNode.Instance.SelectedElementID.Get();
                    ResetTempResultImage();
                }
                // In case a valid selection exists on first entry, the dyesep must be repeated when entering the control.
                m_ControlDyeSepManualSubject.ChangeButtons.PreviewEnabled.Set(false);
                // Apply is disabled together with Preview, so the user must collect references
                // again before either can run.
                m_ControlDyeSepManualSubject.ChangeButtons.ApplyEnabled.Set(false);

                SubjectManager.Update();
			}
			catch (Exception e)
			{
				string s = e.Message;
				throw e;
			}
		}

		#endregion

        #region License Req

        /// <summary>
        /// Asks LicenseHelper to decrypt a fixed buffer for feature 10050. With a hardware dongle,
        /// the result must also match the reference bytes exactly. Any exception, from a failed
        /// decrypt, a mismatch or the copy itself, is traced and turned into false.
        /// </summary>
        protected override bool IsLicenseValid()
        {
            try
            {
                LicenseHelper licHlp = new LicenseHelper();
                var src = new byte[] { 0x4E, 0x6F, 0x76, 0x6F, 0x73, 0x65, 0x6C, 0x20, 0x73, 0x61, 0x69, 0x64, 0x20, 0x68, 0x65, 0x20, 0x77, 0x61, 0x73, 0x20, 0x68, 0x61, 0x70, 0x70, 0x79, 0x20, 0x74, 0x6F, 0x20, 0x68, 0x61, 0x76, 0x65, 0x20, 0x74, 0x68, 0x65, 0x20, 0x63, 0x68, 0x61, 0x6E, 0x63, 0x65, 0x20, 0x74, 0x6F, 0x20, 0x6D, 0x61, 0x6B, 0x65, 0x20, 0x74, 0x68, 0x65, 0x20, 0x74, 0x72, 0x69, 0x70, 0x20, 0x61, 0x6E, 0x64, 0x20, 0x74, 0x68, 0x61, 0x74, 0x20, 0x74, 0x68, 0x65, 0x20, 0x63, 0x6F, 0x6E, 0x63, 0x65, 0x70, 0x74, 0x20, 0x66, 0x6F, 0x72, 0x20, 0x74, 0x68, 0x65, 0x20, 0x70, 0x72, 0x6F, 0x6A, 0x65, 0x63, 0x74, 0x20, 0x61, 0x6E, 0x64, 0x20, 0x74, 0x68, 0x65, 0x20, 0x64, 0x6F, 0x63, 0x75, 0x6D, 0x65, 0x6E, 0x74, 0x61, 0x72, 0x79, 0x20, 0x69, 0x73, 0x20, 0x6D, 0x75, 0x63, 0x68, 0x20, 0x77, 0x65, 0x6C, 0x63, 0x6F, 0x6D, 0x65, 0x64 };
                // src2 has the same length as src, so the later length check always passes and the
                // comparison runs over every byte.
                byte[] src2 = new byte[src.Length];
                src2.Initialize();
                var dst = new byte[] { 0xeb, 0xf4, 0xb4, 0x8c, 0xd2, 0xe8, 0x92, 0x3E, 0x30, 0x86, 0x84, 0x7a, 0xdb, 0xb3, 0x24, 0x78, 0x5d, 0x67, 0xfb, 0x5e, 0xa6, 0x28, 0xdd, 0xb1, 0x47, 0xfa, 0xd7, 0x64, 0xbe, 0x00, 0x4d, 0x44, 0xcd, 0x4a, 0xec, 0x35, 0x32, 0x6c, 0x5b, 0xf3, 0xc4, 0x0c, 0x70, 0x6a, 0x09, 0x61, 0xe6, 0x0f, 0x7c, 0x41, 0x97, 0x3C, 0x4C, 0xAF, 0xA9, 0x92, 0xcb, 0xaf, 0x43, 0x31, 0xBE, 0x09, 0xB8, 0xE4, 0x15, 0xdc, 0x00, 0x01, 0x91, 0xDA, 0x79, 0x08, 0xDD, 0x7A, 0x98, 0x1C, 0x1C, 0x7B, 0xEE, 0xC6, 0x86, 0x5F, 0x8C, 0x3F, 0x9A, 0x93, 0xA5, 0xD3, 0x38, 0x05, 0x1E, 0xF3, 0x64, 0x59, 0xF2, 0x57, 0xBB, 0x2B, 0x8D, 0x01, 0x3F, 0x75, 0x45, 0x99, 0x11, 0x0A, 0x8D, 0x1E, 0xA4, 0x21, 0xA5, 0xAA, 0xC1, 0x1E, 0x11, 0xDD, 0x65, 0xA0, 0xE4, 0x1B, 0x0E, 0xf3, 0x3d, 0x93, 0x4A, 0x23, 0xBD, 0xde, 0x27, 0x4C, 0x75, 0xA6, 0x4F, 0x26, 0xBD };
                // Array.Copy throws if dst is longer than src2; the catch below then reports the
                // license as invalid.
                System.Array.Copy(dst, src2, dst.Length);
                UInt32 feature_ID = 10050;
                if (!licHlp.Decrypt(feature_ID, 6452374, src2, 0))
                {
                    throw new Exception("No License for Dye Seperation");
                }
                if (LMSLicense.IsHardwareDongle)
                {
                    // The loop ends at the first differing byte by throwing, which the catch turns
                    // into false.
                    bool isOK = (src.Length == src2.Length); for (int i = 0; i < src.Length && isOK != false; i++)
                    {
                        isOK = (src[i] == src2[i]);
                        if (!isOK)
                            throw new Exception("Decrypted string is not same as source string!");
                    }
                }
            }
            catch (Exception e)
            {
                // The failure is written to the debug trace and not shown to the user here; Apply
                // shows its own message box.
                DebugTracer dbg = new DebugTracer();
                dbg.Write(e);
                dbg.Trace();
                return false;
            }
            return true;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates the settings module on the shared entries, registers it with the base class
        /// through Initialize2 under its resource ID, and points the viewer at this control's ROI
        /// set.
        /// </summary>
        private void InitControl()
		{
			m_ModuleDyeSepManualSettings = new LASLife.Modules.ModuleDyeSepChannel(
				m_StkProfile, m_ControlDyeSepManualSubject.ManualDyeSepParameterSet, m_ViewerSubject.MeasurementArea, m_ControlDyeSepManualSubject.StackContents);

			Initialize2("ID_Process_DyeSep_ManualDyeSep", m_ControlDyeSepManualSubject, m_ModuleDyeSepManualSettings, true, true, false);

			try
			{
				// The viewer must show m_RoiSet so that ROIs drawn there belong to this control.
				m_ViewerSubject.CurrentROISetID.Set(m_RoiSet.ID);
				// The ROI decorator is attached only when the viewer subject is the double viewer
				// node, and only to its left display, for mouse, keyboard and paint events.
				if (m_ViewerSubject is DoubleViewerSubjectNode)
				{
					Viewer.Decorator.DecoratorROI decorator = new Viewer.Decorator.DecoratorROI(
						m_Viewer.LeftDisplay,
						m_ViewerSubject, 
						(m_ViewerSubject as DoubleViewerSubjectNode).LeftDisplay);
					m_Viewer.LeftDisplay.EventProxy.RegisterDecoratorWithEventSet(decorator, EDecoratorEventSet.eMouse | EDecoratorEventSet.eKeyboard | EDecoratorEventSet.ePainting);
				}
			}
			catch (Exception e)
			{
				string s = e.Message;
				throw e;
			}

			// Pushes the entry changes made during setup to the other observers.
			SubjectManager.Update(m_Observer);
		}

		/// <summary>
		/// Disposes the base first, then removes the crosshair ROI set that the constructor added.
		/// The observer is unhooked before it is disposed, so no update can reach this control
		/// afterwards.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			// set Crosshair Cross back to show original Area in the Crosshair Diameter Field
            (new Commands.Command_RemoveROISet() { ROISetID = ROIRepository.ROISetID_Crosshair }).Do(); 

            if (m_Observer != null)
			{
				m_Observer.UpdateEvent -= OnUpdateObserver;
				m_Observer.Dispose();
				m_Observer = null;
			}

			if (m_ControlDyeSepManualSubject != null)
			{
				m_ControlDyeSepManualSubject.Dispose();
				m_ControlDyeSepManualSubject = null;
			}
		}

		/// <summary>
		/// Resize events can come before InitControl and CreateChart have run; the children are
		/// rearranged only once the module, the chart and the viewer all exist.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			if (m_ModuleDyeSepManualSettings != null && m_ChartDisplay != null && m_Viewer != null)
			{
				RearrangeChildControls();
			}
		}

		/// <summary>
		/// The base-class check uses the arguments (2, 2), while ValidateInputImage calls the same
		/// overload with (2, 1).
		/// </summary>
		protected override bool VerifyCurrentlySelectedImage()
		{
			return VerifyCurrentlySelectedImage(2, 2);
		}


        /// <summary>
		/// OnUpdateObserver
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnUpdateObserver(object sender, EventArgs e)
		{
			// Set when the selection changes, so that the parameter block below also resets the
			// result for a new image.
			bool bValidateImage = false;
			if (m_Observer.HasEntryChanged(GUISubjectNode.Instance.WorkflowBar)
				|| m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.ATLMode)
				)
			{
				// The crosshair ROI action and its ROI set are active only in the Process workflow
				// while acquisition mode is off; any other combination turns the ROI action to
				// none and removes the set.
				if (GUISubjectNode.Instance.WorkflowBar.Get() == EWorkflowBar.eWFB_Process
                    && (EATLUIMode)ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get() == EATLUIMode.eATLUIModeOff)
				{
					m_ViewerSubject.RoiButtons.CurrentRoiAction.Set(EViewerROIMode.eCreateCrossHair);
                    (new Commands.Command_AddROISet() { ROISetID = ROIRepository.ROISetID_Crosshair }).Do(); 
                }
				else
				{
					m_ViewerSubject.RoiButtons.CurrentRoiAction.Set(EViewerROIMode.eNone);
                    (new Commands.Command_RemoveROISet() { ROISetID = ROIRepository.ROISetID_Crosshair }).Do(); 
                }
			}

			// CanDoAddEntry may be null, so it is checked before asking the observer about it.
			if (m_StkProfile.CanDoAddEntry != null && m_Observer.HasEntryChanged(m_StkProfile.CanDoAddEntry))
			{
				m_ControlDyeSepManualSubject.ChangeButtons.PreviewEnabled.Value = m_StkProfile.CanDoAddEntry.Value;
				m_ControlDyeSepManualSubject.ChangeButtons.ApplyEnabled.Value = m_StkProfile.CanDoAddEntry.Value;
			}

            // if entry changed 
            if (m_Observer.HasEntryChanged(ExpTreeSubjectNode.Instance.SelectedElementID))
			{
				// A new selection leads to revalidation, a rebuild of the profile's stack
				// dimensions and a new original element ID, in that order.
				bValidateImage = true;
				ValidateInputImage();
				// Rebuild list of results to compute.
				m_StkProfile.ResetWantedDim();
				m_StkProfile.SetStackDimensionArray();
				m_StkProfile.CheckWorkingDimension();
                // Operational was just set by ValidateInputImage.
                m_ChartDisplay.Enabled = Operational;
				m_OriginalImageElementID = ExpTreeSubjectNode.Instance.SelectedElementID.Get();
			}

			if (m_Observer.HasEntryChanged(m_ControlDyeSepManualSubject.ManualDyeSepParameterSet) || bValidateImage)
			{
				ResetTempResultImage();
				// Preview needs at least two stored objects, matching the greater-than-one
				// condition in Preview and Apply; with a single stored spectrum, Preview stays
				// disabled.
				bool bState = m_StkProfile.GetAllStoredObjects().Count > 1 ? true : false;
				m_ControlDyeSepManualSubject.ChangeButtons.PreviewEnabled.Set(bState);
				SubjectManager.Update(m_Observer);
			}

			// If current StackProfile data of Result changed
			if (m_Observer.HasEntryChanged(m_ControlDyeSepManualSubject.StackContents))
			{
                // Preview and Apply both follow the stack flag, each followed by an update so the
                // buttons change at once.
                bool bState = m_ControlDyeSepManualSubject.StackContents.Get();
                m_ControlDyeSepManualSubject.ChangeButtons.PreviewEnabled.Set(bState);
                SubjectManager.Update(m_Observer);
                m_ControlDyeSepManualSubject.ChangeButtons.ApplyEnabled.Set(bState);
                SubjectManager.Update(m_Observer);
                ArrayList AllStoredObjects = m_StkProfile.GetAllStoredObjects();
				int nNumberObjects = AllStoredObjects.Count;
                int nNumberChannels = GetNumberOfChannelsInImage(out bool bLambda);
				// The matrix is sized stored objects by channels; for example, 3 stored graphs on
				// a 4-channel image give a 3x4 matrix. Rows are filled only for objects that are
				// graphs, so trailing rows stay zero when some objects are not graphs.
				double[,] IntensityMatrix2 = new double[nNumberObjects, nNumberChannels];
				GetQuantificationResults(IntensityMatrix2);

				// update the ParameterSet
				ManualDyeSeparationFilter.ParameterSet ps = m_ControlDyeSepManualSubject.ManualDyeSepParameterSet.Get();
				// The freshly measured matrix replaces the one in the shared parameter set, so the
				// module and the filter see the same values.
				ps.IntensityMatrix = IntensityMatrix2;
				m_ControlDyeSepManualSubject.ManualDyeSepParameterSet.Set(ps);

				if (!bState)
				{
					// User wants to create results - we need to update WantedDim.
					m_StkProfile.ResetWantedDim();
                    // Update Colors in Chart
                    GetNumberOfChannelsInImage(out bool bLa);
                    // The chart is rebuilt with the current image's appearance so its colours
                    // match the reset dimensions.
                    if (bLa)
                    {
                        CreateChart(EGraphAppearance.eLine);
                    }
                    else
                    {
                        CreateChart(EGraphAppearance.eBar);
                    }

				}
				SubjectManager.Update(m_Observer);
			}
            if (m_Observer.HasEntryChanged(m_ViewerSubject.MeasurementArea))
			{
				// The crosshair diameter follows the measurement area, whether it was changed by
				// the user or by Reset.
				int nMeasurementArea = m_ViewerSubject.MeasurementArea.Get();
				SetCrosshairDiameter(nMeasurementArea, m_Observer);
			}
		}

        /// <summary>
        /// Operational becomes true only when the base check passes and the image has at least two
        /// channels, with single-channel images counted by their lambda or HScan elements. For
        /// example, one channel with 16 lambda elements counts as 16 and is valid.
        /// </summary>
        private void ValidateInputImage()
        {
            bool bRes = VerifyCurrentlySelectedImage(2, 1);
            bool bLambda = true;
            if (bRes == true)
            {
                if (GetNumberOfChannelsInImage(out bLambda) < 2)
                {
                    bRes = false;
                }
            }
            Operational = bRes;

            if (Operational)
            {
                // Parameters need to change, as the input image has changed.
                // Create a new ParameterSet and initialize it to the correct array size.
                ManualDyeSeparationFilter.ParameterSet ps = new ManualDyeSeparationFilter.ParameterSet();
                // The new matrix has one row and one column per channel; the same call also
                // updates bLambda for the chart choice below.
                ps.IntensityMatrix = new double[1, GetNumberOfChannelsInImage(out bLambda)];
                m_ControlDyeSepManualSubject.ManualDyeSepParameterSet.Set(ps);
                if (bLambda)
                {
                    CreateChart(EGraphAppearance.eLine);
                }
                else
                {
                    CreateChart(EGraphAppearance.eBar);

                }
                // Chart, module and Reset button are enabled only for a valid image.
                m_ChartDisplay.Enabled = true;
                m_ModuleDyeSepManualSettings.Enabled = true;
                // There is a valid selection - so user wants to reset.
                m_ControlDyeSepManualSubject.ChangeButtons.ResetEnabled.Set(true);
            }
            else
            {
                // For an invalid image, Preview, Apply and Reset are all switched off, so no
                // separation can start on it.
                m_ChartDisplay.Enabled = false;
                m_ModuleDyeSepManualSettings.Enabled = false;
                m_ControlDyeSepManualSubject.ChangeButtons.PreviewEnabled.Set(false);
                SubjectManager.Update(m_Observer);
                m_ControlDyeSepManualSubject.ChangeButtons.ApplyEnabled.Set(false);
                m_ControlDyeSepManualSubject.ChangeButtons.ResetEnabled.Set(false);
                SubjectManager.Update(m_Observer);
            }

            // A final update that is not tied to this observer, so every listener sees the new
            // state.
            SubjectManager.Update();
        }


        /// <summary>
        /// Walks the stored objects in order and copies each graph's values along its axis into the
        /// next matrix row; objects that are not graphs are skipped without using a row. Any
        /// exception, for instance a graph with more axis points than the matrix has columns, is
        /// traced and gives false, and rows already written keep their values.
        /// </summary>
        bool GetQuantificationResults( double[,] dIntensities)
		{
			bool retVal = false;
			try
			{
				ArrayList AllStoredObjects = m_StkProfile.GetAllStoredObjects();

				int i = 0;
				foreach (ResultObject rO in AllStoredObjects)
				{
					IGraph graph = rO.Object as IGraph;
					if (graph != null)
					{
						uint nMax = 0;
						nMax = graph.Axis.Count;
						for (uint k = 0; k < nMax; k++)
						{
							dIntensities[i, k] = graph.GetPhysValAt(k).Value;
						}
						i++;
					}
				}
				retVal = true;
			}
			catch (Exception e)
			{
				DebugTracer dt = new DebugTracer();
				dt.Write(e);
				dt.Trace();
			}
			return retVal;
		}

		/// <summary>
		/// This returns the number of channels of the currently selected image
		/// </summary>
		/// <returns>Number of channels</returns>
		public static int GetNumberOfChannelsInImage(out bool bLambda)
		{
			// Returns 1 channel with bLambda false when the element cannot be loaded (the
			// DMException is traced), is not an image, or has one channel and neither a lambda nor
			// an HScan dimension. A single-channel image reports the lambda element count if it
			// has that dimension, or else the HScan element count, and sets bLambda. Multi-channel
			// images report their channel count with bLambda false.
			int nNumberOfChannels = 1;
			bLambda = false;
			try
			{
				DMImage image = null;
				int selectedId = ExpTreeSubjectNode.Instance.SelectedElementID.Get();
				DMObject dmobj = null;
				try
				{
					dmobj = DataManager.Instance.Factory.GetElement(ExpTreeSubjectNode.Instance.SelectedElementID.Get());
				}
				catch(DMException e)
				{
					DebugTracer dt = new DebugTracer();
					dt.Write(e);
					dt.Trace();
				}

				// Check for image type
				if (dmobj != null && dmobj is DMImage)
				{
					image = (DMImage)dmobj;
					DMImageDescription imageDesc = image.GetImageDescription();
					nNumberOfChannels = imageDesc.NumberOfChannels;
					if ( nNumberOfChannels == 1)
					{
                        if (imageDesc.HasDimension(EDimIdentifier.eDimLambda))
                        {
                            nNumberOfChannels = (int)imageDesc.GetDimDescription(EDimIdentifier.eDimLambda).NumberOfElements;
                            bLambda = true;
                        }
                        else if (imageDesc.HasDimension(EDimIdentifier.eHScan))
                        {
                            nNumberOfChannels = (int)imageDesc.GetDimDescription(EDimIdentifier.eHScan).NumberOfElements;
                            bLambda = true;
                        }
                    }
					// The loaded image is disposed once its description has been read; callers get
					// only the count.
					dmobj.Dispose();
				}
			}
			catch (Exception e)
			{
				string s = e.Message;
				throw e;
			}
			return nNumberOfChannels;
		}

		/// <summary>
		/// Create a complete result image.
		/// </summary>
		/// <returns>Returns the image</returns>
		protected override DMImage CreateTempResultImage()
		{
			// Returns null when the selected element is not an image. Otherwise the matrix is
			// measured again from the stored graphs rather than taken from the parameter entry,
			// while the other parameters come from the entry.
			DMImage resultImage = null;

			DMObject dmobj = null;
			try
			{
				dmobj = DataManager.Instance.Factory.GetElement(ExpTreeSubjectNode.Instance.SelectedElementID.Get());
			}
			catch (DMException e)
			{
				DebugTracer dt = new DebugTracer();
				dt.Write(e);
				dt.Trace();
			}

			ArrayList AllStoredObjects = m_StkProfile.GetAllStoredObjects();

			// Determine size of Zdimension 
			int nNumberObjects = AllStoredObjects.Count;

			if (dmobj != null && dmobj is DMImage)
			{
				m_DyeSepManualFilter.InputImage = (DMImage)dmobj;
				// The channel count is read again here, so a selection change since the last
				// validation is picked up.
				double[,] IntensityMatrix = new double[nNumberObjects, GetNumberOfChannelsInImage(out bool b)];
				GetQuantificationResults( IntensityMatrix);

				ManualDyeSeparationFilter.ParameterSet ps = m_ControlDyeSepManualSubject.ManualDyeSepParameterSet.Get();
				ps.IntensityMatrix = IntensityMatrix;
				m_DyeSepManualFilter.Parameters = ps;
				m_DyeSepManualFilter.GenerateOutputData();
				// The filter's output is returned as the temporary result image.
				resultImage = (DMImage)m_DyeSepManualFilter.OutputImage;
			}
			return resultImage;
		}


		

		/// <summary>
		/// Only sets the stop flag; the running filter is expected to check it and end its work.
		/// </summary>
		protected override void Cancel()
		{
			m_DyeSepManualFilter.StopExecution = true;
		}

		/// <summary>
		/// Convenience function to reset all the GUI elements
		/// </summary>
		protected override void Reset()
		{
			// Reset ParameterSet
			ManualDyeSeparationFilter.ParameterSet ps = new ManualDyeSeparationFilter.ParameterSet();
			// Restores a 1 x channel-count matrix and the default measurement area of 10, resets
			// the temporary result, and lets the Preview and Apply buttons follow the current
			// stack flag. Each step is followed by an update.
			ps.IntensityMatrix = new double[1, GetNumberOfChannelsInImage(out bool b)];
			m_ControlDyeSepManualSubject.ManualDyeSepParameterSet.Set(ps);
			SubjectManager.Update(m_Observer);
			m_ViewerSubject.MeasurementArea.Set(ProcessControlDyeSepManual.SubjectNode.DyeSepDefaultMeasurementArea);
			SubjectManager.Update(m_Observer);
			ResetTempResultImage();
			bool stackContents = m_ControlDyeSepManualSubject.StackContents.Get();
			m_ControlDyeSepManualSubject.ChangeButtons.PreviewEnabled.Set(stackContents);
			m_ControlDyeSepManualSubject.ChangeButtons.ApplyEnabled.Set(stackContents);
			SubjectManager.Update(m_Observer);
		}

        /// <summary>
        /// Takes the currently saved results and puts them as a valid stack into the output image
        /// </summary>
        protected override void Apply()
        {
            // Separation and the license check run only with more than one stored object. A failed
            // check traces the error, shows a message box and returns before the progress and
            // reset steps. With one object or none, no separation runs, but the progress, original
            // ID and Reset steps still follow.
            ArrayList AllStoredObjects = m_StkProfile.GetAllStoredObjects();
            // Execute dye separation only, if you have a bare file or if there is more than one wavelength, that means the file is not separated.
            if (AllStoredObjects.Count > 1)
            {
                try
                {
                    LicenseHelper licHlp = new LicenseHelper();
                    var src = new byte[] { 0x4E, 0x6F, 0x76, 0x6F, 0x73, 0x65, 0x6C, 0x20, 0x73, 0x61, 0x69, 0x64, 0x20, 0x68, 0x65, 0x20, 0x77, 0x61, 0x73, 0x20, 0x68, 0x61, 0x70, 0x70, 0x79, 0x20, 0x74, 0x6F, 0x20, 0x68, 0x61, 0x76, 0x65, 0x20, 0x74, 0x68, 0x65, 0x20, 0x63, 0x68, 0x61, 0x6E, 0x63, 0x65, 0x20, 0x74, 0x6F, 0x20, 0x6D, 0x61, 0x6B, 0x65, 0x20, 0x74, 0x68, 0x65, 0x20, 0x74, 0x72, 0x69, 0x70, 0x20, 0x61, 0x6E, 0x64, 0x20, 0x74, 0x68, 0x61, 0x74, 0x20, 0x74, 0x68, 0x65, 0x20, 0x63, 0x6F, 0x6E, 0x63, 0x65, 0x70, 0x74, 0x20, 0x66, 0x6F, 0x72, 0x20, 0x74, 0x68, 0x65, 0x20, 0x70, 0x72, 0x6F, 0x6A, 0x65, 0x63, 0x74, 0x20, 0x61, 0x6E, 0x64, 0x20, 0x74, 0x68, 0x65, 0x20, 0x64, 0x6F, 0x63, 0x75, 0x6D, 0x65, 0x6E, 0x74, 0x61, 0x72, 0x79, 0x20, 0x69, 0x73, 0x20, 0x6D, 0x75, 0x63, 0x68, 0x20, 0x77, 0x65, 0x6C, 0x63, 0x6F, 0x6D, 0x65, 0x64 };
                    byte[] src2 = new byte[src.Length];
                    src2.Initialize();
                    var dst = new byte[] { 0xeb, 0xf4, 0xb4, 0x8c, 0xd2, 0xe8, 0x92, 0x3E, 0x30, 0x86, 0x84, 0x7a, 0xdb, 0xb3, 0x24, 0x78, 0x5d, 0x67, 0xfb, 0x5e, 0xa6, 0x28, 0xdd, 0xb1, 0x47, 0xfa, 0xd7, 0x64, 0xbe, 0x00, 0x4d, 0x44, 0xcd, 0x4a, 0xec, 0x35, 0x32, 0x6c, 0x5b, 0xf3, 0xc4, 0x0c, 0x70, 0x6a, 0x09, 0x61, 0xe6, 0x0f, 0x7c, 0x41, 0x97, 0x3C, 0x4C, 0xAF, 0xA9, 0x92, 0xcb, 0xaf, 0x43, 0x31, 0xBE, 0x09, 0xB8, 0xE4, 0x15, 0xdc, 0x00, 0x01, 0x91, 0xDA, 0x79, 0x08, 0xDD, 0x7A, 0x98, 0x1C, 0x1C, 0x7B, 0xEE, 0xC6, 0x86, 0x5F, 0x8C, 0x3F, 0x9A, 0x93, 0xA5, 0xD3, 0x38, 0x05, 0x1E, 0xF3, 0x64, 0x59, 0xF2, 0x57, 0xBB, 0x2B, 0x8D, 0x01, 0x3F, 0x75, 0x45, 0x99, 0x11, 0x0A, 0x8D, 0x1E, 0xA4, 0x21, 0xA5, 0xAA, 0xC1, 0x1E, 0x11, 0xDD, 0x65, 0xA0, 0xE4, 0x1B, 0x0E, 0xf3, 0x3d, 0x93, 0x4A, 0x23, 0xBD, 0xde, 0x27, 0x4C, 0x75, 0xA6, 0x4F, 0x26, 0xBD };
                    System.Array.Copy(dst, src2, dst.Length);
                    UInt32 feature_ID = 10050;
                    if (!licHlp.Decrypt(feature_ID, 6452374, src2, 0))
                    {
                        throw new Exception("No License for Dye Seperation");
                    }
                    if (LMSLicense.IsHardwareDongle)
                    {
                        bool isOK = (src.Length == src2.Length);
                        for (int i = 0; i < src.Length && isOK != false; i++)
                        {
                            isOK = (src[i] == src2[i]);
                            if (!isOK)
                                throw new Exception("Decrypted string is not same as source string!");
                        }
                    }
                }
                catch (Exception e)
                {
                    DebugTracer dt = new DebugTracer();
                    dt.Write(e);
                    dt.Trace();
                    VelmeTro.GUI.RALVONOMessageBox.Show("No License for Dye Seperation!" + "\r\nDetails: " + e.Message);
                    return;
                }
                // The resource key selects the suffix for the name of the separated image.
                base.Apply("ID_ImageSuffix_DyeSepManual");
            }
            // Progress is set to 0 and then to 1, with an update after each, so listeners see the
            // run both start and finish.
            m_ControlDyeSepManualSubject.Progress.Set(0.0d);
			SubjectManager.Update();
			m_ControlDyeSepManualSubject.Progress.Set(1.0d);
			SubjectManager.Update();
			// The applied result becomes the new original element, so later resets work from it.
			m_OriginalImageElementID = ExpTreeSubjectNode.Instance.SelectedElementID.Get();
            m_ControlDyeSepManualSubject.ChangeButtons.ResetEnabled.Set(true);
            SubjectManager.Update();
            
        }

        /// <summary>
        /// Takes the currently saved results and puts them as a valid stack into the output image
        /// </summary>
        protected override void Preview()
		{
			// With more than one stored object the base class builds the preview; otherwise only
			// the progress is cycled from 0 to 1.
			ArrayList AllStoredObjects = m_StkProfile.GetAllStoredObjects();
			// Execute dye separation only, if you have a bare file or if there is more than one wavelength, that means the file is not separated.
			if (AllStoredObjects.Count > 1)
			{
				base.Preview();
				return;
			}

			m_ControlDyeSepManualSubject.Progress.Set(0.0d);
			SubjectManager.Update();
			m_ControlDyeSepManualSubject.Progress.Set(1.0d);
			SubjectManager.Update();
		}

		private void AddROIToList()
		{
			try
			{
				// Appends the most recently stored object; an empty profile leaves the list
				// unchanged.
				ArrayList AllStoredObjects = m_StkProfile.GetAllStoredObjects();
				if (AllStoredObjects.Count > 0)
				{
					ResultObject lastObject = (ResultObject)AllStoredObjects[AllStoredObjects.Count - 1];
					m_RequiredGraphObjects.Add(lastObject);
				}
			}
			catch (Exception e)
			{
				string s = e.Message;
				throw e;
			}
		}

		#endregion Methods

	

	}

}
