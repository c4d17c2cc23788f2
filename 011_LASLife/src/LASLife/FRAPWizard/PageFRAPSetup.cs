/*
 * Builds the FRAP setup step of a wizard by placing three child controls in panels that StepPage
 * provides: an acquire tab control in the left panel, a beam-path tab control in the main panel,
 * and a scan-button module that fills the bottom panel. The constructor creates them in that order
 * after the designer layout is applied. OnResize then keeps both tab controls sized to their
 * panels.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using HWServerConnection;
using VelmeTro.ApplicationWizard;

using LASLife.TabPages;
using LASLife.Modules;

using VelmeTro.GUI;

namespace LASLife.FRAPWizard
{
	public class PageFRAPSetup : StepPage
	{
        TabControlAcquire m_TabAcquire;
        TabControlBeamPath m_TabBeamPath;
        ModuleScanButtons m_ModuleScanButtons;

		public PageFRAPSetup()
		{
			InitializeComponent();
            InitControl();
            CreateTabControlAcquire();
            CreateTabControlBeamPath();
            CreateModuleScanButtons();
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		#region Overrides
		public override void OnShowStep()
		{
			base.OnShowStep();
		}

		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize (e);
            // The null check skips layout for resize events raised before the constructor has
            // created the tab controls. Both tabs are created one after the other with nothing in
            // between, so checking one covers both.
            if (m_TabAcquire != null)
            {
                m_TabAcquire.Location = new Point(0, 0);
                // The width is fixed at 336, the same as the designer width of m_PanelLeft, while
                // the height follows the panel.
                m_TabAcquire.Size = new Size(336, m_PanelLeft.Height);

                m_TabBeamPath.Location = new Point(4, 0);
                // The 4 pixel left offset is taken off the width, so the beam-path tabs still end
                // at the right edge of m_PanelMain.
                m_TabBeamPath.Size = new Size(m_PanelMain.Width - 4, m_PanelMain.Height);
            }
		}
		#endregion

		private void InitializeComponent()
		{
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Size = new System.Drawing.Size(784, 495);
            // 
            // m_PanelLeft
            // 
            this.m_PanelLeft.Size = new System.Drawing.Size(336, 431);
            // 
            // panel2
            // 
            this.panel2.Size = new System.Drawing.Size(784, 431);
            // 
            // m_PanelBottom
            // 
            this.m_PanelBottom.Location = new System.Drawing.Point(0, 431);
            // 
            // m_PanelMain
            // 
            this.m_PanelMain.Size = new System.Drawing.Size(448, 431);
            // 
            // PageFRAPSetup
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.Name = "PageFRAPSetup";
            this.Size = new System.Drawing.Size(800, 569);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

		}

        #region Private Methods

        protected void InitControl()
        {
        }

        protected void CreateTabControlAcquire()
        {
            m_TabAcquire = new TabControlAcquire(false);
            m_TabAcquire.BackColor = this.BackColor;
            m_TabAcquire.Visible = true;
            m_TabAcquire.TabLocation = new Point(2, 0);

            m_TabAcquire.XOffset = 2;
            m_TabAcquire.YOffset = 2;
            m_TabAcquire.ShowExperimentPage = false;
            m_TabAcquire.SelectedIndex = 1;
            this.m_PanelLeft.Controls.Add(m_TabAcquire);
        }
        protected void CreateTabControlBeamPath()
        {
            m_TabBeamPath = new TabControlBeamPath(false);
            m_TabBeamPath.BackColor = this.BackColor;
            m_TabBeamPath.Visible = true;
            m_TabBeamPath.TabLocation = new Point(2, 0);

            m_TabBeamPath.XOffset = 2;
            m_TabBeamPath.YOffset = 2;
            this.m_PanelMain.Controls.Add(m_TabBeamPath);
        }
        protected void CreateModuleScanButtons()
        {
            m_ModuleScanButtons = new ModuleScanButtons(false);
            m_ModuleScanButtons.Dock = DockStyle.Fill;
            m_ModuleScanButtons.BackColor = this.BackColor;
            m_ModuleScanButtons.Visible = true;
            this.m_PanelBottom.Controls.Add(m_ModuleScanButtons);
        }

        #endregion
    }
}
