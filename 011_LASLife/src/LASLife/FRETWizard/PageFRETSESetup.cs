/*
 * Defines a wizard step page that assembles existing acquisition controls into the page's three
 * panels. The left panel holds an acquire tab control with an added workflow tab page, the main
 * panel holds a beam-path tab control, and the bottom panel holds the scan buttons. OnResize then
 * stretches the two tab controls to fill their panels.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Xml.Xsl;

using CommonDataStructures;
using GUISubject;
using GUILogic;
using SoftwarePatterns;
using VelmeTro.GUI;
using VelmeTro.ApplicationWizard;
using LASLife.TabPages;
using LASLife.Forms;
using LASLife.Modules;
using LASLife;


namespace LASLife.FRETWizard
{
	/// <summary>
	/// Summary description for PageFRETSESetup.
	/// </summary>
	public class PageFRETSESetup : VelmeTro.ApplicationWizard.StepPage
	{
		/// <summary>
		/// The constructor creates these four fields; OnResize reads the two tab controls.
		/// </summary>
		private LASLife.TabPages.TabControlAcquire m_TabAcquire;
		private LASLife.TabPages.TabControlBeamPath m_TabBeamPath;
		private TabPageFRETSESetupWorkflow m_ModuleWorkflow;
		private LASLife.Modules.ModuleScanButtons m_ModuleScanButtons;

		/// <summary>
		/// InitializeComponent sizes the inherited panels first, so that the Create methods add
		/// their children to panels that are already laid out.
		/// </summary>
		public PageFRETSESetup()
		{
			InitializeComponent();
			InitControl();
			CreateTabControlWorkflow();
			CreateTabControlAcquire();
			CreateTabControlBeamPath();
			CreateModuleScanButtons();
			((System.Windows.Forms.Control)(this.m_PanelLeft)).ControlRemoved += new System.Windows.Forms.ControlEventHandler(this.m_PanelLeft_ControlRemoved);
		}

		public override void OnShowStep()
		{
			base.OnShowStep();
		}

		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize (e);
			// The designer sizing in InitializeComponent can raise OnResize before the tab
			// controls exist, and this check skips layout in that case.
			if (m_TabAcquire != null)
			{
				m_TabAcquire.Location = new System.Drawing.Point(0, 0);
				// The width 336 matches the width that InitializeComponent gives m_PanelLeft.
				m_TabAcquire.Size = new Size(336, m_PanelLeft.Height);
				
				m_TabBeamPath.Location = new System.Drawing.Point(4, 0);
				// Inset 4 px from the main panel's left edge, with the width reduced by the same 4
				// px so the control still ends at the right edge.
				m_TabBeamPath.Size = new Size(m_PanelMain.Width-4, m_PanelMain.Height);
			}
		}

		protected void InitControl ()
		{
		}


		protected void CreateTabControlWorkflow ()
		{
		}

		protected void CreateTabControlAcquire ()
		{
			m_TabAcquire = new TabControlAcquire(false);
			m_TabAcquire.BackColor = this.BackColor;
			m_TabAcquire.Visible = true;
			m_TabAcquire.TabLocation = new System.Drawing.Point(2, 0);
			m_TabAcquire.XOffset = 2;
			m_TabAcquire.YOffset = 2;
			m_TabAcquire.ShowExperimentPage = false;
			// Chooses the second tab before the workflow page is inserted. Which page ends up
			// shown depends on how InsertWorkflowTabPage reorders the tabs.
			m_TabAcquire.SelectedIndex = 1;

			m_ModuleWorkflow = new TabPageFRETSESetupWorkflow();
			// The workflow page is inserted as an extra tab of the acquire control rather than
			// added to a panel directly.
			m_TabAcquire.InsertWorkflowTabPage ("Workflow", m_ModuleWorkflow, true);
			this.m_PanelLeft.Controls.Add(m_TabAcquire);
		}
		
		protected void CreateTabControlBeamPath ()
		{
			m_TabBeamPath = new TabControlBeamPath (false);

			m_TabBeamPath.BackColor = this.BackColor;
			m_TabBeamPath.Visible = true;
			m_TabBeamPath.TabLocation = new System.Drawing.Point(2, 0);
			m_TabBeamPath.XOffset = 2;
			m_TabBeamPath.YOffset = 2;
			this.m_PanelMain.Controls.Add(m_TabBeamPath);
		}
		
		protected void CreateModuleScanButtons ()
		{
			m_ModuleScanButtons = new ModuleScanButtons(false);
			m_ModuleScanButtons.Dock = System.Windows.Forms.DockStyle.Fill;
			m_ModuleScanButtons.BackColor = this.BackColor;
			m_ModuleScanButtons.Visible = true;
			this.m_PanelBottom.Controls.Add(m_ModuleScanButtons);
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Size = new System.Drawing.Size(784, 471);
			// 
			// m_PanelLeft
			// 
			this.m_PanelLeft.Size = new System.Drawing.Size(336, 407);
			// 
			// panel2
			// 
			this.panel2.Size = new System.Drawing.Size(784, 407);
			// 
			// m_PanelBottom
			// 
			this.m_PanelBottom.Location = new System.Drawing.Point(0, 407);
			// 
			// m_PanelMain
			// 
			this.m_PanelMain.Size = new System.Drawing.Size(448, 407);
			// 
			// PageFRETSESetup
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte) (212)), ((System.Byte) (211)), ((System.Byte) (204)));
			this.Name = "PageFRETSESetup";
			this.Size = new System.Drawing.Size(800, 545);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
		
		private void m_PanelLeft_ControlRemoved(object sender, System.Windows.Forms.ControlEventArgs e)
		{
			Console.WriteLine ("");
		}
	}
}
