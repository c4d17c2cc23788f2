/*
 * Handles the main window's menu, splitter and application drop-down events. It toggles
 * one-monitor mode, sizes the tools panel from the collapsible splitter, switches data sources and
 * acquisition blocks, and dispatches drop-down choices by the numeric Tag of the clicked command.
 * Each handler either writes state into the GUISubjectNode singleton or runs a command object,
 * then publishes the change through m_Observer.Update or SubjectManager.Update. Several mode
 * switches then run the same refresh sequence: ResetName, SetAppDropDownScanEnabledStates,
 * SetFileMenuEnabledStates, UpdateSystemMenu and UpdateAppDropDown. File menu items are enabled
 * only while the server scan state is idle.
 */
namespace LASLife
{
	#region Using directives
	using GUISubject;
	using SoftwarePatterns;
	using VelmeTro.SubControls;
	using GUISubject.Commands;
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Xml.Serialization;
	using VelmeTro.GUI;
	using GUILogic;
	using System.Diagnostics;
	using HWServerConnection;
	using BRABETIX;


	using CommonDataStructures;
	using CommonDataStructures.License;
	#endregion


	/// <summary>
	/// Main Window
	/// </summary>
	public sealed partial class MainFrame : System.Windows.Forms.Form, IMessageFilter, LMSRoutedInterfacesWrapper.IMainApp
	{
		#region MonitorMenu
		private void menuMonitor_Click(object sender, System.EventArgs e)
		{
			// Reads the current flag and stores its negation, so each click flips one-monitor
			// mode.
			bool isOneMonitor = GUISubject.GUISubjectNode.Instance.IsOneMonitorSolution.Get();
			GUISubject.GUISubjectNode.Instance.IsOneMonitorSolution.Set(!isOneMonitor);
			
			// The observer is notified before the splitter and drop-down states are recomputed
			// from the new mode.
			this.m_Observer.Update();
			UpdateCollapsibleSplitter();

			SetAppDropDownScanEnabledStates();
			
		}
		#endregion		

		
		#region m_CollapsibleSplitter_Click
		private void m_CollapsibleSplitter_Click(object sender, System.EventArgs e)
		{
			// Clicks outside the splitter's collapse region change nothing here.
			if( this.m_CollapsibleSplitter.IsInCollapseRegion )
			{
				Screen[] screenAll = Screen.AllScreens;

				// When collapsed, the tools panel takes two thirds of the first screen's width.
				// The division runs first on integers: 1920/3*2 gives 1280, and 1000/3*2 gives
				// 666.
				if( this.m_CollapsibleSplitter.State == SplitterState.Collapsed)
				{

					// Uses the first entry of Screen.AllScreens, whichever monitor the form is on.
					Rectangle  screenRectangle = screenAll[0].Bounds;
					this.panelTools.Width= screenRectangle.Width/3*2;

				}
				else
				{
	 				// The expanded state uses a fixed width of 336 pixels and shows the background
	 				// panel.
	 				this.panelTools.Width=336;
					this.panelBackground.Visible = true;
				}

				// Stores the state as an int and the resulting width so ToogleSplitterState can
				// restore them later.
				GUISubject.GUISubjectNode.Instance.SplitterState.Set((int)this.m_CollapsibleSplitter.State);
				GUISubject.GUISubjectNode.Instance.SplitterSize.Set(this.panelTools.Width);
				this.m_Observer.Update();
			}
		}
		#endregion m_CollapsibleSplitter_Click

		#region ToogleSplitterState
		/// <summary>
		/// Applies the stored splitter state to the control and sizes the panels from it, the
		/// reverse of the click handler. It also hides the background panel when collapsed.
		/// </summary>
		private void ToogleSplitterState()
		{
			// The int stored by the click handler is cast back to SplitterState.
			this.m_CollapsibleSplitter.State = (SplitterState)GUISubject.GUISubjectNode.Instance.SplitterState.Get();

			Screen[] screenAll = Screen.AllScreens;

			if( this.m_CollapsibleSplitter.State == SplitterState.Collapsed)
			{

				Rectangle  screenRectangle = screenAll[0].Bounds;
				this.panelTools.Width= screenRectangle.Width/3*2;
				this.panelBackground.Visible = false;

			}
			else
			{
				this.panelTools.Width=336;
				this.panelBackground.Visible = true;
			}

			GUISubject.GUISubjectNode.Instance.SplitterSize.Set(this.panelTools.Width);
			this.m_Observer.Update();
		}
		#endregion ToogleSplitterState


		#region m_CollapsibleSplitter_SplitterMoved
		/// <summary>
		/// After a drag, the panel's new width is stored and published, so the stored size follows
		/// the user.
		/// </summary>
		private void m_CollapsibleSplitter_SplitterMoved(object sender, System.Windows.Forms.SplitterEventArgs e)
		{
			GUISubject.GUISubjectNode.Instance.SplitterSize.Set(this.panelTools.Width);
			this.m_Observer.Update();
		}
		#endregion
		#region OnSystemMenuClicked - Eventhandler - Application DropDown for choosing active system
		private void OnSystemMenuClicked(object sender, System.EventArgs e)
		{
			// Sender must be a MenuCommand whose Tag holds a boxed EDataSource. The enum is
			// unboxed first and then converted to uint for the command.
			VelmeTro.SubControls.MenuCommand theCmd = (VelmeTro.SubControls.MenuCommand)sender;
			CommandScanner_SwitchActiveDataSource cmdSwitch = new CommandScanner_SwitchActiveDataSource();
			cmdSwitch.DataSourceType = (uint)(EDataSource)theCmd.Tag;
			cmdSwitch.Do();
		}		
		#endregion
		#region Application DropDown for ConfocalSystemSelector EventHandler
		private void m_AppDropDownCommand_ConfocalSystemSelector_Click(object sender, System.EventArgs e)
		{
			// Activates whichever sequence block the server currently reports as the current one
			// in the sequence list.
			uint iIDConfocal = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID.Get();

			Command_ATL_Block_Activate cmdATLBlockActivate = new Command_ATL_Block_Activate();
			cmdATLBlockActivate.ID = iIDConfocal;
			cmdATLBlockActivate.Do();
		}
		#endregion Application DropDown for ConfocalSystemSelector EventHandler

		#region Application DropDown for WidefieldSystemSelector EventHandler
		private void m_AppDropDownCommand_WidefieldSystemSelector_Click(object sender, System.EventArgs e)
		{
			// Activates the block the server reports as the camera block.
			uint iIDWidefield = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.EPCameraBlockID.Get();

			Command_ATL_Block_Activate cmdATLBlockActivate = new Command_ATL_Block_Activate();
			cmdATLBlockActivate.ID = iIDWidefield;
			cmdATLBlockActivate.Do();
		}
		#endregion Application DropDown for WidefildSystemSelector EventHandler
		#region OnAppDropDownClicked
		/// <summary>
		/// Dispatches on the command's Tag. The checks are separate ifs, not else-ifs, and the Tag
		/// is converted again for each. An exception in any branch skips all later branches and
		/// goes to the trace in the catch block.
		/// </summary>
		private void OnAppDropDownClicked(object sender, System.EventArgs e)
		{
			// True only when both the debug and service switches are set. Several branches below
			// use it to bypass system-type and capability checks.
			bool var = (SoftwarePatterns.DebugSwitches.bDebugMode&&SoftwarePatterns.DebugSwitches.bServiceMode);

			try
			{
				AppDropDownCommand theCmd = (AppDropDownCommand)sender;

				#region Reexchange Confocal Component of that from ST
				// Tag 0 disables ATL. On the AF6000 system types it also clears the
				// without-license flag, which Tag 42003 sets.
				if (Convert.ToInt32(theCmd.Tag)==0)
				{
					Command_ATL_Disable atlDisableCommand = new Command_ATL_Disable();
					atlDisableCommand.Do();

					// The server value is a uint, converted to int and then to the enum.
					ESystemType system_type = (ESystemType)(int)(uint)HWServerConnection.ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentSystemType.Get();
					//AF6000 EWithoutLicense
					if(system_type == ESystemType.eAF6000 || system_type == ESystemType.TCS_SYSTEM_LAS_AF6000_MATRIX || var )
					{
						GUISubject.GUISubjectNode.Instance.IsAF6000EWithoutLicense.Set(false);
						this.m_Observer.Update();
					
						ResetName();
						SetAppDropDownScanEnabledStates();
						SetFileMenuEnabledStates();
						UpdateSystemMenu();
						UpdateAppDropDown();
					}
				}
				#endregion
				#region Enter LSR (Laser Scanning Routine)
				// Tag 1 turns ROI scanning off and publishes that change before ATL is activated.
				if (Convert.ToInt32(theCmd.Tag)==1)
				{
					HWServerConnection.ServerStateNode_Root.Instance.Confocal.ROIScan.EnableRoiScan.Set(false);
					SubjectManager.Update();
					Command_ATL_Activate cmdATLActivate = new Command_ATL_Activate();
					cmdATLActivate.Do();
				}
				#endregion

				#region Start cell manipulation
				// Tag 101 sets the same IsFRAPwizard flag as the FRAP wizard branch for Tag 23.
				if (Convert.ToInt32(theCmd.Tag)==101)
				{
					// activate cell manipulation tab
					Command_ActivateCellManipulation commandCellManip = new Command_ActivateCellManipulation();
					commandCellManip.bActivate = true;
					commandCellManip.Do();

					GUISubject.GUISubjectNode.Instance.IsFRAPwizard.Set(true);
					SubjectManager.Update();
				}
				#endregion Interactions (CM, FRAP, FRAPXT)

				#region Start FRAP Wizard
				if ( Convert.ToInt32(theCmd.Tag)==23 )
				{
					Command_ActivateFRAPWizard frapWizardCommand = new Command_ActivateFRAPWizard();
					frapWizardCommand.bActivate = true;
					frapWizardCommand.Do();

					GUISubject.GUISubjectNode.Instance.IsFRAPwizard.Set(true);
					SubjectManager.Update();
				}
				#endregion

				#region Start FRAPXT Wizard
				if ( Convert.ToInt32(theCmd.Tag)==24 )
				{
					Command_ActivateFRAPXTWizard frapXTWizardCommand = new Command_ActivateFRAPXTWizard();
					frapXTWizardCommand.bActivate = true;
					frapXTWizardCommand.Do();

					GUISubject.GUISubjectNode.Instance.IsFRAPXTwizard.Set(true);
					SubjectManager.Update();
				}
				#endregion

				#region Start FRET A/B Wizard
				if ( Convert.ToInt32(theCmd.Tag)==25 )
				{
					Command_ActivateFRET_AB_Wizard cmdFretABSetting = new Command_ActivateFRET_AB_Wizard();
					cmdFretABSetting.bActivate = true;
					cmdFretABSetting.Do();

					GUISubject.GUISubjectNode.Instance.IsFRETABwizard.Set(true);
					SubjectManager.Update();
				}
				#endregion

				#region Start FRET SE Wizard
				if ( Convert.ToInt32(theCmd.Tag) == 26)
				{
					// Tag 26 needs either license. The else branch is reached only when both are
					// missing, so the message appears in exactly that case.
					bool hasMce = BaseLicenseHelper.HasMultiChannelLicense();
					bool hasBasecamp = BaseLicenseHelper.HasFullBaseLicense();
					if(hasMce || hasBasecamp)
					{
						Command_ActivateFRET_SE_Wizard cmdFretWizard  = new Command_ActivateFRET_SE_Wizard();
						cmdFretWizard.bActivate = true;
						cmdFretWizard.Do();

						GUISubject.GUISubjectNode.Instance.IsFRETSEwizard.Set(true);
						SubjectManager.Update();
					}
					else if (!hasMce)
					{
						// message, no valid license
						string license_text = "To start FRET SE Wizard, a valid Multi Channel License is needed.";
						RALVONOMessageBox.Show(license_text, Application.ProductName);
					}
				}
				#endregion

				#region Enter Transmitted light mode

				// Tag 2 activates the electrophysiology block and then refreshes names and menus.
				if ( Convert.ToInt32(theCmd.Tag)==2 )
				{
					Command_ATL_ActivateElectrophysiology cmdATLElectro = new	Command_ATL_ActivateElectrophysiology();
					cmdATLElectro.Do();
					
					ResetName();
					SetAppDropDownScanEnabledStates();
					SetFileMenuEnabledStates();
					UpdateSystemMenu();
					UpdateAppDropDown();
				}
				#endregion

				#region Switch to FCS/SPCCS module

				// Tag 28 starts the FCS wizard command and runs the full refresh sequence.
				if ( Convert.ToInt32(theCmd.Tag) == 28 )
				{
					Command_ActivateFCSWizard cmdATLFCSWizard = new	Command_ActivateFCSWizard();
					cmdATLFCSWizard.bActivate = true;
					cmdATLFCSWizard.Do();

					ResetName();
					SetAppDropDownScanEnabledStates();
					SetFileMenuEnabledStates();
					UpdateSystemMenu();
					UpdateAppDropDown();
				}
				#endregion

				#region Start FLIM Wizard
				if (Convert.ToInt32(theCmd.Tag)==29)
				{
					// Tag 29 needs the server's FLIM capability unless the debug and service
					// switches override it. The workflow bar is switched before the wizard command
					// runs.
					if (HWServerConnection.ServerStateNode_Root.Instance.Acquire.FLIM.CanDoFLIM.Value || var )
					{
						GUISubject.GUISubjectNode.Instance.WorkflowBar.Set(EWorkflowBar.wfbFLIM);

						Command_ActivateFLIMWizard cmdFlimWizard =  new Command_ActivateFLIMWizard();
						cmdFlimWizard.bActivate = true;
						cmdFlimWizard.Do();

						GUISubject.GUISubjectNode.Instance.IsFFLIMwizard.Set(true);
						SubjectManager.Update();

					}
				}
				#endregion Set Acquisition Mode  FLIM

			
				#region Set Singe volume
				// Tag 42001 enters FCS and sets the FCS wizard flag.
				if (Convert.ToInt32(theCmd.Tag)==42001)
				{
					if (HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.CanDoFCS.Get() || var)
					{
						Command_FCS_EnterFCS cmd = new Command_FCS_EnterFCS();
						cmd.Do();
						GUISubject.GUISubjectNode.Instance.IsFCSwizard.Set(true);
						SubjectManager.Update();
					
					}
				
				}

				// Any other Tag leaves FCS when the flag is set. This runs after the branches
				// above, so for their tags the new mode starts before FCS is exited.
				if(Convert.ToInt32(theCmd.Tag)!=42001)
				{
					if(GUISubject.GUISubjectNode.Instance.IsFCSwizard.Get())
					{
						if (HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.CanDoFCS.Get() || var)
						{
							Command_FCS_ExitFCS cmd = new Command_FCS_ExitFCS();
							cmd.Do();
							GUISubject.GUISubjectNode.Instance.IsFCSwizard.Set(false);
							SubjectManager.Update();
					
						}
					}
				}
				#endregion Fluorescence Correlation Spectroscopy
			
				#region Start eFIC Wizard
				// Tag 42002 runs the eFIC command through PostDo rather than Do.
				if (Convert.ToInt32(theCmd.Tag)==42002)
				{
					GUISubject.Commands.CommandEfic effic = new GUISubject.Commands.CommandEfic();
					effic.PostDo();
				}
				#endregion

				#region Switch to AF6000E without Licence
				// Tag 42003 is the counterpart of Tag 0. On AF6000 system types it sets the
				// without-license flag and refreshes the UI.
				if (Convert.ToInt32(theCmd.Tag)==42003)
				{
					ESystemType system_type = (ESystemType)(int)(uint)HWServerConnection.ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentSystemType.Get();
					if(system_type == ESystemType.eAF6000 || system_type == ESystemType.TCS_SYSTEM_LAS_AF6000_MATRIX || var )
					{
						GUISubject.GUISubjectNode.Instance.IsAF6000EWithoutLicense.Set(true);
						this.m_Observer.Update();
					
						ResetName();
						SetAppDropDownScanEnabledStates();
						SetFileMenuEnabledStates();
						UpdateSystemMenu();
						UpdateAppDropDown();
					}
					
				}
				#endregion
			

				#region Start Well Plate Screening Wizard
				// Tag 33 needs the screening capability and at least one pattern template. Without
				// templates, only a plain message box is shown.
				if (Convert.ToInt32(theCmd.Tag) == 33)
				{
					if (HWServerConnection.ServerStateNode_Root.Instance.Acquire.WellPlateScreening.CanDoWellPlateScreening.Value || var)
					{
						// check if matrix definition exists
						if (LASLife.WPSWizard.PageWPSDefinePattern.TemplatesExist())
						{
							HWServerConnection.ServerCommands.Enter_WellPlateScreening();
							ResetName();
							SetAppDropDownScanEnabledStates();
							SetFileMenuEnabledStates();
							UpdateSystemMenu();
							UpdateAppDropDown();
						}
                        else
						    System.Windows.Forms.MessageBox.Show("No Templates available");
					}
				}
				#endregion Start Well Plate Screening Wizard

				#region AF6000E: switch to 'Matrix Screener'
				// Tag 100 switches to the matrix screener block and refreshes names and menus.
				if (Convert.ToInt32(theCmd.Tag)== 100)
				{
					Command_ATL_ActivateMatrixScreener cmdMatrixScreenerSwitch = new Command_ATL_ActivateMatrixScreener();
					cmdMatrixScreenerSwitch.Do();
					ResetName();
					SetAppDropDownScanEnabledStates();
					SetFileMenuEnabledStates();
					UpdateSystemMenu();
					UpdateAppDropDown();
				}
				#endregion
				#region Start GIST Wizard
				// Tag 30 needs the GIST capability and a camera objective condition. Each check
				// can be overridden by the debug and service switches. The workflow bar is set to
				// the FLIM value before the wizard starts.
				if ( Convert.ToInt32(theCmd.Tag)==30 )
				{
					if (HWServerConnection.ServerStateNode_Root.Instance.Acquire.GIST.CanDoGIST.Value || var )
					{
						bool bCamGIST = HWServerConnection.ServerStateNode_Root.Instance.Camera.GISTAppConditionObjective.Value;

						if (bCamGIST||var)
						{
							GUISubject.GUISubjectNode.Instance.WorkflowBar.Set(EWorkflowBar.wfbFLIM);

							Command_ActivateGISTWizard cmdGISTWizard =  new Command_ActivateGISTWizard();
							cmdGISTWizard.bActivate = true;
							cmdGISTWizard.Do();
				
						}
						else
						{	
							string license_text = "No GSD Objective. Please check your configuration!";
							VelmeTro.GUI.RALVONOMessageBox.Show(license_text, Application.ProductName);
						}
					}
				}
				#endregion Start GIST Wizard

			}
			catch (Exception exc)
			{
				// Exceptions from any branch are written to a trace and not rethrown, so the click
				// never propagates an error.
				DebugTracer dbt = new DebugTracer();
				dbt.Write(exc);
				dbt.Trace();
			}
		}
		#endregion 

		#region for recently used document model, load last saved document
		private void menuMRU_Click(object sender, System.EventArgs e)
		{
			// The menu item's Tag carries the file name to load.
			MenuCommand menu = sender as MenuCommand;
			Command_LoadDMExperiment cmd = new Command_LoadDMExperiment();
			cmd.preLoadFileName = (string)menu.Tag;
			cmd.PostDo();
		}
		#endregion

		#region Control the acivitation state of the menus due to the scan state and GUI state
		//Control the acivitation state of the menus due to the scan state and GUI state
		private void SetFileMenuEnabledStates()
		{
			// File menu items are enabled only while the server reports the idle scan state.
			if ( EScanState.eScanIdle == (EScanState)m_serverState.Acquire.ScanState.Get() )
			{
				SetFileMenuScanEnabledStates(true);
				int menucounter = 0;
				// menuClose.Tag holds a boxed int count, and null counts as 0. The no-selection
				// states are enabled only above 1: a value of 2 gives true, 1 gives false.
				if (menuClose.Tag != null)
				{
					menucounter = (int)menuClose.Tag;
				}
				SetFileMenuNoSelectionStates( menucounter > 1 );
			}
			else
			{
				SetFileMenuScanEnabledStates(false); // in scan state
			}
			// The drop-down enabled states are refreshed in both the idle and scanning cases.
			SetAppDropDownScanEnabledStates();

		}
		/// <summary>
		/// New, Open, Close and Export always share one enabled state.
		/// </summary>
		private void SetFileMenuScanEnabledStates(bool enabled)
		{
			menuNew.Enabled   = enabled;
			menuOpen.Enabled  = enabled;
			menuClose.Enabled = enabled;
			menuExport.Enabled = enabled;
		}
		#endregion
	}
}
