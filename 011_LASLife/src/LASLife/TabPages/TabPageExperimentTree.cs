using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.GUI;

using SoftwarePatterns;
using GUISubject;

using LASLife.Modules;
using LASLife.GUI;
using LASLife.Process;

namespace LASLife.TabPages
{
	/// <summary>
	/// Hosts the experiment tree module inside a container that fills this page, inset by an 8
	/// pixel margin on every side.
	/// </summary>
	public class TabPageExperimentTree : VelmeTro.GUI.RALVONOPanel
	{
		private RALVONOControlPanelContainer	m_ContainerTreeView;
		private ModuleExperimentTree		m_ModuleExperimentTree;
		private System.ComponentModel.IContainer components;

		public TabPageExperimentTree()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();			
			// Must follow InitializeComponent, which sets the 336x461 size the container copies.
			CreateModuleTreeView();
		}

		private void CreateModuleTreeView()
		{
			// Create and configure Container for TreeView Module
			m_ContainerTreeView						= new RALVONOControlPanelContainer();
			// Left off so the nested module keeps its full size when the container resizes.
			m_ContainerTreeView.AutomaticCollapsing	= false;				// Important for nested auto resize functionality
			m_ContainerTreeView.Dock				= DockStyle.Fill;
			m_ContainerTreeView.Font				= new Font("UniversCond", 8);
			m_ContainerTreeView.Location			= new System.Drawing.Point(0, 0);
			m_ContainerTreeView.Name				= "m_ContainerTreeView";
			m_ContainerTreeView.Size				= new System.Drawing.Size(336, 461);
			m_ContainerTreeView.TabIndex			= 0;

			// Create ModuleTreeView
			m_ModuleExperimentTree						= new ModuleExperimentTree();
			m_ModuleExperimentTree.Anchor				= AnchorStyles.Top | AnchorStyles.Bottom | 
														  AnchorStyles.Left | AnchorStyles.Right;
			m_ModuleExperimentTree.Location				= new Point(8, 8);
			// An 8 pixel margin on each side takes 16 from each dimension, so 336x461 gives
			// 320x445.
			m_ModuleExperimentTree.Size					= new Size(m_ContainerTreeView.Width - 16,
				m_ContainerTreeView.Height - 16);
			// Add module to Container
			m_ContainerTreeView.Controls.Add(m_ModuleExperimentTree);
			
			// Add container to Controls
			this.Controls.Add(m_ContainerTreeView); 
		}

		/// <summary>
		/// Re-applies the 8 pixel inset; the null check covers resize events raised before
		/// CreateModuleTreeView has run.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			if (m_ModuleExperimentTree != null)
			{
				m_ModuleExperimentTree.Location			= new Point(8, 8);
				m_ModuleExperimentTree.Size				= new Size(m_ContainerTreeView.Width - 16,
					m_ContainerTreeView.Height - 16);
			}
			base.OnResize(e);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// TabPageExperimentTree
			// 
			this.Name = "TabPageExperimentTree";
			this.Size = new System.Drawing.Size(336, 461);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
