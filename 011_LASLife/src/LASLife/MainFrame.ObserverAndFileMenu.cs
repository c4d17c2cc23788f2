/*
 * Keeps the main window in step with shared subject entries and handles the File, export, print,
 * debug and close menu items. OnUpdateObserver tests many entries in turn through
 * m_Observer.HasEntryChanged, and for each changed one it refreshes the splitter, menus, wizard
 * panel, window titles, wait popups or Z-compensation dialog; several blocks can run in one call,
 * in the order written. Most menu handlers only build a command object and call PostDo or Do.
 * MainFrame_Closing decides whether the window may close, and the print handlers share
 * m_StoredPageSettings, which page setup fills and print and preview reuse.
 */
using CommonDataStructures;
using GUISubject;
using GUISubject.Commands;
using LASAF.Common;
using LASAF.Forms;
using LASLife.Forms;
using LASLife.Modules;
using LASLife.ViewerWindow;
using VelmeTro.General;
using VelmeTro.GUI;
using VelmeTro.SubControls;
using TaldeVel;
using ResLibrary;
using SoftwarePatterns;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using BRABETIX;
using LMSRoutedInterfacesWrapper;
using LASLife.Viewer;

namespace LASLife
{
		/// <summary>
		/// UI Layout is as Follows:
		/// The Frame is devided into an upper and a lower part. 
		/// Upper: Horizontal: Primary Screen  and  Secondary Monitor
		///                       View Area           View Area
		///                    
		/// Lower: Controll Area. The user can switch between 2 controll modes.
		///                       One mode is the TILEMODE where the controll area is divided into subareas.
		///                       Any subarea can be a Control or a Viewer.
		///   
		/// </summary>
		public sealed partial class MainFrame : Form, IMessageFilter, IMainApp
		{
			/// <summary>
			/// Each block is independent and reacts only to its own entries, so one pass can, for
			/// example, rebuild the wizard, retitle the windows and update the menus together.
			/// </summary>
			private void OnUpdateObserver(object sender, EventArgs e)
			{
				if ( m_Observer.HasEntryChanged(GUISubject.GUISubjectNode.Instance.WorkflowBar  ) )
				{
					// The splitter state is forced to eBoth before toggling, so a workflow bar
					// change always starts the toggle from the both-panes state.
					GUISubject.GUISubjectNode.Instance.SplitterState.Set( GUISubject.GUISubjectNode.SplitterStateType.eBoth );
					ToogleSplitterState( );
				}

				// A change to any of these three layout entries causes one refresh of the
				// collapsible splitter and of the scan drop-down enabled states.
				if ( m_Observer.HasEntryChanged  ( GUISubject.GUISubjectNode.Instance.SecondMonitorSystem )  ||
					 m_Observer.HasEntryChanged  ( GUISubject.GUISubjectNode.Instance.IsOneMonitorSolution   ) ||
					 m_Observer.HasEntryChanged  ( GUISubject.GUISubjectNode.Instance.NeedSplitterControl    )  )
				{
					UpdateCollapsibleSplitter( );
					SetAppDropDownScanEnabledStates();
				}
  
				if (m_Observer.HasEntryChanged( GUISubject.GUISubjectNode.Instance.SplitterState))
				{
					ToogleSplitterState( );
				}

				if (m_Observer.HasEntryChanged( GUISubject.GUISubjectNode.Instance.DisableAllFrames ) )
				{
					// The entry value is unboxed to bool, so it must hold a bool or the cast
					// throws InvalidCastException.
					bool disableAllFrames = (bool) GUISubject.GUISubjectNode.Instance.DisableAllFrames.Get( );

					if ( disableAllFrames )
					{
						// A FormDisabler takes the main frame's place on screen, carrying its
						// title, and the frame itself is hidden.
						FormDisabler fd = new FormDisabler( this );
						fd.Text = this.Text;
						fd.Show();
						this.Hide();
					}

					// The viewer window gets its own disabler only if it is visible at this
					// moment; that disabler is kept out of the taskbar.
					if ( disableAllFrames && m_viewerSurroundingForm.Visible )
					{
						FormDisabler fd = new FormDisabler( m_viewerSurroundingForm );
						fd.ShowInTaskbar = false;
						fd.Show();
						m_viewerSurroundingForm.Hide();
					}
				}

				if (m_Observer.HasEntryChanged( GUISubject.GUISubjectNode.Instance.DisableImageWindow ) )
				{
					bool disableImageWindow = (bool) GUISubject.GUISubjectNode.Instance.DisableImageWindow.Get( );

					if ( disableImageWindow && m_viewerSurroundingForm.Visible )
					{
						FormDisabler fd = new FormDisabler( m_viewerSurroundingForm );
						fd.ShowInTaskbar = false;
						fd.Show();
						m_viewerSurroundingForm.Hide();
					}
				}

				if (m_Observer.HasEntryChanged( GUISubject.GUISubjectNode.Instance.DisableMainFrame ) )
				{
					bool disableMainFrame = (bool) GUISubject.GUISubjectNode.Instance.DisableMainFrame.Get( );

					if ( disableMainFrame )
					{
						FormDisabler fd = new FormDisabler( this );
						fd.Text = this.Text;
						fd.Show();
						this.Hide();
					}
				}

				// Every additional workflow item is cast to WorkflowItem and disabled whenever
				// CanDoChangeOnIdleOrPrepare is false, enabled when it is true.
				if ( m_Observer.HasEntryChanged (HWServerConnection.ServerStateNode_Root.Instance.Acquire.CanDoChangeOnIdleOrPrepare ) )
				{
					for (int i = 0; i < moduleWorkflowBar.AdditionalItems.Count; i++)
					{
						WorkflowItem item = ( WorkflowItem ) moduleWorkflowBar.AdditionalItems[i];
						item.Disabled = ! HWServerConnection.ServerStateNode_Root.Instance.Acquire.CanDoChangeOnIdleOrPrepare.Value;
					}
				}

				if ( m_Observer.HasEntryChanged (HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode ) )
				{
					// The mode is read before anything else so that the reparent and wizard checks
					// below use the same value.
					EATLUIMode atlUIMode  = (EATLUIMode) HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get( );

					UpdateAppDropDown( );

					// The panel is hidden before CreateWizard rebuilds it, so it stays out of
					// sight unless ShowWizard is called for a matching mode; the FCS and
					// well-plate blocks follow the same pattern.
					m_WizardPanel.Visible = false;
					GUI.GUIManager.Instance().CreateWizard(m_WizardPanel);
				    // Additional workflow items are recreated when the data source can be
				    // switched, otherwise removed.
				    if (HWServerConnection.CommandScanner_SwitchActiveDataSource.CanDoSwitch())
					    moduleWorkflowBar.AdditionalItems = CreateAdditionalItems();
					else
						moduleWorkflowBar.RemoveAdditionalItems();

					// Only the Off and GuiPreview modes reparent the controls.
					if ((atlUIMode == EATLUIMode.eATLUIModeOff) || (atlUIMode == EATLUIMode.eATLUIModeGuiPreview))
					{
						Reparent( );
					}

					// The wizard is shown for mode values above 22, except GuiPreview and
					// Hardware, which stay hidden even if their values lie above 22.
					if (((int) atlUIMode > 22) && (atlUIMode != EATLUIMode.eATLUIModeGuiPreview) && (atlUIMode != EATLUIMode.eATLUIModeHardware))
					{
						ShowWizard();
					}
				}

				if ( m_Observer.HasEntryChanged( GUISubject.GUISubjectNode.Instance.IsFCSwizard) )
				{
					m_WizardPanel.Visible = false;
					GUI.GUIManager.Instance().CreateWizard(m_WizardPanel);
					EATLUIMode atlUIMode  = (EATLUIMode) HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get( );

					// The FCS wizard is shown only when all three hold: the flag is true, CanDoFCS
					// is true and ATL mode is off; otherwise the rebuilt panel stays hidden.
					bool bUI = ( bool )  GUISubject.GUISubjectNode.Instance.IsFCSwizard.Get( ) &&
								HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.CanDoFCS.Value &&
								( atlUIMode == EATLUIMode.eATLUIModeOff );

					if ( bUI )
					{
						ShowWizard( );
					}
				}

				if ( m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Acquire.WellPlateScreening.IsWellPlateScreeningActive ) )
				{
					m_WizardPanel.Visible = false;
					GUI.GUIManager.Instance().CreateWizard(m_WizardPanel);
					// Shown only when well-plate screening is both active and possible.
					if ( HWServerConnection.ServerStateNode_Root.Instance.Acquire.WellPlateScreening.IsWellPlateScreeningActive.Value &&
						 HWServerConnection.ServerStateNode_Root.Instance.Acquire.WellPlateScreening.CanDoWellPlateScreening.Value )
					{
						ShowWizard();
					}
				}

				// The camera ROI entries are in this list because the viewer title below includes
				// the ROI info.
				if (m_Observer.HasEntryChanged( m_ExpTreeSubject.HighlightedElementID)||
					m_Observer.HasEntryChanged( m_ExpTreeSubject.FileOperation)||
					m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Camera.Format.IsRoiEnabled)||
					m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Camera.Format.RoiRightButtomX)||
					m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Camera.Format.RoiRightButtomY)||
					m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Camera.Format.RoiLeftHightX)||
					m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Camera.Format.RoiLeftHightY))
				{
					try 
					{
						// The raw highlighted ID goes into menuClose.Tag and the text is reset to
						// "Close" each pass, so the experiment name is never appended twice.
						int ivalue = ( int ) m_ExpTreeSubject.HighlightedElementID.Get( );
						menuClose.Tag  = ivalue;
						menuClose.Text = "Close";
						SetFileMenuEnabledStates ();

						// An ID of 0 falls back to the selected element, but menuClose.Tag keeps
						// 0, the highlighted value.
						if (ivalue == 0)
						{
							ivalue = 	(int)m_ExpTreeSubject.SelectedElementID.Get();
						}

						// Get current Experiment for the Filemenu
						TaldeVel.DMObject element = GUISubject.DataManager.Instance.Factory.GetElement(ivalue) ;
						// If no element is found, exp stays null, the menu text stays "Close" and
						// nodeInfo stays empty, so the title becomes the viewer title plus three
						// spaces.
						DMExperiment exp = null;
						if (element != null)
							exp = TaldeVel.DMExperiment.GetParentExperiment( element );

						if (exp!=null)
						{
							menuClose.Text += " Experiment " + exp.GetName();
						}

						string nodeInfo = "";
						// Get Node Info if available
						if (element != null ) 
							nodeInfo = GetNodeInfo( ivalue ); 

						// Frame title is m_viewerTitle, three spaces, then the node info.
						this.Text = m_viewerTitle + "   " + nodeInfo;
			
						// Viewer title is the node info, three spaces, then the camera ROI info;
						// skipped when no viewer window exists.
						if ( m_ViewerWnd != null )
							m_ViewerWnd.m_ViewerForm.Text = nodeInfo + "   " + GetInfoCameraROI( );
					}
					catch (Exception ex)
					{
						// Any exception in the title update is traced and swallowed, so the blocks
						// after it still run.
						DebugTracer tracer = new DebugTracer( );
						tracer.Write(ex);
						tracer.Trace ( );
					}
				}

				// While the laser is ramping to its target power, a wait popup is shown; it is
				// hidden when the entry turns false. The two blocks below follow the same pattern
				// for wavelength tuning and calibration.
				if ( m_Observer.HasEntryChanged (HWServerConnection.ServerStateNode_Root.Instance.Confocal.LaserList.WaitingForReachOutputPowerDev ) )
				{
					if ( HWServerConnection.ServerStateNode_Root.Instance.Confocal.LaserList.WaitingForReachOutputPowerDev.Value )
					{
						FormWait.Show( "Scan will start after target laser power is reached..." );
					}
					else
					{
						FormWait.Hide( );
					}
				}

				if ( m_Observer.HasEntryChanged (HWServerConnection.ServerStateNode_Root.Instance.Confocal.LaserList.WaitingForReachOutputWaveLength ) )
				{
					if ( HWServerConnection.ServerStateNode_Root.Instance.Confocal.LaserList.WaitingForReachOutputWaveLength.Value )
					{
						FormWait.Show( "Wavelength tuning in progress..." );
					}
					else
					{
						FormWait.Hide( );
					}
				}

				if ( m_Observer.HasEntryChanged (HWServerConnection.ServerStateNode_Root.Instance.Confocal.LaserList.WaitingForGlobalCalibration ) )
				{
					if ( HWServerConnection.ServerStateNode_Root.Instance.Confocal.LaserList.WaitingForGlobalCalibration.Value )
					{
						FormWait.Show( "Calibration in progress..." );
					}
					else
					{
						FormWait.Hide( );
					}
				}

				// FileOperation also triggers the title block above; here it additionally
				// refreshes the recent-files list.
				if (m_Observer.HasEntryChanged( m_ExpTreeSubject.FileOperation))
				{
					UpdateMruMenuList( ); 
				}

				// A scan state change re-evaluates which File menu items are enabled.
				if (m_Observer.HasEntryChanged( m_serverState.Acquire.ScanState))
				{
					SetFileMenuEnabledStates ();
				}

				if ( m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType ) ||
					 m_Observer.HasEntryChanged  ( GUISubject.GUISubjectNode.Instance.MPDedicated ) )
				{
					UpdateSystemMenu( );
					UpdateCollapsibleSplitter( );
				}

				if (m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.CanDoFRAP)         ||
					m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_AB.CanDoFRET_AB)   ||
					m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_SE.CanDoFRET_SE)   ||
					m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CanDoEP)            ||
					m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CanDoLDM)          )
				{
					SetAppDropDownScanEnabledStates();
				}

				// Product code and licence entries affect the scan drop-down, the File menu and
				// the system menu together.
				if ( m_Observer.HasEntryChanged( GUISubject.GUISubjectNode.Instance.IsProductCodeELF)  ||
					m_Observer.HasEntryChanged( GUISubject.GUISubjectNode.Instance.IsAF6000EWithoutLicense) )
				{
					SetAppDropDownScanEnabledStates();
					SetFileMenuEnabledStates();
					UpdateSystemMenu();
				}

				if (m_Observer.HasEntryChanged( GUISubject.GUISubjectNode.Instance.ZCompensationDialogVisible) )
				{
					if ( GUISubject.GUISubjectNode.Instance.ZCompensationDialogVisible.Value)
					{
						// A new dialog is created on each switch to true, its Close event routed
						// to ZCompDialog_Close, and floated over Instance; the false branch
						// disposes it and clears the field.
						m_eZCompensationDlg = new ModuleZCompensation();
						m_eZCompensationDlg.Visible = true;
						m_eZCompensationDlg.Close += new EventHandler(ZCompDialog_Close);
						m_eZCompensationDlg.FloatPanel(Instance, false);
					}
					else
					{
						if (m_eZCompensationDlg != null)
							m_eZCompensationDlg.Dispose();
						m_eZCompensationDlg = null;
					}
				}
				
				if (m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoExporterDLLState ) )
				{
					UpdateMenuStatusText();
				}

				if (m_Observer.HasEntryChanged( Command_ImageIO.IOThreadSubjectNode.IsOperationInProgress ) )
				{
					// When the IO operation ends, setting DialogResult on m_WaitForEndForm closes
					// it if it is shown modally.
					if (Command_ImageIO.IOThreadSubjectNode.IsOperationInProgress.Value == false)
					{
						if (m_WaitForEndForm != null)
						{
							m_WaitForEndForm.DialogResult = DialogResult.Cancel;
						}
					}
				}
			}
        
			/// <summary>
			/// When the exporter state is false, the menu item is hidden and disabled, so its
			/// longer text is not seen.
			/// </summary>
			private void UpdateMenuStatusText()
			{
				if (HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoExporterDLLState.Value)
				{
					lmsMainMenu1.StatusText = "Data Exporter Active";
					menuExportDataExporter.Text = "With Data Exporter...";
					menuExportDataExporter.Visible = true;
					menuExportDataExporter.Enabled = true;
				}
				else
				{
					lmsMainMenu1.StatusText = string.Empty;
					menuExportDataExporter.Text = "With Data Exporter... (Data Exporter not active)";
					menuExportDataExporter.Visible = false;
					menuExportDataExporter.Enabled = false;
				}
			}

			/// <summary>
			/// Writing false and running SubjectManager.Update publishes the close, and the
			/// ZCompensationDialogVisible branch handles a false value by disposing the dialog and
			/// clearing its field.
			/// </summary>
			private void ZCompDialog_Close(object sender, EventArgs e)
			{
				GUISubject.GUISubjectNode.Instance.ZCompensationDialogVisible.Value = false;
				SubjectManager.Update();
			}
			
			/// <summary>
			/// The panel is placed at the top-left corner and sized to the frame's outer Width and
			/// Height, then brought in front of the other controls.
			/// </summary>
			void ShowWizard()
			{
				m_WizardPanel.Location = new System.Drawing.Point(0, 0);
				m_WizardPanel.Size = new System.Drawing.Size(this.Width, this.Height);
				m_WizardPanel.BackColor = LMSColor.DustyGray;
				m_WizardPanel.BringToFront();
				m_WizardPanel.Visible = true;
			}

			/// <summary>
			/// Close raises the Closing event, so the checks in MainFrame_Closing apply while that
			/// handler is subscribed.
			/// </summary>
			void button1_Click(object sender, System.EventArgs e)
			{
				Close();
			}

			/// <summary>
			/// The export handlers only create a command and post it; the command does the work.
			/// </summary>
			void menuExportTiff_Click(object sender, EventArgs e)
			{
				CommandExportTiff command = new CommandExportTiff();
				command.PostDo();
			}
			private void menuExportJpeg_Click(object sender, System.EventArgs e)
			{
				CommandExportJpeg command = new CommandExportJpeg();
				command.PostDo();
			}
			/// <summary>
			/// Built with a message-box notificator, a main-frame cursor changer, a multiple viewer
			/// and an AVI dialog opener; the QuickTime handler differs only in its dialog opener.
			/// </summary>
			void menuExportDataExporter_Click(object sender, EventArgs e)
			{
				CommandExportWithDataExporter command = 
					new CommandExportWithDataExporter( 
					new LASAF.Common.MessageBoxMessageNotificator(),
					new LASAF.Common.MainFrameCursorChanger(),
					new LASAF.Common.MultipleViewer(),
					new LASAF.Common.FormDialogExportAviOpener() );
				ISubjectEntryReadOnly entry = command.PostDo();
			}
			private void menuExportAvi_Click(object sender, System.EventArgs e)
			{
				CommandExportAvi command = new CommandExportAvi();
				command.PostDo();
			}
			
			private void menuExportQt_Click(object sender, System.EventArgs e)
			{
				CommandExportQuickTime command = 
					new CommandExportQuickTime( 
					new LASAF.Common.MessageBoxMessageNotificator(),
					new LASAF.Common.MainFrameCursorChanger(),
					new LASAF.Common.MultipleViewer(),
					new LASAF.Common.FormDialogExportQuickTimeOpener() );
				ISubjectEntryReadOnly entry = command.PostDo();
			}
			/// <summary>
			/// Stored page settings from page setup are reused if present; the document prints only
			/// when the dialog returns OK, and any exception is reported in a message box with its
			/// text.
			/// </summary>
			private void menuPrint_Click(object sender, System.EventArgs e)
			{
				try
				{
					TextFilePrintDocument doc = new TextFilePrintDocument();
					if (m_StoredPageSettings != null)
						doc.DefaultPageSettings = m_StoredPageSettings;
       
					PrintDialog dlg = new PrintDialog();
					dlg.Document  = doc;
					DialogResult r = dlg.ShowDialog();
					if (r == DialogResult.OK)
						doc.Print();
				}
				catch (Exception ex)
				{
					MessageBox.Show("An error occurred printing the file - " + ex.Message);
				}
			}
			/// <summary>
			/// The preview uses the same document setup as printing, including any stored page
			/// settings.
			/// </summary>
			private void menuPrintPreview_Click(object sender, System.EventArgs e)
			{
				try
				{
					TextFilePrintDocument doc = new TextFilePrintDocument();
					if (m_StoredPageSettings != null)
						doc.DefaultPageSettings = m_StoredPageSettings;

					PrintPreviewDialog dlg = new PrintPreviewDialog();
					dlg.Document  = doc;
					dlg.ShowDialog();
				}
				catch (Exception ex)
				{
					MessageBox.Show("An error occurred attempting to preview the file to print - " + ex.Message);
				}
			}
   
			/// <summary>
			/// m_StoredPageSettings is created on first use and handed to the dialog itself, so
			/// settings applied there are kept for later print and preview.
			/// </summary>
			private void menuPrintSetup_Click(object sender, System.EventArgs e)
			{
				try
				{
					PageSetupDialog dlg = new PageSetupDialog();

					if (m_StoredPageSettings == null)
						m_StoredPageSettings = new PageSettings();
					dlg.PageSettings = m_StoredPageSettings;
					dlg.ShowDialog();
				}
				catch (Exception ex)
				{
					MessageBox.Show("An error occurred - " + ex.Message);
				}
			}

			private void menuClose_Click(object sender, System.EventArgs e)
			{
				Command_CloseDMExperiment command = new Command_CloseDMExperiment();
				// Unlike the title update, there is no fallback to the selected element and no
				// null check on element before GetParentExperiment. If there is no parent experiment,
				// nothing happens.
				int ivalue = ( int ) m_ExpTreeSubject.HighlightedElementID.Get( );
				TaldeVel.DMObject element = GUISubject.DataManager.Instance.Factory.GetElement(ivalue) ;
				DMExperiment exp = TaldeVel.DMExperiment.GetParentExperiment( element );
				if (exp!=null)
				{
					// The close command gets the experiment's own element ID, not the highlighted
					// child's ID.
					command.ID = exp.GetElementID();
					command.PostDo();
				}
			}
		
			private void menuNew_Click(object sender, System.EventArgs e)
			{
				Command_NewDMExperiment command = new Command_NewDMExperiment( );
				command.PostDo();
			}

			/// <summary>
			/// This command runs directly through Do rather than being posted with PostDo.
			/// </summary>
			private void menuLogOffUSBUser_Click(object sender, System.EventArgs e)
			{
				CommandChangeUSBStick cmd = new CommandChangeUSBStick();
			
				cmd.Do( );
			}

			/// <summary>
			/// The flag is set before Close, so it stays set even if MainFrame_Closing then cancels
			/// the close.
			/// </summary>
			private void menuLogOff_Click(object sender, System.EventArgs e)
			{
				AppEnvironment.ShutDownOnExit = true;
				Close();
			}
		
			private void menuExit_Click(object sender, System.EventArgs e)
			{
				Close();
			}

			/// <summary>
			/// Each trace handler flips its static debug switch and mirrors it in the check mark; a
			/// sender that is not a MenuCommand is ignored.
			/// </summary>
			private void menuTraceInitialization_Click(object sender, System.EventArgs e)
			{
				MenuCommand cmd = sender as MenuCommand;
				if (cmd != null)
				{
					DebugSwitches.bInitialization = ! DebugSwitches.bInitialization;
					cmd.Checked = DebugSwitches.bInitialization;
				}
			}

			private void menuTraceUpdating_Click(object sender, System.EventArgs e)
			{
				MenuCommand cmd = sender as MenuCommand;
				if (cmd != null)
				{
					DebugSwitches.bUpdating = ! DebugSwitches.bUpdating;
					cmd.Checked = DebugSwitches.bUpdating;
				}
			}
		
			private void menuTraceEntryValues_Click(object sender, System.EventArgs e)
			{
				MenuCommand cmd = sender as MenuCommand;
				if (cmd != null)
				{
					DebugSwitches.bEntryValues = ! DebugSwitches.bEntryValues;
					cmd.Checked = DebugSwitches.bEntryValues;
				}
			}
		
			private void menuOpen_Click(object sender, System.EventArgs e)
			{
				Command_LoadDMExperiment command = new Command_LoadDMExperiment();
				command.PostDo();
			}

			/// <summary>
			/// Order: refuse during acquisition, save the user config, refuse during IO, close all
			/// experiments, wait for pending saves, refuse on save errors, then unsubscribe and
			/// show the shutdown screen. GC.Collect is skipped on the early returns.
			/// </summary>
			private void MainFrame_Closing(object sender, CancelEventArgs e)
			{
				// Any nonzero ScanState counts as acquiring.
				if (HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState.Value != 0)
				{
					RALVONOMessageBox.Show("Program cannot be closed during image acquisition.", Application.ProductName);
					e.Cancel = true;
					return;
				}
				
				// The config is saved before the IO check, so it is written even when closing is
				// then refused.
				SaveUserConfig( );

				if (Command_ImageIO.IsIOThreadInProgress)
				{
					RALVONOMessageBox.Show("Program cannot be closed during loading or saving.", Application.ProductName);
					e.Cancel = true;
					return;
				}

				Command_ImageIO.ResetIOThreadErrorInfo( );

				Command_CloseAllDMExperiments command = new Command_CloseAllDMExperiments();
				// Cancel comes from the close command's result; later checks can only set it to
				// true, never back to false.
				e.Cancel = !command.Do();

				// If saving continues after the experiments are closed, the modal ModuleSaveImages
				// dialog waits for it before save errors are checked.
				if (Command_ImageIO.IOThreadSubjectNode.IsOperationInProgress.Value)
				{
					LASAF.Modules.ModuleSaveImages dlg = new LASAF.Modules.ModuleSaveImages();
					dlg.ShowDialog();
				}

				if (Command_ImageIO.HasIOThreadErrorOccured)
				{
					RALVONOMessageBox.Show("Program cannot be closed because of errors while saving.", Application.ProductName);
					e.Cancel = true;
					return;
				}

				if (!e.Cancel)
				{
					// Removing the handler means a later Close does not run these checks again.
					Closing -= new CancelEventHandler( MainFrame_Closing );
					ShutDownScreen();
				}
			
				GC.Collect();
			}

			private void  ShutDownScreen()
			{
				// Setting the switch before showing the form means the shutdown screen appears at
				// most once per process.
				if ( ! DebugSwitches.bSuppressShutDownForm )
				{
					DebugSwitches.bSuppressShutDownForm = true;
					FormShutDown dlg = FormShutDown.CreateInstance ( );
					dlg.ShowDialog();
					FormShutDown.DeleteInstance ( );
				}
			}

			private void menuAllowLayeredShadow_Click(object sender, System.EventArgs e)
			{
				// The check mark is toggled first and its new state is then applied to the menu's
				// layered shadow.
				if ( sender is MenuCommand )
				{
					((MenuCommand)sender).Checked = !((MenuCommand)sender).Checked ;
					lmsMainMenu1.AllowLayeredShadow = ((MenuCommand)sender).Checked;
				}
			}
			
			private void menuHWServerVisible_Click(object sender, System.EventArgs e)
			{
				// The check mark is toggled and its new state shows or hides the server window.
				if ( sender is MenuCommand )
				{
					((MenuCommand)sender).Checked = !((MenuCommand)sender).Checked ;
					HWServerConnection.ServerInterface.ShowServer( ((MenuCommand)sender).Checked );
				}
			}

			private void menuGUIRenderStyle_Click(object sender, System.EventArgs e)
			{
				// Only active with a debugger attached; after toggling, it forces a subject update
				// and a full repaint of the viewer and the frame.
				if ( sender is MenuCommand &&  System.Diagnostics.Debugger.IsAttached )
				{
					((MenuCommand)sender).Checked = !((MenuCommand)sender).Checked ;
					SubjectManager.Update();
					m_ViewerWnd.Invalidate( true );
					m_ViewerWnd.Update();
					this.Invalidate( true );
					this.Update();
				}
			}

			private void menuShowFrap_Click(object sender, System.EventArgs e)
			{
				if ( sender is MenuCommand )
				{
					// The server-visible check mark is set to match, because the server is shown
					// after the FRAP application is selected.
					menuHWServerVisible.Checked = true;
					HWServerConnection.ServerCommands.ShowApplication( "FRAP" );
					HWServerConnection.ServerInterface.ShowServer( true );
				}
			}

			private void menuCalibrationDialog_Click(object sender, EventArgs e)
			{
				// IsOpen keeps a second calibration dialog from opening; the dialog is modeless
				// and topmost.
				if ( sender is MenuCommand && ! FormCameraCalibrationDialog.IsOpen )
				{
					FormCameraCalibrationDialog dialog = new FormCameraCalibrationDialog();
					dialog.TopMost = true;
					dialog.Show();
				}
			}

			private void menuSubjectManagerAnalyse_Click(object sender, EventArgs e)
			{
				if ( sender is MenuCommand )
				{
					SaveFileDialog saveDialog = new SaveFileDialog();
					saveDialog.CheckPathExists = true;
					saveDialog.Filter = "xml files (*.xml)|*.xml" ;

					// The subject tree is analysed only after the user confirms a file, and the
					// resulting XML is saved to that path.
					if ( DialogResult.OK == saveDialog.ShowDialog() )
					{
						System.Xml.XmlDocument xmlTree = SubjectManager.Analyse();
						xmlTree.Save( saveDialog.FileName );
					}
				}
			}
		}
}
