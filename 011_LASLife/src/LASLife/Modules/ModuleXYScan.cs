/*
 * Builds and runs a panel for XY scan settings: pinhole, scan format, speed, zoom and panning,
 * rotation, line and frame averaging and accumulation, auto gain, X and SMD phase, and a
 * correction ring. The constructor keeps a fixed startup order. It sets the default format and
 * help link, creates the observer and attaches its update handler, then initializes the module and
 * builds the controls. After that it registers the observer on hardware-server and GUI state nodes
 * and ends with one refresh of zoom, section thickness, values and layout. Dispose releases the
 * same observer before the base control is disposed.
 */
#region Using directives
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

using SoftwarePatterns;
using VelmeTro.GUI;

using GUISubject;


#endregion

namespace LASLife.Modules
{
    public partial class ModuleXYScan : VelmeTro.GUI.LMSControlPanel
	{
		#region members
		private const string					MORE	 = "More ... ";
		/// <summary>
		/// Interval in milliseconds, per its trailing comment, so 1000 is one second. It shares the
		/// Pan prefix with the flag below.
		/// </summary>
		private const int						m_nPanPermanentInterval	= 1000;	// ms
		private const bool					    m_bPanPermanentClick	 = true;

        private SoftwarePatterns.IObserver				m_Observer;
 		/// <summary>
 		/// The zoom and angle factors start at 1.0, the multiplicative identity, and the angle unit
 		/// starts as an empty string.
 		/// </summary>
 		private double							m_dZoomFactor = 1.0;
		private double							m_dAngleFactor = 1.0;
		private string							m_sAngleUnit = "";
		/// <summary>
		/// The constructor sets this to 512 × 512 before the observer registers on the FormatX and
		/// FormatY nodes, so the field has a defined size from the start.
		/// </summary>
		private Size							m_ScanFormat;
		/// <summary>
		/// Both stored indices start at -1, which is not a valid ArrayList or combo box index, so
		/// at first they match no entry.
		/// </summary>
		private int								m_nOldFormatIndex = -1;
		private int								m_nOldSpeedIndex = -1;
		private bool							m_bDrawSeparatorLines = true;
		/// <summary>
		/// The pinhole, pinhole meter, phase and FLIM phase factors all start at 1.0.
		/// </summary>
		private double							m_dPinholeFactor = 1.0;
		private double							m_dPinholeMeterFactor = 1.0;
		private double							m_dPhaseFactor = 1.0;
		private double							m_dPhaseFLIMFactor = 1.0;
		/// <summary>
		/// The ring minimum, maximum and saved reference position start at -1, and the scale factor
		/// starts at 100.
		/// </summary>
		private int								m_nMotCorrRingMin = -1;
		private int								m_nMotCorrRingMax = -1;
		private int								m_nMotCorrScaleFactor = 100;
		private double							m_dMotCorrRefPos = -1.0;

		/// <summary>
		/// Pinhole group: panel, description, track bar, text box, unit labels, unit combo box,
		/// Airy button and a link label for section thickness.
		/// </summary>
		protected VelmeTro.GUI.RALVONOPanel m_PanelPinhole;
		private VelmeTro.GUI.LMSLabel m_PinholeDescription;
		protected VelmeTro.GUI.RALVONOTrackBar m_TrackBarPinhole;
		protected VelmeTro.GUI.RALVONOTextBox m_TextBoxPinhole;
		private VelmeTro.GUI.LMSLabel m_LabelPinholeUnit;
		private VelmeTro.GUI.LMSLabel m_LabelUnit;
		protected VelmeTro.GUI.LMSComboBox m_ComboBoxPinholeUnit;
		protected VelmeTro.GUI.LMSButton m_ButtonAiry;
		private VelmeTro.GUI.LMSLinkLabel m_LinkLabelSectionThickness;

		protected VelmeTro.GUI.LMSLabel m_LabelScanFormat;
		protected VelmeTro.GUI.LMSComboBox m_ComboBoxScanFormat;

		protected VelmeTro.GUI.LMSLabel m_LabelSpeed;
		protected VelmeTro.GUI.LMSComboBox m_ComboBoxSpeed;

		/// <summary>
		/// Zoom group: track bar, panning tool bar, zoom-in check box, and label/text box pairs for
		/// maximum resolution, zoom factor, image dimensions and pixel size.
		/// </summary>
		protected VelmeTro.GUI.RALVONOTrackBar m_TrackBarZoom;
		protected VelmeTro.GUI.LMSToolBar m_ToolBarPanning;
		protected VelmeTro.GUI.LMSCheckBox m_CheckBoxZoomIn;
		protected VelmeTro.GUI.LMSLabel m_LabelMaxResolution;
		protected VelmeTro.GUI.LMSLabel m_LabelZoomFactor;
		protected VelmeTro.GUI.LMSLabel m_LabelImageDimensions;
		protected VelmeTro.GUI.LMSLabel m_LabelImageDimValue;
		protected VelmeTro.GUI.LMSLabel m_LabelPixelSize;
		protected VelmeTro.GUI.LMSLabel m_LabelPixelSizeValue;
		protected VelmeTro.GUI.RALVONOTextBox m_TextBoxZoomFactor;
		protected VelmeTro.GUI.RALVONOTextBox m_TextBoxImageDimensions;
		protected VelmeTro.GUI.RALVONOTextBox m_TextBoxPixelSize;

		protected VelmeTro.GUI.LMSLabel m_LabelRotation;
		protected VelmeTro.GUI.LMSNumericUpDown m_UpDownRotation;
		protected VelmeTro.GUI.RALVONOTrackBar m_TrackBarRotation;

		protected VelmeTro.GUI.LMSCheckBox m_CheckBoxBiDirX;
		protected VelmeTro.GUI.LMSCheckBox m_CheckActivatorPinnhole;


		/// <summary>
		/// Each averaging or accumulation setting pairs a private label with a protected combo box.
		/// </summary>
		private VelmeTro.GUI.LMSLabel m_LabelLineAvg;
		protected VelmeTro.GUI.LMSComboBox m_ComboBoxLineAvg;
		private VelmeTro.GUI.LMSLabel m_LabelFrameAvg;
		protected VelmeTro.GUI.LMSComboBox m_ComboBoxFrameAvg;
		private VelmeTro.GUI.LMSLabel m_LabelFrameAccu;
		protected VelmeTro.GUI.LMSComboBox m_ComboBoxFrameAccu;
		private VelmeTro.GUI.LMSLabel m_LabelLineAccu;
		protected VelmeTro.GUI.LMSComboBox m_ComboBoxLineAccu;

		protected VelmeTro.GUI.LMSButton m_ButtonAutoGain;

		protected VelmeTro.GUI.LMSLabel m_LabelPhaseX;
		protected VelmeTro.GUI.RALVONOTrackBar m_TrackBarPhaseX;
		protected VelmeTro.GUI.RALVONOTextBox m_TextBoxPhaseX;
		protected VelmeTro.GUI.LMSLabel m_LabelPhaseSMD;
		protected VelmeTro.GUI.RALVONOTrackBar m_TrackBarPhaseSMD;
		protected VelmeTro.GUI.RALVONOTextBox m_TextBoxPhaseSMD;

		/// <summary>
		/// Correction-ring group: min, max and ring labels, a track bar, a text box and an up-down
		/// for the position, set and go-to buttons, and a label for the saved position.
		/// </summary>
		protected VelmeTro.GUI.LMSLabel m_LabelMotCorrMin;
		protected VelmeTro.GUI.LMSLabel m_LabelMotCorrMax;
		protected VelmeTro.GUI.LMSLabel m_LabelMotCorrRing;
		protected VelmeTro.GUI.RALVONOTrackBar m_TrackBarMotCorrRing;
		protected VelmeTro.GUI.RALVONOTextBox m_TextBoxMotCorrRing;
		protected VelmeTro.GUI.LMSNumericUpDown m_NumUpDownMotCorrRing;
		protected VelmeTro.GUI.RALVONOPushButton m_ButtonMotCorrSet;
		protected VelmeTro.GUI.LMSButton m_ButtonMotCorrGoTo;
		protected VelmeTro.GUI.LMSLabel m_LabelMotCorrSavedPos;

		protected Bitmap m_Bitmap_MaxResolution;
		protected Bitmap m_Bitmap_Chain;
		/// <summary>
		/// Format and speed are held as ArrayLists. Accumulation and the two averaging lists are
		/// held as plain Arrays; their names match the list nodes the constructor registers.
		/// </summary>
		private ArrayList			m_FormatList;
		private ArrayList			m_SpeedList;
		private Array				m_AccumulationList;
		private Array				m_AverageLineList;
		private Array				m_AverageFrameList;
		/// <summary>
		/// Starts false, so the correction ring counts as not applicable until the code sets it.
		/// </summary>
		private bool				  m_bMotCorrRingApplicable = false;

		/// <summary>
		/// Eight enablers, one for each of format, speed, X scan direction, line average, frame
		/// average, auto gain, frame accumulation and line accumulation.
		/// </summary>
		private ScanDependentEnabler  m_EnablerScanFormat;
		private ScanDependentEnabler  m_EnablerSpeed;
		private ScanDependentEnabler  m_EnablerBiDirX;
		private ScanDependentEnabler  m_EnablerLineAvg;
		private ScanDependentEnabler  m_EnablerFrameAvg;
		private ScanDependentEnabler  m_EnablerAutoGain;
		private ScanDependentEnabler  m_EnablerFrameAccu;
		private ScanDependentEnabler  m_EnablerLineAccu;
		#endregion

		/// <summary>
		/// The order of steps matters: state and the observer come first, then the controls, then
		/// the node registrations, and the first refresh comes last.
		/// </summary>
		public ModuleXYScan()
		{
			// initiale scan format:
			m_ScanFormat = new Size(512, 512);

			// The base class links this panel to the help page DLG_acquire_xy.html.
			base.LinkHelp(@"DLG_acquire_xy.html");

			// The observer is created under this module's name, and OnUpdateObserver is attached
			// before any Register call. Any notification that comes after a registration therefore
			// already has a handler.
			m_Observer = SubjectManager.CreateObserver("ModuleXYScan");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            // InitModule and CreateControls both run before any node is registered, so the
            // controls exist before the first registration.
            InitModule();

			CreateControls();

			// register observer:
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState);
			// Together with the ScanState line above, 56 nodes are registered, one call each. They
			// cover acquisition state, image size and Z-stack step size, and the confocal format,
			// speed, zoom, rotation, zoom-in, averaging, accumulation, auto gain, pinhole, scan
			// direction and phase nodes. They also cover FLIM step, the microscope correction
			// ring, slot and objective nodes, and the GUI section-thickness node. Most value nodes
			// are registered together with their Min/Max, List or CanDo companions.
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.CanDoConfocal);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatX);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatY);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ImageSizeInfo.ImageSizeX);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ImageSizeInfo.ImageSizeY);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatList);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoFreeSpeeds);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoFreeFormats);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.Speed);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.SpeedList);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.Zoom);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.ZoomMax);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.ZoomMin);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoRotationAngle);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.ScanRotationAngle);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.ScanRotationAngleMax);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.ScanRotationAngleMin);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ZoomIn.CanDoZoomIn);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ZoomIn.EnableZoomIn);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.AverageLine);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.AverageLineList);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.AverageFrame);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.AverageFrameList);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.Accumulation);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.AccumulationList);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.LineAccu);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoLineAccu);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoFrameAccu);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoAverageLine);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoAverageFrame);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.MinLineAccu);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.MaxLineAccu);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoAutoGain);	
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ZStackInfo.StepSize);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeAU);	
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeAUMax);	
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeAUMin);	
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.Pinhole);	
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeMax);	
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeMin);
			// This is the only node that comes from GUISubjectNode. All the others are under the
			// hardware-server root.
			m_Observer.Register( GUISubjectNode.Instance.SectionThickness );
			m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoScanDirectionX );
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.ScanDirectionX);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PhaseX);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PhaseXMax);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PhaseXMin);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoPhaseX);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PhaseSMD);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PhaseSMDMax);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PhaseSMDMin);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoPhaseSMD);
			// FLIM step and the three microscope nodes close the list. They tie this panel to FLIM
			// progress, correction-ring position, slot and objective list.
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FLIM.CurrentFLIMStep);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Microscope.CurrentMotCorrPos);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Microscope.SlotPosition);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Microscope.ObjectiveList);

			// These four refresh calls run once, after every registration, in a fixed order: zoom,
			// section thickness, values, and layout last.
			UpdateZoomControls();
			UpdateSectionThicknessControl();
			UpdateValues();
			ResizeControls();
		}

		/// <summary>
		/// The observer is released before base disposal whether disposing is true or false.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The null check covers the case where m_Observer was never assigned, for example when
			// CreateObserver returned null.
			if ( m_Observer != null )
				m_Observer.Dispose();

			// Base disposal comes last, after the observer has been released.
			base.Dispose( disposing );
		}
	}
}
