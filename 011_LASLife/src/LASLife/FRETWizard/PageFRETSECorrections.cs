/*
 * Runs one wizard step where the user picks which correction image sequence to acquire and can
 * switch to a search-for-specimen step. All step, correction-type and permission state lives in
 * server state nodes. The page only mirrors those nodes into its controls and writes user choices
 * back to them. The constructor registers an observer on three nodes, builds the controls, and
 * then syncs radios and buttons from the server. Radio clicks write the correction type, and the
 * Search Specimen button sends a step-activation command. The observer callback and UpdateButtons
 * then add or remove the search tab and re-lay out the modules, whose set depends on the confocal
 * flag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.GUI;
using VelmeTro.ApplicationWizard;

using HWServerConnection;

using SoftwarePatterns;

using LASLife.Modules;

namespace LASLife.FRETWizard
{
	/// <summary>
	/// Step page whose state is read back from the server nodes on every update. Nothing about the
	/// current step or correction type is cached in fields.
	/// </summary>
	public class PageFRETSECorrections : StepPage
	{
		/// <summary>
		/// Created in the constructor under the page name and disposed in Dispose. Its Name also
		/// serves as the help ID written in Panel_HelpClicked.
		/// </summary>
		private IObserver                     m_Observer;
			
		// used tabs, panels and controls
		private RALVONOTabControl lmsTabControl2;
		/// <summary>
		/// Left-panel tab control. The experiments tab is always its first page, and the search
		/// specimen tab is added as the second page or removed by UpdateButtons. OnResize checks it
		/// for null to detect whether InitComponents has run yet.
		/// </summary>
		private RALVONOTabControl m_TabControlExperiments;
		private RALVONOTabPage m_TabPageExperiments;

		/// <summary>
		/// Belongs to no tab control while the search step is inactive, so it is no child control
		/// then. Dispose therefore frees it explicitly.
		/// </summary>
		private RALVONOTabPage m_TabPageSearchSpecimen;
		/// <summary>
		/// Hosts the experiment tree created in CreateExperimentTree.
		/// </summary>
		private RALVONOControlPanelContainer ContainerTreeView;
		/// <summary>
		/// Holds the search modules: the XY scan module on confocal systems, or the setup, channel
		/// and TIRF modules otherwise.
		/// </summary>
		private RALVONOControlPanelContainer m_ContainerSearchSpecimen;
		/// <summary>
		/// Filled only in the non-confocal branch of CreateModules, with the second channel
		/// selection module and the image exposure module.
		/// </summary>
		private RALVONOControlPanelContainer m_ContainerShadingImage;
		private ModuleExperimentTree ModuleExperimentTree;
		private VelmeTro.GUI.RALVONOTabPage tabPage1;
		private RALVONOControlPanelContainer ContainerWorkflow;
		/// <summary>
		/// Workflow panel holding the instruction labels, arrows, sequence frame and search button.
		/// OnResize and ResizeModules keep it horizontally centred in m_PanelMain.
		/// </summary>
		private LMSControlPanel m_ControlPanelWorkflow;
		private VelmeTro.GUI.LMSLabel label1;
		private LASLife.Controls.ArrowControl arrowControl1;
		private VelmeTro.GUI.LMSLabel label2;
		private LASLife.Controls.ArrowControl arrowControl2;
		private LASLife.Controls.ArrowControl arrowControl3;
		private VelmeTro.GUI.LMSLabel label3;
		private VelmeTro.GUI.LMSLabel label4;
		private VelmeTro.GUI.RALVONOFrameLabel lmsFrameLabel1;
		/// <summary>
		/// The three radios carry their correction type in Tag, and CheckRadioButton and
		/// OnImageTypeChanged read it from there.
		/// </summary>
		private LMSRadioButton m_lmsRadioAcceptorOnly;
		private LMSRadioButton m_lmsRadioDonorOnly;
		private LMSRadioButton m_lmsRadioFRET;
		/// <summary>
		/// Enabled follows CanDoStepSearchPos. Checked is set by UpdateButtons to show whether the
		/// search step is active.
		/// </summary>
		private VelmeTro.GUI.RALVONOPushButton m_ButtonSearchSpecimen;

		// used decoration
		private ModuleScanButtons m_ModuleScanButtons = null;
		/// <summary>
		/// Created only when the confocal flag is set; otherwise it stays null.
		/// </summary>
		private ModuleFRETSEXYScan m_ModuleXYScan = null; 

		/// <summary>
		/// These three modules are created only when the confocal flag is clear; otherwise they
		/// stay null.
		/// </summary>
		private ModuleSetupMicSettingsWF                           m_ModuleSetupWF;
		private ModuleChannelSelectionWF                           m_ModuleChannel;
		private ModuleTIRF                                         m_ModuleTIRF;

		/// <summary>
		/// Created only in the non-confocal branch and placed in m_ContainerShadingImage below
		/// m_ModuleChannelSelectionWF.
		/// </summary>
		private ModuleImageExposureWF                              m_ModuleImageWF;
		private ModuleChannelSelectionWF                           m_ModuleChannelSelectionWF;

		/// <summary>
		/// The call order here matters. InitComponents must run before UpdateRadioButtons, because
		/// it creates the radios. CreateModules must run before the closing UpdateButtons, because
		/// UpdateButtons ends in ResizeModules, which positions those modules.
		/// </summary>
		public PageFRETSECorrections()
		{
			m_Observer= SubjectManager.CreateObserver( "PageFRETSECorrections" );

			// OnUpdateObserver is attached before the registrations, so changes on the registered
			// nodes reach it.
			m_Observer.UpdateEvent += new ObserverUpdateHandler ( OnUpdateObserver );

			// OnUpdateObserver tests each of these three nodes separately with HasEntryChanged.
			m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_SE.CurrentFRET_SE_Step );
			m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_SE.CanDoStepSearchPos );
			m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_SE.CurrentCorrectionImageType );
			
			// Initialize form - Control
			//
			InitializeComponent   ();

			// now use wizard TOOLS
			//
			InitComponents ();
			// Checking a radio here raises OnImageTypeChanged, which writes the same type back to
			// the node and calls UpdateButtons.
			UpdateRadioButtons();
			CreateExperimentTree();
			CreateScanButtons();
			CreateModules();
			UpdateButtons();

			// Set after InitComponents, which sets HelpIcon to false, so this assignment is the
			// one that takes effect.
			this.m_ControlPanelWorkflow.HelpIcon = true;
			this.m_ControlPanelWorkflow.HelpClicked += new System.EventHandler( this.Panel_HelpClicked );
		}

		/// <summary>
		/// Writes the observer name, "PageFRETSECorrections", into the GUI help ID node. It then
		/// calls Update on the observer, as OnImageTypeChanged does after writing a node.
		/// </summary>
		private void Panel_HelpClicked( object sender, System.EventArgs e )
		{
			GUISubject.GUISubjectNode.Instance.HelpID.Set( m_Observer.Name );
			m_Observer.Update();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Free other state (managed Objects).
				if( m_Observer != null )
					m_Observer.Dispose();

				// Freed explicitly because, while the search step is inactive, the page is outside
				// every Controls collection, so the base Dispose cannot reach it through its
				// children.
				if( m_TabPageSearchSpecimen != null )
					m_TabPageSearchSpecimen.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Syncs one radio with the server's current correction type. Buttons whose Tag is not a
		/// correction type are left untouched. Checked is written only when it differs, which
		/// avoids raising CheckedChanged, and thus a write back to the server, when nothing
		/// changed.
		/// </summary>
		private void CheckRadioButton( LMSRadioButton Btn )
		{
			if( Btn.Tag is BRABETIX.EFRET_SE_CorrectionType )
			{
				BRABETIX.EFRET_SE_CorrectionType	Correction = ( BRABETIX.EFRET_SE_CorrectionType )Btn.Tag;
				// The node's integer value is cast to the enum. If the server holds efsctUnknown,
				// this is false for all three radios, so all end up unchecked.
				bool bCorrectionEqualNode = Correction == ( BRABETIX.EFRET_SE_CorrectionType )HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_SE.CurrentCorrectionImageType.Get();
				if( bCorrectionEqualNode != Btn.Checked )
				{
					Btn.Checked = bCorrectionEqualNode;
				}
			}
		}

		/// <summary>
		/// Example: if the node holds the donor-only type, the donor radio is checked and the FRET
		/// and acceptor radios are cleared.
		/// </summary>
		private void UpdateRadioButtons()
		{
			CheckRadioButton( m_lmsRadioAcceptorOnly );
			CheckRadioButton( m_lmsRadioDonorOnly );
			CheckRadioButton( m_lmsRadioFRET );
		}
		/// <summary>
		/// Each registered node is handled separately, and several may have changed in one
		/// notification.
		/// </summary>
		private void OnUpdateObserver( object sender, System.EventArgs e )
		{
			if( m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_SE.CurrentFRET_SE_Step ) )
			{
				UpdateButtons();
			}

			// For this node only Enabled is refreshed here. Checked stays as UpdateButtons last
			// set it.
			if( m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_SE.CanDoStepSearchPos ) )
			{
				this.m_ButtonSearchSpecimen.Enabled = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_SE.CanDoStepSearchPos.Get();
			}

			if( m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_SE.CurrentCorrectionImageType ) )
			{
				// UpdateButtons runs first, so the tab and caption layout reflects the new type
				// before the radios are synced.
				UpdateButtons();
				UpdateRadioButtons();
			}
		}

		/// <summary>
		/// Subscribed only to the confocal XY scan module, so its height changes trigger a fresh
		/// layout pass.
		/// </summary>
		private void OnModuleHeightChanged( object sender, System.EventArgs e )
		{
			ResizeModules();
		}

		private void m_ButtonSearchSpecimen_Click		( object sender, System.EventArgs e )
		{
			// The click has already toggled Checked: a released button means the search step was
			// active, so clicking returns to calibration. Otherwise it requests the
			// search-positions step. Checked is cleared here in both cases because UpdateButtons
			// sets it again from the step node once the server reports the new step.
			if( !m_ButtonSearchSpecimen.Checked )
			{
				m_ButtonSearchSpecimen.Checked = false;

				// Both branches build the same command and differ only in the step they request.
				// The block ID is read from the current ATL block at click time.
				HWServerConnection.Command_ATL_FRET_SE_ActivateDefinitionStep cmd = new HWServerConnection.Command_ATL_FRET_SE_ActivateDefinitionStep();
				cmd.BlockID	= HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID.Get();
				cmd.Step	= (int)BRABETIX.EFRET_SEStep.eFRET_SEStepCorrection;
				cmd.Do();
			}
			else
			{

				m_ButtonSearchSpecimen.Checked = false;

				HWServerConnection.Command_ATL_FRET_SE_ActivateDefinitionStep cmd = new HWServerConnection.Command_ATL_FRET_SE_ActivateDefinitionStep();
				cmd.BlockID	= HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID.Get();
				cmd.Step	= (int)BRABETIX.EFRET_SEStep.eFRET_SEStepSearchPos;
				cmd.Do();
			}
		}

		// resizing the window as it should look
		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize (e);

			if ( m_TabControlExperiments != null )
			{
				// resize LeftPanel with the tabs Experiments and Search Specimen
				m_TabControlExperiments.Location = new System.Drawing.Point(0, 0);
				// Width 336 matches the left panel width set in InitializeComponent; only the
				// height follows the panel.
				m_TabControlExperiments.Size = new System.Drawing.Size( 336, m_PanelLeft.Height );

				// resize tab (for no visibility) MainPanel
				lmsTabControl2.Location = new Point(8, 0);
				// Indented by 8 pixels and narrowed by the same amount. Example: with m_PanelMain
				// 427 wide, the tab control sits at x 8 with width 419.
				lmsTabControl2.Size = new Size( m_PanelMain.Width - 8, m_PanelMain.Height );

				// resize new LMSControlPanel containing all controls to
				// workflow page
				m_ControlPanelWorkflow.Location = new Point((m_PanelMain.Width - m_ControlPanelWorkflow.Width)/2, 4);
				m_ControlPanelWorkflow.Size	= new Size( m_ControlPanelWorkflow.Width, ContainerWorkflow.Height - 16);

				ResizeModules();
			}
		}
		/// <summary>
		/// Only sizes the page and the panels it inherits from StepPage, with layout suspended
		/// while doing so. All page-specific controls are built in InitComponents.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Size = new System.Drawing.Size(763, 472);
			// 
			// m_PanelLeft
			// 
			this.m_PanelLeft.Size = new System.Drawing.Size(336, 408);
			// 
			// panel2
			// 
			this.panel2.Size = new System.Drawing.Size(763, 408);
			// 
			// m_PanelBottom
			// 
			this.m_PanelBottom.Location = new System.Drawing.Point(0, 408);
			this.m_PanelBottom.Size = new System.Drawing.Size(763, 64);
			// 
			// m_PanelMain
			// 
			this.m_PanelMain.Size = new System.Drawing.Size(427, 408);
			// 
			// m_Title
			// 
			this.m_Title.Size = new System.Drawing.Size(779, 20);
			// 
			// m_Description
			// 
			this.m_Description.Size = new System.Drawing.Size(779, 28);
			// 
			// PageFRETSECorrections
			// 
			this.Name = "PageFRETSECorrections";
			this.Size = new System.Drawing.Size(779, 546);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Creates and wires every page-specific control. Several positions are derived from
		/// controls placed earlier, such as the arrows, label4 and the search button, so the order
		/// of the blocks below matters.
		/// </summary>
		private void InitComponents()
		{
			this.lmsTabControl2 = new VelmeTro.GUI.RALVONOTabControl();
			this.m_TabControlExperiments = new VelmeTro.GUI.RALVONOTabControl();
			this.m_TabPageExperiments = new VelmeTro.GUI.RALVONOTabPage();
			this.m_TabPageSearchSpecimen = new VelmeTro.GUI.RALVONOTabPage();
			this.ContainerTreeView = new VelmeTro.GUI.RALVONOControlPanelContainer();
			this.m_ContainerSearchSpecimen = new VelmeTro.GUI.RALVONOControlPanelContainer();
			this.m_ContainerShadingImage = new VelmeTro.GUI.RALVONOControlPanelContainer();
			this.tabPage1 = new VelmeTro.GUI.RALVONOTabPage();
			this.ContainerWorkflow = new VelmeTro.GUI.RALVONOControlPanelContainer();
			this.m_ControlPanelWorkflow = new VelmeTro.GUI.LMSControlPanel();
			this.label3 = new VelmeTro.GUI.LMSLabel();
			this.label4 = new VelmeTro.GUI.LMSLabel();
			this.arrowControl2 = new LASLife.Controls.ArrowControl();
			this.arrowControl3 = new LASLife.Controls.ArrowControl();
			this.label2 = new VelmeTro.GUI.LMSLabel();
			this.arrowControl1 = new LASLife.Controls.ArrowControl();
			this.label1 = new VelmeTro.GUI.LMSLabel();
			this.lmsFrameLabel1 = new VelmeTro.GUI.RALVONOFrameLabel();
			this.m_lmsRadioAcceptorOnly = new VelmeTro.GUI.LMSRadioButton();
			this.m_lmsRadioDonorOnly = new VelmeTro.GUI.LMSRadioButton();
			this.m_lmsRadioFRET = new VelmeTro.GUI.LMSRadioButton();
			this.m_ButtonSearchSpecimen = new RALVONOPushButton();
			//
			// m_PanelMain
			//
			this.m_PanelMain.Controls.Add(this.lmsTabControl2);
			//
			// lmsTabControl2
			//
			this.lmsTabControl2.TabPages.Add(this.tabPage1);
			this.lmsTabControl2.AdditionalButton = false;
			this.lmsTabControl2.EnableAdditionalButton = true;
			this.lmsTabControl2.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 8F, System.Drawing.FontStyle.Bold);
			this.lmsTabControl2.ItemSize = new System.Drawing.Size(200, 15);
			this.lmsTabControl2.LMSContextMenu = null;
			this.lmsTabControl2.Location = new System.Drawing.Point(0, 0);
			this.lmsTabControl2.Name = "lmsTabControl2";
			this.lmsTabControl2.SelectedIndex = 0;
			this.lmsTabControl2.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
			this.lmsTabControl2.TabIndex = 0;
			// Anchored on all sides so it follows m_PanelMain. OnResize also sets its bounds
			// explicitly.
			this.lmsTabControl2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
			//
			// m_PanelLeft
			//
			this.m_PanelLeft.Controls.Add(this.m_TabControlExperiments);
			//
			// m_TabControlExperiments
			//
			this.m_TabControlExperiments.TabPages.Add(this.m_TabPageExperiments);
			this.m_TabControlExperiments.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
			this.m_TabControlExperiments.AdditionalButton = false;
			this.m_TabControlExperiments.EnableAdditionalButton = true;
			this.m_TabControlExperiments.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 8F, System.Drawing.FontStyle.Bold);
			this.m_TabControlExperiments.ItemSize = new System.Drawing.Size(200, 15);
			this.m_TabControlExperiments.LMSContextMenu = null;
			this.m_TabControlExperiments.Location = new System.Drawing.Point(4, 4);
			// Initial bounds only; OnResize replaces them with the full left panel.
			this.m_TabControlExperiments.Size = new System.Drawing.Size(328, 402);
			this.m_TabControlExperiments.Name = "m_TabControlExperiments";
			this.m_TabControlExperiments.SelectedIndex = 0;
			this.m_TabControlExperiments.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
			this.m_TabControlExperiments.TabIndex = 0;
			//
			// m_TabPageExperiments
			//
			this.m_TabPageExperiments.Controls.Add(this.ContainerTreeView);
			this.m_TabPageExperiments.Location = new System.Drawing.Point(0, 0);
			this.m_TabPageExperiments.Name = "m_TabPageExperiments";
			this.m_TabPageExperiments.TabIndex = 0;
			// Left empty here. UpdateButtons sets "Experiments" and a taller tab strip whenever a
			// caption is wanted.
			this.m_TabPageExperiments.Text = "";
			//
			// ContainerTreeView
			//
			this.ContainerTreeView.AutomaticCollapsing = false;
			this.ContainerTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ContainerTreeView.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ContainerTreeView.Location = new System.Drawing.Point(0, 0);
			this.ContainerTreeView.Name = "ContainerTreeView";
			this.ContainerTreeView.TabIndex = 0;
			//
			// m_TabPageSearchSpecimen
			//
			this.m_TabPageSearchSpecimen.Controls.Add(this.m_ContainerSearchSpecimen);
			this.m_TabPageSearchSpecimen.Location = new System.Drawing.Point(0, 0);
			this.m_TabPageSearchSpecimen.Name = "m_TabPageSearchSpecimen";
			this.m_TabPageSearchSpecimen.TabIndex = 1;
			// Not added to any tab control here; UpdateButtons adds it when the search step
			// becomes active.
			this.m_TabPageSearchSpecimen.Text = "Acquisition";

			//
			// m_ContainerSearchSpecimen
			//
			this.m_ContainerSearchSpecimen.AutomaticCollapsing = false;
			this.m_ContainerSearchSpecimen.Dock = DockStyle.Fill;
			this.m_ContainerSearchSpecimen.Font = new System.Drawing.Font("UniversCond", 8F);
			this.m_ContainerSearchSpecimen.Location = new System.Drawing.Point(0, 0);
			this.m_ContainerSearchSpecimen.Name = "m_ContainerSearchSpecimen";
			this.m_ContainerSearchSpecimen.TabIndex = 0;

			//
			// m_ContainerShadingImage
			//
			this.m_ContainerShadingImage.AutomaticCollapsing = false;
			this.m_ContainerShadingImage.Dock = DockStyle.Fill;
			this.m_ContainerShadingImage.Font = new System.Drawing.Font("UniversCond", 8F);
			this.m_ContainerShadingImage.Location = new System.Drawing.Point(0, 0);
			this.m_ContainerShadingImage.Name = "m_ContainerShadingImage";
			this.m_ContainerShadingImage.TabIndex = 0;

			//
			// panelbottom
			//
			this.m_PanelBottom.Dock = DockStyle.Bottom;
			// Docked to the bottom; CreateScanButtons later fills it with the scan button module.
			this.m_PanelBottom.Location = new System.Drawing.Point(0, 410);
			this.m_PanelBottom.Name = "m_PanelBottom";
			this.m_PanelBottom.Size = new System.Drawing.Size(784, 64);
			this.m_PanelBottom.TabIndex = 2;

			//
			// tabPage1
			//
			this.tabPage1.Controls.Add(this.ContainerWorkflow);
			this.tabPage1.Location = new System.Drawing.Point(0, 0);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.TabIndex = 0;
			//
			// ContainerWorkflow
			//
			this.ContainerWorkflow.Controls.Add(this.m_ControlPanelWorkflow);
			this.ContainerWorkflow.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ContainerWorkflow.AutomaticCollapsing = false;
			this.ContainerWorkflow.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ContainerWorkflow.Location = new System.Drawing.Point(0, 0);
			this.ContainerWorkflow.Name = "ContainerWorkflow";
			this.ContainerWorkflow.TabIndex = 0;
			//
			// m_ControlPanelWorkflow
			//
			this.m_ControlPanelWorkflow.Controls.Add(this.label3);
			this.m_ControlPanelWorkflow.Controls.Add(this.label4);
			this.m_ControlPanelWorkflow.Controls.Add(this.m_ButtonSearchSpecimen);
			this.m_ControlPanelWorkflow.Controls.Add(this.arrowControl2);
			this.m_ControlPanelWorkflow.Controls.Add(this.arrowControl3);
			this.m_ControlPanelWorkflow.Controls.Add(this.label2);
			this.m_ControlPanelWorkflow.Controls.Add(this.lmsFrameLabel1);
			this.m_ControlPanelWorkflow.Controls.Add(this.arrowControl1);
			this.m_ControlPanelWorkflow.Controls.Add(this.label1);
			this.m_ControlPanelWorkflow.Animation = true;
			this.m_ControlPanelWorkflow.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Bottom;
			this.m_ControlPanelWorkflow.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.m_ControlPanelWorkflow.CaptionLine = true;
			this.m_ControlPanelWorkflow.CornerType = VelmeTro.GUI.RoundedCorner.Circular;
			this.m_ControlPanelWorkflow.ExtendedHeight = 0;
			this.m_ControlPanelWorkflow.Floating = false;
			this.m_ControlPanelWorkflow.FloatingState = false;
			this.m_ControlPanelWorkflow.Font = new System.Drawing.Font("UniversCond", 8F);
			this.m_ControlPanelWorkflow.HelpIcon = false;
			this.m_ControlPanelWorkflow.LMSContextMenu = null;
			this.m_ControlPanelWorkflow.Location = new System.Drawing.Point(8, 4);
			// Uses the container height at creation time. OnResize recomputes the height with the
			// same 16-pixel margin once real sizes are known.
			this.m_ControlPanelWorkflow.Size = new System.Drawing.Size(600, this.ContainerWorkflow.Height-16);
			this.m_ControlPanelWorkflow.MdiParent = null;
			this.m_ControlPanelWorkflow.Name = "m_ControlPanelWorkflow";
			this.m_ControlPanelWorkflow.Owner = null;
			this.m_ControlPanelWorkflow.PanelState = VelmeTro.GUI.ControlPanelState.Restored;
			this.m_ControlPanelWorkflow.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Flat;
			this.m_ControlPanelWorkflow.ShowInTaskbar = false;
			this.m_ControlPanelWorkflow.Steps = 3;
			this.m_ControlPanelWorkflow.TabIndex = 0;
			this.m_ControlPanelWorkflow.Text = "Workflow";
			this.m_ControlPanelWorkflow.TopMost = false;
			//
			// arrowControl3
			//
			this.arrowControl3.Location = new System.Drawing.Point(326, 224);
			this.arrowControl3.Direction = LASLife.Controls.ArrowDirection.Right;
			this.arrowControl3.Name = "arrowControl3";
			this.arrowControl3.Size = new System.Drawing.Size(75, 32);
			this.arrowControl3.TabIndex = 8;
			this.arrowControl3.Text = "arrowControl3";
			//
			// label4
			//
			this.label4.AutoSize = true;
			this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.0F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			// Placed 25 pixels above arrowControl3. With the arrow at (326, 224), the label goes
			// to (326, 199).
			this.label4.Location = new System.Drawing.Point(arrowControl3.Left, arrowControl3.Top-25);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(67, 17);
			this.label4.TabIndex = 6;
			this.label4.Text = "Optional ...";
			//
			// m_ButtonSearchSpecimen
			//
			this.m_ButtonSearchSpecimen.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.m_ButtonSearchSpecimen.FixAlignment = true;
			this.m_ButtonSearchSpecimen.FixButtonSize = ButtonSize.Small;
			this.m_ButtonSearchSpecimen.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9F, System.Drawing.FontStyle.Bold);
			this.m_ButtonSearchSpecimen.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.m_ButtonSearchSpecimen.LMSContextMenu = null;
			// Placed 10 pixels right of arrowControl3: 326 + 75 + 10 = 411. At y 222 and 35 high,
			// it spans 222 to 257, around the arrow's 224 to 256.
			this.m_ButtonSearchSpecimen.Location = new System.Drawing.Point(arrowControl3.Right+10, 222);
			this.m_ButtonSearchSpecimen.Name = "m_ButtonSearchSpecimen";
			this.m_ButtonSearchSpecimen.SecondTextLine = "";
			this.m_ButtonSearchSpecimen.Size = new System.Drawing.Size(160, 35);
			this.m_ButtonSearchSpecimen.TabIndex = 1;
			this.m_ButtonSearchSpecimen.Text = "Search Specimen";
			this.m_ButtonSearchSpecimen.Valid = false;
			this.m_ButtonSearchSpecimen.Click += new System.EventHandler (this.m_ButtonSearchSpecimen_Click);
			//
			// label3
			//
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			// Placed 50 pixels above the workflow panel's bottom and anchored to the bottom, so it
			// keeps that distance when the panel grows.
			this.label3.Location = new System.Drawing.Point(16, m_ControlPanelWorkflow.Bottom-50);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(368, 32);
			this.label3.TabIndex = 9;
			this.label3.Text = "Go to step \"Correction Factors\".";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.label3.Anchor = AnchorStyles.Left | AnchorStyles.Bottom | AnchorStyles.Right;
			//
			// label2
			//
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(16, 368);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(368, 32);
			this.label2.TabIndex = 7;
			this.label2.Text = "Use \"Capture Image\" - Button for acquisition of each sequence.";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.label2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			//
			// arrowControl2
			//
			this.arrowControl2.Location = new System.Drawing.Point(180, label2.Bottom+16);
			this.arrowControl2.Name = "arrowControl2";
			// Fills the gap between label2 and label3 with 16 pixels clear on each side. Its top
			// is 368 + 32 + 16 = 416. If label3.Top were 500, the height would be 500 - 416 - 16 =
			// 68. The top and bottom anchors stretch it with the panel.
			this.arrowControl2.Size = new System.Drawing.Size(40, (label3.Top-(label2.Bottom + 16))-16);
			this.arrowControl2.TabIndex = 8;
			this.arrowControl2.Text = "arrowControl2";
			this.arrowControl2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;

			//
			// arrowControl1
			//
			this.arrowControl1.Location = new System.Drawing.Point(180, 80);
			this.arrowControl1.Name = "arrowControl1";
			this.arrowControl1.Size = new System.Drawing.Size(40, 48);
			this.arrowControl1.TabIndex = 2;
			this.arrowControl1.Text = "arrowControl1";
			//
			// label1
			//
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(16, 40);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(368, 23);
			this.label1.TabIndex = 1;
			this.label1.Text = "Select correction image that should be acquired.";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			//
			// lmsFrameLabel1
			//
			this.lmsFrameLabel1.Controls.Add(this.m_lmsRadioAcceptorOnly);
			this.lmsFrameLabel1.Controls.Add(this.m_lmsRadioDonorOnly);
			this.lmsFrameLabel1.Controls.Add(this.m_lmsRadioFRET);
			this.lmsFrameLabel1.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsFrameLabel1.LMSContextMenu = null;
			this.lmsFrameLabel1.Location = new System.Drawing.Point(84, 144);
			this.lmsFrameLabel1.Name = "lmsFrameLabel1";
			this.lmsFrameLabel1.Size = new System.Drawing.Size(232, 192);
			this.lmsFrameLabel1.TabIndex = 10;
			this.lmsFrameLabel1.Text = "Sequence";
			//
			// m_lmsRadioAcceptorOnly
			//
			this.m_lmsRadioAcceptorOnly.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.m_lmsRadioAcceptorOnly.Font = new System.Drawing.Font("UniversCond", 8F);
			this.m_lmsRadioAcceptorOnly.ForeColor = System.Drawing.Color.Black;
			this.m_lmsRadioAcceptorOnly.LMSContextMenu = null;
			this.m_lmsRadioAcceptorOnly.Location = new System.Drawing.Point(58, 112);
			this.m_lmsRadioAcceptorOnly.Name = "m_lmsRadioAcceptorOnly";
			this.m_lmsRadioAcceptorOnly.Size = new System.Drawing.Size(116, 23);
			this.m_lmsRadioAcceptorOnly.TabIndex = 10;
			this.m_lmsRadioAcceptorOnly.Text = "Acceptor only";
			// Each radio raises OnImageTypeChanged, which reads the Tag set next to decide which
			// correction type to write.
			this.m_lmsRadioAcceptorOnly.CheckedChanged += new System.EventHandler(this.OnImageTypeChanged);
			this.m_lmsRadioAcceptorOnly.Tag = BRABETIX.EFRET_SE_CorrectionType.eFRET_SE_CorrectionType_AcceptorOnly;
			//
			// m_lmsRadioDonorOnly
			//
			this.m_lmsRadioDonorOnly.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.m_lmsRadioDonorOnly.Font = new System.Drawing.Font("UniversCond", 8F);
			this.m_lmsRadioDonorOnly.ForeColor = System.Drawing.Color.Black;
			this.m_lmsRadioDonorOnly.LMSContextMenu = null;
			this.m_lmsRadioDonorOnly.Location = new System.Drawing.Point(58, 72);
			this.m_lmsRadioDonorOnly.Name = "m_lmsRadioDonorOnly";
			this.m_lmsRadioDonorOnly.Size = new System.Drawing.Size(116, 23);
			this.m_lmsRadioDonorOnly.TabIndex = 9;
			this.m_lmsRadioDonorOnly.Text = "Donor only";
			this.m_lmsRadioDonorOnly.CheckedChanged += new System.EventHandler(this.OnImageTypeChanged);
			this.m_lmsRadioDonorOnly.Tag = BRABETIX.EFRET_SE_CorrectionType.eFRET_SE_CorrectionType_DonorOnly;
			//
			// m_lmsRadioFRET
			//
			this.m_lmsRadioFRET.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.m_lmsRadioFRET.Font = new System.Drawing.Font("UniversCond", 8F);
			this.m_lmsRadioFRET.ForeColor = System.Drawing.Color.Black;
			this.m_lmsRadioFRET.LMSContextMenu = null;
			// Stacked top to bottom as FRET (y 32), donor only (y 72) and acceptor only (y 112).
			this.m_lmsRadioFRET.Location = new System.Drawing.Point(58, 32);
			this.m_lmsRadioFRET.Name = "m_lmsRadioFRET";
			this.m_lmsRadioFRET.Size = new System.Drawing.Size(116, 23);
			this.m_lmsRadioFRET.TabIndex = 8;
			this.m_lmsRadioFRET.Text = "FRET";
			this.m_lmsRadioFRET.CheckedChanged += new System.EventHandler(this.OnImageTypeChanged);
			this.m_lmsRadioFRET.Tag = BRABETIX.EFRET_SE_CorrectionType.eFRET_SE_CorrectionType_FRET;

			uint TwoDataObjectSetsInArray = HWServerConnection.ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType.Get();
		}

		/// <summary>
		/// Fills ContainerTreeView with the experiment tree, leaving 8 pixels of margin on each
		/// side. Anchoring on all sides keeps those margins on resize.
		/// </summary>
		protected void CreateExperimentTree()
		{
			// Add main class - ModuleExperimentTree
			//
			this.ModuleExperimentTree = new ModuleExperimentTree();
			this.ContainerTreeView.Controls.Add (this.ModuleExperimentTree);
			this.ModuleExperimentTree.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.ModuleExperimentTree.Location = new System.Drawing.Point(8, 4);
			this.ModuleExperimentTree.Size     = new System.Drawing.Size(ContainerTreeView.Width-16, ContainerTreeView.Height-16);
		}

		/// <summary>
		/// The module fills m_PanelBottom and takes the page's back colour.
		/// </summary>
		protected void CreateScanButtons()
		{
			// the scan buttons are placed on a non visible tab
			//
			m_ModuleScanButtons = new ModuleScanButtons(false);

			m_ModuleScanButtons.Dock       = System.Windows.Forms.DockStyle.Fill;
			m_ModuleScanButtons.BackColor  = this.BackColor;
			m_ModuleScanButtons.Visible    = true;

			this.m_PanelBottom.Controls.Add(m_ModuleScanButtons);
		}

		/// <summary>
		/// Reads the confocal flag once and builds one of two module sets. ResizeModules reads the
		/// flag again and touches only the modules of its branch. Both reads must agree for the
		/// fields it uses to be non-null.
		/// </summary>
		protected void CreateModules()
		{
			bool IsConfocal = GUISubject.SubjectNodes.FRETSESubjectNode.Instance.IsConfocal.Get();

			if ( IsConfocal )
			{
				this.m_ModuleXYScan = new ModuleFRETSEXYScan();

				this.m_ModuleXYScan.Location = new System.Drawing.Point(8, 8);
				this.m_ModuleXYScan.Steps			= 10;
				this.m_ModuleXYScan.PanelStyle    = VelmeTro.GUI.ControlPanelStyle.Flat;
				this.m_ModuleXYScan.Floating      = false;
				// Lets the XY scan module request a new layout whenever its height changes.
				this.m_ModuleXYScan.HeightChanged +=new EventHandler(OnModuleHeightChanged);

				this.m_ContainerSearchSpecimen.Controls.Add (this.m_ModuleXYScan);
			}
			else
			{
				this.m_ModuleSetupWF = new ModuleSetupMicSettingsWF();
				this.m_ModuleSetupWF.Location = new System.Drawing.Point(8, 8);
				this.m_ModuleSetupWF.PanelStyle    = VelmeTro.GUI.ControlPanelStyle.Flat;
				this.m_ModuleSetupWF.Floating      = false;

				this.m_ModuleChannel = new ModuleChannelSelectionWF();
				// Stacked 8 pixels below the setup module. If the setup module were 100 high at y
				// 8, this one would start at y 116.
				this.m_ModuleChannel.Location = new System.Drawing.Point(8, m_ModuleSetupWF.Bottom + 8);
				this.m_ModuleChannel.PanelStyle    = VelmeTro.GUI.ControlPanelStyle.Flat;
				this.m_ModuleChannel.Floating      = false;

				this.m_ModuleChannelSelectionWF = new ModuleChannelSelectionWF();
				this.m_ModuleChannelSelectionWF.Location = new System.Drawing.Point(8, 8);
				this.m_ModuleChannelSelectionWF.PanelStyle    = VelmeTro.GUI.ControlPanelStyle.Flat;
				this.m_ModuleChannelSelectionWF.Floating      = false;

				this.m_ModuleImageWF = new ModuleImageExposureWF();
				// Stacked 8 pixels below the second channel selection module in the shading
				// container.
				this.m_ModuleImageWF.Location = new System.Drawing.Point(8, m_ModuleChannelSelectionWF.Bottom + 8);
				this.m_ModuleImageWF.PanelStyle    = VelmeTro.GUI.ControlPanelStyle.Flat;
				this.m_ModuleImageWF.Floating      = false;

				this.m_ModuleTIRF = new ModuleTIRF();
				// Placed 8 pixels below the channel module. ResizeModules repeats this and hides
				// the module when the camera reports no TIRF support.
				this.m_ModuleTIRF.Location = new System.Drawing.Point(8, m_ModuleChannel.Bottom + 8);
				this.m_ModuleTIRF.PanelStyle    = VelmeTro.GUI.ControlPanelStyle.Flat;
				this.m_ModuleTIRF.Floating      = false;
				this.m_ModuleTIRF.Steps = 10;
				this.m_ModuleTIRF.ShowAutoAlignment=false;
				this.m_ModuleTIRF.ShowAzimuthControls=false;
				this.m_ModuleTIRF.ShowPenetrationModes=false;

				this.m_ContainerSearchSpecimen.Controls.Add (this.m_ModuleSetupWF);
				this.m_ContainerSearchSpecimen.Controls.Add (this.m_ModuleChannel);
				this.m_ContainerSearchSpecimen.Controls.Add (this.m_ModuleTIRF);

				this.m_ContainerShadingImage.Controls.Add (this.m_ModuleChannelSelectionWF);
				this.m_ContainerShadingImage.Controls.Add (this.m_ModuleImageWF);
			}
		}

		/// <summary>
		/// Recentres the workflow panel, then lays out the search modules. The modules are laid out
		/// only while the search tab is present, each 8 pixels in from the left and 16 narrower
		/// than the container. Any exception is caught and traced, so a layout failure never
		/// escapes a resize, height-change or update handler.
		/// </summary>
		protected void ResizeModules()
		{
			try
			{
				m_ControlPanelWorkflow.Location = new System.Drawing.Point((m_PanelMain.Width - m_ControlPanelWorkflow.Width)/2, 4);

				bool HasSpecTab = m_TabControlExperiments.TabPages.Contains( m_TabPageSearchSpecimen );
				bool IsConfocal = GUISubject.SubjectNodes.FRETSESubjectNode.Instance.IsConfocal.Get();

				if ( IsConfocal )
				{
					if ( HasSpecTab )
					{
						this.m_ModuleXYScan.Location = new System.Drawing.Point(8, 8);
						this.m_ModuleXYScan.Width = this.m_ContainerSearchSpecimen.Width-16;
					}
				}
				else
				{
					if ( HasSpecTab )
					{
						this.m_ModuleSetupWF.Location = new System.Drawing.Point(8, 8);
						this.m_ModuleSetupWF.Width = this.m_ContainerSearchSpecimen.Width-16;

						this.m_ModuleChannel.Location = new System.Drawing.Point(8, m_ModuleSetupWF.Bottom + 8);
						this.m_ModuleChannel.Width = this.m_ContainerSearchSpecimen.Width-16;

						// TIRF is moved only when supported, but Visible is set in both cases, so
						// unsupported hardware hides the module.
						bool CanDoTIRF = HWServerConnection.ServerStateNode_Root.Instance.Camera.CanDoTIRF.Get();
						if ( CanDoTIRF )
						{
							this.m_ModuleTIRF.Location = new System.Drawing.Point(8, m_ModuleChannel.Bottom + 8);
							this.m_ModuleTIRF.Width = this.m_ContainerSearchSpecimen.Width-16;
						}
						m_ModuleTIRF.Visible = CanDoTIRF;
					}
				}
			}
			catch( Exception ex )
			{
				DebugTracer Tracer = new DebugTracer();

				Tracer.Write( ex );
				Tracer.Trace();
			}
		}

		#region Events: OnImageTypeChanged
		/// <summary>
		/// Handles a radio selection. The radio losing its check also raises CheckedChanged and is
		/// ignored, so only the newly selected type is written. The write is followed by an
		/// observer Update and UpdateButtons.
		/// </summary>
		private void OnImageTypeChanged(object sender, System.EventArgs e)
		{
			LMSRadioButton Radio = sender as LMSRadioButton;

			if ( Radio == null )
			{
				return;
			}

			if (	Radio.Checked == false )
			{
				return;
			}

			// A direct cast, which relies on every radio wired to this handler carrying a
			// correction type in its Tag.
			BRABETIX.EFRET_SE_CorrectionType	eCorrection = ( BRABETIX.EFRET_SE_CorrectionType )Radio.Tag;

			HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_SE.CurrentCorrectionImageType.Set( ( int )eCorrection );

			// now update observer and buttons
			this.m_Observer.Update();
			UpdateButtons();
		}
		#endregion

		/// <summary>
		/// Derives the button, tab and caption state from three server nodes. Step search with
		/// permission: the button is checked, the search tab is added and selected, the frame is
		/// disabled, and the caption is shown. Other step with type efsctUnknown: the search tab is
		/// removed and the caption is shown. Other step with a known type: the caption is hidden
		/// and the tab strip is 15 high.
		/// </summary>
		protected void UpdateButtons()
		{
			bool CanDoStepSearchPos = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_SE.CanDoStepSearchPos.Get();
			BRABETIX.EFRET_SEStep CurrentStep = ( BRABETIX.EFRET_SEStep )HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_SE.CurrentFRET_SE_Step.Get();
			BRABETIX.EFRET_SE_CorrectionType Correction = ( BRABETIX.EFRET_SE_CorrectionType ) HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_SE.CurrentCorrectionImageType.Get();

			m_ButtonSearchSpecimen.Enabled = CanDoStepSearchPos;

			bool CheckSearch = CurrentStep == BRABETIX.EFRET_SEStep.eFRET_SEStepSearchPos;
			bool CheckRadios = Correction == BRABETIX.EFRET_SE_CorrectionType.efsctUnknown;
			// The radios count as unselected only outside the search step.
			CheckRadios &= !CheckSearch;
			// The search button shows as pressed only when the step is the search for positions
			// and the server also allows the search step.
			CheckSearch &= CanDoStepSearchPos;

			m_ButtonSearchSpecimen.Checked = CheckSearch;

			bool HasSpecTab = this.m_TabControlExperiments.TabPages.Contains( m_TabPageSearchSpecimen );

			if ( !CheckSearch )
			{
				if ( HasSpecTab )
				{
					// Selects the experiments tab before removing the search tab, so the selection
					// does not stay on the page being removed.
					this.m_TabControlExperiments.SelectedIndex = 0;
					this.m_TabControlExperiments.TabPages.Remove(this.m_TabPageSearchSpecimen);
					this.lmsFrameLabel1.Enabled = true;
				}
			}

			if ( CheckSearch && !HasSpecTab )
			{
				this.m_TabControlExperiments.TabPages.Add(this.m_TabPageSearchSpecimen);
				// Index 1 is the search tab, because the experiments tab is always first.
				this.m_TabControlExperiments.SelectedIndex = 1;
				this.lmsFrameLabel1.Enabled = false;
			}

			bool ShowCaption = CheckRadios || CheckSearch;
			if ( ShowCaption )
			{
				// The strip is 31 high with a caption and 15 without, which changes the space left
				// for the tab contents.
				m_TabControlExperiments.ItemSize				= new Size(200, 31);
				this.m_TabPageExperiments.Text					= "Experiments";
			}
			else
			{
				this.m_TabPageExperiments.Text					= "";
				m_TabControlExperiments.ItemSize				= new Size(200, 15);
			}


			// Runs last because the search tab may just have been added or removed, which decides
			// whether ResizeModules lays out the modules.
			ResizeModules();
		}

		#region IPage Member
		/// <summary>
		/// Each time the step is shown, resets the scan buttons' CurrentDCObjectID to 0 and
		/// DoNotLookForExperiment to false before the page is used again.
		/// </summary>
		public override void OnShowStep()
		{
			base.OnShowStep ();

			m_ModuleScanButtons.CurrentDCObjectID = 0;
			m_ModuleScanButtons.DoNotLookForExperiment = false;
		}
		#endregion
	}
}
