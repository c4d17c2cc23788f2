using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using VelmeTro.ApplicationWizard;


namespace LASLife.NewFCSWizard
{
	/// <summary>
	/// PageFCSCorring contains the controls to change Corring.
	/// </summary>
	public class PageFCSCorring : StepPage
	{
		// FCSWizard main GUI
		FCSWizardPanel m_WizardMainPanel;

		// Constructor
		public PageFCSCorring(FCSWizardPanel parentForm)
		{
			// Must be set before InitControl and OnShowStep, which position controls owned by this
			// panel.
			m_WizardMainPanel = parentForm;

			InitializeComponent();
			InitControl();
		}

		// Show this page
		public override void OnShowStep()
		{
			if (m_WizardMainPanel != null)
			{
				// Move tab pages to fcs panel
				// Panel 1 - Component Modules for acquiring...
				m_WizardMainPanel.TabAcquire.Parent		= m_PanelLeft;
				// Panel 2 - stop & go
				m_WizardMainPanel.TabBeamPath.Parent	= m_PanelMain;
				// Always shows the first beam path tab whenever this step is displayed.
				m_WizardMainPanel.TabBeamPath.SelectedIndex = 0;
				
				// Move ScanButtons to this panel
				LASLife.Modules.ModuleScanButtons.Instance.IsAtlLiveClockVisible = false;
				LASLife.Modules.ModuleScanButtons.Instance.BackColor = this.BackColor;
				LASLife.Modules.ModuleScanButtons.Instance.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
				// Places the shared scan buttons 10 pixels below the bottom panel, reparented onto
				// this page.
				LASLife.Modules.ModuleScanButtons.Instance.Location = new System.Drawing.Point(0, m_PanelBottom.Bottom + 10);
				LASLife.Modules.ModuleScanButtons.Instance.Size = m_PanelBottom.Size;
				// The scan buttons are a single shared instance, so reparenting here takes them
				// away from their previous parent.
				LASLife.Modules.ModuleScanButtons.Instance.Parent = this;
				LASLife.Modules.ModuleScanButtons.Instance.BringToFront();
			}
		}

		// Free the allocated ressources
		protected override void Dispose(bool disposing)
		{
			// Move TabPages back on real panels
			m_PanelMain.Controls.Remove(m_WizardMainPanel.TabBeamPath);
			// Tabs are removed before base.Dispose so they are not disposed along with this page.
			m_PanelLeft.Controls.Remove(m_WizardMainPanel.TabAcquire);
			// This tab page is on m_WizardMainPanel.TabBeamPath - already
			// disposed above.
			m_PanelLeft.Controls.Remove(m_WizardMainPanel.TabSetupMeasurement);

			// Remove Parent from ScanButtons 
			// (panel is owned by WelcomePage)
			LASLife.Modules.ModuleScanButtons.Instance.Parent = null;

			// Call Base class
			base.Dispose(disposing);
			// Remove All controls
			this.Controls.Clear();
			// Null it
			m_WizardMainPanel	= null;
		}

		// Resize is much easier than docking
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			if (m_WizardMainPanel != null)
			{
				m_WizardMainPanel.TabAcquire.Location			= new System.Drawing.Point(0, 0);
				// Keeps the acquire tab at a fixed width of 336 and stretches only its height.
				m_WizardMainPanel.TabAcquire.Size				= new System.Drawing.Size(336, m_PanelLeft.Height);
				m_WizardMainPanel.TabBeamPath.Location			= new System.Drawing.Point(4, 0);
				// A 4 pixel left gap is taken from the beam path tab's width.
				m_WizardMainPanel.TabBeamPath.Size				= new System.Drawing.Size(m_PanelMain.Width - 4, m_PanelMain.Height);
				LASLife.Modules.ModuleScanButtons.Instance.Location=new System.Drawing.Point(0, m_PanelBottom.Bottom + 10);
				LASLife.Modules.ModuleScanButtons.Instance.Size = m_PanelBottom.Size;
			}
		}

		// Some control properties have to be set programmatically
		protected void InitControl()
		{
			// Move Scan Buttons to bottom panel
			LASLife.Modules.ModuleScanButtons.Instance.BackColor	= this.BackColor;
			LASLife.Modules.ModuleScanButtons.Instance.Anchor		= AnchorStyles.Bottom | AnchorStyles.Left;
			LASLife.Modules.ModuleScanButtons.Instance.Location	= new System.Drawing.Point(0, 0);
			LASLife.Modules.ModuleScanButtons.Instance.Size		= m_PanelBottom.Size;
			LASLife.Modules.ModuleScanButtons.Instance.Parent		= m_PanelBottom;
			LASLife.Modules.ModuleScanButtons.Instance.BringToFront();
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_Title
			// 
			this.m_Title.Name = "m_Title";
			// 
			// m_Description
			// 
			this.m_Description.Name = "m_Description";
			// 
			// m_overviewEntry
			// 
			this.m_overviewEntry.Name = "m_overviewEntry";
			// 
			// PageFRETSESetup
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.Name = "PageFRETSESetup";
			this.Controls.SetChildIndex(this.panel1, 0);
			this.Controls.SetChildIndex(this.m_Title, 0);
			this.Controls.SetChildIndex(this.m_Description, 0);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
