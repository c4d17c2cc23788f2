/*
 * Hosts a filter-wheel module inside a single-tab tab control that sits on this wizard step's left
 * panel. The constructor stores the caller's integer filter-position entry and passes it to the
 * ModuleFilterWheel, so the page and its creator share one position entry. The order of steps
 * matters: the entry is stored before CreateTabControlFilter runs, because that method reads
 * m_CurrentFilterPos. OnResize then keeps the tab control and the module sized to the left panel.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using VelmeTro.GUI;
using System.ComponentModel;
using LASLife.Modules;
using MacroInterface;
using GUISubject;

using SoftwarePatterns;

namespace LASLife.ASIFilter
{
	public class PageASIFilterCalibration : VelmeTro.ApplicationWizard.StepPage 
	{
		/// <summary>
		/// Shared filter-position entry supplied by the caller and handed unchanged to the
		/// filter-wheel module.
		/// </summary>
		protected SoftwarePatterns.ITSubjectEntry<int> m_CurrentFilterPos;

		private VelmeTro.GUI.RALVONOTabControl m_TabControlFilter;
		private LASLife.Modules.ModuleFilterWheel m_ModuleFilterWheel;
						
        public PageASIFilterCalibration(SoftwarePatterns.ITSubjectEntry<int> CurrentFilterPos)
		{

			InitializeComponent();
			m_CurrentFilterPos = CurrentFilterPos;
			InitControl();
			CreateTabControlFilter();
		}

		private void InitializeComponent()
		{
			this.m_Title.Name = "m_Title";
			this.m_Description.Name = "m_Description";
			this.m_overviewEntry.Name = "m_overviewEntry";
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			//Base
			this.Name = "PageASIFilterCalibration";
			this.Controls.SetChildIndex(this.m_Title, 0);
			this.Controls.SetChildIndex(this.m_Description, 0);
			this.Controls.SetChildIndex(this.panel1, 0);
			this.ResumeLayout(false);

		}

		public override void OnShowStep()
		{
			base.OnShowStep();
			
		}

		public override void ConfirmStepChange(System.Object sender, CancelEventArgs e)
		{
			base.ConfirmStepChange( sender, e );

		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

			// The tab control only exists once CreateTabControlFilter has run, so an earlier
			// resize skips this sizing.
			if (m_TabControlFilter != null)
			{
				m_TabControlFilter.Location = new Point(0, 0);
				// Width leaves 20 px inside the left panel, and height adds 35 px for the tab
				// header and page offset. Example: panel 360 wide and module 400 high give a tab
				// control of 340 by 435.
				m_TabControlFilter.Size = new Size(m_PanelLeft.Width - 20, m_ModuleFilterWheel.Height + 35);
				// Continuing the example, the module becomes 320 wide, keeping 20 px inside the
				// tab control.
				m_ModuleFilterWheel.Width = m_TabControlFilter.Width - 20;
			}
		}
		
		protected void InitControl()
		{
		}

		protected void CreateTabControlFilter()
		{
			
			m_TabControlFilter = new RALVONOTabControl();

			System.Windows.Forms.TabPage m_TabPageFilter = new System.Windows.Forms.TabPage();

			m_TabControlFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
									| System.Windows.Forms.AnchorStyles.Left) 
									| System.Windows.Forms.AnchorStyles.Right));
			m_TabControlFilter.Controls.Add(m_TabPageFilter);
			m_TabControlFilter.Location = new System.Drawing.Point(11, 12);
			// Keeps the current header width but fixes the tab header height at 15 px.
			m_TabControlFilter.ItemSize = new Size(m_TabControlFilter.ItemSize.Width, 15);
			m_TabControlFilter.Name = "m_TabControlFilter";

			m_TabPageFilter.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(166)), ((System.Byte)(161))); ;
			m_TabPageFilter.Location = new System.Drawing.Point(4, 35);
			m_TabPageFilter.Name = "page";
			m_TabPageFilter.Size = new System.Drawing.Size(337, 541);
			m_TabPageFilter.Text = "";

            // The module is bound to the same position entry the page received.
            m_ModuleFilterWheel = new LASLife.Modules.ModuleFilterWheel(m_CurrentFilterPos);
			m_ModuleFilterWheel.WizardButtonVisibility = false;
			m_ModuleFilterWheel.AcceptButtonVisibility = true;
			m_ModuleFilterWheel.FilterSettingsVisibility = true;
			m_ModuleFilterWheel.ShiftButtonsVisibility = true;
			m_ModuleFilterWheel.Location = new Point(6, 0);
			m_TabPageFilter.Controls.Add(m_ModuleFilterWheel);
			// The tab control is added to the panel only after its page and module are fully
			// built.
			m_PanelLeft.Controls.Add(m_TabControlFilter);

		}
		
		protected void SetROISet(bool bEnable)
		{
		

		}


	} // class PageASIFilterCalibration
}
