/*
 * A wizard step page that lays out an experiment tree on the left and a mosaic-merge process
 * viewer on the right, above a bottom strip for scan buttons. The constructor builds the controls
 * in InitComponents, then fills the tree container with a ModuleExperimentTree, which needs that
 * container to exist already. OnResize keeps the experiments tab control at a fixed 336-pixel
 * width and stretches the viewer tab control over the remaining area. The page owns its observer
 * and process viewer and disposes both before the base page.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.GUI;
using VelmeTro.ApplicationWizard;

using LASLife.Process;
using LASLife.Modules;
using SoftwarePatterns;

namespace LASLife.WPSWizard
{
	/// <summary>
	/// StepPage for the post processing (mosaic merge) of acquired experiments
	///</summary>

    public class PageWPSPostProcess : StepPage
	{
		#region Members

		IObserver m_Observer = null;
        private Panel panel1;
        private Panel panel2;
        private Panel panelBeamPath;
        private Panel panelAcquire;
        RALVONOTabControl m_TabControlViewer;
        RALVONOTabControl m_TabControlExperiments;
        TabPage m_TabPageExperiments;
        private TabPage m_TabPageProcess;
        private Panel panelScanButtons;

        /// <summary>
        /// Owned by this page: created in InitComponents, hosted on m_TabPageProcess, and disposed
        /// and cleared in Dispose.
        /// </summary>
        private ProcessControlMosaicMerge m_ProcessViewer;
        
        // Panels for the Experiment Tree
        private RALVONOControlPanelContainer ContainerTreeView;
        private ModuleExperimentTree ModuleExperimentTree;

		#endregion Members

		#region Constructor

		public PageWPSPostProcess()
		{
			// The call order matters: CreateExperimentTree adds to ContainerTreeView, which exists
			// only after InitComponents.
			m_Observer = SubjectManager.CreateObserver("PageWPSPostProcess");

			InitComponents();
			CreateExperimentTree();
            CreateModules();		
		}

		/// <summary>
		/// Resource Cleanup
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (m_Observer != null)
				m_Observer.Dispose();

            // The field is nulled after disposal, so a second Dispose call skips the viewer.
            if (m_ProcessViewer != null)
            {
                m_ProcessViewer.Dispose();
                m_ProcessViewer = null;
            }

			base.Dispose(disposing);
		}

		#endregion Constructor

		#region Help functions

        /// <summary>
        /// Makes a radio button match the server's current FRET SE correction image type. A button
        /// whose Tag is a correction type is checked only when that type equals the value read from
        /// the server state, and Checked is assigned only when it differs. A button with any other
        /// Tag is left untouched.
        /// </summary>
        private void CheckRadioButton(LMSRadioButton Btn)
        {
            if (Btn.Tag is BRABETIX.EFRET_SE_CorrectionType)
            {
                BRABETIX.EFRET_SE_CorrectionType buttonType = (BRABETIX.EFRET_SE_CorrectionType)Btn.Tag;

                bool isCurrentType = (buttonType == (BRABETIX.EFRET_SE_CorrectionType)
                        HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_SE.CurrentCorrectionImageType.Get());

                if (isCurrentType != Btn.Checked)
                    Btn.Checked = isCurrentType;
            }
        }

		#endregion Help functions

        #region Event Handlers

        /// <summary>
        /// Resize the modules on height change.
        /// </summary>
        private void OnModuleHeightChanged(object sender, EventArgs e)
        {
            ResizeModules();
        }


		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
            // These controls are null until InitComponents has run, so a resize before then skips
            // this layout.
            if (m_TabControlExperiments != null)
            {
                m_TabControlExperiments.Location = new Point(0, 0);
                // The width stays at 336 to match panelAcquire; the height follows the panel.
                m_TabControlExperiments.Size = new Size(336, panelAcquire.Height);

                // The viewer is inset 8 pixels from the left, so a panelBeamPath 448 pixels wide
                // gives a viewer 440 pixels wide.
                m_TabControlViewer.Location = new Point(8, 0);
                m_TabControlViewer.Size = new Size(panelBeamPath.Width - 8, panelBeamPath.Height);
                ResizeModules();
            }
		}
		#endregion Event Handlers

        private void InitComponents()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panelBeamPath = new System.Windows.Forms.Panel();
            this.m_TabControlViewer = new VelmeTro.GUI.RALVONOTabControl();
            this.m_TabPageProcess = new System.Windows.Forms.TabPage();
            this.panelAcquire = new System.Windows.Forms.Panel();
            this.m_TabControlExperiments = new VelmeTro.GUI.RALVONOTabControl();
            this.m_TabPageExperiments = new System.Windows.Forms.TabPage();
            this.ContainerTreeView = new VelmeTro.GUI.RALVONOControlPanelContainer();
            this.panelScanButtons = new System.Windows.Forms.Panel();
            this.m_ProcessViewer = new ProcessControlMosaicMerge(true);
            this.SuspendLayout();
            // 
            // m_Title
            // 
            this.m_Title.Name = "m_Title";
            this.m_Title.Size = new System.Drawing.Size(896, 20);
            // 
            // m_Description
            // 
            this.m_Description.Name = "m_Description";
            this.m_Description.Size = new System.Drawing.Size(896, 28);
            // 
            // m_overviewEntry
            // 
            this.m_overviewEntry.Name = "m_overviewEntry";
            // 
            // panel1
            // 
            this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Top 
                | System.Windows.Forms.AnchorStyles.Bottom 
                | System.Windows.Forms.AnchorStyles.Left 
                | System.Windows.Forms.AnchorStyles.Right;
            // Docked controls are laid out from the last-added back to the first, so
            // panelScanButtons takes the bottom 64 pixels before panel2 fills what remains.
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.panelScanButtons);
            this.panel1.Location = new System.Drawing.Point(8, 70);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(784, 474);
            this.panel1.TabIndex = 2;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panelBeamPath);
            // The same rule applies here: panelAcquire docks left at 336 pixels first, then
            // panelBeamPath fills the rest, which is why the fill panel is added first.
            this.panel2.Controls.Add(this.panelAcquire);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(784, 410);
            this.panel2.TabIndex = 3;
            // 
            // panelBeamPath
            // 
            this.panelBeamPath.Controls.Add(this.m_TabControlViewer);
            this.panelBeamPath.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBeamPath.Location = new System.Drawing.Point(336, 0);
            this.panelBeamPath.Name = "panelBeamPath";
            this.panelBeamPath.Size = new System.Drawing.Size(448, 410);
            this.panelBeamPath.TabIndex = 1;
            // 
            // m_TabControlViewer
            // 
            this.m_TabControlViewer.AdditionalButton = false;
            // The process viewer sits on the single viewer tab. The tab control is positioned and
            // sized in OnResize rather than here.
            this.m_TabControlViewer.Controls.Add(this.m_TabPageProcess);
            this.m_TabControlViewer.EnableAdditionalButton = true;
            this.m_TabControlViewer.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 8F, System.Drawing.FontStyle.Bold);
            this.m_TabControlViewer.ItemSize = new System.Drawing.Size(200, 15);
            this.m_TabControlViewer.LMSContextMenu = null;
            this.m_TabControlViewer.Location = new System.Drawing.Point(0, 0);
            this.m_TabControlViewer.Name = "m_TabControlViewer";
            this.m_TabControlViewer.SelectedIndex = 0;
            this.m_TabControlViewer.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.m_TabControlViewer.TabIndex = 0;
            // 
            // m_TabPageProcess
            // 
            this.m_TabPageProcess.Controls.Add(this.m_ProcessViewer);
            // 
            // panelAcquire
            // 
            this.panelAcquire.Controls.Add(this.m_TabControlExperiments);
            this.panelAcquire.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelAcquire.Location = new System.Drawing.Point(0, 0);
            this.panelAcquire.Name = "panelAcquire";
            this.panelAcquire.Size = new System.Drawing.Size(336, 410);
            this.panelAcquire.TabIndex = 0;
            // 
            // m_TabControlExperiments
            // 
            this.m_TabControlExperiments.Anchor = System.Windows.Forms.AnchorStyles.Top 
                | System.Windows.Forms.AnchorStyles.Bottom 
                | System.Windows.Forms.AnchorStyles.Left 
                | System.Windows.Forms.AnchorStyles.Right;
            this.m_TabControlExperiments.AdditionalButton = false;
            this.m_TabControlExperiments.Controls.Add(this.m_TabPageExperiments);
            this.m_TabControlExperiments.EnableAdditionalButton = true;
            this.m_TabControlExperiments.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 8F, System.Drawing.FontStyle.Bold);
            this.m_TabControlExperiments.ItemSize = new System.Drawing.Size(200, 15);
            this.m_TabControlExperiments.LMSContextMenu = null;
            // This is only the initial placement; OnResize later moves the control to (0,0) and
            // sets its size.
            this.m_TabControlExperiments.Location = new System.Drawing.Point(4, 4);
            this.m_TabControlExperiments.Size = new System.Drawing.Size(328, 402);
            this.m_TabControlExperiments.Name = "m_TabControlExperiments";
            this.m_TabControlExperiments.SelectedIndex = 0;
            this.m_TabControlExperiments.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.m_TabControlExperiments.TabIndex = 0;
            // 
            // m_TabPageExperiments
            // 
            this.m_TabPageExperiments.Controls.Add(this.ContainerTreeView);
            this.m_TabPageExperiments.Name = "m_TabPageExperiments";
            this.m_TabPageExperiments.TabIndex = 0;
            this.m_TabPageExperiments.Text = "";
            // 
            // ContainerTreeView
            // 
            this.ContainerTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ContainerTreeView.AutomaticCollapsing = false;
            this.ContainerTreeView.Font = new System.Drawing.Font("UniversCond", 8F);
            this.ContainerTreeView.Location = new System.Drawing.Point(0, 0);
            this.ContainerTreeView.Name = "ContainerTreeView";
            this.ContainerTreeView.TabIndex = 0;
            // 
            // panelScanButtons
            // 
            this.panelScanButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelScanButtons.Location = new System.Drawing.Point(0, 410);
            this.panelScanButtons.Name = "panelScanButtons";
            this.panelScanButtons.Size = new System.Drawing.Size(784, 64);
            this.panelScanButtons.TabIndex = 2;
            // 
            // PageWPSPostProcess
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.Controls.Add(this.panel1);
            this.Name = "PageFRETSECorrections";
            // Each SetChildIndex call with 0 moves a control to the front, so after these three
            // calls the front-to-back order is m_Description, m_Title, panel1.
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.m_Title, 0);
            this.Controls.SetChildIndex(this.m_Description, 0);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        protected void CreateExperimentTree()
        {
            ModuleExperimentTree = new ModuleExperimentTree();
            ContainerTreeView.Controls.Add(ModuleExperimentTree);
            // The size is taken from the container at this moment. With anchors on all sides, the
            // tree then keeps 8 pixels to the left and right, 4 at the top and 12 at the bottom as
            // the container resizes.
            ModuleExperimentTree.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;
            ModuleExperimentTree.Location = new System.Drawing.Point(8, 4);
            ModuleExperimentTree.Size = new System.Drawing.Size(ContainerTreeView.Width - 16, ContainerTreeView.Height - 16);
        }

        protected void CreateModules()
        {
        }

        protected void ResizeModules()
        {
        }
 }
}
