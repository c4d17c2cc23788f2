/*
 * Builds the acquisition tab page as a vertical stack of collapsible module panels, which are
 * created once and then shown, hidden and restacked as observed state changes. The constructor
 * creates every module, registers an observer on GUI subject nodes and hardware server state
 * nodes, and sends each change to UpdateModules with drawing suspended. UpdateModules builds an
 * ordered list of panels to show. The list comes from the ATL mode, the FLIM, bleach and zoom
 * flags and the AquisitionMode entries, minus any names in NotAvailableModules; every other child
 * is hidden and the shown ones are stacked top to bottom with 8-pixel gaps. Resizes and panel
 * height changes go through ResizeModules, which sets widths and a provisional chain of positions
 * and then ends in UpdateModules.
 */
using System;
using System.Collections;

using System.Drawing;
using System.Windows.Forms;

using LASLife.Modules;

using GUISubject;

using SoftwarePatterns;
using VelmeTro.GUI;
using LASLife.GUI;

using BRABETIX;
using RALVONOTools;

namespace LASLife.TabPages
{
	/// <summary>
	/// Container whose child controls are the module panels. UpdateModules compares each child's
	/// Name with the ModuleID strings of AquisitionMode entries, and IsScanModeAvailable compares
	/// it with NotAvailableModules, so a module is shown or removed by name only.
	/// </summary>
	public class TabPageAcquisition :	RALVONOControlPanelContainer
	{		
		#region Private Members

		/// <summary>
		/// Raises OnUpdateObserver whenever one of the nodes registered in the constructor changes;
		/// Dispose releases it.
		/// </summary>
		private IObserver m_Observer;
		/// <summary>
		/// Remembers the constructor argument so that Dispose unregisters from GUIManager only when
		/// the constructor registered.
		/// </summary>
		private bool   m_bGUIRegister;

		/// <summary>
		/// Always put first in the list of panels UpdateModules shows, unless NotAvailableModules
		/// names it.
		/// </summary>
		private ModuleScanMode     m_ModuleScanMode;
		private ModuleSequentialScan m_ModuleSequentialScan;
		private ModuleTScan        m_ModuleTScan;
		private ModuleXYScan       m_ModuleXYScan;
		private ModuleZScan        m_ModuleZScan;
        private ModuleLambdaScan m_ModuleLambdaScan;
        private ModuleLambdaScanLarge m_ModuleLambdaScanLarge;
        private ModuleLambdaLambdaScan m_ModuleLambdaLambdaScan;
        private ModuleStageMarkandFind m_ModulStageMarkFind;
        private ModuleStageTileScan m_ModuleStageTileScan;
        /// <summary>
        /// Shown by UpdateModules in the two FRAP ATL modes, and retitled there.
        /// </summary>
        private ModuleLoadSaveWizard m_ModuleLoadSave;
        private ModuleBleach m_ModuleBleach;
        /// <summary>
        /// Also shown or hidden by CheckModuleAutoFocusVisibility from the two series-scan
        /// autofocus flags.
        /// </summary>
        private ModuleAutoFocus m_ModuleAutoFocus;
        private ModuleObjectiveZoom m_ModuleObjectiveZoom;
        private ModuleFLIMTimeSeries  m_ModuleFlimTimeSeries;
        private ModuleWLLNotchLineSelection m_ModuleWLLNotchLineSelection;
        #endregion // Private members
       
		/// <summary>
		/// CreateModules runs before the observer is created and registered, so every module field
		/// is set before an observer update can reach UpdateModules.
		/// </summary>
		public TabPageAcquisition(bool bRegister ) : base()
		{
			m_bGUIRegister = bRegister;

			Name = "TabPageAcquisition";

			Dock = DockStyle.Fill;

			if (bRegister == true)
			{
				GUIManager.Instance().RegisterGUIElement(this);
			}

			// AutomaticCollapsing
			this.AutomaticCollapsing = true;

			// Create the modules of the wizard
			CreateModules();

			m_Observer = SubjectManager.CreateObserver("TabPageAcquisition");

			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

			// A change in any of these nodes raises UpdateEvent. CanDoMicroFLIMWLL and
			// CanDoMicMotorZoom are read in UpdateModules but not registered, so a change in them
			// takes effect only on the next update, resize or visibility change.
			m_Observer.Register(GUISubjectNode.Instance.AquisitionMode);
			m_Observer.Register(GUISubjectNode.Instance.NotAvailableModules);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ROIScan.EnableBleachScan);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ROIScan.CanDoBleach);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.CanDoSeriesScanAutofocus);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.IsSeriesScanAutofocusActive);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FLIM.CanDoFLIM);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FLIM.CurrentFLIMStep);
		}

		/// <summary>
		/// CreateModules sized the panels from Width as it was in the constructor; once the handle
		/// exists, ResizeModules reapplies Width - 16 and restacks.
		/// </summary>
		protected override void OnCreateControl()
		{
			base.OnCreateControl ();
			ResizeModules ();
		}

		// Clean up any resources being used.
		protected override void Dispose( bool disposing )
		{
			if (m_Observer!=null)							// Avoid an ObjectDisposedException from the already closed observer handle
			{
				// The observer is disposed only while this control is not yet disposed, and the
				// field is cleared so that a second Dispose call skips it.
				if (IsDisposed == false)
				{
					m_Observer.Dispose();
					m_Observer=null;
				}
			}

			// Mirrors the registration in the constructor: the page is unregistered only on
			// explicit disposal and only if it was registered.
			if (disposing == true && m_bGUIRegister == true)
			{
				GUIManager.Instance().UnRegisterGUIElement(this);
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Update method for the observer object
		/// </summary>
		private void OnUpdateObserver(object sender, EventArgs e)
		{
			// UpdateModules changes many Location and Visible values; with drawing suspended they
			// repaint once. UpdateModules catches its own exceptions, so ResumeDrawing is still
			// reached.
			ControlHelper.SuspendDrawing(this);

			UpdateModules();

			ControlHelper.ResumeDrawing (this);
		}

		/// <summary>
		/// Only modules that subscribe to HeightChanged in CreateModules call this (ScanMode,
		/// XYScan, ZScan, TScan, LoadSave, Bleach, AutoFocus and WLLNotchLineSelection); height
		/// changes in the other modules do not restack the page here.
		/// </summary>
		private void OnModuleHeightChanged(object sender, EventArgs e)
		{
			// Prevent this control from resizing its Height 
				//->(Collide Auto Collapsing and Module Expansion)
			AutomaticCollapsing = false;

			ResizeModules ();

			// Enable our internal Auto-Collapsing
			AutomaticCollapsing = true;

			// Automatically expanding the panel again (and accepting the 
				//eventually changed height)
			if (sender is LMSControlPanel)
			{
				LMSControlPanel panel = (LMSControlPanel)sender;
				panel.Expand();// Will force a call of UpdateAutoCollapsing()
				// but may not reupdate the height because our resize
				//operations seem to be finished...
				
				// So call UpdateAutoCollapsing()
				UpdateAutoCollapsing(panel);
			}
		}


		/// <summary>
		/// Layout is redone only while the page is not on a form, or when its form is maximized.
		/// Other resizes of a hosted page leave positions as they are here.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			
			Form form = FindForm();

			if (form == null)
			{
				ResizeModules();
			}

			if (form!=null && form.WindowState==FormWindowState.Maximized)
			{
				ResizeModules();
			}
		}

		/// <summary>
		/// UpdateModules rebuilds the stack only when the base class's CheckLocations returns
		/// false.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged (e);

			if (CheckLocations()==false)
			{
				UpdateModules();
			}
		}


        /// <summary>
        /// The module is visible only when both flags are true. Each Get result is unboxed straight
        /// to bool, so a null or non-bool value throws here.
        /// </summary>
        private void CheckModuleAutoFocusVisibility()
        {
            bool bVisible = false;

            bVisible = (bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.CanDoSeriesScanAutofocus.Get();
            bVisible &= (bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.AutoFocusInfo.IsSeriesScanAutofocusActive.Get();

            m_ModuleAutoFocus.Visible = bVisible;
        }

		#region Create Function
		/// <summary>
		/// Each panel is placed 8 pixels below the Bottom of the one before it, with x = 8 and
		/// width Width - 16. For example, ScanMode at y = 8 with height 70 ends at 78, so XYScan
		/// starts at 86. Hidden panels still take up space in this chain, so these positions hold
		/// only until UpdateModules restacks the shown panels.
		/// </summary>
		protected void CreateModules()
		{
			m_ModuleScanMode = new ModuleScanMode();
			m_ModuleScanMode.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_ModuleScanMode.Location = new Point(8, 8);
			m_ModuleScanMode.Size = new Size(Width - 16, 70);
			m_ModuleScanMode.PanelStyle = ControlPanelStyle.RALVONOPanelStyleModule;
			// Only ScanMode is set collapsed here; the other modules keep the panel state they are
			// constructed with.
			m_ModuleScanMode.PanelState = ControlPanelState.Collapsed;
			m_ModuleScanMode.Floating = false;
			m_ModuleScanMode.Visible = true;
			m_ModuleScanMode.HeightChanged += new EventHandler(OnModuleHeightChanged);

			m_ModuleXYScan = new ModuleXYScan ();
			m_ModuleXYScan.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_ModuleXYScan.Location       = new Point (8, m_ModuleScanMode.Bottom + 8);
			m_ModuleXYScan.Size           = new Size (Width - 16, 380);
			m_ModuleXYScan.Steps          = 10;
			m_ModuleXYScan.PanelStyle     = ControlPanelStyle.RALVONOPanelStyleModule;
			m_ModuleXYScan.Floating       = false;
			m_ModuleXYScan.Visible        = true;
			m_ModuleXYScan.HeightChanged += new EventHandler(OnModuleHeightChanged);


			m_ModuleZScan = new ModuleZScan ();
			m_ModuleZScan.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_ModuleZScan.Location        = new Point (8, m_ModuleXYScan.Bottom  + 8);
			m_ModuleZScan.Size            = new Size (Width - 16, 360);
			m_ModuleZScan.Steps           = 20;
			m_ModuleZScan.PanelStyle      = ControlPanelStyle.RALVONOPanelStyleModule;
			m_ModuleZScan.Floating        = false;
			m_ModuleZScan.Visible         = false;
			m_ModuleZScan.HeightChanged  += new EventHandler(OnModuleHeightChanged);


			m_ModuleTScan = new ModuleTScan ();
			m_ModuleTScan.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_ModuleTScan.Location        = new Point (8, m_ModuleZScan.Bottom + 8);
			m_ModuleTScan.Size            = new Size (Width - 16, 200);
			m_ModuleTScan.Steps           = 5;
			m_ModuleTScan.PanelStyle      = ControlPanelStyle.RALVONOPanelStyleModule;
			m_ModuleTScan.Floating        = false;
			m_ModuleTScan.Visible         = false;
			m_ModuleTScan.HeightChanged  += new EventHandler(OnModuleHeightChanged);

            m_ModuleLambdaScan = new ModuleLambdaScan();
            m_ModuleLambdaScan.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_ModuleLambdaScan.Location = new Point(8, m_ModuleTScan.Bottom + 8);
            m_ModuleLambdaScan.Size = new Size(Width - 16, 180);
            m_ModuleLambdaScan.Steps = 15;
            m_ModuleLambdaScan.PanelStyle = ControlPanelStyle.RALVONOPanelStyleModule;
            m_ModuleLambdaScan.Floating = false;
            m_ModuleLambdaScan.Visible = false;

            m_ModuleLambdaScanLarge = new ModuleLambdaScanLarge();
            m_ModuleLambdaScanLarge.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_ModuleLambdaScanLarge.Location = new Point(8, m_ModuleLambdaScan.Bottom + 8);
            m_ModuleLambdaScanLarge.Size = new Size(Width - 16, 180);
            m_ModuleLambdaScanLarge.Steps = 15;
            m_ModuleLambdaScanLarge.PanelStyle = ControlPanelStyle.RALVONOPanelStyleModule;
            m_ModuleLambdaScanLarge.Floating = false;
            m_ModuleLambdaScanLarge.Visible = false;

            m_ModuleLambdaLambdaScan = new ModuleLambdaLambdaScan();
            m_ModuleLambdaLambdaScan.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_ModuleLambdaLambdaScan.Location = new Point(8, m_ModuleLambdaScanLarge.Bottom + 8);
            m_ModuleLambdaLambdaScan.Size = new Size(Width - 16, 180);
            m_ModuleLambdaLambdaScan.Steps = 15;
            m_ModuleLambdaLambdaScan.PanelStyle = ControlPanelStyle.RALVONOPanelStyleModule;
            m_ModuleLambdaLambdaScan.Floating = false;
            m_ModuleLambdaLambdaScan.Visible = false;


            m_ModuleSequentialScan = new ModuleSequentialScan();
            m_ModuleSequentialScan.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_ModuleSequentialScan.Location = new Point(8, m_ModuleLambdaLambdaScan.Bottom + 8);
            m_ModuleSequentialScan.Size = new Size(Width - 16, 160);
            m_ModuleSequentialScan.Steps = 5;
            m_ModuleSequentialScan.PanelStyle = ControlPanelStyle.RALVONOPanelStyleModule;
            m_ModuleSequentialScan.Floating = false;
            m_ModuleSequentialScan.Visible = false;
            m_ModuleSequentialScan.ExtendedHeight = 160;


            m_ModulStageMarkFind = new ModuleStageMarkandFind();
            m_ModulStageMarkFind.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_ModulStageMarkFind.Location = new Point(8, m_ModuleSequentialScan.Bottom + 8);
            m_ModulStageMarkFind.Width = Width - 16;
            m_ModulStageMarkFind.Steps = 5;
            m_ModulStageMarkFind.PanelStyle = ControlPanelStyle.RALVONOPanelStyleModule;
            m_ModulStageMarkFind.Floating = false;
            m_ModulStageMarkFind.Visible = false;

            m_ModuleStageTileScan = new ModuleStageTileScan();
            m_ModuleStageTileScan.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_ModuleStageTileScan.Location = new Point(8, m_ModulStageMarkFind.Bottom + 8);
            // The tile scan takes its size from GetDefaultMinSize rather than Width - 16;
            // ResizeModules later sets its width like the others.
            m_ModuleStageTileScan.Size = m_ModuleStageTileScan.GetDefaultMinSize();
            m_ModuleStageTileScan.Steps = 5;
            m_ModuleStageTileScan.PanelStyle = ControlPanelStyle.RALVONOPanelStyleModule;
            m_ModuleStageTileScan.Floating = false;
            m_ModuleStageTileScan.Visible = false;

            m_ModuleLoadSave = new ModuleLoadSaveWizard();
            m_ModuleLoadSave.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_ModuleLoadSave.Location = new Point(8, m_ModuleStageTileScan.Bottom + 8);
            m_ModuleLoadSave.Steps = 5;
            m_ModuleLoadSave.Size = new Size(Width - 16, 160);
            m_ModuleLoadSave.PanelStyle = ControlPanelStyle.RALVONOPanelStyleModule;
            m_ModuleLoadSave.Floating = false;
            m_ModuleLoadSave.Visible = false;
            m_ModuleLoadSave.HeightChanged += new EventHandler(OnModuleHeightChanged);

            // No size is set for the bleach module, so its own default height goes into the chain.
            m_ModuleBleach = new ModuleBleach();
            m_ModuleBleach.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_ModuleBleach.Location = new Point(8, m_ModuleLoadSave.Bottom + 8);
            m_ModuleBleach.PanelStyle = ControlPanelStyle.RALVONOPanelStyleModule;
            m_ModuleBleach.Floating = false;
            m_ModuleBleach.Visible = false;
            m_ModuleBleach.HeightChanged += new EventHandler(OnModuleHeightChanged);

            m_ModuleAutoFocus = new ModuleAutoFocus();
            m_ModuleAutoFocus.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_ModuleAutoFocus.Location = new Point(8, m_ModuleBleach.Bottom + 8);
            m_ModuleAutoFocus.PanelStyle = ControlPanelStyle.RALVONOPanelStyleModule;
            m_ModuleAutoFocus.Width = Width - 16;
            m_ModuleAutoFocus.Floating = false;
            m_ModuleAutoFocus.Visible = false;
            m_ModuleAutoFocus.HeightChanged += new EventHandler(OnModuleHeightChanged);

            m_ModuleObjectiveZoom = new ModuleObjectiveZoom();
            m_ModuleObjectiveZoom.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_ModuleObjectiveZoom.Location = new Point(8, m_ModuleAutoFocus.Bottom + 8);
            m_ModuleObjectiveZoom.Size = new Size(Width - 16, 180);
            m_ModuleObjectiveZoom.Steps = 15;
            m_ModuleObjectiveZoom.PanelStyle = ControlPanelStyle.RALVONOPanelStyleModule;
            m_ModuleObjectiveZoom.Floating = false;
            m_ModuleObjectiveZoom.Visible = false;

            m_ModuleFlimTimeSeries = new ModuleFLIMTimeSeries();
            m_ModuleFlimTimeSeries.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_ModuleFlimTimeSeries.Location = new Point(8, m_ModuleObjectiveZoom.Bottom + 8);
            m_ModuleFlimTimeSeries.Width = Width - 16;
            m_ModuleFlimTimeSeries.Steps = 15;
            m_ModuleFlimTimeSeries.PanelStyle = ControlPanelStyle.RALVONOPanelStyleModule;
            m_ModuleFlimTimeSeries.Floating = false;
            m_ModuleFlimTimeSeries.Visible = false;

            m_ModuleWLLNotchLineSelection = new ModuleWLLNotchLineSelection();
            m_ModuleWLLNotchLineSelection.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_ModuleWLLNotchLineSelection.Location = new Point(8, m_ModuleLambdaScanLarge.Bottom + 8);
            m_ModuleWLLNotchLineSelection.Size = new Size(Width - 16, 77);
            m_ModuleWLLNotchLineSelection.Steps = 15;
            m_ModuleWLLNotchLineSelection.PanelStyle = ControlPanelStyle.RALVONOPanelStyleModule;
            m_ModuleWLLNotchLineSelection.Floating = false;
            m_ModuleWLLNotchLineSelection.Visible = false;
            m_ModuleWLLNotchLineSelection.HeightChanged += new EventHandler(OnModuleHeightChanged);

			// Add all controls in the correct order
			Controls.Add(m_ModuleScanMode);
			// UpdateModules walks Controls in collection order when it matches AquisitionMode
			// entries, so this sequence decides the vertical order of modules turned on through
			// that list.
			Controls.Add(m_ModuleXYScan);
			Controls.Add(m_ModuleZScan);
			Controls.Add(m_ModuleTScan);
            Controls.Add(m_ModuleLambdaScan);
            Controls.Add(m_ModuleLambdaScanLarge);
            Controls.Add(m_ModuleLambdaLambdaScan);
            Controls.Add(m_ModuleSequentialScan);
            Controls.Add(m_ModulStageMarkFind);
            Controls.Add(m_ModuleStageTileScan);
            Controls.Add(m_ModuleLoadSave);
            Controls.Add(m_ModuleBleach);
            Controls.Add(m_ModuleAutoFocus);
            Controls.Add(m_ModuleObjectiveZoom);
            Controls.Add(m_ModuleFlimTimeSeries);
            Controls.Add(m_ModuleWLLNotchLineSelection);
		}

		/// <summary>
		/// Widths are set for every module, hidden ones included, so that a module already has the
		/// right width when UpdateModules later shows it. The positions set here chain through
		/// hidden modules too, and the closing UpdateModules call replaces them for the shown
		/// panels.
		/// </summary>
		protected void ResizeModules()
		{
			// Resize and reorganize all controls
			m_ModuleScanMode.Location      = new Point (8, 8);
			m_ModuleScanMode.Width         = Width - 16;


			m_ModuleXYScan.Location        = new Point (8, m_ModuleScanMode.Bottom  + 8);
			m_ModuleXYScan.Width           = Width - 16;

			m_ModuleZScan.Location         = new Point (8, m_ModuleXYScan.Bottom    + 8);
			m_ModuleZScan.Width            = Width - 16;

			m_ModuleTScan.Location         = new Point (8, m_ModuleZScan.Bottom     + 8);
			m_ModuleTScan.Width            = Width - 16;


            m_ModuleLambdaScan.Location = new Point(8, m_ModuleTScan.Bottom + 8);
            m_ModuleLambdaScan.Width = Width - 16;

            m_ModuleLambdaScanLarge.Location = new Point(8, m_ModuleLambdaScan.Bottom + 8);
            m_ModuleLambdaScanLarge.Width = Width - 16;

            m_ModuleLambdaLambdaScan.Location = new Point(8, m_ModuleLambdaScanLarge.Bottom + 8);
            m_ModuleLambdaLambdaScan.Width = Width - 16;

			m_ModuleSequentialScan.Location = new Point(8, m_ModuleLambdaLambdaScan.Bottom + 8);
			m_ModuleSequentialScan.Width = Width - 16;

			m_ModulStageMarkFind.Location = new Point(8, m_ModuleSequentialScan.Bottom + 8);
			m_ModulStageMarkFind.Width = Width - 16;

			m_ModuleStageTileScan.Location = new Point(8, m_ModulStageMarkFind.Bottom + 8);
			m_ModuleStageTileScan.Width = Width - 16;

			m_ModuleLoadSave.Location = new Point(8, m_ModuleStageTileScan.Bottom + 8);
			m_ModuleLoadSave.Width = Width - 16;

			m_ModuleBleach.Location = new Point(8, m_ModuleLoadSave.Bottom + 8);
			m_ModuleBleach.Width = Width - 16;

            m_ModuleAutoFocus.Location = new Point(8, m_ModuleBleach.Bottom + 8);
            m_ModuleAutoFocus.Width = Width - 16;

            m_ModuleObjectiveZoom.Location = new Point(8, m_ModuleAutoFocus.Bottom + 8);
            m_ModuleObjectiveZoom.Width = Width - 16;

            m_ModuleFlimTimeSeries.Location = new Point(8, m_ModuleObjectiveZoom.Bottom + 8);
            m_ModuleFlimTimeSeries.Width = Width - 16;

            m_ModuleWLLNotchLineSelection.Location = new Point(8, m_ModuleFlimTimeSeries.Bottom + 8);
            m_ModuleWLLNotchLineSelection.Width = Width - 16;


			UpdateModules();
		}
		#endregion



		/// <summary>
		/// Builds the ordered list of panels to show (checked_controls), hides every other child,
		/// then stacks the list from the top and picks one panel to pass to UpdateAutoCollapsing.
		/// Any exception leaves the pass partway done.
		/// </summary>
		protected void UpdateModules()
		{
			try
			{
				// Get returns an object; it is unboxed to int first and then converted to the
				// enum.
				BRABETIX.EATLUIMode atlMode = (BRABETIX.EATLUIMode) (int)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get();
				
	            ArrayList scanmodes = (ArrayList)GUISubjectNode.Instance.AquisitionMode.Get();

			    // checked_controls is the display order. locked_controls collects panels that were
			    // hidden before this pass and are being turned on through AquisitionMode; they
			    // decide which panel becomes active.
			    ArrayList checked_controls = new ArrayList();
				ArrayList locked_controls = new ArrayList();

	            checked_controls.Add(m_ModuleScanMode);

				// In either FRAP mode the load/save module goes directly below ScanMode under the
				// title "FRAP Settings". No other branch resets that title.
				if(atlMode == BRABETIX.EATLUIMode.eATLUIModeWizardFRAP || atlMode == BRABETIX.EATLUIMode.eFRAPBeforeContinuousBleaching)
				{
	                m_ModuleLoadSave.Text = "FRAP Settings";
					checked_controls.Add(m_ModuleLoadSave);
				}


	            // The FLIM time series panel needs the FLIM ATL mode, CanDoFLIM, and the current
	            // FLIM step equal to the time-series step. It is added before any AquisitionMode
	            // match, so it sits above them.
	            if (atlMode == BRABETIX.EATLUIMode.eATLUIModeWizardFLIM && HWServerConnection.ServerStateNode_Root.Instance.Acquire.FLIM.CanDoFLIM.Value == true &&
	                        (int)HWServerConnection.ServerStateNode_Root.Instance.Acquire.FLIM.CurrentFLIMStep.Value == (int)BRABETIX.EFLIM_Step.eFLIM_StepTimeSeries)
	            {
	                checked_controls.Add(m_ModuleFlimTimeSeries);
	            }

	            // Added after the time series panel, so when both conditions hold the notch line
	            // panel comes directly below it.
	            if (atlMode == BRABETIX.EATLUIMode.eATLUIModeWizardFLIM && HWServerConnection.ServerStateNode_Root.Instance.Acquire.FLIM.CanDoFLIM.Value == true &&
	                            HWServerConnection.ServerStateNode_Root.Instance.Acquire.FLIM.CanDoMicroFLIMWLL.Value == true)
	            {
	                checked_controls.Add(m_ModuleWLLNotchLineSelection);
	            }

	            // Bleach support is turned into an ordinary entry appended to the list returned by
	            // AquisitionMode.Get, so the matching loop below shows the child whose Name is
	            // "ModuleBleach".
	            if ((bool)HWServerConnection.ServerStateNode_Root.Instance.Confocal.ROIScan.CanDoBleach.Get() &&
	               (bool)HWServerConnection.ServerStateNode_Root.Instance.Confocal.ROIScan.EnableBleachScan.Get()
	                )
	            {
	                ScanModeParameter smp = new ScanModeParameter();
	                smp.CheckState = true;
	                smp.ModuleID = "ModuleBleach";
	                scanmodes.Add(smp);
	            }

				// Motor zoom is added the same way, as an entry for the child named
				// "ModuleObjectiveZoom".
				if(HWServerConnection.ServerStateNode_Root.Instance.Microscope.CanDoMicMotorZoom.Value == true)
				{
					ScanModeParameter zoom = new ScanModeParameter();
					zoom.CheckState = true;
					zoom.ModuleID = "ModuleObjectiveZoom";
	                scanmodes.Add(zoom);
				}

	            bool mode_not_in_list = false;
	            // Each child is compared with every entry; it matches only if its Name equals the
	            // ModuleID and CheckState is true. For example, an entry {ModuleID "ModuleZScan",
	            // CheckState true} and a hidden child with that Name puts the child in both lists.
	            // A ModuleID listed twice adds the control twice, so it is placed twice and ends
	            // at the later slot.
	            foreach (Control mode in Controls)
	            {                
	                // Despite its name, true means that the child matched an entry.
	                mode_not_in_list = false;

	                foreach (GUISubject.ScanModeParameter schonkommt in scanmodes)
	                {
	                    if (mode.Name == schonkommt.ModuleID && schonkommt.CheckState)
	                    {
	                        checked_controls.Add(mode);
	                        mode_not_in_list = true;

	                        // A match that is still hidden is being newly shown, which makes it a
	                        // candidate for the active panel.
	                        if (!mode.Visible)
	                        {
	                            locked_controls.Add(mode);
	                        }
	                    }                    		
	                }

	                // Unmatched children are hidden, including ScanMode and any panel added by the
	                // fixed rules above. Those are shown again in the layout loop, so hiding them
	                // here does not last.
	                if(mode_not_in_list == false)
	                {
	                    // A failure to hide one control is traced, and the loop goes on with the
	                    // next child.
	                    try
	                    {
	                        mode.Visible = false;
	                    }
	                    catch (Exception ex)
	                    {
	                        DebugTracer exceptionHandler = new DebugTracer();
	                        exceptionHandler.WriteLine("Exception in control: {0}, Type:{1})", mode.Name, mode.GetType());
	                        exceptionHandler.Write(ex);
	                        exceptionHandler.Trace();
	                    }
	                }
	            }

				// Drops panels named in NotAvailableModules from the display list; the returned
				// value is not used here.
				IsScanModeAvailable(ref checked_controls);

				// Y holds the Bottom of the last placed panel, and each panel goes at Y + 8. For
				// example, ScanMode 70 high is placed at 8, Y becomes 78, and the next panel goes
				// at 86.
				int Y = 0;
				LMSControlPanel active_panel = null;

				for(int i = 0; i < checked_controls.Count; i++)
				{
					Control ctrl = (Control)checked_controls[i];

					if (ctrl!=null)
					{
						ctrl.Location = new Point(8,Y+8);
						
						if(ctrl is LMSControlPanel)
						{
							LMSControlPanel panel = (LMSControlPanel)ctrl;

							// When any panel is newly shown, the last of them in list order
							// becomes active, because each match overwrites active_panel. When
							// none is, only the last entry in the list can become active. In both
							// cases the entry must be an LMSControlPanel in module style.
							if(panel.PanelStyle == ControlPanelStyle.RALVONOPanelStyleModule)
							{
								if(locked_controls.Count > 0)
								{
									foreach(Control locked in locked_controls)
									{
										if(locked == ctrl)
											active_panel = panel;
									}
								}
								else // panel has become visible for the first time
								{
									// set the panel as the active_panel, however, only if
									// it is the last one visible in the list
									if(i == checked_controls.Count - 1)
									{
										active_panel = panel;
									}
								}
							}
						}
						try
						{
							ctrl.Visible = true;
						}
						catch (Exception ex)
						{
							DebugTracer exceptionHandler = new DebugTracer();
							exceptionHandler.WriteLine("Exception in control: {0}, Type:{1})", ctrl.Name, ctrl.GetType());
							exceptionHandler.Write(ex);
							exceptionHandler.Trace();
						}
						// Bottom is read after the control is made visible, so the next panel
						// follows this panel's current height, collapsed or expanded.
						Y = ctrl.Bottom;
					}
				}

				if(active_panel != null)
				{
					UpdateAutoCollapsing(active_panel);
				}
			}
			catch (Exception ex)
			{
				// A null or wrong-typed node value in the casts above ends up here. It is traced,
				// and any visibility changes already made are kept.
				DebugTracer exceptionHandler = new DebugTracer();
				exceptionHandler.Write(ex);
				exceptionHandler.Trace();
			}
		}


		/// <summary>
		/// For each name in NotAvailableModules, the matching control is taken out of the display
		/// list and hidden. The method returns true whether or not anything was removed.
		/// </summary>
		protected bool IsScanModeAvailable(ref ArrayList listOfVisibleControls)
		{
            bool available_mode = true;


            // Each entry must be a string; any other type makes the foreach cast throw, and
            // UpdateModules' outer catch then handles it.
            ArrayList subjectListOfNotAvailable = (ArrayList)GUISubjectNode.Instance.NotAvailableModules.Get();

            //no modes will be erased
            if(subjectListOfNotAvailable.Count == 0)
                return available_mode;

            foreach (string badmode in subjectListOfNotAvailable)
            {
                Control erase = null; // if != null then remove from visible list

                // The match is only recorded here and removed after the loop, because removing
                // from the ArrayList during foreach would throw. If several controls share the
                // name, the last one is chosen, and Remove takes out only its first occurrence.
                foreach (Control ctrl in listOfVisibleControls)
                {
                    if (ctrl.Name == badmode) erase = ctrl;
                }

                if(erase != null)
                {
                    listOfVisibleControls.Remove(erase);
                    // Hidden explicitly because an earlier pass may have shown it.
                    erase.Visible = false;
                }
            }

            return available_mode;
		}

	}
}
