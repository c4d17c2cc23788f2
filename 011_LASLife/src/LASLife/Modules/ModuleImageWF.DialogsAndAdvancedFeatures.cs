/*
 * Drives the image module's extra UI and acquisition steps: a floating or embedded histogram, the
 * relative focus correction dialog, stopping and restarting live scan, single-frame capture, a
 * one-shot auto white balance, scan-dependent enablers and an advanced camera features panel built
 * from server state. State is read from the ServerStateNode_Root singleton, and actions go out as
 * command objects run through Do. The dialog, the panel and the three enablers live in fields that
 * are created and cleared here, with null meaning "not present". StopContinuousScan reports
 * whether live scan was running, so a caller can decide whether to call RestartContinuousScan
 * afterwards.
 */
using System;
using System.Windows.Forms;

using VelmeTro.GUI;
using VelmeTro.SubControls;
using System.Drawing;

using SoftwarePatterns;
using BRABETIX;
using HWServerConnection;
using GUISubject;


using LASLife.Forms;
using LASAF.Controls.AdvancedCameraFeatureControls;

namespace LASLife.Modules
{
	public partial class ModuleImageWF : LMSControlPanel
	{
		/// <summary>
		/// With bDynamic true, a new FormHistogram floats over the gamma trackbar area. Otherwise
		/// an embedded ModuleImageHistogram is added to this panel and the layout is recomputed.
		/// </summary>
		private void ShowHistogram(bool bDynamic)
		{
			if (bDynamic == true)
			{
				m_formHistogram = new FormHistogram();

				Size sz = new Size(0, 0);
				// The form spans the module width less 30 pixels, so a 300-pixel-wide module gives
				// a 270-pixel-wide histogram.
				sz.Width =this.Width - 30;
				sz.Height = m_MultipleTrackBarGamma.Height;

				// PointToScreen turns the client point (13, gamma trackbar Y) into screen
				// coordinates, which lines the form up with the trackbar.
				m_formHistogram.SetWindowPosition(this.PointToScreen(new Point(13,  m_MultipleTrackBarGamma.Location.Y)), sz, 150);

				m_formHistogram.Show();
			}
			else
			{
				m_Histogram = new ModuleImageHistogram();
				this.Controls.Add(m_Histogram);
				
				ResizeControls();
			}
		}

		/// <summary>
		/// Creates and shows the dialog only when none exists and bShow is true. Closes it only
		/// when one exists and bShow is false. Any other combination does nothing, so repeated
		/// calls with the same flag have no further effect.
		/// </summary>
		private void ShowRFCDialog(bool bShow)
		{
			if(m_formRFCDialog == null)
			{
				if(bShow == true)
				{
					m_formRFCDialog = new FormRelativeFocusCorrection();
					m_formRFCDialog.Closed += new EventHandler(m_formRFCDialog_Closed);
					m_formRFCDialog.StartPosition = FormStartPosition.CenterScreen;
					m_formRFCDialog.Show();
				}
			}
			else
			{
			
				if(m_formRFCDialog != null && bShow == false)
				{
					// The handler is detached before Close, so closing from code does not run
					// m_formRFCDialog_Closed.
					m_formRFCDialog.Closed -= new EventHandler(m_formRFCDialog_Closed);
					m_formRFCDialog.Close();
					m_formRFCDialog.Dispose();
					m_formRFCDialog = null;
				}		
			}
		}
		
		/// <summary>
		/// Runs when the dialog is closed from its own window. It unchecks the RFC toolbar button
		/// and disposes and clears the field, so the next ShowRFCDialog(true) builds a fresh form.
		/// </summary>
		private void m_formRFCDialog_Closed(object sender, EventArgs e)
		{
			ToolBarBtn tb = GetButton("RFC");
			if(tb != null)
			{
				tb.CheckState = false;
				if(m_formRFCDialog != null)
				{
					m_formRFCDialog.Dispose();
					m_formRFCDialog = null;
				}
			}
		}
		
		/// <summary>
		/// Returns the camera channel at nActiveIndex when 0 &lt;= index &lt; ChannelList.Count.
		/// For any other index it returns the high-speed autofocus WF channel, but only while that
		/// channel is active; otherwise it returns null. For example, with 3 channels and index 3,
		/// the result is the autofocus channel if it is active, else null.
		/// </summary>
		private ServerStateNode_CameraChannel GetChannelFromIndex(int nActiveIndex)
		{
			bool bIsActiveLine = (bool)ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.IsActive.Get();
			ServerStateNode_CameraChannel channel = null;
			
			if(nActiveIndex < ServerStateNode_Root.Instance.Camera.ChannelList.Count && nActiveIndex >= 0)
			{
				if(nActiveIndex >= 0)
				{
					channel = (ServerStateNode_CameraChannel)ServerStateNode_Root.Instance.Camera.ChannelList[nActiveIndex];
				}
			}
			else if(bIsActiveLine == true)
			{
				channel = ServerStateNode_Root.Instance.Camera.AutoFocusHSChannel.WFChannel;
			}
			
			return channel;
		}
		
		/// <summary>
		/// Returns true only if acquisition was in continuous scan, in which case a stop command is
		/// sent and the calling thread then sleeps 2000 ms. In any other scan state nothing is sent
		/// and it returns false immediately.
		/// </summary>
		private bool StopContinuousScan()
		{
			bool ret = false;
			
			EScanState state = (EScanState)ServerStateNode_Root.Instance.Acquire.ScanState.Get();
			if(state == EScanState.eScanContinuous)
			{
				ret = true;
				
				Command_StopAcquiring c = new Command_StopAcquiring();
				c.Do();
				
				System.Threading.Thread.Sleep(2000);
			}
			
			return ret;
		}
		
		/// <summary>
		/// Starts live acquisition for the element currently selected in the experiment tree, whose
		/// ID is cast to int.
		/// </summary>
		private void RestartContinuousScan()
		{
			Command_StartLiveAcquiring c = new Command_StartLiveAcquiring();
			c.CurrentDCObjectID = (int)GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Get();
			c.Do();
		}
		
		/// <summary>
		/// Sends a single-frame capture for the selected experiment tree element, passing
		/// bIsSingleImageCapture through unchanged.
		/// </summary>
		private static void CaptureSingleFrame(bool bIsSingleImageCapture)
		{
			Command_CaptureSingleFrame c = new Command_CaptureSingleFrame();
			c.CurrentDCObjectID = (int)GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Get();
			c.bIsSingleImageCapture = bIsSingleImageCapture;
			c.Do();
		}
		
		/// <summary>
		/// Acts only while the auto white balance flag is set and the scan state is idle. While
		/// acquisition is still running the flag stays set, so a later call can try again. When it
		/// does act, it starts auto white balance, waits 2000 ms, and then returns to live scan or
		/// takes one frame, according to m_bLiveBeforeWB. After that it resets the cursor, hides
		/// the running form and restores the RGB panel's earlier enabled state.
		/// </summary>
		private void PostExecuteWB()
		{
			if(m_bDoAutoWhiteBalanceAfterSingleCapture == true)
			{
				EScanState state = (EScanState)ServerStateNode_Root.Instance.Acquire.ScanState.Get();
				if(state == EScanState.eScanIdle)
				{
					// The flag is cleared before the white balance command, so each request leads
					// to one white balance run at most.
					m_bDoAutoWhiteBalanceAfterSingleCapture = false;
					
					CommandsMicroscope_StartAutoWhiteBalance cWB = new CommandsMicroscope_StartAutoWhiteBalance();
					cWB.Do();
					
					System.Threading.Thread.Sleep(2000);
						
					//restore settings
					if(m_bLiveBeforeWB == true)
					{
						RestartContinuousScan();
					}
					else
					{
						CaptureSingleFrame(false);	
					}
						
					MainFrame.Instance.Cursor = Cursors.Default;
					ShowColorCameraWBRunningForm(false);
						
					m_PanelRGBControls.Enabled = m_bPrevPanelRGBEnabledState; //restore
				}
			}
		}

		#region Observer Methods
		
		/// <summary>
		/// While the ATL mode is GIST and the GIST step is calculating or ready to apply, the
		/// enablers are removed. In every other case they are ensured to exist.
		/// </summary>
		private void UpdateScanDependentEnabler()
		{
			EATLUIMode atlMode = (EATLUIMode)ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Value;
			EGIST_Step gistStep = (EGIST_Step)ServerStateNode_Root.Instance.Acquire.GIST.CurrentGISTStep.Value;
			bool bGIST_PreFRCIdle = ((atlMode == EATLUIMode.GIST) && (gistStep == EGIST_Step.STEP_1_CALCULATING || gistStep == EGIST_Step.STEP_2_READY_TO_APPLY));
			if(bGIST_PreFRCIdle == true)
			{
				DisposeScanDependentEnabler();
			}
			else
			{
				CreateScanDependentEnabler();
			}
		}
		
		/// <summary>
		/// For each of the three enablers, the field is set to null after Dispose, so
		/// CreateScanDependentEnabler can rebuild it. A second call finds all three null and does
		/// nothing.
		/// </summary>
		private void DisposeScanDependentEnabler()
		{
			if(m_MyScanDependentEnabler != null)
			{
				m_MyScanDependentEnabler.ControlList.Clear();	//control does not need to disposed -> registered but not created locally
				m_MyScanDependentEnabler.Dispose();
				m_MyScanDependentEnabler = null;
			}
			
			if(m_TrackBarEMGainScanDependentEnabler != null)
			{
				m_TrackBarEMGainScanDependentEnabler.ControlList.Clear();	//control does not need to disposed -> registered but not created locally
				m_TrackBarEMGainScanDependentEnabler.Dispose();
				m_TrackBarEMGainScanDependentEnabler = null;
			}
			
			if(m_TextBoxEMGainScanDependentEnabler != null)
			{
				m_TextBoxEMGainScanDependentEnabler.ControlList.Clear();	//control does not need to disposed -> registered but not created locally
				m_TextBoxEMGainScanDependentEnabler.Dispose();
				m_TextBoxEMGainScanDependentEnabler = null;
			}
			
		}
				
		/// <summary>
		/// Creates only the enablers that are missing, so repeated calls leave existing ones alone.
		/// One covers the observed control list, and one each covers the EM gain trackbar and the
		/// EM gain text box. All are created with Continuous set to false.
		/// </summary>
		private void CreateScanDependentEnabler()
		{
			if(m_MyScanDependentEnabler == null)
			{
				m_MyScanDependentEnabler = new ScanDependentEnabler(m_ScanObserverdControlList);
				m_MyScanDependentEnabler.Continuous = false;
			}
			
			if(m_TrackBarEMGainScanDependentEnabler == null)
			{
				m_TrackBarEMGainScanDependentEnabler = new ScanDependentEnabler(m_TrackBarEMGain);
				m_TrackBarEMGainScanDependentEnabler.Continuous = false;
			}
			
			if(m_TextBoxEMGainScanDependentEnabler == null)
			{
				m_TextBoxEMGainScanDependentEnabler = new ScanDependentEnabler(m_TextBoxEMGain);
				m_TextBoxEMGainScanDependentEnabler.Continuous = false;
			}
		}
		
		/// <summary>
		/// Enables the shading correction button only when the camera reports it can do online
		/// shading correction. Nothing happens when the button does not exist.
		/// </summary>
		private void UpdateOnlineShadingCorrectionControls()
		{
			bool bCanDoOnlineShadingCorrection = ServerStateNode_Root.Instance.Camera.CanDoOnlineShadingCorrection.Value;
			
			if(m_btnShadingCorrectionControls != null)
			{
				m_btnShadingCorrectionControls.Enabled = bCanDoOnlineShadingCorrection;
			}
		}
		
		/// <summary>
		/// The panel is collapsed, its ExtendedChanged handler is detached, and it is removed from
		/// this panel's controls before disposal. The layout is recomputed at the end.
		/// </summary>
		private void DeleteAdvancedFeaturesControls()
		{
			if(m_panelAdvancedFeatures != null)
			{
				m_panelAdvancedFeatures.Collapse();
				m_panelAdvancedFeatures.ExtendedChanged -= new EventHandler(m_panelAdvancedFeatures_ExtendedChanged);
				
				this.Controls.Remove(m_panelAdvancedFeatures);
				// Every child that implements the feature interface unregisters its observer
				// before the panel and its children are disposed.
				foreach(Control c in m_panelAdvancedFeatures.Controls)
				{
					if(c is ISingleAdvancedCameraFeatureInterface)
					{
						((ISingleAdvancedCameraFeatureInterface)c).UnRegisterObserver();
					}
				}
				
				m_panelAdvancedFeatures.Dispose();
				m_panelAdvancedFeatures = null;
				
				ResizeControls();
			}
		}
		
		/// <summary>
		/// Runs only while advanced features are active. It builds an extended panel and stacks one
		/// control per feature node below the caption. The control class is chosen from the node's
		/// UIType, and the panel's extended height is sized to fit everything stacked.
		/// </summary>
		private void CreateAdvancedFeaturesControls()
		{
			bool bIsCameraAdvancedFeaturesActive = ServerStateNode_Root.Instance.Camera.IsCameraAdvancedFeaturesActive.Value;
			if(bIsCameraAdvancedFeaturesActive == true)
			{
				m_panelAdvancedFeatures = new LMSControlPanel();
				m_panelAdvancedFeatures.Name = "m_panelAdvancedFeatures";
				m_panelAdvancedFeatures.Text = "Advanced Features";
				m_panelAdvancedFeatures.Size = new System.Drawing.Size(265, 100);
				
				m_panelAdvancedFeatures.PanelStyle = ControlPanelStyle.ExtPanel;
				m_panelAdvancedFeatures.PanelState = ControlPanelState.Extended;
				m_panelAdvancedFeatures.TransparentBackColorForce = true;
				m_panelAdvancedFeatures.Floating = false;
				m_panelAdvancedFeatures.Animation = false;
				m_panelAdvancedFeatures.ExtendedChanged += new EventHandler(m_panelAdvancedFeatures_ExtendedChanged);
				
				// Stacking starts 2 pixels below the caption.
				int nYValue = m_panelAdvancedFeatures.CaptionHeight + 2;
				
				int nFeaturesCount = ServerStateNode_Root.Instance.Camera.AdvancedFeaturePropertiesList.Count;
				if(nFeaturesCount > 0)
				{
					ISingleAdvancedCameraFeatureInterface isaf = null;
					int nCounter = 0;
					foreach(ServerStateNode_CameraAdvancedFeatureProperties node in ServerStateNode_Root.Instance.Camera.AdvancedFeaturePropertiesList)
					{
						// Each node starts from these defaults, and the node's values then
						// overwrite them.
						isaf = null;
						String UIText = "Unknown Feature";
						String UIButtonText = "Set";
						String UIDescriptionText = "";
						bool bLiveChangeEnabled = false;
						
						ECameraAdvancedFeature id 								= (ECameraAdvancedFeature)node.FeatureID.Value;
						ECameraAdvancedFeatureScope scope						= (ECameraAdvancedFeatureScope)node.Scope.Value;
						bLiveChangeEnabled										= node.LiveChangeEnabled.Value;
						ECameraAdvancedFeatureUIType uiType						= (ECameraAdvancedFeatureUIType)node.UIType.Value;
						UIText 													= node.UIText.Value;
						UIDescriptionText 										= node.UIDescriptionText.Value;
						UIButtonText 											= node.UIButtonText.Value;
						
						// Nodes with CAF_NONE get no control, but nCounter still advances for
						// them.
						if(id != ECameraAdvancedFeature.CAF_NONE)
						{
							// A UIType not listed in the switch leaves isaf null, so no control is
							// added and nYValue is unchanged.
							switch(uiType)
							{
								case ECameraAdvancedFeatureUIType.Button:{
									SingleAdvancedCameraFeatureControl1 scfc = new SingleAdvancedCameraFeatureControl1();
									scfc.Location = new System.Drawing.Point(5, nYValue);
									m_panelAdvancedFeatures.Controls.Add(scfc);
									// Each control moves the next Y down by its own height. With a
									// caption of 20 and two controls 40 high, they sit at Y 22 and
									// 62, and nYValue ends at 102.
									nYValue += scfc.Height;
									isaf = scfc;
									}break;
								case ECameraAdvancedFeatureUIType.Numeric:{
									SingleAdvancedCameraFeatureControl2 scfc = new SingleAdvancedCameraFeatureControl2();
									scfc.Location = new System.Drawing.Point(5, nYValue);
									m_panelAdvancedFeatures.Controls.Add(scfc);
									nYValue += scfc.Height;
									isaf = scfc;
									}break;
								case ECameraAdvancedFeatureUIType.SinglePoint:{
									SingleAdvancedCameraFeatureControl3 scfc = new SingleAdvancedCameraFeatureControl3();
									scfc.Location = new System.Drawing.Point(5, nYValue);
									m_panelAdvancedFeatures.Controls.Add(scfc);
									nYValue += scfc.Height;
									isaf = scfc;
									}break;
								case ECameraAdvancedFeatureUIType.RangeRelEditCtrl:{
									SingleAdvancedCameraFeatureControl4 scfc = new SingleAdvancedCameraFeatureControl4();
									scfc.Location = new System.Drawing.Point(5, nYValue);
									m_panelAdvancedFeatures.Controls.Add(scfc);
									nYValue += scfc.Height;
									isaf = scfc;
									}break;
								case ECameraAdvancedFeatureUIType.RangeRelTrackbar:{
									SingleAdvancedCameraFeatureControl5 scfc = new SingleAdvancedCameraFeatureControl5();
									scfc.Location = new System.Drawing.Point(5, nYValue);
									m_panelAdvancedFeatures.Controls.Add(scfc);
									nYValue += scfc.Height;
									isaf = scfc;
									}break;
								case ECameraAdvancedFeatureUIType.RangeAbsTrackbar:{
									SingleAdvancedCameraFeatureControl6 scfc = new SingleAdvancedCameraFeatureControl6();
									scfc.Location = new System.Drawing.Point(5, nYValue);
									m_panelAdvancedFeatures.Controls.Add(scfc);
									nYValue += scfc.Height;
									isaf = scfc;
									}break;
								case ECameraAdvancedFeatureUIType.RangeAbsEditCtrl:{
									SingleAdvancedCameraFeatureControl7 scfc = new SingleAdvancedCameraFeatureControl7();
									scfc.Location = new System.Drawing.Point(5, nYValue);
									m_panelAdvancedFeatures.Controls.Add(scfc);
									nYValue += scfc.Height;
									isaf = scfc;
									}break;
							}
							
							if(isaf != null)
							{
								// An empty button text from the server falls back to "Set".
								if(UIButtonText == "")
								{
									UIButtonText = "Set";	//default
								}
								
								// A divider is drawn for every list position except the last. With
								// 3 nodes, counters 0 and 1 get a divider and counter 2 does not,
								// even when node 2 itself produced no control.
								if(nCounter >= 0 && nCounter < (nFeaturesCount - 1))
								{
									isaf.EnabledDividerDrawing(true);
								}
								
								// The feature identity and texts are set first, then the range is
								// read from the node, then the current data is loaded.
								isaf.SetFeature(id, UIText, UIButtonText, UIDescriptionText, bLiveChangeEnabled, scope);
								isaf.InitRange(node);
								isaf.UpdateData();
							}
						}
						
						nCounter++;
					}
				}
				
				// Continuing the example above, nYValue 102 gives an extended height of 105.
				m_panelAdvancedFeatures.ExtendedHeight = nYValue + 3;
				
				this.Controls.Add(m_panelAdvancedFeatures);
			}
		}
		
		/// <summary>
		/// Recomputes the layout whenever the advanced features panel expands or collapses.
		/// </summary>
		private void m_panelAdvancedFeatures_ExtendedChanged(object sender, EventArgs e)
		{
			ResizeControls();
		}
		
		/// <summary>
		/// When features are active, it builds the panel if none exists and shows an existing one.
		/// When they are inactive, it deletes the panel. The layout is recomputed in every case.
		/// </summary>
		private void UpdateAdvancedCameraFeaturesActiveState()
		{
			bool bIsCameraAdvancedFeaturesActive = ServerStateNode_Root.Instance.Camera.IsCameraAdvancedFeaturesActive.Value;
			if(bIsCameraAdvancedFeaturesActive == true)
			{
				if(m_panelAdvancedFeatures == null)
				{
					CreateAdvancedFeaturesControls();
				}
				else
				{
					m_panelAdvancedFeatures.Visible = true;
				}
			}
			else
			{
				if(m_panelAdvancedFeatures != null)
				{
					DeleteAdvancedFeaturesControls();
				}
			}
			
			ResizeControls();
		}
		
		/// <summary>
		/// Refreshes each feature control only while features are active and the update counter is
		/// above zero. A counter of 0, or a missing panel, leaves the controls as they are.
		/// </summary>
		private void UpdateAdvancedCameraFeaturesData()
		{
			bool bIsCameraAdvancedFeaturesActive = ServerStateNode_Root.Instance.Camera.IsCameraAdvancedFeaturesActive.Value;
			uint updateVal = ServerStateNode_Root.Instance.Camera.CameraAdvancedFeaturesUpdate.Value;
			if((bIsCameraAdvancedFeaturesActive == true) && (updateVal > 0u))
			{
				if(m_panelAdvancedFeatures != null)
				{
					foreach(Control c in m_panelAdvancedFeatures.Controls)
					{
						if(c is ISingleAdvancedCameraFeatureInterface)
						{
							((ISingleAdvancedCameraFeatureInterface)c).UpdateData();
						}
					}
				}
			}
		}
		#endregion
	}
}
