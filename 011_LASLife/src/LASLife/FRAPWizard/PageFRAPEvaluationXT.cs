/*
 * Places two shared quantification tab controls inside a wizard page: a tools tab in the left
 * panel and a main tab in the main panel. Both controls are looked up by name from the GUIManager
 * registry after the designer layout exists. OnResize sizes each control to fill its panel,
 * leaving a 4-pixel strip for the collapsible splitter between the panels. Dispose detaches both
 * controls before the base dispose, so the page's own disposal does not dispose them along with
 * its children.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using SoftwarePatterns;
using LASLife.GUI;
using LASLife.TabPages;

namespace LASLife.FRAPWizard
{
	/// <summary>
	/// Wizard page for the FRAP evaluation, hosting the quantification tab controls.
	/// </summary>
	public class PageFRAPEvaluationXT : VelmeTro.ApplicationWizard.StepPage
	{

		private TabControlQuantifyMain m_TabControlMain;

		private TabControlQuantifyTools m_TabControlTools;

		private VelmeTro.GUI.LMSCollapsibleSplitter ralvonoCollapsibleSplitter1;
		public PageFRAPEvaluationXT()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			CreateTabControlMain();
			CreateTabControlTools();
		}

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Removing the shared controls first keeps the WinForms container dispose from
				// disposing them, so the registry can hand them out again.
				m_PanelMain.Controls.Remove(m_TabControlMain);
				m_PanelLeft.Controls.Remove(m_TabControlTools);
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Designer generated code

		private void InitializeComponent()
		{
			this.ralvonoCollapsibleSplitter1 = new VelmeTro.GUI.LMSCollapsibleSplitter();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Location = new System.Drawing.Point(8, 64);
			this.panel1.Size = new System.Drawing.Size(784, 502);
			// 
			// m_PanelLeft
			// 
			this.m_PanelLeft.Size = new System.Drawing.Size(336, 502);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.ralvonoCollapsibleSplitter1);
			this.panel2.Size = new System.Drawing.Size(784, 502);
			this.panel2.Controls.SetChildIndex(this.m_PanelLeft, 0);
			this.panel2.Controls.SetChildIndex(this.m_PanelMain, 0);
			this.panel2.Controls.SetChildIndex(this.ralvonoCollapsibleSplitter1, 0);
			// 
			// m_PanelBottom
			// 
			this.m_PanelBottom.Dock = System.Windows.Forms.DockStyle.None;
			this.m_PanelBottom.Location = new System.Drawing.Point(343, 416);
			this.m_PanelBottom.Size = new System.Drawing.Size(0, 0);
			// 
			// m_PanelMain
			// 
			this.m_PanelMain.Size = new System.Drawing.Size(448, 502);
			this.m_PanelMain.TabIndex = 2;
			// 
			// ralvonoCollapsibleSplitter1
			// 
			this.ralvonoCollapsibleSplitter1.AnimationDelay = 20;
			this.ralvonoCollapsibleSplitter1.AnimationStep = 20;
			this.ralvonoCollapsibleSplitter1.BorderStyle3D = false;
			this.ralvonoCollapsibleSplitter1.ControlToHide = this.m_PanelLeft;
			this.ralvonoCollapsibleSplitter1.Cursor = System.Windows.Forms.Cursors.Hand;
			this.ralvonoCollapsibleSplitter1.ExpandParentForm = false;
			this.ralvonoCollapsibleSplitter1.RALVONOContextMenu = null;
			this.ralvonoCollapsibleSplitter1.Location = new System.Drawing.Point(336, 0);
			this.ralvonoCollapsibleSplitter1.Name = "ralvonoCollapsibleSplitter1";
			this.ralvonoCollapsibleSplitter1.Scaling = false;
			this.ralvonoCollapsibleSplitter1.ScalingWithoutControl = false;
			this.ralvonoCollapsibleSplitter1.State = VelmeTro.GUI.SplitterState.Locked;
			this.ralvonoCollapsibleSplitter1.TabIndex = 1;
			this.ralvonoCollapsibleSplitter1.TabStop = false;
			this.ralvonoCollapsibleSplitter1.UseAnimations = false;
			this.ralvonoCollapsibleSplitter1.VisualStyle = VelmeTro.GUI.VisualStyles.Encompass;
			// 
			// PageFRAPEvaluationXT
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.Name = "PageFRAPEvaluation";
			this.Size = new System.Drawing.Size(800, 570);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region Events

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			// Runs during designer layout too, before CreateTabControlMain has assigned the field,
			// so the null check skips that early resize.
			if(m_TabControlMain != null)
			{
				m_TabControlTools.Location = new Point(0, 0);
				// The 4-pixel width reduction keeps the tools tab clear of the splitter on the
				// panel's right edge.
				m_TabControlTools.Size = new Size(m_PanelLeft.Width - 4, m_PanelLeft.Height);
				m_TabControlMain.Location = new Point(4, 0);
				m_TabControlMain.Size = new Size(m_PanelMain.Width - 4, m_PanelMain.Height);
			}
		}
		#endregion


		#region initialization

		protected void InitControl()
		{
		}
		#endregion

		#region GUI
		protected void CreateTabControlMain()
		{
			try
			{
				// A registered control of another type raises an InvalidCastException here, which
				// the catch block below writes to the debug tracer.
				m_TabControlMain = (TabControlQuantifyMain)GUIManager.Instance().GetRegisteredControl("TabControlQuantifyMain");
				if(m_TabControlMain != null)
				{
					m_PanelMain.Controls.Add(m_TabControlMain);
					m_TabControlMain.Anchor = AnchorStyles.Top|AnchorStyles.Bottom|AnchorStyles.Left|AnchorStyles.Right;
					m_TabControlMain.Location = new Point(0,0);
				}
			}
			catch(Exception ex)
			{
				SoftwarePatterns.DebugTracer dt = new SoftwarePatterns.DebugTracer();
				dt.Write(ex.Message);
				dt.Trace();
			}
		}
		protected void CreateTabControlTools()
		{
			try
			{
				m_TabControlTools = (TabControlQuantifyTools)GUIManager.Instance().GetRegisteredControl("TabControlQuantifyTools");
				m_PanelLeft.Controls.Add(m_TabControlTools);
				if(m_TabControlTools != null)
				{
					m_TabControlTools.Anchor = AnchorStyles.Top|AnchorStyles.Bottom|AnchorStyles.Left|AnchorStyles.Right;
					m_TabControlTools.Location = new Point(4, 0);
				}
			}
			catch(Exception ex)
			{
				SoftwarePatterns.DebugTracer dt = new SoftwarePatterns.DebugTracer();
				dt.Write(ex.Message);
				dt.Trace();
			}
		}
		#endregion

	}
}
