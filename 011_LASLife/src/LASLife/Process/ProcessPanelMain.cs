/*
 * Hosts one image-processing control at a time on a single tab page and swaps it according to
 * shared subject nodes. An observer watches the current process control ID, the workflow bar and
 * the ATL mode, and OnUpdateObserver turns those changes into calls to SwitchToProcessControl.
 * That method disposes any previously hosted control first, then builds a new one from a fixed
 * ID-to-class switch and shows it with the control's Text as the tab title. An empty or unknown ID
 * leaves the page empty with the default title, which is how the panel is cleared when it is not
 * selected or the ATL mode changes.
 */
using System;
using System.Windows.Forms;

using CommonDataStructures.License;
using CommonDataStructures;
using VelmeTro.GUI;
using LASLife.TabPages;
using GUISubject;
using GUISubject.Interfaces;
using GUISubject.SubjectNodes;
using SoftwarePatterns;

namespace LASLife.Process
{
    /// <summary>
    /// This is the core of the main Process Panel which controls image processing
    /// Filters, User Processes etc are all handled via this class
    /// Note that this is dependent on the current sequence
    /// </summary>
    public class ProcessPanelMain : TabControlSequenceDependent 
    {
        /// <summary>
        /// Tab title shown whenever no process control is hosted; restored each time the current
        /// control is removed.
        /// </summary>
        private const string m_tabPage1DefaultString = "Image Processing";
        private RALVONOTabControl lmsTabControl1;
        private RALVONOTabPage tabPage1;

        private ProcessSubjectNode m_ProcessSubject;

        /// <summary>
        /// The only control hosted on tabPage1, or null when none is shown; SwitchToProcessControl
        /// creates and disposes it.
        /// </summary>
        private Control m_CurrentProcessControl;
        /// <summary>
        /// Observer over the three subject nodes registered in the constructor; created there and
        /// disposed in Dispose.
        /// </summary>
        IObserver m_Observer;

        
        #region Designer Code
        /// <summary>
        /// Builds one tab control anchored on all four sides with a single tab page, which later
        /// hosts the current process control.
        /// </summary>
        private void InitializeComponent()
        {
            this.lmsTabControl1 = new VelmeTro.GUI.RALVONOTabControl();
            this.tabPage1 = new VelmeTro.GUI.RALVONOTabPage();
            this.lmsTabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lmsTabControl1
            // 
            this.lmsTabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lmsTabControl1.Controls.Add(this.tabPage1);
            this.lmsTabControl1.ItemSize = new System.Drawing.Size(605, 31);
            this.lmsTabControl1.LMSContextMenu = null;
            this.lmsTabControl1.Location = new System.Drawing.Point(8, 12);
            this.lmsTabControl1.Name = "lmsTabControl1";
            this.lmsTabControl1.SelectedIndex = 0;
            this.lmsTabControl1.Size = new System.Drawing.Size(608, 492);
            this.lmsTabControl1.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.lmsTabControl1.TabIndex = 1;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(166)))), ((int)(((byte)(161)))));
            this.tabPage1.Location = new System.Drawing.Point(4, 35);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tabPage1.Size = new System.Drawing.Size(600, 453);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = m_tabPage1DefaultString;
            // 
            // ProcessPanelMain
            // 
            this.Controls.Add(this.lmsTabControl1);
            this.Name = "ProcessPanelMain";
            this.Size = new System.Drawing.Size(624, 512);
            this.lmsTabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion 

        /// <summary>
        /// Constructor for Process Control Panel. 
        /// </summary>
        public ProcessPanelMain()
        {
            Name = ToString();
            // InitializeComponent must run before the observer is set up, because
            // SwitchToProcessControl works on tabPage1, which is created here.
            InitializeComponent();

            // Get instances of subject nodes
            m_ProcessSubject = ProcessSubjectNode.Instance;

            // create and register observer
            m_Observer = SubjectManager.CreateObserver("ProcessPanelMain");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

            // These three nodes are the only sources OnUpdateObserver tells apart with
            // HasEntryChanged.
            m_Observer.Register(m_ProcessSubject.CurrentProcessControl);
            m_Observer.Register(GUISubjectNode.Instance.WorkflowBar);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode);

            LASLife.GUI.GUIManager.Instance().RegisterGUIElement(this);
        }

        /// <summary>
        /// Observer for various events
        /// </summary>
        /// <param name="sender">Observer object</param>
        /// <param name="e">System event handler</param>
        private void OnUpdateObserver(object sender, EventArgs e)
        {
            //In free version user cannot control software properly. In case of free version he gets only adjust colour control.
            if (LicenseHelper.IsFreeVersion)
            {
                // In the free version the ID is forced to the colour adjustment control on every
                // update, before any of the checks below read it.
                m_ProcessSubject.CurrentProcessControl.Set("ID_Process_AdjustColour");
            }

            // The workflow bar value is read on every update, not only when it changed, because
            // the selection test also gates the final switch.
            EWorkflowBar currentWorkflowBar = (EWorkflowBar)GUISubjectNode.Instance.WorkflowBar.Get();
            // True only while the workflow bar is on the process entry; control switches further
            // down happen only in that case.
            bool isProcessPanelSelected = (currentWorkflowBar == EWorkflowBar.eWFB_Process);

            // determine source of events to observer
            bool ctrlChanged = m_Observer.HasEntryChanged(m_ProcessSubject.CurrentProcessControl);

            // handle ATL mode change event
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode))
            {
                // An ATL mode change tears down the hosted control and resets the stored ID to
                // empty, whether or not the panel is selected.
                SwitchToProcessControl("");
                m_ProcessSubject.CurrentProcessControl.Set("");
            }

            // process event if currently in process panel or if workflow panel changes to "process"
            if (m_Observer.HasEntryChanged(GUISubjectNode.Instance.WorkflowBar))
            {
                // Leaving the process entry clears the page; entering it sets ctrlChanged so the
                // stored ID is built even though the ID itself did not change, e.g. returning to
                // Process with "ID_Process_Blur" stored rebuilds ProcessControlBlur.
                if (!isProcessPanelSelected)
                    // panel changed to 'not active'
                    SwitchToProcessControl("");
                else
                    // panel changed to 'active'
                    ctrlChanged = true;
            }

            // handle change of 'process control' only in case Panel is currently active
            if (ctrlChanged)
                if (isProcessPanelSelected)
                    SwitchToProcessControl((string)m_ProcessSubject.CurrentProcessControl.Get());
        }

		/// <summary>
		/// Used to switch to a different Process Control. This involves disposing of 
        /// any current contexts etc.
		/// </summary>
		/// <param name="processControlID"> The process to switch to</param>
		private void SwitchToProcessControl(string processControlID)
		{
            // The old control is removed from the page and disposed before any new one is created,
            // so the page never holds two process controls.
            if (m_CurrentProcessControl != null)
            {
                // Systematic disposal of process controls
                tabPage1.Controls.Remove(m_CurrentProcessControl);
                m_CurrentProcessControl.Dispose();
                m_CurrentProcessControl = null;
                tabPage1.Text = m_tabPage1DefaultString;
            }
            // A full garbage collection runs on every switch, including switches to an empty ID.
            GC.Collect();
            
			// Constructor exceptions are caught below; the switch has no default, so an empty or
			// unknown ID leaves m_CurrentProcessControl null.
			try
			{				
				// The following process controls are helpers which receive a process specification and
				// create a user interface around the specification. Because each plug-in process
				// comes with its own process specification, these helpers are created on-the-fly
				// depending on the ID of the plug-in.
                switch (processControlID)
                {
                    // IDs are matched exactly and case-sensitively as C# string switch cases.
                    case "ID_Process_Phase":
                        m_CurrentProcessControl = new ProcessControlPhase();
                        break;
                    case "ID_Process_Median":
                        m_CurrentProcessControl = new ProcessControlMedian();
                        break;
                    case "ID_Process_Morphological_Filters":
                        m_CurrentProcessControl = new ProcessControlMorphFilters();
                        break;
                    case "ID_Process_Blur":
                        m_CurrentProcessControl = new ProcessControlBlur();
                        break;
                    case "ID_Process_Sharpness":
                        m_CurrentProcessControl = new ProcessControlSharpen();
                        break;
                    case "ID_Process_Seeding":
                        m_CurrentProcessControl = new ProcessControlSeeding();
                        break;
                    case "ID_Process_ContourPlot":
                        m_CurrentProcessControl = new ProcessControlContourPlot();
                        break;
                    case "ID_Process_HighPass":
                        m_CurrentProcessControl = new ProcessControlHighPass();
                        break;
                    case "ID_Process_Baseline":
                        m_CurrentProcessControl = new ProcessControlBaselineFilters();
                        break;
                    case "ID_Process_3DProjection":
                        m_CurrentProcessControl = new ProcessControl3DProj();
                        break;
                    case "ID_Deconvolution2D":
                        m_CurrentProcessControl = new ProcessControlDeblur2D();
                        break;
                    case "ID_Deblur":
                        m_CurrentProcessControl = new ProcessControlDeblur3D();
                        break;
                    case "ID_Deblur_PSF_Generate":
                        m_CurrentProcessControl = new ProcessControlPSFGenerator();
                        break;
                    case "ID_STED_PSF_Generate":
                        m_CurrentProcessControl = new ProcessControlSTEDPSFGenerator();
                        break;
                    case "ID_Process_DyeSep_Automatic":
                        m_CurrentProcessControl = new ProcessControlDyeSepAuto();
                        break;
                    case "ID_Process_DyeSep_Manual":
                        m_CurrentProcessControl = new ProcessControlDyeSepManual();
                        break;
                    case "ID_Process_DyeSep_Spectral":
                        m_CurrentProcessControl = new ProcessControlDyeSepSpectral();
                        break;
                    case "ID_Process_Thresholding":
                        m_CurrentProcessControl = new ProcessControlThreshold();
                        break;
                    case "ID_Process_CropTool":
                        m_CurrentProcessControl = new ProcessControlCrop();
                        break;
                    case "ID_Process_Combine":
                        m_CurrentProcessControl = new ProcessControlCombine();
                        break;
                    case "ID_Process_Shading":
                        m_CurrentProcessControl = new ProcessControlShading();
                        break;
                    case "ID_Process_Merge":
                        m_CurrentProcessControl = new ProcessControlMerge();
                        break;
                    case "ID_Process_MosaicMerge":
                        m_CurrentProcessControl = new ProcessControlMosaicMerge(false);
                        break;
                    case "ID_Process_Deconv":
                        m_CurrentProcessControl = new ProcessControlDeconv();
                        break;
                    case "ID_Process_MotionSpy":
                        m_CurrentProcessControl = new ProcessControlMotionSpy();
                        break;
                    case "ID_Process_FRET_Calibration":
                        m_CurrentProcessControl = new ProcessControlFRETCalc();
                        break;
                    // Builds the same ProcessControlFRETApp as ID_Process_FRET further down; both
                    // IDs open that control.
                    case "ID_Process_FRET_Efficiency":
                        m_CurrentProcessControl = new ProcessControlFRETApp();
                        break;
                    case "ID_Process_AdjustColour":
                        m_CurrentProcessControl = new ProcessControlAdjustColour();
                        break;
                    case "ID_Process_HSVColors":
                        m_CurrentProcessControl = new ProcessControlHSVColor();
                        break;
                    case "ID_Process_Background":
                        m_CurrentProcessControl = new ProcessControlBackgroundSub();
                        break;
                    case "ID_Process_ResizeTool":
                        m_CurrentProcessControl = new ProcessControlResize();
                        break;
                    case "ID_Process_Correlation":
                        m_CurrentProcessControl = new ProcessControlCorrelation();
                        break;
                    case "ID_Process_TopoFilter":
                        m_CurrentProcessControl = new ProcessControlTopo();
                        break;
                    // Topo3D and Lambda3D share ProcessControlTopo3D and differ only in the true
                    // or false passed to its constructor.
                    case "ID_Process_Topo3D":
                        m_CurrentProcessControl = new ProcessControlTopo3D(true);
                        break;
                    case "ID_Process_Lambda3D":
                        m_CurrentProcessControl = new ProcessControlTopo3D(false);
                        break;
                    case "ID_Process_FRET":
                    m_CurrentProcessControl = new ProcessControlFRETApp();
                        break;
                    case "ID_Process_ImageAlignment":
                        m_CurrentProcessControl = new ProcessControlImageAlignment();
						break;
                    case "ID_Process_4PIDeconv":
                        m_CurrentProcessControl = new ProcessControl4PIDeconvFilter();
                        break;
                    case "ID_Process_DistanceTransform":
                        m_CurrentProcessControl = new ProcessControlDistanceTransform();
                        break;
                }
			}
			catch (Exception e)
			{
				// A failed construction leaves nothing hosted; the exception goes to the debug
				// tracer and the page keeps the default title.
				m_CurrentProcessControl = null;

                DebugTracer tracer = new DebugTracer();
                tracer.Write(e);
                tracer.Trace();
			}

			// Only a successfully built control is added, and its own Text becomes the tab title.
			if (null != m_CurrentProcessControl)
			{
				tabPage1.Controls.Add(m_CurrentProcessControl);
				tabPage1.Text = m_CurrentProcessControl.Text;
			}
		}

        #region dispose
        /// <summary>
        /// Releases the observer created in the constructor before the base class disposes the
        /// control tree, which includes any hosted process control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (m_Observer != null)
                m_Observer.Dispose();

            base.Dispose(disposing);
        }
        #endregion
    }
}
