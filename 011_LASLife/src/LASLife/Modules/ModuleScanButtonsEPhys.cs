/*
 * A toolbar panel for starting, pausing and stopping acquisition. Its buttons mirror shared
 * scan-button subject nodes, and their clicks are forwarded back to those nodes. The constructor
 * registers an observer on each node's Checked, Enabled, Text and Visible entries and then builds
 * the controls. Any observed change, or a license change, calls CheckButtons, which copies the
 * node values onto the controls. ResizeControls lays the buttons out in a chain from both edges
 * whenever the panel is resized, changes visibility or is told to by ForceResize.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

using System.Drawing.Imaging;
using System.ComponentModel;
using SoftwarePatterns;
using LASLife.GUI;
using VelmeTro;
using VelmeTro.GUI;
using ResLibrary;
using CommonDataStructures;
using HWServerConnection;
using GUISubject;

namespace LASLife.Modules
{
	/// <summary>
	/// Zusammenfassung für ModuleScanButtons.
	/// </summary>
	public class ModuleScanButtonsEPhys : VelmeTro.GUI.RALVONOPanel
	{
		#region Variables
		public int CurrentDCObjectID = 0;
		public bool DoNotLookForExperiment = false;
		
		/// <summary>
		/// Set by the constructor before InitModule reads it. It decides whether this panel is
		/// registered with, and later unregistered from, the GUIManager.
		/// </summary>
		private bool							m_bRegisterAtGUIManager = false;
		protected SoftwarePatterns.IObserver	m_Observer = null;
		
		protected VelmeTro.GUI.LMSStateInfoControl
												m_ContinuousScan = null;
		protected VelmeTro.GUI.LMSButton
												m_BestFocus = null;

		#region EPHys
		protected VelmeTro.GUI.RALVONOPushButton
												m_ButtonPause;

		#endregion
		
		protected VelmeTro.GUI.LMSStateInfoControl
                                                m_SingleImageCapture;

		protected ModuleProgressBar				m_ModuleProgressBar = null;
		private ModuleATLLiveTimeClock			m_ModuleLiveTimeClock = null;
		protected VelmeTro.GUI.RALVONOPanel
												m_scanButtons = null;
		/// <summary>
		/// True only while CheckButtons is copying node values onto the controls. The live,
		/// capture, pattern and single-image click handlers test it, so a click arriving during
		/// that copy is traced and not forwarded to the node.
		/// </summary>
		private bool							m_bButtonChecking = false;
		private VelmeTro.GUI.LMSButton	m_StartActiveJob = null;
		private VelmeTro.GUI.LMSButton	m_StartActiveRecordPattern = null;
		private VelmeTro.GUI.LMSButton	m_ButtonStop = null;
		private System.Windows.Forms.ToolTip	m_ToolTip = null;
		private VelmeTro.GUI.RALVONOPushButton
												m_ButtonPrepare = null;
		private VelmeTro.GUI.LMSButton	m_ButtonApply = null;
		protected Point							m_ContinousBtnLocation = new Point();
		#endregion
		
        #region public_members
        /// <summary>
        /// Any assignment, true or false, enables and shows the progress bar, because the assigned
        /// value is not read.
        /// </summary>
        public bool ShowProgressBar
        {
            set
            {
                m_ModuleProgressBar.Enabled = true;
                m_ModuleProgressBar.Visible = true;
            }
        }
        #endregion // public members


        #region constructor
        /// <summary>
		/// Constructor
		/// </summary>
        public ModuleScanButtonsEPhys(bool bRegister) : base(true)
		{			
			// Must be stored before InitModule runs, since InitModule decides on GUIManager
			// registration from this flag.
			m_bRegisterAtGUIManager = bRegister;

			// The observer and its registrations must exist before CreateControls. CreateButtons
			// ends with CheckButtons, which asks this observer whether the pause node's Checked
			// entry changed.
			m_Observer = SubjectManager.CreateObserver("ModuleScanButtons");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

			GUISubject.Interfaces.ICurrentScanButtonsSubjectNode	Buttons = GUISubject.SubjectNodes.CurrentScanButtonsSubjectNode.Instance;
			// Eight nodes are registered here. BestFocus is read by CheckButtons but is not
			// registered, so its state is only refreshed when another registered entry or the
			// license changes.
			RegisterScanButton(Buttons.StartSeries);
			RegisterScanButton(Buttons.Capture);
			RegisterScanButton(Buttons.Live);
			RegisterScanButton(Buttons.SingleCapture);
			RegisterScanButton(Buttons.Pause);			
			RegisterScanButton(Buttons.Prepare);		
			RegisterScanButton(Buttons.Apply);			
			RegisterScanButton(Buttons.Stop);			
			
			InitModule();			
			CreateControls();
			CommonDataStructures.License.PostMessage_LicenseChanged.GetHandler().Event += new PostMessageChangeHandler(OnLicense_Changed);

			// This tooltip is created after CreateControls, so CreateButtons cannot use it and
			// uses its own local ToolTip instead.
			m_ToolTip = new System.Windows.Forms.ToolTip();
			m_ToolTip.AutoPopDelay = 5000;
			m_ToolTip.InitialDelay = 300;
			m_ToolTip.ReshowDelay = 500;
			m_ToolTip.ShowAlways = true;
			m_ToolTip.Active = true;
		}
        
        /// <summary>
        /// Registers all four entries of one node. A change to any of them raises the observer's
        /// UpdateEvent, which leads to CheckButtons.
        /// </summary>
        protected void RegisterScanButton(GUISubject.Interfaces.IScanButtonSubjectNode Node)
		{
			m_Observer.Register(Node.Checked);
			m_Observer.Register(Node.Enabled);
			m_Observer.Register(Node.Text);
			m_Observer.Register(Node.Visible);
		}
		#endregion
		#region Destructor
		/// <summary>
		/// The observer is disposed whether or not disposing is true. Managed unregistration and
		/// the license handler removal happen only on an explicit dispose.
		/// </summary>
		protected override void Dispose(bool disposing)
		{			
			if(m_Observer != null)
			{
				m_Observer.Dispose();
			}
			
			if(disposing)
			{
				if(m_bRegisterAtGUIManager)
				{
					GUIManager.Instance().UnRegisterGUIElement(this);
				}
				// Delegate removal matches on target and method, so this new delegate instance
				// removes the one added in the constructor.
				CommonDataStructures.License.PostMessage_LicenseChanged.GetHandler().Event -= new PostMessageChangeHandler(OnLicense_Changed);

			}
		
			base.Dispose (disposing);
			
		}
		#endregion

        private void m_StartActiveJob_Click(object sender, System.EventArgs e)
        {
            GUISubject.SubjectNodes.CurrentScanButtonsSubjectNode.Instance.Capture.OnClick();
        }

        private void m_ButtonStop_Click(object sender, System.EventArgs e)
        {
            GUISubject.SubjectNodes.CurrentScanButtonsSubjectNode.Instance.Stop.OnClick();
        }

        private void m_ButtonPrepare_Click(object sender, System.EventArgs e)
        {
            GUISubject.SubjectNodes.CurrentScanButtonsSubjectNode.Instance.Prepare.OnClick();
        }

        private void m_ButtonApply_Click(object sender, System.EventArgs e)
        {
            GUISubject.SubjectNodes.CurrentScanButtonsSubjectNode.Instance.Apply.OnClick();
        }

        private void m_ButtonPause_Click(object sender, System.EventArgs e)
        {
            GUISubject.SubjectNodes.CurrentScanButtonsSubjectNode.Instance.Pause.OnClick();
        }




        #region check observer & button statusses
        private void OnUpdateObserver(object sender, System.EventArgs e)
		{
			CheckButtons();
		}

		/// <summary>
		/// Copies each node's values onto its control in a fixed order. If one property throws, the
		/// catch traces the exception and every control after it keeps its previous state until the
		/// next call. The finally block always clears m_bButtonChecking.
		/// </summary>
		protected virtual void CheckButtons()
		{
			try
			{
				m_bButtonChecking = true;

                GUISubject.Interfaces.ICurrentScanButtonsSubjectNode	Buttons = GUISubject.SubjectNodes.CurrentScanButtonsSubjectNode.Instance;
				GUISubject.Interfaces.IScanButtonSubjectNode	ButtonNode = null;
				{	
					ButtonNode = Buttons.StartSeries;
					m_StartActiveRecordPattern.Enabled = ButtonNode.Enabled.Value;
					m_StartActiveRecordPattern.Visible = ButtonNode.Visible.Value;
					m_StartActiveRecordPattern.Text = ButtonNode.Text.Value;
				}
				{	
					ButtonNode = Buttons.Capture;
					m_StartActiveJob.Enabled = ButtonNode.Enabled.Value;
					m_StartActiveJob.Visible = ButtonNode.Visible.Value;
					m_StartActiveJob.Text = ButtonNode.Text.Value;
				}
				{	
					ButtonNode = Buttons.SingleCapture;
					m_SingleImageCapture.Checked = ButtonNode.Checked.Value;
					m_SingleImageCapture.Enabled = ButtonNode.Enabled.Value;
					m_SingleImageCapture.Visible = ButtonNode.Visible.Value;
					m_SingleImageCapture.Text = ButtonNode.Text.Value;
				}
				{	
					ButtonNode = Buttons.Live;
					m_ContinuousScan.Checked = ButtonNode.Checked.Value;
					m_ContinuousScan.Enabled = ButtonNode.Enabled.Value;
					m_ContinuousScan.Visible = ButtonNode.Visible.Value;
					m_ContinuousScan.Text = ButtonNode.Text.Value;
				}
				{	
					ButtonNode = Buttons.BestFocus;
					m_BestFocus.Enabled = ButtonNode.Enabled.Value;
					m_BestFocus.Visible = ButtonNode.Visible.Value;
					m_BestFocus.Text = ButtonNode.Text.Value;
				}
				{
					ButtonNode = Buttons.Pause;
					m_ButtonPause.Checked = ButtonNode.Checked.Value;
					m_ButtonPause.Enabled = ButtonNode.Enabled.Value;
					m_ButtonPause.Visible = ButtonNode.Visible.Value;
					m_ButtonPause.Text = ButtonNode.Text.Value;

					//if button image has change
					if(m_Observer.HasEntryChanged( ButtonNode.Checked))
					{
						if(ButtonNode.Checked.Value)
						{
							m_ButtonPause.Image = ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_Pause_Disabled");
						}
						else
						{
							m_ButtonPause.Image = ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_Pause");
						}
					}
				}

				// prepare / apply button

				ButtonNode = Buttons.Prepare;
				// The Prepare, Apply and Stop assignments sit outside the inner blocks but follow
				// the same pattern. Only Prepare and Pause carry a Checked state among these
				// push-style buttons.
				m_ButtonPrepare.Checked = ButtonNode.Checked.Value;
				m_ButtonPrepare.Enabled = ButtonNode.Enabled.Value;
				m_ButtonPrepare.Visible = ButtonNode.Visible.Value;
				m_ButtonPrepare.Text = ButtonNode.Text.Value;

				ButtonNode = Buttons.Apply;
				m_ButtonApply.Enabled = ButtonNode.Enabled.Value;
				m_ButtonApply.Visible = ButtonNode.Visible.Value;
				m_ButtonApply.Text = ButtonNode.Text.Value;

				ButtonNode = Buttons.Stop;
				m_ButtonStop.Enabled = ButtonNode.Enabled.Value;
				m_ButtonStop.Visible = ButtonNode.Visible.Value;
				m_ButtonStop.Text = ButtonNode.Text.Value;
				
			}
			catch(Exception exp)
			{
				m_bButtonChecking = false;
				SoftwarePatterns.DebugTracer	Trace = new SoftwarePatterns.DebugTracer();
				Trace.Write( exp);
				Trace.Trace();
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


		#endregion
		#region - Ephys added
		private void ButtonPause_Click(object sender, EventArgs e)
		{
			GUISubject.SubjectNodes.CurrentScanButtonsSubjectNode.Instance.Pause.OnClick();
		}
		#endregion
		#region ButtonClick
		private void m_ContinuousScan_Click(object sender, System.EventArgs e)
		{
			// Layout is refreshed before the guard. The controls are therefore repositioned even
			// when a click arriving during CheckButtons is ignored.
			ResizeControls();
			if(m_bButtonChecking)
			{
				SoftwarePatterns.DebugTracer	Trace = new SoftwarePatterns.DebugTracer();
				Trace.Write("Button Checking!");
				Trace.Trace();

				return;
			}

			GUISubject.SubjectNodes.CurrentScanButtonsSubjectNode.Instance.Live.OnClick();
		}
		
		private void m_SingleScan_Click(object sender, System.EventArgs e)
		{
			ResizeControls();
			if(m_bButtonChecking)
			{
				SoftwarePatterns.DebugTracer	Trace = new SoftwarePatterns.DebugTracer();
				Trace.Write("Button Checking!");
				Trace.Trace();

				return;
			}

			// Forwards to the Capture node, the same node the Start Job button uses.
			GUISubject.SubjectNodes.CurrentScanButtonsSubjectNode.Instance.Capture.OnClick();
		}
		private void m_StartActiveRecordPattern_Click(object sender, System.EventArgs e)
		{
			ResizeControls();
			if(m_bButtonChecking)
			{
				SoftwarePatterns.DebugTracer	Trace = new SoftwarePatterns.DebugTracer();
				Trace.Write("Button Checking!");
				Trace.Trace();

				return;
			}

			GUISubject.SubjectNodes.CurrentScanButtonsSubjectNode.Instance.StartSeries.OnClick();
		}		

		private void m_StartBestFocus_Click(object sender, System.EventArgs e)
		{
			// Unlike the other scan handlers, there is no m_bButtonChecking guard here. The click
			// is always forwarded to the BestFocus node.
			ResizeControls();
			GUISubject.SubjectNodes.CurrentScanButtonsSubjectNode.Instance.BestFocus.OnClick();
		}
		
		private void m_SingleImageCapture_Click(object sender, System.EventArgs e)
		{
			ResizeControls();
			if(m_bButtonChecking)
			{
				SoftwarePatterns.DebugTracer	Trace = new SoftwarePatterns.DebugTracer();
				Trace.Write("Button Checking!");
				Trace.Trace();
			
				return;
			}
			
			GUISubject.SubjectNodes.CurrentScanButtonsSubjectNode.Instance.SingleCapture.OnClick();
			
		}
		#endregion


		#region Resize Code

		#region OnResize
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			ResizeControls();
		}
		#endregion
		#region OnVisibleChanged
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged (e);
			
			ResizeControls();
		}
		#endregion
		#region - Ephys
		#region ResizeControls
		/// <summary>
		/// ResizeControls
		/// </summary>
		protected virtual void ResizeControls()
		{
			// Layout is resumed first so that the positions set below are not held back by a
			// suspended layout.
			this.ResumeLayout(true);

			// Layout runs left to right: pause, then live 8 pixels to its right, then single image
			// 8 pixels after that at y 8.
			this.m_ContinuousScan.Left = this.m_ButtonPause.Right + 8;

			this.m_SingleImageCapture.Location = new Point(this.m_ContinuousScan.Right + 8, 8);
			

			// set progress bar
			m_ModuleProgressBar.Location = new Point(((m_SingleImageCapture.Visible) ? (m_SingleImageCapture.Right) : (m_ContinuousScan.Right)) + 20, 8);
			// The width runs to 20 pixels short of the Start Job button, using that button's Left
			// from before it is repositioned below. For example, a bar X of 620 and a job Left of
			// 731 give a width of 91 and a fixed height of 60.
			m_ModuleProgressBar.Size = new Size(m_StartActiveJob.Left - m_ModuleProgressBar.Location.X - 20, 60);


			//stop button
			m_ButtonStop.Location = new Point(m_scanButtons.Width - m_ButtonStop.Width - 8, 8);


			this.m_StartActiveRecordPattern.Location= new Point(m_ButtonStop.Left - m_StartActiveRecordPattern.Width - 8, 8);

			this.m_StartActiveJob.Location = new Point(this.m_StartActiveRecordPattern.Left-this.m_StartActiveJob.Width - 8, 8);

		}
		#endregion ResizeControls



		#endregion
		#endregion
		#region Create Controls

		#region InitModule
		/// <summary>
		/// Called from the constructor before any control exists.
		/// </summary>
		protected virtual void InitModule()
		{
			this.Name = "ModuleScanButtonsEPhys";
			
			this.BackColor = Color.Transparent;
			
			if(m_bRegisterAtGUIManager)
			{
				GUIManager.Instance().RegisterGUIElement(this);
			}
		}

		
		#endregion

		#region CreateControls
		/// <summary>
		/// The panel must exist first, because the clock, buttons and progress bar are all added to
		/// it or alongside it. Button creation runs with the panel's layout suspended until
		/// everything is added.
		/// </summary>
		protected virtual void CreateControls()
		{
			CreateScanButtonsPanel();
			CreateModuleATLLiveClock();

			m_scanButtons.SuspendLayout();

			CreateButtons();

			CreateScanProgress();

		
			
	
			// Start Job and Start Pattern are created in CreateButtons but added to the panel only
			// here, after the progress bar.
			m_scanButtons.Controls.Add(m_StartActiveJob);
			m_scanButtons.Controls.Add(m_StartActiveRecordPattern);



			m_scanButtons.ResumeLayout(true);
		}
		#endregion

		#region CreateScanButtonsPanel
		private void CreateScanButtonsPanel()
		{
			
			// The panel fills this control. The explicit size is replaced by docking when layout
			// runs.
			m_scanButtons = new RALVONOPanel();
			this.Controls.Add( m_scanButtons);
			m_scanButtons.Dock = DockStyle.Fill;
			m_scanButtons.Size = new Size(799, 90);
			m_scanButtons.Visible = true;
		}
		#endregion

		#region - Ephys
		#region CreateATLLiveClock
		/// <summary>
		/// The clock is docked to the left of this control and starts hidden. IsAtlLiveClockVisible
		/// is the only shown way to show it.
		/// </summary>
		protected void CreateModuleATLLiveClock()
		{
			m_ModuleLiveTimeClock = new ModuleATLLiveTimeClock();
			this.Controls.Add( m_ModuleLiveTimeClock);
			m_ModuleLiveTimeClock.Dock = DockStyle.Left;
			m_ModuleLiveTimeClock.BackColor = this.BackColor;
			m_ModuleLiveTimeClock.Visible = false;
		}
		#endregion

		#region Create Buttons
		/// <summary>
		/// Initial Enabled, Checked and Text values come from the workflow bar, license helpers and
		/// server state nodes. The CheckButtons call at the end then overwrites them with the
		/// subject node values.
		/// </summary>
		protected virtual void CreateButtons()
		{
			
			// This local tooltip is used because m_ToolTip has not been created yet when this
			// method runs from the constructor.
			System.Windows.Forms.ToolTip			TopTipInstance = new System.Windows.Forms.ToolTip();
			// ContinuousScan / LockInMode
			m_BestFocus = new LMSButton();
			m_ContinuousScan = new LMSStateInfoControl();
			m_SingleImageCapture = new LMSStateInfoControl();

			m_scanButtons.Controls.Add(m_BestFocus);
			m_scanButtons.Controls.Add(m_ContinuousScan);
			m_scanButtons.Controls.Add(m_SingleImageCapture);

			m_BestFocus.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			m_BestFocus.FixButtonSize = ButtonSize.Large;
			m_BestFocus.Location = new Point(8, 8);
			m_BestFocus.Size = new Size(90, 35);
			m_BestFocus.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleScanButtons_BestFocus");
			m_BestFocus.Enabled = LASLife.MainFrame.Instance.ModuleWorkflowBar.ContainsStepAcquire;
			m_BestFocus.Click += new System.EventHandler(this.m_StartBestFocus_Click);
			TopTipInstance.SetToolTip(m_BestFocus,"Execute currently active focus method"); // Ephys added
			TopTipInstance.Active=true;//Ephys added
			
			m_ContinuousScan.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			m_ContinuousScan.FixSize = StateInfoSize.Medium;
			// This first position is temporary. ResizeControls later moves the live button to 8
			// pixels right of the pause button.
			m_ContinuousScan.Location = new Point(m_BestFocus.Right + 3, 8);
			m_ContinuousScan.Size = new Size(90, 35);
			m_ContinuousScan.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleScanButtons_Live");
			m_ContinuousScan.Enabled = CommonDataStructures.License.BaseLicenseHelper.HasAcquisition();
			m_ContinuousScan.Click += new System.EventHandler(this.m_ContinuousScan_Click);

			//SingleImageCapture
			m_SingleImageCapture.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
			m_SingleImageCapture.FixSize = StateInfoSize.Medium;
			m_SingleImageCapture.Location = new Point(496, 8);
			m_SingleImageCapture.Size = new Size(135, 35);
			m_SingleImageCapture.Text = "Single Image";
			m_SingleImageCapture.Enabled = CommonDataStructures.License.BaseLicenseHelper.HasAcquisition();
			m_SingleImageCapture.Visible = (bool)GUISubject.GUISubjectNode.Instance.SingleImageCapture.Get();
			m_SingleImageCapture.Click += new System.EventHandler(this.m_SingleImageCapture_Click);




			//-- Prepare / Apply
			m_ButtonPrepare = new RALVONOPushButton();
			m_ButtonPrepare.Name="m_ButtonPrepare";
			m_ButtonPrepare.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_ButtonPrepare.FixButtonSize = ButtonSize.Normal;
			m_ButtonPrepare.FixAlignment=false;
			m_ButtonPrepare.TextAlign = ContentAlignment.MiddleCenter  ;
			m_ButtonPrepare.Text = "Prepare";
			// Prepare sits right of Best Focus at the live button's top, and Apply is stacked
			// directly below it.
			m_ButtonPrepare.Location = new Point(m_BestFocus.Right + 8 , m_ContinuousScan.Top);
			m_ButtonPrepare.Size = new System.Drawing.Size(90, 30);
			m_ButtonPrepare.Click +=new EventHandler(m_ButtonPrepare_Click);
			m_ButtonPrepare.Enabled = (bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CanDoPrepare.Get();
			m_ButtonPrepare.Checked = (bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.IsPrepare.Get();
			m_scanButtons.Controls.Add(m_ButtonPrepare);

			m_ButtonApply = new LMSButton();
			m_ButtonApply.Name="m_ButtonApply";
			m_ButtonApply.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_ButtonApply.FixButtonSize = ButtonSize.Normal;
			m_ButtonApply.FixAlignment=false;
			m_ButtonApply.Text = "Apply";
			m_ButtonApply.Location = new Point(m_ButtonPrepare.Left , m_ButtonPrepare.Bottom);
			m_ButtonApply.Size = new System.Drawing.Size(90, 30);
			m_ButtonApply.Click +=new EventHandler(m_ButtonApply_Click);
			m_ButtonApply.Enabled = (bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CanDoApply.Get();
			m_scanButtons.Controls.Add(m_ButtonApply);


			//-- Pause
			m_ButtonPause = new RALVONOPushButton();
			m_ButtonPause.Name="m_ButtonPause";
			// The initial text is replaced by the Pause node's text in CheckButtons.
			m_ButtonPause.Text = "Stop";
			m_ButtonPause.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_ButtonPause.Image = ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_Pause");
			m_ButtonPause.FixButtonSize = ButtonSize.Small;
			m_ButtonPause.Click += new EventHandler(m_ButtonPause_Click);
			// The pause position depends on Apply's Right, so Apply must be placed first. The live
			// and single-image buttons are chained off this position in ResizeControls.
			m_ButtonPause.Location = new Point(m_ButtonApply.Right + 8, 8);
			m_scanButtons.Controls.Add(m_ButtonPause);




			// StartActiveJob / Stop
			m_StartActiveJob = new LMSButton();
			// No location is set for Start Job or Start Pattern here. ResizeControls positions
			// both relative to the Stop button.
			m_StartActiveJob.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			m_StartActiveJob.FixButtonSize = ButtonSize.Large;
			m_StartActiveJob.Size = new Size(95, 35);
			m_StartActiveJob.Text = "Start Job";
			m_StartActiveJob.Click += new System.EventHandler(this.m_StartActiveJob_Click);
			m_StartActiveRecordPattern = new LMSButton();
			m_StartActiveRecordPattern.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			m_StartActiveRecordPattern.FixButtonSize = ButtonSize.Large;
			m_StartActiveRecordPattern.Size = new Size(95, 35);
			m_StartActiveRecordPattern.Text = "Start Pattern";
			m_StartActiveRecordPattern.Click += new System.EventHandler(this.m_StartActiveRecordPattern_Click);

			// stop button
			m_ButtonStop = new LMSButton();
			m_ButtonStop.FixButtonSize = ButtonSize.Large;

			// This fixed position is overwritten by ResizeControls, which anchors Stop 8 pixels
			// from the panel's right edge.
			m_ButtonStop.Location=new Point(1010,8);

			m_ButtonStop.Size = new Size(55, 35);
			m_ButtonStop.Text = "Stop";
			m_ButtonStop.Click+=new EventHandler(m_ButtonStop_Click);
			m_scanButtons.Controls.Add(m_ButtonStop);




			CheckButtons();
		}
		#endregion

		protected override void OnClientSizeChanged(EventArgs e)
		{
			base.OnClientSizeChanged (e);
			ResizeControls();
		}

		#region CreateProgressbar
		protected void CreateScanProgress()
		{
			// The progress bar is bound to the shared progress and remaining-time nodes. Its
			// position and size are set only in ResizeControls.
			m_ModuleProgressBar = new ModuleProgressBar(GUISubject.GUISubjectNode.Instance.Progress, GUISubject.GUISubjectNode.Instance.RemainingTimeString);
			m_scanButtons.Controls.Add(m_ModuleProgressBar);
			m_ModuleProgressBar.Anchor = AnchorStyles.Top | AnchorStyles.Left;
		}
		#endregion

		#endregion

		#endregion
		#region Attributes
		#region - Ephys
		#region EphysCode
		public bool IsAtlLiveClockVisible
		{
			get
			{
				// Reads and writes the visibility of the live-time clock, which
				// CreateModuleATLLiveClock creates hidden.
				return m_ModuleLiveTimeClock.Visible;
			}
			set
			{
				m_ModuleLiveTimeClock.Visible=value;
			}
		}
		#endregion
		#endregion

		#endregion
		#region Methods
		#region ForceResize
		/// <summary>
		/// Public entry point for callers outside the panel to rerun the same layout used on resize
		/// and visibility changes.
		/// </summary>
		public void ForceResize()
		{
			ResizeControls();
		}
		#endregion
		#endregion


	}
}
