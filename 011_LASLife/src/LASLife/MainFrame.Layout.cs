/*
 * Builds and arranges the main window's layout: the two collapsible splitters, the workflow bar
 * with its optional data-source buttons, the panels and tab controls that share the background and
 * tools panels, the viewer window, and the quantification logic's bindings. Most creation methods
 * set each child's Parent, Dock and initial Visible, so several controls stacked with Fill in one
 * panel take turns being shown. The splitter layout is driven by values in GUISubjectNode (monitor
 * flags, NeedSplitterControl, SplitterState, SplitterSize), which UpdateCollapsibleSplitter reads
 * and applies to the form. Workflow-bar clicks are turned into server commands: an ATL block
 * activation in sequential ATL mode, otherwise a data-source switch. Reparent puts the tab
 * controls back into their panels if they were moved elsewhere.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using SoftwarePatterns;
using CommonDataStructures;
using HWServerConnection;
using Graph = CommonDataStructures.Graph;
using VelmeTro.GUI;
using VelmeTro.SubControls;
using LASAF.Common;
using System.Collections.Generic;
using BRABETIX;

namespace LASLife
{
	/// <summary>
	/// Main dialog window of the application.
	/// </summary>
	public sealed partial class MainFrame : System.Windows.Forms.Form, System.Windows.Forms.IMessageFilter, LMSRoutedInterfacesWrapper.IMainApp
	{
		#region IMainApp

		#region CollapsibleSplitter
		/// <summary>
		/// Creates both splitters, registers them with the GUIManager, and applies the initial
		/// splitter state. The subject defaults must be set before m_Observer.Update and
		/// UpdateCollapsibleSplitter run, because those read them back. With NeedSplitterControl
		/// false, the first update takes the else branch: the splitter is not added, the tools
		/// panel gets the fixed width and panelBackground is shown.
		/// </summary>
		void CreateCollapsibleSplitter()
		{
			// create the splitter
			this.m_CollapsibleSplitter = new LMSCollapsibleSplitter();

			this.m_CollapsibleSplitter.AnimationDelay = 20;
			this.m_CollapsibleSplitter.AnimationStep = 20;
			this.m_CollapsibleSplitter.BorderStyle3D = false;
			// Collapsing this splitter hides the main background panel. Its limits below use the
			// tools panel's width at the time of creation.
			this.m_CollapsibleSplitter.ControlToHide = this.panelBackground;
			this.m_CollapsibleSplitter.Cursor = System.Windows.Forms.Cursors.Default;
			this.m_CollapsibleSplitter.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_CollapsibleSplitter.ExpandParentForm = false;
			this.m_CollapsibleSplitter.LMSContextMenu = null;
			this.m_CollapsibleSplitter.Name = "CollapsibleSplitter";
			this.m_CollapsibleSplitter.MinExtra = this.panelTools.Width;
			this.m_CollapsibleSplitter.MinSize = this.panelTools.Width;
			this.m_CollapsibleSplitter.Scaling = true;
			this.m_CollapsibleSplitter.UseAnimations = false;
			this.m_CollapsibleSplitter.VisualStyle = VisualStyles.OfficeXP;

			this.m_CollapsibleSplitter.Click += new System.EventHandler(this.m_CollapsibleSplitter_Click);
            this.m_CollapsibleSplitter.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.m_CollapsibleSplitter_SplitterMoved);
						
			// add new region in the GUI; the size of the control will be determined by all regions together
			LASLife.GUI.GUIManager.Instance().RegisterGUIElement(this.m_CollapsibleSplitter);

			// make default state
			GUISubject.GUISubjectNode.Instance.NeedSplitterControl.Set(false);
			// The stored splitter size starts at the tools panel's current width, so reapplying it
			// later in UpdateCollapsibleSplitter leaves the width unchanged until something else
			// stores a new size.
			GUISubject.GUISubjectNode.Instance.SplitterSize.Set(this.panelTools.Width);
			GUISubject.GUISubjectNode.Instance.SplitterState.Set((int)SplitterState.Expanded);
			// update local variable (want immediate update during startup)
			this.m_Observer.Update();

			// update collapsible splitter state
			UpdateCollapsibleSplitter();


			//create the process splitter
			this.m_ProcessSplitter = new LMSCollapsibleSplitter();

			// The process splitter hides the tools panel instead. It starts invisible and lives
			// inside panelBackground rather than on the form.
			this.m_ProcessSplitter.AnimationDelay = 20;
			this.m_ProcessSplitter.AnimationStep = 20;
			this.m_ProcessSplitter.BorderStyle3D = false;
			this.m_ProcessSplitter.ControlToHide = this.panelTools;
			this.m_ProcessSplitter.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_ProcessSplitter.MinExtra = this.panelTools.Width;
			this.m_ProcessSplitter.MinSize = this.panelTools.Width;
			this.m_ProcessSplitter.Scaling = false;
			this.m_ProcessSplitter.UseAnimations = false;
			this.m_ProcessSplitter.ExpandParentForm = false;
			this.m_ProcessSplitter.LMSContextMenu = null;
			this.m_ProcessSplitter.Name = "ProcessSplitter";
			this.m_ProcessSplitter.VisualStyle = VisualStyles.OfficeXP;
			this.m_ProcessSplitter.Visible = false;

			// add new region in the GUI; the size of the control will be determined by all regions together
			LASLife.GUI.GUIManager.Instance().RegisterGUIElement(this.m_ProcessSplitter);

			this.panelBackground.Controls.Add( this.m_ProcessSplitter );
			
		}

		/// <summary>
		/// Applies the subject's splitter settings to the form. It can be called repeatedly, since
		/// it adds or removes the splitter only when needed. The splitter is used only when
		/// IsOneMonitorSolution, SecondMonitorSystem and NeedSplitterControl are all true; any
		/// other combination removes it and restores the fixed layout.
		/// </summary>
		void UpdateCollapsibleSplitter()
		{
			// Returns early until CreateCollapsibleSplitter has created the control.
			if( m_CollapsibleSplitter == null )
				return;

			bool isOneMon = (bool)GUISubject.GUISubjectNode.Instance.IsOneMonitorSolution.Get();
			bool isTwoMon = (bool)GUISubject.GUISubjectNode.Instance.SecondMonitorSystem.Get();
			bool needCS   = (bool)GUISubject.GUISubjectNode.Instance.NeedSplitterControl.Get();

			// two monitor solution with large images (needs collapsible splitter)...
			if (isOneMon && isTwoMon && needCS )
			{			
				// add the collapsible splitter control first
				// so that it appears before the tools panel
				if( !this.Controls.Contains( this.m_CollapsibleSplitter ))
				{
					// Add places the splitter last in the collection, so it is then moved to one
					// slot below the tools panel, e.g. with panelTools at index 3 it ends up at
					// index 2.
					this.Controls.Add( this.m_CollapsibleSplitter );

					int index = this.Controls.IndexOf(this.panelTools)-1;

					// If panelTools is at index 0, the computed index is -1, which is clamped to
					// 0.
					if(index < 0)
						index = 0;

					this.Controls.SetChildIndex( this.m_CollapsibleSplitter, index );
				}

				// update the expanded or collapsed state 
				SplitterState expCSState = (SplitterState)GUISubject.GUISubjectNode.Instance.SplitterState.Get();


				// Toggling only when the control's state differs from the stored state makes
				// repeated calls harmless; a single toggle is enough to reach either of the two
				// states used here.
				if (expCSState != m_CollapsibleSplitter.State)
					m_CollapsibleSplitter.ToggleState();

				// In the collapsed state the background panel is hidden explicitly.
				if( m_CollapsibleSplitter.State == SplitterState.Collapsed)
					this.panelBackground.Visible = false;

				// update the width of the tools panel
				this.panelTools.Width = (int)GUISubject.GUISubjectNode.Instance.SplitterSize.Get();
			}
			else
			{
				// undock/remove the collapsible-splitter-panel
				if( this.Controls.Contains( this.m_CollapsibleSplitter ))
					this.Controls.Remove( this.m_CollapsibleSplitter );

				// ... when no collapsible splitter is used
				// adjust the tools panel width
				this.panelTools.Width = 336;

				// and set the mainview visible to hide the splitter
				this.panelBackground.Visible = true;
			}
		}

		/// <summary>
		/// Builds the two extra workflow buttons in a fixed order. The event handler relies on that
		/// order: index 0 selects the camera source or the current sequence block, and index 1
		/// selects online data points or the EP camera block.
		/// </summary>
		ArrayList CreateAdditionalItems()
		{
			ArrayList workflowItems = new ArrayList();

			WorkflowItem beamPathItem = new WorkflowItem();
			beamPathItem.BitmapActive   = ResLibrary.ResObj.Instance.GetBitmap( "ID_Config_BeamPath_active"  );
			beamPathItem.BitmapDisabled = ResLibrary.ResObj.Instance.GetBitmap( "ID_Config_BeamPath_disable" );

			WorkflowItem cameraItem = new WorkflowItem();
			cameraItem.BitmapActive   = ResLibrary.ResObj.Instance.GetBitmap( "ID_Config_Camera_active"  );
			cameraItem.BitmapDisabled = ResLibrary.ResObj.Instance.GetBitmap( "ID_Config_Camera_disable" );

			workflowItems.Add( beamPathItem );
			workflowItems.Add( cameraItem );
			
			return workflowItems;
		}
		#endregion CollapsibleSplitter

		#region WorkflowBar

		/// <summary>
		/// Creates the workflow bar inside panelWorkflowBar and hooks its additional-item event.
		/// The extra buttons are added only when the data-source switch is possible. The
		/// highlighted one follows the server's current data source; for any source other than the
		/// two checked here, AdditionalActiveItemIndex is left unset.
		/// </summary>
		void CreateWorkflowBar()
		{
			// create workflow-bar
			this.moduleWorkflowBar = new LASLife.Modules.ModuleWorkflowBar();

			this.moduleWorkflowBar.WorkflowAdditionalChanged += new EventHandler(moduleWorkflowBar_WorkflowAdditionalChanged);			
			
			this.moduleWorkflowBar.Parent = this.panelWorkflowBar;

			// add the additional button for Ephys-mode
			if( CommandScanner_SwitchActiveDataSource.CanDoSwitch() )
			{	
				moduleWorkflowBar.AdditionalItems = CreateAdditionalItems();

				EDataSource activeSource = (EDataSource)ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType.Value;

				if( activeSource == EDataSource.eDataSourceCamera )
					moduleWorkflowBar.AdditionalActiveItemIndex = 0;

				if( activeSource == EDataSource.eOnlineDataPoints )
					moduleWorkflowBar.AdditionalActiveItemIndex = 1;

			}

		}

		/// <summary>
		/// The event args are cast directly to RALVONOWorkflowBar.MessageArgs, so any other EventArgs
		/// type raises an InvalidCastException.
		/// </summary>
		void moduleWorkflowBar_WorkflowAdditionalChanged(object sender, EventArgs e)
		{
			RALVONOWorkflowBar.MessageArgs args = (RALVONOWorkflowBar.MessageArgs)e;

			// The ATL mode is read on each click, so the same button can activate a block or
			// switch the data source depending on the current mode.
			EATLUIMode uiMode = (EATLUIMode)ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get();


			// A click with no item sends no command.
			if( args.Item != null )
			{
				if( uiMode == EATLUIMode.eATLUIModeSequential )
				{
					// toggle between Standard Acquisition and EPCamera
					if( args.Item != null ) 
					{	
						// An index other than 0 or 1 leaves ID unset before Do is called.
						Command_ATL_Block_Activate atlBlockActivate = new Command_ATL_Block_Activate();
						
						// Index 0 reactivates the block the current sequence list points at; index
						// 1 activates the EP camera block.
						if( args.Item.Index == 0 )
							atlBlockActivate.ID = (uint) ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID.Get();					
				
						if( args.Item.Index == 1 )
							atlBlockActivate.ID = (uint) ServerStateNode_Root.Instance.Acquire.ATL.EPCameraBlockID.Get();					

						atlBlockActivate.Do();
					}					
				}
				else
				{					
					// toggle between Camera and EPhys
					CommandScanner_SwitchActiveDataSource sckCmdSwActiveDataSource = new CommandScanner_SwitchActiveDataSource();

					if( args.Item.m_Index == 0 ) 
						sckCmdSwActiveDataSource.DataSourceType = (uint) EDataSource.eDataSourceCamera;

					if( args.Item.m_Index == 1 ) 
						sckCmdSwActiveDataSource.DataSourceType = (uint) EDataSource.eOnlineDataPoints;

					sckCmdSwActiveDataSource.Do();
				}
			}
		}
		#endregion WorkflowBar

		#region QuantificationLogic
		/// <summary>
		/// Hands the quantification logic a set of shared subject entries from the viewer, the ROI
		/// repository, the GUI subject and the acquisition server state, so it can follow images,
		/// channels, ROIs and scan progress. It also passes AddNewSpectrumToDataBase as the
		/// callback for storing spectra. The two ROI sets are looked up by their repository IDs at
		/// creation time.
		/// </summary>
		private void CreateQuanificationLogic()
		{
			Quantification.QuanificationLogic.Create( new Quantification.QuantifySourceData()
			{
				ViewerInputElementID      = Viewer.ViewerControlMultiple.SubjectNode.Instance.InputElementID,
				ViewerCurrentImage        = Viewer.ViewerControlMultiple.SubjectNode.Instance.CurrentImageID,
				ViewerDimPositions        = Viewer.ViewerControlMultiple.SubjectNode.Instance.CurrentDimPositions,
				ViewerScatterplotMatrix   = Viewer.ViewerControlMultiple.SubjectNode.Instance.ScatterplotMatrix,
				ViewerActiveChannelMask   = Viewer.ViewerControlMultiple.SubjectNode.Instance.ActiveChannels,
				ViewerFocusedChannelMask  = Viewer.ViewerControlMultiple.SubjectNode.Instance.FocusedChannelMask,
				ViewerFilterPlugins		  = Viewer.ViewerControlMultiple.SubjectNode.Instance.FilterPlugins,
				ROISetEntry               = CommonDataStructures.ROIs.ROIRepository.Instance.GetROISet( CommonDataStructures.ROIs.ROIRepository.ROISetID_Quantification ).SubjectEntry,
				ROISetEntryScaling        = CommonDataStructures.ROIs.ROIRepository.Instance.GetROISet( CommonDataStructures.ROIs.ROIRepository.ROISetID_ROIScaling ).SubjectEntry,
				ROIScalingEnabled         = Viewer.ViewerControlMultiple.SubjectNode.Instance.ROIScalingEnabled,
				LiveAcquisitionChannelOffset = Viewer.ViewerControlMultiple.SubjectNode.Instance.LiveAcquisitionChannelOffset,
				ViewerChannelCount        = Viewer.ViewerControlMultiple.SubjectNode.Instance.ChannelCount,
				HelpID                    = GUISubject.GUISubjectNode.Instance.HelpID,
				AcquisitionCurrentInFramePos     = ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentInFramePos,
				AcquisitionCurrentLiveCycle      = ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentLiveCycle,
				AcquisitionCurrentFrameNr        = ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentFrameNr,
				AcquisitionCurrentDCImageID      = ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentDCImageID,
				AcquisitionCurrentChannelMask    = ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentChannelMask,
				AcquisitionLiveClock             = ServerStateNode_Root.Instance.Acquire.ATL.LiveClockCurrentFrame,
				AcquisitionCurrentDCParentID     = ServerStateNode_Root.Instance.Acquire.ATL.CurrentDCParentID,
				Progress                         = GUISubject.GUISubjectNode.Instance.Progress,
				ROIZoomFactorLiveScan			 = Viewer.ViewerControlMultiple.SubjectNode.Instance.ROIZoomFactorLiveScan,
				ScanState						 = ServerStateNode_Root.Instance.Acquire.ScanState
            }, new Quantification.QuanificationLogic.DelegateAddROIToSpectralDB( AddNewSpectrumToDataBase )  );

		}
		#endregion QuantificationLogic

		#region Initialization
		/// <summary>
		/// Creates the panels and tab controls and stacks them with Fill docking. Only one per
		/// stack starts visible: the beam-path tab in panelBackground, the acquire tab in
		/// panelTools, and the standard scan buttons in panelScanButtons. Each control takes the
		/// form's back colour.
		/// </summary>
		private void CreatePanels()
		{
			// MainDialog MDI tabs
			this.m_ProcessPanelMain = new LASLife.Process.ProcessPanelMain();
			this.m_ProcessPanelMain.Parent = this.panelBackground;
			this.m_ProcessPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_ProcessPanelMain.BackColor = this.BackColor;
			this.m_ProcessPanelMain.Visible = false;
			
			this.m_ConfigPanelMain = new LASLife.Configuration.ConfigPanelMain();
			this.m_ConfigPanelMain.Parent = this.panelBackground;
			this.m_ConfigPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_ConfigPanelMain.BackColor = this.BackColor;
			this.m_ConfigPanelMain.Visible = false;
			
			this.m_TabBeamPath = new LASLife.TabPages.TabControlBeamPath( true );
			this.m_TabBeamPath.Parent = this.panelBackground;
			this.m_TabBeamPath.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_TabBeamPath.BackColor = this.BackColor;
			this.m_TabBeamPath.Visible = true;

			this.m_TabQuantifyMain = new LASLife.TabPages.TabControlQuantifyMain( true );
			this.m_TabQuantifyMain.Parent = this.panelBackground;
			this.m_TabQuantifyMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_TabQuantifyMain.BackColor = this.BackColor;
			this.m_TabQuantifyMain.Visible = false;

			// TabControlPatternEditor
			this.TabControlPatternEditor.Parent = this.panelPatternEditor;
			this.TabControlPatternEditor.BackColor = this.BackColor;
			// The pattern editor is inset 8 pixels on the left and right, e.g. a 400-pixel-wide
			// panel gives a 384-pixel-wide editor spanning x = 8 to 392. Anchoring on all four
			// sides keeps those insets when the panel resizes.
			this.TabControlPatternEditor.Location = new System.Drawing.Point(8, 0);
			this.TabControlPatternEditor.Size = new System.Drawing.Size(this.panelPatternEditor.Width - 16, this.panelPatternEditor.Height);
			this.TabControlPatternEditor.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
												   | System.Windows.Forms.AnchorStyles.Left) 
												   | System.Windows.Forms.AnchorStyles.Right;

			// Tools panel tabs
			this.m_TabAcquire = new LASLife.TabPages.TabControlAcquire( true );
			this.m_TabAcquire.Parent = this.panelTools;
			this.m_TabAcquire.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_TabAcquire.BackColor = this.BackColor;
			this.m_TabAcquire.Visible = true;

			this.m_ProcessPanelSide = new LASLife.Process.ProcessPanelSide();
			this.m_ProcessPanelSide.Parent = this.panelTools;
			this.m_ProcessPanelSide.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_ProcessPanelSide.BackColor = this.BackColor;
			this.m_ProcessPanelSide.Visible = false;
			
			this.m_ConfigPanelSide = new LASLife.Configuration.ConfigPanelSide();
			this.m_ConfigPanelSide.Parent = this.panelTools;
			this.m_ConfigPanelSide.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_ConfigPanelSide.BackColor = this.BackColor;
			this.m_ConfigPanelSide.Visible = false;

			this.m_TabQuantifyTools = new LASLife.TabPages.TabControlQuantifyTools( true );
			this.m_TabQuantifyTools.Parent = this.panelTools;
			this.m_TabQuantifyTools.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_TabQuantifyTools.BackColor = this.BackColor;
			this.m_TabQuantifyTools.Visible = false;
			
			// more buttons for live preview, snapshot, ...
			this.moduleScanButtons = new LASLife.Modules.ModuleScanButtons( true );
			this.moduleScanButtons.Parent = this.panelScanButtons;
			this.moduleScanButtons.Dock = System.Windows.Forms.DockStyle.Fill;
			this.moduleScanButtons.BackColor = this.BackColor;
			this.moduleScanButtons.Visible = true;
			// The three scan-button modules share panelScanButtons with Fill docking. The normal
			// set starts visible, and the EPhys and ATL sets start hidden.
			moduleScanButtons.IsAtlLiveClockVisible = true;
            moduleScanButtons.ForceResize();

			// more buttons for Ephys imaging
			this.moduleScanButtonsEphys = new LASLife.Modules.ModuleScanButtonsEPhys( true );
			this.moduleScanButtonsEphys.Parent = this.panelScanButtons;
			this.moduleScanButtonsEphys.Dock = System.Windows.Forms.DockStyle.Fill;
			this.moduleScanButtonsEphys.BackColor = this.BackColor;
			this.moduleScanButtonsEphys.Visible = false;
			moduleScanButtonsEphys.IsAtlLiveClockVisible = true;
            
			// more buttons for ATL Blocks
			this.m_ModuleATLButtons = new LASLife.Modules.ModuleATLButtons();
			this.m_ModuleATLButtons.Parent = this.panelScanButtons;
			this.m_ModuleATLButtons.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_ModuleATLButtons.BackColor = this.BackColor;
			this.m_ModuleATLButtons.Visible = false;


		}

		/// <summary>
		/// Callback given to the quantification logic. It copies the graph, suggested name and
		/// emission flag into a spectral-database add command and submits it with PostDo.
		/// </summary>
		private void AddNewSpectrumToDataBase(IGraph TheGraph, string ANameSuggestion, bool Emission)
		{
			// add the new spectrum
			GUISubject.Commands.Command_SpectralDB_AddSpectrum addSpectrumCommand = new GUISubject.Commands.Command_SpectralDB_AddSpectrum();
			addSpectrumCommand.Graph          = TheGraph;
			addSpectrumCommand.NameSuggestion = ANameSuggestion;
			addSpectrumCommand.Emission       = Emission;
			addSpectrumCommand.PostDo();
		}
		
		/// <summary>
		/// Creates the multi-image viewer and puts it into its own ViewerWindow. The properties
		/// below read from that window, so they need this method to have run first. The minimize
		/// debug switch only changes the viewer form's window state.
		/// </summary>
		private void CreateViewer()
		{
			m_Viewer = new Viewer.ViewerControlMultiple();

			// Settings for the new ViewerControl.
			m_Viewer.AllowParsingOfCollections = true;

			this.m_ViewerWnd = new LASLife.ViewerWindow.ViewerWindow();
			this.m_ViewerWnd.Viewer = m_Viewer;
			if(SoftwarePatterns.DebugSwitches.bMinimizeViewer)
				this.m_ViewerWnd.m_ViewerForm.WindowState = FormWindowState.Minimized;
		}
		#endregion Initialization

		#region Viewer
		public LASLife.ViewerWindow.ViewerWindow ViewerWnd
		{
			get { return this.m_ViewerWnd; }
		}
		public System.Drawing.Point ViewerLocation
		{
			// Forwarded from the viewer window; m_ViewerWnd must already exist.
			get { return this.m_ViewerWnd.ViewerLocation; }
		}
		public System.Drawing.Rectangle ViewerRectangle
		{
			get { return this.m_ViewerWnd.ViewerRectangle; }
		}
		#endregion Viewer

		#endregion IMainApp

		#region Event Handlers
		/// <summary>
		/// Shows the wizard before the window-placement adjustment and before the message filter is
		/// installed.
		/// </summary>
		private void MainFrame_Load(object sender, EventArgs e)
		{
			GUI.GUIManager.Instance().ShowWizard();

			// Under X11 the window manager maximises a window; with none (Xvfb) it keeps its
			// restore size, centred, and has no frame, so its client area is placed on the screen's
			// working area.
			if (WindowState == FormWindowState.Maximized)
			{
				// Setting the start position to Manual makes the explicit Location and ClientSize
				// below take effect. The client area then covers exactly the primary screen's
				// working area.
				StartPosition = FormStartPosition.Manual;
				Location = Screen.PrimaryScreen.WorkingArea.Location;
				ClientSize = Screen.PrimaryScreen.WorkingArea.Size;
			}

			// filter messages by adding a handler
			System.Windows.Forms.Application.AddMessageFilter( this );
		}
		#endregion Event Handlers

		#region Helper methods
		/// <summary>
		/// Puts the main tab controls back into their home panels if another page has taken them.
		/// The form is disabled while controls are added and docked, and enabled again at the end.
		/// Bringing panelBackground and the viewer window to the front first makes them the top of
		/// the z-order.
		/// </summary>
		private void Reparent()
		{
			this.Enabled = false;			
			panelBackground.BringToFront();
			m_ViewerWnd.BringToFront();

			if( panelTools.Controls.Contains( m_TabAcquire ) == false )
			{

				m_TabAcquire.Dock     = DockStyle.Fill;
				// Tab location and offsets are reapplied on each re-add, because the borrowing
				// page may have changed them.
				m_TabAcquire.TabLocation = new Point( 11, 12 );
				m_TabAcquire.XOffset  = 4;
				m_TabAcquire.YOffset  = 8;
				panelTools.Controls.Add( m_TabAcquire );


			}

			if( panelBackground.Controls.Contains( m_TabBeamPath ) == false )
			{

				// The beam-path tab uses an 8-pixel horizontal offset, where the acquire tab uses
				// 4 and a slightly different tab location.
				m_TabBeamPath.TabLocation = new Point( 8, 12 );
				m_TabBeamPath.Dock     = DockStyle.Fill;
				m_TabBeamPath.XOffset  = 8;
				m_TabBeamPath.YOffset  = 8;
				panelBackground.Controls.Add( m_TabBeamPath );


			}

			// The FRAP XT evaluation page borrows the quantify tab controls.
			if( panelBackground.Controls.Contains( m_TabQuantifyMain ) == false )
			{
				// The quantify tabs are only redocked and re-added; no tab location or offsets are
				// set for them here.
				m_TabQuantifyMain.Dock = DockStyle.Fill;
				panelBackground.Controls.Add( m_TabQuantifyMain );
			}

			if( panelTools.Controls.Contains( m_TabQuantifyTools ) == false )
			{
				m_TabQuantifyTools.Dock = DockStyle.Fill;
				panelTools.Controls.Add( m_TabQuantifyTools );
			}
			this.Enabled = true;

		}
		#endregion
	}
}
