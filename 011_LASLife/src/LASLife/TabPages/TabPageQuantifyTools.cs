/*
 * Hosts the quantification tool panels in one tab page and keeps their membership in Controls,
 * their visibility and their vertical layout in step with shared state: the quantification type,
 * the current intensity and motion tools, two visibility flags, the ATL mode and the two FRAP
 * steps. The constructor creates every panel once, registers one observer on those entries and
 * calls SetModules. OnUpdateObserver sends each kind of change to the right place: visibility
 * flags go to ResizeModules, type or tool changes go to SetModules, and acquisition-state changes
 * rebuild the chart fit panel and then call both. Each panel's HeightChanged event also leads back
 * to ResizeModules, which stacks the panels from the top.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

// Lib dependencies
using SoftwarePatterns;

// Application dependencies
using LASLife.GUI;
using LASLife.Modules;
using HWServerConnection;
using Quantification;


using VelmeTro.GUI;
using System.Collections.Generic;

using BRABETIX;
using ImageProcessing;
using EQuantification = Quantification.EQuantification;

namespace LASLife.TabPages
{
	/// <summary>
	/// Summary description for TabPageQuantifyTools.
	/// </summary>
	public class TabPageQuantifyTools : RALVONOControlPanelContainer
	{

		#region Declares
		/// <summary>
		/// A single observer watches every subject entry this page reacts to. Its UpdateEvent runs
		/// OnUpdateObserver, and Dispose unhooks and releases it.
		/// </summary>
		private SoftwarePatterns.IObserver										m_Observer;

		/// <summary>
		/// Set only after CreateModules returns. ResizeModules does nothing while it is false, so
		/// resize events that arrive before the panels exist are ignored.
		/// </summary>
		private bool															m_bCreated = false;
		/// <summary>
		/// Keeps the constructor flag so that Dispose unregisters from GUIManager only if the
		/// constructor registered.
		/// </summary>
		private bool															m_bGUIRegister = false;

		private LASLife.Modules.ModuleLoadSaveWizard							m_ModuleLoadSave;
		private LASLife.Modules.ModuleQuantifyToolSelection						m_ModuleQuantifyToolSelection;
		private LASLife.Modules.ModuleQuantifyChannelROISelection_Global		m_ModuleIntensityChannelROISelection;
		private LASLife.Modules.ModuleQuantifyOtherGraphsSelection_Global		m_ModuleIntensityOtherGraphsSelection;
		private LASLife.Modules.ModuleQuantifyChannelROISortSelection			m_ModuleIntensityChannelROISort;
		private LASLife.Modules.ModuleQuantifyCalculationSelection				m_ModuleIntensityCalcSelection;
		/// <summary>
		/// Replaced by a new instance whenever the ATL mode or a FRAP step changes, so code
		/// elsewhere must not keep this reference.
		/// </summary>
		private LASLife.Modules.ModuleQuantifyChartDataFit						m_ModuleChartDataFit;
		private LASLife.Modules.ModuleQuantifyPSFParameters						m_ModulePSFParameters;
		private LASLife.Modules.ModuleQuantifyScatterplotParams					m_ModuleScatterplotParams;

        /// <summary>
        /// Shared boolean entries. ResizeModules reads them to show or hide the channel ROI panel
        /// and the other graphs panel.
        /// </summary>
        protected ITSubjectEntry<bool>											m_ModuleQuantifyChannelROISelectionVisibility;
        protected ITSubjectEntry<bool>											m_ModuleQuantifyOtherChartsSelectionVisibility;

        protected ITSubjectEntry<EQuantification>								m_QuantificationType;
        /// <summary>
        /// The last quantification type that SetModules applied. The control sequence is rebuilt
        /// only when the shared type differs from this value. It starts at the enum default, so a
        /// first call whose type equals that default skips the rebuild.
        /// </summary>
        private EQuantification													m_eQuantType;

		#endregion


		#region Init

		public TabPageQuantifyTools(bool bRegister)
		{
			m_bGUIRegister = bRegister;

			// save reference for the tab page
			if (m_bGUIRegister)
				GUIManager.Instance().RegisterGUIElement(this);

			// inner variables
			Name = "TabPageQuantifyTools";

			Dock = DockStyle.Fill;


            // A shared entry. SetModules reads it, and OnUpdateObserver checks it for changes.
            m_QuantificationType = QuanificationLogic.Instance.QuantifyEntries.QuantificationType;

            // linkage functions
            m_Observer = SubjectManager.CreateObserver("TabPageQuantifyTools");
            // The handler is hooked before any entry is registered, so no update from the
            // registrations below is missed.
            m_Observer.UpdateEvent += OnUpdateObserver;

            m_ModuleQuantifyChannelROISelectionVisibility = QuantificationSubjectNode.Instance.ChannelRoiSelectionVisible;
            m_ModuleQuantifyOtherChartsSelectionVisibility = QuantificationSubjectNode.Instance.OtherGraphsSelectionVisible;
            

            // Any registered entry can raise UpdateEvent. OnUpdateObserver then uses
            // HasEntryChanged to find out which entries caused the update.
            m_Observer.Register(m_ModuleQuantifyChannelROISelectionVisibility);
            m_Observer.Register(m_ModuleQuantifyOtherChartsSelectionVisibility);
            m_Observer.Register(m_QuantificationType);
			m_Observer.Register(QuanificationLogic.Instance.QuantifyEntries.CurrentIntensityTool);
            m_Observer.Register(QuanificationLogic.Instance.QuantifyEntries.CurrentMotionTool);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.ATLMode);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FRAP.CurrentFRAPStep);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FRAP_XT.CurrentFRAPStep);

			// Make this tab obey the auto-expand/collapse function of TabForm which comes
			// into action when no panel in the GUI has focus. This occurs when a panel is expanded.
			AutomaticCollapsing = true;

			// create modules
			m_bCreated = CreateModules();
			// CreateModules adds no panel to Controls. This call is what first places the panels
			// in the page, based on the current state.
			SetModules();		
		}

		protected override void Dispose(bool disposing)
		{
			if (m_Observer != null)
			{
				// The handler is unhooked before the panels are disposed, so an update cannot run
				// against disposed panels.
				m_Observer.UpdateEvent -= new ObserverUpdateHandler(this.OnUpdateObserver);		
				m_Observer.Dispose();
				m_Observer = null;
			}


			// The panels are disposed whether or not disposing is true. This is the current chart
			// fit instance; earlier instances were already disposed when OnUpdateObserver replaced
			// them.
			if (m_ModuleChartDataFit != null)
				m_ModuleChartDataFit.Dispose();

			if (m_ModulePSFParameters != null)
				m_ModulePSFParameters.Dispose();		

			if (m_ModuleIntensityCalcSelection != null)
				m_ModuleIntensityCalcSelection.Dispose();

			if (m_ModuleIntensityChannelROISelection != null)
				m_ModuleIntensityChannelROISelection.Dispose();		

			if (m_ModuleIntensityOtherGraphsSelection != null)
				m_ModuleIntensityOtherGraphsSelection.Dispose();

			if (m_ModuleIntensityChannelROISort != null)
				m_ModuleIntensityChannelROISort.Dispose();

			if (m_ModuleQuantifyToolSelection != null)
				m_ModuleQuantifyToolSelection.Dispose();

			if (m_ModuleScatterplotParams != null)
				m_ModuleScatterplotParams.Dispose();

			if (m_ModuleLoadSave != null)
                m_ModuleLoadSave.Dispose();


			// Unhook all the event handlers of GUIManager
			if (disposing)
			{
				// Matches the conditional registration in the constructor.
				if (m_bGUIRegister)
				{
					GUIManager.Instance().UnRegisterGUIElement(this);
				}
			}

			// Call the base class dispose
			base.Dispose(disposing);
		}

		#endregion

		#region Events
		private void OnUpdateObserver(object sender, EventArgs e)
		{
			// The three checks are independent, so one update can run more than one branch. For
			// example, a tool change together with a FRAP step change calls SetModules twice.
			if (m_Observer.HasEntryChanged(m_ModuleQuantifyChannelROISelectionVisibility) ||
				m_Observer.HasEntryChanged(m_ModuleQuantifyOtherChartsSelectionVisibility))
			{
				ResizeModules();
			}

			if (m_Observer.HasEntryChanged(m_QuantificationType) || m_Observer.HasEntryChanged(QuanificationLogic.Instance.QuantifyEntries.CurrentIntensityTool) ||
                m_Observer.HasEntryChanged(QuanificationLogic.Instance.QuantifyEntries.CurrentMotionTool))
               
            {
				SetModules();
			}

			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.ATLMode) ||
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FRAP.CurrentFRAPStep) ||
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FRAP_XT.CurrentFRAPStep))
			{
                // !!! this has to be done to reload the graph settings (there are 2 different instances)

                // functions are called several times in the fret-machine, so m_ModuleChartDataFit is already created
                if (m_ModuleChartDataFit != null)
                {
                    // The old panel is removed from Controls before it is disposed, so the
                    // collection never holds a disposed control.
                    Controls.Remove(m_ModuleChartDataFit);
                    m_ModuleChartDataFit.Dispose();
                    m_ModuleChartDataFit = null;
                }

                if (m_ModuleChartDataFit == null)
                {
                    // The new instance starts in the Expanded state, sized to the current page
                    // width.
                    CreateModuleChartFit();                    
                }                

				// The new instance is appended at the end of Controls only in Intensity mode.
				// SetModules and ResizeModules then set its visibility and position.
				if (m_eQuantType == EQuantification.Intensity)
					Controls.Add(m_ModuleChartDataFit);					

				// SetModules sets the new panel's visibility from the current intensity tool.
				// ResizeModules then moves it under the calculation panel.
				SetModules();
				ResizeModules();

				// expand the chart fitting panel depending on the ATL mode
				EATLUIMode atlMode = (EATLUIMode)(int)ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get();
				// The ATL mode is read again here because the same update may have changed it.
				if (atlMode == EATLUIMode.WARNING || atlMode == EATLUIMode.STOPPED)
				{
                    if (m_ModuleChartDataFit.PanelState == ControlPanelState.Expanded)
						m_ModuleChartDataFit.Expand();
				}
			}
		}
		private void OnHeightChanged(object sender, EventArgs e)
		{
			// We want automatic collapsing to get temporarily switched off
			// when expanding a module panel
			AutomaticCollapsing = false;

			// resize all panels
			ResizeModules();

			// restore automatic collapsing state
			AutomaticCollapsing = true;

			// If the sender is not a panel, only the relayout happens.
			if (sender is LMSControlPanel)
			{
				// Expand the module which changed just its height
				LMSControlPanel panel = (LMSControlPanel)sender;
				// The panel is expanded after the relayout with automatic collapsing switched back
				// on.
				panel.Expand();

				// see description of UpdateAutoCollapsing() in declaration file
				UpdateAutoCollapsing(panel);
			}
		}
		
		protected override void OnResize(EventArgs e) 
		{
			base.OnResize(e);
			// Panel widths follow the page width. This call is ignored until m_bCreated is set.
			ResizeModules();
		}

		#endregion

		#region Modules

		/// <summary>
		/// Creates every panel and hooks its HeightChanged event, but adds none to Controls. The
		/// starting positions chain from each earlier panel's Bottom, but ResizeModules later
		/// overwrites them. It returns true whenever it finishes; any exception from a constructor
		/// here propagates.
		/// </summary>
		protected bool CreateModules()
		{
			bool bResult = false;

			// create control panels dynamically
			m_ModuleQuantifyToolSelection = new LASLife.Modules.ModuleQuantifyToolSelection();
				m_ModuleQuantifyToolSelection.Anchor =	AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
				m_ModuleQuantifyToolSelection.Location = new System.Drawing.Point(8, 8);
				m_ModuleQuantifyToolSelection.Floating = false;
				m_ModuleQuantifyToolSelection.Visible = true;
				m_ModuleQuantifyToolSelection.HeightChanged += OnHeightChanged;

			// create control panels dynamically
			m_ModuleScatterplotParams = new LASLife.Modules.ModuleQuantifyScatterplotParams();
				m_ModuleScatterplotParams.Anchor =	AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
				m_ModuleScatterplotParams.Location = new System.Drawing.Point(8, m_ModuleQuantifyToolSelection.Bottom + 8);
				// Width - 16 together with X = 8 leaves an 8 px margin on each side. For example,
				// a page 300 wide gives panels 284 wide that run from x 8 to x 292.
				m_ModuleScatterplotParams.Size = new System.Drawing.Size(Width - 16, 370);
				m_ModuleScatterplotParams.Steps = 10;
				m_ModuleScatterplotParams.PanelStyle = ControlPanelStyle.Standard;
				m_ModuleScatterplotParams.Floating = false;
				m_ModuleScatterplotParams.Visible = true;
				m_ModuleScatterplotParams.HeightChanged += OnHeightChanged;

			// create control panels dynamically
			m_ModuleIntensityChannelROISelection = new LASLife.Modules.ModuleQuantifyChannelROISelection_Global();
				m_ModuleIntensityChannelROISelection.Anchor =	AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
				m_ModuleIntensityChannelROISelection.Location = new System.Drawing.Point(8, m_ModuleQuantifyToolSelection.Bottom + 8);
				m_ModuleIntensityChannelROISelection.Size = new System.Drawing.Size(Width - 16, 250);
				m_ModuleIntensityChannelROISelection.Steps = 10;
				m_ModuleIntensityChannelROISelection.PanelStyle = ControlPanelStyle.Standard;
				m_ModuleIntensityChannelROISelection.Floating = false;
				// Starts hidden. ResizeModules sets its visibility from the shared channel ROI
				// flag.
				m_ModuleIntensityChannelROISelection.Visible = false;
				m_ModuleIntensityChannelROISelection.HeightChanged += OnHeightChanged;

			// create control panels dynamically
			m_ModuleIntensityOtherGraphsSelection = new LASLife.Modules.ModuleQuantifyOtherGraphsSelection_Global();
				m_ModuleIntensityOtherGraphsSelection.Anchor =	AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
				m_ModuleIntensityOtherGraphsSelection.Location = new System.Drawing.Point(8, m_ModuleIntensityChannelROISelection.Bottom + 8);
				m_ModuleIntensityOtherGraphsSelection.Size = new System.Drawing.Size(Width - 16, 250);
				m_ModuleIntensityOtherGraphsSelection.Steps = 10;
				m_ModuleIntensityOtherGraphsSelection.PanelStyle = ControlPanelStyle.Standard;
				m_ModuleIntensityOtherGraphsSelection.Floating = false;
				// Starts hidden. ResizeModules sets its visibility from the shared other graphs
				// flag.
				m_ModuleIntensityOtherGraphsSelection.Visible = false;
				m_ModuleIntensityOtherGraphsSelection.HeightChanged += OnHeightChanged;

			// create control panels dynamically
			m_ModuleIntensityChannelROISort = new LASLife.Modules.ModuleQuantifyChannelROISortSelection(
				QuanificationLogic.Instance.QuantifyEntries.Sorting, 
                QuanificationLogic.Instance.QuantifyEntries.Sorting_SplitOtherCharts,
                QuanificationLogic.Instance.QuantifyEntries.Show_SplitOtherCharts,
                QuanificationLogic.Instance.QuantifyEntries.Sorting_ShowImageGallery,
                QuanificationLogic.Instance.QuantifyEntries.Show_ShowImageGallery);
				m_ModuleIntensityChannelROISort.Anchor =		AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
				m_ModuleIntensityChannelROISort.Location = new System.Drawing.Point(8, m_ModuleIntensityOtherGraphsSelection.Bottom + 8);
				m_ModuleIntensityChannelROISort.Size = new System.Drawing.Size(Width - 16, 250);
				m_ModuleIntensityChannelROISort.Steps = 10;
				m_ModuleIntensityChannelROISort.PanelStyle = ControlPanelStyle.Standard;
				m_ModuleIntensityChannelROISort.Floating = false;
				m_ModuleIntensityChannelROISort.Visible = true;
				m_ModuleIntensityChannelROISort.HeightChanged += OnHeightChanged;

			// The calculation panel receives the stack profile entries, results and result
			// observers from QuanificationLogic.
			m_ModuleIntensityCalcSelection = new LASLife.Modules.ModuleQuantifyCalculationSelection(
				QuanificationLogic.Instance.QuantifyEntries.StackProfileEntries,
				QuanificationLogic.Instance.StackProfileResults,
				QuanificationLogic.Instance.StackProfileResultObservers);
				m_ModuleIntensityCalcSelection.Anchor =			AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
				m_ModuleIntensityCalcSelection.Location = new System.Drawing.Point(8, m_ModuleIntensityOtherGraphsSelection.Bottom + 8);
				m_ModuleIntensityCalcSelection.Size = new System.Drawing.Size(Width - 16, 250);
				m_ModuleIntensityCalcSelection.Steps = 10;
				m_ModuleIntensityCalcSelection.PanelStyle = ControlPanelStyle.Standard;
				m_ModuleIntensityCalcSelection.Floating = false;
				m_ModuleIntensityCalcSelection.Visible = true;
				m_ModuleIntensityCalcSelection.HeightChanged += OnHeightChanged;

			m_ModuleLoadSave = new ModuleLoadSaveWizard();
				m_ModuleLoadSave.Anchor =					AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
				m_ModuleLoadSave.Location = new System.Drawing.Point(8, m_ModuleIntensityCalcSelection.Bottom + 8);
				m_ModuleLoadSave.PanelStyle = ControlPanelStyle.Standard;
				m_ModuleLoadSave.Floating = false;
				// Starts hidden. ResizeModules shows it only when SetModules has added it to
				// Controls.
				m_ModuleLoadSave.Visible = false;
				m_ModuleLoadSave.HeightChanged += OnHeightChanged;

            // OnUpdateObserver also uses CreateModuleChartFit to recreate the chart panel, so that
            // method builds a complete instance by itself.
            CreateModuleChartFit();
			CreateModulePSFParameters();			

			bResult = true;

			return bResult;
		}

		private void CreateModulePSFParameters()
		{
			// Only the width is set; the height stays at the panel's own default.
			m_ModulePSFParameters = new ModuleQuantifyPSFParameters();
				m_ModulePSFParameters.Anchor =					AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
				m_ModulePSFParameters.Location = new System.Drawing.Point(8, m_ModuleIntensityOtherGraphsSelection.Bottom + 8);
				m_ModulePSFParameters.Width = Width - 16;
				m_ModulePSFParameters.Steps = 10;
				m_ModulePSFParameters.PanelStyle = ControlPanelStyle.Standard;
				m_ModulePSFParameters.Floating = false;
				m_ModulePSFParameters.Visible = true;
				m_ModulePSFParameters.HeightChanged +=	OnHeightChanged;
		}

		private void CreateModuleChartFit()
		{
			m_ModuleChartDataFit = new ModuleQuantifyChartDataFit();
				m_ModuleChartDataFit.Anchor =					AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
				m_ModuleChartDataFit.Location = new System.Drawing.Point(8, m_ModuleIntensityOtherGraphsSelection.Bottom + 8);
				m_ModuleChartDataFit.Width = Width - 16;
				m_ModuleChartDataFit.Steps = 10;
				m_ModuleChartDataFit.PanelStyle = ControlPanelStyle.Standard;
				m_ModuleChartDataFit.Floating = false;
				m_ModuleChartDataFit.Visible = true;
				m_ModuleChartDataFit.HeightChanged += OnHeightChanged;
				// The ATL branch in OnUpdateObserver checks this Expanded state.
				m_ModuleChartDataFit.PanelState = ControlPanelState.Expanded;
		}

		private void SetModules()
		{
			// check if module is supposed to be visible
			EFRAPStep eFRAPstep = (EFRAPStep)HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP.CurrentFRAPStep.Value;
			EFRAPStep eFRAPXTstep = (EFRAPStep)HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRAP_XT.CurrentFRAPStep.Value;
			EATLUIMode eATLMode = (EATLUIMode)(int)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get();

			// The load/save panel belongs in Controls when the ATL mode is WARNING or STOPPED, or
			// when either FRAP step is eFRAPStepAcquire. Otherwise it is removed. ResizeModules
			// uses Controls.Contains to decide where it goes.
			if (eATLMode == EATLUIMode.WARNING || eATLMode == EATLUIMode.STOPPED || eFRAPstep == EFRAPStep.eFRAPStepAcquire || eFRAPXTstep == EFRAPStep.eFRAPStepAcquire)
				Controls.Add(m_ModuleLoadSave);
 			else
 				Controls.Remove(m_ModuleLoadSave);

			EQuantification eType = (EQuantification)m_QuantificationType.Get();

            // choice of the quantification mode has changed, display the modules in another sequence fitting the
            // workflow of the mode
			if (m_eQuantType != eType)
			{
				// The calculation panel is removed first and, in Intensity mode, added again after
				// the sort panel. In motion and colocalization mode it stays out.
				Controls.Remove(m_ModuleIntensityCalcSelection);

				// switch module sequence on type
				switch (eType)
				{
				   case EQuantification.Intensity:
						Controls.Remove(m_ModuleScatterplotParams);
						Controls.Add(m_ModuleQuantifyToolSelection);
						Controls.Add(m_ModuleIntensityChannelROISelection);
						Controls.Add(m_ModuleIntensityOtherGraphsSelection);
						Controls.Add(m_ModuleIntensityChannelROISort);
						Controls.Add(m_ModuleIntensityCalcSelection);
						Controls.Add(m_ModuleChartDataFit);
						Controls.Add(m_ModulePSFParameters);
						break;
					// m_ModuleQuantifyToolSelection is neither added nor removed here, so it keeps
					// whatever membership the previous mode left.
					case EQuantification.eMotion:
						Controls.Remove(m_ModuleIntensityChannelROISelection);
						Controls.Remove(m_ModuleIntensityOtherGraphsSelection);
						Controls.Remove(m_ModuleIntensityChannelROISort);
						Controls.Remove(m_ModuleChartDataFit);
						Controls.Remove(m_ModulePSFParameters);
						Controls.Remove(m_ModuleScatterplotParams);

						break;
					case EQuantification.eColocalization:
						Controls.Remove(m_ModuleIntensityChannelROISelection);
						Controls.Remove(m_ModuleIntensityOtherGraphsSelection);
						Controls.Remove(m_ModuleIntensityChannelROISort);
						Controls.Remove(m_ModulePSFParameters);
						Controls.Remove(m_ModuleChartDataFit);
						// In colocalization mode the scatterplot panel takes the slot under the
						// tool selection that the channel ROI and other graphs panels use in
						// Intensity mode.
						Controls.Add(m_ModuleScatterplotParams);

						break;
				}

				// This is also updated for types the switch does not list; those leave Controls as
				// they were.
				m_eQuantType = eType;
			}
	
			// This switch runs on every call, even when the type has not changed.
			EQuantifyIntensityToolType eIntensityToolType = (EQuantifyIntensityToolType)QuanificationLogic.Instance.QuantifyEntries.CurrentIntensityTool.Get();
			// Tool-dependent visibility is applied on every call, after the mode sequence. The stack
			// profile shows chart fit and calculations; PSF shows only the PSF parameters; None
			// and PSFCross hide all three. Unlisted tools keep their previous visibility.
			switch (eIntensityToolType)
			{
				case EQuantifyIntensityToolType.PSFCross:
					m_ModuleChartDataFit.Visible = false;
					m_ModulePSFParameters.Visible = false;
					m_ModuleIntensityCalcSelection.Visible = false;
					break;

				case EQuantifyIntensityToolType.None:
					m_ModuleChartDataFit.Visible = false;
					m_ModulePSFParameters.Visible = false;
					m_ModuleIntensityCalcSelection.Visible = false;
					break;
 
				case EQuantifyIntensityToolType.eStackProfile:
					m_ModuleChartDataFit.Visible = true;
					m_ModulePSFParameters.Visible = false;
					m_ModuleIntensityCalcSelection.Visible = true;
					break;

				case EQuantifyIntensityToolType.ePSF:
					// for calculation of Z-resolution and later also for FWHM in Z
					m_ModuleChartDataFit.Visible = false;
					m_ModulePSFParameters.Visible = true;
					m_ModuleIntensityCalcSelection.Visible = false;
					break;

				default:
					break;
			}
		}

		/// <summary>
		/// Stacks the panels from the top of the page. Each panel sits 8 or 10 px below the one
		/// above it and has the page width minus 16. This relies on m_bCreated, because every panel
		/// field is used without a null check.
		/// </summary>
		private void ResizeModules()
		{
			if (m_bCreated)
			{
				EATLUIMode eATLMode = (EATLUIMode)((int)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get());

				// The panel is hidden first and shown again below only if it is in Controls.
				m_ModuleLoadSave.Visible = false;

                bool bChannelROISelectionVisible = (bool)m_ModuleQuantifyChannelROISelectionVisibility.Get();
                bool bOtherChartsSelectionVisible = (bool)m_ModuleQuantifyOtherChartsSelectionVisibility.Get();

				m_ModuleQuantifyToolSelection.Location = new System.Drawing.Point(8,8);
				m_ModuleQuantifyToolSelection.Width = Width - 16;

				if (Controls.Contains(m_ModuleLoadSave))
				{
					m_ModuleLoadSave.Location = new System.Drawing.Point(8, 8);
					m_ModuleLoadSave.Width = Width - 16;
					m_ModuleLoadSave.Visible = true;

					// When the load/save panel is present it takes the top slot, and the tool
					// selection moves to 10 px below it.
					m_ModuleQuantifyToolSelection.Location = new System.Drawing.Point(8, m_ModuleLoadSave.Bottom + 10);
				}

				// Example trace: the tool selection at y 8 with height 100 has bottom 108. A
				// visible ROI panel of height 250 then goes to y 116 with bottom 366. With the
				// other graphs panel hidden, the sort panel goes to y 374.
				int nLastBottom = m_ModuleQuantifyToolSelection.Bottom;

				m_ModuleIntensityChannelROISelection.Visible = bChannelROISelectionVisible;

				if (bChannelROISelectionVisible)
				{
					m_ModuleIntensityChannelROISelection.Location = new System.Drawing.Point(8, nLastBottom + 8);
					m_ModuleIntensityChannelROISelection.Width = Width - 16;

					nLastBottom = m_ModuleIntensityChannelROISelection.Bottom;
				}

				m_ModuleIntensityOtherGraphsSelection.Visible = bOtherChartsSelectionVisible;

				if (bOtherChartsSelectionVisible)
				{
					m_ModuleIntensityOtherGraphsSelection.Location = new System.Drawing.Point(8, nLastBottom + 8);
					m_ModuleIntensityOtherGraphsSelection.Width = Width - 16;

					nLastBottom = m_ModuleIntensityOtherGraphsSelection.Bottom;
				}

				// The sort panel and the calculation panel are placed whether or not they are in
				// Controls or visible.
				m_ModuleIntensityChannelROISort.Location = new System.Drawing.Point(8, nLastBottom + 8);
				m_ModuleIntensityChannelROISort.Width = Width - 16;
				m_ModuleIntensityCalcSelection.Location = new System.Drawing.Point(8, m_ModuleIntensityChannelROISort.Bottom + 10);
				m_ModuleIntensityCalcSelection.Width = Width - 16;


				// The chart fit and PSF panels share one position. For the tools listed in
				// SetModules, at most one of the two is visible.
				m_ModuleChartDataFit.Location = new System.Drawing.Point(8, m_ModuleIntensityCalcSelection.Bottom + 10);
				m_ModuleChartDataFit.Width = Width - 16;
				m_ModulePSFParameters.Location = new System.Drawing.Point(8, m_ModuleIntensityCalcSelection.Bottom + 10);
				m_ModulePSFParameters.Width = Width - 16;

				// Placed under the tool selection and resized to height 370 on every call. This is
				// the same slot the ROI panel uses, but SetModules puts only one of the two into
				// Controls for a given mode.
				m_ModuleScatterplotParams.Location = new System.Drawing.Point(8, m_ModuleQuantifyToolSelection.Bottom + 8);
				m_ModuleScatterplotParams.Size = new System.Drawing.Size(Width - 16, 370);
			}
		}

		#endregion
	}
}
