using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Diagnostics;
using Microsoft.Win32;

using BRABETIX; 
using CommonDataStructures;
using CommonDataStructures.LUTs;
using GUISubject;
using GUISubject.Helper;
using HWServerConnection;
using SoftwarePatterns;
using ResLibrary;
using LASAF.Forms;
using RALVONOTools;
using VelmeTro.GUI;
using VelmeTro.Drawing;
using VelmeTro.SubControls;
using LASAF.Modules;
using VelmeTro.General;


namespace LASLife.Modules
{
	public class ModuleBeamPathSettings : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Text of the last objective-menu entry; OnChangedObjective compares the clicked item's
        /// text with it to tell the floating-objective request from a turret slot choice, and
        /// InitObjectiveMenu gives that entry Tag -1.
        /// </summary>
        private const string MORE = "More ... "; 

		/// <summary>
		/// Set from the constructor argument; InitModule registers this control with the GUI
		/// manager and Dispose unregisters it under this same flag, so both sides stay paired.
		/// </summary>
		private bool				m_bRegisterAtGUIManager;
		/// <summary>
		/// Single observer for every server-state and GUI node this control watches; its
		/// UpdateEvent drives OnUpdateObserver, and menu handlers call its Update after writing a
		/// node so the change is pushed out.
		/// </summary>
		private IObserver			m_Observer;
		private ModuleSpectrophotometer m_ModuleSpectrophotometer; 
		private ModuleAOTF			m_ModuleAOTF; 
        private ModuleWhiteLaser    m_ModuleWhiteLaser;
		private ModuleIPSFileHandling	m_ModuleIPSFileHandling;
		private ModuleROIScan			m_ModuleROIScan;
		/// <summary>
		/// Detection units whose detector is not an SP channel, filled by InitDetectionUnits; they
		/// are laid out in the advanced panel, or in MP-dedicated mode split between the RLD and
		/// TLD panels.
		/// </summary>
		private ArrayList			m_NonSPDetectorList = new ArrayList(); 
		/// <summary>
		/// Tracks the objective name nodes so OnUpdateObserver can rebuild the objective menu when
		/// a name changes while the objective count stays the same.
		/// </summary>
		private SubjectEntryListHelper m_ObjectiveListHelper;
		/// <summary>
		/// Tracks the nodes of visible supercontinuum laser lines; a change to any of them only
		/// triggers a repaint, because those lines are drawn rather than held in menus.
		/// </summary>
		private SubjectEntryListHelper m_SuperContLaserListEntryObserver;

		private LMSLinkLabel m_LLabelObjective;
		private LMSLinkLabel m_LLabelAOBS;
		private LMSCheckBox	 m_CheckAdvanced;
		private LMSLinkLabel m_LLabelBeamFW;
		private LMSLinkLabel m_LLabelSpectrometer; 
		protected LMSLinkLabel m_LLabelMultiPort;
        protected LMSLinkLabel m_LLabelFcsFW;
		private LMSLinkLabel m_LLabelX1Port;
		private LMSLinkLabel m_LLabelPolarizationFW;
		private LMSLinkLabel m_LLabelBeamSlider;
		private LMSLinkLabel m_LLPanelBox;
		private LMSLinkLabel m_LLabelSimpleBeamExpander; 
		private RALVONOPanel		m_AdvancedPanel;
		/// <summary>
		/// Every detection unit created by InitDetectionUnits, SP and non-SP alike, in
		/// detector-list order; OnDyeChanged and UpdateLUTSet walk it.
		/// </summary>
		private System.Collections.ArrayList		ListOfDetectionUnits; 
		/// <summary>
		/// Starts at 855 and is overwritten by InitDetectionUnits with the width the non-SP units
		/// actually need (capped at 855); RelocateControls right-aligns the advanced panel with the
		/// spectrophotometer using it.
		/// </summary>
		private int				m_AdvancedPanelWidth = 855; 
		/// <summary>
		/// Size the advanced panel takes while the Additional Channels box is checked; it stays 0×0
		/// until InitDetectionUnits computes it.
		/// </summary>
		private Size			m_AdvancedPanelSize;
		private System.Windows.Forms.FlowLayoutPanel m_TLDPanel; 
		private System.Windows.Forms.FlowLayoutPanel m_RLDPanel;
		/// <summary>
		/// Minimum left margin; GetSizeOfModule shifts all children right so none starts left of
		/// it.
		/// </summary>
		private int m_MarginX = 5; 
		/// <summary>
		/// Extra height reported by a detection unit; GetSizeOfModule adds it below the detection
		/// units while the advanced panel is hidden.
		/// </summary>
		private int				m_DetectorExtendedHeight; 
		/// <summary>
		/// Vertical offset below the spectrophotometer for the Additional Channels check box, its
		/// separator line and the advanced panel; InitDetectionUnits sets 40 for extended units and
		/// RelocateControls raises it to at least 30 when the focus display is shown.
		/// </summary>
		private int				m_OffsetAdvanced; 
		/// <summary>
		/// Slot the X1-port wheel is returned to in Dispose; InitX1PortMenu sets it to the wheel's
		/// maximum index, then to the last slot whose name contains Mirror or mirror.
		/// </summary>
		private int				m_IndexX1PortMirror; 
		/// <summary>
		/// Read once in the constructor, before the controls are built, because InitializeComponent
		/// uses it for the focus display's initial visibility and RelocateControls tests it on
		/// every layout.
		/// </summary>
		private bool			m_bIsFocusStabilizerSupported; 

		private RALVONOTrackBar lmsTrackBar11;
		private LMSLabel LabelSpecimen;
		private LMSLabel lmsLabel21;

		private ModuleFocusStabilizerStatusDisplay m_ModuleAdaptiveFocusControlStatusDisplay; 

		private ScanDependentEnabler enablerLLPanelBox;
		private ScanDependentEnabler enablerLLabelObjective;
        private ScanDependentEnabler enablerLLabelMultiPort;
        private ScanDependentEnabler enablerLLabelFcsFW;
        private ScanDependentEnabler enablerLLabelSimpleBeamExpander;
        private ScanDependentEnabler enablerLLabelX1Port;
        private ScanDependentEnabler enablerLLabelPolarizationFW;
        private ScanDependentEnabler enablerLLabelBeamSlider; 

		private RALVONOContextMenu		m_ContextMenu;
		/// <summary>
		/// The floating signal and time-gate forms are reused across clicks and recreated only when
		/// null or disposed.
		/// </summary>
		private Forms.FormDetectionUnitSignal m_DetUnitSignal; 
		private Forms.FormDetectionUnitTimeGate m_DetUnitTimeGate; 

		/// <summary>
		/// Validation markers: the rectangle shows a single state, the twin triangle shows STED and
		/// notch-filter states side by side, and the label names the checks;
		/// UpdateSettingsValidationButton decides which one is visible.
		/// </summary>
		protected LMSRectangle		m_PictureBoxSettingsValidation;
		protected LMSTwinTriangle	m_TwinTriangleSettingsValidation;
		protected LMSLabel			m_LabelSettingsValidation;

		/// <summary>
		/// Non-null while the AOBS floating panel is open; aobs_Close disposes it and clears the
		/// field so the next click creates a new one.
		/// </summary>
		private ModuleAOBS				  moduleAOBS;
		private RALVONOContextMenu			  m_ContextMenuObjective;
        private RALVONOContextMenu            m_ContextMenuMultiport; 
        private RALVONOContextMenu            m_ContextMenuFcsFW;
		private RALVONOContextMenu            m_ContextMenuX1Port;
		private RALVONOContextMenu			  m_ContextMenuSimpleBeamExpander; 

		// -----------------------------------------------------------------------
		#region Constructor

		public ModuleBeamPathSettings(bool bRegister)
		{
			Text = this.ToString(); 

			this.m_bRegisterAtGUIManager = bRegister;
			this.ResizeRedraw = true;
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true); 

            LASLife.MainFrame.Instance.CheckMPDedicated(); 

			// observer things
			m_Observer=SubjectManager.CreateObserver("ModuleBeamPathSettings");
			// Every observer notification lands in OnUpdateObserver, which tests each registered
			// node with HasEntryChanged.
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

            // Both helpers are built on the observer just created, so they must follow it and
            // precede RegisterObjectiveEntries and RegisterLasers, which fill them.
            m_ObjectiveListHelper = new SubjectEntryListHelper(m_Observer);
			m_SuperContLaserListEntryObserver = new SubjectEntryListHelper(m_Observer); 

			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType);

			// Each shutter registers three nodes, but OnUpdateObserver only reacts to the remote
			// light source's shutter state.
			foreach (ServerStateNode_Shutter shutter in ServerStateNode_Root.Instance.Confocal.ShutterList)
			{
				m_Observer.Register(shutter.IsShutterActive);
				m_Observer.Register(shutter.IsShutterBlocked);
				m_Observer.Register(shutter.CanDoShutter); 
			}

			// Inputs of UpdateSettingsValidationButton: the notch validation code and
			// auto-selection flag; the STED nodes are registered further down.
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.NotchFilterSettingsValidation); 
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.IsNotchFilterAutoSelectionEnabled); 
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.AOBSList.CanDoAOBS); 
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.ExcitationBeamSplitterFW.CanDo); 
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.ExcitationBeamSplitterFW.CurrentSlotPosition); 

			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FCS.IsFCSActive); 
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IsFCSActive); 
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.SpectrumAnalyser.CanDoEMSpectrumAnalyser); 
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ScanState); 
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.ATLMode); 

			// Turret slot and objective count drive the objective menu check marks and the
			// objective label.
			m_Observer.Register(ServerStateNode_Root.Instance.Microscope.SlotPosition);
			m_Observer.Register(ServerStateNode_Root.Instance.Microscope.ObjectiveList.CountEntry);

			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.PanelBox.CanDoPanelBox); 


			// Port availability and the name list rebuild the multiport menu; the current position
			// only moves its check mark.
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoMultiFunctionPort);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.CurrentMultiFunctionPortPos);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.MultiFunctionPortNameList);

            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.FcsFW.CanDo);
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.FcsFW.CurrentSlotPosition);
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.FcsFW.SlotIndexMax);
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.FcsFW.SlotIndexMin);

			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.SimpleBeamExpander.CanDo);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.SimpleBeamExpander.CanDoTurn); 
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.SimpleBeamExpander.CurrentSlotPosition);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.SimpleBeamExpander.SlotIndexMax);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.SimpleBeamExpander.SlotIndexMin); 

            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.ExDetFW.CurrentSlotPosition);
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.ExDetFW.CanDo);

			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.STEDDefinition.IsSTEDActive);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.STEDDefinition.STEDErrorDefinition);

			m_Observer.Register(ServerStateNode_Root.Instance.Microscope.AFC.StatusLED1); 
			m_Observer.Register(ServerStateNode_Root.Instance.Microscope.AFC.StatusLED2);
			// GUI-side flags: FcsFW enabling, white-laser and STED state, and a debug trigger.
			m_Observer.Register(GUISubjectNode.Instance.EnableFcsFW); 

			m_Observer.Register(GUISubjectNode.Instance.IsWhiteLaserActive); 
			m_Observer.Register(GUISubjectNode.Instance.IsSTEDActive); 

			m_Observer.Register(GUISubjectNode.Instance.DebugUpdate); 

			// Objective names and laser lines come from the current hardware lists, so they are
			// registered through helper methods that can run again when the lists change.
			RegisterObjectiveEntries();
			RegisterLasers(); 

			// Must be read before CreateControls, since InitializeComponent and RelocateControls
			// test it.
			m_bIsFocusStabilizerSupported = ServerStateNode_Root.Instance.Microscope.IsAFCSupported.Value;

			m_AdvancedPanelSize = new Size(0, 0);

			// InitModule creates ListOfDetectionUnits, which CreateControls fills through
			// InitDetectionUnits, so these two calls cannot swap.
			InitModule();
			CreateControls();

			// Runs after CreateControls because it attaches a menu to LabelSpecimen, which
			// InitializeComponent creates.
			SetSpecimenContext(); 
		}

		/// <summary>
		/// Splits laser lines by AOTF type: lines of a visible-supercontinuum AOTF go as a flat
		/// list of intensity, wavelength, checked, deactivated and color nodes into
		/// m_SuperContLaserListEntryObserver, while lines of every other AOTF register their first
		/// value node, checked, wavelength and deactivated nodes directly with m_Observer. A change
		/// in the first group only triggers Refresh in OnUpdateObserver.
		/// </summary>
		private void RegisterLasers()
		{
			ArrayList visibleEntries = new ArrayList(); 

			foreach (ServerStateNode_AOTF aotf in HWServerConnection.ServerStateNode_Root.Instance.Confocal.AOTFList)
			{
				EAotfQualifier type = (EAotfQualifier)aotf.AOTFeType.Value; 

				foreach (ServerStateNode_AOTFLaserLine aotfLaserLine in aotf)
				{
					if (type == EAotfQualifier.eSupercontinuumVisible)
					{
						ServerStateNode_AOTFLaserLineValue aotfLaserLineValue = aotfLaserLine[0] as ServerStateNode_AOTFLaserLineValue; 
						visibleEntries.Add(aotfLaserLineValue.Intensity);
						visibleEntries.Add(aotfLaserLine.WaveLength);
						visibleEntries.Add(aotfLaserLine.IsLineChecked);
						visibleEntries.Add(aotfLaserLine.IsLineDeactivated);  
						visibleEntries.Add(aotfLaserLine.Color);
					}
					else
					{
						ServerStateNode_AOTFLaserLineValue aotfLaserLineValue = aotfLaserLine[0] as ServerStateNode_AOTFLaserLineValue; 
						m_Observer.Register(aotfLaserLineValue);
                        m_Observer.Register(aotfLaserLine.IsLineChecked);
						m_Observer.Register(aotfLaserLine.WaveLength);
						m_Observer.Register(aotfLaserLine.IsLineDeactivated);
					}
				}
			}

			m_SuperContLaserListEntryObserver.UpdateEntryList(visibleEntries);
		}

		/// <summary>
		/// Collects the Name node of every objective and hands them to m_ObjectiveListHelper,
		/// replacing its previous list; OnUpdateObserver calls this again when the objective count
		/// changes.
		/// </summary>
		private void RegisterObjectiveEntries()
		{
			ArrayList objectiveEntries = new ArrayList(); 

			foreach (ServerStateNode_ObjectiveInfo info in HWServerConnection.ServerStateNode_Root.Instance.Microscope.ObjectiveList)
			{
				objectiveEntries.Add(info.Name); 
			}

			m_ObjectiveListHelper.UpdateEntryList(objectiveEntries);
		}

		#endregion Constructor

		// -----------------------------------------------------------------------
		#region Construct / Dispose

		// -----------------------------------------------------------------------
		protected override void Dispose(bool disposing)
		{
			// Before the observer is torn down, an available X1-port wheel is moved back to
			// m_IndexX1PortMirror and the observer pushed once so the write goes out. This block
			// runs whether or not disposing is true.
			if((bool)ServerStateNode_Root.Instance.Confocal.HWParameter.ExDetFW.CanDo.Get())
			{
				// reset exDet wheel to mirror pos when closing Beampath Settings Panel
				ServerStateNode_Root.Instance.Confocal.HWParameter.ExDetFW.CurrentSlotPosition.Set(m_IndexX1PortMirror);
				m_Observer.Update();
			}

			if (m_Observer != null)
				m_Observer.Dispose();

			// Unregistration mirrors the registration InitModule did under the same flag.
			if (disposing)
			{
				if (this.m_bRegisterAtGUIManager)
					GUI.GUIManager.Instance().UnRegisterGUIElement(this);
			}

			base.Dispose(disposing);
		}

		// -----------------------------------------------------------------------
		private void InitROIScanControls()
		{
			// Applies visibility only once the ROI scan module exists; CreateModuleROIScan runs
			// before this in CreateControls.
			if (m_ModuleROIScan != null)
			{
				SetModuleROIScanVisibility();
			}
		}

		/// <summary>
		/// Hides the ROI scan module in the FRET-J and FRET wizard ATL modes, in the two FCS timing
		/// modes, and whenever either FCS active flag is set; in every other case it is shown.
		/// OnUpdateObserver re-runs it on ATL mode and FCS flag changes.
		/// </summary>
		private void SetModuleROIScanVisibility()
		{
			EATLUIMode ATLMode = (EATLUIMode)(int)ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get();
			bool isFCSActive = (bool)ServerStateNode_Root.Instance.Acquire.FCS.IsFCSActive.Get() || (bool)ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IsFCSActive.Get(); 

			if (
				ATLMode == EATLUIMode.eFRETJ || 
				ATLMode == EATLUIMode.eATLUIModeWizardFRET_SE || 
				ATLMode == EATLUIMode.eATLUIModeWizardFRET_AB ||
				isFCSActive == true || 
				ATLMode == EATLUIMode.eFcsPulsedInterleavedExcitation || 
				ATLMode == EATLUIMode.eFcsTiming
				)
			{
				m_ModuleROIScan.Visible = false;
			}
			else
			{
				m_ModuleROIScan.Visible = true;
			}
		}


		// -----------------------------------------------------------------------
		private void UpdateSettingsValidationButton()
		{
			// Rebuilds the validation caption and picks one of three displays from two error codes
			// that stay -1 when their check does not apply: STED counts only while STED is active,
			// the notch filter only when the second notch wheel exists and auto-selection is on. A
			// code of 0 paints green, any other value red.
			string s = ""; 

			bool bMarkerExists = false; 

			// hide markers
			m_PictureBoxSettingsValidation.Visible = false;
			m_TwinTriangleSettingsValidation.Visible = false;

			// get states
			int nSTEDErrorCode = -1;
			int nNotchFilterErrorCode = -1; 

			if ((bool)ServerStateNode_Root.Instance.Confocal.STEDDefinition.IsSTEDActive.Get())
			{
				nSTEDErrorCode = (int)ServerStateNode_Root.Instance.Confocal.STEDDefinition.STEDErrorDefinition.Get();
				s += ResObj.Instance.GetString("ID_ModuleSetupSTEDSetting"); 
			}

			if ((bool)ServerStateNode_Root.Instance.Confocal.HWParameter.NotchFilterWheel2.CanDo.Get() && (bool)ServerStateNode_Root.Instance.Confocal.HWParameter.IsNotchFilterAutoSelectionEnabled.Get() )
			{
				if (s.Length > 0)
					s += " / ";

				nNotchFilterErrorCode = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.NotchFilterSettingsValidation.Get();
				s += ResObj.Instance.GetString("ID_ModuleSetupNotchFilterSettings"); 
			}

			// With both parts present the first resource text is followed by " / "; if it ends in
			// "Settings", that word is dropped, so a caption of the form "A Settings / B Settings"
			// becomes "A / B Settings".
			s = s.Replace("Settings / ", " / "); 

			m_LabelSettingsValidation.Text = s; 


			// enable US flags 
			if (nNotchFilterErrorCode != -1 && nSTEDErrorCode != -1)
			{
				m_TwinTriangleSettingsValidation.Visible = true;

				if (nSTEDErrorCode == 0)
				{
					// green marker
					m_TwinTriangleSettingsValidation.One.FillColor = Color.Green;
				}
				else
				{
					// red marker
					m_TwinTriangleSettingsValidation.One.FillColor = Color.Red;
				}

				if (nNotchFilterErrorCode == 0)
				{
					// green marker
					m_TwinTriangleSettingsValidation.Two.FillColor = Color.Green;
				}
				else
				{
					// red marker
					m_TwinTriangleSettingsValidation.Two.FillColor = Color.Red;
				}

				bMarkerExists = true; 
			}
			else if (nSTEDErrorCode != -1)
			{
				// Only one check applies, so the single rectangle carries its color.
				m_PictureBoxSettingsValidation.Visible = true;

				if (nSTEDErrorCode == 0)
				{
					// green marker
					m_PictureBoxSettingsValidation.FillColor = Color.Green;
				}
				else
				{
					// red marker
					m_PictureBoxSettingsValidation.FillColor = Color.Red;
				}
				bMarkerExists = true; 
			}
			else if (nNotchFilterErrorCode != -1)
			{
				m_PictureBoxSettingsValidation.Visible = true;

				if (nNotchFilterErrorCode == 0)
				{
					// green marker
					m_PictureBoxSettingsValidation.FillColor = Color.Green;
				}
				else
				{
					// red marker
					m_PictureBoxSettingsValidation.FillColor = Color.Red;
				}
				bMarkerExists = true; 
			}

			// The caption shows only together with a marker; with both codes -1 all three controls
			// stay hidden.
			m_LabelSettingsValidation.Visible = bMarkerExists; 
		}

		// -----------------------------------------------------------------------
		private void UpdateLEDAutofocus()
		{
			// Maps each AFC LED status to a color through the server's color list; nothing happens
			// unless the focus stabilizer is supported, the list holds at least seven entries, and
			// the status display exists and is visible.
			if (m_bIsFocusStabilizerSupported == true)
			{
				EAFCLEDStatus stateLED1 = (EAFCLEDStatus)ServerStateNode_Root.Instance.Microscope.AFC.StatusLED1.Value; 
				EAFCLEDStatus stateLED2 = (EAFCLEDStatus)ServerStateNode_Root.Instance.Microscope.AFC.StatusLED2.Value; 

				Array colorStatus = (Array)ServerStateNode_Root.Instance.Microscope.AFC.LEDStatusColorList.Get(); 

				if (colorStatus.Length >= 7)
				{
					// Each LED status enum value is used directly as the index into the color
					// list.
					EAFCLEDColor color1 = (EAFCLEDColor)colorStatus.GetValue((int)stateLED1); 
					EAFCLEDColor color2 = (EAFCLEDColor)colorStatus.GetValue((int)stateLED2); 

					if (m_ModuleAdaptiveFocusControlStatusDisplay != null && m_ModuleAdaptiveFocusControlStatusDisplay.Visible)
					{
						m_ModuleAdaptiveFocusControlStatusDisplay.SetLEDColor(color1, color2); 
					}
				}
			}
		}

		// -----------------------------------------------------------------------
		private void OnUpdateObserver(object sender, EventArgs e)
		{
			// Dispatches one observer notification: each block tests whether a watched node
			// changed since the last update and calls the matching rebuild, update or visibility
			// method. Several blocks can fire in one pass, and the method always ends with
			// Invalidate and Update so the painted beam path reflects the new state at once.
			if (m_Observer.HasEntryChanged(GUISubjectNode.Instance.DebugUpdate) )
			{
				DebugUpdate(); 
			}

			// Only the remote light source's shutter forces a repaint, and only when that source
			// can shutter at all.
			bool bShutterChanged = false; 

			// ugly exception
			if (GUISubject.Helper.ShutterHelper.CanDoShutter(ELightSourceQualifier.eRemote) && m_Observer.HasEntryChanged(GUISubject.Helper.ShutterHelper.GetShutterActive(ELightSourceQualifier.eRemote)))
			{
				bShutterChanged = true; 
			}

			if (m_SuperContLaserListEntryObserver.HasOneEntryChanged() || bShutterChanged == true)
			{
				this.Refresh();
			}

			// A changed objective count means the set of name nodes changed, so the names are
			// re-registered before the menu is rebuilt; otherwise a changed name alone just
			// rebuilds the menu.
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.ObjectiveList.CountEntry))
			{
				RegisterObjectiveEntries();
				InitObjectiveMenu();
			}
			
			else if(m_ObjectiveListHelper.HasOneEntryChanged())
			{
				InitObjectiveMenu();
			}

            // Switches between the white-laser and AOTF modules, which share one location, and
            // relays out; nothing happens when no white-laser module was created.
            if (m_Observer.HasEntryChanged(GUISubjectNode.Instance.IsWhiteLaserActive))
            {
                bool bShowWLModule = (bool)GUISubjectNode.Instance.IsWhiteLaserActive.Get();
                if(m_ModuleWhiteLaser != null)
                {
                    m_ModuleWhiteLaser.Visible = bShowWLModule;
					m_ModuleAOTF.Visible = !bShowWLModule;
					RelocateControls();
                }
            }


			// STED state, STED errors, notch validation and notch auto-selection each refresh the
			// validation markers and relocate them, since the caption width and the marker type
			// can change.
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.STEDDefinition.IsSTEDActive))
			{
				bool bSTEDActive = (bool)ServerStateNode_Root.Instance.Confocal.STEDDefinition.IsSTEDActive.Get(); 

				UpdateSettingsValidationButton();
				RelocateControls(); 
			}

			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.STEDDefinition.STEDErrorDefinition))
			{
				UpdateSettingsValidationButton();
				RelocateControls(); 
			}

			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.NotchFilterSettingsValidation))
			{
				UpdateSettingsValidationButton();
				RelocateControls(); 
			}

			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.IsNotchFilterAutoSelectionEnabled))
			{
				UpdateSettingsValidationButton();
				RelocateControls(); 
			}


			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.PanelBox.CanDoPanelBox))
			{
				CheckControlPanelVisibility();
			}

			// Availability or the port-name list rebuilds the multiport menu; a position change
			// only moves its check mark.
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoMultiFunctionPort) ||
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.MultiFunctionPortNameList))
			{
				InitMultiportMenu();
			}

			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.CurrentMultiFunctionPortPos))
			{
				UpdateMultiPort();
			}

			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.ExDetFW.CanDo))
			{
				InitX1PortMenu();
			}

			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.ExDetFW.CurrentSlotPosition))
			{
				UpdateX1Port();
			}
            
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.FcsFW.CanDo))
			{
				InitFcsFWMenu(); 
			}

			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.FcsFW.CurrentSlotPosition))
			{
				UpdateFcsFW(); 
			}

			// Both the wheel's availability and the GUI's EnableFcsFW flag feed the FcsFW label
			// rule, so either change rebuilds the menu and label state.
			if (m_Observer.HasEntryChanged(GUISubjectNode.Instance.EnableFcsFW))
			{
				InitFcsFWMenu(); 
			}

			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.SimpleBeamExpander.CanDo) ||
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.SimpleBeamExpander.CanDoTurn))
			{
				InitSimpleBeamExpanderMenu(); 
			}

			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.SimpleBeamExpander.CurrentSlotPosition))
			{
				UpdateSimpleBeamExpander(); 
			}

			// The LUT set is republished only when the data source switches to camera.
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType))
            {
				EDataSource DataSourceType = (EDataSource)(uint)ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType.Get(); 
				if (DataSourceType == EDataSource.eDataSourceCamera)
				{
					UpdateLUTSet();
				}
            }

			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.AOBSList.CanDoAOBS))
			{
				m_LLabelAOBS.Visible = m_LLabelAOBS.Enabled = (bool)ServerStateNode_Root.Instance.Confocal.AOBSList.CanDoAOBS.Get(); 
			}

			// ATL mode affects ROI scan visibility, the FcsFW rule and the visibility of the
			// analyzer filter, beam slider and control panel labels; the spectrometer link further
			// below also reacts to it.
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.ATLMode))
			{
				SetModuleROIScanVisibility(); 
                InitFcsFWMenu(); 
				CheckAnalyzerFilterVisibility(); 
				CheckBeamSliderVisibility(); 
                CheckControlPanelVisibility(); 
			}

			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.ExcitationBeamSplitterFW.CurrentSlotPosition))
			{
				UpdateExcitationBeamsplitter();
			}

			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.ExcitationBeamSplitterFW.CanDo))
			{
				InitExcitationBeamsplitter();
			}

			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FCS.IsFCSActive) || m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IsFCSActive))
			{
				SetModuleROIScanVisibility();
			}

			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.SpectrumAnalyser.CanDoEMSpectrumAnalyser) ||
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ScanState) ||
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.ATLMode))
			{
				UpdateLinkLabelSpectrometer();
			}

			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.SlotPosition))
			{
				UpdateCurrentObjective();
			}

			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.AFC.StatusLED1) ||
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.AFC.StatusLED2))
			{
				UpdateLEDAutofocus(); 
				// AFC Status may slightly exceed the ModuleBeamPathSetting Status, so relocate after UpdateLED
				RelocateControls(); 
			}

			// Forces an immediate synchronous repaint after every notification, whatever changed.
			Invalidate(); 
			Update();
		}

		// -----------------------------------------------------------------------
		private void m_LLabelObjective_LinkClicked(
			object sender, 
			LinkLabelLinkClickedEventArgs e)
		{
			// Each menu link opens its context menu just below the label's lower-left corner, 3 px
			// in and 2 px down; the menu is shown only if CreateControls built it.
			if (m_ContextMenuObjective != null)
				m_ContextMenuObjective.Show(this, new Point(m_LLabelObjective.Left+3, m_LLabelObjective.Bottom+2));
		}

		private void m_LLabelMultiPort_LinkClicked(
			object sender, 
			LinkLabelLinkClickedEventArgs e)
		{
			if (m_ContextMenuMultiport != null)
				m_ContextMenuMultiport.Show(this, new Point(m_LLabelMultiPort.Left+3, m_LLabelMultiPort.Bottom+2));
		}

        private void m_LLabelFcsFW_LinkClicked(
			object sender, 
			LinkLabelLinkClickedEventArgs e)
        {
            if (m_ContextMenuFcsFW != null)
                m_ContextMenuFcsFW.Show(this, new Point(m_LLabelFcsFW.Left + 3, m_LLabelFcsFW.Bottom + 2));
        }

		private void m_LLabelSimpleBeamExpander_LinkClicked(
			object sender, 
			LinkLabelLinkClickedEventArgs e)
		{
			if (m_ContextMenuSimpleBeamExpander != null)
				m_ContextMenuSimpleBeamExpander.Show(this, new Point(m_LLabelSimpleBeamExpander.Left+3, m_LLabelSimpleBeamExpander.Bottom+2));
		}

		private void m_LLabelX1Port_LinkClicked(
			object sender, 
			LinkLabelLinkClickedEventArgs e)
		{
			if (m_ContextMenuX1Port != null)
				m_ContextMenuX1Port.Show(this, new Point(m_LLabelX1Port.Left+3, m_LLabelX1Port.Bottom+2));
		}

		private void m_LLabelPolarizationFW_LinkClicked(
			object sender, 
			LinkLabelLinkClickedEventArgs e)
		{
			// The polarization filter panel floats over the main frame; the label stays disabled
			// until the panel's Close event re-enables it in modFilter_Close, so only one panel is
			// opened from this label at a time.
			ModulePolarizationFilter modFilter = new ModulePolarizationFilter(); 

			modFilter.ControlPanel.Close += new EventHandler(modFilter_Close); 

			m_LLabelPolarizationFW.Enabled = false; 

			modFilter.ControlPanel.FloatPanel(LASLife.MainFrame.Instance, true);
		}

		private void m_LLabelBeamSlider_LinkClicked(
			object sender, 
			LinkLabelLinkClickedEventArgs e)
		{
            // Same pattern for the STED beam slider panel, re-enabled in beamSlider_Close.
            ModuleSTEDBeamSlider modFilter = new ModuleSTEDBeamSlider();

			modFilter.ControlPanel.Close += new EventHandler(beamSlider_Close); 

			m_LLabelBeamSlider.Enabled = false; 

			modFilter.ControlPanel.FloatPanel(LASLife.MainFrame.Instance, true);
		}

		private void modFilter_Close(object sender, EventArgs e)
		{
			m_LLabelPolarizationFW.Enabled = true; 
		}

		private void beamSlider_Close(object sender, EventArgs e)
		{
			m_LLabelBeamSlider.Enabled = true; 
		}

		/// <summary>
		/// Brings a window forward: if it is not already the foreground window, focus and
		/// foreground are requested; if another window still reports as foreground, SetWindowPos
		/// with HWND_TOPMOST (-1) and SWP_NOSIZE | SWP_NOMOVE (0x0003) raises it to the topmost
		/// z-order without moving or resizing it.
		/// </summary>
		private void SetForeGroundWindowNoMatterWhat(IntPtr Handle)
		{
			IntPtr hCurWnd = VelmeTro.Win32.WindowsAPI.GetForegroundWindow(); 

			if (Handle != hCurWnd)
			{
				VelmeTro.Win32.WindowsAPI.SetFocus(Handle);
				VelmeTro.Win32.WindowsAPI.SetForegroundWindow(Handle);

				hCurWnd = VelmeTro.Win32.WindowsAPI.GetForegroundWindow(); 

				if (Handle != hCurWnd)
				{
					IntPtr nHwnd = new IntPtr(-1);

					VelmeTro.Win32.WindowsAPI.SetWindowPos(Handle, nHwnd, 0, 0, 0, 0, (uint)0x0003);
				}
			}
		}

		// -----------------------------------------------------------------------
		private void m_LLabelAOBS_LinkClicked(
			object sender, 
			LinkLabelLinkClickedEventArgs e)
		{
			// Keeps at most one AOBS panel: the first click creates and floats it, later clicks
			// while it is open bring its window to the front instead. Exceptions are only written
			// to the debug tracer.
			try
			{
				if (moduleAOBS == null)
				{
					moduleAOBS = new ModuleAOBS(); 

					moduleAOBS.Close +=new EventHandler(aobs_Close);

					moduleAOBS.FloatPanel(LASLife.MainFrame.Instance, false); 
				}
				else
				{
					SetForeGroundWindowNoMatterWhat(moduleAOBS.Handle); 
				}
			}
			catch (Exception exc)
			{
				DebugTracer t = new DebugTracer(); 
				t.Write(exc); 
				t.Trace(); 
			}
		}

		/// <summary>
		/// Disposes the panel and clears the field so the next AOBS click builds a fresh instance.
		/// </summary>
		private void aobs_Close(object sender, EventArgs e)
		{
			try
			{
				moduleAOBS.Dispose(); 
				moduleAOBS = null; 
			}
			catch (Exception exc)
			{
				DebugTracer t = new DebugTracer(); 
				t.Write(exc); 
				t.Trace(); 
			}
		}

		/// <summary>
		/// A LUT change in any unit republishes the whole LUT set, not just that unit's LUT.
		/// </summary>
		private void OnLUTChanged(object sender, EventArgs e)
		{
			UpdateLUTSet(); 
		}

		/// <summary>
		/// Collects the non-empty dye keys of all detection units, in ListOfDetectionUnits order,
		/// and publishes them as the dye display list; units without a dye are left out.
		/// </summary>
		private void OnDyeChanged(object sender, EventArgs e)
		{
			ArrayList v = new ArrayList();
			foreach (ModuleDetectionUnit detUnit in ListOfDetectionUnits)
			{
				if (detUnit.DyeKey.Length > 0)
					v.Add(detUnit.DyeKey);
			}

			SetDyeDisplayList(v);
		}

		private void DetUnit_OnActiveStateChanged(object sender, EventArgs e)
		{
			ModuleDetectionUnit	detUnit		= (ModuleDetectionUnit)sender;

			if (detUnit == null)
				return;

			ServerStateNode_Detector detectorNode = detUnit.DetectorNode;
		}

		/// <summary>
		/// Acts only when the unit's detector reports overload: formats the overload message with
		/// the detector's channel name, sends it as a PMT error item through the remote-care agent
		/// and shows it in a wait form with an OK button. InitDetectionUnits attaches this handler
		/// to HPD detectors only.
		/// </summary>
		private void DetUnit_OverLoadStateChanged(object sender, EventArgs e)
		{
			ModuleDetectionUnit	detUnit		= (ModuleDetectionUnit)sender;
			if ((detUnit != null) && 
				(detUnit.DetectorNode != null) && 
				(detUnit.DetectorNode.IsOverloaded.Value))
			{
				string sMsg = string.Format(ResObj.Instance.GetString("ID_FormDetectionUnit_HPDOverloadMessage"), detUnit.DetectorNode.ChannelName.Value);
				AlrinorRemoteCare.CRemoteCare.Instance.Agent.SendDataItemtoRemoteCare(ERemoteCareDataItemID.ePMTErrorMessage, sMsg);
				FormWaitwithOK frm = new FormWaitwithOK();
				frm.Show(sMsg);
			}
		}

		/// <summary>
		/// Opens the spectrometer as a modal dialog centered on screen. The enter command is posted
		/// before ShowDialog and the exit command after the dialog is disposed, so the analyser
		/// state is bracketed around the whole time the dialog is open.
		/// </summary>
		private void m_LLabelSpectrometer_LinkClicked(
			object sender, 
			LinkLabelLinkClickedEventArgs e)
		{
			ModuleSpectrometer modSpec = new ModuleSpectrometer();

			modSpec.Closed +=new EventHandler(module_Close); 
			modSpec.Shadow = false;
			modSpec.ShowInTaskbar = false;
			modSpec.StartPosition = FormStartPosition.CenterScreen;

			// use Command to reset->do->undo
			Command_EnterEMSpectrumAnalyser cmdEnterEMSpectrumAnalyser = new Command_EnterEMSpectrumAnalyser(); 
			cmdEnterEMSpectrumAnalyser.PostDo(); 

			modSpec.ShowDialog();
			modSpec.Dispose();

			Command_ExitEMSpectrumAnalyser cmdExitEMSpectrumAnalyser = new Command_ExitEMSpectrumAnalyser(); 
			cmdExitEMSpectrumAnalyser.PostDo(); 
		}

		/// <summary>
		/// Enabled only when the EM spectrum analyser is available, the scan is idle, and the ATL
		/// mode is off or FRET; hidden altogether in MP-dedicated mode.
		/// </summary>
		private void UpdateLinkLabelSpectrometer()
		{
			bool bEnable = (bool)ServerStateNode_Root.Instance.Confocal.SpectrumAnalyser.CanDoEMSpectrumAnalyser.Get();
			EScanState scanState = (EScanState)ServerStateNode_Root.Instance.Acquire.ScanState.Get();

			EATLUIMode ATLMode = (EATLUIMode)ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get();

			bEnable &= ((scanState == EScanState.eScanIdle)) ? true : false; 
			bEnable &= ((ATLMode == EATLUIMode.eATLUIModeOff || ATLMode == EATLUIMode.eFRET)) ? true : false; 

			m_LLabelSpectrometer.Enabled = bEnable; 

            m_LLabelSpectrometer.Visible = !GUISubjectNode.Instance.MPDedicated.Value;  
		}

		/// <summary>
		/// On dialog close the label's enabled state follows analyser availability alone, without
		/// the scan and ATL conditions, and the main window frames are enabled again.
		/// </summary>
		private void module_Close(object sender, EventArgs e)
		{
			m_LLabelSpectrometer.Enabled = (bool)ServerStateNode_Root.Instance.Confocal.SpectrumAnalyser.CanDoEMSpectrumAnalyser.Get(); 
			
			LASLife.GUI.GUIManager.Instance().DisableFrames(LASLife.GUI.GUIDisableMode.eMainWindow, false); 
		}

		private void m_LLabelBeamFW_LinkClicked(
								object sender,
								LinkLabelLinkClickedEventArgs e)
		{
			if (m_ContextMenu != null)
				m_ContextMenu.Show(this, new Point(m_LLabelBeamFW.Left+3, m_LLabelBeamFW.Bottom+2));
		}


		/// <summary>
		/// Handles a click in the objective menu. The More entry switches the GUI to the floating
		/// objective configuration and rechecks the item matching CurrSelObjectiveID. A slot entry
		/// is turned to only when it differs from the active slot and bDoit ends up true: a turret
		/// that needs manual turning only shows a prompt, a motorized one asks for confirmation
		/// when ReasonableTurnCheck reports an immersion change, and a turret marked manual skips
		/// that check. Any exception is shown as an alert box.
		/// </summary>
		private void OnChangedObjective(object sender, EventArgs e)
		{
			MenuCommand	mnuCommand	= (MenuCommand)sender;
			if (mnuCommand.Tag != null)
			{
				try
				{
					bool	bDoit	= false;
					string nm		= mnuCommand.Text;
					if (nm == MORE)
					{
						GUISubjectNode.Instance.ConfigID.Set("Objective-Floating");

						int id = (int)GUISubjectNode.Instance.CurrSelObjectiveID.Get(); 

						foreach (MenuCommand m in m_ContextMenuObjective.MenuCommands)
						{
							m.Checked = ((int)m.Tag == id) ? true : false;
						}

						m_Observer.Update(); 
					}
					else
					{
						// The Tag holds the menu row index, which is also the turret slot number.
						uint nSlot		= (uint)(int)mnuCommand.Tag;
						uint nActiveSlot	= (uint)ServerStateNode_Root.Instance.Microscope.SlotPosition.Get();
						bool	bDoTurnManual	= (bool)ServerStateNode_Root.Instance.Microscope.DoTurnManual.Get();
						if (bDoTurnManual)
						{
							RALVONOMessageBox.Show("Please turn turret manually to selected objective.");
						}
						else
						{
							bool  bManual = (bool)ServerStateNode_Root.Instance.Microscope.IsManual.Get();
							if (bManual == false)
							{
								string	psReason	= "";
								// ReasonableTurnCheck fills psReason only when it returns false.
								bool bReasonable = ReasonableTurnCheck(nSlot, nActiveSlot, ref psReason); 
								if (bReasonable == false)
								{
									DialogResult res = RALVONOMessageBox.Show(psReason + "\n\nDo you want to turn turret automatically ?", "Objectives", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
									if (res == DialogResult.Yes)
									{
										bDoit = true; 
									}
									else
									{
										// Declining puts the check mark back on the active slot.
										bDoit = false;
										foreach (MenuCommand m in m_ContextMenuObjective.MenuCommands)
										{
											m.Checked = ((int)m.Tag == (int)nActiveSlot) ? true : false;
										}
									}
								}
								else
								{
									bDoit = true; 
								}
							}
							else
							{
								bDoit = true;
							}
						}

						// Nothing is written when the clicked slot is already active, even after a
						// confirmed prompt.
						if (nActiveSlot != nSlot)
						{
							if (bDoit)
							{
								ServerStateNode_Root.Instance.Microscope.SlotPosition.Set(nSlot);

								foreach (MenuCommand m in m_ContextMenuObjective.MenuCommands)
								{
									m.Checked = ((int)m.Tag == (int)nSlot) ? true : false;
								}

								SetObjectiveText();

								GUISubjectNode.Instance.CurrSelObjectiveID.Set((int)mnuCommand.Tag); 

								m_Observer.Update(); 
							}
						}
					}

					// Keeps the GUI's selected objective equal to the turret position on every
					// path, including a declined or manual turn.
					if (GUISubjectNode.Instance.CurrSelObjectiveID.Value != (long)ServerStateNode_Root.Instance.Microscope.SlotPosition.Value)
						GUISubjectNode.Instance.CurrSelObjectiveID.Value = (int)ServerStateNode_Root.Instance.Microscope.SlotPosition.Value;
				}
				catch (System.Exception ex)
				{
					RALVONOMessageBox.IsAlertBox = true;
					RALVONOMessageBox.Show(ex.Message);
				}
			}
		}

		/// <summary>
		/// The menu check moves to the clicked item first, and the server node is written only when
		/// the position differs from the active one and lies within min..max inclusive. Example:
		/// with range 0..2 and active 1, clicking 2 sends it, while clicking a fourth name with Tag
		/// 3 checks it but sends nothing.
		/// </summary>
		private void OnMultiportChanged(object sender, EventArgs e)
		{
			MenuCommand	mnuCommand	= (MenuCommand)sender;
			try
			{
				if (mnuCommand.Tag != null)
				{
					int pos		= (int)mnuCommand.Tag;
					bool  bCanDo = (bool)ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoMultiFunctionPort.Get();
					if (bCanDo)
					{
						int activePos = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.CurrentMultiFunctionPortPos.Get();
						foreach (MenuCommand m in m_ContextMenuMultiport.MenuCommands)
						{
							m.Checked = ((int)pos == (int)m.Tag) ? true : false;
						}

						int maxPos =(int)ServerStateNode_Root.Instance.Confocal.HWParameter.MultiFunctionPortMaxPos.Get();
						int minPos =(int)ServerStateNode_Root.Instance.Confocal.HWParameter.MultiFunctionPortMinPos.Get();

						if(activePos != pos && maxPos >= pos && minPos <= pos)
						{
							ServerStateNode_Root.Instance.Confocal.HWParameter.CurrentMultiFunctionPortPos.Set(pos);
                        
							m_Observer.Update();
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				RALVONOMessageBox.IsAlertBox = true;
				RALVONOMessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Same rule as OnMultiportChanged, but it requires both CanDo and CanDoTurn and also
		/// rewrites the label's second line with the checked item's name.
		/// </summary>
		private void OnSimpleBeamExpanderChanged(object sender, EventArgs e)
		{
			MenuCommand	mnuCommand	= (MenuCommand)sender;
			try
			{
				if (mnuCommand.Tag != null)
				{
					int pos = (int)mnuCommand.Tag;
					bool  bCanDo = (bool)ServerStateNode_Root.Instance.Confocal.HWParameter.SimpleBeamExpander.CanDo.Get() && (bool)ServerStateNode_Root.Instance.Confocal.HWParameter.SimpleBeamExpander.CanDoTurn.Get();
					if (bCanDo)
					{
						int activePos = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.SimpleBeamExpander.CurrentSlotPosition.Get();
						foreach (MenuCommand m in m_ContextMenuSimpleBeamExpander.MenuCommands)
						{
							m.Checked = ((int)pos == (int)m.Tag) ? true : false;
							if (m.Checked)
							{
								m_LLabelSimpleBeamExpander.Text = ResObj.Instance.GetString("ID_ModuleSetupBeampath_SimpleBeamExpander") + "\r\n" + m.Text;
							}
						}

						int maxPos =(int)ServerStateNode_Root.Instance.Confocal.HWParameter.SimpleBeamExpander.SlotIndexMax.Get();
						int minPos =(int)ServerStateNode_Root.Instance.Confocal.HWParameter.SimpleBeamExpander.SlotIndexMin.Get();

						if(activePos != pos && maxPos >= pos && minPos <= pos)
						{
							ServerStateNode_Root.Instance.Confocal.HWParameter.SimpleBeamExpander.CurrentSlotPosition.Set(pos);
                        
							m_Observer.Update();
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				RALVONOMessageBox.IsAlertBox = true;
				RALVONOMessageBox.Show(ex.Message);
			}
		}

        /// <summary>
        /// Same check-then-write rule for the FcsFW wheel, gated on its CanDo.
        /// </summary>
        private void OnFcsFwChanged(object sender, EventArgs e)
        {
            MenuCommand mnuCommand = (MenuCommand)sender;
            try
            {
                if (mnuCommand.Tag != null)
                {
                    int pos = (int)mnuCommand.Tag;
                    bool bCanDo = (bool)ServerStateNode_Root.Instance.Confocal.HWParameter.FcsFW.CanDo.Get();
                    if (bCanDo)
                    {
                        int activePos = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.FcsFW.CurrentSlotPosition.Get();
                        foreach (MenuCommand m in m_ContextMenuFcsFW.MenuCommands)
                        {
                            m.Checked = ((int)pos == (int)m.Tag) ? true : false;
                        }

                        int maxPos = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.FcsFW.SlotIndexMax.Get();
                        int minPos = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.FcsFW.SlotIndexMin.Get();

                        if (activePos != pos && maxPos >= pos && minPos <= pos)
                        {
                            ServerStateNode_Root.Instance.Confocal.HWParameter.FcsFW.CurrentSlotPosition.Set(pos);
                            m_Observer.Update();
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                RALVONOMessageBox.IsAlertBox = true;
                RALVONOMessageBox.Show(ex.Message);
            }
        }

		/// <summary>
		/// Same check-then-write rule for the X1-port wheel, with no CanDo test.
		/// </summary>
		private void OnX1PortFilterChanged(object sender, EventArgs e)
		{
			MenuCommand	mnuCommand	= (MenuCommand)sender;
			if (mnuCommand.Tag != null)
			{
				int pos		= (int)mnuCommand.Tag;

				int activePos = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.ExDetFW.CurrentSlotPosition.Get();
				foreach (MenuCommand m in m_ContextMenuX1Port.MenuCommands)
				{
					m.Checked = ((int)pos == (int)m.Tag) ? true : false;
				}

				int maxPos =(int)ServerStateNode_Root.Instance.Confocal.HWParameter.ExDetFW.SlotIndexMax.Get();
				int minPos =(int)ServerStateNode_Root.Instance.Confocal.HWParameter.ExDetFW.SlotIndexMin.Get();

				if(activePos != pos && maxPos >= pos && minPos <= pos)
				{
					ServerStateNode_Root.Instance.Confocal.HWParameter.ExDetFW.CurrentSlotPosition.Set(pos);

					m_Observer.Update();
				}
			}
		}
    
		/// <summary>
		/// Beam splitter wheel: no menu check is touched before the write; after writing,
		/// UpdateExcitationBeamsplitter re-reads the slot and moves both the check mark and the
		/// label text. An out-of-range or unchanged position changes nothing.
		/// </summary>
		private void OnChangedBeamSplitterFW(object sender, EventArgs e)
		{
			MenuCommand	mnuCommand	= (MenuCommand)sender;
			if (mnuCommand.Tag != null)
			{
				int pos		= (int)mnuCommand.Tag;

				int activePos = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.ExcitationBeamSplitterFW.CurrentSlotPosition.Get();
				int maxPos =(int)ServerStateNode_Root.Instance.Confocal.HWParameter.ExcitationBeamSplitterFW.SlotIndexMax.Get();
				int minPos =(int)ServerStateNode_Root.Instance.Confocal.HWParameter.ExcitationBeamSplitterFW.SlotIndexMin.Get();

				if(activePos != pos && maxPos >= pos && minPos <= pos)
				{
					ServerStateNode_Root.Instance.Confocal.HWParameter.ExcitationBeamSplitterFW.CurrentSlotPosition.Set(pos);

					m_Observer.Update();

					UpdateExcitationBeamsplitter();

				}
			}
		}

		/// <summary>
		/// A unit's caption link opens the signal form with automatic close; the time-gate link
		/// does the same for the gate form.
		/// </summary>
		private void DetUnit_ModuleLinkClicked(object sender, EventArgs e)
		{
			ModuleDetectionUnit	detUnit		= (ModuleDetectionUnit)sender;
			if (detUnit != null)
			{
				DisplayFormModuleDetectionUnit(detUnit, true); 
			}
		}

		/// <summary>
		/// Shows the signal form for one detection unit, placed 10 px right of the
		/// spectrophotometer's left edge and 10 px below the advanced panel's top, converted to
		/// screen coordinates. bAutomaticClose only takes effect when a new form must be created.
		/// The form is re-pointed at the unit's detector on every call and floated only if it is
		/// not already floating.
		/// </summary>
		private void DisplayFormModuleDetectionUnit(ModuleDetectionUnit detUnit, bool bAutomaticClose)
		{
			if (m_DetUnitSignal == null || m_DetUnitSignal.IsDisposed)
				m_DetUnitSignal = new Forms.FormDetectionUnitSignal(bAutomaticClose);

			Point StartPoint = new Point(m_ModuleSpectrophotometer.Left + 10, m_AdvancedPanel.Top + 10);
			StartPoint = this.PointToScreen(StartPoint);

			m_DetUnitSignal.Text = "Signal: " + detUnit.Text;
			m_DetUnitSignal.RegisterObserver(detUnit.DetectorNode);
			m_DetUnitSignal.Refresh();

			if (!m_DetUnitSignal.FloatingState)
			{
				m_DetUnitSignal.FloatPanel(LASLife.MainFrame.Instance, false, StartPoint);
				m_DetUnitSignal.SetNewFloatingPosition(StartPoint);
			}
		}

		private void DetUnit_TimeGateLinkClicked(object sender, EventArgs e)
		{
			ModuleDetectionUnit	detUnit		= (ModuleDetectionUnit)sender;
			if (detUnit != null)
			{
				DisplayFormModuleDetectionUnitTimeGate(detUnit, true);
			}
		}

		/// <summary>
		/// Same as DisplayFormModuleDetectionUnit, for the time-gate form.
		/// </summary>
		private void DisplayFormModuleDetectionUnitTimeGate(ModuleDetectionUnit detUnit, bool bAutomaticClose)
		{
			if (m_DetUnitTimeGate == null || m_DetUnitTimeGate.IsDisposed)
				m_DetUnitTimeGate = new Forms.FormDetectionUnitTimeGate(bAutomaticClose);

			Point StartPoint = new Point(m_ModuleSpectrophotometer.Left + 10, m_AdvancedPanel.Top + 10);
			StartPoint = this.PointToScreen(StartPoint);

			m_DetUnitTimeGate.Text = "Gate Settings: " + detUnit.Text;
			m_DetUnitTimeGate.RegisterObserver(detUnit.DetectorNode);
			m_DetUnitTimeGate.Refresh();

			if (!m_DetUnitTimeGate.FloatingState)
			{
				m_DetUnitTimeGate.FloatPanel(LASLife.MainFrame.Instance, false, StartPoint);
				m_DetUnitTimeGate.SetNewFloatingPosition(StartPoint);
			}
		}

		/// <summary>
		/// Creates the specimen label, the focus-stabilizer status display and the three
		/// settings-validation controls. It is called from CreateControls after the modules and
		/// link labels exist, and it ends by calling UpdateSettingsValidationButton because that
		/// method dereferences the validation controls created here.
		/// </summary>
		private void InitializeComponent()
		{
			this.lmsLabel21 = new VelmeTro.GUI.LMSLabel();
			this.lmsTrackBar11 = new VelmeTro.GUI.RALVONOTrackBar();
			this.LabelSpecimen = new VelmeTro.GUI.LMSLabel();
			((System.ComponentModel.ISupportInitialize)(this.lmsTrackBar11)).BeginInit();
			this.SuspendLayout();
			// 
			// lmsLabel21
			// 
			this.lmsLabel21.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabel21.LMSContextMenu = null;
			this.lmsLabel21.Location = new System.Drawing.Point(0, 0);
			this.lmsLabel21.Name = "lmsLabel21";
			this.lmsLabel21.TabIndex = 0;
			// 
			// lmsTrackBar11
			// 
			this.lmsTrackBar11.AutoSize = false;
			this.lmsTrackBar11.FillColor = System.Drawing.Color.Empty;
			this.lmsTrackBar11.GradientFillColor_1 = System.Drawing.Color.Empty;
			this.lmsTrackBar11.GradientFillColor_2 = System.Drawing.Color.Empty;
			this.lmsTrackBar11.IsSizeable = false;
			this.lmsTrackBar11.LMSContextMenu = null;
			this.lmsTrackBar11.Location = new System.Drawing.Point(0, 0);
			this.lmsTrackBar11.Name = "lmsTrackBar11";
			this.lmsTrackBar11.TabIndex = 0;
			// 
			// LabelSpecimen
			// 
			this.LabelSpecimen.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
			this.LabelSpecimen.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
			this.LabelSpecimen.Font = new System.Drawing.Font("UniversCond", 8F);
			this.LabelSpecimen.LMSContextMenu = null;
			this.LabelSpecimen.Location = new System.Drawing.Point(40, 480);
			this.LabelSpecimen.Name = "lmsLabel1";
			this.LabelSpecimen.Size = new System.Drawing.Size(125, 24);
			this.LabelSpecimen.TabIndex = 11;
			this.LabelSpecimen.Text = "Specimen";
			this.LabelSpecimen.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// Focus Stabilizer
			// 
			this.m_ModuleAdaptiveFocusControlStatusDisplay = new LASAF.Modules.ModuleFocusStabilizerStatusDisplay(2);
			this.m_ModuleAdaptiveFocusControlStatusDisplay.Size = new Size(140, 50);
			this.m_ModuleAdaptiveFocusControlStatusDisplay.BackColor = Color.Transparent;
			this.m_ModuleAdaptiveFocusControlStatusDisplay.Visible = this.m_bIsFocusStabilizerSupported;
			this.m_ModuleAdaptiveFocusControlStatusDisplay.CaptionText = "Adaptive Focus Control";
			this.m_ModuleAdaptiveFocusControlStatusDisplay.SetStatusTooltip("Adaptive Focus Control");
			this.m_ModuleAdaptiveFocusControlStatusDisplay.Location = new Point(1,480);

			this.Controls.Add(this.m_ModuleAdaptiveFocusControlStatusDisplay);

			// 
			// m_PictureBoxSettingsValidation 
			// 
			ToolTip tip1 = new ToolTip();
			this.m_PictureBoxSettingsValidation = new LMSRectangle(); 
			this.m_PictureBoxSettingsValidation.Name = "m_PictureBoxSequencerMode";
			this.m_PictureBoxSettingsValidation.Cursor = Cursors.Default;
			this.m_PictureBoxSettingsValidation.Size = new System.Drawing.Size(21, 20); 
			this.m_PictureBoxSettingsValidation.Click+=new EventHandler(m_SettingsValidationButton_Click); 
			tip1.SetToolTip(this.m_PictureBoxSettingsValidation, ResObj.Instance.GetString("ID_ToolTip_ClickToGetSTEDInfo"));
			tip1.Active = true;
			this.Controls.Add(m_PictureBoxSettingsValidation);

			// 
			// m_TwinTriangleSettingsValidation
			// 
			ToolTip tip2 = new ToolTip();
			this.m_TwinTriangleSettingsValidation = new LMSTwinTriangle(Color.Green, Color.Green); 
			this.m_TwinTriangleSettingsValidation.Name = "m_TwinTriangleSettingsValidation";
			this.m_TwinTriangleSettingsValidation.Cursor = Cursors.Default;
			this.m_TwinTriangleSettingsValidation.Size = new System.Drawing.Size(24, 23); 
			this.m_TwinTriangleSettingsValidation.Click+=new EventHandler(m_SettingsValidationButton_Click); 
			tip2.SetToolTip(this.m_TwinTriangleSettingsValidation, ResObj.Instance.GetString("ID_ToolTip_ClickToGetSTEDInfo"));
			tip2.Active = true;
			this.Controls.Add(this.m_TwinTriangleSettingsValidation);

			// 
			// m_LabelSettingsValidation
			// 

			this.m_LabelSettingsValidation = new LMSLabel(); 
			this.m_LabelSettingsValidation.Name="m_LabelSettingsValidation"; 
			this.m_LabelSettingsValidation.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left);
			this.m_LabelSettingsValidation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_LabelSettingsValidation.AutoSize = true;
			this.m_LabelSettingsValidation.Visible = (bool)ServerStateNode_Root.Instance.Confocal.STEDDefinition.IsSTEDActive.Get();
			this.m_LabelSettingsValidation.Text = ResObj.Instance.GetString("ID_ModuleSetupSTEDSetting");
			this.Controls.Add(this.m_LabelSettingsValidation); 
			UpdateSettingsValidationButton(); 


			// 
			// ModuleBeamPathSettings
			// 
			this.Controls.Add(this.LabelSpecimen);
			this.Name = "ModuleBeamPathSettings";
			this.Size = new System.Drawing.Size(896, 652);
			((System.ComponentModel.ISupportInitialize)(this.lmsTrackBar11)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion Construct / Dispose

		// -----------------------------------------------------------------------
		#region Drawings

		// -----------------------------------------------------------------------
		protected override void OnPaint(PaintEventArgs e)
		{
			// Paints the beam path behind the children. In white-laser mode only gray links from
			// each active laser line are drawn; otherwise, outside MP-dedicated mode, AOTF and
			// filter-wheel slider links are drawn and ptColor/ptGray end at the rightmost lit and
			// rightmost drawn slider. The gray path then starts at ptGray, with an orange path and
			// arrows on top when any slider's laser is on.
			base.OnPaint(e);
			Graphics g = e.Graphics; 

			bool bActiveAotfPath = false;
			int nMiddle = 0;
            Point ptColor = new Point(0, 0);
            Point ptGray = new Point(0, 0);

			// Draw SuperSpecBand Ranges for MPDedicated Devices 
			DrawMPDedicatedRanges(g); 

			// draw lines
            if ((bool)GUISubjectNode.Instance.IsWhiteLaserActive.Get())
            {
                // raise the mid gravitation between top and bottom a little bit
                nMiddle = m_ModuleWhiteLaser.Bottom + (m_ModuleSpectrophotometer.Top - m_ModuleWhiteLaser.Bottom) / 2 + 10;

                // draw WLL Lines
				DrawWLLLines(g, ref ptGray, nMiddle);  
            }
            else if(!GUISubjectNode.Instance.MPDedicated.Value)
			{
					// raise the mid gravitation between top and bottom a little bit
					nMiddle = m_ModuleAOTF.Bottom + (m_ModuleSpectrophotometer.Top - m_ModuleAOTF.Bottom) / 2 + 10;

					// nMiddle lies 10 px below the halfway point between the laser module's bottom
					// and the spectrophotometer's top (bottom 200 and top 280 give 250); ptColor
					// and ptGray start 10 px left of the AOTF module and move right only when a
					// slider lies further right.
					ptColor = new Point(m_ModuleAOTF.Left - 10, m_ModuleAOTF.Bottom + 40);
					ptGray = ptColor; 

					// draw AOTF and FW Sliders
					bActiveAotfPath = DrawAotfSliderLink(g, ref ptColor, ref ptGray, nMiddle);
					// The filter-wheel result can only turn the active flag on, never off, so a
					// lit slider in either group produces the orange path.
					bActiveAotfPath = (DrawFWSliderLink(g, ref ptColor, ref ptGray, nMiddle) == true ? true : bActiveAotfPath);

			}

            if (!GUISubjectNode.Instance.MPDedicated.Value)
            {
                // draw gray path
                DrawBeamPath(g, VelmeTro.General.LMSColor.DustyGray, 1.5f, ptGray, nMiddle);


                // draw orange line after the gray one if active to give visual feedback
                if (bActiveAotfPath)
                {
                    // The orange path is drawn after the gray one so it lies on top, with arrows
                    // marking the excitation going down and the emission entering the
                    // spectrophotometer.
                    Color col = Color.FromArgb(255, 174, 0);

                    // draw the line
                    DrawBeamPath(g, col, 2, ptColor, nMiddle);

                    // draw arrow below 
                    DrawArrowVertical(g, col, new Point(LabelSpecimen.Right + 15, m_ModuleSpectrophotometer.Top + 20), false);
					// Beginning of Arrow
                    DrawArrowHorizontal(g, col, new Point(m_ModuleSpectrophotometer.Left - 25, m_ModuleSpectrophotometer.Top + 78), false);
                }

                DrawAOBSSplitter(g);

                // The separator above the Additional Channels area moves down with
                // m_OffsetAdvanced, matching the check box placed by RelocateControls.
                if (m_CheckAdvanced.Visible)
                {
                    Pen pen = new Pen(VelmeTro.General.LMSColor.DustyGray, 1.0f);

                    g.DrawLine(pen, ClientRectangle.X + 10, m_ModuleSpectrophotometer.Bottom + 100 + m_OffsetAdvanced, ClientRectangle.Right - 10, m_ModuleSpectrophotometer.Bottom + 100 + m_OffsetAdvanced);
                }
            }
		}
        
		/// <summary>
		/// Draws a short green diagonal right of the specimen label, from 35 px past its right edge
		/// at the spectrophotometer top + 50 to 10 px inside that edge at top + 95; nothing is
		/// drawn in MP-dedicated mode.
		/// </summary>
		protected void DrawAOBSSplitter(Graphics g) 
		{
            if (!GUISubjectNode.Instance.MPDedicated.Value)
            {
                Point ptStart = new Point(LabelSpecimen.Right + 35, m_ModuleSpectrophotometer.Top + 50);
                Point ptStop = new Point(LabelSpecimen.Right - 10, m_ModuleSpectrophotometer.Top + 95);

                using (Pen pen = new Pen(Color.FromArgb(0, 128, 0), 2.0f))
                {
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.DrawLine(pen, ptStart, ptStop);
                }
            }
		}

		/// <summary>
		/// Draws a faint vertical line from just below the white-laser module to nMiddle for each
		/// laser line that is not deactivated, and moves ptGray to the rightmost such line so the
		/// horizontal gray path starts there.
		/// </summary>
		protected void DrawWLLLines(Graphics g, ref Point ptGray, int nMiddle)
		{
			// draw the link between laser module and beampath sliders 
			for (int i = 0; i < m_ModuleWhiteLaser.SuperContinuumAOTF.Count; i++)
			{
				ServerStateNode_AOTFLaserLine lineNode = m_ModuleWhiteLaser.SuperContinuumAOTF[i] as ServerStateNode_AOTFLaserLine; 

				// Do not draw deactivated lines
				if (lineNode.IsLineDeactivated.Value == false)
				{
					Point ptScreenPos = PointToClient(m_ModuleWhiteLaser.WLLLineScreenLocation(i)); 
					g.DrawLine(new Pen(Color.FromArgb(100, VelmeTro.General.LMSColor.DustyGray), 1.0f), ptScreenPos.X, m_ModuleWhiteLaser.Bottom + 2, ptScreenPos.X, nMiddle);
					ptGray = (ptScreenPos.X > ptGray.X) ? ptScreenPos : ptGray;
				}
			}
		}

		/// <summary>
		/// Draws a vertical link to nMiddle for every AOTF slider: darkened laser color at width 2
		/// when its laser is on, faint gray at width 1 when off, transparent for Offset and Gain
		/// entries. ptColor tracks the rightmost lit slider, ptGray the rightmost slider of any
		/// kind, and the result reports whether any slider was lit. An exception stops the drawing
		/// and is traced.
		/// </summary>
		protected bool DrawAotfSliderLink(Graphics g, ref Point ptColor, ref Point ptGray, int nMiddle)
		{
			bool bActiveAotfPath = false;

			try
			{
				Color col = VelmeTro.General.LMSColor.DustyGray;
				float fWidth = 1.0f;

				foreach (ModuleAOTFSlider aotfSl in m_ModuleAOTF.AOTFSlider)
				{
					Point ptScreenPos = PointToClient(aotfSl.ScreenPos); 

					if (aotfSl.LaserOn == true)
					{   
						col = VelmeTro.Drawing.Draw.getDarkColor(aotfSl.LaserColor, 20); 
						fWidth = 2.0f;
						ptColor = (ptScreenPos.X > ptColor.X) ? ptScreenPos : ptColor;
						bActiveAotfPath = true; 
					}
					else
					{
						col = Color.FromArgb(100, VelmeTro.General.LMSColor.DustyGray);
						fWidth = 1.0f;
					}

					// Offset and Gain sliders still move ptGray and still count as lit when their
					// laser flag is on; only their own line is invisible.
					if (aotfSl.WavelengthMP.CompareTo("Offset") == 0 || aotfSl.WavelengthMP.CompareTo("Gain") == 0)
					{
						col = Color.Transparent;
					}

					g.DrawLine(new Pen(col, fWidth), ptScreenPos.X, m_ModuleAOTF.Bottom + 2, ptScreenPos.X, nMiddle);
					ptGray = (ptScreenPos.X > ptGray.X) ? ptScreenPos : ptGray;
				}
			}
			catch (Exception e)
			{
				DebugSystem.Trace(e.ToString());
				Console.WriteLine("Exception :" + e.Message);
			}

			return bActiveAotfPath;
		}

		// -----------------------------------------------------------------------
		protected bool DrawFWSliderLink(Graphics g, ref Point ptColor, ref Point ptGray, int nMiddle)
		{
			// Same rules as DrawAotfSliderLink for the AOTF module's filter-wheel sliders, without
			// the Offset/Gain exception.
			bool bActiveAotfPath = false;

			try
			{
				Color col = VelmeTro.General.LMSColor.DustyGray;
				float fWidth = 1.0f;
			
				foreach (ModuleFilterWheelSlider fwSl in this.m_ModuleAOTF.FWSlider)
				{
					Point ptScreenPos = this.PointToClient(fwSl.ScreenPos); 

					if (fwSl.LaserOn == true)
					{   
						col = VelmeTro.Drawing.Draw.getDarkColor(fwSl.LaserColor, 20); 
						fWidth = 2.0f;
						ptColor = (ptScreenPos.X > ptColor.X) ? ptScreenPos : ptColor;
						bActiveAotfPath = true; 
					}
					else
					{
						col = Color.FromArgb(100, VelmeTro.General.LMSColor.DustyGray);
						fWidth = 1.0f;
					}

					g.DrawLine(new Pen(col, fWidth), ptScreenPos.X, this.m_ModuleAOTF.Bottom + 2, ptScreenPos.X, nMiddle);
					ptGray = (ptScreenPos.X > ptGray.X) ? ptScreenPos : ptGray;
				}
			}
			catch (Exception e)
			{
				DebugSystem.Trace(e.ToString());
				Console.WriteLine("Exception :" + e.Message);
			}

			return bActiveAotfPath;
		}
		#endregion Drawings

		// -----------------------------------------------------------------------
		#region Relocate Controls

		// -----------------------------------------------------------------------
		protected void RelocateControls()
		{
			// Places every child relative to the spectrophotometer, whose position is fixed at
			// creation. The active laser module is right-aligned with it at y 8, file handling
			// sits 10 px left of that, and ROI scan below file handling. Link labels sit at fixed
			// offsets from the spectrophotometer, with separate offsets in MP-dedicated mode; e.g.
			// a spectrophotometer at (280, 280) puts the objective label at (70, 380) and the
			// multiport label at (70, 280). Any exception is traced and the remaining placements
			// are skipped.
			try
			{
				bool bIsWhiteLaserActive = (bool)GUISubjectNode.Instance.IsWhiteLaserActive.Get();

				if (bIsWhiteLaserActive)
				{
                    m_ModuleWhiteLaser.Location = new Point(m_ModuleSpectrophotometer.Right - m_ModuleWhiteLaser.Width, 8);
                    m_ModuleIPSFileHandling.Location = new Point(m_ModuleWhiteLaser.Left - 10 - m_ModuleIPSFileHandling.Width, 8);
				}
				else
				{
					m_ModuleAOTF.Location = new Point(m_ModuleSpectrophotometer.Right - m_ModuleAOTF.Width, 8);
					m_ModuleIPSFileHandling.Location = new Point(m_ModuleAOTF.Left - 10 - m_ModuleIPSFileHandling.Width, 8);
				}

				if (!GUISubjectNode.Instance.MPDedicated.Value)
				{
					LabelSpecimen.Location = new Point(m_ModuleSpectrophotometer.Location.X - 200, 460);
				}
				else
				{
					LabelSpecimen.Location = new Point(m_ModuleSpectrophotometer.Location.X - 200, 435);
				}

                m_LLabelFcsFW.Location			= new Point(m_ModuleSpectrophotometer.Location.X-210, m_ModuleSpectrophotometer.Location.Y-50);
                m_LLabelSimpleBeamExpander.Location = new Point(m_ModuleSpectrophotometer.Location.X-210, m_ModuleSpectrophotometer.Location.Y-30);
				m_LLabelX1Port.Location			= new Point(m_ModuleSpectrophotometer.Location.X-80, m_ModuleSpectrophotometer.Location.Y+125);
				m_LLabelPolarizationFW.Location = new Point(m_ModuleSpectrophotometer.Location.X-80, m_LLabelX1Port.Bottom+3);
				m_LLabelBeamSlider.Location		= new Point(m_ModuleSpectrophotometer.Location.X-80, m_LLabelPolarizationFW.Bottom+3);

				if (!GUISubjectNode.Instance.MPDedicated.Value)
				{
					m_LLabelMultiPort.Location		= new Point(m_ModuleSpectrophotometer.Location.X-210, m_ModuleSpectrophotometer.Location.Y);
				}
				else
				{
					m_LLabelMultiPort.Location		= new Point(m_ModuleSpectrophotometer.Location.X-60, m_ModuleSpectrophotometer.Location.Y+70);
				}

				if (!GUISubjectNode.Instance.MPDedicated.Value)
				{
					m_LLPanelBox.Location			= new Point(m_ModuleSpectrophotometer.Location.X-210, m_ModuleSpectrophotometer.Location.Y+25);
				}
				else
				{	
					m_LLPanelBox.Location			= new Point(m_ModuleSpectrophotometer.Location.X-170, m_ModuleSpectrophotometer.Location.Y+90);
					m_LLPanelBox.BackColor = System.Drawing.Color.Red; 
				}
				m_LLabelSpectrometer.Location	= new Point(m_ModuleSpectrophotometer.Location.X-210, m_ModuleSpectrophotometer.Location.Y+50);


				if (!GUISubjectNode.Instance.MPDedicated.Value)
				{
					m_LLabelObjective.Location	= new Point(m_ModuleSpectrophotometer.Location.X-210, m_ModuleSpectrophotometer.Location.Y+100);
				}
				else
				{
					m_LLabelObjective.Location	= new Point(m_ModuleSpectrophotometer.Location.X-176, m_ModuleSpectrophotometer.Location.Y+26);
				}

				// Showing the focus display below the specimen label pushes the Additional
				// Channels area down by at least 30 px.
				if (m_bIsFocusStabilizerSupported == true)
				{
					if (m_ModuleAdaptiveFocusControlStatusDisplay != null)
					{
						m_ModuleAdaptiveFocusControlStatusDisplay.Visible = true;
						m_ModuleAdaptiveFocusControlStatusDisplay.Location = new Point(LabelSpecimen.Location.X-7, LabelSpecimen.Bottom+14);
						m_ModuleAdaptiveFocusControlStatusDisplay.RefreshAll();

						if (m_OffsetAdvanced < 30)
							m_OffsetAdvanced = 30;
					}
				}

				m_LLabelAOBS.Location			= new Point(m_ModuleSpectrophotometer.Location.X-70, m_ModuleSpectrophotometer.Location.Y+85);
				m_CheckAdvanced.Location		= new Point(m_MarginX, m_ModuleSpectrophotometer.Bottom+75 + m_OffsetAdvanced);
				m_LLabelBeamFW.Location			= new Point(m_ModuleSpectrophotometer.Location.X-90, m_ModuleSpectrophotometer.Location.Y+105);
				// The right edge matches the spectrophotometer's: with Right at 860 and a panel
				// width of 450 the panel starts at x 410.
				m_AdvancedPanel.Location		= new Point(m_ModuleSpectrophotometer.Right-m_AdvancedPanelWidth, m_ModuleSpectrophotometer.Bottom+110 + m_OffsetAdvanced);

				m_ModuleROIScan.Location		= new Point(m_ModuleIPSFileHandling.Left, m_ModuleIPSFileHandling.Bottom + 5);

				// relocate things
				this.m_PictureBoxSettingsValidation.Location = new Point(m_ModuleSpectrophotometer.Location.X-200, m_ModuleAdaptiveFocusControlStatusDisplay.Visible ? this.m_ModuleAdaptiveFocusControlStatusDisplay.Bottom + 8 : 510); 
				// Validation markers sit 8 px below the focus display when it is visible,
				// otherwise at fixed y positions; the twin triangle is offset by 2 px to line up
				// with the rectangle.
				this.m_TwinTriangleSettingsValidation.Location = new Point(m_ModuleSpectrophotometer.Location.X-202, m_ModuleAdaptiveFocusControlStatusDisplay.Visible ? this.m_ModuleAdaptiveFocusControlStatusDisplay.Bottom + 8 : 508); 
				this.m_LabelSettingsValidation.Location = new Point(m_ModuleSpectrophotometer.Location.X-160, m_ModuleAdaptiveFocusControlStatusDisplay.Visible ? this.m_ModuleAdaptiveFocusControlStatusDisplay.Bottom + 8 : 510); 
			}
			catch (Exception e)
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write(e);
				tracer.Trace();
			}
		}

		/// <summary>
		/// Every resize relays out the children.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			RelocateControls();
		}

		#endregion Relocate Controls

		// -----------------------------------------------------------------------
		#region Fill-up module

		// -----------------------------------------------------------------------
		protected void InitModule()
		{
			// Must run before CreateControls: it registers with the GUI manager when requested and
			// creates the detection-unit list that InitDetectionUnits fills.
			this.Name = "ModuleBeamPathSettings";

			if (this.m_bRegisterAtGUIManager)
				GUI.GUIManager.Instance().RegisterGUIElement(this);

			ListOfDetectionUnits = new ArrayList();
		}

		// -----------------------------------------------------------------------
		protected void CreateControls()
		{
			// Builds the panel only when the system can do confocal; otherwise the control stays
			// empty. Order matters: the spectrophotometer must exist before the panels and forms
			// positioned from its bounds, CreateAOBSLabel before CreateSpectrometerLabel (which
			// sets the AOBS label's state and creates the objective menu), and the labels and
			// menus before InitializeComponent and the Init… calls that fill them.
			if((bool)ServerStateNode_Root.Instance.Confocal.CanDoConfocal.Get())
			{
				CreateAOTFModule();
				CreateSpectroModule();
				CreateFileHandlingModule();
				CreateObjectiveLabel();
				CreatePanelBoxLabel();
				CreateMultiportLabel();
				CreateFcsFWLabel();
				CreateSimpleBeamExpanderLabel(); 
				CreateX1PortLabel();
				CreateLabelPolarizationFW();
				CreateLabelBeamSlider();
				CreateAOBSLabel();
				CreateSpectrometerLabel();
				CreateBeamSplitterControls();
				CreateAdvancedLabel();
				CreateAdvancedPanel();
				CreateRLDPanel();
				CreateTLDPanel();
				CreateModuleROIScan();
				CreatePanelDetectionUnitSignal();
				CreatePanelDetectionUnitTimeGate(); 

                CreateModuleWhiteLaser();
                
				InitializeComponent();

				this.m_LLabelObjective.Location	= new Point(LabelSpecimen.Top-50, LabelSpecimen.Left -20);
				this.m_LLabelAOBS.Location		= new Point(LabelSpecimen.Top-50, LabelSpecimen.Right + 5);
				this.m_LLabelBeamFW.Location	= new Point(LabelSpecimen.Top-50, LabelSpecimen.Right + 5);
				this.m_CheckAdvanced.Location	= new Point(LabelSpecimen.Top-50, LabelSpecimen.Right + 5);



				// Menus and label states are filled once from the current server values; later
				// changes arrive through OnUpdateObserver.
				InitROIScanControls();
				InitDetectionUnits();
				InitObjectiveMenu();
				InitExcitationBeamsplitter();
				InitMultiportMenu(); 
                InitFcsFWMenu();
				InitSimpleBeamExpanderMenu(); 
				InitX1PortMenu();
				UpdateLinkLabelSpectrometer(); 
				UpdateLEDAutofocus(); 

				SetObjectiveText();
			}
		}


		// -----------------------------------------------------------------------
		protected void CreateAOTFModule()
		{
			// Placed at (240, 24) and hidden while the white laser is active; its size changes
			// relay out and repaint this control.
			m_ModuleAOTF = new ModuleAOTF(); 
            m_ModuleAOTF.Visible = !(bool)GUISubjectNode.Instance.IsWhiteLaserActive.Get();
			m_ModuleAOTF.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			m_ModuleAOTF.Location = new Point(240, 24);
			m_ModuleAOTF.SizeChanged += new EventHandler(OnModuleAOTFSizeChanged); 
			this.Controls.Add(m_ModuleAOTF);
		}

        protected void CreateModuleWhiteLaser()
        {
            // The white-laser module exists only when LaserNodeHelper.WhiteLightCheck passes;
            // otherwise the field stays null and OnUpdateObserver skips the module switch.
            try
            {
                if (LaserNodeHelper.WhiteLightCheck())
                {
                    m_ModuleWhiteLaser = new ModuleWhiteLaser();
                    m_ModuleWhiteLaser.Visible = (bool)GUISubjectNode.Instance.IsWhiteLaserActive.Get();
                    m_ModuleWhiteLaser.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
                    m_ModuleWhiteLaser.Location = new Point(240, 24);
                    this.Controls.Add(m_ModuleWhiteLaser);
                }
            }
            catch (System.Exception ex)
            {
                DebugTracer tracer = new DebugTracer();
                tracer.Write(ex);
                tracer.Trace();
            }
        }

		// -----------------------------------------------------------------------
		protected void CreateSpectroModule()
		{
			m_ModuleSpectrophotometer = new ModuleSpectrophotometer();
			m_ModuleSpectrophotometer.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			// The spectrophotometer anchors the whole layout; MP-dedicated mode places it 100 px
			// lower, at y 380 instead of 280.
			m_ModuleSpectrophotometer.Location = new Point(280, (GUISubjectNode.Instance.MPDedicated.Value ? 380 : 280)); 
			m_ModuleSpectrophotometer.Size = new Size(580, 185); 
		    this.Controls.Add(m_ModuleSpectrophotometer);
		}

		// -----------------------------------------------------------------------
		protected void CreateFileHandlingModule()
		{
			m_ModuleIPSFileHandling = new ModuleIPSFileHandling();
			m_ModuleIPSFileHandling.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			m_ModuleIPSFileHandling.Width = 185;
			this.Controls.Add(m_ModuleIPSFileHandling);
		}

		// -----------------------------------------------------------------------
		protected void CreateModuleROIScan()
		{
			m_ModuleROIScan = new ModuleROIScan();
			m_ModuleROIScan.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			m_ModuleROIScan.Width = 185;
			this.Controls.Add(m_ModuleROIScan);
		}

		protected void CreatePanelBoxLabel()
		{
			// The control panel link is visible only while the panel box is available; its click
			// switches the GUI configuration instead of opening a menu.
			EATLUIMode ATLMode = (EATLUIMode)(int)ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get(); 
			
			m_LLPanelBox = new LMSLinkLabel();
			m_LLPanelBox.Name = "m_LLPanelBox";
			m_LLPanelBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			m_LLPanelBox.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LLPanelBox.AutoSize = true;
			m_LLPanelBox.Text = ResObj.Instance.GetString("ID_ModuleBeampathSettings_ControlPanel");
			m_LLPanelBox.LinkClicked += new LinkLabelLinkClickedEventHandler(m_LLPanelBox_LinkClicked);

            m_LLPanelBox.Visible = ServerStateNode_Root.Instance.Confocal.PanelBox.CanDoPanelBox.Value;
            enablerLLPanelBox = new ScanDependentEnabler(m_LLPanelBox);

			this.Controls.Add(m_LLPanelBox);
		}

		protected void CreateObjectiveLabel()
		{
			m_LLabelObjective = new LMSLinkLabel();
			m_LLabelObjective.Name = "m_LLabelObjective";
			m_LLabelObjective.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			m_LLabelObjective.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LLabelObjective.AutoSize = true;
			m_LLabelObjective.Text = "Objective";
			m_LLabelObjective.LinkClicked += new LinkLabelLinkClickedEventHandler(m_LLabelObjective_LinkClicked);

            enablerLLabelObjective = new ScanDependentEnabler(m_LLabelObjective);

			this.Controls.Add(m_LLabelObjective);
		}

		private void CreateMultiportLabel()
		{
			m_ContextMenuMultiport = new RALVONOContextMenu();

			m_LLabelMultiPort = new LMSLinkLabel();
			m_LLabelMultiPort.Name = "m_LLabelMultiPort";
			m_LLabelMultiPort.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			m_LLabelMultiPort.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LLabelMultiPort.AutoSize = true;
			m_LLabelMultiPort.Text = ResObj.Instance.GetString("ID_ModuleSetupBeampath_MultiPort");
			m_LLabelMultiPort.LinkClicked += new LinkLabelLinkClickedEventHandler(m_LLabelMultiPort_LinkClicked);

			// Enabled and visible follow multiport availability; InitMultiportMenu later also
			// hides it in MP-dedicated mode.
			enablerLLabelMultiPort = new ScanDependentEnabler(m_LLabelMultiPort);

			m_LLabelMultiPort.Enabled = m_LLabelMultiPort.Visible = 
				(bool)ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoMultiFunctionPort.Get();			

			this.Controls.Add(m_LLabelMultiPort);
		}

		private void CreateFcsFWLabel()
		{
            // Pulsed interleaved excitation mode counts toward showing the label even when the
            // wheel reports it cannot be driven.
            EATLUIMode ATLMode = (EATLUIMode)ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Value;
            bool isPulsedICSmeasurement = (ATLMode == EATLUIMode.eFcsPulsedInterleavedExcitation);

			m_ContextMenuFcsFW = new RALVONOContextMenu();

			m_LLabelFcsFW = new LMSLinkLabel();
            m_LLabelFcsFW.Name = "m_LLabelFcsFW";
            m_LLabelFcsFW.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			m_LLabelFcsFW.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LLabelFcsFW.AutoSize = true;
            m_LLabelFcsFW.Text = ResObj.Instance.GetString("ID_ModuleSetupBeampath_FcsFW");
            m_LLabelFcsFW.LinkClicked += new LinkLabelLinkClickedEventHandler(m_LLabelFcsFW_LinkClicked);

			enablerLLabelFcsFW = new ScanDependentEnabler(m_LLabelFcsFW);

			// At creation the label shows when the wheel is available or the mode is pulsed
			// interleaved excitation, and the GUI's EnableFcsFW flag is set; InitFcsFWMenu, run
			// later in CreateControls, recomputes it as wheel available and (flag set or pulsed
			// mode).
			m_LLabelFcsFW.Enabled = m_LLabelFcsFW.Visible = 
                (((bool)ServerStateNode_Root.Instance.Confocal.HWParameter.FcsFW.CanDo.Get() || isPulsedICSmeasurement) && (bool)GUISubjectNode.Instance.EnableFcsFW.Get());			

			this.Controls.Add(m_LLabelFcsFW);
		}

		private void CreateSimpleBeamExpanderLabel()
		{
			m_ContextMenuSimpleBeamExpander = new RALVONOContextMenu();

			m_LLabelSimpleBeamExpander = new LMSLinkLabel();
			m_LLabelSimpleBeamExpander.Name = "m_LLabelSimpleBeamExpander";
			m_LLabelSimpleBeamExpander.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			m_LLabelSimpleBeamExpander.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LLabelSimpleBeamExpander.AutoSize = true;
			m_LLabelSimpleBeamExpander.Text = ResObj.Instance.GetString("ID_ModuleSetupBeampath_SimpleBeamExpander");
			m_LLabelSimpleBeamExpander.LinkClicked += new LinkLabelLinkClickedEventHandler(m_LLabelSimpleBeamExpander_LinkClicked);

			enablerLLabelSimpleBeamExpander = new ScanDependentEnabler(m_LLabelSimpleBeamExpander);

			// The beam expander label needs both availability and the ability to turn.
			m_LLabelSimpleBeamExpander.Enabled = m_LLabelSimpleBeamExpander.Visible = 
				((bool)ServerStateNode_Root.Instance.Confocal.HWParameter.SimpleBeamExpander.CanDo.Get() && 
					(bool)ServerStateNode_Root.Instance.Confocal.HWParameter.SimpleBeamExpander.CanDoTurn.Get());			

			this.Controls.Add(m_LLabelSimpleBeamExpander);
		}

		private void CreateX1PortLabel()
		{
			m_ContextMenuX1Port = new RALVONOContextMenu();

			m_LLabelX1Port = new LMSLinkLabel();
			m_LLabelX1Port.Name = "m_LLabelX1Port";
			m_LLabelX1Port.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			m_LLabelX1Port.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LLabelX1Port.AutoSize = true;
			m_LLabelX1Port.Text = "X1-Port Setting";
			m_LLabelX1Port.LinkClicked += new LinkLabelLinkClickedEventHandler(m_LLabelX1Port_LinkClicked);

			enablerLLabelX1Port = new ScanDependentEnabler(m_LLabelX1Port);

			// Enabled and visible follow the X1-port wheel's availability; InitX1PortMenu applies
			// the same rule again.
			m_LLabelX1Port.Enabled = m_LLabelX1Port.Visible = 
				(bool)ServerStateNode_Root.Instance.Confocal.HWParameter.ExDetFW.CanDo.Get();			

			this.Controls.Add(m_LLabelX1Port);
		}

		private void CreateLabelPolarizationFW()
		{
			EATLUIMode ATLMode = (EATLUIMode)ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get(); 

			m_LLabelPolarizationFW = new LMSLinkLabel();
			m_LLabelPolarizationFW.Name = "m_LLabelPolarizationFW";
			m_LLabelPolarizationFW.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			m_LLabelPolarizationFW.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LLabelPolarizationFW.AutoSize = true;
			m_LLabelPolarizationFW.Text = "Analyzer Filter";
			m_LLabelPolarizationFW.LinkClicked += new LinkLabelLinkClickedEventHandler(m_LLabelPolarizationFW_LinkClicked);

			enablerLLabelPolarizationFW = new ScanDependentEnabler(m_LLabelPolarizationFW);

			// Visibility follows the polarization wheel's CanDo; OnUpdateObserver re-checks it
			// only on ATL mode changes.
			CheckAnalyzerFilterVisibility(); 

			this.Controls.Add(m_LLabelPolarizationFW);
		}

		private void CreateLabelBeamSlider()
		{
			EATLUIMode ATLMode = (EATLUIMode)ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get(); 

			m_LLabelBeamSlider = new LMSLinkLabel();
			m_LLabelBeamSlider.Name = "m_LLabelBeamSlider";
			m_LLabelBeamSlider.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			m_LLabelBeamSlider.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LLabelBeamSlider.AutoSize = true;
			m_LLabelBeamSlider.Text = "STED Beam Slider";
			m_LLabelBeamSlider.LinkClicked += new LinkLabelLinkClickedEventHandler(m_LLabelBeamSlider_LinkClicked);

			enablerLLabelBeamSlider = new ScanDependentEnabler(m_LLabelBeamSlider);

			// Visibility follows the STED beam slider's CanDo, re-checked on ATL mode changes.
			CheckBeamSliderVisibility(); 

			this.Controls.Add(m_LLabelPolarizationFW);
			this.Controls.Add(m_LLabelBeamSlider);
		}


		private void CheckAnalyzerFilterVisibility()
		{
			m_LLabelPolarizationFW.Visible = ServerStateNode_Root.Instance.Confocal.HWParameter.PolFW.CanDo.Value; 
		}

		private void CheckBeamSliderVisibility()
		{
			m_LLabelBeamSlider.Visible = ServerStateNode_Root.Instance.Confocal.HWParameter.STEDBeamSlider.CanDo.Value; 
		}

		private void CheckControlPanelVisibility()
		{
			m_LLPanelBox.Visible = ServerStateNode_Root.Instance.Confocal.PanelBox.CanDoPanelBox.Value; 
		}

		protected void CreateSpectrometerLabel()
		{
			// The objective context menu is created here; InitObjectiveMenu and the objective link
			// both use it, so this method must run before them.
			m_ContextMenuObjective = new RALVONOContextMenu();

			m_LLabelSpectrometer = new LMSLinkLabel();
			m_LLabelSpectrometer.Name = "m_LLabelSpectrometer";
			m_LLabelSpectrometer.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			m_LLabelSpectrometer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LLabelSpectrometer.AutoSize = true;
			m_LLabelSpectrometer.Text = "Spectrometer";
			m_LLabelSpectrometer.LinkClicked += new LinkLabelLinkClickedEventHandler(m_LLabelSpectrometer_LinkClicked);

			// Sets the AOBS label from AOBS availability, which requires CreateAOBSLabel to have
			// run first.
			m_LLabelAOBS.Visible = m_LLabelAOBS.Enabled = (bool)ServerStateNode_Root.Instance.Confocal.AOBSList.CanDoAOBS.Get(); 

			this.Controls.Add(m_LLabelSpectrometer);
		}

		protected void CreateAOBSLabel()
		{
			m_LLabelAOBS = new LMSLinkLabel();
			m_LLabelAOBS.Name = "m_LLabelAOBS";
			m_LLabelAOBS.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			m_LLabelAOBS.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_LLabelAOBS.AutoSize = true;
			m_LLabelAOBS.Text = "AOBS";
			m_LLabelAOBS.LinkClicked += new LinkLabelLinkClickedEventHandler(m_LLabelAOBS_LinkClicked);
			m_LLabelAOBS.Visible = m_LLabelAOBS.Enabled = (bool)ServerStateNode_Root.Instance.Confocal.AOBSList.CanDoAOBS.Get(); 
			this.Controls.Add(m_LLabelAOBS);
		}

		/// <summary>
		/// The beam splitter label starts empty at 90×20; its text, visibility and enabled state
		/// are set from the beam splitter wheel by InitExcitationBeamsplitter.
		/// </summary>
		protected void CreateBeamSplitterControls()
		{
			m_ContextMenu = new RALVONOContextMenu();

			m_LLabelBeamFW = new LMSLinkLabel();
			m_LLabelBeamFW.Name = "m_LLabelBeamFW";
			m_LLabelBeamFW.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			m_LLabelBeamFW.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			m_LLabelBeamFW.AutoSize = false;
			m_LLabelBeamFW.Size = new Size(90, 20); 
			m_LLabelBeamFW.Text = "";
			m_LLabelBeamFW.LinkClicked += new LinkLabelLinkClickedEventHandler(m_LLabelBeamFW_LinkClicked);
			// Initially follows AOBS availability; InitExcitationBeamsplitter overrides this with
			// the wheel's CanDo.
			m_LLabelBeamFW.Visible = m_LLabelBeamFW.Enabled = (bool)ServerStateNode_Root.Instance.Confocal.AOBSList.CanDoAOBS.Get(); 
			this.Controls.Add(m_LLabelBeamFW);
		}

		protected void CreatePanelDetectionUnitSignal()
		{
			// Pre-creates the signal form 100 px below the spectrophotometer, so it must run after
			// CreateSpectroModule; later clicks reuse it while it is not disposed.
			m_DetUnitSignal = new Forms.FormDetectionUnitSignal(true);
			m_DetUnitSignal.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            m_DetUnitSignal.Location = new Point(8, m_ModuleSpectrophotometer.Bottom + 100);
		}

		protected void CreatePanelDetectionUnitTimeGate()
		{
			m_DetUnitTimeGate = new Forms.FormDetectionUnitTimeGate(false);
			m_DetUnitTimeGate.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			m_DetUnitTimeGate.Location = new Point(8, m_ModuleSpectrophotometer.Bottom + 100);
		}

		private bool CanDoEnableAcquistionMode()
		{
			// True if at least one detector can do photon counting; false for an empty detector
			// list.
			bool rv = false;

			foreach (ServerStateNode_Detector detectorNode in ServerStateNode_Root.Instance.Confocal.DetectorList)
			{
				rv |= detectorNode.CanDoPhotonCounting.Value;
			}

			return rv;

		}

		// ----------------------------------------------------------------------------------------
		protected void CreateAdvancedLabel()
		{
			// Check box that shows or hides the advanced panel; InitDetectionUnits decides whether
			// it is visible at all.
			m_CheckAdvanced = new LMSCheckBox();
			m_CheckAdvanced.Name = "m_CheckAdvanced";
			m_CheckAdvanced.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
			m_CheckAdvanced.Width = 140; 
			m_CheckAdvanced.Text = "Additional Channels"; 
			m_CheckAdvanced.CheckedChanged += new EventHandler(m_CheckAdvanced_CheckedChanged);

			this.Controls.Add(m_CheckAdvanced);  
		}

		// ----------------------------------------------------------------------------------------
		protected void CreateAdvancedPanel()
		{
			// Hidden and zero-sized until the check box is checked; the size then comes from
			// m_AdvancedPanelSize.
			m_AdvancedPanel = new RALVONOPanel();
			m_AdvancedPanel.Location = new Point(m_ModuleSpectrophotometer.Right - m_AdvancedPanelWidth, m_ModuleSpectrophotometer.Bottom + 150); 
			m_AdvancedPanel.Name = "m_AdvancedPanel";
			m_AdvancedPanel.Size = new Size(0, 0);
			m_AdvancedPanel.BackColor = VelmeTro.General.LMSColor.AgateGray;
			m_AdvancedPanel.Visible = false;
			this.Controls.Add(m_AdvancedPanel);
		}

		// ----------------------------------------------------------------------------------------
		private int GetCountOfSPChannels()
		{
			// Counts detectors whose IsSPChannel is set; GetCountOfNonSPChannels counts the rest,
			// so the two sum to the detector count.
			int nCount = 0; 

			foreach (ServerStateNode_Detector detectorNode in ServerStateNode_Root.Instance.Confocal.DetectorList)
			{
				if ((bool)detectorNode.IsSPChannel.Get())
				{
					nCount++; 
				}
			}

			return nCount; 
		}

		private int GetCountOfNonSPChannels()
		{
			int nCount = 0; 
			foreach (ServerStateNode_Detector detectorNode in ServerStateNode_Root.Instance.Confocal.DetectorList)
			{
				if (!(bool)detectorNode.IsSPChannel.Get())
				{
					nCount++; 
				}
			}

			return nCount; 
		}

		// ----------------------------------------------------------------------------------------
		protected void InitDetectionUnits()
		{
			try
			{
				// Creates one detection unit per detector, registers the detector with the
				// observer and wires LUT, dye and link events, plus active/overload events for HPD
				// detectors. SP units are added in one row directly below the spectrophotometer;
				// non-SP units are collected, then laid out in the advanced panel or, in
				// MP-dedicated mode, handed to InitMPDedicated. With no detectors at all it
				// returns before any width division. An exception is traced and ends the layout.
				int nSPOldLeft			= 0;

				int nLeft				= 1;
				int nRight				= 2;

				int nOuterOffset		= 1;

				int nRow				= 0;
				int nColumn				= 0;

				ListOfDetectionUnits.Clear(); 
				m_NonSPDetectorList.Clear(); 

				int nCountOfSPDetectors = GetCountOfSPChannels(); 
				int nCountOfNonSPDetectors = GetCountOfNonSPChannels();

				if (nCountOfNonSPDetectors == 0 && nCountOfSPDetectors == 0)
					return;

				// SP units share the spectrophotometer width; with no SP channels the non-SP count
				// is the divisor. Non-SP units are at least 148 px wide and at most a quarter of
				// the usable advanced width. Example: width 580 and 4 SP channels give 145, so
				// non-SP units get min(max(145, 148), 847/4 = 211) = 148.
				int nSPChannelUnitWidth = m_ModuleSpectrophotometer.Size.Width / ( nCountOfSPDetectors == 0 ? nCountOfNonSPDetectors : nCountOfSPDetectors);
				int nNonSPDetUnitWidth =  Math.Min(Math.Max(nSPChannelUnitWidth, 148), (m_AdvancedPanelWidth - 2*nLeft - 3 * nRight) / 4); 

				foreach (ServerStateNode_Detector detectorNode in ServerStateNode_Root.Instance.Confocal.DetectorList)
				{
					// The detector is registered with this control's observer here, and the unit
					// registers its own observer on it further down.
					m_Observer.Register(detectorNode);
					ModuleDetectionUnit detUnit = new ModuleDetectionUnit();
					detUnit.LUTChanged += new EventHandler(OnLUTChanged);
					detUnit.DyeChanged += new EventHandler(OnDyeChanged);

					detUnit.ModuleLinkClicked += new EventHandler(this.DetUnit_ModuleLinkClicked);
					detUnit.TimeGatingLinkClicked += new EventHandler(this.DetUnit_TimeGateLinkClicked);

					detUnit.Anchor = (AnchorStyles.Top | AnchorStyles.Left); 
					detUnit.BackColor = Color.FromArgb(212, 211, 204);

					detUnit.EChannel = (EChannel)(int)detectorNode.Channel.Get();
					detUnit.DyeName = "None";

					detUnit.IsSPChannel = (bool)detectorNode.IsSPChannel.Get(); 
					detUnit.CaptionAsLink = true;
					detUnit.ToolTipTextForLinkLabel = "Set gain and offset value";
					detUnit.ShowToolTipForLinkLabel = true;

					// place SPUnits in first row
					if((bool)detectorNode.IsSPChannel.Get())
					{
						// nRow counts every detector visited, so an SP unit's x offset and corner
						// style come from its index in the full detector list: index 0 rounds
						// top-left and index nCountOfSPDetectors-1 rounds top-right.
						if(nRow==0)
							detUnit.CornerType = RoundedCorner.TopLeft;
						else 
							if (nRow == nCountOfSPDetectors-1)
							detUnit.CornerType = RoundedCorner.TopRight;
						else 
							detUnit.CornerType = RoundedCorner.None;

						detUnit.Location = new Point(m_ModuleSpectrophotometer.Location.X + nRow * (nSPChannelUnitWidth) + 1, m_ModuleSpectrophotometer.Bottom + 4);
						detUnit.Size = new Size(nSPChannelUnitWidth-2, 88);
						this.Controls.Add(detUnit); 
					}
					else
						m_NonSPDetectorList.Add(detUnit); 

					detUnit.RegisterObserver(detectorNode);
					ListOfDetectionUnits.Add(detUnit);

					// Any unit with an extended height records it and sets the advanced offset to
					// 40; the last such unit wins.
					if (detUnit.DetectorExtendedHight > 0)
					{
						m_DetectorExtendedHeight = detUnit.DetectorExtendedHight; 
					    m_OffsetAdvanced = 40; 
  					}

					// HPD detectors get active-state and overload handlers and a gain-only
					// tooltip; APD detectors get the same tooltip without the handlers.
					if((bool)detectorNode.IsHPDDetector.Get())
					{
						detUnit.ActiveStateChanged += new EventHandler(this.DetUnit_OnActiveStateChanged);
						detUnit.OverLoadStateChanged += new EventHandler(this.DetUnit_OverLoadStateChanged);
						detUnit.ToolTipTextForLinkLabel = "Set gain value"; 
					}

					if (detectorNode.IsAPDDetector.Value == true)
					{
						detUnit.ToolTipTextForLinkLabel = "Set gain value"; 
					}

					++nRow;
				}

				int nStartLeft = 0;
				nSPOldLeft = nLeft;

				// The panel width fits all non-SP units in one row plus outer margins, capped at
				// 855 and floored at 0. Example: 3 units of 148 give 2 + 444 + 4 = 450; no units
				// give 0.
				m_AdvancedPanel.Width = m_AdvancedPanelWidth = Math.Max(Math.Min(855, 2 * nLeft + m_NonSPDetectorList.Count * nNonSPDetUnitWidth + nRight*(m_NonSPDetectorList.Count-1)), 0);

				// Walks the units from the right, adding widths and gaps, and keeps the left start
				// of the last one that still fits. Example: width 450 and three units give totals
				// 149, 299, 449, so nStartLeft ends at 1; six units cap the panel at 855, the
				// sixth total 899 exceeds 854 and the loop stops with nStartLeft = 855 - 749 =
				// 106.
				for (int n = m_NonSPDetectorList.Count - 1; n >= 0; --n)
				{
					if (n == m_NonSPDetectorList.Count - 1)
						nSPOldLeft += nNonSPDetUnitWidth;
					else
						nSPOldLeft += nNonSPDetUnitWidth + nRight;

					if (nSPOldLeft > m_AdvancedPanelWidth - nLeft)
						break;

					nStartLeft = m_AdvancedPanelWidth - nSPOldLeft;
				}

                if(!GUISubjectNode.Instance.MPDedicated.Value)
                {
			        foreach (Control ctl in m_NonSPDetectorList)
			        {
				        ModuleDetectionUnit nonSPDetUnit = ctl as ModuleDetectionUnit;
				        if (nonSPDetUnit != null)
				        {
					        // A unit whose left edge would leave no room in the panel wraps to a
					        // new row 88 px lower at column 0. Continuing the six-unit case:
					        // columns 0 to 4 land at x 106, 256, 406, 556, 706, and the sixth
					        // wraps to (106, 89).
					        if (m_AdvancedPanelWidth - 2 * nLeft - (nStartLeft + nColumn * (nNonSPDetUnitWidth + nRight)) >= 0)
					        {
						        nonSPDetUnit.Location = new Point(nStartLeft + (nColumn * nNonSPDetUnitWidth + nColumn* nRight), nOuterOffset);
					        }
					        else
					        {
						        nOuterOffset += 88;
						        nColumn = 0;
						        nonSPDetUnit.Location = new Point(nStartLeft + (nColumn * nNonSPDetUnitWidth + nColumn* nRight), nOuterOffset);
						        ++nRow;
					        }

					        nonSPDetUnit.Size = new Size(nNonSPDetUnitWidth, 88);
					        m_AdvancedPanel.Controls.Add(nonSPDetUnit);
					        ++nColumn;
                        }
			        }

				    // Panel height is the last row's offset plus 180; a single row gives 181.
				    m_AdvancedPanelSize = new Size(m_AdvancedPanelWidth, nOuterOffset + 180); 

				    // The check box is shown, and starts checked, only when there are non-SP
				    // units.
				    this.m_CheckAdvanced.Visible = this.m_CheckAdvanced.Checked = (m_NonSPDetectorList.Count > 0); 
                }
                else
                {
                    InitMPDedicated(); 
                }
			}
			catch (Exception e)
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write(e);
				tracer.Trace();
			}
		}

		private void DrawDetectionPath(Graphics g, Point[] DetPath)
		{
			// Fills the closed polygon with translucent black and outlines it in black; the
			// smoothing mode set here stays on the Graphics object afterwards.
			using (GraphicsPath newPath = new GraphicsPath())
			{
				newPath.AddPolygon(DetPath);
				g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
				using (SolidBrush brush = new SolidBrush(Color.FromArgb(96, 0, 0, 0)))
				{
					g.FillPath(brush, newPath);
				}

				using (Pen blackPen = new Pen(Color.Black))
				{
					g.DrawPath(blackPen, newPath);
				}
				
			}
		}

        private void DrawMPDedicatedRanges(Graphics g)
        {
            // In MP-dedicated mode, draws a trapezoid for each active detector in the RLD and TLD
            // panels, linking the unit's box to its band on a wavelength scale across the
            // spectrophotometer width; band limits are clamped to the global excitation range
            // first. Example: width 580 and range 400–690 give 2 px per nm, so a 500–550 band
            // becomes a 100 px strip starting 200 px from the panel's left. RLD shapes open below
            // the units, TLD shapes above the panel; any exception silently ends the drawing.
            if (GUISubjectNode.Instance.MPDedicated.Value)
            {
                try
                {
                    int nGlobalRange1 = Convert.ToInt32(ServerStateNode_Root.Instance.Confocal.DetectorList.ExcitationSpectrumBegin.Value);
                    int nGlobalRange2 = Convert.ToInt32(ServerStateNode_Root.Instance.Confocal.DetectorList.ExcitationSpectrumEnd.Value);

                    double fRatioScreenToNm = (double)m_ModuleSpectrophotometer.Width / (double)(nGlobalRange2 - nGlobalRange1);

                    foreach (ModuleDetectionUnit DetUnit in m_RLDPanel.Controls)
                    {
                        int nLeftLocal = Convert.ToInt32(DetUnit.DetectorNode.LeftWaveLength.Value);
                        int nRightLocal = Convert.ToInt32(DetUnit.DetectorNode.RightWaveLength.Value);

                        nLeftLocal = Limiter<int>.Limit(nLeftLocal, nGlobalRange1, nGlobalRange2);
                        nRightLocal = Limiter<int>.Limit(nRightLocal, nGlobalRange1, nGlobalRange2);

                        if (DetUnit.DetectorNode.IsActive.Value)
                        {
                            Rectangle rcBottom = new Rectangle(m_RLDPanel.Location.X + DetUnit.Location.X + 8, m_RLDPanel.Location.Y + DetUnit.Location.Y + DetUnit.Height + 3, DetUnit.Width - 16, 10);
                            Rectangle rcTop = new Rectangle(m_RLDPanel.Location.X + (int)((nLeftLocal - nGlobalRange1) * fRatioScreenToNm), m_RLDPanel.Location.Y + DetUnit.Location.Y + DetUnit.Height + 13, (int)((nRightLocal - nGlobalRange1) * fRatioScreenToNm) - (int)((nLeftLocal - nGlobalRange1) * fRatioScreenToNm), 10);
                            Point[] DetPath = new Point[] {
                                    new Point(rcBottom.Left, rcBottom.Top),
  									new Point(rcBottom.Right, rcBottom.Top),
  									new Point(rcTop.Right, rcTop.Bottom),
  									new Point(rcTop.Left, rcTop.Bottom),
                                    new Point(rcBottom.Left, rcBottom.Top)};

                            DrawDetectionPath(g, DetPath);
                        }
                    }
                    foreach (ModuleDetectionUnit DetUnit in m_TLDPanel.Controls)
                    {
                        int nLeftLocal = Convert.ToInt32(DetUnit.DetectorNode.LeftWaveLength.Value);
                        int nRightLocal = Convert.ToInt32(DetUnit.DetectorNode.RightWaveLength.Value);

                        nLeftLocal = Limiter<int>.Limit(nLeftLocal, nGlobalRange1, nGlobalRange2);
                        nRightLocal = Limiter<int>.Limit(nRightLocal, nGlobalRange1, nGlobalRange2);


                        if (DetUnit.DetectorNode.IsActive.Value)
                        {
                            Rectangle rcTop = new Rectangle(m_TLDPanel.Location.X + DetUnit.Location.X + 8, m_TLDPanel.Location.Y - DetUnit.Location.Y - 12, DetUnit.Width - 16, 10);
                            Rectangle rcBottom = new Rectangle(m_TLDPanel.Location.X + (int)((nLeftLocal - nGlobalRange1) * fRatioScreenToNm), m_TLDPanel.Location.Y - DetUnit.Location.Y - 24, (int)((nRightLocal - nGlobalRange1) * fRatioScreenToNm) - (int)((nLeftLocal - nGlobalRange1) * fRatioScreenToNm), 10);
                            Point[] DetPath = new Point[] {
  									new Point(rcTop.Left, rcTop.Bottom),
  									new Point(rcTop.Right, rcTop.Bottom),
  									new Point(rcBottom.Right, rcBottom.Top),
  									new Point(rcBottom.Left, rcBottom.Top),
  									new Point(rcTop.Left, rcTop.Bottom)};

                            DrawDetectionPath(g, DetPath);
                        }
                    }
                }
                catch (Exception) { }
            }
        }

        private void DebugUpdate()
        {
        }

        private void CreateLabelTLD()
        {
            CreateLabel("TLD", m_TLDPanel.Location); 
        }

        private void CreateLabelRLD()
        {
            CreateLabel("RLD", m_RLDPanel.Location);
        }

        /// <summary>
        /// Adds a large translucent gray caption 100 px left of and 25 px below the given point;
        /// Location is a struct copy, so Offset does not move the panel itself.
        /// </summary>
        private void CreateLabel(string Text, Point Location)
        {
            Location.Offset(-100, 25); 
            LMSLabel label = new LMSLabel();
            label.Font = new System.Drawing.Font("Microsoft Sans Serif", 24.0f);
            label.Text = Text; 
            label.Location = Location;
            label.ForeColor = Color.FromArgb(160, 128, 128, 128); 
            this.Controls.Add(label); 
            label.AutoSize = true;
            label.Width = 60;
            label.BringToFront();
        }

        private void InitMPDedicated()
        {
            // Replaces the advanced panel layout: the check box is hidden, and non-SP units are
            // split by IsExternalRLDType into the RLD and TLD flow panels, the first unit of each
            // rounded top-left and the last top-right. If a row would overflow its panel, each
            // unit's width is cut to an equal share: five units of 142 plus 2 px margin need 720 >
            // 580, so each becomes 580/5 - 2 = 114. The RLD and TLD captions are added last.
            try
            {
                (this.m_CheckAdvanced as Control).Visible = false; 

                // Reading these properties resizes the matching units through SlimDetectionUnit,
                // so each is read once here, before widths are adjusted.
                List<ModuleDetectionUnit> RLDList = DetectionRLDList;
                List<ModuleDetectionUnit> TLDList = DetectionTLDList;

                if (RLDList.Count > 0)
                {
                    // With a single unit both calls reach the same unit, and TopRight is the
                    // corner that stays.
                    RLDList.Find(delegate(ModuleDetectionUnit DetUnit) { return DetUnit != null; }).CornerType = RoundedCorner.TopLeft; 
                    RLDList.FindLast(delegate(ModuleDetectionUnit DetUnit) { return DetUnit != null; }).CornerType = RoundedCorner.TopRight; 
                    foreach (ModuleDetectionUnit DetUnit in RLDList)
                    {
                        if (RLDList.Count * (DetUnit.Width + DetUnit.Margin.Left + DetUnit.Margin.Right) > m_RLDPanel.Width)
                        {
                            DetUnit.Width = m_RLDPanel.Width / RLDList.Count - (DetUnit.Margin.Left + DetUnit.Margin.Right); 
                        }

                        m_RLDPanel.Controls.Add(DetUnit);
                    }
                }
                if (TLDList.Count > 0)
                {
                    TLDList.Find(delegate(ModuleDetectionUnit DetUnit) { return DetUnit != null; }).CornerType = RoundedCorner.TopLeft; 
                    TLDList.FindLast(delegate(ModuleDetectionUnit DetUnit) { return DetUnit != null; }).CornerType = RoundedCorner.TopRight;


                    foreach (ModuleDetectionUnit DetUnit in TLDList)
                    {
                        if (TLDList.Count * (DetUnit.Width + DetUnit.Margin.Left + DetUnit.Margin.Right) > m_TLDPanel.Width)
                        {
                            DetUnit.Width = m_TLDPanel.Width / TLDList.Count - (DetUnit.Margin.Left + DetUnit.Margin.Right); 
                        }
                        
                        m_TLDPanel.Controls.Add(DetUnit);
                    }
                }

                CreateLabelRLD(); 
                CreateLabelTLD();          
            }
            catch (Exception e)
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write(e);
				tracer.Trace();
			}
        }

        protected void CreateRLDPanel()
        {
			// A non-wrapping left-to-right flow panel as wide as the spectrophotometer and 90 px
			// shorter, at y 287 and brought to the front; shown only in MP-dedicated mode.
			// CreateTLDPanel builds its twin at y 517.
			m_RLDPanel = new System.Windows.Forms.FlowLayoutPanel();
			m_RLDPanel.FlowDirection = System.Windows.Forms.FlowDirection.LeftToRight;
            m_RLDPanel.WrapContents = false; 
			m_RLDPanel.Width = m_ModuleSpectrophotometer.Width; 
			m_RLDPanel.Height = m_ModuleSpectrophotometer.Height -90;
			m_RLDPanel.Location = new Point(m_ModuleSpectrophotometer.Left, 287);
			m_RLDPanel.BackColor = Color.Transparent; 
			m_RLDPanel.Visible = GUISubjectNode.Instance.MPDedicated.Value; 
                
			this.Controls.Add(m_RLDPanel); 
            m_RLDPanel.BringToFront();
        }

        protected void CreateTLDPanel()
        {
            m_TLDPanel = new System.Windows.Forms.FlowLayoutPanel(); 
            m_TLDPanel.FlowDirection = System.Windows.Forms.FlowDirection.LeftToRight;
            m_TLDPanel.WrapContents = false; 
            m_TLDPanel.Width = m_ModuleSpectrophotometer.Width; 
            m_TLDPanel.Height = m_ModuleSpectrophotometer.Height -90;
            m_TLDPanel.Location = new Point(m_ModuleSpectrophotometer.Left, 517);
            m_TLDPanel.BackColor = Color.Transparent; 
			m_TLDPanel.Visible = GUISubjectNode.Instance.MPDedicated.Value; 
                
            this.Controls.Add(m_TLDPanel); 
            m_TLDPanel.BringToFront();
        }

        private ModuleDetectionUnit SlimDetectionUnit(ModuleDetectionUnit DetUnit)
        {
            // Resizes a unit in place to 142×80 with a 1 px margin and square corners, and returns
            // the same instance.
            DetUnit.Width = 142; 
            DetUnit.Height = 80;
			DetUnit.Margin = new System.Windows.Forms.Padding(1);
            DetUnit.CornerType = RoundedCorner.None;
            return DetUnit; 
        }

        private List<ModuleDetectionUnit> DetectionRLDList
		{
            get
            {
                // Non-SP units whose detector is an external RLD type, in m_NonSPDetectorList
                // order; DetectionTLDList returns all the others, so each unit lands in exactly
                // one list.
                List<ModuleDetectionUnit> detectorsRLD = new List<ModuleDetectionUnit>();

                foreach (ModuleDetectionUnit detUnit in m_NonSPDetectorList)
                {
                    if(detUnit.DetectorNode.IsExternalRLDType.Value)
                    {
                        detectorsRLD.Add(SlimDetectionUnit(detUnit)); 
                    }
                }

                return detectorsRLD; 
            }
        }

        private List<ModuleDetectionUnit> DetectionTLDList
        {
            get
            {
                List<ModuleDetectionUnit> detectorsTLD = new List<ModuleDetectionUnit>();

                foreach (ModuleDetectionUnit detUnit in m_NonSPDetectorList)
                {
                    if (!detUnit.DetectorNode.IsExternalRLDType.Value)
                    {
                        detectorsTLD.Add(SlimDetectionUnit(detUnit));
                    }                   
                }

                return detectorsTLD; 
            }
        }
 		protected void InitExcitationBeamsplitter()
		{
			try
			{
				// Rebuilds the beam splitter menu from the wheel's filters, tagging each item with
				// its zero-based slot index and checking the active one, and sets the label text
				// to the active filter's name. Label visibility and enablement follow the wheel's
				// CanDo; when it cannot be driven the menu stays empty. Failures are traced and
				// reported in a message box.
				if (m_ContextMenu != null)
				{
					m_ContextMenu.MenuCommands.Clear(); 

					bool  bCanDo = (bool)ServerStateNode_Root.Instance.Confocal.HWParameter.ExcitationBeamSplitterFW.CanDo.Get();
					if(bCanDo)
					{
						int nActiveBeamSplitter = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.ExcitationBeamSplitterFW.CurrentSlotPosition.Get();
						int nSlotIndex = 0; 
						foreach(ServerStateNode_Filter filter in ServerStateNode_Root.Instance.Confocal.HWParameter.ExcitationBeamSplitterFW)
						{
							MenuCommand mnuCommand  = new MenuCommand();
							mnuCommand.Text = (string)filter.FilterName.Get();
							mnuCommand.Tag = nSlotIndex;
							mnuCommand.Click += new EventHandler(OnChangedBeamSplitterFW);
							mnuCommand.Checked = (nSlotIndex == nActiveBeamSplitter);
							this.m_ContextMenu.MenuCommands.Add(mnuCommand);

							if(nSlotIndex == nActiveBeamSplitter)
							{
								m_LLabelBeamFW.Text = (string)filter.FilterName.Get();
							}
							++nSlotIndex;
						}
					}

					m_LLabelBeamFW.Enabled = m_LLabelBeamFW.Visible = bCanDo;
				}
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
				RALVONOMessageBox.Show("Can't initialize excitation beam splitter filterwheel.");
			}
		}

		protected void InitObjectiveMenu()
		{
			try
			{
				// TurretObjectiveList is a flat array with nObjectiveColumns entries per turret
				// slot. Each row becomes one item whose text joins its first four columns with
				// spaces, stopping at an "Empty" entry; its Tag is the row index and it is checked
				// when the row is the active slot. Example: 5 columns and 30 entries give 6 rows,
				// item texts drawn from indices row*5 to row*5+3. A More entry with Tag -1 is
				// appended; with no entries or columns the old menu stays.
				uint	activeObjective		= (uint)ServerStateNode_Root.Instance.Microscope.SlotPosition.Get();
				int		nObjectiveColumns	= (int)ServerStateNode_Root.Instance.Microscope.ObjectiveProperties.Get();
				Array	objectives			= (Array)ServerStateNode_Root.Instance.Microscope.TurretObjectiveList.Get();
				
				if (objectives.Length > 0 && nObjectiveColumns > 0)
				{
					m_ContextMenuObjective.MenuCommands.Clear(); 

					// The GUI's selected objective is reset to the turret slot whenever the menu
					// is rebuilt.
					GUISubjectNode.Instance.CurrSelObjectiveID.Value = (int)activeObjective;  

					int nObjectiveRows = 0;
					if (nObjectiveColumns > 0)
						nObjectiveRows	= objectives.Length/nObjectiveColumns;

					for (int row=0; row < nObjectiveRows; ++row)
					{
						string	sObjectiveName		= "";
						for (int col=0; col < 4 && col < nObjectiveColumns; ++col)
						{
							string sEntry = (string)objectives.GetValue(row*nObjectiveColumns+col);
							if (sEntry.CompareTo("Empty") == 0)
							{
								sObjectiveName += sEntry;
								break;
							}
							else
								sObjectiveName = sObjectiveName + sEntry + " ";
						}

						MenuCommand mnuCommand  = new MenuCommand();
						mnuCommand.Text			= sObjectiveName ;
						mnuCommand.Tag			= (int)row;
						mnuCommand.Checked		= activeObjective == (uint)row;
						mnuCommand.Click		+= new EventHandler(OnChangedObjective);
						mnuCommand.Enabled		= mnuCommand.Text != "Empty";
						m_ContextMenuObjective.MenuCommands.Add(mnuCommand);
					}


					// add line for "More ..." 
					MenuCommand mnuMore		= new MenuCommand();
					mnuMore.Text			= MORE; 
					mnuMore.Tag				= -1;
					mnuMore.Click			+= new EventHandler(OnChangedObjective);
					m_ContextMenuObjective.MenuCommands.Add(mnuMore);
				}

				// The label text is refreshed even when the menu is not rebuilt.
				SetObjectiveText();
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
				RALVONOMessageBox.Show("Can't initialize objectives.");
			}
		}
        
		private void InitMultiportMenu()
		{
			try
			{
				// Builds one item per port name, tagged with its zero-based position and checked
				// at the active position; the label shows only when the port is available and the
				// panel is not in MP-dedicated mode.
				bool  bCanDo	= (bool)ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoMultiFunctionPort.Get();
				if (bCanDo) 
				{
					m_ContextMenuMultiport.MenuCommands.Clear(); 

					Array arData = (Array)ServerStateNode_Root.Instance.Confocal.HWParameter.MultiFunctionPortNameList.Get(); 
					int nActivePos = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.CurrentMultiFunctionPortPos.Get();
                
					int nPosition = 0;
					foreach(string sItem in arData)
					{
						MenuCommand mnuCommand  = new MenuCommand(sItem);
						mnuCommand.Click += new EventHandler(OnMultiportChanged);
						mnuCommand.Tag = (int)nPosition;
						mnuCommand.Checked = (nActivePos == nPosition);
						m_ContextMenuMultiport.MenuCommands.Add(mnuCommand);
						++nPosition;
					}
				}

				m_LLabelMultiPort.Enabled = m_LLabelMultiPort.Visible = bCanDo && !GUISubjectNode.Instance.MPDedicated.Value; 
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
				RALVONOMessageBox.Show("Can't initialize multi function port.");
			}
		}

        private void InitFcsFWMenu()
        {
            try
            {
                // The label shows only when the wheel is available and either the GUI's
                // EnableFcsFW flag is set or the ATL mode is pulsed interleaved excitation; the
                // items come from the wheel's filter names, tagged by position.
                bool bCanDo = (bool)ServerStateNode_Root.Instance.Confocal.HWParameter.FcsFW.CanDo.Get();
                EATLUIMode ATLMode = (EATLUIMode)(int)ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get();
                bool bEnableFCSFW = (bool)GUISubjectNode.Instance.EnableFcsFW.Get() || (ATLMode == EATLUIMode.eFcsPulsedInterleavedExcitation);
                if (bCanDo)
                {
                    m_ContextMenuFcsFW.MenuCommands.Clear();

                    int nActivePos = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.FcsFW.CurrentSlotPosition.Get();
                    int nPosition = 0;
                    foreach (ServerStateNode_Filter node in ServerStateNode_Root.Instance.Confocal.HWParameter.FcsFW)
                    {
                        string sItem = (string)node.FilterName.Get();
                        MenuCommand mnuCommand = new MenuCommand(sItem);
                        mnuCommand.Click += new EventHandler(OnFcsFwChanged);
                        mnuCommand.Tag = (int)nPosition;
                        mnuCommand.Checked = (nActivePos == nPosition);
                        m_ContextMenuFcsFW.MenuCommands.Add(mnuCommand);
                        ++nPosition;
                    }
                }

                m_LLabelFcsFW.Enabled = m_LLabelFcsFW.Visible = (!bCanDo ? false : bEnableFCSFW);
            }
            catch (Exception ex)
            {
                DebugSystem.Trace(ex.ToString());
                Console.WriteLine("Exception :" + ex.Message);
                RALVONOMessageBox.Show("Can't initialize Fcs filter wheel.");
            }
        }

		private void InitSimpleBeamExpanderMenu()
		{
			try
			{
				// Requires both CanDo and CanDoTurn; the checked item's name becomes the label's
				// second line.
				bool  bCanDo =	(bool)ServerStateNode_Root.Instance.Confocal.HWParameter.SimpleBeamExpander.CanDo.Get() &&
					(bool)ServerStateNode_Root.Instance.Confocal.HWParameter.SimpleBeamExpander.CanDoTurn.Get();
				if (bCanDo)
				{
					m_ContextMenuSimpleBeamExpander.MenuCommands.Clear(); 

					int nActivePos = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.SimpleBeamExpander.CurrentSlotPosition.Get();
					int nPosition = 0;
					foreach(ServerStateNode_Filter node in ServerStateNode_Root.Instance.Confocal.HWParameter.SimpleBeamExpander)
					{
						string sItem = (string)node.FilterName.Get();
						MenuCommand mnuCommand  = new MenuCommand(sItem);
						mnuCommand.Click += new EventHandler(OnSimpleBeamExpanderChanged);
						mnuCommand.Tag = (int)nPosition;
						mnuCommand.Checked = (nActivePos == nPosition);
						m_ContextMenuSimpleBeamExpander.MenuCommands.Add(mnuCommand);
						++nPosition;
						if (mnuCommand.Checked)
						{
							m_LLabelSimpleBeamExpander.Text = ResObj.Instance.GetString("ID_ModuleSetupBeampath_SimpleBeamExpander") 
								+ "\r\n" + mnuCommand.Text;
						}
					}
				}
				m_LLabelSimpleBeamExpander.Enabled = m_LLabelSimpleBeamExpander.Visible = bCanDo;
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
				RALVONOMessageBox.Show("Can't initialize Fcs filter wheel.");
			}
		}

		private void InitX1PortMenu()
		{
			try
			{
				// Besides rebuilding the menu, this sets m_IndexX1PortMirror, the slot Dispose
				// returns the wheel to; it starts as the wheel's maximum slot index.
				bool  bCanDo = (bool)ServerStateNode_Root.Instance.Confocal.HWParameter.ExDetFW.CanDo.Get();
				if (bCanDo) 
				{
					m_ContextMenuX1Port.MenuCommands.Clear(); 

					int nActivePos = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.ExDetFW.CurrentSlotPosition.Get();

					m_IndexX1PortMirror = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.ExDetFW.SlotIndexMax.Get();

					int nPosition = 0;
					foreach(ServerStateNode_Filter node in ServerStateNode_Root.Instance.Confocal.HWParameter.ExDetFW)
					{
						string sItem = (string)node.FilterName.Get();
						MenuCommand mnuCommand  = new MenuCommand();
						mnuCommand.Click += new EventHandler(OnX1PortFilterChanged);
						mnuCommand.Text = sItem;
						mnuCommand.Tag = (int)nPosition;
						mnuCommand.Checked = (nActivePos == nPosition);
						m_ContextMenuX1Port.MenuCommands.Add(mnuCommand);

						// Both spellings are tested because IndexOf is case-sensitive; with
						// several matching slots the last one wins, and with none the maximum
						// index is kept.
						if(sItem.IndexOf("Mirror",0, sItem.Length)>=0 || sItem.IndexOf("mirror",0, sItem.Length)>= 0)
						{
							m_IndexX1PortMirror = nPosition;
						}

						++nPosition;
					}
				}

				m_LLabelX1Port.Enabled = m_LLabelX1Port.Visible = bCanDo;
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
				RALVONOMessageBox.Show("Can't initialize external detection filter wheel.");
			}
		}

		private void UpdateX1Port()
		{
			try
			{
				// Moves the check mark to the item whose tag equals the wheel's current slot; the
				// multiport, FcsFW and beam expander updates below use the same pattern.
				int nActivePos = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.ExDetFW.CurrentSlotPosition.Get();
				foreach(MenuCommand mnuCommand in m_ContextMenuX1Port.MenuCommands)
				{
					mnuCommand.Checked = ((int)mnuCommand.Tag == nActivePos);
				}
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
			}
		}

		protected void UpdateMultiPort()
		{
			try
			{
				// Update multiport control
				int nActivePos = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.CurrentMultiFunctionPortPos.Get();
				foreach(MenuCommand mnuCommand in m_ContextMenuMultiport.MenuCommands)
				{
					mnuCommand.Checked = ((int)mnuCommand.Tag == nActivePos);
				}
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
			}
		}

        protected void UpdateFcsFW()
        {
            try
            {
                int nActivePos = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.FcsFW.CurrentSlotPosition.Get();
                foreach (MenuCommand mnuCommand in m_ContextMenuFcsFW.MenuCommands)
                {
                    mnuCommand.Checked = ((int)mnuCommand.Tag == nActivePos);
                }
            }
            catch (Exception ex)
            {
                DebugSystem.Trace(ex.ToString());
            }
        }

		protected void UpdateSimpleBeamExpander()
		{
			try
			{
				int nActivePos = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.SimpleBeamExpander.CurrentSlotPosition.Get();
				foreach(MenuCommand mnuCommand in m_ContextMenuSimpleBeamExpander.MenuCommands)
				{
					mnuCommand.Checked = ((int)mnuCommand.Tag == nActivePos);
				}
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
			}
		}

		protected void UpdateExcitationBeamsplitter()
		{
			try
			{
				// Also copies the active item's text to the label, so the label follows slot
				// changes made outside this control.
				int nActivePos = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.ExcitationBeamSplitterFW.CurrentSlotPosition.Get();
				foreach(MenuCommand mnuCommand in this.m_ContextMenu.MenuCommands)
				{
					int nMnuPos = (int)mnuCommand.Tag;
					mnuCommand.Checked = nMnuPos == nActivePos;
					if (nMnuPos == nActivePos)
					{
						m_LLabelBeamFW.Text = mnuCommand.Text;
					}
				}
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
			}
		}

		private void UpdateCurrentObjective()
		{
			// Rechecks the objective item for the turret slot only when the slot is smaller than
			// the menu's item count (which includes the More entry), then refreshes the label.
			uint nSlotPosition = (uint)ServerStateNode_Root.Instance.Microscope.SlotPosition.Get();
			int nMenuCount = this.m_ContextMenuObjective.MenuCommands.Count;

			if (nSlotPosition >= 0  && nSlotPosition < nMenuCount)
			{
				foreach (MenuCommand mnuCommand in this.m_ContextMenuObjective.MenuCommands)
				{
					mnuCommand.Checked = ((int)mnuCommand.Tag == (int)nSlotPosition);
				}
			}
			SetObjectiveText();
		}

		protected void SetObjectiveText()
		{
			// The label text uses columns 1 and 2 of the active slot's row, joined by spaces and
			// stopping at "Empty". The guard needs the array to reach column 2 of that row: 5
			// columns and active slot 2 need more than 12 entries and read indices 11 and 12;
			// otherwise the label shows only "Objective: ".
			uint	activeObjective		= (uint)ServerStateNode_Root.Instance.Microscope.SlotPosition.Get();
			int		nObjectiveColumns	= (int)ServerStateNode_Root.Instance.Microscope.ObjectiveProperties.Get();
			Array	objectives			= (Array)ServerStateNode_Root.Instance.Microscope.TurretObjectiveList.Get();
				
			int		nCurSelectedObjective= (int)GUISubjectNode.Instance.CurrSelObjectiveID.Get();

			int nObjectiveRows = 0;
			if (nObjectiveColumns > 0)
				nObjectiveRows	= objectives.Length/nObjectiveColumns;

			// Set objective string
			string	sObjectiveName		= "";
			if (objectives.Length > (long)activeObjective*nObjectiveColumns+2)
			{
				for (int col=1; col < 3; ++col)
				{
					string sEntry = (string)objectives.GetValue(activeObjective*nObjectiveColumns+col);
					if (sEntry.CompareTo("Empty") == 0)
					{
						sObjectiveName += sEntry;
						break;
					}
					else
						sObjectiveName = sObjectiveName + sEntry + " ";
				}
			}

			m_LLabelObjective.Text = "Objective: " + sObjectiveName;

			m_LLabelObjective.Refresh(); 
		}

		private bool ReasonableTurnCheck(uint nSlot, uint nActiveSlot, ref string psReason)
		{
			// Compares column 3 of the new and current slot rows. Equal values, or slots outside
			// the row count, return true. Otherwise psReason describes the change, with empty
			// values shown as air, and the result is false unless either side is "-". Example:
			// "oil" against "" returns false with oil versus air in the message; "oil" against "-"
			// returns true.
			bool	bReasonable			= true;
	
			int		nObjectiveColumns	= (int)ServerStateNode_Root.Instance.Microscope.ObjectiveProperties.Get();
			Array	objectives			= (Array)ServerStateNode_Root.Instance.Microscope.TurretObjectiveList.Get();
				
			int nObjectiveRows = 0;
			if (nObjectiveColumns > 0)
				nObjectiveRows	= objectives.Length/nObjectiveColumns;

			if (objectives.Length > 0 && nObjectiveColumns > 0 && nObjectiveRows > nSlot && nObjectiveRows > nActiveSlot)
			{
				string	sNewObjectiveImmers			= (string)objectives.GetValue(nSlot*nObjectiveColumns+3);
				string	sCurrentObjectiveImmers			= (string)objectives.GetValue(nActiveSlot*nObjectiveColumns+3);
				if (string.Compare(sCurrentObjectiveImmers, sNewObjectiveImmers) == 0)
					bReasonable = true;
				else
				{
					string sEmpty = "";
					if (string.Compare(sCurrentObjectiveImmers, sEmpty) == 0)
						sCurrentObjectiveImmers = "air";
					if (string.Compare(sNewObjectiveImmers, sEmpty) == 0)
						sNewObjectiveImmers = "air";

					psReason = "Immersion of current objective (" + sCurrentObjectiveImmers + ") is different from selected objective (" + sNewObjectiveImmers + ")!";
					bReasonable = false;

					if ( string.Compare(sNewObjectiveImmers, "-") ==0 || string.Compare(sCurrentObjectiveImmers, "-") == 0)
					{
						bReasonable = true;
					}
				}
			}
			return bReasonable;
		}
		#endregion Fill-up module

		private void SetDyeDisplayList(ArrayList list)
		{
			// Publishes the list through the GUI subject node and pushes it to all observers at
			// once.
			GUISubjectNode.Instance.DyeDisplayList.Set(list);
			SubjectManager.Update();
		}

		private void UpdateLUTSet()
		{
			// Builds the LUT set in detector-list order: for each detector, the LUT named by every
			// unit on the same channel is appended, so one unit per channel gives one LUT per
			// detector. The array is published through the LUT repository node, with this
			// control's observer passed to the update.
			ArrayList v = new ArrayList();

			foreach (ServerStateNode_Detector detectorNode in ServerStateNode_Root.Instance.Confocal.DetectorList)
			{
				EChannel channel = (EChannel)(int)detectorNode.Channel.Get();
				foreach (ModuleDetectionUnit detUnit in ListOfDetectionUnits)
				{
					if (detUnit.EChannel == channel)
					{
						LUT lut = LUTRepository.Instance.GetLUT(detUnit.LUTName);
						v.Add(lut);
					}
				}

			}
            
			LUTRepositorySubjectNode.Instance.CurrentLUTSet.Set(v.ToArray(typeof(LUT)));
			SubjectManager.Update(m_Observer);
		}

		private void SetSpecimenContext()
		{
			try
			{
				// Only in MP-dedicated mode: gives the specimen label a menu of the dye display
				// names, each tagged with its own name and starting unchecked.
				if (GUISubjectNode.Instance.MPDedicated.Value)
				{
					LabelSpecimen.LMSContextMenu = new RALVONOContextMenu(); 

					object[] v = GUISubjectNode.Instance.NiceDyeNameDisplayList.Value.ToArray();
					foreach (string s in v)
					{
						MenuCommand mnuCommand = new MenuCommand();
						mnuCommand.Text = s;
						mnuCommand.Tag = s;
						mnuCommand.Click += new EventHandler(SpecimentContextMenuClick);
						LabelSpecimen.LMSContextMenu.MenuCommands.Add(mnuCommand);
					}
				}
			}
			catch (Exception exc)
			{
				DebugTracer t = new DebugTracer(); 
				t.Write(exc); 
				t.Trace(); 
			}
		}

		private void SpecimentContextMenuClick(object sender, EventArgs e)
		{
			// Toggles the clicked dye and republishes the full checked set, so the published list
			// always matches the menu's checked items.
			MenuCommand mnuCommand = (MenuCommand)sender; 
			mnuCommand.Checked = !mnuCommand.Checked; 

			ArrayList list = GetDyeListByCheckedSpecimentContextMenuCommands(); 

			SetDyeDisplayList(list); 
		}

		private ArrayList GetDyeListByCheckedSpecimentContextMenuCommands()
		{
			ArrayList list = new ArrayList(); 

			foreach (MenuCommand mnuCommand in LabelSpecimen.LMSContextMenu.MenuCommands)
			{
				if (mnuCommand.Checked)
				{
					list.Add(mnuCommand.Tag); 
				}
			}

			return list; 
		}


		private void DrawBeamPath(Graphics g, Color col, float fWidth, Point pt, int nMiddle)
		{
			// Draws the excitation path as a polyline: horizontally from pt.X at nMiddle to 15 px
			// right of the specimen label, down to the spectrophotometer top + 70, left to the
			// label's center, and down to the label's top. Outside MP-dedicated mode a parallel
			// return line runs back up 8 px further left and then right to 5 px before the
			// spectrophotometer at top + 78; in MP-dedicated mode a vertical segment below the
			// spectrophotometer is drawn instead.
			using (Pen pen = new Pen(col, fWidth))
			{
                Point ptStart = new Point(pt.X, nMiddle);
                Point ptStop = new Point(LabelSpecimen.Right + 15, nMiddle);

                g.DrawLine(pen, ptStart, ptStop);
                ptStart = new Point(LabelSpecimen.Right + 15, m_ModuleSpectrophotometer.Top + 70);
                g.DrawLine(pen, ptStop, ptStart);
                ptStop = new Point(LabelSpecimen.Left + LabelSpecimen.Width / 2, ptStart.Y);
                g.DrawLine(pen, ptStart, ptStop);
                ptStart = new Point(ptStop.X, LabelSpecimen.Top - 1);

			    g.DrawLine(pen, ptStop, ptStart);

                if (!GUISubjectNode.Instance.MPDedicated.Value)
                {
                    ptStart = new Point(ptStop.X - 8, ptStart.Y);
                    ptStop = new Point(ptStart.X, ptStop.Y + 8);
                    g.DrawLine(pen, ptStart, ptStop);
                    ptStart = new Point(m_ModuleSpectrophotometer.Left - 5, ptStop.Y);

                    g.DrawLine(pen, ptStop, ptStart);
                }
                else
                {
                    g.DrawLine(pen, LabelSpecimen.Left + LabelSpecimen.Width / 2, m_ModuleSpectrophotometer.Bottom + m_OffsetAdvanced + 20, LabelSpecimen.Left + LabelSpecimen.Width / 2, m_ModuleSpectrophotometer.Bottom + 80);
                }
			}
		}

        private void DrawArrowVertical(Graphics g, Color col, Point startPoint, bool bUp)
        {
            // Builds an arrowhead from six short staggered vertical strokes, three on each side of
            // startPoint.X; with bUp false they reach up to 8 px above startPoint, so the tip
            // points down at startPoint. The pen is disposed and smoothing reset to default at the
            // end.
            Pen pen = new Pen(col, 1.0f);

            g.SmoothingMode = SmoothingMode.AntiAlias;

            if (!bUp)
            {
                PointF Start = new PointF(startPoint.X - 2, startPoint.Y);
                PointF Stop = new PointF(startPoint.X - 2, startPoint.Y - 6);
                g.DrawLine(pen, Start, Stop);

                Start = new PointF(startPoint.X - 3, startPoint.Y - 2);
                Stop = new PointF(startPoint.X - 3, startPoint.Y - 7);
                g.DrawLine(pen, Start, Stop);

                Start = new PointF(startPoint.X - 4, startPoint.Y - 4);
                Stop = new PointF(startPoint.X - 4, startPoint.Y - 8);
                g.DrawLine(pen, Start, Stop);


                Start = new PointF(startPoint.X + 1, startPoint.Y);
                Stop = new PointF(startPoint.X + 1, startPoint.Y - 6);
                g.DrawLine(pen, Start, Stop);

                Start = new PointF(startPoint.X + 2, startPoint.Y - 2);
                Stop = new PointF(startPoint.X + 2, startPoint.Y - 7);
                g.DrawLine(pen, Start, Stop);

                Start = new PointF(startPoint.X + 3, startPoint.Y - 4);
                Stop = new PointF(startPoint.X + 3, startPoint.Y - 8);
                g.DrawLine(pen, Start, Stop);
            }
            else
            {

                PointF Start = new PointF(startPoint.X - 2, startPoint.Y);
                PointF Stop = new PointF(startPoint.X - 2, startPoint.Y + 6);
                g.DrawLine(pen, Start, Stop);

                Start = new PointF(startPoint.X - 3, startPoint.Y + 2);
                Stop = new PointF(startPoint.X - 3, startPoint.Y + 7);
                g.DrawLine(pen, Start, Stop);

                Start = new PointF(startPoint.X - 4, startPoint.Y + 4);
                Stop = new PointF(startPoint.X - 4, startPoint.Y + 8);
                g.DrawLine(pen, Start, Stop);


                Start = new PointF(startPoint.X + 1, startPoint.Y);
                Stop = new PointF(startPoint.X + 1, startPoint.Y + 6);
                g.DrawLine(pen, Start, Stop);

                Start = new PointF(startPoint.X + 2, startPoint.Y + 2);
                Stop = new PointF(startPoint.X + 2, startPoint.Y + 7);
                g.DrawLine(pen, Start, Stop);

                Start = new PointF(startPoint.X + 3, startPoint.Y + 4);
                Stop = new PointF(startPoint.X + 3, startPoint.Y + 8);
                g.DrawLine(pen, Start, Stop);
            }

            pen.Dispose();
            g.SmoothingMode = SmoothingMode.Default;
        }

        private void DrawArrowHorizontal(Graphics g, Color col, Point startPoint, bool bLeft)
        {
            // With bLeft false, six staggered horizontal strokes above and below startPoint.Y
            // reach up to 8 px left of it, so the tip points right at startPoint.
            Pen pen = new Pen(col, 1.0f);

            g.SmoothingMode = SmoothingMode.AntiAlias;

            if (!bLeft)
            {
                PointF Start = new PointF(startPoint.X, startPoint.Y - 2);
                PointF Stop = new PointF(startPoint.X - 6, startPoint.Y - 2);
                g.DrawLine(pen, Start, Stop);

                Start = new PointF(startPoint.X - 2, startPoint.Y - 3);
                Stop = new PointF(startPoint.X - 7, startPoint.Y - 3);
                g.DrawLine(pen, Start, Stop);

                Start = new PointF(startPoint.X - 4, startPoint.Y - 4);
                Stop = new PointF(startPoint.X - 8, startPoint.Y - 4);
                g.DrawLine(pen, Start, Stop);


                Start = new PointF(startPoint.X, startPoint.Y + 1);
                Stop = new PointF(startPoint.X - 6, startPoint.Y + 1);
                g.DrawLine(pen, Start, Stop);

                Start = new PointF(startPoint.X - 2, startPoint.Y + 2);
                Stop = new PointF(startPoint.X - 7, startPoint.Y + 2);
                g.DrawLine(pen, Start, Stop);

                Start = new PointF(startPoint.X - 4, startPoint.Y + 3);
                Stop = new PointF(startPoint.X - 8, startPoint.Y + 3);
                g.DrawLine(pen, Start, Stop);
            }
            else
            {

                PointF Start = new PointF(startPoint.X - 2, startPoint.Y);
                PointF Stop = new PointF(startPoint.X - 2, startPoint.Y + 6);
                g.DrawLine(pen, Start, Stop);

                Start = new PointF(startPoint.X - 3, startPoint.Y + 2);
                Stop = new PointF(startPoint.X - 3, startPoint.Y + 7);
                g.DrawLine(pen, Start, Stop);

                Start = new PointF(startPoint.X - 4, startPoint.Y + 4);
                Stop = new PointF(startPoint.X - 4, startPoint.Y + 8);
                g.DrawLine(pen, Start, Stop);


                Start = new PointF(startPoint.X + 1, startPoint.Y);
                Stop = new PointF(startPoint.X + 1, startPoint.Y + 6);
                g.DrawLine(pen, Start, Stop);

                Start = new PointF(startPoint.X + 2, startPoint.Y + 2);
                Stop = new PointF(startPoint.X + 2, startPoint.Y + 7);
                g.DrawLine(pen, Start, Stop);

                Start = new PointF(startPoint.X + 3, startPoint.Y + 4);
                Stop = new PointF(startPoint.X + 3, startPoint.Y + 8);
                g.DrawLine(pen, Start, Stop);
            }

            pen.Dispose();
            g.SmoothingMode = SmoothingMode.Default;
        }

        public Size GetSizeOfModule()
		{
			// Unions the bounds of all visible children, starting from an empty rectangle at the
			// origin, so the size spans from the origin to the farthest right and bottom edges.
			// While the advanced panel is hidden, a visible control named ModuleDetectionUnit
			// extends the height by m_DetectorExtendedHeight. If the leftmost visible child starts
			// left of m_MarginX, every child, visible or not, is shifted right: a left of 2 moves
			// all by 3.
			int nLeft = int.MaxValue; 
			Rectangle rc = new Rectangle();

			foreach (Control ctrl in Controls)
			{
				if (ctrl.Visible)
				{
					nLeft = Math.Min(nLeft, ctrl.Left); 

					rc = Rectangle.Union(rc, ctrl.Bounds); 
                    if (ctrl.Name.CompareTo("ModuleDetectionUnit") == 0 && !m_AdvancedPanel.Visible)
                    {
                        rc.Height = Math.Max(rc.Height, ctrl.Bottom + m_DetectorExtendedHeight);
                    }
                }
			}

			if (nLeft < m_MarginX)
			{
				foreach (Control ctrl in Controls)
					ctrl.Location = new Point(ctrl.Location.X + (m_MarginX - nLeft), ctrl.Location.Y);
			}
			return new Size(rc.Width, rc.Height);
		}

		private void OnModuleAOTFSizeChanged(object sender, EventArgs e)
		{
			// Relays out and repaints synchronously, since the laser links and the module's
			// neighbors depend on its bounds.
			RelocateControls(); 

			this.Invalidate(); 
			this.Update(); 
		}


		private void m_LLabelObjective_VisibleChanged(object sender, EventArgs e)
		{
			// Writes the label's name and visibility to the console.
			System.Console.WriteLine(m_LLabelObjective.Name + ":" + m_LLabelObjective.Visible.ToString()); 
		}

		private void m_LLPanelBox_LinkClicked(
			object sender, 
			LinkLabelLinkClickedEventArgs e)
		{
			// Requests the floating control-panel configuration through the GUI's ConfigID and
			// pushes the change to observers.
			GUISubjectNode.Instance.ConfigID.Set("PanelBox-Floating");
			
			m_Observer.Update(); 
		}

		private void panelBox_Close(object sender, EventArgs e)
		{
		}

		private void m_CheckAdvanced_CheckedChanged(object sender, EventArgs e)
		{
			// Shows or hides the advanced panel, sending it behind the other children, and
			// switches its size between m_AdvancedPanelSize and 0×0; the control is then resized
			// to the bounds GetSizeOfModule computes.
			m_AdvancedPanel.Visible = m_CheckAdvanced.Checked; 

			m_AdvancedPanel.SendToBack(); 

			if (m_AdvancedPanel.Visible)
				m_AdvancedPanel.Size = m_AdvancedPanelSize; 
			else
				m_AdvancedPanel.Size = new Size(0, 0); 

			this.Size = GetSizeOfModule();
		}

		private void m_SettingsValidationButton_Click(object sender, EventArgs e)
		{
			// Gathers reason text only for checks that apply and report a nonzero code, STED
			// first, and shows it in one message box; nothing is shown when every applicable code
			// is 0.
			string s = ""; 

			// get states
			if ((bool)ServerStateNode_Root.Instance.Confocal.STEDDefinition.IsSTEDActive.Get())
			{
				int nSTEDErrorCode = (int)ServerStateNode_Root.Instance.Confocal.STEDDefinition.STEDErrorDefinition.Get();

				if (nSTEDErrorCode != 0)
				{
					s += GetReasonStringSTED(nSTEDErrorCode); 
				}
			}

			if ((bool)ServerStateNode_Root.Instance.Confocal.HWParameter.NotchFilterWheel2.CanDo.Get() && (bool)ServerStateNode_Root.Instance.Confocal.HWParameter.IsNotchFilterAutoSelectionEnabled.Get() )
			{
				int nNotchFilterErrorCode = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.NotchFilterSettingsValidation.Get();

				if (nNotchFilterErrorCode != 0)
				{
					s += GetReasonStringFilter(nNotchFilterErrorCode); 
				}
			}

			if (s != string.Empty)
			{
				RALVONOMessageBox.Show(s, "Setting Errors ", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}
		
		private string GetReasonStringFilter(int nReasonBit)
		{
			// Bits 0 to 2 each add one resource line; if none of them is set the raw code is shown
			// instead, and the block is headed by the notch-filter caption. Example: 5 (bits 0 and
			// 2) gives Reason1 and Reason3, while 8 gives "8".
			string s = ""; 

			if ((nReasonBit&(1<<0)) == (1<<0))
			{
				s+= ResObj.Instance.GetString("ID_ModuleSetupFW_Reason1")+"\n";
			}

			if ((nReasonBit&(1<<1)) == (1<<1))
			{
				s+= ResObj.Instance.GetString("ID_ModuleSetupFW_Reason2")+"\n";
			}

			if ((nReasonBit&(1<<2)) == (1<<2))
			{
				s+= ResObj.Instance.GetString("ID_ModuleSetupFW_Reason3")+"\n";
			}

			if (s == string.Empty)
			{
				s+=nReasonBit.ToString(); 
			}

		    s = ResObj.Instance.GetString("ID_ModuleSetupNotchFilterSettings")+":\n" + s + "\n"; 


			return s; 
		}

		private string GetReasonStringSTED(int nReasonBit)
		{
			// Same scheme for bits 0 to 4 under the STED caption; e.g. 18 (bits 1 and 4) yields
			// Reason2 and Reason5, and 32 yields "32".
			string s = ""; 

			if ((nReasonBit&(1<<0)) == (1<<0))
			{
				s+=ResObj.Instance.GetString("ID_ModuleSetupSTED_Reason1") +"\n";
			}

			if ((nReasonBit&(1<<1)) == (1<<1))
			{
				s+= ResObj.Instance.GetString("ID_ModuleSetupSTED_Reason2")+"\n";
			}

			if ((nReasonBit&(1<<2)) == (1<<2))
			{
				s+= ResObj.Instance.GetString("ID_ModuleSetupSTED_Reason3")+"\n";
			}

			if ((nReasonBit&(1<<3)) == (1<<3))
			{
				s+= ResObj.Instance.GetString("ID_ModuleSetupSTED_Reason4")+"\n";
			}

			if ((nReasonBit&(1<<4)) == (1<<4))
			{
				s+= ResObj.Instance.GetString("ID_ModuleSetupSTED_Reason5")+"\n";
			}

			if (s == string.Empty)
			{
				s+=nReasonBit.ToString(); 
			}

            s = ResObj.Instance.GetString("ID_ModuleSetupSTEDSetting") + ":\n" + s + "\n";
 
			return s; 
		}

	}
}
