#region File Header

// ******************************************************************************
// 
//  Name:	PageASIFilterSetup
// 
//  Summary: ExperimentSetup page for ASIFilter 
//
// ******************************************************************************

#endregion File Header

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LASLife.ASIFilter
{
	public partial class PageASIFilterSetup
	{		
		#region Data members
		TabPages.TabControlAcquire m_TabAcquire;
		TabPages.TabControlBeamPath m_TabBeamPath;
		Modules.ModuleScanButtons m_ModuleScanButtons;
		GUISubject.SubjectNodes.CurrentScanButtonsDisableAndHide m_ScanButtonsDisableAndHide = new GUISubject.SubjectNodes.CurrentScanButtonsDisableAndHide();
		#endregion

		#region Constructor
		///-------------------------------------------------------------------
		/// <remarks>
		///	Constructor.
		/// </remarks>
		public PageASIFilterSetup()
		{
			InitializeComponent();
			InitControl();

			//
			// Create user control elements
			//
			CreateTabControlAcquire();
			CreateTabControlBeamPath();
			CreateModuleScanButtons();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (m_ScanButtonsDisableAndHide != null)
				{
					m_ScanButtonsDisableAndHide.Dispose();
				}
				m_ScanButtonsDisableAndHide = null;
			}
			base.Dispose( disposing );
		}
	
		#endregion

		#region Events
		
		public override void OnShowStep()
		{
			base.OnShowStep();
		}

		protected override void OnResize( EventArgs e )
		{
			base.OnResize(e);
			if( m_TabAcquire != null )
			{
				// Left tab
				m_TabAcquire.Location = new Point( 0, 0 );
				m_TabAcquire.Size = new Size( 336, m_PanelLeft.Height );
				
				// Main tab
				m_TabBeamPath.Location = new Point( 4, 0 );
				m_TabBeamPath.Size = new Size( m_PanelMain.Width - 4, m_PanelMain.Height );
			}
		}
		#endregion
		
		#region Initialization
		///-------------------------------------------------------------------
		/// <remarks>
		///	Init the Control.
		/// </remarks>
		protected void InitControl()
		{
		}
		
		protected void CreateTabControlAcquire()
		{
			m_TabAcquire = new TabPages.TabControlAcquire(false);
			m_TabAcquire.BackColor = this.BackColor;
			m_TabAcquire.Visible = true;
			m_TabAcquire.TabLocation = new Point( 2, 0 );
			m_TabAcquire.XOffset = 2;
			m_TabAcquire.YOffset = 2;

			m_TabAcquire.ShowExperimentPage = false;
			m_TabAcquire.SelectedIndex = 1;
			
			this.m_PanelLeft.Controls.Add( m_TabAcquire );
		}

		protected void CreateTabControlBeamPath()
		{
			m_TabBeamPath = new TabPages.TabControlBeamPath(false);
			m_TabBeamPath.BackColor = this.BackColor;
			m_TabBeamPath.Visible = true;
			m_TabBeamPath.TabLocation = new Point( 2, 0 );
			m_TabBeamPath.XOffset = 2;
			m_TabBeamPath.YOffset = 2;
			
			this.m_PanelMain.Controls.Add( m_TabBeamPath );
		}

		protected void CreateModuleScanButtons()
		{
			m_ModuleScanButtons = new Modules.ModuleScanButtons(false);
			m_ModuleScanButtons.Dock = DockStyle.Fill;
			m_ModuleScanButtons.BackColor = this.BackColor;
			m_ModuleScanButtons.Visible = true;
			m_ScanButtonsDisableAndHide.StartSeries.Hide = true;
			this.m_PanelBottom.Controls.Add( m_ModuleScanButtons );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			m_Title.Name = "m_Title";
			m_Description.Name = "m_Description";
			m_overviewEntry.Name = "m_overviewEntry";
			this.BackColor = Color.FromArgb(212, 211, 204);
			this.Name = "PageASIFilterSetup";
			Controls.SetChildIndex(panel1, 0);
			Controls.SetChildIndex(m_Title, 0);
			Controls.SetChildIndex(m_Description, 0);
            this.ResumeLayout(false);
		}
		#endregion
	}
}
