/*
 * Hosts the FLIM setup tab and shows the module that matches the current FLIM step reported by the
 * hardware server state. An observer on that step entry calls UpdateFLIMStep, which stores the
 * step and lays the modules out again; resizing the page or a height change in a step-bound module
 * does the same. Each of the two step-bound modules carries its step in Tag, and ResizeModules
 * shows only a module whose tag equals the current step, stacks it from the top and places the
 * count-rate module below it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using LASLife.GUI;

namespace LASLife.TabPages
{
	/// <summary>
	/// Summary description for TabPageSetUpFLIM.
	/// </summary>
	public class TabPageSetupFLIM : VelmeTro.GUI.RALVONOControlPanelContainer
	{
		private SoftwarePatterns.IObserver							m_Observer;

		private LASLife.Modules.ModuleFLIMDetector					m_ModuleFlimDetector;
		private LASLife.Modules.ModuleFLIMExperimentDefinition		m_ModuleFile;
		private LASLife.Modules.ModuleFLIMCountRate					m_ModuleCountRate;
		
		/// <summary>
		/// Last step read from the server state; ResizeModules compares module tags against it.
		/// </summary>
		private BRABETIX.EFLIM_Step									m_eFLIMStep;

		public TabPageSetupFLIM()
		{
			Name = "TabPageSetupFLIM";

			Dock = System.Windows.Forms.DockStyle.Fill;

			m_Observer			= SoftwarePatterns.SubjectManager.CreateObserver(Name);
			m_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(m_Observer_UpdateEvent);

			// Only the current FLIM step is registered, and the update handler acts only when that
			// entry has changed.
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FLIM.CurrentFLIMStep);
			
			AutomaticCollapsing = true;

			// Modules are created first because UpdateFLIMStep and ResizeModules use them without
			// null checks.
			CreateModules();
			UpdateFLIMStep();
			ResizeModules();
		}

		private void m_Observer_UpdateEvent(object source, System.EventArgs e)
		{
			if(m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FLIM.CurrentFLIMStep))
			{
				UpdateFLIMStep();
			}
		}

		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				// Unregistration from GUIManager happens only on an explicit dispose, while the
				// observer is disposed in both paths.
				GUI.GUIManager.Instance().UnRegisterGUIElement(this);
			}
			if(m_Observer != null)
			{
				m_Observer.Dispose();
			}
			base.Dispose (disposing);
		}

		  //---------------------------------------------------------------------------
		#region Module aktions
		  //---------------------------------------------------------------------------
		private void OnModuleHeightChanged(object sender, System.EventArgs e)
		{
			ResizeModules();
		}
		  //---------------------------------------------------------------------------
		protected override void OnResize (System.EventArgs e) 
		{	
			base.OnResize (e);
			ResizeModules();
		}
		  //---------------------------------------------------------------------------
		#endregion Module aktions
		  //---------------------------------------------------------------------------
		#region Internal methods
		  //---------------------------------------------------------------------------
		  //---------------------------------------------------------------------------
		protected void CreateModules()
		{
			m_ModuleFlimDetector										= new LASLife.Modules.ModuleFLIMDetector();
			m_ModuleFlimDetector.Anchor									= AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_ModuleFlimDetector.Location								= new System.Drawing.Point(8, 8);
			m_ModuleFlimDetector.PanelStyle								= VelmeTro.GUI.ControlPanelStyle.Standard;
			m_ModuleFlimDetector.Floating								= false;
			m_ModuleFlimDetector.Visible								= true;
			// The tag binds this module to a FLIM step; ResizeModules casts it to int and compares
			// it with the current step.
			m_ModuleFlimDetector.Tag									= BRABETIX.EFLIM_Step.eFLIM_StepFLIMSetup;

			m_ModuleFile												= new LASLife.Modules.ModuleFLIMExperimentDefinition();
			m_ModuleFile.Anchor											= AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_ModuleFile.Location										= new System.Drawing.Point(8, 8);
			m_ModuleFile.PanelStyle										= VelmeTro.GUI.ControlPanelStyle.Standard;
			m_ModuleFile.Floating										= false;
			m_ModuleFile.Visible										= true;
			m_ModuleFile.Tag											= BRABETIX.EFLIM_Step.ID_Settings;

			m_ModuleCountRate											= new LASLife.Modules.ModuleFLIMCountRate();
			m_ModuleCountRate.Anchor									= AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			// This starting position is replaced by ResizeModules; the count-rate module has no
			// tag and no height handler.
			m_ModuleCountRate.Location									= new System.Drawing.Point(8, m_ModuleFile.Bottom + 8);
			m_ModuleCountRate.PanelStyle								= VelmeTro.GUI.ControlPanelStyle.Standard;
			m_ModuleCountRate.Floating									= false;
			m_ModuleCountRate.Visible									= true;

			m_ModuleFlimDetector.HeightChanged							+= new System.EventHandler(OnModuleHeightChanged);
			m_ModuleFile.HeightChanged									+= new System.EventHandler(OnModuleHeightChanged);

			Controls.Add(m_ModuleFlimDetector);
			Controls.Add(m_ModuleFile);
			Controls.Add(m_ModuleCountRate);

			ResizeModules();
		}

	    //-------------------------------------------------------------------------------------
		/// <summary>
		/// FLIM Module Arrangement:
		///
		/// FLIM Setup
		/// Detector Setup Module			FLIM DETECTEROR SETTINGS
		/// FLIM Experiment Data Module.	FLIM EXPERIMENT DATA
		/// FLIM Countrate Module.			FLIM COUNTRATE
		/// </summary>
		private void UpdateFLIMStep()
		{
			
			// The raw server value is cast to the step enum before the layout is redone.
			m_eFLIMStep = (BRABETIX.EFLIM_Step)HWServerConnection.ServerStateNode_Root.Instance.Acquire.FLIM.CurrentFLIMStep.Value;
			ResizeModules();
		}

		protected void ResizeModules()
		{
			int	m_nYPos = 8;

			// Each step-bound module is visible only when its tag, compared as an int, matches the
			// current step.
			m_ModuleFlimDetector.Visible = (int)m_ModuleFlimDetector.Tag == (int)m_eFLIMStep;
			m_ModuleFile.Visible = (int)m_ModuleFile.Tag == (int)m_eFLIMStep;
			
			if (m_eFLIMStep == BRABETIX.EFLIM_Step.eFLIM_StepFLIMSetup)
			{
				m_ModuleFlimDetector.Location	= new Point(8, m_nYPos);
				// Width leaves an 8-pixel margin on each side; on a 400-wide page the module is
				// 384 wide and, if 100 high, the next module starts at 116.
				m_ModuleFlimDetector.Width		= Width - 2 * 8;
				m_nYPos							= m_ModuleFlimDetector.Bottom + 8;
			}
			if (m_eFLIMStep == BRABETIX.EFLIM_Step.ID_Settings)
			{
				m_ModuleFile.Location	= new Point(8, m_nYPos);
				m_ModuleFile.Width		= Width- 2 * 8;
				// The gap below the experiment module is 10 pixels, not 8.
				m_nYPos					= m_ModuleFile.Bottom + 10;
			}

			// The count-rate module is always visible and sits at the running position, which
			// stays at 8 when no step-bound module matches.
			m_ModuleCountRate.Location = new Point(8, m_nYPos);
			m_ModuleCountRate.Width = Width- 2 * 8;
		}

		#endregion Internal methods
	}
}
