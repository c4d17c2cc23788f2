/*
 * Provides the FCS setup workflow panel, which lets the user position a crosshair in the image
 * viewer and run or stop an FCS test measurement at that point. A single observer watches the
 * server's FCS, scan, format, zoom and Z state and the viewer's crosshair and ROI-mode subjects,
 * and OnUpdateObserver reacts to each changed entry in a fixed order. The crosshair is kept in
 * image pixels in m_CrosshairPos, is centred on the scan format, and is pulled back inside the
 * format by CheckValidPosition. CreateBleachROI converts that position to world coordinates and
 * stores it as the single point ROI in the FCS beam-park ROI set. Starting a test first writes a
 * bleach-point attachment onto that ROI through SetROIAttachment.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using CommonDataStructures;
using CommonDataStructures.Attachments;
using CommonDataStructures.ROIs;
using GUILogic;
using GUISubject;
using LASLife.Viewer.Decorator;
using GUISubject.SubjectNodes;
using HWServerConnection;
using ImageProcessing;
using LASLife.Controls;
using ArrowDirection = LASLife.Controls.ArrowDirection;
using VelmeTro.GUI;
using TaldeVel;
using MacroInterface;
using SoftwarePatterns;
using BRABETIX;
using VelmeTro.General;
using EROIType = TaldeVel.EROIType;
using ROI = CommonDataStructures.ROIs.ROI;
using ROISet = CommonDataStructures.ROIs.ROISet;
using MultipleViewerSubjectNode = LASLife.Viewer.ViewerControlMultiple.SubjectNode;

namespace LASLife.FCSWizard
{
	public class ModuleFCSSetupFCSWorkflow : UserControl
	{
		/// <summary>
		/// Created in the constructor and released in Dispose; every Set on a watched subject in
		/// this class is followed by m_Observer.Update().
		/// </summary>
		private IObserver m_Observer = null;

        private ArrowControl arrowControl3;
        private LMSLabel label5;
        private LMSLabel label6;
        private ArrowControl arrowControl4;
        private LMSLabel label4;
        private LMSControlPanel m_ControlPanelConfocal;
        private ArrowControl arrowControl1;
        private LMSStateInfoControl m_ButtonFCSTest;
        private LMSLabel label1;
        /// <summary>
        /// Shared ROI set from the repository that holds at most one point ROI, replaced on each
        /// CreateBleachROI call.
        /// </summary>
        private ROISet m_bleachROISet = null;
        /// <summary>
        /// Crosshair position in image pixels, the value pushed to the viewer's CrosshairPosition
        /// subject and converted into the bleach ROI.
        /// </summary>
        private Point m_CrosshairPos = new Point();
        /// <summary>
        /// Format centre recorded by InitModule and UpdateCrossHair; a viewer position equal to it
        /// is ignored right after the ROI mode switches to crosshair.
        /// </summary>
        private Point m_CrosshairDefaultPos = new Point();
        private MultipleViewerSubjectNode m_ViewerSubject;
        /// <summary>
        /// Overwritten by GetImageTransform on every CreateBleachROI call, so it matches the image
        /// shown at that moment.
        /// </summary>
        private ScaleTransform m_TheTransform = new ScaleTransform(); // Transformation for current image
        private SingleROI m_ROI = null;
        /// <summary>
        /// One-shot delay timer: the crosshair handler starts it and the tick stops it before
        /// rebuilding the ROI, so a burst of crosshair moves within 100 ms leads to a single
        /// rebuild at the end.
        /// </summary>
        private System.Windows.Forms.Timer m_Timer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Set when the ROI mode switches to crosshair and cleared after the next
        /// crosshair-position change while no test is running.
        /// </summary>
        private bool m_bRoiActionchanged = false;
        /// <summary>
        /// Scan format last applied by InitModule or UpdateCrossHair, compared with the live format
        /// when the scan becomes idle.
        /// </summary>
        private uint m_FormatX;
        private uint m_FormatY;

        public ModuleFCSSetupFCSWorkflow()
		{
            // The set is fetched once and kept for the life of the control.
            m_bleachROISet = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_FCSBeamparkROIScan); // init bleach ROISet

			// Registrations must be complete before InitModule runs, because InitModule publishes
			// the crosshair and calls m_Observer.Update.
			m_Observer = SubjectManager.CreateObserver("ModuleFCSSetupFCSWorkflow");
			m_Observer.UpdateEvent += new ObserverUpdateHandler( OnUpdateObserver );
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FCS.IsRunning);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ScanState);
            m_Observer.Register(MultipleViewerSubjectNode.Instance.CrosshairPosition);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FCS.CurrentOffsDevX);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FCS.CurrentOffsDevY);
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatX);
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatY);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ZPosition);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FCS.CurrentFCSStep);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ActiveScanMode);
            m_Observer.Register( MultipleViewerSubjectNode.Instance.RoiButtons.CurrentRoiAction );
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.ZoomIn);

            // m_ViewerSubject is the same singleton registered above; it is used to read and set
            // the active ROI mode.
            m_ViewerSubject = MultipleViewerSubjectNode.Instance;

            // Init components and module status
            InitializeComponent();
			InitModule();

            // Init timer to set and transfer new crosshair position
            m_Timer.Tick += new EventHandler(m_Timer_Tick);
            // 100 ms between the last crosshair move and the ROI rebuild; the timer stays stopped
            // until the crosshair handler starts it.
            m_Timer.Interval = 100;       
		}

        private void m_Timer_Tick(object sender, EventArgs e)
        {
            // Stopping first makes the timer one-shot.
            m_Timer.Stop();
            // Update crosshair ROI
            CreateBleachROI();                 
        }

        protected override void Dispose( bool disposing )
		{
			// The observer is disposed whether or not disposing is true, so no further updates
			// reach this control.
			if( null != m_Observer )
				m_Observer.Dispose();

            if (disposing)
            {
                m_Timer.Dispose();
                m_Timer = null;

                m_bleachROISet = null;
            }

            // Stop test scan if during test status switch to another module
            bool isRunning = ServerStateNode_Root.Instance.Acquire.FCS.IsRunning.Get();
            if (isRunning == true)
            {
                HWServerConnection.Command_FCS_Stop objCmd = new HWServerConnection.Command_FCS_Stop();
                objCmd.Do();

                if (m_bleachROISet != null && m_bleachROISet.Count > 0)
                    m_bleachROISet.Clear();
            }
            
            base.Dispose( disposing );
		}		

        /// <summary>
        /// Handle subject updating
        /// </summary>
        private void OnUpdateObserver(object sender, EventArgs e)
		{           
            // Keeps the button's caption and checked state in step with the server, including
            // tests started or stopped elsewhere.
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FCS.IsRunning))
            {
                bool fcsRunning = ServerStateNode_Root.Instance.Acquire.FCS.IsRunning.Get();
                if (fcsRunning == true)
                {
                    m_ButtonFCSTest.Text = "Stop FCS Test";
                    if (m_ButtonFCSTest.Checked == false)
                        m_ButtonFCSTest.Checked = true;
                }
                else
                {
                    m_ButtonFCSTest.Text = "Run FCS Test";
                    if (m_ButtonFCSTest.Checked == true)
                        m_ButtonFCSTest.Checked = false;
                }
            }
           
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ScanState))
            {
                EScanState scanState = (EScanState)ServerStateNode_Root.Instance.Acquire.ScanState.Get();
                bool isScanIdle = (scanState == EScanState.eScanIdle);
                bool isRunningTest = ServerStateNode_Root.Instance.Acquire.FCS.IsRunning.Get();
                EViewerROIMode activeRoiMode = m_ViewerSubject.RoiButtons.CurrentRoiAction.Get();

                // The test button is disabled only while another scan is running; during a test it
                // stays enabled so the test can be stopped.
                if (!isScanIdle && !isRunningTest)
                    m_ButtonFCSTest.Enabled = false;
                else
                {
                    m_ButtonFCSTest.Enabled = true;

                    if (!isRunningTest)
                    {
                        EFCS_Step currentStep = (EFCS_Step)(ServerStateNode_Root.Instance.Acquire.FCS.CurrentFCSStep.Get());
                        // On an idle scan in the Measurement step, the crosshair mode is
                        // re-activated if needed and the ROI rebuilt when the position passes
                        // CheckValidPosition.
                        if (currentStep == EFCS_Step.eFCS_StepMeasurement)
                        {
                            if (activeRoiMode != LASLife.Viewer.Decorator.EViewerROIMode.eCreateCrossHair)
                            {
                                CreateCrosshairViewer();
                                if (CheckValidPosition())
                                    CreateBleachROI();
                            }

                            // Zoom-in is switched off while the crosshair is in use, but only when
                            // the server reports that zoom-in is possible and currently enabled.
                            bool canZoomIn = ServerStateNode_Root.Instance.Confocal.ZoomIn.CanDoZoomIn.Get();
                            if (canZoomIn)
                            {
                                bool enableZoomIn = ServerStateNode_Root.Instance.Confocal.ZoomIn.EnableZoomIn.Get();
                                if (enableZoomIn)
                                {
                                    ServerStateNode_Root.Instance.Confocal.ZoomIn.EnableZoomIn.Set(false);
                                    m_Observer.Update();
                                }
                            }

                            uint formatX = ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatX.Get();
                            uint formatY = ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatY.Get();
                            // m_FormatX and m_FormatY hold the format last applied by InitModule or
                            // UpdateCrossHair. The crosshair is re-centred only when the format
                            // differs from it.
                            if (formatX != m_FormatX || formatY != m_FormatY)
                                UpdateCrossHair();
                        }
                    }
                }
            }

            // Crosshair moves in the Measurement step are accepted only while no test runs; during
            // a test the stored position is written back, so the crosshair cannot be moved.
            if (m_Observer.HasEntryChanged(MultipleViewerSubjectNode.Instance.CrosshairPosition))
            {
                EScanState scanState = (EScanState)ServerStateNode_Root.Instance.Acquire.ScanState.Get();
                bool isScanIdle = (scanState == EScanState.eScanIdle);
                EFCS_Step currentStep = (EFCS_Step)(ServerStateNode_Root.Instance.Acquire.FCS.CurrentFCSStep.Get());
                if (currentStep == EFCS_Step.eFCS_StepMeasurement)
                {
                    bool isRunningTest = ServerStateNode_Root.Instance.Acquire.FCS.IsRunning.Get();
                    if (!isRunningTest)
                    {
                        EViewerROIMode activeRoiMode = m_ViewerSubject.RoiButtons.CurrentRoiAction.Get();
                        if (activeRoiMode == LASLife.Viewer.Decorator.EViewerROIMode.eCreateCrossHair)
                        {
                            // Right after the switch to crosshair mode, a position equal to the
                            // centred default is not taken over; any other position is.
                            if (!m_bRoiActionchanged)
                                m_CrosshairPos = MultipleViewerSubjectNode.Instance.CrosshairPosition.Get();
                            else
                            {
                                Point currentCrossHairPos = MultipleViewerSubjectNode.Instance.CrosshairPosition.Get();
                                if(!currentCrossHairPos.Equals(m_CrosshairDefaultPos))
                                    m_CrosshairPos = MultipleViewerSubjectNode.Instance.CrosshairPosition.Get();                             
                            }

                            // The ROI is rebuilt only on an idle scan with a position inside the
                            // format; the timer delays the rebuild by 100 ms.
                            if (isScanIdle && CheckValidPosition())
                                m_Timer.Start();
                        }

                        // Cleared after any crosshair change while no test runs, even when
                        // crosshair mode is not active.
                        m_bRoiActionchanged = false;
                    }
                    else
                    {
                        MultipleViewerSubjectNode.Instance.CrosshairPosition.Set(m_CrosshairPos);
                        m_Observer.Update();
                    }
                }
            }

            if (m_Observer.HasEntryChanged(MultipleViewerSubjectNode.Instance.RoiButtons.CurrentRoiAction))
            {
                EFCS_Step currentStep = (EFCS_Step)(ServerStateNode_Root.Instance.Acquire.FCS.CurrentFCSStep.Get());
                if (currentStep == EFCS_Step.eFCS_StepMeasurement)
                {
                    EViewerROIMode activeRoiMode = m_ViewerSubject.RoiButtons.CurrentRoiAction.Get();
                    // Switching into crosshair mode rebuilds the ROI at once from the stored
                    // position; switching to no mode forces crosshair mode back on.
                    if (activeRoiMode == EViewerROIMode.eCreateCrossHair)
                    {
                        CreateBleachROI();
                        m_bRoiActionchanged = true;
                    }                  
                    else if (activeRoiMode == EViewerROIMode.eNone)
                    {
                        CreateCrosshairViewer();
                    }
                }              
            }

            // A format change in the Measurement step recentres the crosshair and rebuilds the
            // ROI.
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatX) ||
                m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatY))
            {
                EFCS_Step currentStep = (EFCS_Step)(ServerStateNode_Root.Instance.Acquire.FCS.CurrentFCSStep.Get());
                if (currentStep == EFCS_Step.eFCS_StepMeasurement)
                {
                    UpdateCrossHair();
                }               
            }

            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FCS.CurrentFCSStep))
            {
                EFCS_Step currentStep = (EFCS_Step)(ServerStateNode_Root.Instance.Acquire.FCS.CurrentFCSStep.Get());                
                // On entering the Measurement step with no test running, crosshair mode is
                // activated, the stored position is republished and the ROI is rebuilt if the
                // position is valid.
                if (currentStep == EFCS_Step.eFCS_StepMeasurement)
                {
                    bool fcsRunning = ServerStateNode_Root.Instance.Acquire.FCS.IsRunning.Get();
                    if (!fcsRunning)
                    {
                        CreateCrosshairViewer();
                        MultipleViewerSubjectNode.Instance.CrosshairPosition.Set(m_CrosshairPos);
                        m_Observer.Update();
                        if (CheckValidPosition())
                            CreateBleachROI();
                    }
                }               
            }            
        }
		
        #region EVENT HANDLER
        /// <summary>
        /// Acts on the button's Checked value: unchecked stops a running test, checked starts a
        /// test only when none is running.
        /// </summary>
        private void m_ButtonFCSTest_Click(object sender, EventArgs e)
        {
            bool fcsRunning = ServerStateNode_Root.Instance.Acquire.FCS.IsRunning.Get();
            if (m_ButtonFCSTest.Checked == false)
            {
                if (fcsRunning == true)
                {
                    HWServerConnection.Command_FCS_Stop objCmd = new HWServerConnection.Command_FCS_Stop();
                    objCmd.Do();
                }
            }
            else
            {
                if (fcsRunning == false)
                {
                    // The test starts only after the bleach-point attachment is written; otherwise
                    // a message box is shown and no command is sent.
                    if (SetROIAttachment())
                    {
                        HWServerConnection.Command_FCS_StartTest objCmd = new HWServerConnection.Command_FCS_StartTest();
                        objCmd.Do();
                    }
                    else
                        RALVONOMessageBox.Show("Set ROI attachment failed!", "Information");                       
                }
            }
        }        
        #endregion

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);		
		}

        #region METHODS

		/// <summary>
		/// Sets the initial state of the form.		
		/// </summary>
		protected void InitModule()
		{
			Text = "Workflow";
			Name = "ModuleFCSSetupFCSWorkflow";
            // Centres the crosshair on the current format using integer division, e.g. a 512 x 512
            // format gives (256, 256) and a 513 x 513 format also gives (256, 256).
            m_FormatX = ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatX.Get();
            m_FormatY = ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatY.Get();
            m_CrosshairPos.X = (int)m_FormatX / 2;
            m_CrosshairPos.Y = (int)m_FormatY / 2;
            m_CrosshairDefaultPos = m_CrosshairPos;
            // Publishing the centre lets the viewer show it before the first ROI is built.
            MultipleViewerSubjectNode.Instance.CrosshairPosition.Set(m_CrosshairPos);
            m_Observer.Update();
        }
		
		private void InitializeComponent()
        {
            m_ControlPanelConfocal = new LMSControlPanel();
            label4 = new LMSLabel();
            arrowControl3 = new ArrowControl();
            label6 = new LMSLabel();
            label5 = new LMSLabel();
            arrowControl4 = new ArrowControl();            
            arrowControl1 = new ArrowControl();
            m_ButtonFCSTest = new LMSStateInfoControl();
            label1 = new LMSLabel();
            m_ControlPanelConfocal.SuspendLayout();
            SuspendLayout();
            // 
            // m_ControlPanelConfocal
            // 
            m_ControlPanelConfocal.LinkHelp("DLG_fcs_setup_fcs_workflow.html");
            m_ControlPanelConfocal.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            m_ControlPanelConfocal.Animation = true;
            m_ControlPanelConfocal.BackColor = System.Drawing.Color.FromArgb(212, 211, 204);
            m_ControlPanelConfocal.CaptionAsLink = false;
            m_ControlPanelConfocal.CaptionLine = false;
            m_ControlPanelConfocal.Controls.Add(label1);
            m_ControlPanelConfocal.Controls.Add(m_ButtonFCSTest);
            m_ControlPanelConfocal.Controls.Add(arrowControl1);
            m_ControlPanelConfocal.Controls.Add(label4);
            m_ControlPanelConfocal.Controls.Add(arrowControl3);
            m_ControlPanelConfocal.Controls.Add(label6);
            m_ControlPanelConfocal.CornerType = RoundedCorner.Upper;
            m_ControlPanelConfocal.ExtendedHeight = 696;
            m_ControlPanelConfocal.Floating = false;
            m_ControlPanelConfocal.FloatingState = false;
            m_ControlPanelConfocal.Font = new System.Drawing.Font("UniversCond", 8F);
            m_ControlPanelConfocal.LMSContextMenu = null;
            m_ControlPanelConfocal.Location = new System.Drawing.Point(0, 0);
            m_ControlPanelConfocal.MdiParent = null;
            m_ControlPanelConfocal.Name = "m_ControlPanelConfocal";
            m_ControlPanelConfocal.Owner = null;
            m_ControlPanelConfocal.PanelState = ControlPanelState.Normal;
            m_ControlPanelConfocal.PanelStyle = ControlPanelStyle.Default;
            m_ControlPanelConfocal.ShowInTaskbar = false;
            m_ControlPanelConfocal.Size = new System.Drawing.Size(336, 712);
            m_ControlPanelConfocal.Steps = 3;
            m_ControlPanelConfocal.TabIndex = 13;
            m_ControlPanelConfocal.Text = "";
            m_ControlPanelConfocal.TopMost = false;
            // 
            // label4
            // 
            label4.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label4.Location = new System.Drawing.Point(12, 500);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(296, 40);
            label4.TabIndex = 12;
            label4.Text = "Go into step \"Measurement\"";
            label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // arrowControl3
            // 
            arrowControl3.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Bottom)));
            arrowControl3.Direction = ArrowDirection.Bottom;
            arrowControl3.Location = new System.Drawing.Point(144, 296);
            arrowControl3.Name = "arrowControl3";
            arrowControl3.Offset = 12;
            arrowControl3.Size = new System.Drawing.Size(32, 184);
            arrowControl3.TabIndex = 11;
            arrowControl3.Text = "arrowControl2";
            // 
            // label6
            // 
            label6.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label6.Location = new System.Drawing.Point(12, 16);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(296, 44);
            label6.TabIndex = 9;
            label6.Text = "Define parameters for FCS-measurement in the beam path window.";
            label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label5
            // 
            label5.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label5.Location = new System.Drawing.Point(12, 200);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(296, 40);
            label5.TabIndex = 10;
            label5.Text = "Define the Acceptor settings";
            label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // arrowControl4
            // 
            arrowControl4.Direction = ArrowDirection.Bottom;
            arrowControl4.Location = new System.Drawing.Point(140, 120);
            arrowControl4.Name = "arrowControl4";
            arrowControl4.Offset = 12;
            arrowControl4.Size = new System.Drawing.Size(40, 56);
            arrowControl4.TabIndex = 8;
            arrowControl4.Text = "arrowControl1";
            // 
            // arrowControl1
            // 
            arrowControl1.Direction = ArrowDirection.Bottom;
            arrowControl1.Location = new System.Drawing.Point(144, 72);
            arrowControl1.Name = "arrowControl1";
            arrowControl1.Offset = 12;
            arrowControl1.Size = new System.Drawing.Size(32, 96);
            arrowControl1.TabIndex = 13;
            arrowControl1.Text = "arrowControl1";
            // 
            // m_ButtonFCSTest
            // 
            m_ButtonFCSTest.BackColor = System.Drawing.Color.FromArgb(212, 211, 204);
            m_ButtonFCSTest.FixSize = StateInfoSize.Big;
            m_ButtonFCSTest.Font = new System.Drawing.Font(FontHelper.FontName, 9F, FontStyle.Bold);
            m_ButtonFCSTest.ForeColor = Color.White;
            m_ButtonFCSTest.LMSContextMenu = null;
            m_ButtonFCSTest.Location = new System.Drawing.Point(76, 240);
            m_ButtonFCSTest.Name = "m_ButtonFCSTest";
            m_ButtonFCSTest.Size = new System.Drawing.Size(168, 35);
            m_ButtonFCSTest.TabIndex = 14;
            m_ButtonFCSTest.Text = "Run FCS Test";
            m_ButtonFCSTest.Click += new EventHandler(m_ButtonFCSTest_Click);     
            //
            // label1
            //
            label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label1.Location = new System.Drawing.Point(30, 184);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(260, 40);
            label1.TabIndex = 15;
            label1.Text = "Press \"Run FCS Test\" to perform a test-measurement.";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // ModuleFCSSetupFCSWorkflow
            //
            this.BackColor = Color.FromArgb(165, 166, 161);
            this.Controls.Add(m_ControlPanelConfocal);  
            Name = "ModuleFCSSetupFCSWorkflow";
            Size = new System.Drawing.Size(336, 712);
            m_ControlPanelConfocal.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>
        /// Get scale transform related to the current image.
        /// </summary>
        /// <returns>The scale transform.</returns>
        private ScaleTransform GetImageTransform()
        {
            // Left in its default state when the image cannot be loaded or is not a DMImage, so
            // callers always get a transform object.
            ScaleTransform newTransform = new ScaleTransform();   // the result
            DMObject theImage = null;
            try
            {
                // A DMException from the lookup is traced and swallowed, and theImage stays null.
                theImage = DataManager.Instance.Factory.GetElement(MultipleViewerSubjectNode.Instance.CurrentImageID.Get());
            }
            catch (DMException e)
            {
                DebugTracer trace = new DebugTracer();
                trace.Write(e);
                trace.Trace();
            }
            if (theImage != null && theImage is DMImage)
            {
                DMImageDescription imageDesc = ((DMImage)theImage).GetImageDescription();
                // Screen side: one unit per pixel, sized from the element counts of dimensions 0
                // and 1.
                newTransform.DrawingArea = new RectangleF(0, 0,
                    (float)imageDesc.GetDimDescription(0).NumberOfElements,
                    (float)imageDesc.GetDimDescription(1).NumberOfElements);

                // With a bottom Y origin and y-up world coordinates, screen Y from the viewer is
                // flipped when converted.
                newTransform.YStart = EnumYOrigin.Bottom;
                // The world rectangle spans the image length around its origin; the X origin is
                // negated, while the Y origin is not.
                newTransform.WorldCoordinates = new RectangleF(
                    (float)(-imageDesc.GetDimDescription(0).Origin - imageDesc.GetDimDescription(0).Length / 2),
                    (float)(imageDesc.GetDimDescription(1).Origin - imageDesc.GetDimDescription(1).Length / 2),    // World coord: y-up
                    (float)imageDesc.GetDimDescription(0).Length,
                    (float)imageDesc.GetDimDescription(1).Length);
            }

            return newTransform;
        }

        /// <summary>
        /// Returns false and moves the crosshair back when the position plus the current FCS offset
        /// lies beyond the format, publishing the corrected position.
        /// </summary>
        private bool CheckValidPosition()
        {
            bool isValid = true;

            double devX = 0;
            double devY = 0;

            uint formatX = ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatX.Get();
            uint formatY = ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatY.Get();

            devX = (double)ServerStateNode_Root.Instance.Acquire.FCS.CurrentOffsDevX.Get();
            devY = (double)ServerStateNode_Root.Instance.Acquire.FCS.CurrentOffsDevY.Get();

            // Check x
            if ((m_CrosshairPos.X + Math.Round(devX, 1)) > formatX)
            {
                m_CrosshairPos.X = (int)(formatX - devX);
                MultipleViewerSubjectNode.Instance.CrosshairPosition.Set(m_CrosshairPos);
    			m_Observer.Update();
                isValid = false;
            }
            // Check y
            if ((m_CrosshairPos.Y + Math.Round(devY, 1)) > formatY)            
            {
                m_CrosshairPos.Y = (int)(formatY - devY);
                MultipleViewerSubjectNode.Instance.CrosshairPosition.Set(m_CrosshairPos);
    			m_Observer.Update();
                isValid = false;
            }

            return isValid;
        }     
    
        /// <summary>
        /// Rebuilds the single point ROI from m_CrosshairPos and republishes the crosshair; any
        /// exception is traced and swallowed, leaving the set as it was at that point.
        /// </summary>
        private void CreateBleachROI()
        {
            try
            {
                if (m_bleachROISet != null)
                {
                    float crossPosX = 0;
                    float crossPosY = 0;
                    float crosshairX = m_CrosshairPos.X;
                    float crosshairY = m_CrosshairPos.Y;

                    // Get the scale transformation for the current image                              
                    m_TheTransform = GetImageTransform();

                    // Pixel to world conversion uses the transform of the image shown now; with a
                    // default transform from a missing image the result follows that default.
                    crossPosX = (float)m_TheTransform.TransScreenToWorld_X(crosshairX);
                    crossPosY = (float)m_TheTransform.TransScreenToWorld_Y(crosshairY);

                    // Create ROI
                    m_ROI = new SingleROI(EROIType.eROITypePoint, EROIAction.eROIActionUnknown, EROITransformationType.eROITransformationFrameNonRotated);
                    PointF[] posPoint = new PointF[] { new PointF(crossPosX, crossPosY) };
                    m_ROI.Vertices = posPoint;

                    // Clearing before Add keeps the shared set at exactly one ROI.
                    if (m_bleachROISet.Count > 0)
                        m_bleachROISet.Clear();

                    m_bleachROISet.Add(m_ROI);

                    MultipleViewerSubjectNode.Instance.CrosshairPosition.Set(m_CrosshairPos);
                    m_Observer.Update();
                }
            }
            catch (Exception e)
            {
                DebugTracer trace = new DebugTracer();
                trace.Write(e);
                trace.Trace();
            }
        }


        /// <summary>
        /// Writes a bleach-point attachment onto each ROI in the set that has a data-manager
        /// object, and reports whether the last ROI visited received one; an empty set gives false.
        /// </summary>
        protected bool SetROIAttachment()
        {
            bool isSet = false;
            foreach (ROI roi in m_bleachROISet)
            {
                if (roi != null && roi.DataManagerROI != null)
                {
                    // Get the roi element
                    DMObject theBleachROI = roi.DataManagerROI;

                    // Get the BleachPointAttachment object from the bleach ROI
                    BleachPointAttachment bleachPointAttachment = new BleachPointAttachment();
                    // The existing attachment is read into a new object first, so fields not set
                    // below keep their stored values when it is saved back.
                    theBleachROI.GetAttachment(bleachPointAttachment);

                    // Set the bleach point attachment attributes
                    bleachPointAttachment.Duration = 1000;
                    string scanMode = ServerStateNode_Root.Instance.Acquire.ActiveScanMode.Get();
                    if(scanMode.IndexOf("xz") >= 0)
                        bleachPointAttachment.IsXY = false;
                    else
                        bleachPointAttachment.IsXY = true;
                    //attach zpos
                    bleachPointAttachment.ZPosition = bleachPointAttachment.ZPosition = (double)ServerStateNode_Root.Instance.Acquire.ZPosition.Get();

                    // Save the new attachment to the bleach ROI
                    theBleachROI.SetAttachment(bleachPointAttachment, true);

                    isSet = true;
                }
                else
                    isSet = false;
            }

            return isSet;
        }

        /// <summary>
        /// Setting the mode triggers this observer's ROI-action branch, which rebuilds the ROI in
        /// the Measurement step.
        /// </summary>
        private void CreateCrosshairViewer()
        {   
            // Change active roi to the FCS measurement point
            m_ViewerSubject.RoiButtons.CurrentRoiAction.Set(EViewerROIMode.eCreateCrossHair);
            m_Observer.Update(); 
        }

        /// <summary>
        /// Recentres the crosshair on the current format, records that format and the new default
        /// position, then rebuilds the ROI without calling CheckValidPosition.
        /// </summary>
        private void UpdateCrossHair()
        {
            uint formatX = ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatX.Get();
            uint formatY = ServerStateNode_Root.Instance.Confocal.ScanningParameter.FormatY.Get();
            m_CrosshairPos.X = (int)formatX / 2;
            m_CrosshairPos.Y = (int)formatY / 2;
            m_FormatX = formatX;
            m_FormatY = formatY;
            m_CrosshairDefaultPos = m_CrosshairPos;
            MultipleViewerSubjectNode.Instance.CrosshairPosition.Set(m_CrosshairPos);
            m_Observer.Update();
            CreateBleachROI();
        }

        #endregion

	}
}
