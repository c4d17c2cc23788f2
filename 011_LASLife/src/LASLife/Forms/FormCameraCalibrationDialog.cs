/*
 * Shows a camera calibration window: it lists objective, magnifications, binning and pixel sizes,
 * takes a physical ROI length from the user, and on Accept writes the calibration factor to the
 * hardware server's camera calibration node. The constructor posts a command that adds the
 * calibration ROI set and reads three capability flags from the server state tree. It then builds
 * the layout from those flags, creates a subject whose entries live in the static m_DataEntries,
 * fills the text boxes, and attaches an observer that refreshes only the boxes whose entries
 * changed. The static fields (entries, flags, last entered length, open state) are shared by every
 * instance. Dispose tears the observer and subject down again.
 */
using CommonDataStructures.SISystem;
using HWServerConnection;
using VelmeTro.GUI;
using SoftwarePatterns;
using LASLife.Commands;
using CommonDataStructures.ROIs;
using GUISubject;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;

namespace LASLife.Forms
{
	/// <summary>
	/// Summary description for FormCameraCalibrationDialog.
	/// </summary>
	public class FormCameraCalibrationDialog : LMSForm
	{
		private RALVONOTextBox lmsTextBoxCalFactor;
		private RALVONOTextBox lmsTextBoxBinning;
		private RALVONOTextBox lmsTextBoxMagObjective;
		private RALVONOTextBox lmsTextBoxMagChanger;
		private RALVONOTextBox lmsTextBoxPortMagChanger;
		private RALVONOTextBox lmsTextBoxMagCMount;
		private RALVONOTextBox lmsTextBoxMagZoom;
		private LMSLabel lmsLabel1;
		private LMSLabel lmsLabel2;
		private LMSLabel lmsLabel3;
		private LMSLabel lmsLabel4;
		private LMSLabel lmsLabel11;
		private LMSButton lmsAccepButton;
		private LMSLabel lmsLabelPixelSize;
		private LMSLabel lmsLabel6;
		
		#region Subject Member
		/// <summary>
		/// The subject.
		/// </summary>
		private ISubject SubjectCameraCalibration = null;
        private LMSLabel lmsLabelPortMagChanger;
		#endregion Subject Member;

		#region Observer Members

		/// <summary>
		/// The observer.
		/// </summary>
		private IObserver m_Observer = null;

		#endregion Observer Members;

        /// <summary>
        /// Last physical ROI length the user submitted, in metres. It is static, so a later dialog
        /// starts its CalibrationPhysicalROILength entry from it. On the first open it is 0.
        /// </summary>
        private static double m_PixelSize = 0;	
		/// <summary>
		/// Data entires of the subject to observer.
		/// </summary>
		public struct CalibrationDataEntries
		{
			public ITSubjectEntry<double> CalibrationFactor;
			public ITSubjectEntry<double> CalibrationStoredFactor;
			public ITSubjectEntry<double> CalibrationPixelSizeImageROI_X;
			public ITSubjectEntry<double> CalibrationPixelSizeImageROI_Y;
			public ITSubjectEntry<double> CalibrationPhysicalROILength;
			public ITSubjectEntry<double> CalibrationBinning;
			public ITSubjectEntry<double> CalibrationCameraPixelSize_X;
			public ITSubjectEntry<double> CalibrationTheoreticalPixelSize_X;
			public ITSubjectEntry<double> MagnificationObjective;
			public ITSubjectEntry<double> MagnificationChanger;
			public ITSubjectEntry<double> MagnificationPortMagChanger;
			public ITSubjectEntry<double> MagnificationCMount;
			public ITSubjectEntry<double> MagnificationZoom;
			public ITSubjectEntry<string> CalibrationObjectiveName;
		}

		/// <summary>
		/// The struct is static and public, so each new dialog overwrites these handles in
		/// CreateSubjectEntries. Other code reading it sees the handles of the most recently
		/// constructed dialog.
		/// </summary>
		public static CalibrationDataEntries m_DataEntries;

		/// <summary>
		/// Set true at the end of the constructor and false in Dispose, and exposed through IsOpen.
		/// </summary>
		private static bool m_IsOpen = false;
		/// <summary>
		/// Referenz to the active state of the dialog.
		/// </summary>
		public static bool IsOpen
		{
			get{ return m_IsOpen; }
		}
		private VelmeTro.GUI.RALVONOTextBox lmsTextBoxObjectiveName;
		private LMSLabel lmsLabel5;
		private LMSLabel lmsLabel7;
		private RALVONOTextBox lmsTextBoxImagePixelSize;
		private LMSButton lmsCancelButton;
		private RALVONOFrameLabel lmsFrameLabel1;
		private RALVONOFrameLabel lmsFrameLabel2;
		private RALVONOTextBox lmsTextBoxTheoreticalPixelSize;
		private LMSLabel lmsLabel8;
		private RALVONOTextBox lmsTextBoxCameraPixelSize;
		private RALVONOTextBox lmsTextBoxPhysicalROILength;
		private LMSLabel lmsLabel9;
		private RALVONOTextBox lmsTextBoxStoredCalibrationFactor;
		private LMSLabel lmsLabel10;
		/// <summary>
		/// Receives a copy of m_DataEntries. The struct's fields are interface references, so the
		/// copy points at the same entries as the dialog.
		/// </summary>
		private ValidatorCalibrationCalculation m_CalibrationValidator;

        /// <summary>
        /// Optional rows in the layout. Each capability that is present shifts the rows below it
        /// down by 32 px, so with all three present, Binning sits at 128 + 96 = 224.
        /// </summary>
        private static bool m_bCanDoZoom = false;
        private static bool m_bCanDoMagChanger = false;
        private static bool m_bCanDoPortMagChanger = false;
        /// <summary>
        /// Formats the camera and theoretical pixel sizes in micro units. GetNiceValueMantisse
        /// takes no value argument, so Value is assigned before it is called.
        /// </summary>
        LMSQuantity m_Quant = new LMSQuantity();

		/// <summary>
		/// Constructor
		/// </summary>
		public FormCameraCalibrationDialog()
		{
			(new Command_AddROISet() { ROISetID = ROIRepository.ROISetID_Camera_Calibration }).PostDo();

            // These flags must be read before InitializeComponent, because control positions,
            // visibility and the window height are computed from them.
            m_bCanDoZoom = HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.CanDoZoom.Get();
            m_bCanDoMagChanger = HWServerConnection.ServerStateNode_Root.Instance.Microscope.TubeOpticList.CanDoTubeOptic.Get();
            m_bCanDoPortMagChanger = HWServerConnection.ServerStateNode_Root.Instance.Microscope.TubeOpticListPortMag.CanDoPortMag.Get();
			//
			// Required for Windows Form Designer support
			//

			InitializeComponent();
			
			// Enables the help button and routes it to the handler that sets the help ID.
			HelpIcon = true;
			this.HelpClicked += new EventHandler(this.FormCameraCalibrationDialog_HelpClicked);

			// Order matters. The entries must exist before InitUI reads them, before
			// CreateObserver registers them, and before the validator receives them.
			CreateSubjectEntries();
			InitUI();

			CreateObserver();
			m_CalibrationValidator = new ValidatorCalibrationCalculation(m_DataEntries);
			m_IsOpen = true;

			// Update the dialog.
			SubjectManager.Update();
		}
		/// <summary>
		/// Initialize the UI.
		/// </summary>
		private void InitUI()
		{

			// Converts metres to micrometres for display: 2.5e-5 m becomes 25.
			double the_Value = (double)m_DataEntries.CalibrationPhysicalROILength.Get();
			the_Value = the_Value * System.Math.Pow(10, 6);
			lmsTextBoxPhysicalROILength.Text = the_Value.ToString();

			double the_Value2 = (double)m_DataEntries.CalibrationBinning.Get();
			the_Value2 = System.Math.Round(the_Value2, 2);
			lmsTextBoxBinning.Text = (the_Value2).ToString();

			// The current and the previous factor boxes both start from the server's factor
			// rounded to 2 decimals, for example 1.23456 becomes 1.23.
			double the_Value3 = (double)HWServerConnection.ServerStateNode_Root.Instance.Camera.Calibration.CalibrationFactor.Get();
			the_Value3 = System.Math.Round(the_Value3, 2);
			lmsTextBoxCalFactor.Text = (the_Value3).ToString();

			double the_Value9 = (double)HWServerConnection.ServerStateNode_Root.Instance.Camera.Calibration.CalibrationFactor.Get();
			the_Value9 = System.Math.Round(the_Value9, 2);
			lmsTextBoxStoredCalibrationFactor.Text = (the_Value9).ToString();

			double the_Value4 = (double)m_DataEntries.CalibrationPhysicalROILength.Get();
			the_Value4 = the_Value4 * System.Math.Pow(10, 6);
			lmsTextBoxPhysicalROILength.Text = (the_Value4).ToString();

			// The image pixel size is rounded to 1 decimal here and in OnUpdateObserver.
			double the_Value5 = (double)m_DataEntries.CalibrationPixelSizeImageROI_X.Get();
			the_Value5 = System.Math.Round(the_Value5, 1);
			lmsTextBoxImagePixelSize.Text = the_Value5.ToString();
			
			double the_Value6 = (double)m_DataEntries.CalibrationTheoreticalPixelSize_X.Get();
			// Uses 3 digits here, while OnUpdateObserver formats the same entry with 2.
			lmsTextBoxTheoreticalPixelSize.Text = m_Quant.GetNiceValue(the_Value6, 3, EnumSIPotentials.eMikro);

			double the_Value7 = (double)m_DataEntries.CalibrationCameraPixelSize_X.Get();
			m_Quant.Value = the_Value7;

			lmsTextBoxCameraPixelSize.Text = m_Quant.GetNiceValueMantisse(EnumSIPotentials.eMikro, 3);

			double the_Value10 = (double)m_DataEntries.MagnificationChanger.Get();
			lmsTextBoxMagChanger.Text = the_Value10.ToString();
			
			double the_Value11 = (double)m_DataEntries.MagnificationPortMagChanger.Get();
			lmsTextBoxPortMagChanger.Text = the_Value11.ToString();
			
			// Read straight from the server node, which is the same entry that MagnificationCMount
			// refers to.
			double the_Value12 = (double)HWServerConnection.ServerStateNode_Root.Instance.Camera.CMountMagnification.Get();
			lmsTextBoxMagCMount.Text = the_Value12.ToString();
			
			double the_Value13 = (double)m_DataEntries.MagnificationObjective.Get();
			lmsTextBoxMagObjective.Text = the_Value13.ToString();
			
			double the_Value14 = (double)m_DataEntries.MagnificationZoom.Get();
			lmsTextBoxMagZoom.Text = the_Value14.ToString();
			
			lmsTextBoxObjectiveName.Text = m_DataEntries.CalibrationObjectiveName.Get();
		}

		/// <summary>
		/// Create the SubjectEntries.
		/// </summary>
		private void CreateSubjectEntries()
		{
			// Create Subject.

			if (SubjectCameraCalibration == null)
			{
				// The subject is created only while this instance has none, so the entries below
				// belong to this one subject.
				SubjectCameraCalibration = SubjectManager.CreateSubject("SubjectCameraCalibration");
			}

			// Create Subject Entries.

			// Create the Entries of the struct.
			m_DataEntries.CalibrationFactor = 
					SubjectCameraCalibration.CreateEntry<double>("CalibrationFactor", 0);

			m_DataEntries.CalibrationPixelSizeImageROI_X = 
				SubjectCameraCalibration.CreateEntry<double>("CalibrationPixelSizeImageROI_X", 1);
			
			m_DataEntries.CalibrationPixelSizeImageROI_Y = 
				SubjectCameraCalibration.CreateEntry<double>("CalibrationPixelSizeImageROI_Y", 1);
			
			// Starts from the static last entered length, so a value submitted in an earlier
			// dialog reappears. CalibrationFactor above starts at 0, and Accept rejects 0.
			m_DataEntries.CalibrationPhysicalROILength = 
				SubjectCameraCalibration.CreateEntry<double>("CalibrationPhysicalROILength", m_PixelSize);
			
			m_DataEntries.CalibrationBinning = 
				SubjectCameraCalibration.CreateEntry<double>("CalibrationBinning", 1);
			
			m_DataEntries.MagnificationObjective = 
				SubjectCameraCalibration.CreateEntry<double>("MagnificationObjective", 1);
			
			m_DataEntries.MagnificationChanger =
				SubjectCameraCalibration.CreateEntry<double>("MagnificationChanger", 1);

			m_DataEntries.MagnificationPortMagChanger =
				SubjectCameraCalibration.CreateEntry<double>("MagnificationPortMagChanger", 1);

			// Not created on the subject but shared with the server state, so server-side changes
			// reach the observer and disposing the subject leaves this entry in place.
			m_DataEntries.MagnificationCMount =
				HWServerConnection.ServerStateNode_Root.Instance.Camera.CMountMagnification;
            
            // The default is 88e-6 m, which the dialog shows as 88 µm until another value is set.
            m_DataEntries.CalibrationTheoreticalPixelSize_X = 
				SubjectCameraCalibration.CreateEntry<double>("CalibrationTheoreticalPixelSize_X", 88*1e-6);
			
			m_DataEntries.CalibrationCameraPixelSize_X = 
				SubjectCameraCalibration.CreateEntry<double>("CalibrationCameraPixelSize_X", 88*1e-6);
			
			m_DataEntries.CalibrationObjectiveName = 
				SubjectCameraCalibration.CreateEntry<string>("CalibrationObjectiveName", "");
			
			m_DataEntries.CalibrationStoredFactor = 
				SubjectCameraCalibration.CreateEntry<double>("CalibrationStoredFactor", 0);

            // With zoom support, the initial zoom is taken from the MicMotorZoom of the active
            // camera channel. Otherwise it defaults to 1.
            if (m_bCanDoZoom)
            {
                int index = (int)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex.Get();
                ServerStateNode_CameraChannel ch_node = (ServerStateNode_CameraChannel)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList[index];
                m_DataEntries.MagnificationZoom =
                    SubjectCameraCalibration.CreateEntry<double>("MagnificationZoom", (double)ch_node.MicMotorZoom.Get());
            }
            else
            {
                m_DataEntries.MagnificationZoom =
                    SubjectCameraCalibration.CreateEntry<double>("MagnificationZoom", 1);
            }
		}

		/// <summary>
		/// Create the observer and register the needed entries.
		/// </summary>
		private void CreateObserver()
		{
			m_Observer = SubjectManager.CreateObserver("CalibrationDialog");

			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

			m_Observer.Register(m_DataEntries.CalibrationObjectiveName );
			m_Observer.Register(m_DataEntries.CalibrationBinning);
			m_Observer.Register(m_DataEntries.CalibrationFactor);
			m_Observer.Register(m_DataEntries.CalibrationStoredFactor);
			m_Observer.Register(m_DataEntries.CalibrationPixelSizeImageROI_X);
			m_Observer.Register(m_DataEntries.CalibrationPixelSizeImageROI_Y);
			m_Observer.Register(m_DataEntries.MagnificationChanger);
            m_Observer.Register(m_DataEntries.MagnificationPortMagChanger);
            m_Observer.Register(m_DataEntries.MagnificationCMount);
			m_Observer.Register(m_DataEntries.MagnificationObjective);
			m_Observer.Register(m_DataEntries.CalibrationPhysicalROILength);
			m_Observer.Register(m_DataEntries.CalibrationCameraPixelSize_X);
			m_Observer.Register(m_DataEntries.CalibrationTheoreticalPixelSize_X);
			m_Observer.Register(m_DataEntries.MagnificationZoom);
			// The server's factor is watched as well, so external changes rewrite the
			// current-factor box through UpdateCalibrationFactor.
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Camera.Calibration.CalibrationFactor);

			// A camera switch re-captures the previous-factor box from the new camera's factor.
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Camera.ActiveCameraIndex);

		}

		protected override void OnCreateControl()
		{
			base.OnCreateControl ();

			// Runs after the constructor's InitUI when the control is first created, and fills the
			// previous-factor box again from the server.
			StoreOldCalibrationFactor();

		}

		/// <summary>
		/// Update the data.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnUpdateObserver(object sender, EventArgs e)
		{
			// Each block is independent, and only the boxes whose entries changed since the last
			// update are rewritten.
			if (m_Observer.HasEntryChanged(m_DataEntries.CalibrationBinning))
			{
				double the_Value;
				the_Value = (double)m_DataEntries.CalibrationBinning.Get();
				the_Value = System.Math.Round(the_Value, 2);
				lmsTextBoxBinning.Text = the_Value.ToString();
			}

			if (m_Observer.HasEntryChanged(m_DataEntries.CalibrationFactor))
			{
				double the_Value;
				the_Value = (double)m_DataEntries.CalibrationFactor.Get();
				the_Value = System.Math.Round(the_Value, 2);
				lmsTextBoxCalFactor.Text = the_Value.ToString();
			}

			// Runs after the CalibrationFactor block and writes to the same box. If both change in
			// one update, the server value with 3 decimals is what remains shown.
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Camera.Calibration.CalibrationFactor))
			{
				UpdateCalibrationFactor();
			}

			if (m_Observer.HasEntryChanged(m_DataEntries.CalibrationPhysicalROILength))
			{
				double the_Value;
				the_Value = (double)m_DataEntries.CalibrationPhysicalROILength.Get();
				the_Value = the_Value * System.Math.Pow(10, 6);
				lmsTextBoxPhysicalROILength.Text = the_Value.ToString();
			}

			if (m_Observer.HasEntryChanged(m_DataEntries.CalibrationPixelSizeImageROI_X))
			{
				double the_Value;
				the_Value = (double)m_DataEntries.CalibrationPixelSizeImageROI_X.Get();
				the_Value = System.Math.Round(the_Value, 1);
				lmsTextBoxImagePixelSize.Text = the_Value.ToString();
			}

			if (m_Observer.HasEntryChanged(m_DataEntries.CalibrationTheoreticalPixelSize_X))
			{
				double the_Value;
				the_Value = (double)m_DataEntries.CalibrationTheoreticalPixelSize_X.Get();
				// The theoretical pixel size uses 2 digits on refresh, against 3 at start-up.
				lmsTextBoxTheoreticalPixelSize.Text = m_Quant.GetNiceValue(the_Value, 2, EnumSIPotentials.eMikro);
			}

			if (m_Observer.HasEntryChanged(m_DataEntries.CalibrationCameraPixelSize_X))
			{
				double the_Value;
				the_Value = (double)m_DataEntries.CalibrationCameraPixelSize_X.Get();
				m_Quant.Value = the_Value;
				lmsTextBoxCameraPixelSize.Text = m_Quant.GetNiceValueMantisse(EnumSIPotentials.eMikro, 3);
			}

			if (m_Observer.HasEntryChanged(m_DataEntries.MagnificationChanger))
			{
				double the_Value;
				the_Value = (double)m_DataEntries.MagnificationChanger.Get();
				lmsTextBoxMagChanger.Text = the_Value.ToString();
			}

			if (m_Observer.HasEntryChanged(m_DataEntries.MagnificationPortMagChanger))
			{
				double the_Value;
				the_Value = (double)m_DataEntries.MagnificationPortMagChanger.Get();
				lmsTextBoxPortMagChanger.Text = the_Value.ToString();
			}

			if (m_Observer.HasEntryChanged(m_DataEntries.MagnificationCMount))
			{
				double the_Value;
				the_Value = (double)m_DataEntries.MagnificationCMount.Get();
				lmsTextBoxMagCMount.Text = the_Value.ToString();
			}

			if (m_Observer.HasEntryChanged(m_DataEntries.MagnificationObjective))
			{
				double the_Value;
				the_Value = (double)m_DataEntries.MagnificationObjective.Get();
				lmsTextBoxMagObjective.Text = the_Value.ToString();
			}
			
			if (m_Observer.HasEntryChanged(m_DataEntries.MagnificationZoom))
			{
				double the_Value;
				the_Value = (double)m_DataEntries.MagnificationZoom.Get();
				lmsTextBoxMagZoom.Text = the_Value.ToString();
			}
			if (m_Observer.HasEntryChanged(m_DataEntries.CalibrationObjectiveName))
			{
				lmsTextBoxObjectiveName.Text = m_DataEntries.CalibrationObjectiveName.Get();
			}

			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Camera.ActiveCameraIndex))
			{
				UpdateChangedCamera();
			}
		}
		/// <summary>
		/// Shows the server factor rounded to 3 decimals: 1.23456 becomes 1.235.
		/// </summary>
		private void UpdateCalibrationFactor()
		{
			double the_Value;
								
			the_Value = (double)HWServerConnection.ServerStateNode_Root.Instance.Camera.Calibration.CalibrationFactor.Get();
			the_Value = System.Math.Round(the_Value, 3);
			lmsTextBoxCalFactor.Text = the_Value.ToString();
		}

		
		/// <summary>
		/// Captures the server factor at the time of the call, which happens on control creation
		/// and on camera change. Accept does not call it, so after Accept this box still holds the
		/// factor from before.
		/// </summary>
		private void StoreOldCalibrationFactor()
		{
			double the_Value;
				
			the_Value = (double)HWServerConnection.ServerStateNode_Root.Instance.Camera.Calibration.CalibrationFactor.Get();
			the_Value = System.Math.Round(the_Value, 2);
			lmsTextBoxStoredCalibrationFactor.Text = the_Value.ToString();
		}

		private void UpdateChangedCamera()
		{
			StoreOldCalibrationFactor();
		}

        #region Dispose the dialog
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Releases the validator, the observer and the subject after the base disposal.
			// m_DataEntries keeps its handles until the next constructor replaces them.
			base.Dispose(disposing);
			if (m_CalibrationValidator != null)
			{
				m_CalibrationValidator.Dispose();
			}
			if (m_Observer != null)
			{
				// Removing a new delegate instance works because delegates compare equal by target
				// and method.
				m_Observer.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);
				m_Observer.Dispose();
				m_Observer = null;
			}
			if (SubjectCameraCalibration != null)
			{
				SubjectCameraCalibration.Dispose();
			}
			// Lets IsOpen report the dialog as closed.
			m_IsOpen = false;
		}
        #endregion
        #region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Forms Designer support - do not modify using the code editor.
		/// </summary>
		private void InitializeComponent() 
		{
			this.lmsTextBoxTheoreticalPixelSize = new RALVONOTextBox ();
			this.lmsTextBoxCalFactor = new RALVONOTextBox ();
			this.lmsTextBoxBinning = new RALVONOTextBox ();
			this.lmsTextBoxMagObjective = new RALVONOTextBox ();
			this.lmsTextBoxMagChanger = new RALVONOTextBox ();
			this.lmsTextBoxPortMagChanger = new RALVONOTextBox ();
			this.lmsTextBoxMagCMount = new RALVONOTextBox ();
			this.lmsTextBoxMagZoom = new RALVONOTextBox ();
			this.lmsLabel1 = new LMSLabel ();
			this.lmsLabel2 = new LMSLabel ();
			this.lmsLabel3 = new LMSLabel ();
			this.lmsLabel4 = new LMSLabel ();
			this.lmsAccepButton = new LMSButton ();
			this.lmsLabelPixelSize = new LMSLabel ();
			this.lmsLabel6 = new LMSLabel ();
			this.lmsTextBoxObjectiveName = new RALVONOTextBox ();
			this.lmsTextBoxImagePixelSize = new RALVONOTextBox ();
			this.lmsLabel5 = new LMSLabel ();
			this.lmsLabel7 = new LMSLabel ();
			this.lmsCancelButton = new LMSButton ();
			this.lmsFrameLabel1 = new RALVONOFrameLabel ();
			this.lmsTextBoxCameraPixelSize = new RALVONOTextBox ();
			this.lmsLabel8 = new LMSLabel ();
			this.lmsFrameLabel2 = new RALVONOFrameLabel ();
			this.lmsLabel10 = new LMSLabel ();
			this.lmsLabel11 = new LMSLabel ();
            this.lmsLabel4 = new LMSLabel();
            this.lmsLabelPortMagChanger = new LMSLabel();
            this.lmsTextBoxStoredCalibrationFactor = new RALVONOTextBox();
            this.lmsLabel9 = new LMSLabel();
            this.lmsTextBoxPhysicalROILength = new RALVONOTextBox();
			this.lmsFrameLabel1.SuspendLayout ();
			this.lmsFrameLabel2.SuspendLayout ();
			this.SuspendLayout ();
			// 
			// MinimizeBtnBox
			// 
			this.MinimizeBtnBox.Location = new System.Drawing.Point (537, 5);
			this.MinimizeBtnBox.Name = "MinimizeBtnBox";
			// 
			// MaximizeBtnBox
			// 
			this.MaximizeBtnBox.Location = new System.Drawing.Point (554, 5);
			this.MaximizeBtnBox.Name = "MaximizeBtnBox";
			// 
			// CloseBtnBox
			// 
			this.CloseBtnBox.Location = new System.Drawing.Point (571, 5);
			this.CloseBtnBox.Name = "CloseBtnBox";
			// 
			// lmsTextBoxTheoreticalPixelSize
			// 
			this.lmsTextBoxTheoreticalPixelSize.AutoSubmit = false;
			this.lmsTextBoxTheoreticalPixelSize.BackColor = System.Drawing.Color.FromArgb (((int) (((byte) (224)))), ((int) (((byte) (223)))), ((int) (((byte) (218)))));
			this.lmsTextBoxTheoreticalPixelSize.Border = true;
			this.lmsTextBoxTheoreticalPixelSize.BorderColorBottom = System.Drawing.Color.FromArgb (((int) (((byte) (127)))), ((int) (((byte) (128)))), ((int) (((byte) (128)))));
			this.lmsTextBoxTheoreticalPixelSize.BorderColorTop = System.Drawing.Color.FromArgb (((int) (((byte) (35)))), ((int) (((byte) (39)))), ((int) (((byte) (46)))));
			this.lmsTextBoxTheoreticalPixelSize.Enabled = false;
			this.lmsTextBoxTheoreticalPixelSize.Font = new System.Drawing.Font ("Arial", 8);
			this.lmsTextBoxTheoreticalPixelSize.ForeColor = System.Drawing.Color.Black;
			this.lmsTextBoxTheoreticalPixelSize.LMSContextMenu = null;
			this.lmsTextBoxTheoreticalPixelSize.Location = new System.Drawing.Point (200, 32);
			this.lmsTextBoxTheoreticalPixelSize.Name = "lmsTextBoxTheoreticalPixelSize";
			this.lmsTextBoxTheoreticalPixelSize.ReadOnly = true;
			this.lmsTextBoxTheoreticalPixelSize.Size = new System.Drawing.Size (48, 20);
			this.lmsTextBoxTheoreticalPixelSize.SubmitInterval = 2000;
			this.lmsTextBoxTheoreticalPixelSize.TabIndex = 7;
			this.lmsTextBoxTheoreticalPixelSize.Text = "0.0";

			// 
			// lmsTextBoxCalFactor
			// 
			this.lmsTextBoxCalFactor.AutoSubmit = false;
			this.lmsTextBoxCalFactor.BackColor = System.Drawing.Color.FromArgb (((int) (((byte) (224)))), ((int) (((byte) (223)))), ((int) (((byte) (218)))));
			this.lmsTextBoxCalFactor.Border = true;
			this.lmsTextBoxCalFactor.BorderColorBottom = System.Drawing.Color.FromArgb (((int) (((byte) (127)))), ((int) (((byte) (128)))), ((int) (((byte) (128)))));
			this.lmsTextBoxCalFactor.BorderColorTop = System.Drawing.Color.FromArgb (((int) (((byte) (35)))), ((int) (((byte) (39)))), ((int) (((byte) (46)))));
			this.lmsTextBoxCalFactor.Enabled = false;
			this.lmsTextBoxCalFactor.Font = new System.Drawing.Font ("Arial", 8);
			this.lmsTextBoxCalFactor.ForeColor = System.Drawing.Color.Black;
			this.lmsTextBoxCalFactor.LMSContextMenu = null;
			this.lmsTextBoxCalFactor.Location = new System.Drawing.Point (200, 160);
			this.lmsTextBoxCalFactor.Name = "lmsTextBoxCalFactor";
			this.lmsTextBoxCalFactor.ReadOnly = true;
			this.lmsTextBoxCalFactor.Size = new System.Drawing.Size (48, 20);
			this.lmsTextBoxCalFactor.SubmitInterval = 2000;
			this.lmsTextBoxCalFactor.TabIndex = 8;
			this.lmsTextBoxCalFactor.Text = "0.0";
			// 
			// lmsTextBoxBinning
			// 
			this.lmsTextBoxBinning.AutoSubmit = false;
			this.lmsTextBoxBinning.BackColor = System.Drawing.Color.FromArgb (((int) (((byte) (224)))), ((int) (((byte) (223)))), ((int) (((byte) (218)))));
            this.lmsTextBoxBinning.Border = true;
            this.lmsTextBoxBinning.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.lmsTextBoxBinning.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
			this.lmsTextBoxBinning.Enabled = false;
			this.lmsTextBoxBinning.Font = new System.Drawing.Font ("Arial", 8);
            this.lmsTextBoxBinning.ForeColor = System.Drawing.Color.Black;
			this.lmsTextBoxBinning.LMSContextMenu = null;
			this.lmsTextBoxBinning.Location = new System.Drawing.Point (192, 128 + (m_bCanDoMagChanger?32:0) + (m_bCanDoPortMagChanger?32:0) + (m_bCanDoZoom?32:0));
			this.lmsTextBoxBinning.Name = "lmsTextBoxBinning";
			this.lmsTextBoxBinning.ReadOnly = true;
			this.lmsTextBoxBinning.Size = new System.Drawing.Size (48, 20);
			this.lmsTextBoxBinning.SubmitInterval = 2000;
			this.lmsTextBoxBinning.TabIndex = 9;
			this.lmsTextBoxBinning.Text = "0.0";
			// 
			// lmsTextBoxMagObjective
			// 
			this.lmsTextBoxMagObjective.AutoSubmit = false;
			this.lmsTextBoxMagObjective.BackColor = System.Drawing.Color.FromArgb (((int) (((byte) (224)))), ((int) (((byte) (223)))), ((int) (((byte) (218)))));
			this.lmsTextBoxMagObjective.Border = true;
			this.lmsTextBoxMagObjective.BorderColorBottom = System.Drawing.Color.FromArgb (((int) (((byte) (127)))), ((int) (((byte) (128)))), ((int) (((byte) (128)))));
			this.lmsTextBoxMagObjective.BorderColorTop = System.Drawing.Color.FromArgb (((int) (((byte) (35)))), ((int) (((byte) (39)))), ((int) (((byte) (46)))));
			this.lmsTextBoxMagObjective.Enabled = false;
			this.lmsTextBoxMagObjective.Font = new System.Drawing.Font ("Arial", 8);
			this.lmsTextBoxMagObjective.ForeColor = System.Drawing.Color.Black;
			this.lmsTextBoxMagObjective.LMSContextMenu = null;
			this.lmsTextBoxMagObjective.Location = new System.Drawing.Point (192, 64);
			this.lmsTextBoxMagObjective.Name = "lmsTextBoxMagObjective";
			this.lmsTextBoxMagObjective.ReadOnly = true;
			this.lmsTextBoxMagObjective.Size = new System.Drawing.Size (48, 20);
			this.lmsTextBoxMagObjective.SubmitInterval = 2000;
			this.lmsTextBoxMagObjective.TabIndex = 10;
			this.lmsTextBoxMagObjective.Text = "0.0";
			// 
			// lmsTextBoxMagChanger
			// 
			this.lmsTextBoxMagChanger.AutoSubmit = false;
			this.lmsTextBoxMagChanger.BackColor = System.Drawing.Color.FromArgb (((int) (((byte) (224)))), ((int) (((byte) (223)))), ((int) (((byte) (218)))));
			this.lmsTextBoxMagChanger.Border = true;
			this.lmsTextBoxMagChanger.BorderColorBottom = System.Drawing.Color.FromArgb (((int) (((byte) (127)))), ((int) (((byte) (128)))), ((int) (((byte) (128)))));
			this.lmsTextBoxMagChanger.BorderColorTop = System.Drawing.Color.FromArgb (((int) (((byte) (35)))), ((int) (((byte) (39)))), ((int) (((byte) (46)))));
			this.lmsTextBoxMagChanger.Enabled = false;
			this.lmsTextBoxMagChanger.Font = new System.Drawing.Font ("Arial", 8);
			this.lmsTextBoxMagChanger.ForeColor = System.Drawing.Color.Black;
			this.lmsTextBoxMagChanger.LMSContextMenu = null;
			this.lmsTextBoxMagChanger.Location = new System.Drawing.Point (192, 128);
			this.lmsTextBoxMagChanger.Name = "lmsTextBoxMagChanger";
			this.lmsTextBoxMagChanger.ReadOnly = true;
			this.lmsTextBoxMagChanger.Size = new System.Drawing.Size (48, 20);
			this.lmsTextBoxMagChanger.SubmitInterval = 2000;
			this.lmsTextBoxMagChanger.TabIndex = 11;
			this.lmsTextBoxMagChanger.Text = "0.0";
            if (!m_bCanDoMagChanger)
            {
                this.lmsTextBoxMagChanger.Hide();
            }

			// 
			// lmsTextBoxPortMagChanger
			// 
			this.lmsTextBoxPortMagChanger.AutoSubmit = false;
			this.lmsTextBoxPortMagChanger.BackColor = System.Drawing.Color.FromArgb (((int) (((byte) (224)))), ((int) (((byte) (223)))), ((int) (((byte) (218)))));
			this.lmsTextBoxPortMagChanger.Border = true;
			this.lmsTextBoxPortMagChanger.BorderColorBottom = System.Drawing.Color.FromArgb (((int) (((byte) (127)))), ((int) (((byte) (128)))), ((int) (((byte) (128)))));
			this.lmsTextBoxPortMagChanger.BorderColorTop = System.Drawing.Color.FromArgb (((int) (((byte) (35)))), ((int) (((byte) (39)))), ((int) (((byte) (46)))));
			this.lmsTextBoxPortMagChanger.Enabled = false;
			this.lmsTextBoxPortMagChanger.Font = new System.Drawing.Font ("Arial", 8);
            this.lmsTextBoxPortMagChanger.ForeColor = System.Drawing.Color.Black;
			this.lmsTextBoxPortMagChanger.LMSContextMenu = null;
            this.lmsTextBoxPortMagChanger.Location = new System.Drawing.Point(192, 128 + (m_bCanDoMagChanger ? 32 : 0));
			this.lmsTextBoxPortMagChanger.Name = "lmsTextBoxPortMagChanger";
			this.lmsTextBoxPortMagChanger.ReadOnly = true;
			this.lmsTextBoxPortMagChanger.Size = new System.Drawing.Size (48, 20);
			this.lmsTextBoxPortMagChanger.SubmitInterval = 2000;
			this.lmsTextBoxPortMagChanger.TabIndex = 11;
			this.lmsTextBoxPortMagChanger.Text = "0.0";
            if (!m_bCanDoPortMagChanger)
            {
                this.lmsTextBoxPortMagChanger.Hide();
            }
            // 
            // lmsLabelPortMagChanger
            // 
            this.lmsLabelPortMagChanger.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 8.249999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmsLabelPortMagChanger.LMSContextMenu = null;
            this.lmsLabelPortMagChanger.Location = new System.Drawing.Point(16, 128 + (m_bCanDoMagChanger ? 32 : 0));
            this.lmsLabelPortMagChanger.Name = "lmsLabelPortMagChanger";
            this.lmsLabelPortMagChanger.Size = new System.Drawing.Size(160, 16);
            this.lmsLabelPortMagChanger.TabIndex = 15;
            this.lmsLabelPortMagChanger.Text = "Magnification PortMag-Changer :";
            this.lmsLabelPortMagChanger.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            if (!m_bCanDoPortMagChanger)
            {
                this.lmsLabelPortMagChanger.Hide();
            }

			// 
			// lmsTextBoxMagCMount
			// 
			this.lmsTextBoxMagCMount.AutoSubmit = false;
			this.lmsTextBoxMagCMount.BackColor = System.Drawing.Color.FromArgb (((int) (((byte) (224)))), ((int) (((byte) (223)))), ((int) (((byte) (218)))));
			this.lmsTextBoxMagCMount.Border = true;
			this.lmsTextBoxMagCMount.BorderColorBottom = System.Drawing.Color.FromArgb (((int) (((byte) (127)))), ((int) (((byte) (128)))), ((int) (((byte) (128)))));
			this.lmsTextBoxMagCMount.BorderColorTop = System.Drawing.Color.FromArgb (((int) (((byte) (35)))), ((int) (((byte) (39)))), ((int) (((byte) (46)))));
			this.lmsTextBoxMagCMount.Enabled = false;
			this.lmsTextBoxMagCMount.Font = new System.Drawing.Font ("Arial", 8);
            this.lmsTextBoxMagCMount.ForeColor = System.Drawing.Color.Black;
			this.lmsTextBoxMagCMount.LMSContextMenu = null;
			this.lmsTextBoxMagCMount.Location = new System.Drawing.Point (192, 96);
			this.lmsTextBoxMagCMount.Name = "lmsTextBoxMagCMount";
			this.lmsTextBoxMagCMount.ReadOnly = true;
			this.lmsTextBoxMagCMount.Size = new System.Drawing.Size (48, 20);
			this.lmsTextBoxMagCMount.SubmitInterval = 2000;
			this.lmsTextBoxMagCMount.TabIndex = 12;
			this.lmsTextBoxMagCMount.Text = "0.0";
			// 
			// lmsTextBoxMagZoom
			// 
			this.lmsTextBoxMagZoom.AutoSubmit = false;
			this.lmsTextBoxMagZoom.BackColor = System.Drawing.Color.FromArgb (((int) (((byte) (224)))), ((int) (((byte) (223)))), ((int) (((byte) (218)))));
			this.lmsTextBoxMagZoom.Border = true;
			this.lmsTextBoxMagZoom.BorderColorBottom = System.Drawing.Color.FromArgb (((int) (((byte) (127)))), ((int) (((byte) (128)))), ((int) (((byte) (128)))));
			this.lmsTextBoxMagZoom.BorderColorTop = System.Drawing.Color.FromArgb (((int) (((byte) (35)))), ((int) (((byte) (39)))), ((int) (((byte) (46)))));
			this.lmsTextBoxMagZoom.Enabled = false;
			this.lmsTextBoxMagZoom.Font = new System.Drawing.Font ("Arial", 8);
			this.lmsTextBoxMagZoom.ForeColor = System.Drawing.Color.Black;
			this.lmsTextBoxMagZoom.LMSContextMenu = null;
            this.lmsTextBoxMagZoom.Location = new System.Drawing.Point(192, 128 + (m_bCanDoMagChanger ? 32 : 0) + (m_bCanDoPortMagChanger ? 32 : 0));
			this.lmsTextBoxMagZoom.Name = "lmsTextBoxMagZoom";
			this.lmsTextBoxMagZoom.ReadOnly = true;
			this.lmsTextBoxMagZoom.Size = new System.Drawing.Size (48, 20);
			this.lmsTextBoxMagZoom.SubmitInterval = 2000;
			this.lmsTextBoxMagZoom.TabIndex = 12;
			this.lmsTextBoxMagZoom.Text = "0.0";
            if (!m_bCanDoZoom)
            {
                this.lmsTextBoxMagZoom.Hide();
            }
			// 
			// lmsLabel1
			// 
			this.lmsLabel1.Font = new System.Drawing.Font (VelmeTro.General.FontHelper.FontName, 8.249999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.lmsLabel1.LMSContextMenu = null;
			this.lmsLabel1.Location = new System.Drawing.Point (16, 128 + (m_bCanDoMagChanger ? 32 : 0) + (m_bCanDoPortMagChanger ? 32 : 0) + (m_bCanDoZoom ? 32 : 0));
			this.lmsLabel1.Name = "lmsLabel1";
			this.lmsLabel1.Size = new System.Drawing.Size (160, 16);
			this.lmsLabel1.TabIndex = 13;
			this.lmsLabel1.Text = "Binning Factor :";
			this.lmsLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lmsLabel2
			// 
			this.lmsLabel2.Font = new System.Drawing.Font (VelmeTro.General.FontHelper.FontName, 8.249999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.lmsLabel2.LMSContextMenu = null;
			this.lmsLabel2.Location = new System.Drawing.Point (16, 64);
			this.lmsLabel2.Name = "lmsLabel2";
			this.lmsLabel2.Size = new System.Drawing.Size (168, 16);
			this.lmsLabel2.TabIndex = 14;
			this.lmsLabel2.Text = "Magnification Objective :";
			this.lmsLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lmsLabel3
			// 
			this.lmsLabel3.Font = new System.Drawing.Font (VelmeTro.General.FontHelper.FontName, 8.249999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.lmsLabel3.LMSContextMenu = null;
			this.lmsLabel3.Location = new System.Drawing.Point (16, 128);
			this.lmsLabel3.Name = "lmsLabel3";
			this.lmsLabel3.Size = new System.Drawing.Size (168, 16);
			this.lmsLabel3.TabIndex = 15;
			this.lmsLabel3.Text = "Magnification Changer :";
			this.lmsLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lmsLabel3.Click += new System.EventHandler(this.lmsLabel3_Click);
            if (!m_bCanDoMagChanger)
            {
                this.lmsLabel3.Hide();
            }
			// 
			// lmsLabel4
			// 
			this.lmsLabel4.BackColor = System.Drawing.Color.FromArgb (((int) (((byte) (212)))), ((int) (((byte) (211)))), ((int) (((byte) (204)))));
			this.lmsLabel4.Font = new System.Drawing.Font (VelmeTro.General.FontHelper.FontName, 8.249999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.lmsLabel4.LMSContextMenu = null;
			this.lmsLabel4.Location = new System.Drawing.Point (16, 96);
			this.lmsLabel4.Name = "lmsLabel4";
			this.lmsLabel4.Size = new System.Drawing.Size (168, 16);
			this.lmsLabel4.TabIndex = 16;
			this.lmsLabel4.Text = "Magnification CMount :";
			this.lmsLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lmsAccepButton
			// 
			this.lmsAccepButton.BackColor = System.Drawing.Color.FromArgb (((int) (((byte) (212)))), ((int) (((byte) (211)))), ((int) (((byte) (204)))));
			this.lmsAccepButton.FixAlignment = true;
			this.lmsAccepButton.FixButtonSize = VelmeTro.GUI.ButtonSize.Medium;
			this.lmsAccepButton.Font = new System.Drawing.Font ("Microsoft Sans Serif", 8);
			this.lmsAccepButton.ForeColor = System.Drawing.Color.FromArgb (((int) (((byte) (255)))), ((int) (((byte) (255)))), ((int) (((byte) (255)))));
			this.lmsAccepButton.LMSContextMenu = null;
            this.lmsAccepButton.Location = new System.Drawing.Point(392, 296 + (m_bCanDoZoom?40:0));
			this.lmsAccepButton.Name = "lmsAccepButton";
			this.lmsAccepButton.SecondTextLine = "";
			this.lmsAccepButton.Size = new System.Drawing.Size (96, 25);
			this.lmsAccepButton.TabIndex = 17;
			this.lmsAccepButton.Text = "Accept";
			this.lmsAccepButton.Valid = false;
			this.lmsAccepButton.Click += new System.EventHandler (this.lmsAccepButton_Click);

			// 
			// lmsLabelPixelSize
			// 
			this.lmsLabelPixelSize.Font = new System.Drawing.Font (VelmeTro.General.FontHelper.FontName, 8.249999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.lmsLabelPixelSize.LMSContextMenu = null;
			this.lmsLabelPixelSize.Location = new System.Drawing.Point (16, 32);
			this.lmsLabelPixelSize.Name = "lmsLabelPixelSize";
			this.lmsLabelPixelSize.Size = new System.Drawing.Size (168, 16);
			this.lmsLabelPixelSize.TabIndex = 18;
            this.lmsLabelPixelSize.Text = "Theoretical Pixel Size [µm] :";
			this.lmsLabelPixelSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lmsLabel6
			// 
			this.lmsLabel6.Font = new System.Drawing.Font (VelmeTro.General.FontHelper.FontName, 8.249999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.lmsLabel6.LMSContextMenu = null;
			this.lmsLabel6.Location = new System.Drawing.Point (16, 160);
			this.lmsLabel6.Name = "lmsLabel6";
			this.lmsLabel6.Size = new System.Drawing.Size (176, 16);
			this.lmsLabel6.TabIndex = 19;
			this.lmsLabel6.Text = "Current Calibration Factor :";
			// 
			// lmsTextBoxObjectiveName
			// 
			this.lmsTextBoxObjectiveName.AutoSubmit = false;
			this.lmsTextBoxObjectiveName.BackColor = System.Drawing.Color.FromArgb (((int) (((byte) (224)))), ((int) (((byte) (223)))), ((int) (((byte) (218)))));
			this.lmsTextBoxObjectiveName.Border = true;
			this.lmsTextBoxObjectiveName.BorderColorBottom = System.Drawing.Color.FromArgb (((int) (((byte) (127)))), ((int) (((byte) (128)))), ((int) (((byte) (128)))));
			this.lmsTextBoxObjectiveName.BorderColorTop = System.Drawing.Color.FromArgb (((int) (((byte) (35)))), ((int) (((byte) (39)))), ((int) (((byte) (46)))));
			this.lmsTextBoxObjectiveName.Enabled = false;
			this.lmsTextBoxObjectiveName.Font = new System.Drawing.Font ("Arial", 8);
			this.lmsTextBoxObjectiveName.ForeColor = System.Drawing.Color.Black;
			this.lmsTextBoxObjectiveName.LMSContextMenu = null;
			this.lmsTextBoxObjectiveName.Location = new System.Drawing.Point (112, 32);
			this.lmsTextBoxObjectiveName.Name = "lmsTextBoxObjectiveName";
			this.lmsTextBoxObjectiveName.ReadOnly = true;
			this.lmsTextBoxObjectiveName.Size = new System.Drawing.Size (128, 20);
			this.lmsTextBoxObjectiveName.SubmitInterval = 2000;
			this.lmsTextBoxObjectiveName.TabIndex = 20;
			this.lmsTextBoxObjectiveName.Text = "\"\"";
			// 
			// lmsTextBoxImagePixelSize
			// 
			this.lmsTextBoxImagePixelSize.AutoSubmit = false;
			this.lmsTextBoxImagePixelSize.BackColor = System.Drawing.Color.FromArgb (((int) (((byte) (224)))), ((int) (((byte) (223)))), ((int) (((byte) (218)))));
			this.lmsTextBoxImagePixelSize.Border = true;
			this.lmsTextBoxImagePixelSize.BorderColorBottom = System.Drawing.Color.FromArgb (((int) (((byte) (127)))), ((int) (((byte) (128)))), ((int) (((byte) (128)))));
			this.lmsTextBoxImagePixelSize.BorderColorTop = System.Drawing.Color.FromArgb (((int) (((byte) (35)))), ((int) (((byte) (39)))), ((int) (((byte) (46)))));
			this.lmsTextBoxImagePixelSize.Enabled = false;
			this.lmsTextBoxImagePixelSize.Font = new System.Drawing.Font ("Arial", 8);
			this.lmsTextBoxImagePixelSize.ForeColor = System.Drawing.Color.Black;
			this.lmsTextBoxImagePixelSize.LMSContextMenu = null;
			this.lmsTextBoxImagePixelSize.Location = new System.Drawing.Point (200, 96);
			this.lmsTextBoxImagePixelSize.Name = "lmsTextBoxImagePixelSize";
			this.lmsTextBoxImagePixelSize.ReadOnly = true;
			this.lmsTextBoxImagePixelSize.Size = new System.Drawing.Size (48, 20);
			this.lmsTextBoxImagePixelSize.SubmitInterval = 2000;
			this.lmsTextBoxImagePixelSize.TabIndex = 21;
			this.lmsTextBoxImagePixelSize.Text = "0.0";
			// 
			// lmsLabel5
			// 
			this.lmsLabel5.Font = new System.Drawing.Font (VelmeTro.General.FontHelper.FontName, 8.249999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.lmsLabel5.LMSContextMenu = null;
			this.lmsLabel5.Location = new System.Drawing.Point (16, 32);
			this.lmsLabel5.Name = "lmsLabel5";
			this.lmsLabel5.Size = new System.Drawing.Size (64, 16);
			this.lmsLabel5.TabIndex = 22;
			this.lmsLabel5.Text = "Objective :";
			this.lmsLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lmsLabel7
			// 
			this.lmsLabel7.Font = new System.Drawing.Font (VelmeTro.General.FontHelper.FontName, 8.249999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.lmsLabel7.LMSContextMenu = null;
			this.lmsLabel7.Location = new System.Drawing.Point (16, 96);
			this.lmsLabel7.Name = "lmsLabel7";
			this.lmsLabel7.Size = new System.Drawing.Size (168, 16);
			this.lmsLabel7.TabIndex = 23;
			this.lmsLabel7.Text = "Image PixelSize :";
			this.lmsLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lmsCancelButton
			// 
			this.lmsCancelButton.BackColor = System.Drawing.Color.FromArgb (((int) (((byte) (212)))), ((int) (((byte) (211)))), ((int) (((byte) (204)))));
			this.lmsCancelButton.FixAlignment = true;
			this.lmsCancelButton.FixButtonSize = VelmeTro.GUI.ButtonSize.Medium;
			this.lmsCancelButton.Font = new System.Drawing.Font ("Microsoft Sans Serif", 8);
			this.lmsCancelButton.ForeColor = System.Drawing.Color.FromArgb (((int) (((byte) (255)))), ((int) (((byte) (255)))), ((int) (((byte) (255)))));
			this.lmsCancelButton.LMSContextMenu = null;
            this.lmsCancelButton.Location = new System.Drawing.Point(112, 296 + (m_bCanDoZoom?40:0));
			this.lmsCancelButton.Name = "lmsCancelButton";
			this.lmsCancelButton.SecondTextLine = "";
			this.lmsCancelButton.Size = new System.Drawing.Size (96, 25);
			this.lmsCancelButton.TabIndex = 24;
			this.lmsCancelButton.Text = "Cancel";
			this.lmsCancelButton.Valid = false;
			this.lmsCancelButton.Click += new System.EventHandler (this.lmsCancelButton_Click);
			// 
			// lmsFrameLabel1
			// 
			this.lmsFrameLabel1.Controls.Add (this.lmsTextBoxCameraPixelSize);
			this.lmsFrameLabel1.Controls.Add (this.lmsLabel8);
			this.lmsFrameLabel1.Controls.Add (this.lmsTextBoxObjectiveName);
			this.lmsFrameLabel1.Controls.Add (this.lmsLabel5);
			this.lmsFrameLabel1.Controls.Add (this.lmsTextBoxBinning);
			this.lmsFrameLabel1.Controls.Add (this.lmsLabel1);
			this.lmsFrameLabel1.Controls.Add (this.lmsLabel2);
			this.lmsFrameLabel1.Controls.Add (this.lmsTextBoxMagObjective);
			this.lmsFrameLabel1.Controls.Add (this.lmsTextBoxMagCMount);
			this.lmsFrameLabel1.Controls.Add (this.lmsTextBoxMagZoom);
			this.lmsFrameLabel1.Controls.Add (this.lmsLabel4);
			this.lmsFrameLabel1.Controls.Add (this.lmsLabel3);
			this.lmsFrameLabel1.Controls.Add (this.lmsTextBoxMagChanger);
			this.lmsFrameLabel1.Controls.Add (this.lmsTextBoxPortMagChanger);
			this.lmsFrameLabel1.Controls.Add(this.lmsLabel11);
            this.lmsFrameLabel1.Controls.Add(this.lmsLabelPortMagChanger);
			this.lmsFrameLabel1.Font = new System.Drawing.Font ("UniversCond", 8);
			this.lmsFrameLabel1.LMSContextMenu = null;
			this.lmsFrameLabel1.Location = new System.Drawing.Point (24, 48);
			this.lmsFrameLabel1.Name = "lmsFrameLabel1";
            this.lmsFrameLabel1.Size = new System.Drawing.Size(256, 224 + (m_bCanDoZoom?40:0));
			this.lmsFrameLabel1.TabIndex = 25;
			this.lmsFrameLabel1.Text = "Camera Settings";
			this.lmsFrameLabel1.Paint += new System.Windows.Forms.PaintEventHandler(this.lmsFrameLabel1_Paint);
			// 
			// lmsTextBoxCameraPixelSize
			// 
			this.lmsTextBoxCameraPixelSize.AutoSubmit = false;
			this.lmsTextBoxCameraPixelSize.BackColor = System.Drawing.Color.FromArgb (((int) (((byte) (224)))), ((int) (((byte) (223)))), ((int) (((byte) (218)))));
			this.lmsTextBoxCameraPixelSize.Border = true;
			this.lmsTextBoxCameraPixelSize.BorderColorBottom = System.Drawing.Color.FromArgb (((int) (((byte) (127)))), ((int) (((byte) (128)))), ((int) (((byte) (128)))));
			this.lmsTextBoxCameraPixelSize.BorderColorTop = System.Drawing.Color.FromArgb (((int) (((byte) (35)))), ((int) (((byte) (39)))), ((int) (((byte) (46)))));
			this.lmsTextBoxCameraPixelSize.Enabled = false;
			this.lmsTextBoxCameraPixelSize.Font = new System.Drawing.Font ("Arial", 8);
			this.lmsTextBoxCameraPixelSize.ForeColor = System.Drawing.Color.Black;
			this.lmsTextBoxCameraPixelSize.LMSContextMenu = null;
            this.lmsTextBoxCameraPixelSize.Location = new System.Drawing.Point(192, 160 + (m_bCanDoZoom ? 32 : 0) + (m_bCanDoMagChanger ? 32 : 0) + (m_bCanDoPortMagChanger ? 32 : 0));
			this.lmsTextBoxCameraPixelSize.Name = "lmsTextBoxCameraPixelSize";
			this.lmsTextBoxCameraPixelSize.ReadOnly = true;
			this.lmsTextBoxCameraPixelSize.Size = new System.Drawing.Size (48, 20);
			this.lmsTextBoxCameraPixelSize.SubmitInterval = 2000;
			this.lmsTextBoxCameraPixelSize.TabIndex = 24;
			this.lmsTextBoxCameraPixelSize.Text = "0.0";
			// 
			// lmsLabel8
			// 
			this.lmsLabel8.Font = new System.Drawing.Font ("UniversCond", 8);
			this.lmsLabel8.LMSContextMenu = null;

            this.lmsLabel8.Location = new System.Drawing.Point(16, 160 + (m_bCanDoZoom ? 32 : 0) + (m_bCanDoMagChanger ? 32 : 0) + (m_bCanDoPortMagChanger ? 32 : 0));
			this.lmsLabel8.Name = "lmsLabel8";
			this.lmsLabel8.Size = new System.Drawing.Size (168, 16);
			this.lmsLabel8.TabIndex = 23;
			this.lmsLabel8.Text = "Camera Pixel Size [µm] :";
			this.lmsLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lmsLabel11
            // 
            this.lmsLabel11.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 8.249999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmsLabel11.LMSContextMenu = null;
            this.lmsLabel11.Location = new System.Drawing.Point(16, 128 + (m_bCanDoMagChanger ? 32 : 0) + (m_bCanDoPortMagChanger ? 32 : 0));
            this.lmsLabel11.Name = "lmsLabel11";
            this.lmsLabel11.Size = new System.Drawing.Size(168, 16);
            this.lmsLabel11.TabIndex = 24;
            this.lmsLabel11.Text = "Magnification Zoom :";
            this.lmsLabel11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            if (!m_bCanDoZoom)
            {
                this.lmsLabel11.Hide();
            }
			// 
			// lmsFrameLabel2
			// 
			this.lmsFrameLabel2.Controls.Add (this.lmsLabel10);
			this.lmsFrameLabel2.Controls.Add (this.lmsTextBoxStoredCalibrationFactor);
			this.lmsFrameLabel2.Controls.Add (this.lmsLabel9);
			this.lmsFrameLabel2.Controls.Add (this.lmsTextBoxPhysicalROILength);
			this.lmsFrameLabel2.Controls.Add (this.lmsTextBoxTheoreticalPixelSize);
			this.lmsFrameLabel2.Controls.Add (this.lmsLabelPixelSize);
			this.lmsFrameLabel2.Controls.Add (this.lmsTextBoxImagePixelSize);
			this.lmsFrameLabel2.Controls.Add (this.lmsLabel7);
			this.lmsFrameLabel2.Controls.Add (this.lmsLabel6);
			this.lmsFrameLabel2.Controls.Add (this.lmsTextBoxCalFactor);
			this.lmsFrameLabel2.Font = new System.Drawing.Font ("UniversCond", 8);
			this.lmsFrameLabel2.LMSContextMenu = null;
			this.lmsFrameLabel2.Location = new System.Drawing.Point (304, 48);
			this.lmsFrameLabel2.Name = "lmsFrameLabel2";
            this.lmsFrameLabel2.Size = new System.Drawing.Size(264, 224 + (m_bCanDoZoom?40:0));
			this.lmsFrameLabel2.TabIndex = 26;
			this.lmsFrameLabel2.Text = "Calibration Data";
			// 
			// lmsLabel10
			// 
			this.lmsLabel10.Font = new System.Drawing.Font ("UniversCond", 8);
			this.lmsLabel10.LMSContextMenu = null;
			this.lmsLabel10.Location = new System.Drawing.Point (16, 128);
			this.lmsLabel10.Name = "lmsLabel10";
			this.lmsLabel10.Size = new System.Drawing.Size (176, 16);
			this.lmsLabel10.TabIndex = 27;
			this.lmsLabel10.Text = "Previous Calibration Factor :";
			this.lmsLabel10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lmsTextBoxStoredCalibrationFactor
			// 
			this.lmsTextBoxStoredCalibrationFactor.AutoSubmit = false;
			this.lmsTextBoxStoredCalibrationFactor.BackColor = System.Drawing.Color.FromArgb (((int) (((byte) (224)))), ((int) (((byte) (223)))), ((int) (((byte) (218)))));
			this.lmsTextBoxStoredCalibrationFactor.Border = true;
			this.lmsTextBoxStoredCalibrationFactor.BorderColorBottom = System.Drawing.Color.FromArgb (((int) (((byte) (127)))), ((int) (((byte) (128)))), ((int) (((byte) (128)))));
			this.lmsTextBoxStoredCalibrationFactor.BorderColorTop = System.Drawing.Color.FromArgb (((int) (((byte) (35)))), ((int) (((byte) (39)))), ((int) (((byte) (46)))));
			this.lmsTextBoxStoredCalibrationFactor.Enabled = false;
			this.lmsTextBoxStoredCalibrationFactor.Font = new System.Drawing.Font ("Arial", 8);
			this.lmsTextBoxStoredCalibrationFactor.ForeColor = System.Drawing.Color.Black;
			this.lmsTextBoxStoredCalibrationFactor.LMSContextMenu = null;
			this.lmsTextBoxStoredCalibrationFactor.Location = new System.Drawing.Point (200, 128);
			this.lmsTextBoxStoredCalibrationFactor.Name = "lmsTextBoxStoredCalibrationFactor";
			this.lmsTextBoxStoredCalibrationFactor.ReadOnly = true;
			this.lmsTextBoxStoredCalibrationFactor.Size = new System.Drawing.Size (48, 20);
			this.lmsTextBoxStoredCalibrationFactor.SubmitInterval = 2000;
			this.lmsTextBoxStoredCalibrationFactor.TabIndex = 26;
			this.lmsTextBoxStoredCalibrationFactor.Text = "0.0";
			// 
			// lmsLabel9
			// 
			this.lmsLabel9.Font = new System.Drawing.Font ("UniversCond", 8);
			this.lmsLabel9.LMSContextMenu = null;
			this.lmsLabel9.Location = new System.Drawing.Point (16, 64);
			this.lmsLabel9.Name = "lmsLabel9";
			this.lmsLabel9.Size = new System.Drawing.Size (176, 16);
			this.lmsLabel9.TabIndex = 25;
			this.lmsLabel9.Text = "Physical Length [µm] :";
			this.lmsLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lmsTextBoxPhysicalROILength
			// 
			this.lmsTextBoxPhysicalROILength.AutoSubmit = false;
			this.lmsTextBoxPhysicalROILength.BackColor = System.Drawing.Color.White;
			this.lmsTextBoxPhysicalROILength.Border = true;
			this.lmsTextBoxPhysicalROILength.BorderColorBottom = System.Drawing.Color.FromArgb (((int) (((byte) (127)))), ((int) (((byte) (128)))), ((int) (((byte) (128)))));
			this.lmsTextBoxPhysicalROILength.BorderColorTop = System.Drawing.Color.FromArgb (((int) (((byte) (35)))), ((int) (((byte) (39)))), ((int) (((byte) (46)))));
			this.lmsTextBoxPhysicalROILength.Font = new System.Drawing.Font ("Arial", 8);
            this.lmsTextBoxPhysicalROILength.ForeColor = System.Drawing.Color.Black;
			this.lmsTextBoxPhysicalROILength.LMSContextMenu = null;
			this.lmsTextBoxPhysicalROILength.Location = new System.Drawing.Point (200, 64);
			this.lmsTextBoxPhysicalROILength.Name = "lmsTextBoxPhysicalROILength";
			this.lmsTextBoxPhysicalROILength.Size = new System.Drawing.Size (48, 20);
			this.lmsTextBoxPhysicalROILength.SubmitInterval = 2000;
			this.lmsTextBoxPhysicalROILength.TabIndex = 24;
			this.lmsTextBoxPhysicalROILength.Text = m_PixelSize.ToString();
			this.lmsTextBoxPhysicalROILength.TextSubmitted += new EventHandler(OnTextSubmittet);
			// 
			// FormCameraCalibrationDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size (5, 13);
            this.ClientSize = new System.Drawing.Size(592, 344 + (m_bCanDoZoom ? 40 : 0));
			this.Controls.Add (this.lmsFrameLabel2);
			this.Controls.Add (this.lmsFrameLabel1);
			this.Controls.Add (this.lmsCancelButton);
			this.Controls.Add (this.lmsAccepButton);
			this.MaximizeButton = false;
			this.MinimizeButton = false;
			this.Name = "FormCameraCalibrationDialog";
			this.Resizeable = false;
			this.Text = "Camera Calibration";
			this.Controls.SetChildIndex (this.lmsAccepButton, 0);
			this.Controls.SetChildIndex (this.MinimizeBtnBox, 0);
			this.Controls.SetChildIndex (this.MaximizeBtnBox, 0);
			this.Controls.SetChildIndex (this.CloseBtnBox, 0);
			this.Controls.SetChildIndex (this.lmsCancelButton, 0);
			this.Controls.SetChildIndex (this.lmsFrameLabel1, 0);
			this.Controls.SetChildIndex (this.lmsFrameLabel2, 0);
			this.lmsFrameLabel1.ResumeLayout (false);
			this.lmsFrameLabel2.ResumeLayout (false);
			this.ResumeLayout (false);
		}
        #endregion

		/// <summary>
		/// Handles the submitted length in micrometres. The text is parsed in the current culture
		/// and divided by 1e6, so "25" is stored as 2.5e-5 m in both the entry and the static
		/// m_PixelSize. Any parse failure is swallowed, and in that case the entry and m_PixelSize
		/// keep their previous values.
		/// </summary>
		private void OnTextSubmittet(object sender, EventArgs e)
		{
			double the_Value = 1;
			try
			{
				the_Value = Convert.ToDouble(lmsTextBoxPhysicalROILength.Text, CultureInfo.CurrentCulture);
				the_Value = the_Value / System.Math.Pow(10, 6);
				m_DataEntries.CalibrationPhysicalROILength.Set(the_Value);
                m_PixelSize = the_Value;
                // Processes the change on this observer right away, so the display refreshes
                // without waiting for a global update.
                m_Observer.Update();
			}
            catch (Exception)
			{
			}
		}
		
		/// <summary>
		/// Reads the factor from the dialog's CalibrationFactor entry and writes it to the server
		/// node. The dialog stays open afterwards.
		/// </summary>
		private void lmsAccepButton_Click(object sender, EventArgs e)
		{
            
			// Check the new navigation factor.
			double newCalFactor = (double)m_DataEntries.CalibrationFactor.Get();
			// An exact zero is refused with a message, and zero is the entry's initial value, so
			// the server keeps its factor until another value has been set on the entry.
			if (newCalFactor == 0)
			{
				VelmeTro.GUI.RALVONOMessageBox.Show("The calibration factor is not valid");
				return;
			}

			// Set new factor to target navigation variable.

			HWServerConnection.ServerStateNode_Root.Instance.Camera.Calibration.CalibrationFactor.Set(newCalFactor);
            
			// Propagates the new server value to all observers, including this dialog's own
			// UpdateCalibrationFactor path.
			SubjectManager.Update();
		}

		/// <summary>
		/// Clears the ROI set that the constructor added before closing.
		/// </summary>
		private void lmsCancelButton_Click(object sender, EventArgs e)
		{
			// Clears the ROISet.
			ROISet roiSet = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_Camera_Calibration);
			// Skips clearing when the repository returns no set for the calibration ID.
			if (roiSet != null)
			{
				roiSet.Clear();
			}
			// Close the dialog.
			this.Close();
		}


		/// <summary>
		/// Wired to the Camera Settings frame's Paint event in InitializeComponent. It does
		/// nothing.
		/// </summary>
		private void lmsFrameLabel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		
		}

        /// <summary>
        /// Wired to the Magnification Changer label's Click event. It does nothing.
        /// </summary>
        private void lmsLabel3_Click(object sender, EventArgs e)
        {

        }

		#region Help 

		/// <summary>
		/// Sets the global help ID for this window and then runs this dialog's observer update.
		/// </summary>
		private void FormCameraCalibrationDialog_HelpClicked(object sender, EventArgs e)
		{
			(GUISubjectNode.Instance.HelpID as ITSubjectEntry<string>).Set("ModuleFluorochromeWFCamera");
			m_Observer.Update();
		}

		#endregion

	}
}
