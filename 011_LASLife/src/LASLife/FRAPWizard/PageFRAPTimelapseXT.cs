/*
 * Builds a wizard step page with one tab holding a ModuleFRAPXTTimeCourse, plus a
 * ModuleScanButtons strip in the inherited bottom panel. The constructor registers an observer on
 * the ATL CurrentRunningBlockID node, then builds the layout and adds the modules. OnResize keeps
 * the time-course module fitted to the tab, and Dispose releases the observer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.ApplicationWizard;
using VelmeTro.GUI;
using SoftwarePatterns;

using CommonDataStructures.ROIs;
using HWServerConnection;
using LASLife.Configuration;



namespace LASLife.FRAPWizard
{

	public class PageFRAPTimelapseXT : StepPage
	{

		public PageFRAPTimelapseXT()
		{
			m_Observer = SubjectManager.CreateObserver( "PageFRAPTimelapse" );
			m_Observer.UpdateEvent += OnUpdateObserver;
			m_Observer.Register( ServerStateNode_Root.Instance.Acquire.ATL.CurrentRunningBlockID );

			InitializeComponent();

			// Must follow InitializeComponent, which creates the tabPage1 that this module is
			// added to.
			CreateModuleTimeCourse( );
			CreateModuleScanButtons( );
			InitControls( );
		}



		protected override void Dispose( bool disposing )
		{
			if (m_Observer != null)
			{
				( (IDisposable) m_Observer).Dispose();
				// Clearing the field makes a repeated Dispose call skip the observer.
				m_Observer=null;
			}
			base.Dispose( disposing );
		}



		#region Designer Code

		private void InitializeComponent()
		{
			lmsTabControl1 = new VelmeTro.GUI.RALVONOTabControl();
			tabPage1 = new TabPage();
			panel1.SuspendLayout();
			panel2.SuspendLayout();
			m_PanelMain.SuspendLayout();
			lmsTabControl1.SuspendLayout();
			SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Size = new Size(784, 561);
			// 
			// m_PanelLeft
			// 
			this.m_PanelLeft.Dock = DockStyle.None;
			this.m_PanelLeft.Size = new Size(0, 0);
			// 
			// panel2
			// 
			this.panel2.Size = new Size(784, 497);
			// 
			// m_PanelBottom
			// 
			this.m_PanelBottom.Location = new Point(0, 497);
			// 
			// m_PanelMain
			// 
			this.m_PanelMain.Controls.Add(this.lmsTabControl1);
			this.m_PanelMain.Location = new Point(0, 0);
			this.m_PanelMain.Size = new Size(784, 497);
			// 
			// lmsTabControl1
			// 
			this.lmsTabControl1.AdditionalButton = false;
			this.lmsTabControl1.Anchor = ((AnchorStyles) (((AnchorStyles.Top | AnchorStyles.Left) 
				| AnchorStyles.Right)));
			this.lmsTabControl1.Controls.Add(this.tabPage1);
			this.lmsTabControl1.EnableAdditionalButton = true;
			this.lmsTabControl1.Font = new Font("UniversCond", 8F, FontStyle.Bold);
			this.lmsTabControl1.ItemSize = new Size(765, 15);
			this.lmsTabControl1.LMSContextMenu = null;
			this.lmsTabControl1.Location = new Point(8, 8);
			this.lmsTabControl1.Name = "lmsTabControl1";
			this.lmsTabControl1.SelectedIndex = 0;
			this.lmsTabControl1.Size = new Size(768, 392);
			this.lmsTabControl1.SizeMode = TabSizeMode.Fixed;
			this.lmsTabControl1.TabIndex = 1;
			// 
			// tabPage1
			// 
			this.tabPage1.BackColor = Color.FromArgb(165, 166, 161);
			this.tabPage1.Location = new Point(4, 19);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new Size(760, 369);
			this.tabPage1.TabIndex = 0;
			// 
			// PageFRAPTimelapseXT
			// 
			this.BackColor = Color.FromArgb(212, 211, 204);
			this.Name = "PageFRAPTimelapseXT";
			this.Size = new Size(800, 634);
			panel1.ResumeLayout(false);
			panel2.ResumeLayout(false);
			m_PanelMain.ResumeLayout(false);
			lmsTabControl1.ResumeLayout(false);
			ResumeLayout(false);

		}

		#endregion

		#region private methods

		private void OnUpdateObserver(object sender, EventArgs e)
		{
		
			m_Observer.HasEntryChanged( ServerStateNode_Root.Instance.Acquire.ATL.CurrentRunningBlockID );

		}

		#endregion

		#region module handling


		protected override void OnResize( EventArgs e)
		{

			base.OnResize (e);

			// The null check matters because setting Size in InitializeComponent raises a resize
			// before the module exists.
			if( m_ModuleTimeCourse != null)
			{
				m_ModuleTimeCourse.Location = new Point(5,0);
				// With the designer sizes, 768 - 15 gives a width of 753 and 369 - 5 gives a
				// height of 364.
				m_ModuleTimeCourse.Size = new Size( lmsTabControl1.Width-15, tabPage1.Height-5);
			}
		}


		public override void OnShowStep()
		{
			base.OnShowStep ();
		}


		protected void CreateModuleTimeCourse( )
		{
			m_ModuleTimeCourse = new LASLife.Modules.ModuleFRAPXTTimeCourse( );
			tabPage1.Controls.Add( m_ModuleTimeCourse);
		}


		protected void CreateModuleScanButtons( )
		{
			m_ModuleScanButtons = new Modules.ModuleScanButtons( false);
			m_ModuleScanButtons.Dock = DockStyle.Fill;
			m_ModuleScanButtons.BackColor = this.BackColor;
			m_ModuleScanButtons.Visible = true;
			m_PanelBottom.Controls.Add( m_ModuleScanButtons);
		}


		protected void InitControls( )
		{
		}
		#endregion 

		#region private variables



		private IObserver m_Observer;

		private VelmeTro.GUI.RALVONOTabControl lmsTabControl1;

		private TabPage tabPage1;

		private LASLife.Modules.ModuleScanButtons m_ModuleScanButtons;

		private LASLife.Modules.ModuleFRAPXTTimeCourse m_ModuleTimeCourse;

		#endregion
	}
}
