/*
 * Hosts a row of acquisition buttons (Live/Stop, Prepare, Apply and a minus button that deletes a
 * block) and keeps them in step with server state. The constructor registers an observer on the
 * block IDs, the scan state, the in-series-pause flags, the send-change flag and every detector
 * node. It then builds the buttons and runs one initial state pass. Each notification goes through
 * OnUpdateObserver, which re-runs CheckButtons and copies the changed Prepare/Apply flags onto
 * their buttons. Clicks only build server commands and send them; the visible button state changes
 * when the server state comes back through the observer.
 */
using System;
using System.Windows.Forms;

using CommonDataStructures.License;
using GUISubject;

namespace LASLife.Modules
{
	/// <summary>
	/// Summary description for ModuleATLAcquireBlockButtons.
	/// </summary>
	public class ModuleATLAcquireBlockButtons : Control
	{
		#region attributes
		GUISubject.GUISubjectNode					m_GUISubject;
		private SoftwarePatterns.IObserver			m_Observer=null;
		private VelmeTro.GUI.LMSButton		m_ButtonMinus;
		private VelmeTro.GUI.LMSStateInfoControl	m_ContinuousScan;
		private VelmeTro.GUI.RALVONOPushButton	m_ButtonPrepare;
		private VelmeTro.GUI.LMSButton		m_ButtonApply;		
		/// <summary>
		/// True only while CheckButtons runs, so that a Live click raised during that pass is
		/// ignored instead of sending a command.
		/// </summary>
		private bool m_bButtonChecking=false;
		#endregion

		#region constructors
		public ModuleATLAcquireBlockButtons()
		{
			m_GUISubject=GUISubject.GUISubjectNode.Instance;

			// Every entry registered below raises OnUpdateObserver when it changes, and
			// HasEntryChanged there tells which one did.
			m_Observer = SoftwarePatterns.SubjectManager.CreateObserver("ModuleATLAcquireBlockButtons");
			m_Observer.UpdateEvent+=new SoftwarePatterns.ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentRunningBlockID);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CanDoApply);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CanDoPrepare);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.IsPrepare);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.IsInSeriesPauseActive);
			m_Observer.Register(HWServerConnection.ScanStateChecker.Instance.SendChange);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.IsInSeriesPauseActive);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.IsInSeriesPauseLiveIsRunning);
			foreach(HWServerConnection.ServerStateNode_Detector detector in HWServerConnection.ServerStateNode_Root.Instance.Confocal.DetectorList)
			{
                m_Observer.Register(detector);
			}			


			// The buttons are created after the observer is set up. CreateControls then does one
			// UpdateMinusButton/CheckButtons pass, so the first layout already matches server
			// state without waiting for a notification.
			InitModule();
			CreateControls();
		}

		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				if(m_Observer!=null)
				{
					// Disposing the observer ends the notifications that would otherwise keep
					// updating buttons of a disposed control.
					m_Observer.Dispose();
					m_Observer=null;
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region event handling

		/// <summary>
		/// här används en ny status-klass. Med hjälp av denna klass kan alla application/server-state/variabler
        /// hållas uppdaterade.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnUpdateObserver(Object sender, EventArgs e)
		{
		
			// The minus button only depends on the selected block, so it is re-evaluated only when
			// that ID changed.
			if(m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID))
			{
				UpdateMinusButton();
			}
			// Runs on every notification, whatever entry changed, because the Live button's text,
			// check state and enabled state depend on several of the registered entries at once.
			CheckButtons();
			if(m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CanDoApply))
			{
				// Prepare and Apply are enabled straight from the server's CanDo flags. The
				// initial values are read in CreateButtons, and later ones only when the flag
				// changed.
				m_ButtonApply.Enabled=(bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CanDoApply.Get();
			}
			if(m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CanDoPrepare))
			{
				m_ButtonPrepare.Enabled=(bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CanDoPrepare.Get();
			}
			if(m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.IsPrepare))
			{
				m_ButtonPrepare.Checked=(bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.IsPrepare.Get();
			}
		}

		private void m_ContinuousScan_Click(object sender, System.EventArgs e)
		{
			// The guard stops a Click raised while CheckButtons is setting the button's state from
			// being taken as a user request.
			if(m_bButtonChecking==true)
			{
				SoftwarePatterns.DebugTracer DT=new SoftwarePatterns.DebugTracer();
				DT.Write("Button Checking!");
				DT.Trace();
				return;
			}

			// During an in-series pause the button toggles the pause live scan, using the server's
			// running flag rather than the button's check state.
			if(HWServerConnection.ServerStateNode_Root.Instance.Acquire.IsInSeriesPauseActive.Value==true)
			{
				if(HWServerConnection.ServerStateNode_Root.Instance.Acquire.IsInSeriesPauseLiveIsRunning.Value==true)
				{
					HWServerConnection.Command_StopInSeriesPauseLiveScan Command = new HWServerConnection.Command_StopInSeriesPauseLiveScan();
					Command.Do();	

				}
				else
				{
					HWServerConnection.Command_StartInSeriesPauseLiveScan Command = new HWServerConnection.Command_StartInSeriesPauseLiveScan();
					Command.Do();

					// After starting the pause live scan, the selected experiment element and the
					// viewer frame index are aligned with the image and frame the scan reports. A
					// subject update is forced only if at least one of them actually changed.
					bool dummyUpdate=false;					
					if(ExpTreeSubjectNode.Instance.SelectedElementID.Value != (long)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentDCImageID.Value)
					{
						ExpTreeSubjectNode.Instance.SelectedElementID.Value=(int)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentDCImageID.Value;
						dummyUpdate=true;
					
					}
					if(LASLife.Viewer.ViewerControlMultiple.SubjectNode.Instance.CurrentImageFrameIndex.Value != (long)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentFrameNr.Value)
					{
						LASLife.Viewer.ViewerControlMultiple.SubjectNode.Instance.CurrentImageFrameIndex.Value=(int)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentFrameNr.Value;
						dummyUpdate=true;					
					}
					if(dummyUpdate==true)
					{
						SoftwarePatterns.SubjectManager.Update();
					}
				}
			}
			else
			{
				// Outside a pause, the check state the control holds when Click is handled decides
				// between starting live acquisition on the selected element and stopping
				// acquisition.
				if(m_ContinuousScan.CheckState==CheckState.Checked)
				{
					HWServerConnection.Command_StartLiveAcquiring Command=new HWServerConnection.Command_StartLiveAcquiring();
					Command.CurrentDCObjectID=(int)ExpTreeSubjectNode.Instance.SelectedElementID.Get();
					Command.PostDo();
				}
				else
				{
					HWServerConnection.Command_StopAcquiring Command = new HWServerConnection.Command_StopAcquiring();
					Command.PostDo();					
					// After a stop request the button is re-enabled. The next CheckButtons pass
					// will then set its final state from the server.
					m_ContinuousScan.Enabled=true;
				}
			}
		}

		/// <summary>
		/// Click: Angeben welcher Block "prepared" werden soll.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_ButtonPrepare_Click(object sender, System.EventArgs e)
		{
			HWServerConnection.Command_ATL_PrepareCurrentBlock Command = new HWServerConnection.Command_ATL_PrepareCurrentBlock();
			Command.PostDo();
		}


		/// <summary>
		/// Click
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_ButtonApply_Click(object sender, System.EventArgs e)
		{
			HWServerConnection.Command_ATL_ApplyCurrentBlock Command = new HWServerConnection.Command_ATL_ApplyCurrentBlock();
			Command.PostDo();
		}


		/// <summary>
		/// Click: Es wird der angewählte Block gelöscht.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_ButtonMinus_Click(object sender, System.EventArgs e)
		{
			// Both IDs are cast to uint so that they compare by value; with current 4 and default
			// 1 the delete command is sent for block 4.
			uint currentBlockID_uint=(uint)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID.Get();
			uint defaultBlockID_uint=(uint)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.DefaultBlockID.Get();

			// Der Default-Block ist nicht löschbar!
			if (currentBlockID_uint!=defaultBlockID_uint)
			{
				HWServerConnection.Command_ATL_Block_Delete Command = new HWServerConnection.Command_ATL_Block_Delete();
				Command.ID = currentBlockID_uint;
				Command.Do();
			}
		}
		#endregion // event handling

		#region overrides

		/// <summary>
		/// Methode der Basis-Klasse Control wird überschrieben. Kontrollelemente wurden verschoben.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize(e);
			// The minus button is placed at the lower right of this control's client area.
			m_ButtonMinus.Location = new System.Drawing.Point(ClientSize.Width-m_ButtonMinus.Width, ClientSize.Height-m_ButtonMinus.Height);
		}
		#endregion

		#region methods
		protected void InitModule()
		{
			Name="ModuleATLAcquireBlockButtons";
		}
	

		protected void CreateControls()
		{
			CreateButtons();

			UpdateMinusButton();	
			CheckButtons();
		}

		/// <summary>
		/// Layout is chained from the Live control. It sits at x=157 with width 170, so its Right
		/// is 327, which puts Prepare at x=352, y=8 and Apply at 352+90+10=452. The minus button
		/// gets no location here because OnResize places it.
		/// </summary>
		protected void CreateButtons()
		{
			// Live
			m_ContinuousScan = new VelmeTro.GUI.LMSStateInfoControl();
			m_ContinuousScan.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			m_ContinuousScan.FixSize = VelmeTro.GUI.StateInfoSize.Big1Button;
			m_ContinuousScan.Location = new System.Drawing.Point(157,4);
			m_ContinuousScan.Size = new System.Drawing.Size(170,30);
			m_ContinuousScan.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleScanButtons_Live");
			// Live starts disabled, and the CheckButtons call in CreateControls sets its real
			// enabled state.
			m_ContinuousScan.Enabled = false;
			m_ContinuousScan.Click += new EventHandler(this.m_ContinuousScan_Click);

			// Prepare
			m_ButtonPrepare = new VelmeTro.GUI.RALVONOPushButton();
			m_ButtonPrepare.Name = "m_ButtonPrepare";
			m_ButtonPrepare.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_ButtonPrepare.FixButtonSize = VelmeTro.GUI.ButtonSize.Big1Button;
			m_ButtonPrepare.FixAlignment = false;
			m_ButtonPrepare.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			m_ButtonPrepare.Text = "Prepare";
			m_ButtonPrepare.Location = new System.Drawing.Point(m_ContinuousScan.Right+5+20, m_ContinuousScan.Top+4);
			m_ButtonPrepare.Size = new System.Drawing.Size(90,30);
			m_ButtonPrepare.Click += new EventHandler(this.m_ButtonPrepare_Click);
			m_ButtonPrepare.Enabled=(bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CanDoPrepare.Get();
			m_ButtonPrepare.Checked=(bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.IsPrepare.Get();			

			// Apply
			m_ButtonApply = new VelmeTro.GUI.LMSButton();
			m_ButtonApply.Name = "m_ButtonApply";
			m_ButtonApply.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_ButtonApply.FixButtonSize = VelmeTro.GUI.ButtonSize.Big1Button;
			m_ButtonApply.FixAlignment = false;
			m_ButtonApply.Text = "Apply";
			m_ButtonApply.Location = new System.Drawing.Point(m_ButtonPrepare.Right+10, m_ContinuousScan.Top+4);
			m_ButtonApply.Size = new System.Drawing.Size(90,30);
			m_ButtonApply.Click += new EventHandler(this.m_ButtonApply_Click);
			m_ButtonApply.Enabled=(bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CanDoApply.Get();

			// Minus
			System.Windows.Forms.ToolTip toolTip = new System.Windows.Forms.ToolTip();
			m_ButtonMinus = new VelmeTro.GUI.LMSButton();
			m_ButtonMinus.Name = "m_ButtonMinus";
			m_ButtonMinus.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_ButtonMinus.FixButtonSize = VelmeTro.GUI.ButtonSize.Big1Button;
			m_ButtonMinus.Width = 50;
			m_ButtonMinus.CornerType = VelmeTro.GUI.RoundedCorner.BottomLeft_TopRight;			
			m_ButtonMinus.Font = VelmeTro.General.FontHelper.GetUnivers57Font(24,System.Drawing.FontStyle.Bold);
			m_ButtonMinus.Text = "-";
			m_ButtonMinus.Click += new EventHandler(this.m_ButtonMinus_Click);
			new ScanDependentEnabler(m_ButtonMinus);
			toolTip.SetToolTip(m_ButtonMinus, "Click to delete selected job");
			toolTip.Active=true;

			// visual composition
			this.Controls.Add(m_ContinuousScan);
			this.Controls.Add(m_ButtonPrepare);
			this.Controls.Add(m_ButtonApply);
			this.Controls.Add(m_ButtonMinus);
		}

		/// <summary>
		/// Scanning counts as possible if the confocal path is available with at least one active
		/// detector, or if a camera is available with one or more channels. The result must then
		/// also pass the license check and the two FCS running checks. The non-short-circuit &amp;
		/// evaluates all four terms every time.
		/// </summary>
		protected bool IsScanAllowed()
		{
			bool CanDo=false;
			SoftwarePatterns.DebugTracer DT = new SoftwarePatterns.DebugTracer();
			DT.Write("Scan Allowd Test: ");
			if((bool)HWServerConnection.ServerStateNode_Root.Instance.Confocal.CanDoConfocal.Get()==true)
			{
				foreach(HWServerConnection.ServerStateNode_Detector detectorNode in HWServerConnection.ServerStateNode_Root.Instance.Confocal.DetectorList)
				{
					if ((bool)detectorNode.IsActive.Get()==true)
						CanDo=true;
				}
			}

			if(	
				(bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoCamera.Get()==true &&
				HWServerConnection.ServerStateNode_Root.Instance.Camera.ChannelList.Count>0
			   )
				CanDo=true;
			if(CanDo==false)
				DT.Write("No Confocal Detector or no Camera Channel");

			bool lic=LMSLicense.IsValid(ProductCodes.ScanLmsLic);
			
			if(lic==false)
				DT.Write("No License");

			// Each FCS flag is inverted, so a running FCS measurement of either kind makes the
			// result false.
			bool FCS_OK=(!(bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.IsRunning.Get());
			bool FCS_PQ_OK=(!(bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IsRunning.Get());
			if(FCS_OK==false)
				DT.Write("FCS not OK");
			
			CanDo=CanDo &FCS_OK & FCS_PQ_OK & lic;
			if(CanDo==true)
				DT.Write("ok");
			return CanDo;


		}

		/// <summary>
		/// Derives the Live button's check state, caption and enabled state from the current server
		/// state. It is called from CreateControls and on every observer notification.
		/// </summary>
		protected virtual void CheckButtons()
		{
            try 
			{
				m_bButtonChecking=true;

				// A pending scan-state send (SendChange true) disables the Live button regardless
				// of the other conditions.
				bool sendChangeValue = HWServerConnection.ScanStateChecker.Instance.SendChange.Value;
				BRABETIX.EScanState scanState=(BRABETIX.EScanState)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState.Get();
				bool bCanDo=false;
				bCanDo = IsScanAllowed();
				// Live counts as running in continuous scan mode or while a pause live scan runs,
				// but not while FLIM is running.
				bool bLive=(scanState==BRABETIX.EScanState.eScanContinuous || HWServerConnection.ServerStateNode_Root.Instance.Acquire.IsInSeriesPauseLiveIsRunning.Value) && 
					!HWServerConnection.ServerStateNode_Root.Instance.Acquire.FLIM.IsRunning.Value;
				bool bStarting=scanState==BRABETIX.EScanState.TLS_STARTING;
				bool bStopping=scanState==BRABETIX.EScanState.TLS_STOPPING;
				// Checked is only written when it differs, which avoids redundant state changes on
				// the control during repeated notifications.
				if(m_ContinuousScan.Checked!=bLive)
				{
					m_ContinuousScan.Checked=bLive;
				}
				if(bLive==true)
				{
					m_ContinuousScan.Text=ResLibrary.ResObj.Instance.GetString("ID_ModuleScanButtons_Stop");
				}
				else
				{
					m_ContinuousScan.Text=ResLibrary.ResObj.Instance.GetString("ID_ModuleScanButtons_Live");
				}


				bool bleachingIsTurnedOn = (bool)HWServerConnection.ServerStateNode_Root.Instance.Confocal.ROIScan.EnableBleachScan.Get();

				// We do not want to start Live while the attach block is running
				uint currentRunningBlockID_uint=(uint)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentRunningBlockID.Get();
               
				// Enabled needs one of two cases, and in both FLIM must be off and no send may be
				// pending. The first case needs scanning allowed, no starting/stopping transition
				// and no running block (ID 0). The second needs an active in-series pause with
				// bleach scan off. Example: scanning allowed, idle, running block 5 and no pause
				// gives false.
				m_ContinuousScan.Enabled=
					(   
					 (bCanDo && !bStarting && !bStopping && currentRunningBlockID_uint==0
                     ) ||
					    (	
					        HWServerConnection.ServerStateNode_Root.Instance.Acquire.IsInSeriesPauseActive.Value==true &&
							!bleachingIsTurnedOn 
						) 
					) && 
					!HWServerConnection.ServerStateNode_Root.Instance.Acquire.FLIM.IsRunning.Value
					&& !sendChangeValue;
			
				bool OneWideFeildCapEnabled=(bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.IsOneChannelCaptureOnWideFieldSingleScanEnabled.Get();
					
				bool camEnabled = (bool)HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoAutoFocusHS.Get();
			}
			catch (Exception ex)
			{
				// On any exception the failure is written to the debug trace and the flag is
				// cleared, so later Live clicks are not blocked.
				m_bButtonChecking=false;

				SoftwarePatterns.DebugTracer DT = new SoftwarePatterns.DebugTracer();
				DT.Write(ex);
				DT.Trace();
			}
			finally 
			{
				m_bButtonChecking=false;
			}
			m_bButtonChecking=false;
		}


		/// <summary>
		/// Enables/Disable m_ButtonMinus to prevent from minus button being pressed on the default block.
		/// </summary>
		private void UpdateMinusButton()
		{
			// Same ID comparison as the minus click handler. With default 1 and current 1 the
			// button is disabled, and with current 3 it is enabled.
			uint currentBlockID_uint=(uint)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID.Get();
			uint defaultBlockID_uint=(uint)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.DefaultBlockID.Get();

			// Disable m_ButtonMinus if in Default Block
			m_ButtonMinus.Enabled = (defaultBlockID_uint != currentBlockID_uint);
		}


		#endregion // public methods


		#region public methods - properties
		/// <summary>
		/// The Show properties only change visibility. Enabled and checked states keep being driven
		/// by the observer whether or not a button is shown.
		/// </summary>
		public bool ShowLiveButton
		{
			get { return m_ContinuousScan.Visible; }
			set { m_ContinuousScan.Visible = value; }
		}
		public bool ShowPrepareButton
		{	
			get { return m_ButtonPrepare.Visible; }
			set { m_ButtonPrepare.Visible = value; }
		}
		public bool ShowApplyButton
		{
			get { return m_ButtonApply.Visible; }
			set { m_ButtonApply.Visible = value; }
		}
		public bool ShowMinusButton
		{
			get { return m_ButtonMinus.Visible; }
			set { m_ButtonMinus.Visible = value; }
		}
		#endregion // public methods - properties
	}
}
