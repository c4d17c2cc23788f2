/*
 * Builds the FCS setup wizard page: an acquisition tab set with a workflow tab in the left panel,
 * an FCS beam path tab set in the main panel, and live, capture and series scan buttons with a
 * progress bar in the bottom panel. An observer on server state nodes drives the page. Scan state
 * changes re-evaluate the buttons through CheckButtons and IsScanAllowed, the FCS running flag
 * enables or disables them, and a job image change restores the crosshair saved when a scan
 * started. These reactions apply only while the current FCS step is the setup step. The
 * constructor must create the progress bar before the scan buttons, because creating the buttons
 * adds the bar to the bottom panel.
 */
using System;
using System.Drawing;
using SoftwarePatterns;
using GUISubject;
using GUISubject.SubjectNodes;
using HWServerConnection;
using BRABETIX;
using VelmeTro.ApplicationWizard;
using VelmeTro.GUI;


using System.Windows.Forms;
using ResLibrary;
using MultipleViewerSubjectNode = LASLife.Viewer.ViewerControlMultiple.SubjectNode;

namespace LASLife.FCSWizard
{ 

	/// <summary>
	/// Wizard step page used to set up the FCS measurement
	/// </summary>
    public class PageFCSSetupFCS : StepPage {
        #region Member 
		protected LASLife.TabPages.TabControlAcquire m_TabAcquire;
		private LASLife.TabPages.TabControlBeamPath  m_TabBeamPath;
        private ModuleFCSSetupFCSWorkflow m_ModuleWorkflow;
        private LMSStateInfoControl   m_ModuleScanButtonSingle;		
        private LMSStateInfoControl  m_ModuleScanButtonSerie;
        private LMSStateInfoControl  m_ModuleScanButtonCont;

        protected LASLife.Modules.ModuleProgressBar m_ModuleProgressBar;

        protected bool m_bIsJobImageReady;


        /// <summary>
        /// Last scan state applied to the buttons. It is seeded from the server in InitControl, and
        /// CheckButtons compares against it to skip repeated states.
        /// </summary>
        private EScanState  m_scanState;
        private IObserver m_Observer;

        /// <summary>
        /// Crosshair position saved at construction and again at each scan start. It is written
        /// back to the viewer when the job image flag changes during the setup step.
        /// </summary>
        private Point currCrossHairPos;
		#endregion 
		#region constructor / init

		public PageFCSSetupFCS() 
		{
            m_Observer = SubjectManager.CreateObserver("PageFCSSetupFCS");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FCS.IsJobImageReady);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ScanState);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FCS.IsRunning);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FCS.CurrentFCSStep);
            m_Observer.Register(MultipleViewerSubjectNode.Instance.CrosshairPosition);

            // Every confocal detector node is registered too, so a change to any detector also
            // raises the update event.
            foreach (ServerStateNode_Detector det in ServerStateNode_Root.Instance.Confocal.DetectorList)
            {
                m_Observer.Register(det);
            }

            // Seeding here means a job image change that comes before any scan click restores the
            // position the crosshair had when the page was built.
            currCrossHairPos = MultipleViewerSubjectNode.Instance.CrosshairPosition.Get();

            // Setup GUI
			InitializeComponent();
			// InitControl must run before any scan state update arrives: CheckButtons returns
			// early while the server state equals the cached one, so the buttons keep their
			// creation state until the scan state actually differs.
			InitControl();

			CreateTabControlAcquire();
			CreateTabControlBeamPath();

			// The progress bar must exist before CreateModuleScanButtons adds it to the bottom
			// panel. If the two calls are swapped, the bar is added while still null and never
			// appears.
			CreateScanProgress();
			CreateModuleScanButtons();	
		}
		#endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Nulling the observer after disposing it makes a repeated Dispose call skip it.
                if(m_Observer != null)
                {
                    m_Observer.Dispose();
                    m_Observer = null;
                }
            }

            base.Dispose(disposing);
        }
        #endregion
		#region overrides ********************************************************

        public override void OnShowStep() 
        {
            base.OnShowStep ();
            // Resets the beam path tabs to their first page each time this step is shown.
            m_TabBeamPath.SelectedIndex = 0;
        }

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);

			// The tab sets are created after InitializeComponent, whose size changes can raise
			// resizes first. The check on m_TabAcquire stands for both sets, which the constructor
			// creates one right after the other.
			if (m_TabAcquire != null)
			{
                m_TabAcquire.Location = new Point(0, 0);
                m_TabAcquire.Size = new Size(336, m_PanelLeft.Height);

				// The beam path set is shifted right by 4 and narrowed by 4, so its right edge
				// still meets the main panel's right edge.
				m_TabBeamPath.Location = new Point(4, 0);
                m_TabBeamPath.Size = new Size(m_PanelMain.Width- 4, m_PanelMain.Height);
			}
			// The base page sizes itself before the scan buttons exist.
			if (m_ModuleScanButtonCont == null)
				return;
			
			// The live button's x works out to 300 - 270 - 20 - 5 + 172 = 177. For a client width
			// of 800, series sits at 800 - 135 - 20 = 645 and capture at 645 - 165 = 480, assuming
			// the 135 width set at creation.
			m_ModuleScanButtonCont.Location = new Point(300 - (135 * 2) - 20 - 5 + 172, 8);
			m_ModuleScanButtonSerie.Location  = new Point(ClientRectangle.Right - m_ModuleScanButtonSerie.Size.Width - 20, 8);
			m_ModuleScanButtonSingle.Location = new Point(m_ModuleScanButtonSerie.Left-165, 8);

            // With the numbers above, the bar starts at 177 + 135 + 40 = 352 and is 480 - 352 - 40
            // = 88 wide, leaving a 40-pixel gap on each side.
            m_ModuleProgressBar.Location = new Point(m_ModuleScanButtonCont.Right + 40, -5);
            m_ModuleProgressBar.Size = new Size(m_ModuleScanButtonSingle.Left - m_ModuleProgressBar.Location.X - 40, 60);
		}
		#endregion
        #region event handling
        void OnUpdateObserver(object sender, EventArgs e)
        {
            // Each registered entry is tested separately, so one update carrying several changes
            // runs every matching branch in turn.
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FCS.IsJobImageReady))
            {
                // Each change below acts only while the wizard is on the FCS setup step.
                EFCS_Step step = (EFCS_Step)ServerStateNode_Root.Instance.Acquire.FCS.CurrentFCSStep.Get();
                if (step == EFCS_Step.eFCS_StepFCSSetup)
                {
                    // Puts back the crosshair saved by the last scan start click, or by the
                    // constructor if no scan was started.
                    MultipleViewerSubjectNode.Instance.CrosshairPosition.Set(currCrossHairPos);

                    m_Observer.Update();
                }
            }

            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ScanState))
            {
                EFCS_Step step = (EFCS_Step)ServerStateNode_Root.Instance.Acquire.FCS.CurrentFCSStep.Get();
                if (step == EFCS_Step.eFCS_StepFCSSetup)
                {
                    CheckButtons();
                }
            }

            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FCS.IsRunning))
            {
                bool isRunning = ServerStateNode_Root.Instance.Acquire.FCS.IsRunning.Get();
                EFCS_Step step = (EFCS_Step)ServerStateNode_Root.Instance.Acquire.FCS.CurrentFCSStep.Get();
                if (step == EFCS_Step.eFCS_StepFCSSetup)
                {
                    // This branch sets all three buttons directly without consulting
                    // IsScanAllowed. A later scan state change through CheckButtons can narrow
                    // them again.
                    if (isRunning)
                    {
                        m_ModuleScanButtonCont.Enabled = false;
                        m_ModuleScanButtonSingle.Enabled = false;
                        m_ModuleScanButtonSerie.Enabled = false;
                    }
                    else
                    {
                        m_ModuleScanButtonCont.Enabled = true;
                        m_ModuleScanButtonSingle.Enabled = true;
                        m_ModuleScanButtonSerie.Enabled = true;
                    }
                }
            }
        }
        #endregion event handling
		#region init screen

		protected void InitControl() 
		{
            m_scanState = (EScanState)ServerStateNode_Root.Instance.Acquire.ScanState.Get();
		}

		protected void CreateTabControlAcquire() 
		{
			m_TabAcquire = new LASLife.TabPages.TabControlAcquire(false);
			m_TabAcquire.BackColor = this.BackColor;

			m_TabAcquire.Visible   = true;
			m_TabAcquire.TabLocation = new Point(2, 0);

			m_TabAcquire.XOffset = 2;
			m_TabAcquire.YOffset = 2;

            m_TabAcquire.ShowExperimentPage = true;

			// Selects the second tab before the workflow tab page is inserted.
			m_TabAcquire.SelectedIndex = 1;
            
            this.m_ModuleWorkflow = new ModuleFCSSetupFCSWorkflow();

            this.m_TabAcquire.InsertWorkflowTabPage("Workflow", this.m_ModuleWorkflow, true);

            m_PanelLeft.Controls.Add(m_TabAcquire);
		}

		protected void CreateTabControlBeamPath() 
		{
			m_TabBeamPath = new LASLife.TabPages.TabControlBeamPath(false);
			m_TabBeamPath.BackColor = this.BackColor;

			m_TabBeamPath.Visible   = true;
			m_TabBeamPath.TabLocation = new Point(2, 0);
			
			m_TabBeamPath.XOffset = 2;
			m_TabBeamPath.YOffset = 2;

            // The beam path caption is the localized resource text with "FCS-" put in front.
            m_TabBeamPath.BeamPathCaption = "FCS-" + ResObj.Instance.GetString("ID_TabControlBeamPath_BeamPath"); 

			m_PanelMain.Controls.Add(m_TabBeamPath);
		}

        void RenameTabPageInGUIManger(System.Windows.Forms.Control ctrl)
        {
            m_TabBeamPath.Name = "TabControlBeamPathFCSWizard";
            LASLife.GUI.GUIManager.Instance().RegisterGUIElement(ctrl); 
        }


		protected void CreateModuleScanButtons()
		{
			m_ModuleScanButtonSingle = new LMSStateInfoControl();
			m_ModuleScanButtonSingle.Anchor = (AnchorStyles.Bottom | AnchorStyles.Top|AnchorStyles.Right);
			m_ModuleScanButtonSingle.FixSize = StateInfoSize.StateInfoSizeLarge;
			// These start positions hold only until the next resize, when OnResize recomputes all
			// three from the client width.
			m_ModuleScanButtonSingle.Location = new Point(496, 8);
			m_ModuleScanButtonSingle.Size = new Size(135, 35);
			m_ModuleScanButtonSingle.Text =  ResObj.Instance.GetString("ID_ModuleScanButtons_Capture");
            m_ModuleScanButtonSingle.Enabled = true;
			m_ModuleScanButtonSingle.Click += new System.EventHandler(this.m_ModuleScanButtonSingle_Click);

			m_ModuleScanButtonSerie = new LMSStateInfoControl();
			m_ModuleScanButtonSerie.Anchor = (AnchorStyles.Bottom | AnchorStyles.Top|AnchorStyles.Right);
			m_ModuleScanButtonSerie.FixSize = StateInfoSize.StateInfoSizeLarge;
			m_ModuleScanButtonSerie.Location = new Point(656, 8);
			m_ModuleScanButtonSerie.Size = new Size(135, 35);
			m_ModuleScanButtonSerie.Text = ResObj.Instance.GetString("ID_ModuleScanButtons_Start");
            m_ModuleScanButtonSerie.Enabled = true;
			m_ModuleScanButtonSerie.Click += new System.EventHandler(this.m_ModuleScanButtonSerie_Click);

			m_ModuleScanButtonCont = new LMSStateInfoControl();
			m_ModuleScanButtonCont.Anchor = (AnchorStyles.Bottom | AnchorStyles.Top|AnchorStyles.Right);
			m_ModuleScanButtonCont.FixSize = StateInfoSize.StateInfoSizeLarge;
			m_ModuleScanButtonCont.Location = new Point(192, 8);
			m_ModuleScanButtonCont.Size = new Size(135, 35);
			m_ModuleScanButtonCont.Text =ResObj.Instance.GetString("ID_ModuleScanButtons_Live");
            m_ModuleScanButtonCont.Enabled = true;
			m_ModuleScanButtonCont.Click += new System.EventHandler(this.m_ModuleScanButtonCont_Click);

			this.m_PanelBottom.Controls.Add(m_ModuleScanButtonSerie);
			this.m_PanelBottom.Controls.Add(m_ModuleScanButtonSingle);
			this.m_PanelBottom.Controls.Add(m_ModuleScanButtonCont);

			this.m_PanelBottom.Controls.Add(m_ModuleProgressBar);
		}

		/// <summary>
		/// Derives one flag per button from the server scan state and applies enabled state,
		/// captions and check marks. Nothing happens when the state equals the cached m_scanState.
		/// </summary>
		protected virtual void CheckButtons()
		{
		    EScanState  scanState = (EScanState)ServerStateNode_Root.Instance.Acquire.ScanState.Get();

			bool    live, single, serie, stop;

            live   = (scanState == EScanState.eScanContinuous);
            single = (scanState == EScanState.eScanSingle);
            serie  = (scanState == EScanState.eScanSeries);
            stop   = (scanState == EScanState.eScanIdle);
			
            if (m_scanState == scanState)
                return;

            m_scanState = scanState;

            // The cache is updated before these checks, so if a disposed button cuts the refresh
            // short, the same state is not retried later.
            if (m_ModuleScanButtonCont.IsDisposed)
                return;
            if (m_ModuleScanButtonSingle.IsDisposed)
				return;
            if (m_ModuleScanButtonSerie.IsDisposed)
				return;

			bool ScanAllowed = IsScanAllowed();

            // Outside idle, only the button of the running mode is enabled, and only if scanning
            // is allowed. For example, in eScanSingle with ScanAllowed true, live is false,
            // capture is true and series is false.
            m_ModuleScanButtonCont.Enabled   = ScanAllowed && !single && !serie ? live : false;
            m_ModuleScanButtonSingle.Enabled = ScanAllowed && single && !serie && !live;
            m_ModuleScanButtonSerie.Enabled  = ScanAllowed && !single && serie && !live;
			
			// When stopped, all three are enabled only when IsScanAllowed returns true.
			if (stop)
			{
                m_ModuleScanButtonCont.Enabled   = ScanAllowed;
                m_ModuleScanButtonSingle.Enabled = ScanAllowed;
                m_ModuleScanButtonSerie.Enabled  = ScanAllowed;
			}

			// While running, the live and series buttons show the stop caption. The capture
			// button's text is never changed here.
			if (live)
				m_ModuleScanButtonCont.Text = ResObj.Instance.GetString("ID_ModuleScanButtons_Stop");
			else
				m_ModuleScanButtonCont.Text = ResObj.Instance.GetString("ID_ModuleScanButtons_Live");

			if (serie)
				m_ModuleScanButtonSerie.Text = ResObj.Instance.GetString("ID_ModuleScanButtons_Stop");
			else
				m_ModuleScanButtonSerie.Text = ResObj.Instance.GetString("ID_ModuleScanButtons_Start");
            
			// Checked is written only when it differs from the wanted value, so buttons already in
			// the right state are left untouched.
			if (m_ModuleScanButtonCont.Checked != live)
				m_ModuleScanButtonCont.Checked = live;
            
			if (m_ModuleScanButtonSingle.Checked != single)
				m_ModuleScanButtonSingle.Checked = single;
            
			if (m_ModuleScanButtonSerie.Checked != serie)
				m_ModuleScanButtonSerie.Checked = serie;
		}

        /// <summary>
        /// Scanning is possible if confocal is available with at least one active detector, or if
        /// the camera is available with at least one channel. Either result is then cleared when
        /// the acquisition license check fails or an FCS run is in progress.
        /// </summary>
        protected bool IsScanAllowed()
        {
            bool    ScanAllowed = false;

            if ((bool)ServerStateNode_Root.Instance.Confocal.CanDoConfocal.Get())
            {
                foreach (ServerStateNode_Detector det in ServerStateNode_Root.Instance.Confocal.DetectorList)
                {
                    if ((bool)det.IsActive.Get())
                        ScanAllowed = true;
                }
            }

            // Camera scanning needs at least one camera channel.
            if ((bool)ServerStateNode_Root.Instance.Camera.CanDoCamera.Get() &&
                (ServerStateNode_Root.Instance.Camera.ChannelList.Count > 0))
                    ScanAllowed = true;

            // These AND steps can only turn true into false. For example, an allowed confocal
            // setup still yields false while IsRunning is true.
            ScanAllowed &= CommonDataStructures.License.BaseLicenseHelper.HasAcquisition();

            ScanAllowed &= !(bool)ServerStateNode_Root.Instance.Acquire.FCS.IsRunning.Get();


            return ScanAllowed;
        }

		protected void CreateScanProgress() 
		{
            // The bar is bound to the shared GUI progress entry and anchored left and right, so it
            // stretches with the bottom panel.
            m_ModuleProgressBar = new LASLife.Modules.ModuleProgressBar(GUISubject.GUISubjectNode.Instance.Progress);
            m_ModuleProgressBar.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
		}

		/// <summary>
		/// The 336-wide left panel and the 448-wide main panel together fill panel2's 784 width.
		/// The bottom panel starts at y 413, where panel2 ends.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();

			this.panel1.Size = new Size(784, 477);
			this.m_PanelLeft.Size = new Size(336, 413);
			this.panel2.Size = new Size(784, 413);
			this.m_PanelBottom.Location = new Point(0, 413);
			this.m_PanelMain.Size = new Size(448, 413);

			this.BackColor = Color.FromArgb(212, 211, 204);
			this.Name = "PageFCSSetupFCS";
			this.Size = new Size(800, 551);

			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
        #region  event handler


		private void m_ModuleScanButtonSingle_Click(object sender, System.EventArgs e)
		{
            // A checked button means start. Saving the crosshair and clearing the job image flag
            // come before the command, so the next job image change restores this position.
            if (m_ModuleScanButtonSingle.CheckState == CheckState.Checked)
            {
                this.currCrossHairPos = MultipleViewerSubjectNode.Instance.CrosshairPosition.Get();

                ServerStateNode_Root.Instance.Acquire.FCS.IsJobImageReady.Set(false);
                m_Observer.Update();

                Command_FCS_Image commSetScanMode = new Command_FCS_Image();
                int objectID = ExpTreeSubjectNode.Instance.SelectedElementID.Get();

                // The selected tree element ID is mapped through GetCurrentExperimentID before it
                // goes into the command.
                objectID = Command_StartAcquiring_Base.GetCurrentExperimentID(objectID);

                commSetScanMode.CurrentDCObjectID = objectID;
                // The capture button sends scan mode 2; the live button sends 1 and the series
                // button 3.
                commSetScanMode.SetScanMode = 2;
                commSetScanMode.Do();
            }
            else
            {
                // An unchecked button stops acquisition through PostDo rather than Do.
                Command_StopAcquiring commStopAxsScan = new Command_StopAcquiring();
                commStopAxsScan.PostDo();
            }
		}


		private void m_ModuleScanButtonSerie_Click(object sender, System.EventArgs e)
		{

            if (m_ModuleScanButtonSerie.CheckState == CheckState.Checked)
            {
                this.currCrossHairPos = MultipleViewerSubjectNode.Instance.CrosshairPosition.Get();

                ServerStateNode_Root.Instance.Acquire.FCS.IsJobImageReady.Set(false);
                m_Observer.Update();

                Command_FCS_Image commSetScanMode = new Command_FCS_Image();
                int objectID = ExpTreeSubjectNode.Instance.SelectedElementID.Get();

                objectID = Command_StartAcquiring_Base.GetCurrentExperimentID(objectID);

                commSetScanMode.CurrentDCObjectID = objectID;
                commSetScanMode.SetScanMode = 3;
                commSetScanMode.Do();
            }
            else
            {
                Command_StopAcquiring commStopAxsScan = new Command_StopAcquiring();
                commStopAxsScan.PostDo();
            }
		}

		private void m_ModuleScanButtonCont_Click(object sender, System.EventArgs e)
		{
            if (m_ModuleScanButtonCont.CheckState == CheckState.Checked)
            {
                this.currCrossHairPos = MultipleViewerSubjectNode.Instance.CrosshairPosition.Get();

                ServerStateNode_Root.Instance.Acquire.FCS.IsJobImageReady.Set(false);
                m_Observer.Update();

                Command_FCS_Image commSetScanMode = new Command_FCS_Image();
                int objectID = ExpTreeSubjectNode.Instance.SelectedElementID.Get();

                objectID = Command_StartAcquiring_Base.GetCurrentExperimentID(objectID);

                commSetScanMode.CurrentDCObjectID = objectID;
                commSetScanMode.SetScanMode = 1;
                commSetScanMode.Do();
            }
            else
            {
                Command_StopAcquiring commStopAxsScan = new Command_StopAcquiring();
                commStopAxsScan.PostDo();
            }
		}
				
#endregion event handler
	}
}
