/*
 * Provides one wizard page that embeds the quantification tab controls. A tools tab control goes
 * in the left panel and a main tab control goes in the main panel, and a collapsible splitter can
 * hide the left panel. The constructor turns off the base frame layout, runs the designer setup,
 * then creates the two tab controls. OnResize then keeps the controls aligned to their panels.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using VelmeTro.ApplicationWizard;
using LASLife.TabPages;
using Quantification;
using SoftwarePatterns;
using GUILogic;

namespace LASLife.FRAPWizard
{
	/// <summary>
	/// Zusammenfassung für PageEvaluation.
	/// </summary>
	public class PageFRAPEvaluation : StepPage
	{
		private TabControlQuantifyMain m_TabControlMain = null;
		private TabControlQuantifyTools m_TabControlTools = null;
		private VelmeTro.GUI.LMSCollapsibleSplitter lmsCollapsibleSplitter1;

		public PageFRAPEvaluation()
		{
			// This is set before InitializeComponent, so the base class has it when the designer
			// layout runs.
			m_SetFrameLayout = false;

			//
			// Erforderlich für die Unterstützung des Windows Forms-Designers
			//
			InitializeComponent();

			// The main control is created before the tools control; OnResize uses the main
			// control's existence as its signal that layout can start.
			CreateTabControlMain();
			CreateTabControlTools();
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Bereinigen, alle verwendeten Ressourcen freigeben
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lmsCollapsibleSplitter1 = new VelmeTro.GUI.LMSCollapsibleSplitter(); 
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
			this.panel2.Controls.Add(this.lmsCollapsibleSplitter1); 
			this.panel2.Size = new System.Drawing.Size(784, 502); 
			this.panel2.Controls.SetChildIndex(this.m_PanelLeft, 0); 
			this.panel2.Controls.SetChildIndex(this.m_PanelMain, 0); 
			this.panel2.Controls.SetChildIndex(this.lmsCollapsibleSplitter1, 0); 
			// 
			// m_PanelBottom
			// 
			this.m_PanelBottom.Dock = DockStyle.None; 
			this.m_PanelBottom.Location = new System.Drawing.Point(343, 416); 
			this.m_PanelBottom.Size = new System.Drawing.Size(0, 0); 
			// 
			// m_PanelMain
			// 
			this.m_PanelMain.Size = new System.Drawing.Size(448, 502); 
			this.m_PanelMain.TabIndex = 2; 
			// 
			// lmsCollapsibleSplitter1
			// 
			this.lmsCollapsibleSplitter1.AnimationDelay = 20; 
			this.lmsCollapsibleSplitter1.AnimationStep = 20; 
			this.lmsCollapsibleSplitter1.BorderStyle3D = false; 
			this.lmsCollapsibleSplitter1.ControlToHide = this.m_PanelLeft; 
			this.lmsCollapsibleSplitter1.Cursor = System.Windows.Forms.Cursors.Hand; 
			this.lmsCollapsibleSplitter1.ExpandParentForm = false; 
			this.lmsCollapsibleSplitter1.LMSContextMenu = null; 
			this.lmsCollapsibleSplitter1.Location = new System.Drawing.Point(336, 0); 
			this.lmsCollapsibleSplitter1.Name = "lmsCollapsibleSplitter1"; 
			this.lmsCollapsibleSplitter1.Scaling = false; 
			this.lmsCollapsibleSplitter1.ScalingWithoutControl = false; 
			this.lmsCollapsibleSplitter1.State = VelmeTro.GUI.SplitterState.Expanded; 
			this.lmsCollapsibleSplitter1.TabIndex = 1; 
			this.lmsCollapsibleSplitter1.TabStop = false; 
			this.lmsCollapsibleSplitter1.UseAnimations = false; 
			this.lmsCollapsibleSplitter1.VisualStyle = VelmeTro.GUI.VisualStyles.Default; 
			// 
			// PageEvaluation
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204))); 
			this.Name = "PageFRAPEvaluation"; 
			this.Size = new System.Drawing.Size(800, 570); 
			this.panel1.ResumeLayout(false); 
			this.panel2.ResumeLayout(false); 
			this.ResumeLayout(false); 

		}
		#endregion


		#region Basisfunktionen
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			// Resizes during construction, before the tab controls exist, skip the layout step.
			if( m_TabControlMain!=null)
			{
				m_TabControlTools.Location = new Point(0, 0);
				// The 4 pixels on the right of the tools control and on the left of the main
				// control keep a gap on each side of the splitter.
				m_TabControlTools.Size = new Size(m_PanelLeft.Width-4, m_PanelLeft.Height);

				m_TabControlMain.Location = new Point(4, 0);
				m_TabControlMain.Size = new Size(m_PanelMain.Width-4, m_PanelMain.Height);
			}
		}
		#endregion

		#region Initialisierung
		protected void InitControl()
		{
		}

		protected void CreateTabControlMain()
		{
			try
			{
				// If construction throws, the message is traced and the field stays null, so
				// OnResize skips layout.
				m_TabControlMain = new TabControlQuantifyMain(false);

				if ( m_TabControlMain!=null )
				{
					m_TabControlMain.Visible=true;
					m_PanelMain.Controls.Add( m_TabControlMain);					
					m_TabControlMain.Anchor = 
						AnchorStyles.Top | 
						AnchorStyles.Bottom | 
						AnchorStyles.Left | 
						AnchorStyles.Right;
					m_TabControlMain.Location = new Point(0,0);
				}
			}
			catch(Exception exp)
			{
				DebugTracer tracer	= new DebugTracer();
				tracer.Write(exp.Message);
				tracer.Trace();
			}
		}

		protected void CreateTabControlTools()
		{
			try
			{
				// As with the main control, a failure here is traced and the page keeps no tools
				// control.
				m_TabControlTools = new TabControlQuantifyTools(false);
				m_PanelLeft.Controls.Add( m_TabControlTools);

				if (m_TabControlTools!=null) 
				{
					m_TabControlTools.Visible=true;
					m_TabControlTools.Anchor = 
						AnchorStyles.Top | 
						AnchorStyles.Bottom | 
						AnchorStyles.Left | 
						AnchorStyles.Right;
					m_TabControlTools.Location = new Point(4,0);
				}
			}
			catch(Exception exp)
			{
				DebugTracer tracer	= new DebugTracer();
				tracer.Write(exp.Message);
				tracer.Trace();
			}
		}
		#endregion 
	}
}
