/*
 * Guides a calibration that measures how far the bleach point lies from a crosshair placed in the
 * viewer, and stores that distance as X and Y correction offsets in the server state tree. The
 * constructor registers an observer on server nodes, builds the controls and switches bleach point
 * calibration on. A one-shot timer then rebuilds the bleach ROI, reads the bleach time and sets
 * PrepareSettings. The Calibrate control starts the calibration command, and OnUpdateObserver
 * reacts when it finishes and when the scan state changes. Set Calibration computes the offsets,
 * fades the form out and closes it, and Dispose restores the server state while the static open
 * flag is set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using SoftwarePatterns;
using VelmeTro.GUI;

// own
using LASLife.Commands;
using HWServerConnection;
using GUISubject;
using LASLife.Viewer.Decorator;
using GUISubject.SubjectNodes;
using LASLife.Controls;
using BRABETIX;
using MultipleViewerSubjectNode = LASLife.Viewer.ViewerControlMultiple.SubjectNode;

namespace LASLife.FCSWizard
{
/// <summary>
/// The static m_IsOpen flag is shared by every instance: the constructor sets it at its end and
/// Dispose clears it, so it reflects whichever dialog was last created or disposed.
/// </summary>
public class BeamParkCalibrationDialog : LMSForm
{
    protected void DlgClose()
    {
        Close();
    }
    
	/// <summary>
	/// One-shot timer started by the constructor at 500 ms; its Tick stops it first, so the ROI
	/// setup it performs runs once, after the form has been built.
	/// </summary>
	Timer  m_Timer = new Timer();
	/// <summary>
	/// Fade-out timer, created in the constructor and started only by the Set Calibration click;
	/// each tick lowers Opacity by 0.1.
	/// </summary>
	Timer  m_TimerOpacity;
	    
	/// <summary>
	/// Character code compared with KeyChar in OnNumericKeyPress, so that backspace gets past the
	/// digit filter.
	/// </summary>
	const int BACKSPACE = 8;

	#region Class Interface
    /// <summary>
    /// Read through DoClose and IsOpenDlg, and checked by Dispose to decide whether server state
    /// must be restored.
    /// </summary>
    private static bool m_IsOpen = false;
    /// <summary>
    /// The getter returns the same open flag as IsOpenDlg; setting it to false before disposal
    /// makes Dispose skip its restore block.
    /// </summary>
    public static bool DoClose { get { return m_IsOpen; } set { m_IsOpen = value; } }
   
    /// <summary>
    /// The steps run in a fixed order: observer registration, a reset of the prepare and restore
    /// flags, building the controls, activating calibration, and finally starting the delayed ROI
    /// setup.
    /// </summary>
    public BeamParkCalibrationDialog()
    {
 		// Fetches the ROI set under the repository's fixed FCS beampark ID; the timer tick clears
 		// this shared set and refills it.
 		m_bleachROISet = CommonDataStructures.ROIs.ROIRepository.Instance.
            GetROISet(CommonDataStructures.ROIs.ROIRepository.ROISetID_FCSBeamparkROIScan);
 
		// OnUpdateObserver reacts only to IsCalibrateFinished, the two offsets, ScanState and
		// CrosshairPosition; the other registered nodes raise updates that it ignores.
		m_Observer = SubjectManager.CreateObserver("BeamParkCalibrationDialog");
        m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
        m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FCS.IsCalibrateFinished);      
        m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FCS.CorrectionOffsetX);      
        m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FCS.CorrectionOffsetY);      
        m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FCS.PrepareSettings);      
        m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FCS.RestoreSettings);      
        m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FCS.IsRunning);      
        m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ZPosition);
        m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ScanState);
        m_Observer.Register(ServerStateNode_Root.Instance.Confocal.ROIScan.CurrentBleachPoint);
        m_Observer.Register(MultipleViewerSubjectNode.Instance.CrosshairPosition);
        m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FRAP.UseBleachMode);
        m_Observer.Register(ServerStateNode_Root.Instance.Confocal.ROIScan.EnableBleachScan);
    
        // Both flags start out false, so the later Set(true) calls register as changes;
        // PrepareSettings becomes true only in the timer tick, after the ROI exists.
        ServerStateNode_Root.Instance.Acquire.FCS.PrepareSettings.Set(false);
        ServerStateNode_Root.Instance.Acquire.FCS.RestoreSettings.Set(false);
  
        // Throughout this class each Set on a server or viewer node is followed by
        // m_Observer.Update(); keep that pairing when adding new writes.
        m_Observer.Update();
           
        m_ViewerSubject = MultipleViewerSubjectNode.Instance;
		// InitializeComponent must run before InitializeControls, because InitializeControls reads
		// and moves the controls it creates.
		InitializeComponent();
        InitModule();
        InitializeControls();
        // Sends the activate value 1; Dispose sends 0 when the dialog was open.
        EnableBleachPointCalibration(true);
        
        // hack, for unknown reason the update didnt get through to the state controls
        // at least with some camera controls :(
        // so a command is triggered with small delay.
        System.Threading.Thread.Sleep(200);
        m_Observer.Update();
        
        // The open flag is set only after setup has finished, so if the constructor throws before
        // this point, Dispose skips the restore block.
        m_IsOpen = true;        
        MaximizeButton = false;
        CenterToParent();
        // Passing the components container ties the timer's lifetime to the form's own component
        // disposal.
        m_TimerOpacity = new Timer(this.components);
		m_TimerOpacity.Tick += new EventHandler(m_TimerOpacity_Tick);
		Shadow = false;
		
		m_Timer.Tick += new EventHandler(m_Timer_Tick);
		m_Timer.Interval = 500;
		m_Timer.Start();
    }

    /// <summary>
    /// The Name set here doubles as the help ID that the help handler publishes.
    /// </summary>
    private void InitModule()
    {
        this.Name = "BeamParkCalibrationDialog";
        HelpIcon = true;
        HelpClicked += new EventHandler(BeamParkCalibrationDialog_HelpClicked);
    }

    /// <summary>
    /// Writes the form Name into the GUI help ID node, which is how a help request is passed on.
    /// </summary>
    private void BeamParkCalibrationDialog_HelpClicked(object sender, EventArgs e)
    {
        GUISubjectNode.Instance.HelpID.Set(this.Name);
        m_Observer.Update();
    }

		/// <summary>
		/// Stops the timer before doing any work, so the tick runs once. The order matters: clear
		/// the set, add a fixed ROI, read the bleach time from the boxes, and only then allow
		/// preparation.
		/// </summary>
		private void m_Timer_Tick(object sender, EventArgs e)
		{
			m_Timer.Stop();
			ClearBleachROI();
			// NoAction makes CreateBleachROI set the ROI action to none and its transform type to
			// None, so the bleach point cannot be moved or resized in the viewer.
			TaldeVel.EROIAction roiAction = TaldeVel.EROIAction.eROIA_NoAction;
            CreateBleachROI(roiAction);
			SetBleachTime();
            ServerStateNode_Root.Instance.Acquire.FCS.PrepareSettings.Set(true);
            m_Observer.Update();
		}
    #endregion

    #region Event Handling
    /// <summary>
    /// Handling update events
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnUpdateObserver(object sender, EventArgs e)
    {
        // Calibrate finished and therefore return to normal state
        if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FCS.IsCalibrateFinished))
        {
 			// On finish, the code marks calibration done, unchecks the Calibrate control, enables
 			// Set Calibration, captures a single frame and makes sure bleach scan is on.
 			bool bIsCalibrateFinished = ServerStateNode_Root.Instance.Acquire.FCS.IsCalibrateFinished.Get();           
            if(bIsCalibrateFinished)
            {
                m_bIsCalibrateDone = true;
                m_bIsCalibrateRunning = false;

                lmsStateInfoControlCalibrate.Checked = false;
                lmsStateInfoControlCalibrate.Update();
                lmsButtonSetCalib.Enabled = true;

                // Resetting to false lets the next calibration's true arrive as a change, so this
                // branch runs again; the Calibrate click also resets it before starting.
                ServerStateNode_Root.Instance.Acquire.FCS.IsCalibrateFinished.Set(false);
                m_Observer.Update();

                RunSingleCapture();		
			
				bool isEnabledBleachScan = ServerStateNode_Root.Instance.Confocal.ROIScan.EnableBleachScan.Get();
				if (!isEnabledBleachScan)
				{
					ServerStateNode_Root.Instance.Confocal.ROIScan.EnableBleachScan.Set(true);
					m_Observer.Update();
				}          
            }            
        }
        
		if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FCS.CorrectionOffsetX))
        {
			// Shown rounded to 4 decimals, the same as UpdateOffsets; for example 0.012345 is
			// displayed as "0.0123".
			m_OffsetX = (double)ServerStateNode_Root.Instance.Acquire.FCS.CorrectionOffsetX.Get(); 
            lmsTextBoxXoffset.Text = Convert.ToString(Math.Round(m_OffsetX, 4));
        }

		if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FCS.CorrectionOffsetY))
        {
			m_OffsetY = (double)ServerStateNode_Root.Instance.Acquire.FCS.CorrectionOffsetY.Get();
            lmsTextBoxYoffset.Text = Convert.ToString(Math.Round(m_OffsetY, 4));
        }

		if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ScanState))
		{
			// Three cases follow. If the scanner is idle and FCS is not running, every control is
			// disabled, the close button included. If it is scanning after a finished calibration
			// with no FCS running, the viewer switches to crosshair mode. If it is scanning while
			// the Calibrate control is unchecked, the controls are enabled. When idle with FCS
			// running, nothing changes.
			EScanState scanState = (EScanState)ServerStateNode_Root.Instance.Acquire.ScanState.Get();
			bool isNormalScanning = (scanState != EScanState.eScanIdle);
			bool isFCSRunning = ServerStateNode_Root.Instance.Acquire.FCS.IsRunning.Get();
			
			if (!isNormalScanning && !isFCSRunning)
            {
				DisableControls();
            }

			if (isNormalScanning && m_bIsCalibrateDone && !isFCSRunning)
			{
				CreateCrosshairViewer();			
			}

			if ((isNormalScanning == true) && lmsStateInfoControlCalibrate.Checked == false)
			{
				EnableControls();
			}
		}

		if (m_Observer.HasEntryChanged(MultipleViewerSubjectNode.Instance.CrosshairPosition))
		{
			// The crosshair is cached only during the NextPointOffset step; CalculateROIOffset
			// reads the position again in any case.
			EFCS_Step fcsStep = (EFCS_Step)ServerStateNode_Root.Instance.Acquire.FCS.CurrentFCSStep.Get();
			if (fcsStep == EFCS_Step.NextPointOffset)
			{
				currCrossHairPos = 
					MultipleViewerSubjectNode.Instance.CrosshairPosition.Get();
			}
		}
	}

    /// <summary>
    /// The timer is disposed and then base.Dispose runs. While the dialog is open, the restore
    /// block stops preparation, requests a settings restore, leaves crosshair mode, captures a
    /// frame if calibration finished, rebuilds the beampark ROI scan in bleach point mode,
    /// deactivates calibration and, inside the FCS wizard, turns bleach scan off.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        m_Timer.Dispose();
        base.Dispose(disposing);

        if (m_IsOpen)
        {
            // disallow to prepare again
            ServerStateNode_Root.Instance.Acquire.FCS.PrepareSettings.Set(false);

            RestoreSettings();
            DisposeCrossHair();

            if (m_bIsCalibrateDone)
            {
                RunSingleCapture();
            }
            
			EFrapBleachMode bleachMode = (EFrapBleachMode)ServerStateNode_Root.Instance.Acquire.FRAP.UseBleachMode.Get();
			if (bleachMode == EFrapBleachMode.eBM_Bleachpoint)
			{
				CreateBeamparkROIScan();
			}
			
			EnableBleachPointCalibration(false);
			
			bool isFCSWizard = GUISubjectNode.Instance.IsFCSwizard.Get();
			if (isFCSWizard)
			{
				bool isEnabledBleachScan = ServerStateNode_Root.Instance.Confocal.ROIScan.EnableBleachScan.Get();
				if (isEnabledBleachScan)
				{
					ServerStateNode_Root.Instance.Confocal.ROIScan.EnableBleachScan.Set(false);
					m_Observer.Update();
				}
			}
        }

        // The observer is disposed only after the restore block, because that block still calls
        // m_Observer.Update().
        if(m_Observer != null)
        {
            m_Observer.Dispose();
            m_Observer = null;
        }
        
        // A repeated Dispose call finds the flag false and m_Observer null, and so skips both
        // blocks.
        m_IsOpen = false;
    }

    /// <summary>
    /// Created in the constructor and set to null in Dispose; every Update call in this class
    /// depends on it.
    /// </summary>
    IObserver m_Observer;
    System.Windows.Forms.ToolTip toolTip1;
    private System.Windows.Forms.HelpProvider helpProvider1;
    private System.Windows.Forms.Label label6;
    private ArrowControl arrowControl1;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label label4;
    private ArrowControl arrowControl2;
    private ArrowControl arrowControl3;
    private ArrowControl arrowControl4;
    private System.Windows.Forms.Label labelHour;
    private System.Windows.Forms.Label labelMin;
    private System.Windows.Forms.Label labelSeconds;
    private System.Windows.Forms.Label labelMilliSeconds;
    private LMSStateInfoControl lmsStateInfoControlCalibrate;
    private LMSButton lmsButtonSetCalib;
    private RALVONOTextBox lmsTextBoxHours;
    private RALVONOTextBox lmsTextBoxMinutes;
    private RALVONOTextBox lmsTextBoxSeconds;
    private RALVONOTextBox lmsTextBoxMilliSeconds;
    private System.ComponentModel.IContainer components;
    #endregion
       
 
    #region Dialog Interaction
    //
    // members
    //
    bool m_bIsCalibrateRunning = false;
	/// <summary>
	/// Set when a finish notification arrives and cleared when a new calibration starts; it gates
	/// crosshair mode and the final capture in Dispose.
	/// </summary>
	bool m_bIsCalibrateDone = false;
    /// <summary>
    /// The shared ROI set that holds the single bleach point ROI used by SetROIAttachment and
    /// CalculateROIOffset.
    /// </summary>
    CommonDataStructures.ROIs.ROISet m_bleachROISet;
    CommonDataStructures.ROIs.SingleROI m_ROI;
    /// <summary>
    /// Replaced by GetImageTransform each time the offset is calculated.
    /// </summary>
    CommonDataStructures.ScaleTransform m_TheTransform = new CommonDataStructures.ScaleTransform();
    double m_OffsetX = 0;
    double m_OffsetY = 0;
    private RALVONOFrameLabel lmsFrameLabel1;
    private RALVONOTextBox lmsTextBoxXoffset;
    private RALVONOTextBox lmsTextBoxYoffset;
    private LMSLabel lmsLabelXOffset;
    private LMSLabel lmsLabelYOffset;
    /// <summary>
    /// Total bleach time in milliseconds, computed by SetBleachTime and written to the ROI
    /// attachment's Duration.
    /// </summary>
    uint m_nTimeBleachMs = 0;
    Point currCrossHairPos;
    
    private MultipleViewerSubjectNode m_ViewerSubject;

		
 
    /// <summary>
    /// Calibrate is disabled while the scanner is idle. The time boxes are set to 0 h 0 m 0 s 100
    /// ms, which overrides the designer's 15 seconds, and the offsets are loaded from the server.
    /// In bleach point mode the first step is hidden and every later control moves up 100 px; the
    /// frame then sits at 532, so its bottom is 604 and Height becomes 634.
    /// </summary>
    protected void InitializeControls()
    {
        EScanState scanState = (EScanState)ServerStateNode_Root.Instance.Acquire.ScanState.Get();
        bool isNormalScanning = (scanState != EScanState.eScanIdle);
        if (!isNormalScanning)
        {
            lmsStateInfoControlCalibrate.Enabled = false;
        }
        
        lmsTextBoxHours.Text = "0";
        lmsTextBoxMinutes.Text = "0";
        lmsTextBoxSeconds.Text = "0";
        lmsTextBoxMilliSeconds.Text = "100";

        m_OffsetX = (double)ServerStateNode_Root.Instance.Acquire.FCS.CorrectionOffsetX.Get(); 
        m_OffsetY = (double)ServerStateNode_Root.Instance.Acquire.FCS.CorrectionOffsetY.Get();
        UpdateOffsets();

		EFrapBleachMode bleachMode = (EFrapBleachMode)ServerStateNode_Root.Instance.Acquire.FRAP.UseBleachMode.Get();
		if (bleachMode == EFrapBleachMode.eBM_Bleachpoint)
		{
            arrowControl1.Hide();
            label6.Hide();
			int diff = 100;
			arrowControl2.Location = new Point(144, 224 - diff); 
			arrowControl3.Location = new Point(144, 376 - diff);
			arrowControl4.Location = new Point(144, 504 - diff);  
			label1.Location = new Point(84, 152 - diff);
			label2.Location = new Point(84, 288 - diff);
			label3.Location = new Point(76, 440 - diff);
			label4.Location = new Point(76, 560 - diff);
			labelHour.Location = new Point(104, 184 - diff);
			labelMin.Location = new Point(152, 184 - diff);
			labelSeconds.Location = new Point(200, 184 - diff);
			labelMilliSeconds.Location = new Point(248, 184 - diff);
			lmsStateInfoControlCalibrate.Location = new Point(93, 320 - diff);
			lmsButtonSetCalib.Location = new Point(93, 592 - diff);
			lmsTextBoxHours.Location = new Point(72, 176 - diff);
			lmsTextBoxMinutes.Location = new Point(120, 176 - diff);
			lmsTextBoxSeconds.Location = new Point(168, 176 - diff);
			lmsTextBoxMilliSeconds.Location = new Point(216, 176 - diff);
			lmsFrameLabel1.Location = new Point(52, 632 - diff);
			Height = lmsFrameLabel1.Bottom + 30;
		}
	  }

    /// <summary>
    /// Rounds to 4 decimals for display only; m_OffsetX and m_OffsetY keep full precision.
    /// </summary>
    protected void UpdateOffsets()
    {
        lmsTextBoxXoffset.Text = Convert.ToString(Math.Round(m_OffsetX, 4));
        lmsTextBoxYoffset.Text = Convert.ToString(Math.Round(m_OffsetY, 4));
    }

    /// <summary>
    /// Builds a TimeSpan from all four boxes and takes its total milliseconds; for example 0 h 1 m
    /// 15 s 100 ms gives 75100. If a box is empty or a number overflows Int32, a message is shown
    /// and m_nTimeBleachMs keeps its previous value.
    /// </summary>
    protected void SetBleachTime()
    {
        try
        {
            int days = 0;
            int hours = Convert.ToInt32(lmsTextBoxHours.Text);
            int minutes = Convert.ToInt32(lmsTextBoxMinutes.Text);
            int seconds = Convert.ToInt32(lmsTextBoxSeconds.Text);
            int milliseconds = Convert.ToInt32(lmsTextBoxMilliSeconds.Text);

            TimeSpan ts = new TimeSpan(days, hours, minutes, seconds, milliseconds);
            m_nTimeBleachMs = (uint)ts.TotalMilliseconds;
        }
        catch (Exception exp)
        {
            DebugSystem.Trace(exp.ToString());
            Console.WriteLine("Exception :" + exp.Message);
            RALVONOMessageBox.Show("Sorry, this is not a valid number.");
        }
    }

    /// <summary>
    /// Each submit handler recomputes the time from all four boxes, not only from the one that
    /// changed.
    /// </summary>
    private void lmsTextBoxHours_TextSubmitted(object sender, EventArgs e)
    {
        SetBleachTime();
    }   

    private void lmsTextBoxMinutes_TextSubmitted(object sender, EventArgs e)
    {
        SetBleachTime();
    }

    private void lmsTextBoxSeconds_TextSubmitted(object sender, EventArgs e)
    {
        SetBleachTime();
    }

    private void lmsTextBoxMilliSeconds_TextSubmitted(object sender, EventArgs e)
    {
        SetBleachTime();
    }

    // just allow numbers and bakctspace
    // must be numeric custom event handler
    // therfore, cant call base methode
    private void OnNumericKeyPress(object sender, KeyPressEventArgs e)
    {
        if ((!char.IsNumber(e.KeyChar) && e.KeyChar != BACKSPACE))
        {
            e.Handled = true;
        }
    }   

    /// <summary>
    /// CalculateROIOffset computes and publishes the offsets. The dialog is not closed here;
    /// m_TimerOpacity_Tick closes it once the fade is complete.
    /// </summary>
    private void lmsButtonSetCalib_Click(object sender, EventArgs e)
    {
        CalculateROIOffset();

		
        ServerStateNode_Root.Instance.Acquire.FCS.CorrectionOffsetX.Set(m_OffsetX);
        ServerStateNode_Root.Instance.Acquire.FCS.CorrectionOffsetY.Set(m_OffsetY);  
        m_Observer.Update();
        // fade out before closing the dialog
		m_TimerOpacity.Start();
    }

		/// <summary>
		/// Opacity falls from 1.0 by 0.1 per tick at the Windows Forms default interval of 100 ms;
		/// after about nine ticks it reaches 0.1 or less, and the form is closed and disposed.
		/// </summary>
		private void m_TimerOpacity_Tick(object sender, EventArgs e)
		{
			m_Observer.Update();
			Opacity -= 0.1;
			if (Opacity <= 0.1)
			{
				m_TimerOpacity.Stop();
				Close();
				Dispose();
			}
		}

    /// <summary>
    /// When no calibration is running, the click stores bleach time and Z on the ROI, selects
    /// bleach point 0, resets the finish flag and starts calibration for the active experiment,
    /// then disables Set Calibration until the finish arrives. Otherwise it stops FCS, but only if
    /// FCS is running.
    /// </summary>
    private void lmsStateInfoControlCalibrate_Click(object sender, EventArgs e)
    {
        if (!m_bIsCalibrateRunning)
        {
            SetROIAttachment();

            ServerStateNode_Root.Instance.Confocal.ROIScan.CurrentBleachPoint.Set(0);
            m_Observer.Update();
            
            
            // reset finish state first
            ServerStateNode_Root.Instance.Acquire.FCS.IsCalibrateFinished.Set(false);
            m_Observer.Update();

            Command_FCS_StartCalibration cmdFCSCalib = new Command_FCS_StartCalibration();
            int currExpId = ExpTreeSubjectNode.Instance.SelectedElementID.Get();
            int activeExpId = Command_StartAcquiring_Base.GetCurrentExperimentID(currExpId);
            cmdFCSCalib.CurrentDCObjectID = activeExpId;
            cmdFCSCalib.Do();    
            m_bIsCalibrateRunning = true;

            lmsButtonSetCalib.Enabled = false;

            m_bIsCalibrateDone = false;
        }
        else
        {
            if (ServerStateNode_Root.Instance.Acquire.FCS.IsRunning.Get())
            {
                Command_FCS_Stop cmdStop = new Command_FCS_Stop();
                cmdStop.Do();
            }
        }  
    }

    /// <summary>
    /// Only raises the server's RestoreSettings flag; Dispose calls this before it leaves crosshair
    /// mode.
    /// </summary>
    private void RestoreSettings()
    {
        ServerStateNode_Root.Instance.Acquire.FCS.RestoreSettings.Set(true);
        m_Observer.Update();
    }

    /// <summary>
    /// Needs at least one ROI in the set. The ROI centre and the crosshair, mapped to world units,
    /// are subtracted; the difference is converted to a screen length and then divided by the image
    /// size in pixels. Example: at a linear scale of 512 px over 100 units, a difference of 2 gives
    /// 10.24 px, and 10.24 / 512 = 0.02. The result is positive when the ROI centre has the larger
    /// coordinate.
    /// </summary>
    private void CalculateROIOffset()
    {
        // get values (world coordinates) from ROI
        CommonDataStructures.ROIs.ROI roi = m_bleachROISet[0] as CommonDataStructures.ROIs.ROI;
  	
        float cX, cY; // center
        cX = roi.TransformedBounds.XBounds.Center;
        cY = roi.TransformedBounds.YBounds.Center;

        // get values from crosshair (screen coordinates)
        currCrossHairPos = 
            MultipleViewerSubjectNode.Instance.CrosshairPosition.Get();
        float midX = currCrossHairPos.X;
        float midY = currCrossHairPos.Y;

        m_TheTransform = GetImageTransform();

        float roiWorldCoords_X = (float)m_TheTransform.TransScreenToWorld_X(midX);
        float roiWorldCoords_Y = (float)m_TheTransform.TransScreenToWorld_Y(midY);

        // calculate difference between the two
        float diffValue_X = cX - roiWorldCoords_X;
        float diffValue_Y = cY - roiWorldCoords_Y;

        // convert diff to correction value
        // first to screen length
        double x_ScreenValue = m_TheTransform.TransWorldToScreenLenght_DX(diffValue_X);
        double y_ScreenValue = m_TheTransform.TransWorldToScreenLenght_DY(diffValue_Y);
        
        // then form screen lenght to correction percentage (in ciorrection db)
        float heightViewerImage = m_TheTransform.DrawingArea.Height;
        float widthViewerImage  = m_TheTransform.DrawingArea.Width;
        
        m_OffsetX = x_ScreenValue / widthViewerImage;
        m_OffsetY = y_ScreenValue / heightViewerImage;

        ServerStateNode_Root.Instance.Acquire.FCS.CorrectionOffsetX.Set(m_OffsetX);
        ServerStateNode_Root.Instance.Acquire.FCS.CorrectionOffsetY.Set(m_OffsetY);
        m_Observer.Update();
        
        // just to show values
        UpdateOffsets();
        DisposeCrossHair();
    }

    /// <summary>
    /// Maps image pixels to world coordinates for the current image. The drawing area is the pixel
    /// count of dimensions 0 and 1, with the Y origin at the bottom. For example, length 100 and
    /// origin 0 give a world start of -50 and a width of 100. If the lookup throws, the error is
    /// traced, and any failure or non-image result returns a default transform.
    /// </summary>
    CommonDataStructures.ScaleTransform GetImageTransform()
    {
        CommonDataStructures.ScaleTransform theTransform =
            new CommonDataStructures.ScaleTransform();

        TaldeVel.DMObject obj = null;
        try
        {
            obj = DataManager.Instance.Factory.GetElement(
                MultipleViewerSubjectNode.Instance.CurrentImageID.Get());
        }
        catch (TaldeVel.DMException dme)
        {
            DebugTracer dt = new DebugTracer();
            dt.Write(dme);
            dt.Trace();
        }
        if ((obj != null) && obj is TaldeVel.DMImage)
        {
            TaldeVel.DMImageDescription imageDesc = ((TaldeVel.DMImage)obj).GetImageDescription();
            theTransform.DrawingArea = new System.Drawing.RectangleF(
                (float)0, (float)0,
                (float)imageDesc.GetDimDescription(0).NumberOfElements,
                (float)imageDesc.GetDimDescription(1).NumberOfElements);
            theTransform.YStart = CommonDataStructures.EnumYOrigin.Bottom;
            theTransform.WorldCoordinates = new System.Drawing.RectangleF(
                (float)(-imageDesc.GetDimDescription(0).Origin - imageDesc.GetDimDescription(0).Length / 2),
                (float)(imageDesc.GetDimDescription(1).Origin - imageDesc.GetDimDescription(1).Length / 2),
                (float)imageDesc.GetDimDescription(0).Length,
                (float)imageDesc.GetDimDescription(1).Length);
        }
        
        return theTransform;
    }

    /// <summary>
    /// Adds a new SingleROI only when the set is empty; after ClearBleachROI in the timer tick,
    /// that ROI is the only item in the set.
    /// </summary>
    private void CreateBleachROI(TaldeVel.EROIAction action)
    {
        if (m_bleachROISet.Count == 0 && m_bleachROISet != null)
        {
            if (m_bleachROISet.Count == 0 ||
                !(m_bleachROISet[0] is CommonDataStructures.ROIs.SingleROI))
            {
                m_ROI = new CommonDataStructures.ROIs.SingleROI(
                    TaldeVel.EROIType.eROI_BLPoint,
                    TaldeVel.EROIAction.eROIA_All,
                    TaldeVel.EROITransformationType.eTT_MoveResizeRotate);

                // ROI-Action
                if (action == TaldeVel.EROIAction.eROIA_NoAction)
                {
                    m_ROI.ROIAction = TaldeVel.EROIAction.eROIA_NoAction;
                    m_ROI.ROITransformType = TaldeVel.EROITransformationType.eTT_None;
                }

                // Important! Create a unique copy of the vertices array and not a reference
                m_ROI.Vertices = (PointF[])m_ROI.Vertices.Clone();
                m_bleachROISet.Add(m_ROI);
            }
            else
            {
                m_ROI = (CommonDataStructures.ROIs.SingleROI)m_bleachROISet[0];
            }
        }
    }

    /// <summary>
    /// Does nothing if the set is null, so calling it twice is harmless.
    /// </summary>
    private void ClearBleachROI()
    {
        if (m_bleachROISet != null)
        {
            m_bleachROISet.Clear();
        }
    }

    /// <summary>
    /// Sends 1 to switch bleach point calibration on and 0 to switch it off; the constructor and
    /// Dispose form the matching pair.
    /// </summary>
    private void EnableBleachPointCalibration(bool bEnable)
    {
        CommandScanner_ActivateBleachPointCalibration cmdActPoint = new CommandScanner_ActivateBleachPointCalibration();

        if (bEnable)
            cmdActPoint.Activate = (uint)1; // on 
        else
            cmdActPoint.Activate = (uint)0; // off 
        cmdActPoint.Do();
    }
    
    /// <summary>
    /// Reads the existing bleach point attachment from the data manager ROI, sets its duration, Z
    /// position and the XY flag, and writes it back. Nothing happens if the set is empty or the ROI
    /// has no data manager object yet.
    /// </summary>
    protected void SetROIAttachment()
    {
         if (m_bleachROISet.Count > 0)
         {
			CommonDataStructures.ROIs.ROI roi = m_bleachROISet[0] as CommonDataStructures.ROIs.ROI;
			if (roi != null)
			{
				if (roi.DataManagerROI != null)
				{
					TaldeVel.DMObject dmRoi = roi.DataManagerROI;
					CommonDataStructures.Attachments.BleachPointAttachment bleachPointAtt =
						new CommonDataStructures.Attachments.BleachPointAttachment();
					dmRoi.GetAttachment(bleachPointAtt);
					bleachPointAtt.Duration = m_nTimeBleachMs;
                    bleachPointAtt.ZPosition = (double) ServerStateNode_Root.Instance.Acquire.ZPosition.Get(); 
                    bleachPointAtt.IsXY = true;
					dmRoi.SetAttachment(bleachPointAtt, true);

				}
			}
         }
    }

    /// <summary>
    /// Resets the viewer only when it is in crosshair mode, so any other ROI mode the user picked
    /// is left alone.
    /// </summary>
    private void DisposeCrossHair()
    {
        EViewerROIMode roiMode = m_ViewerSubject.RoiButtons.CurrentRoiAction.Get();
        if (roiMode == EViewerROIMode.eCreateCrossHair)
        {
            m_ViewerSubject.RoiButtons.CurrentRoiAction.Set(EViewerROIMode.eNone);
            m_Observer.Update();
        }
    }

    private void CreateCrosshairViewer()
    {
        m_ViewerSubject.RoiButtons.CurrentRoiAction.Set(EViewerROIMode.eCreateCrossHair);
        m_Observer.Update();
    }    

    /// <summary>
    /// Adds the ROI set with the general beampark ID, which is separate from the FCS beampark set
    /// this dialog edits.
    /// </summary>
    private void CreateBeamparkROIScan()
    {
        Command_AddROISet addROISetCommand = new Command_AddROISet();
        addROISetCommand.ROISetID = CommonDataStructures.ROIs.ROIRepository.ROISetID_BeamparkROIScan;
        addROISetCommand.Do();
    }

    /// <summary>
    /// Resolves the active experiment from the experiment tree selection and runs the capture
    /// through PostDo; the other commands in this class call Do.
    /// </summary>
    private void RunSingleCapture()
    {
        Command_CaptureSingleFrame cmdSingle = new Command_CaptureSingleFrame();

        int currExpId = ExpTreeSubjectNode.Instance.SelectedElementID.Get();
        int activeExpId = Command_StartAcquiring_Base.GetCurrentExperimentID(currExpId);

        // set current experiment
        cmdSingle.CurrentDCObjectID = activeExpId;
        cmdSingle.DoNotLookForExperiment = false;
        cmdSingle.PostDo();
    }

    //
    // public interfaces
    // 

    public bool IsOpenDlg
    {
        get
        {
            return m_IsOpen;
        }
    }
        
    #endregion

    #region Dialog Behavoiur

    /// <summary>
    /// Also enables the window close button, which DisableControls switches off.
    /// </summary>
    private void EnableControls()
    {
        lmsStateInfoControlCalibrate.Enabled = true;
        lmsButtonSetCalib.Enabled = true;
        lmsTextBoxHours.Enabled = true;
        lmsTextBoxMinutes.Enabled = true;
        lmsTextBoxSeconds.Enabled = true;
        lmsTextBoxMilliSeconds.Enabled = true;
        CloseBtnBox.Enabled = true;
    }
		
    /// <summary>
    /// Called while the scanner is idle and FCS is not running; this also blocks the close button
    /// until scanning resumes.
    /// </summary>
    private void DisableControls()
    {
        lmsStateInfoControlCalibrate.Enabled = false;
        lmsButtonSetCalib.Enabled = false;
        lmsTextBoxHours.Enabled = false;
        lmsTextBoxMinutes.Enabled = false;
        lmsTextBoxSeconds.Enabled = false;
        lmsTextBoxMilliSeconds.Enabled = false;
        CloseBtnBox.Enabled = false;
    }
    #endregion

    #region Windows Form Designer generated code
    
    /// <summary>
    /// Dialog design by the form designer
    /// </summary>
    private void InitializeComponent()
	{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(BeamParkCalibrationDialog));
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.label6 = new System.Windows.Forms.Label();
			this.arrowControl1 = new LASLife.Controls.ArrowControl();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.arrowControl2 = new LASLife.Controls.ArrowControl();
			this.arrowControl3 = new LASLife.Controls.ArrowControl();
			this.arrowControl4 = new LASLife.Controls.ArrowControl();
			this.labelHour = new System.Windows.Forms.Label();
			this.labelMin = new System.Windows.Forms.Label();
			this.labelSeconds = new System.Windows.Forms.Label();
			this.labelMilliSeconds = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.lmsStateInfoControlCalibrate = new VelmeTro.GUI.LMSStateInfoControl();
			this.lmsButtonSetCalib = new VelmeTro.GUI.LMSButton();
			this.lmsTextBoxHours = new VelmeTro.GUI.RALVONOTextBox();
			this.lmsTextBoxMinutes = new VelmeTro.GUI.RALVONOTextBox();
			this.lmsTextBoxSeconds = new VelmeTro.GUI.RALVONOTextBox();
			this.lmsTextBoxMilliSeconds = new VelmeTro.GUI.RALVONOTextBox();
			this.lmsFrameLabel1 = new VelmeTro.GUI.RALVONOFrameLabel();
			this.lmsLabelYOffset = new VelmeTro.GUI.LMSLabel();
			this.lmsLabelXOffset = new VelmeTro.GUI.LMSLabel();
			this.lmsTextBoxYoffset = new VelmeTro.GUI.RALVONOTextBox();
			this.lmsTextBoxXoffset = new VelmeTro.GUI.RALVONOTextBox();
			this.lmsFrameLabel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// MinimizeBtnBox
			// 
			this.MinimizeBtnBox.Location = new System.Drawing.Point(265, 5);
			this.MinimizeBtnBox.Name = "MinimizeBtnBox";
			this.MinimizeBtnBox.Visible = false;
			// 
			// MaximizeBtnBox
			// 
			this.MaximizeBtnBox.Location = new System.Drawing.Point(282, 5);
			this.MaximizeBtnBox.Name = "MaximizeBtnBox";
			// 
			// CloseBtnBox
			// 
			this.CloseBtnBox.Location = new System.Drawing.Point(299, 5);
			this.CloseBtnBox.Name = "CloseBtnBox";
			// 
			// label6
			// 
			this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label6.Location = new System.Drawing.Point(84, 48);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(152, 16);
			this.label6.TabIndex = 10;
			this.label6.Text = "Optimize image quality.";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// arrowControl1
			// 
			this.arrowControl1.Direction = LASLife.Controls.ArrowDirection.Bottom;
			this.arrowControl1.Location = new System.Drawing.Point(144, 88);
			this.arrowControl1.Name = "arrowControl1";
			this.arrowControl1.Offset = 12;
			this.arrowControl1.Size = new System.Drawing.Size(32, 56);
			this.arrowControl1.TabIndex = 15;
			this.arrowControl1.Text = "arrowControl1";
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(84, 152);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(152, 16);
			this.label1.TabIndex = 16;
			this.label1.Text = "Define bleach time.";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label2
			// 
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(84, 288);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(152, 24);
			this.label2.TabIndex = 17;
			this.label2.Text = "Start Calibration.";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label3
			// 
			this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.Location = new System.Drawing.Point(76, 440);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(168, 32);
			this.label3.TabIndex = 18;
			this.label3.Text = "Position crosshair over Bleach Point.";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label4
			// 
			this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label4.Location = new System.Drawing.Point(76, 560);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(180, 24);
			this.label4.TabIndex = 19;
			this.label4.Text = "Press button \'Set Calibration\'.";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// arrowControl2
			// 
			this.arrowControl2.Direction = LASLife.Controls.ArrowDirection.Bottom;
			this.arrowControl2.Location = new System.Drawing.Point(144, 224);
			this.arrowControl2.Name = "arrowControl2";
			this.arrowControl2.Offset = 12;
			this.arrowControl2.Size = new System.Drawing.Size(32, 56);
			this.arrowControl2.TabIndex = 20;
			this.arrowControl2.Text = "arrowControl2";
			// 
			// arrowControl3
			// 
			this.arrowControl3.Direction = LASLife.Controls.ArrowDirection.Bottom;
			this.arrowControl3.Location = new System.Drawing.Point(144, 376);
			this.arrowControl3.Name = "arrowControl3";
			this.arrowControl3.Offset = 12;
			this.arrowControl3.Size = new System.Drawing.Size(32, 56);
			this.arrowControl3.TabIndex = 21;
			this.arrowControl3.Text = "arrowControl3";
			// 
			// arrowControl4
			// 
			this.arrowControl4.Direction = LASLife.Controls.ArrowDirection.Bottom;
			this.arrowControl4.Location = new System.Drawing.Point(144, 504);
			this.arrowControl4.Name = "arrowControl4";
			this.arrowControl4.Offset = 12;
			this.arrowControl4.Size = new System.Drawing.Size(32, 56);
			this.arrowControl4.TabIndex = 22;
			this.arrowControl4.Text = "arrowControl4";
			// 
			// labelHour
			// 
			this.labelHour.Location = new System.Drawing.Point(104, 184);
			this.labelHour.Name = "labelHour";
			this.labelHour.Size = new System.Drawing.Size(16, 16);
			this.labelHour.TabIndex = 27;
			this.labelHour.Text = "h";
			// 
			// labelMin
			// 
			this.labelMin.Location = new System.Drawing.Point(152, 184);
			this.labelMin.Name = "labelMin";
			this.labelMin.Size = new System.Drawing.Size(16, 16);
			this.labelMin.TabIndex = 28;
			this.labelMin.Text = "m";
			// 
			// labelSeconds
			// 
			this.labelSeconds.Location = new System.Drawing.Point(200, 184);
			this.labelSeconds.Name = "labelSeconds";
			this.labelSeconds.Size = new System.Drawing.Size(16, 16);
			this.labelSeconds.TabIndex = 29;
			this.labelSeconds.Text = "s";
			// 
			// labelMilliSeconds
			// 
			this.labelMilliSeconds.Location = new System.Drawing.Point(248, 184);
			this.labelMilliSeconds.Name = "labelMilliSeconds";
			this.labelMilliSeconds.Size = new System.Drawing.Size(24, 16);
			this.labelMilliSeconds.TabIndex = 30;
			this.labelMilliSeconds.Text = "ms";
			// 
			// lmsStateInfoControlCalibrate
			// 
			this.lmsStateInfoControlCalibrate.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.lmsStateInfoControlCalibrate.FixSize = VelmeTro.GUI.StateInfoSize.Small;
			this.lmsStateInfoControlCalibrate.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsStateInfoControlCalibrate.ForeColor = System.Drawing.Color.White;
			this.lmsStateInfoControlCalibrate.LMSContextMenu = null;
			this.lmsStateInfoControlCalibrate.Location = new System.Drawing.Point(93, 320);
			this.lmsStateInfoControlCalibrate.Name = "lmsStateInfoControlCalibrate";
			this.lmsStateInfoControlCalibrate.Size = new System.Drawing.Size(135, 25);
			this.lmsStateInfoControlCalibrate.TabIndex = 31;
			this.lmsStateInfoControlCalibrate.Text = "Calibrate";
			this.lmsStateInfoControlCalibrate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lmsStateInfoControlCalibrate.Click += new System.EventHandler(this.lmsStateInfoControlCalibrate_Click);
			// 
			// lmsButtonSetCalib
			// 
			this.lmsButtonSetCalib.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.lmsButtonSetCalib.CornerType = VelmeTro.GUI.RoundedCorner.Corner_BottomLeft;
			this.lmsButtonSetCalib.Enabled = false;
			this.lmsButtonSetCalib.FixAlignment = true;
			this.lmsButtonSetCalib.FixButtonSize = VelmeTro.GUI.ButtonSize.Medium;
			this.lmsButtonSetCalib.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsButtonSetCalib.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.lmsButtonSetCalib.LMSContextMenu = null;
			this.lmsButtonSetCalib.Location = new System.Drawing.Point(93, 592);
			this.lmsButtonSetCalib.Name = "lmsButtonSetCalib";
			this.lmsButtonSetCalib.SecondTextLine = "";
			this.lmsButtonSetCalib.Size = new System.Drawing.Size(135, 25);
			this.lmsButtonSetCalib.TabIndex = 32;
			this.lmsButtonSetCalib.Text = "Set Calibration";
			this.lmsButtonSetCalib.Valid = false;
			this.lmsButtonSetCalib.Click += new System.EventHandler(this.lmsButtonSetCalib_Click);
			// 
			// lmsTextBoxHours
			// 
			this.lmsTextBoxHours.AutoSubmit = false;
			this.lmsTextBoxHours.BackColor = System.Drawing.Color.White;
			this.lmsTextBoxHours.Border = true;
			this.lmsTextBoxHours.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lmsTextBoxHours.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.lmsTextBoxHours.Font = new System.Drawing.Font("Arial", 8F);
			this.lmsTextBoxHours.ForeColor = System.Drawing.Color.Black;
			this.lmsTextBoxHours.LMSContextMenu = null;
			this.lmsTextBoxHours.Location = new System.Drawing.Point(72, 176);
			this.lmsTextBoxHours.Name = "lmsTextBoxHours";
			this.lmsTextBoxHours.Size = new System.Drawing.Size(32, 20);
			this.lmsTextBoxHours.SubmitInterval = 2000;
			this.lmsTextBoxHours.TabIndex = 33;
			this.lmsTextBoxHours.Text = "0";
			this.lmsTextBoxHours.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnNumericKeyPress);
			this.lmsTextBoxHours.TextSubmitted += new System.EventHandler(this.lmsTextBoxHours_TextSubmitted);
			// 
			// lmsTextBoxMinutes
			// 
			this.lmsTextBoxMinutes.AutoSubmit = false;
			this.lmsTextBoxMinutes.BackColor = System.Drawing.Color.White;
			this.lmsTextBoxMinutes.Border = true;
			this.lmsTextBoxMinutes.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lmsTextBoxMinutes.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.lmsTextBoxMinutes.Font = new System.Drawing.Font("Arial", 8F);
			this.lmsTextBoxMinutes.ForeColor = System.Drawing.Color.Black;
			this.lmsTextBoxMinutes.LMSContextMenu = null;
			this.lmsTextBoxMinutes.Location = new System.Drawing.Point(120, 176);
			this.lmsTextBoxMinutes.Name = "lmsTextBoxMinutes";
			this.lmsTextBoxMinutes.Size = new System.Drawing.Size(32, 20);
			this.lmsTextBoxMinutes.SubmitInterval = 2000;
			this.lmsTextBoxMinutes.TabIndex = 34;
			this.lmsTextBoxMinutes.Text = "0";
			this.lmsTextBoxMinutes.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnNumericKeyPress);
			this.lmsTextBoxMinutes.TextSubmitted += new System.EventHandler(this.lmsTextBoxMinutes_TextSubmitted);
			// 
			// lmsTextBoxSeconds
			// 
			this.lmsTextBoxSeconds.AutoSubmit = false;
			this.lmsTextBoxSeconds.BackColor = System.Drawing.Color.White;
			this.lmsTextBoxSeconds.Border = true;
			this.lmsTextBoxSeconds.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lmsTextBoxSeconds.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.lmsTextBoxSeconds.Font = new System.Drawing.Font("Arial", 8F);
			this.lmsTextBoxSeconds.ForeColor = System.Drawing.Color.Black;
			this.lmsTextBoxSeconds.LMSContextMenu = null;
			this.lmsTextBoxSeconds.Location = new System.Drawing.Point(168, 176);
			this.lmsTextBoxSeconds.Name = "lmsTextBoxSeconds";
			this.lmsTextBoxSeconds.Size = new System.Drawing.Size(32, 20);
			this.lmsTextBoxSeconds.SubmitInterval = 2000;
			this.lmsTextBoxSeconds.TabIndex = 35;
			this.lmsTextBoxSeconds.Text = "15";
			this.lmsTextBoxSeconds.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnNumericKeyPress);
			this.lmsTextBoxSeconds.TextSubmitted += new System.EventHandler(this.lmsTextBoxSeconds_TextSubmitted);
			// 
			// lmsTextBoxMilliSeconds
			// 
			this.lmsTextBoxMilliSeconds.AutoSubmit = false;
			this.lmsTextBoxMilliSeconds.BackColor = System.Drawing.Color.White;
			this.lmsTextBoxMilliSeconds.Border = true;
			this.lmsTextBoxMilliSeconds.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lmsTextBoxMilliSeconds.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.lmsTextBoxMilliSeconds.Font = new System.Drawing.Font("Arial", 8F);
			this.lmsTextBoxMilliSeconds.ForeColor = System.Drawing.Color.Black;
			this.lmsTextBoxMilliSeconds.LMSContextMenu = null;
			this.lmsTextBoxMilliSeconds.Location = new System.Drawing.Point(216, 176);
			this.lmsTextBoxMilliSeconds.Name = "lmsTextBoxMilliSeconds";
			this.lmsTextBoxMilliSeconds.Size = new System.Drawing.Size(32, 20);
			this.lmsTextBoxMilliSeconds.SubmitInterval = 2000;
			this.lmsTextBoxMilliSeconds.TabIndex = 36;
			this.lmsTextBoxMilliSeconds.Text = "0";
			this.lmsTextBoxMilliSeconds.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnNumericKeyPress);
			this.lmsTextBoxMilliSeconds.TextSubmitted += new System.EventHandler(this.lmsTextBoxMilliSeconds_TextSubmitted);
			// 
			// lmsFrameLabel1
			// 
			this.lmsFrameLabel1.Controls.Add(this.lmsLabelYOffset);
			this.lmsFrameLabel1.Controls.Add(this.lmsLabelXOffset);
			this.lmsFrameLabel1.Controls.Add(this.lmsTextBoxYoffset);
			this.lmsFrameLabel1.Controls.Add(this.lmsTextBoxXoffset);
			this.lmsFrameLabel1.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsFrameLabel1.LMSContextMenu = null;
			this.lmsFrameLabel1.Location = new System.Drawing.Point(52, 632);
			this.lmsFrameLabel1.Name = "lmsFrameLabel1";
			this.lmsFrameLabel1.Size = new System.Drawing.Size(216, 72);
			this.lmsFrameLabel1.TabIndex = 37;
			this.lmsFrameLabel1.Text = "Offset correction";
			// 
			// lmsLabelYOffset
			// 
			this.lmsLabelYOffset.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabelYOffset.LMSContextMenu = null;
			this.lmsLabelYOffset.Location = new System.Drawing.Point(120, 32);
			this.lmsLabelYOffset.Name = "lmsLabelYOffset";
			this.lmsLabelYOffset.Size = new System.Drawing.Size(8, 16);
			this.lmsLabelYOffset.TabIndex = 3;
			this.lmsLabelYOffset.Text = "Y";
			// 
			// lmsLabelXOffset
			// 
			this.lmsLabelXOffset.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabelXOffset.LMSContextMenu = null;
			this.lmsLabelXOffset.Location = new System.Drawing.Point(24, 32);
			this.lmsLabelXOffset.Name = "lmsLabelXOffset";
			this.lmsLabelXOffset.Size = new System.Drawing.Size(8, 16);
			this.lmsLabelXOffset.TabIndex = 2;
			this.lmsLabelXOffset.Text = "X";
			// 
			// lmsTextBoxYoffset
			// 
			this.lmsTextBoxYoffset.AutoSubmit = false;
			this.lmsTextBoxYoffset.BackColor = System.Drawing.Color.White;
			this.lmsTextBoxYoffset.Border = true;
			this.lmsTextBoxYoffset.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lmsTextBoxYoffset.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.lmsTextBoxYoffset.Enabled = false;
			this.lmsTextBoxYoffset.Font = new System.Drawing.Font("Arial", 8F);
			this.lmsTextBoxYoffset.ForeColor = System.Drawing.Color.Black;
			this.lmsTextBoxYoffset.LMSContextMenu = null;
			this.lmsTextBoxYoffset.Location = new System.Drawing.Point(136, 30);
			this.lmsTextBoxYoffset.Name = "lmsTextBoxYoffset";
			this.lmsTextBoxYoffset.Size = new System.Drawing.Size(48, 20);
			this.lmsTextBoxYoffset.SubmitInterval = 2000;
			this.lmsTextBoxYoffset.TabIndex = 1;
			this.lmsTextBoxYoffset.Text = "0";
			// 
			// lmsTextBoxXoffset
			// 
			this.lmsTextBoxXoffset.AutoSubmit = false;
			this.lmsTextBoxXoffset.BackColor = System.Drawing.Color.White;
			this.lmsTextBoxXoffset.Border = true;
			this.lmsTextBoxXoffset.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lmsTextBoxXoffset.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.lmsTextBoxXoffset.Enabled = false;
			this.lmsTextBoxXoffset.Font = new System.Drawing.Font("Arial", 8F);
			this.lmsTextBoxXoffset.ForeColor = System.Drawing.Color.Black;
			this.lmsTextBoxXoffset.LMSContextMenu = null;
			this.lmsTextBoxXoffset.Location = new System.Drawing.Point(44, 30);
			this.lmsTextBoxXoffset.Name = "lmsTextBoxXoffset";
			this.lmsTextBoxXoffset.Size = new System.Drawing.Size(48, 20);
			this.lmsTextBoxXoffset.SubmitInterval = 2000;
			this.lmsTextBoxXoffset.TabIndex = 0;
			this.lmsTextBoxXoffset.Text = "0";
			// 
			// BeamParkCalibrationDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(320, 728);
			this.Controls.Add(this.lmsFrameLabel1);
			this.Controls.Add(this.lmsTextBoxMilliSeconds);
			this.Controls.Add(this.lmsTextBoxSeconds);
			this.Controls.Add(this.lmsTextBoxMinutes);
			this.Controls.Add(this.lmsTextBoxHours);
			this.Controls.Add(this.lmsButtonSetCalib);
			this.Controls.Add(this.lmsStateInfoControlCalibrate);
			this.Controls.Add(this.labelMilliSeconds);
			this.Controls.Add(this.labelSeconds);
			this.Controls.Add(this.labelMin);
			this.Controls.Add(this.labelHour);
			this.Controls.Add(this.arrowControl4);
			this.Controls.Add(this.arrowControl3);
			this.Controls.Add(this.arrowControl2);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.arrowControl1);
			this.Controls.Add(this.label6);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "BeamParkCalibrationDialog";
			this.Resizeable = false;
			this.Text = "Beam Park Calibration";
			this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
			this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
			this.Controls.SetChildIndex(this.CloseBtnBox, 0);
			this.Controls.SetChildIndex(this.label6, 0);
			this.Controls.SetChildIndex(this.arrowControl1, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.label2, 0);
			this.Controls.SetChildIndex(this.label3, 0);
			this.Controls.SetChildIndex(this.label4, 0);
			this.Controls.SetChildIndex(this.arrowControl2, 0);
			this.Controls.SetChildIndex(this.arrowControl3, 0);
			this.Controls.SetChildIndex(this.arrowControl4, 0);
			this.Controls.SetChildIndex(this.labelHour, 0);
			this.Controls.SetChildIndex(this.labelMin, 0);
			this.Controls.SetChildIndex(this.labelSeconds, 0);
			this.Controls.SetChildIndex(this.labelMilliSeconds, 0);
			this.Controls.SetChildIndex(this.lmsStateInfoControlCalibrate, 0);
			this.Controls.SetChildIndex(this.lmsButtonSetCalib, 0);
			this.Controls.SetChildIndex(this.lmsTextBoxHours, 0);
			this.Controls.SetChildIndex(this.lmsTextBoxMinutes, 0);
			this.Controls.SetChildIndex(this.lmsTextBoxSeconds, 0);
			this.Controls.SetChildIndex(this.lmsTextBoxMilliSeconds, 0);
			this.Controls.SetChildIndex(this.lmsFrameLabel1, 0);
			this.lmsFrameLabel1.ResumeLayout(false);
			this.ResumeLayout(false);

	}
	#endregion
}

}
