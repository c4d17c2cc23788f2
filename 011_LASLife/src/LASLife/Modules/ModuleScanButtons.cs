/*
 * Shows the acquisition button bar (live, capture, series start, single image, pause and best
 * focus) with a progress bar and a live-time clock docked at the left. Button state comes from the
 * GUISubject scan-button nodes: an observer watches each node's Checked, Enabled, Text and Visible
 * values and calls CheckButtons, which copies them onto the controls, and a license change does
 * the same. Clicks go back to the matching node's OnClick. The constructor registers the nodes and
 * sets up the panel before creating controls, because CreateButtons ends by reading node state
 * into them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using System.Text;
using SoftwarePatterns;
using VelmeTro.GUI;
using Microsoft.Win32;
using System.Security.Cryptography;
using GUISubject.Interfaces;
using ResLibrary;
using BRABETIX;
using LASLife.GUI;

namespace LASLife.Modules
{
    /// <summary>
    /// Instances built with bRegister true join the GUIManager; the shared Instance is built with
    /// false and never does.
    /// </summary>
    public class ModuleScanButtons : RALVONOPanel
    {
        /// <summary>
        /// Controls both the registration in InitModule and the unregistration in Dispose, so each
        /// registration is paired with its removal.
        /// </summary>
        private bool m_bRegisterAtGUIManager = false;
        /// <summary>
        /// Receives change notifications from every scan-button node property passed to
        /// RegisterScanButton and turns each one into a CheckButtons call.
        /// </summary>
        protected IObserver m_Observer = null;

        protected LMSStateInfoControl m_ContinuousScan = null;
        protected LMSButton m_BestFocus = null;
        protected LMSStateInfoControl m_SingleScan = null;

        protected RALVONOPushButton m_ButtonPause = null;

        protected LMSStateInfoControl m_SeriesScan = null;

        protected LMSStateInfoControl m_SingleImageCapture = null;     

           
        protected ModuleProgressBar m_ModuleProgressBar = null;
        private ModuleATLLiveTimeClock m_ModuleLiveTimeClock = null;
        protected RALVONOPanel m_scanButtons = null;
        protected System.Drawing.Point m_ContinousBtnLocation = new System.Drawing.Point();

       
        /// <summary>
        /// True only while CheckButtons is writing node values onto the controls; the guarded click
        /// handlers read it to drop clicks that arrive during that refresh.
        /// </summary>
        private bool m_bButtonChecking = false;

        public int CurrentDCObjectID = 0;
        public bool DoNotLookForExperiment = false;

        private static ModuleScanButtons m_Instance;

        public bool ShowProgressBar
        {
            set
            {
                m_ModuleProgressBar.Enabled = true;
                m_ModuleProgressBar.Visible = true;
            }
        }

        public static ModuleScanButtons Instance
        {
            get
            {
                // Created lazily on first access, so any code touching Instance first gets a panel
                // that is not registered with GUIManager.
                if (m_Instance == null)
                    m_Instance = new ModuleScanButtons(false);
                return m_Instance;
            }
        }


        public ModuleScanButtons(bool bRegister) : base(true)
        {
            m_bRegisterAtGUIManager = bRegister;
            // The observer has to exist before the RegisterScanButton calls below, since each of
            // them registers node values on it.
            m_Observer = SubjectManager.CreateObserver("ModuleScanButtons");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

            ICurrentScanButtonsSubjectNode nodeCurrentScanButton = GUISubject.SubjectNodes.CurrentScanButtonsSubjectNode.Instance;
            RegisterScanButton(nodeCurrentScanButton.StartSeries);
            RegisterScanButton(nodeCurrentScanButton.Capture);
            RegisterScanButton(nodeCurrentScanButton.Live);
            RegisterScanButton(nodeCurrentScanButton.SingleCapture);
            RegisterScanButton(nodeCurrentScanButton.Pause);
            RegisterScanButton(nodeCurrentScanButton.BestFocus);

            // InitModule runs first so BackColor is already Transparent when
            // CreateModuleATLLiveClock copies it onto the clock.
            InitModule();
            CreateControls();

            // A license change can alter what the nodes report, so the buttons are refreshed
            // through the same CheckButtons path as a node update.
            CommonDataStructures.License.PostMessage_LicenseChanged.GetHandler().Event += new PostMessageChangeHandler(OnLicense_Changed); 
        }


        /// <summary>
        /// Registers all four values of one node, so a change to any of them (for example only the
        /// Text) triggers a full CheckButtons refresh.
        /// </summary>
        protected void RegisterScanButton(IScanButtonSubjectNode Node)
        {
            m_Observer.Register(Node.Checked);
            m_Observer.Register(Node.Enabled);
            m_Observer.Register(Node.Text);
            m_Observer.Register(Node.Visible);
        }

        protected override void Dispose(bool disposing)
        {
            // The observer is disposed on both the Dispose and the finalizer path, so node changes
            // stop reaching CheckButtons before base.Dispose tears down the controls.
            if (m_Observer != null)
                m_Observer.Dispose();
            if (disposing)
            {
                if (m_bRegisterAtGUIManager)
                    GUIManager.Instance().UnRegisterGUIElement(this);
                // C# delegate removal compares target and method, so this new delegate instance
                // removes the handler added in the constructor.
                CommonDataStructures.License.PostMessage_LicenseChanged.GetHandler().Event -= new PostMessageChangeHandler(OnLicense_Changed); 
            }
            base.Dispose(disposing);
        }

        private void OnUpdateObserver(object sender , System.EventArgs e)
        {
            CheckButtons();
        }

        protected virtual void CheckButtons()
        {
            // Raised before any control is touched and cleared in the finally block, so the
            // guarded click handlers ignore clicks for exactly the span of this copy.
            m_bButtonChecking = true;
            try
            {
                // Start Series
                ICurrentScanButtonsSubjectNode nodeCurrentScanButton = GUISubject.SubjectNodes.CurrentScanButtonsSubjectNode.Instance;

                // Every block reads the node values fresh on each call; nothing is cached between
                // notifications.
                IScanButtonSubjectNode nodeStartSeries = nodeCurrentScanButton.StartSeries;
                m_SeriesScan.Checked = nodeStartSeries.Checked.Value;
                m_SeriesScan.Enabled = nodeStartSeries.Enabled.Value;
                m_SeriesScan.Visible = nodeStartSeries.Visible.Value;
                m_SeriesScan.Text = nodeStartSeries.Text.Value;

                // Capture
                IScanButtonSubjectNode nodeCapture = nodeCurrentScanButton.Capture;
                m_SingleScan.Checked = nodeCapture.Checked.Value;
                m_SingleScan.Enabled = nodeCapture.Enabled.Value;
                m_SingleScan.Visible = nodeCapture.Visible.Value;
                m_SingleScan.Text = nodeCapture.Text.Value;

                // Single Capture
                IScanButtonSubjectNode nodeSingleCapture = nodeCurrentScanButton.SingleCapture;
                m_SingleImageCapture.Checked = nodeSingleCapture.Checked.Value;
                m_SingleImageCapture.Enabled = nodeSingleCapture.Enabled.Value;
                m_SingleImageCapture.Visible = nodeSingleCapture.Visible.Value;
                m_SingleImageCapture.Text = nodeSingleCapture.Text.Value;

                // Live
                IScanButtonSubjectNode nodeLive = nodeCurrentScanButton.Live;
                m_ContinuousScan.Checked = nodeLive.Checked.Value;
                m_ContinuousScan.Enabled = nodeLive.Enabled.Value;
                m_ContinuousScan.Visible = nodeLive.Visible.Value;
                m_ContinuousScan.Text = nodeLive.Text.Value;

                // Best Focus
                IScanButtonSubjectNode nodeStartFocus = nodeCurrentScanButton.BestFocus;
                // For best focus only Enabled, Visible and Text are copied; its Checked value is
                // registered but not applied to the LMSButton.
                m_BestFocus.Enabled = nodeStartFocus.Enabled.Value;
                m_BestFocus.Visible = nodeStartFocus.Visible.Value;
                m_BestFocus.Text = nodeStartFocus.Text.Value;

                // Pause
                IScanButtonSubjectNode nodePause = nodeCurrentScanButton.Pause;
                m_ButtonPause.Checked = nodePause.Checked.Value;
                m_ButtonPause.Enabled = nodePause.Enabled.Value;
                m_ButtonPause.Visible = nodePause.Visible.Value;
                m_ButtonPause.Text = nodePause.Text.Value;

                bool bSendCHange = HWServerConnection.ScanStateChecker.Instance.SendChange.Value;

                EScanState eScanState = (EScanState)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState.Get();
                
                bool bIsScanAllowed = IsScanAllowed();

               if ((eScanState != EScanState.eScanIdle) || HWServerConnection.ServerStateNode_Root.Instance.Acquire.IsInSeriesPauseLiveIsRunning.Value)
               {
                   bool isFLIMActive = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FLIM.IsRunning.Value;
               }

            }
            catch (System.Exception e)
            {
                // Errors are traced and swallowed. A throw part-way leaves earlier buttons updated
                // and later ones at their previous values. The flag is cleared here and again in
                // finally.
                m_bButtonChecking = false;
                DebugTracer Debug = new DebugTracer();
                Debug.Write(e);
                Debug.Trace();
            }
            finally
            {
                m_bButtonChecking = false;
            }
        }

        private void OnLicense_Changed(object source, PostMessageArgs Args)
        {
            CheckButtons();
        }

        private void ButtonPause_Click(object sender, System.EventArgs e)
        {
            // Stop  im Seriescan
            IScanButtonSubjectNode nodePause = GUISubject.SubjectNodes.CurrentScanButtonsSubjectNode.Instance.Pause;
            // Pause forwards straight to its node and does not consult m_bButtonChecking.
            nodePause.OnClick();
        }

       #region Control Events

        private void m_ContinuousScan_Click(object sender, System.EventArgs e)
        {
            // Layout is redone before the guard, so even a click that is dropped repositions the
            // controls.
            ResizeControls();
            // A click raised while CheckButtons is copying node values is logged and ignored, so a
            // refresh is not turned into a second command for the node.
            if (m_bButtonChecking == true)
            {
                DebugTracer __Debug = new DebugTracer();
                __Debug.Write("Button Checking!");
                __Debug.Trace();
                return;
            }

            // The node decides what the click means; the button shows the outcome only when the
            // node's values change and the observer calls CheckButtons.
            IScanButtonSubjectNode nodeLive = GUISubject.SubjectNodes.CurrentScanButtonsSubjectNode.Instance.Live;
            nodeLive.OnClick();
        }

        private void m_SingleScan_Click(object sender, System.EventArgs e)
        {
            ResizeControls();
            if (m_bButtonChecking == true)
            {
                DebugTracer __Debug = new DebugTracer();
                __Debug.Write("Button Checking!");
                __Debug.Trace();
                return;
            }

            // Same guard and forwarding as live scan, aimed at the Capture node.
            IScanButtonSubjectNode nodeCapture = GUISubject.SubjectNodes.CurrentScanButtonsSubjectNode.Instance.Capture;
            nodeCapture.OnClick();
        }

        private void m_SeriesScan_Click(object sender, System.EventArgs e)
        {
            ResizeControls();

            if (m_bButtonChecking == true)
            {
                DebugTracer __Debug = new DebugTracer();
                __Debug.Write("Button Checking!");
                __Debug.Trace();
                return;
            }         

            // Same guard and forwarding as live scan, aimed at the StartSeries node.
            IScanButtonSubjectNode nodeStartSeries = GUISubject.SubjectNodes.CurrentScanButtonsSubjectNode.Instance.StartSeries;
            nodeStartSeries.OnClick();
        }

        private void m_StartBestFocus_Click(object sender, System.EventArgs e)
        {
            ResizeControls();
            // Best focus forwards without consulting m_bButtonChecking, so its click reaches the
            // node even during a refresh.
            IScanButtonSubjectNode nodeStartFocus  = GUISubject.SubjectNodes.CurrentScanButtonsSubjectNode.Instance.BestFocus;
            nodeStartFocus.OnClick();
        }

        private void m_SingleImageCapture_Click(object sender , System.EventArgs e)
        {
            ResizeControls();
            
            if (m_bButtonChecking == true)
            {
                DebugTracer __Debug = new DebugTracer();
                __Debug.Write("Button Checking!");
                __Debug.Trace();
                return;
            }

            ICurrentScanButtonsSubjectNode nodeCurrentScanButton = GUISubject.SubjectNodes.CurrentScanButtonsSubjectNode.Instance;
            IScanButtonSubjectNode nodeSingleCapture = nodeCurrentScanButton.SingleCapture;
            // Same guard and forwarding as the other scan buttons, aimed at the SingleCapture
            // node.
            nodeSingleCapture.OnClick();
        }


		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize (e);
            // Any change of this panel's size re-places the right-anchored buttons and resizes the
            // progress bar.
            ResizeControls();
		}

		protected override void OnVisibleChanged(System.EventArgs e)
		{
			base.OnVisibleChanged (e);
            // Becoming visible re-runs layout, since positions may be stale while the panel was
            // hidden.
            ResizeControls();
		}

		#endregion

        protected virtual void ResizeControls()
        {          
            // ResumeLayout(true) runs any pending layout first, so the inner panel's
            // ClientRectangle is current before positions are derived from it.
            base.ResumeLayout(true);
            // Series scan sits 10 pixels from the inner panel's right edge; with a client width of
            // 799 and a width of 135 it lands at X = 799 - 135 - 10 = 654.
            m_SeriesScan.Location = new Point(this.m_scanButtons.ClientRectangle.Right - m_SeriesScan.Size.Width - 10, 8);
            // Reads m_SingleScan.Left before m_SingleScan is moved below, so on the first call it
            // uses 496 from CreateButtons and lands at 496 - 165 = 331.
            m_SingleImageCapture.Location = new Point(m_SingleScan.Left - 165, 8);

            // The bar starts 20 pixels right of pause when pause is visible, otherwise right of
            // live. Live spans 101 to 191 (best focus 8 + 90 + 3 gap), giving X = 211.
            m_ModuleProgressBar.Location = new Point(m_ButtonPause.Visible ? m_ButtonPause.Right + 20 : m_ContinuousScan.Right + 20, -8);

            // In ATL modes 1 and 2 capture keeps its current position. Otherwise it goes 165 to
            // the left of series: 654 - 165 = 489.
            if (HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Value != 1 && HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Value != 2)
            {
                m_SingleScan.Location = new Point(m_SeriesScan.Left - 165, 8);
            }

            // The bar stops 20 pixels before capture, or before single image when that option is
            // on.
            int Width = m_SingleScan.Left;
            if (GUISubject.GUISubjectNode.Instance.SingleImageCapture.Value == true)
                Width = m_SingleImageCapture.Left;

            // With X = 211 and capture at 489 the width is 489 - 211 - 20 = 258. The fixed height
            // of 60 together with Y = -8 lets the bar overlap the button row.
            m_ModuleProgressBar.Size = new Size(Width - m_ModuleProgressBar.Location.X - 20, 60);
        }

        protected virtual void InitModule()
        {
            this.Name = "ModuleScanButtons";
            // Transparent behavior
            this.BackColor = Color.Transparent;
            // Registration depends on the constructor flag; Dispose undoes it under the same flag.
            if (m_bRegisterAtGUIManager)
                GUIManager.Instance().RegisterGUIElement(this);
        }

        protected virtual void CreateControls()
        {          
            // The fill panel is added before the left-docked clock. WinForms docks later-added
            // controls first, so the clock takes the left strip and the button panel fills the
            // rest.
            CreateScanButtonsPanel();
            CreateModuleATLLiveClock();
            // Scan Buttons
            m_scanButtons.SuspendLayout();
            CreateButtons();
            CreateScanProgress();
            m_scanButtons.ResumeLayout();
        }

        private void CreateScanButtonsPanel()
		{			
			m_scanButtons = new RALVONOPanel();
			this.Controls.Add(m_scanButtons);
			m_scanButtons.Dock = DockStyle.Fill;
			// This size is only a starting value; Dock.Fill sizes the panel from this control's
			// client area.
			m_scanButtons.Size = new Size(799, 90);
			m_scanButtons.Visible = true;
		}

        protected void CreateModuleATLLiveClock()
        {
            m_ModuleLiveTimeClock = new ModuleATLLiveTimeClock();
            this.Controls.Add(m_ModuleLiveTimeClock);
            m_ModuleLiveTimeClock.Dock = DockStyle.Left;
            m_ModuleLiveTimeClock.BackColor = this.BackColor;
            // The clock starts hidden; IsAtlLiveClockVisible is the only switch for it here.
            m_ModuleLiveTimeClock.Visible = false;
        }

		protected virtual void CreateButtons()
		{
            // Only best focus gets a tooltip.
            ToolTip tTip = new ToolTip();

            m_BestFocus = new LMSButton();
            m_ContinuousScan = new LMSStateInfoControl();
            m_SingleScan = new LMSStateInfoControl();
            m_SeriesScan = new LMSStateInfoControl();
            m_SingleImageCapture = new LMSStateInfoControl();
            m_ButtonPause = new RALVONOPushButton();
            
			// All buttons live on the inner panel, so ResizeControls measures against
			// m_scanButtons rather than this control.
			m_scanButtons.Controls.Add(m_BestFocus);
            m_scanButtons.Controls.Add(m_ContinuousScan);
			m_scanButtons.Controls.Add(m_SingleImageCapture);
            m_scanButtons.Controls.Add(m_SingleScan);
            m_scanButtons.Controls.Add(m_ButtonPause);
            m_scanButtons.Controls.Add(m_SeriesScan);

            // Best focus and live are anchored left. Capture, series and single image are anchored
            // right, so a resize keeps them near the right edge until ResizeControls places them
            // exactly.
            m_BestFocus.Anchor = AnchorStyles.Top|AnchorStyles.Left|AnchorStyles.Bottom;
            m_BestFocus.FixButtonSize = ButtonSize.Large;
            m_BestFocus.Location = new Point(8, 8);
            m_BestFocus.Size = new Size(90, 35);
            m_BestFocus.Text = ResObj.Instance.GetString("ID_ModuleScanButtons_BestFocus");
            // Enabled values set here are provisional; the CheckButtons call at the end overwrites
            // them from the nodes.
            m_BestFocus.Enabled = LASLife.MainFrame.Instance.ModuleWorkflowBar.ContainsStepAcquire;
            m_BestFocus.Click += new System.EventHandler(this.m_StartBestFocus_Click);
            tTip.SetToolTip(m_BestFocus, "Execute currently active focus method");
            tTip.Active = true;
            
			m_ContinuousScan.Anchor = AnchorStyles.Top|AnchorStyles.Left|AnchorStyles.Bottom;
			m_ContinuousScan.FixSize = StateInfoSize.Small;
            m_ContinuousScan.Location = new Point(m_BestFocus.Right + 3, 8);
            m_ContinuousScan.Size = new Size(90, 35);
            m_ContinuousScan.Text = ResObj.Instance.GetString("ID_ModuleScanButtons_Live");
            m_ContinuousScan.Enabled = CommonDataStructures.License.BaseLicenseHelper.HasAcquisition();
            m_ContinuousScan.Click += new System.EventHandler(this.m_ContinuousScan_Click);
            
			m_SingleScan.Anchor = AnchorStyles.Top|AnchorStyles.Right|AnchorStyles.Bottom;
			m_SingleScan.FixSize = StateInfoSize.Small;
			// Capture and single image start at the same point (496, 8); ResizeControls later
			// moves them apart.
			m_SingleScan.Location = new Point(496, 8);
            m_SingleScan.Size = new Size(135, 35);
            m_SingleScan.Text = ResObj.Instance.GetString("ID_ModuleScanButtons_Capture");
            m_SingleScan.Enabled = false;
            m_SingleScan.Click += new System.EventHandler(this.m_SingleScan_Click);

            // The pause button is labelled "Stop" with the pause icon; CheckButtons replaces the
            // text with the node's Text.
            m_ButtonPause.Text = "Stop";
            m_ButtonPause.Image = ResObj.Instance.GetBitmap("ID_ICON_Pause");
            m_ButtonPause.FixButtonSize = ButtonSize.Small;
            // Pause is placed right after live, which is why ResizeControls starts the progress
            // bar after pause when pause is visible.
            m_ButtonPause.Location = new Point(m_ContinuousScan.Right+8, 8);
            m_ButtonPause.Enabled = HWServerConnection.ServerStateNode_Root.Instance.Acquire.CanDoActivateInSeriesPause.Value;
            m_ButtonPause.Click += new System.EventHandler(this.ButtonPause_Click);

			m_SeriesScan.Anchor = AnchorStyles.Top|AnchorStyles.Right|AnchorStyles.Bottom;
			m_SeriesScan.FixSize = StateInfoSize.Small;
			m_SeriesScan.Location = new Point(656, 8);
            m_SeriesScan.Size = new Size(135, 35);
            m_SeriesScan.Text = ResObj.Instance.GetString("ID_ModuleScanButtons_Start");
            m_SeriesScan.Enabled = CommonDataStructures.License.BaseLicenseHelper.HasAcquisition();
            m_SeriesScan.Click += new System.EventHandler(this.m_SeriesScan_Click);

			m_SingleImageCapture.Anchor = AnchorStyles.Top|AnchorStyles.Right|AnchorStyles.Bottom;
			m_SingleImageCapture.FixSize = StateInfoSize.Small;
			m_SingleImageCapture.Location = new Point(496, 8);
            m_SingleImageCapture.Size = new Size(135, 35);
            m_SingleImageCapture.Text = "Single Image";
            m_SingleImageCapture.Enabled = CommonDataStructures.License.BaseLicenseHelper.HasAcquisition();
            // The node's Get returns an object, so the visibility value is unboxed to bool here.
            m_SingleImageCapture.Visible = (bool)GUISubject.GUISubjectNode.Instance.SingleImageCapture.Get();
            m_SingleImageCapture.Click += new System.EventHandler(this.m_SingleImageCapture_Click);
        
			// Runs once all buttons exist so they show node state at once rather than waiting for
			// the first change notification.
			CheckButtons();
		}

        protected override void OnClientSizeChanged(EventArgs e)
        {
            base.OnClientSizeChanged(e);
            // Same reason as OnResize; a client-size change alone also repositions the buttons.
            ResizeControls();
        }
        
        protected void CreateScanProgress()
        {
            // The bar is built on the GUISubject Progress and RemainingTimeString nodes, so its
            // content comes from those nodes rather than from this class.
            m_ModuleProgressBar = new ModuleProgressBar(GUISubject.GUISubjectNode.Instance.Progress, GUISubject.GUISubjectNode.Instance.RemainingTimeString);           
            m_scanButtons.Controls.Add(m_ModuleProgressBar);
            // Only anchored top-left; its width is set by ResizeControls from the buttons'
            // positions.
            m_ModuleProgressBar.Anchor = AnchorStyles.Top|AnchorStyles.Left;
        }

        /// <summary>
        /// Scanning needs a usable source for the current data-source type, the acquisition
        /// license, and neither FCS nor FCS_OblaVio running. Messages go to a tracer for each check
        /// that fails.
        /// </summary>
        protected bool IsScanAllowed()
        {
            bool bScanAllowed = false;
 
            DebugTracer tDbg = new DebugTracer();
            tDbg.Write("Scan Allowed Test: ");
            

            // The value comes boxed as uint, so it is unboxed to uint first and only then
            // converted to int and the enum.
            EDataSource dataSrc = (EDataSource)(int)(uint)HWServerConnection.ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType.Get();                             
            if((bool)HWServerConnection.ServerStateNode_Root.Instance.Confocal.CanDoConfocal.Get() && dataSrc == EDataSource.eDataSourceConfocal)
            {                            
                // One active detector is enough; the loop keeps going but never resets the result
                // to false.
                foreach (HWServerConnection.ServerStateNode_Detector detNode in (SubjectNodeArray)HWServerConnection.ServerStateNode_Root.Instance.Confocal.DetectorList)
                {
                    if((bool)detNode.IsActive.Get())
                    {
                        bScanAllowed = true;
                    }    
                }                               
            }

            if((bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoCamera.Get()  && dataSrc == EDataSource.eDataSourceCamera)
            {
                // Any non-empty camera channel list counts as a usable camera source.
                if (((SubjectNodeArray)HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList).Count > 0)
                {
                    bScanAllowed = true;
                }
            }

            if(!bScanAllowed)
                tDbg.Write("No Confocal Detector or no Camera Channel");
            
            // The license check is combined only at the end, so a missing license is logged even
            // when no source was found.
            bool bLicenseOK = CommonDataStructures.License.BaseLicenseHelper.HasAcquisition();

            if(!bLicenseOK)
                tDbg.Write("No License");

            // Both values are inverted, so true means the FCS activity is not running.
            bool bFCSState = !(bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.IsRunning.Get();
            bool bFCSState2 = !(bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IsRunning.Get();

            if(!bFCSState)
                tDbg.Write("FCS not OK");

            // All conditions are combined at once: an active confocal detector with a license but
            // FCS running gives true & (false && true && true) = false.
            bScanAllowed &= bFCSState && bFCSState2 && bLicenseOK;

            if (bScanAllowed)
                tDbg.Write("ok");
                       
            return bScanAllowed;
        }

        public bool IsAtlLiveClockVisible
        {
            // Lets callers toggle the left-docked clock created in CreateModuleATLLiveClock.
            get { return m_ModuleLiveTimeClock.Visible;  }
            set { m_ModuleLiveTimeClock.Visible = value; }    
        }

        /// <summary>
        /// Shows or hides the series scan button; a derived bar hides the buttons it does not use.
        /// </summary>
        public bool VisibleSeries
        {
            set { m_SeriesScan.Visible = value; }
        }

        /// <summary>
        /// Shows or hides the single scan (capture) button.
        /// </summary>
        public bool VisibleSingle
        {
            set { m_SingleScan.Visible = value; }
        }

        /// <summary>
        /// Shows or hides the single image capture button.
        /// </summary>
        public bool VisibleSingleCapture
        {
            set { m_SingleImageCapture.Visible = value; }
        }

        /// <summary>
        /// Shows or hides the best focus button.
        /// </summary>
        public bool VisibleBestFocus
        {
            set { m_BestFocus.Visible = value; }
        }

        /// <summary>
        /// Public entry point for callers that change button visibility from outside and need the
        /// layout recomputed.
        /// </summary>
        public void ForceResize()
        {
            ResizeControls();
        }

    }
}
