/*
 * Keeps the fluorochrome module's controls in step with server and GUI state nodes.
 * OnUpdateObserver is an event handler that asks m_Observer, entry by entry, whether a watched
 * node has changed, and runs only the refresh routines tied to those entries, so an unchanged
 * entry costs just a query. A few blocks write values back into nodes and then call
 * m_Observer.Update. OnUpdateFilterWheels does a separate, fixed rebuild of the three filter-wheel
 * controls, and a paint handler draws the plain fluorochrome-name background. Dispose releases
 * both observers and takes the control out of the GUI manager's registry.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.General;
using VelmeTro.GUI;
using VelmeTro.SubControls;
using SoftwarePatterns;
using BRABETIX;
using HWServerConnection;

namespace LASLife.Modules
{
	public partial class ModuleFluorochrome : Control
	{
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Both observers are disposed on every call, whatever the value of disposing.
			// Unregistering from the GUI manager happens only on an explicit dispose, before the
			// base class releases the control.
			if (m_Observer != null)
				m_Observer.Dispose();
			if (m_FilterWheelObserver != null)
				m_FilterWheelObserver.Dispose();
			
			if (disposing)
			{
				LASLife.GUI.GUIManager.Instance().UnRegisterGUIElement(this);
			}
			base.Dispose (disposing);
		}

        private void OnUpdateObserver(object sender, System.EventArgs e)
        {
			bool bAFHSIsActive = false;
            // Returns at once while the control is being torn down, so no refresh routine touches
            // controls that are already released.
            if (Disposing)
                return;

			// The whole update is skipped until a control has been registered under this key, so
			// nothing here runs before that registration exists.
			Control ModuleFluorochromeWF = GUI.GUIManager.Instance().GetRegisteredControl("ModuleFluorochromeWF") as Control;

			if (ModuleFluorochromeWF == null)
				return;

			if((m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.DICShearingList) == true) || 
				(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.DIC.BiasValue) == true))
			{
				UpdateContrastMethodExtensionPanel();
			}

            // This block runs only when the pause flag itself changed, so a pause that is already
            // active is not applied again on later notifications.
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.IsInSeriesPauseActive))
			{
				if(ServerStateNode_Root.Instance.Acquire.IsInSeriesPauseActive.Value)
				{
					// The scan-dependent enabler is disposed and cleared while the pause lasts,
					// and the button states below are set by hand. Clearing the field lets the
					// else branch know that it must build a new enabler.
					if(m_ChannelButtonsEnabler != null)
					{
						m_ChannelButtonsEnabler.Dispose();
						m_ChannelButtonsEnabler = null;
					}

					// The first and last toolbar buttons are turned off, and every button between
					// them is turned on. With 5 buttons, for example, 0 and 4 are disabled and 1
					// to 3 take the pause value, which is true in this branch.
					m_ToolBarChannels.Buttons[0].Enabled = false;
					m_ToolBarChannels.Buttons[m_ToolBarChannels.Buttons.Count-1].Enabled = false;

					m_ToolBarChannels.Enabled = true;

					for(int index=1; index<m_ToolBarChannels.Buttons.Count-1;index++)
					{
						m_ToolBarChannels.Buttons[index].Enabled = ServerStateNode_Root.Instance.Acquire.IsInSeriesPauseActive.Value;
					}
				}
				else
				{
					// The null check keeps at most one enabler. The plus/minus buttons are
					// refreshed before the new enabler is wrapped around the toolbar and its state
					// is applied once.
					if(m_ChannelButtonsEnabler == null)
					{
						UpdatePlusMinusButtons();
						m_ChannelButtonsEnabler = new ScanDependentEnabler(m_ToolBarChannels);
						m_ChannelButtonsEnabler.Continuous = false;
						m_ChannelButtonsEnabler.SetEnableState();
					}
				}
			}

			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.TIRFLaserWavelengthList))
			{
				UpdateWaveLength();
				InitComboBoxLaserWaveLength();
			}

			if((m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.TIRFAppConditionContrastMethod) == true) ||
				(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.TIRFAppConditionFiltercube) == true) ||
				(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.TIRFAppConditionObjective) == true) ||
				(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.IsTIRFCalibrated) == true) ||
				(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.GISTAppConditionContrastMethod) == true) ||
				(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.GISTAppConditionFiltercube) == true) ||
				(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.GISTAppConditionObjective) == true))
			{
				SetTIRFLaserBoxControlsEnableState();
				UpdateGISTLaserLabels();
			}

			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.IsTIRFFastIlluminationSwitchingActive))
			{
				UpdateContrastMethodTIRFExtPanel();
			}

			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType))
			{
				// The raw node value goes through UInt32 before the enum cast. The LUT set is
				// refreshed only when the data source is the camera.
				EDataSource SourceType = (EDataSource)(UInt32)ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType.Get();
				if(SourceType == EDataSource.eDataSourceCamera)
					UpdateLUTSet();
			}

			// A new active channel touches almost every channel-specific panel. Invalidate
			// followed by Update makes the repaint happen at once instead of waiting in the
			// message queue.
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.ChannelList.ActiveChannelIndex) == true)
			{
				UpdateWaveLength();
				UpdateTIRFLaserBox();
				UpdateGISTBackpumpingLaserBox();
				UpdateActiveChannelControl();
				UpdateAutoFocusHSChannelControls();
				UpdateSDMethod();
				UpdateAllILLEDValues();
				UpdateTIRFFastIlluminationSwitchingControls();
				UpdateContrastMethodExtensionPanel();
				this.Invalidate();this.Update();
			}

			if(m_Observer.HasEntryChanged(GUISubject.GUISubjectNode.Instance.IsOneMonitorSolution))
			{
				InitChannelToolBar();
				ResizeControls();
				this.Invalidate();this.Update();
			}
			if(m_Observer.HasEntryChanged(GUISubject.GUISubjectNode.Instance.SplitterState) || 
				m_Observer.HasEntryChanged(GUISubject.GUISubjectNode.Instance.SplitterSize))
			{
				UpdateFluoNameComboBoxes();
			}

			// The change check runs first, and the panel must exist before its visibility and the
			// layout are changed.
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.ChannelList.CanDoWaveLength) && 
					(m_BackGroundMonochromatorPanel != null))
			{
				m_BackGroundMonochromatorPanel.Visible = (bool) ServerStateNode_Root.Instance.Camera.ChannelList.CanDoWaveLength.Get();

				ResizeControls();
				this.Invalidate();this.Update();
			}

			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.ChannelList.ASIFilterWheel.CanDoASIFilterWheel) || 
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.ChannelList.ASIFilterWheel.ASIFilterWheelMaxPos) ||
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.ChannelList.ASIFilterWheel.ASIFilterWheelMinPos))
			{
				InitASIFilterWheel();
				ResizeControls();
				this.Invalidate();this.Update();
			}

			if(m_Observer.HasEntryChanged(GUISubject.GUISubjectNode.Instance.IsProductCodeELF) ||
				m_Observer.HasEntryChanged(GUISubject.GUISubjectNode.Instance.IsAF6000EWithoutLicense))
			{
				UpdateSequencerInfoControls();
				UpdateOverlapInfoControls();
				ResizeControls();
				this.Invalidate();this.Update();
			}

			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.ChannelList.CanDoSequencer) ||
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.ChannelList.CanSequencerControlTheWholeSequence))
			{
				UpdateSequencerInfoControls();
				UpdateOverlapInfoControls();
			}

			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.ChannelList.IsRelFocusCorrectionPossible))
			{
				foreach(ToolBarBtn TBB in m_ToolBarChannels.Buttons)
				{
					CreateContextMenu(TBB);	
				}
			}

			// Channel numbers handed to UpdateWFChannelChanges start at 1. The autofocus flag is
			// read once here and used for the whole channel pass below.
			int nIndex = 1;
			bAFHSIsActive = (bool) ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.IsActive.Get();
			foreach(ServerStateNode_LUT_Entry component in ServerStateNode_Root.Instance.Acquire.LUT)
			{
				bool bExistsChange = false;

				// Each LUT entry whose name changed causes a rebuild: the GIST view when
				// extensions are shown, the channel toolbar otherwise. If several names change in
				// one notification, the rebuild runs once for each of them.
				if(m_Observer.HasEntryChanged(component.LUTName) == true)
				{
					bExistsChange = true;
				}

				if(bExistsChange == true)
				{
					if (m_bGISTShowExtensions)
					{
						UpdateGIST();
					}
					else
					{
						InitChannelToolBar();
					}
				}

				// This check runs for every LUT entry, changed or not. The entry whose channel
				// equals 3000, the value later passed with the autofocus channel, sends its name
				// to the autofocus LUT set.
				if((int)component.Channel.Get() == 3000)
				{
					UpdateAutoFocusHSLUTSet(component.LUTName.Value);
				}
			}
			{
                // A block ID change is passed to every UpdateWFChannelChanges call as the last
                // argument, whatever else changed.
                bool bExistsChange = false;

				if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID))
				{
					bExistsChange = true;
				}

				// With autofocus HS active, only its widefield channel is updated, under number
				// 3000 with false. Otherwise each camera channel is updated in list order; three
				// channels, for example, get the numbers 1, 2 and 3.
				if (bAFHSIsActive == true)
				{
					UpdateWFChannelChanges(3000, ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel, false, bExistsChange);
				}
				else
				{
					foreach (ServerStateNode_CameraChannel component in ServerStateNode_Root.Instance.Camera.ChannelList)
					{
						UpdateWFChannelChanges(nIndex, component, true, bExistsChange);
						nIndex++;
					}
				}

				foreach(ServerStateNode_ASIFilterPos ASIFilterPos in ServerStateNode_Root.Instance.Camera.ChannelList.ASIFilterWheel.ASIFilterPosList)
				{
					// InitASIFilterWheel runs once for every position whose name changed, so two
					// renamed positions rebuild the wheel twice.
					if(m_Observer.HasEntryChanged(ASIFilterPos.Name))
					{
						InitASIFilterWheel();
					}
				}

				// Each debug flag is copied into its matching field before the layout is redone.
				// Refresh repaints the control at once, so the new set of visible panels shows
				// right away.
				if(m_Observer.HasEntryChanged(GUISubject.GUISubjectNode.Instance.DebugFlagUseDebugLightOptions))
				{
					DEBUGUSEOPTIONS = (bool)GUISubject.GUISubjectNode.Instance.DebugFlagUseDebugLightOptions.Get();

					ResizeControls();
					Refresh();
				}
				if(m_Observer.HasEntryChanged(GUISubject.GUISubjectNode.Instance.DebugFlagShowFilterWheels))
				{
					DEBUGSHOWFILTERWHEELS = (bool)GUISubject.GUISubjectNode.Instance.DebugFlagShowFilterWheels.Get();

					ResizeControls();
					Refresh();
				}
				if(m_Observer.HasEntryChanged(GUISubject.GUISubjectNode.Instance.DebugFlagShowTIRF))
				{
					DEBUGSHOWTIRF = (bool)GUISubject.GUISubjectNode.Instance.DebugFlagShowTIRF.Get();

					ResizeControls();
					Refresh();
				}
				if(m_Observer.HasEntryChanged(GUISubject.GUISubjectNode.Instance.DebugFlagShowCARV))
				{
					DEBUGSHOWSPINDISK = (bool)GUISubject.GUISubjectNode.Instance.DebugFlagShowCARV.Get();

					ResizeControls();
					Refresh();
				}
				if(m_Observer.HasEntryChanged(GUISubject.GUISubjectNode.Instance.DebugFlagShowMono))
				{
					DEBUGSHOWMONO = (bool)GUISubject.GUISubjectNode.Instance.DebugFlagShowMono.Get();

					ResizeControls();
					Refresh();
				}
				if (m_Observer.HasEntryChanged(GUISubject.GUISubjectNode.Instance.DebugFlagShowASI))
				{
					DEBUGSHOWASI = (bool)GUISubject.GUISubjectNode.Instance.DebugFlagShowASI.Get();

					ResizeControls();
					Refresh();
				}
				if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.CanDoOverlapMode) ||
					m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.CanDoSynchronuosReadOut))
				{
					UpdateOverlapInfoControls();
				}

				if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.ReasonForCanNotDoOverlapMode))
				{
                    // The value is only stored here; this handler neither refreshes nor redraws
                    // anything for it.
                    m_nReasonBitForCanNotDoOverlapMode = (UInt32)ServerStateNode_Root.Instance.Camera.ReasonForCanNotDoOverlapMode.Get();
				}

                if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.IsAutoFocusHSActive))
                { bool value = (bool)ServerStateNode_Root.Instance.Camera.IsAutoFocusHSActive.Get(); ActivateAutoFocusHSChannelControl(value); }

				if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.ChannelList.FilterSet))
				{
					EnableFilterWheelCombobox();
				}

				if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel.ChangeChannelConfFlag))
				{
					ShowAutoFocusHSChangeState();
				}

				if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.ILLEDIllumination.CodedSliderMode))
				{
					UpdateILLEDCodedSliderMode();
				}

				if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.CameraState))
				{
					// The camera name is shown only when two cameras are supported and the active
					// index falls inside the camera list. Outside that range the panel text stays
					// as it was, and any state other than 0 resets it to the generic label.
					if(ServerStateNode_Root.Instance.Camera.CameraState.Value == 0)
					{
						//To avoid exception caused by window resizing or active camera unselectable.
						int nActiveIndex = (int)ServerStateNode_Root.Instance.Camera.ActiveCameraIndex.Get();
						if(((bool) ServerStateNode_Root.Instance.Camera.CanDo2Cameras.Get()) && 
							(((SubjectNodeArray)ServerStateNode_Root.Instance.Camera.CameraList).Count > nActiveIndex) && (nActiveIndex >= 0))
						{
							ServerStateNode_CameraInfo CInfo = (ServerStateNode_CameraInfo)((ServerStateNode)ServerStateNode_Root.Instance.Camera.CameraList)[nActiveIndex];
							// Hyphens in the camera name are replaced by spaces before the name is
							// trimmed.
							m_CameraPanel.Text = ((bool) ServerStateNode_Root.Instance.Camera.CanDo2Cameras.Get()) ? TrimCameraName(CInfo.Name.Value.Replace('-', ' ')) : "Digital Camera";
						}
					}
					else
					{
						m_CameraPanel.Text = "Digital Camera";
					}
				}

				if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.Subsystem))
				{
					UpdateAutoFocusHSChannelControls();
				}

				if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.ATLMode) ||
					m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.GIST.CurrentGISTStep))
				{
					UpdateGIST();
					UpdateGISTBackpumpingLaserBox();
					UpdateGISTAutomaticImageAcquistionSettings();

					if(m_bCanDoGIST)
					{
						UpdateTIRFLaserScanDependentEnabler();
					}
				}

				if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.AFC.StatusLED1) ||
					m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Microscope.AFC.StatusLED2))
				{
					UpdateLEDAutofocus();
				}
				if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.GIST.AutomaticImageAcquisitionIsActive) ||
					m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.GIST.AutomaticImageAcquisitionStartAtFrameCorrelation) ||
					m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.GIST.AutomaticImageAcquisitionStopAtFrame))
				{
					UpdateGISTAutomaticImageAcquistionSettings();
				}

				if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.GIST.AcquireBlockID))
				{
					UpdateGISTenableAutomaticImageAcquisition();
					UpdateGISTAutomaticImageAcquistionSettings();
				}

				if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.GIST.CopyPumpSettingsIsActive))
				{
					UpdateGISTCopyPumpSettings();
				}

				if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.TStackInfo.RepeatCount))
				{
					UpdateGISTAutomaticImageAcquisitionStopAtFrame();
				}

				if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.InfoIPSLoadingFailed))
				{
					ShowIPSLoadingFailedMessage(ServerStateNode_Root.Instance.Camera.InfoIPSLoadingFailed.Value);
				}
				if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.MaxChannelCount))
				{
					InitChannelToolBar();
					UpdatePlusMinusButtons();
				}

				if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.ATLMode))
				{
					UpdateSequencerInfoControls();
					EnableOnlineShadingCorrectionControls();
					ResizeControls();
					this.Invalidate();this.Update();
				}

				// Each non-empty sync name is applied to its GIST step, the pump name to
				// correlation and the acquire name to acquire. Both node values are then cleared,
				// and m_Observer.Update is called after the write.
				if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.GIST.SyncPumpLUT) ||
					m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.GIST.SyncAcquireLUT))
				{
					string strSyncPumpLUTName = ServerStateNode_Root.Instance.Acquire.GIST.SyncPumpLUT.Value;
					string strSyncAcquireLUTName = ServerStateNode_Root.Instance.Acquire.GIST.SyncAcquireLUT.Value;

					if (strSyncPumpLUTName != "")
					{
						UpdateGISTChannelLUTSet(EGIST_Step.GIST_CORRELATION, strSyncPumpLUTName);
					}

					if (strSyncAcquireLUTName != "")
					{
						UpdateGISTChannelLUTSet(EGIST_Step.GIST_ACQUIRE, strSyncAcquireLUTName);
					}

					ServerStateNode_Root.Instance.Acquire.GIST.SyncPumpLUT.Value = "";
					ServerStateNode_Root.Instance.Acquire.GIST.SyncAcquireLUT.Value = "";

					this.m_Observer.Update();
				}

				if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.OnlineShadingCorrectionExperimentDefinitionState) ||
					m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.OnlineShadingCorrectionExperimentActivationState) ||
					m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.IsExperimentLightPathSettingChanged))
				{
					// Shading state and light-path changes are shown only when online shading
					// correction is supported. Otherwise the changed entries are ignored.
					if(m_bIsOnlineShadingCorrectionSupported)
					{
						UpdateOnlineShadingCorrectionState();
						UpdateOnlineShadingCorrectionLightPathChangeState();
					}
				}

				if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.CanDoOnlineShadingCorrection) &&
					m_bIsOnlineShadingCorrectionSupported)
				{
					EnableOnlineShadingCorrectionControls();
				}

				if(m_Observer.HasEntryChanged(GUISubject.GUISubjectNode.Instance.ShowOnlineShadingCorrectionReferenceWizard))
				{
					bool bStartWizard = GUISubject.GUISubjectNode.Instance.ShowOnlineShadingCorrectionReferenceWizard.Value;

					if(m_bIsOnlineShadingCorrectionSupported)
					{
						// A true request flips the wizard flag and shows the wizard, and then
						// writes false back. The reset happens only on this path, so if correction
						// is unsupported the request value stays set.
						if(bStartWizard)
						{
							m_bShowOnlineShadingCorrectionWizard = !m_bShowOnlineShadingCorrectionWizard;
							ShowOnlineShadingCorrectionWizard();
							GUISubject.GUISubjectNode.Instance.ShowOnlineShadingCorrectionReferenceWizard.Value = false;
							this.m_Observer.Update();
						}
					}
				}

				if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.GIST.AutoEventControlIsActive))
                {
					UpdateGISTBackpumpingSettings();
				}
			}
		}

        protected override void OnVisibleChanged(System.EventArgs e)
        {
            base.OnVisibleChanged(e);
        }

        /// <summary>
        /// Same fixed order on every call: the three wheels are built first, and their positions
        /// are set afterwards.
        /// </summary>
        private void OnUpdateFilterWheels(object sender, EventArgs e)
        {
            //First init UI, then get correct filter wheel positions for this application
            InitUIEmissionFilterWheel_1();
            InitUIExcitationFilterWheel_1();
            InitUIExcitationFilterWheel_2();

            //Update application based filter wheel position
            UpdateEmissionFilterWheel_1();
            UpdateExcitationFilterWheel_1();
            UpdateExcitationFilterWheel_2();
        }

		private void m_BackGroundFluoNames_Paint(object sender, PaintEventArgs e)
		{
			// Nothing is drawn while GIST extensions are shown.
			if(!m_bGISTShowExtensions)
			{
				//Paint the "Simple" stuff

				Graphics g = e.Graphics;
				g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
				SolidBrush surface = new SolidBrush(LMSColor.GrayWhite);
				// The rectangle is one pixel smaller than the panel so the right and bottom edges
				// of the rounded border stay inside the drawable area. Fill and outline share the
				// same 20x20 corner size.
				VelmeTro.Drawing.Draw.SpecialFillRoundedRect(g, LMSColor.GrayWhite, new Rectangle(0,0,m_BackGroundFluoNames.Width-1,m_BackGroundFluoNames.Height-1),new Size(20,20), RoundedCorner.ALL_CORNERS);
				VelmeTro.Drawing.Draw.SpecialRoundedRect(g, LMSColor.BlackBlue, new Rectangle(0,0,m_BackGroundFluoNames.Width-1,m_BackGroundFluoNames.Height-1),new Size(20,20), RoundedCorner.ALL_CORNERS);

				Pen lines = new Pen(LMSColor.AgateGray, 1.5f);

				// Lines are drawn only between visible names, one less than their count. With 4
				// visible names, for example, 3 lines are drawn, each 4 pixels below the bottom of
				// child controls 0 to 2.
				int nVisibleFluoNames = 0;
				foreach(Control component in m_BackGroundFluoNames.Controls)
				{
					if(component.Visible == true)
						nVisibleFluoNames++;
				}
				for(int i=0; i<nVisibleFluoNames-1; i++)
				{
					// Children are taken by their position in the collection, not by visibility,
					// so each line follows whichever control holds that index.
					Control component = m_BackGroundFluoNames.Controls[i];
					g.DrawLine(lines, 1, component.Bottom + 4, m_BackGroundFluoNames.Width-2, component.Bottom + 4);
				}
				lines.Dispose();
			}
		}
	}
}
