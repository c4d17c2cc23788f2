/*
 * Side panel with three tabs: an experiment tree container, a process tools page and a batch page.
 * Most of its logic builds the list of process tool nodes and publishes it through
 * ProcessSubjectNode.ProcessTreeNodes followed by SubjectManager.Update. The list is rebuilt when
 * a license change post message arrives, and when the ELF flag or the AF6000E-without-license flag
 * changes. The same observer switches the selected tab when ProcessTabActive changes. The two
 * modules are created before InitializeComponent but can only be placed into their pages after it
 * has run, because the pages are created there.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using GUISubject;
using VelmeTro.GUI;
using VelmeTro.General;
using LASLife.GUI;
using LASLife.Configuration;
using LASLife.Modules;
using ResLibrary;
using SoftwarePatterns;
using CommonDataStructures;
using CommonDataStructures.License;
using HWServerConnection;

namespace LASLife.Process
{
	public class ProcessPanelSide : LMSTabPanel
	{
		private RALVONOTabControl ralvonoTabControl1 ;
		private RALVONOControlPanelContainer ContainerTreeView;
		private RALVONOTabPage tabPageExpTree;
        private RALVONOTabPage tabPageTools;
		private RALVONOTabPage tabPageBatch;
		private ModuleProcessTree ModuleProcessTree;
		private ModuleBatch m_moduleBatch;

		/// <summary>
		/// Held so that the observer handler and CreateProcessTree work on the same subject
		/// entries.
		/// </summary>
		private ProcessSubjectNode m_ProcessSubject = null;
		/// <summary>
		/// Created in the constructor; Dispose disposes it and sets it to null, but only when
		/// disposing is true.
		/// </summary>
		private IObserver m_Observer = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public ProcessPanelSide()
		{
			// InitializeComponent does not create these two modules. They are added to the tools
			// and batch pages later in this constructor.
			ModuleProcessTree = new ModuleProcessTree(); 
			m_moduleBatch = new ModuleBatch();
			
			// Required for Windows Form Designer support.
			InitializeComponent();
			
			// register updater observer
			m_ProcessSubject = ProcessSubjectNode.Instance;
			// A single UpdateEvent handler serves all three registrations. OnUpdateObserver tells
			// them apart with HasEntryChanged.
			m_Observer = SubjectManager.CreateObserver("ProcessPanelSide");
			m_Observer.UpdateEvent += new ObserverUpdateHandler( OnUpdateObserver );
			m_Observer.Register(m_ProcessSubject.ProcessTabActive);
			m_Observer.Register(GUISubjectNode.Instance.IsProductCodeELF);
			// rebuild the tools tree if the lights are not connected anymore
			m_Observer.Register(GUISubjectNode.Instance.IsAF6000EWithoutLicense);
		
			// register experiment tree container
			GUIManager.Instance().RegisterGUIElement( this );
			ContainerTreeView.Name = "ProcessPanelSideExperimentContainer";
			GUIManager.Instance().RegisterGUIElement( ContainerTreeView );
            // The handler is attached before the experiment tree is added. That tree is therefore
            // laid out by ContainerTreeView_ControlAdded, like any tree added later, provided its
            // Name is ModuleExperimentTree.
            ContainerTreeView.ControlAdded += new ControlEventHandler(ContainerTreeView_ControlAdded);
            // The page's own experiment tree, as the quantify tools have theirs.
            ContainerTreeView.Controls.Add(new ModuleExperimentTree());
            this.tabPageTools.Controls.Add(this.ModuleProcessTree);
            //
            // ModuleProcessTree
            //
			this.ModuleProcessTree.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
				| AnchorStyles.Left)
				| AnchorStyles.Right));
            this.ModuleProcessTree.Location = new System.Drawing.Point(8, 8);
            // Sized from ContainerTreeView rather than the tools page. All three pages and the
            // container are 337 by 541 in InitializeComponent, so this gives 321 by 525, an 8
            // pixel margin on each side. The anchor then follows later resizes.
            this.ModuleProcessTree.Size = new System.Drawing.Size(ContainerTreeView.Width-16, ContainerTreeView.Height-16);

			this.tabPageBatch.Controls.Add(this.m_moduleBatch);
			//
			// m_moduleBatch
			//
			this.m_moduleBatch.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
				| AnchorStyles.Left)
				| AnchorStyles.Right));
			this.m_moduleBatch.Location = new System.Drawing.Point(8, 8);
			this.m_moduleBatch.Size = new System.Drawing.Size(ContainerTreeView.Width-16, ContainerTreeView.Height-16);

			// Replaces the font assigned in InitializeComponent.
			ralvonoTabControl1.Font = FontHelper.GetUnivers57Font( 8.0f, System.Drawing.FontStyle.Bold );

			// Only the experiment tab caption is localised here; the Tools and Batch captions keep
			// their designer text.
			tabPageExpTree.Text = ResObj.Instance.GetString("ID_TabControl_QuantifyTools_TabPageExperiment");

			// Builds and publishes the tree once at startup. Later rebuilds come from
			// OnLicense_Changed and OnUpdateObserver.
			CreateProcessTree();

			// register to license changed for processtree adaption
			PostMessage_LicenseChanged.GetHandler().Event += new PostMessageChangeHandler(OnLicense_Changed);
		}

		/// <summary>
		/// Post message hander for 'license changed'
		/// </summary>
		private void OnLicense_Changed(object source, PostMessageArgs Args)
		{
			// Rebuilds and republishes the whole node list from scratch; earlier nodes are not
			// reused.
			CreateProcessTree();
		}

        /// <summary>
        /// Resize the added modules automatically
        /// </summary>
        private void ContainerTreeView_ControlAdded(object sender, ControlEventArgs e)
        {
            Control ctrl = e.Control;
            // Only a control named ModuleExperimentTree gets this layout. Any other added control
            // keeps its own anchor, location and size.
            if( ctrl.Name == "ModuleExperimentTree" )
            {
                ctrl.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) 
                    | AnchorStyles.Left) 
                    | AnchorStyles.Right));
                ctrl.Location = new System.Drawing.Point(8, 8);
                // Uses the container's current size, so a tree added after a resize still fits
                // with the 8 pixel margin.
                ctrl.Size = new System.Drawing.Size(ContainerTreeView.Width-16, ContainerTreeView.Height-16);
            }
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Unsubscribed before the disposing check, so the handler is removed on both dispose
			// paths. A new delegate over the same instance method compares equal to the one added,
			// so this removes it.
			PostMessage_LicenseChanged.GetHandler().Event -= new PostMessageChangeHandler(OnLicense_Changed);
			if( disposing )
			{
				GUIManager.Instance().UnRegisterGUIElement( this );

				if (this.m_Observer != null)
				{
					this.m_Observer.Dispose();
					this.m_Observer = null;
				}
			}
			base.Dispose( disposing );
		}

		private TreeNode CreateProcessToolNode(string processToolID)
		{
            // In the free version only ID_Process_AdjustColour counts as licensed; outside it,
            // every tool does. A licensed node carries its ID in Tag. Any other node keeps a null
            // Tag and gets a grey background.
            bool licenseAvailable = processToolID.CompareTo("ID_Process_AdjustColour") == 0;
            licenseAvailable = licenseAvailable || (!LicenseHelper.IsFreeVersion);
		    TreeNode treeNode = new TreeNode(ResObj.Instance.GetString(processToolID));
		    if (licenseAvailable)
		    {
		        treeNode.Tag = processToolID;
            }
			else
			{
				treeNode.BackColor = Color.Gray;
			}
			return treeNode;
		}

        private void CreateProcessTree()
        {
            LicenseHelper licenseHelper = new LicenseHelper();
			ArrayList nodes = new ArrayList();
			TreeNode treeNode = null;

			// Both flags are read once per rebuild. bELF is true when either the ELF product code
			// entry or the AF6000E-without-license entry is set, which are the two entries the
			// observer rebuilds on.
			bool bConfocal = (bool)ServerStateNode_Root.Instance.Confocal.CanDoConfocal.Get();
			bool bELF = (bool)GUISubjectNode.Instance.IsProductCodeELF.Get() || (bool)GUISubjectNode.Instance.IsAF6000EWithoutLicense.Get();

			// check self license
			if (!LicenseHelper.IsFreeVersion && !BaseLicenseHelper.HasMinimalBaseLicense())
			{
				// Outside the free version and without the minimal base license, the published
				// list is a single NO LICENSE node with no Tag and no children. The free-version
				// tab disabling below is skipped on this path.
				TreeNode err = new TreeNode("NO LICENSE");
				nodes.Add(err);
				m_ProcessSubject.ProcessTreeNodes.Set(nodes);
				SubjectManager.Update();
				return;
			}

			// Light and ELF/AF6000E : Edit, Adjust, NR, NO segmentation,visualization
			int csType = (int)(uint)ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType.Get();
			// Example: bELF true with csType 1 yields only Edit, Adjust and NoiseReduction with
			// their reduced children. bELF true with csType 2 falls through to the full list.
			if (bELF && csType == 1) 
			{
                TreeNode treeNodeEdit = CreateProcessToolNode("ID_Process_Edit");
                nodes.Add(treeNodeEdit);
                treeNode = CreateProcessToolNode("ID_Process_ImageAlignment");
                treeNodeEdit.Nodes.Add(treeNode);
  
				TreeNode treeNodeAdjust = CreateProcessToolNode("ID_Process_Adjust");
				nodes.Add(treeNodeAdjust);
				treeNode = CreateProcessToolNode("ID_Process_Sharpness");
				treeNodeAdjust.Nodes.Add(treeNode);			
				treeNode = CreateProcessToolNode("ID_Process_AdjustColour");
				treeNodeAdjust.Nodes.Add(treeNode);			
				treeNode = CreateProcessToolNode("ID_Process_HSVColors");
				treeNodeAdjust.Nodes.Add(treeNode);			

				TreeNode treeNodeNR = CreateProcessToolNode("ID_Process_NoiseReduction");
				nodes.Add(treeNodeNR);			
				treeNode = CreateProcessToolNode("ID_Process_Blur");
				treeNodeNR.Nodes.Add(treeNode);	
			} 
			else
			{
                TreeNode treeNodeEdit = CreateProcessToolNode("ID_Process_Edit");
                nodes.Add(treeNodeEdit);
                treeNode = CreateProcessToolNode("ID_Process_CropTool");
                treeNodeEdit.Nodes.Add(treeNode);
                treeNode = CreateProcessToolNode("ID_Process_ResizeTool");
                treeNodeEdit.Nodes.Add(treeNode);
	
				treeNode = CreateProcessToolNode("ID_Process_Combine");
				treeNodeEdit.Nodes.Add(treeNode);
				treeNode = CreateProcessToolNode("ID_Process_Shading");
				treeNodeEdit.Nodes.Add(treeNode);
				treeNode = CreateProcessToolNode("ID_Process_Merge");
				treeNodeEdit.Nodes.Add(treeNode);
				treeNode = CreateProcessToolNode("ID_Process_MosaicMerge");
				treeNodeEdit.Nodes.Add(treeNode);
				treeNode = CreateProcessToolNode("ID_Process_ImageAlignment");
				treeNodeEdit.Nodes.Add(treeNode);

				TreeNode treeNodeAdjust = CreateProcessToolNode("ID_Process_Adjust");
				nodes.Add(treeNodeAdjust);
				treeNode = CreateProcessToolNode("ID_Process_Sharpness");
				treeNodeAdjust.Nodes.Add(treeNode);	
				treeNode = CreateProcessToolNode("ID_Process_HighPass");
				treeNodeAdjust.Nodes.Add(treeNode);

				// In this branch csType can only be 1 when bELF is false, and then Phase is left
				// out.
				if( csType != 1 )
				{
					treeNode = CreateProcessToolNode("ID_Process_Phase");
					treeNodeAdjust.Nodes.Add(treeNode);	
				}

				treeNode = CreateProcessToolNode("ID_Process_AdjustColour");
				treeNodeAdjust.Nodes.Add(treeNode);			
				treeNode = CreateProcessToolNode("ID_Process_HSVColors");
				treeNodeAdjust.Nodes.Add(treeNode);			
				treeNode = CreateProcessToolNode("ID_Process_Background");
				treeNodeAdjust.Nodes.Add(treeNode);			
				treeNode = CreateProcessToolNode("ID_Process_Baseline");
				treeNodeAdjust.Nodes.Add(treeNode);			

				TreeNode treeNodeDeconv = CreateProcessToolNode("ID_Deconvolution");
				nodes.Add(treeNodeDeconv);
				TreeNode treeNode3d = CreateProcessToolNode("ID_Deconvolution2D");
				treeNodeDeconv.Nodes.Add(treeNode3d);
				// Unlicensed tools stay in the tree with a NO LICENSE suffix on their text. The
				// suffix leaves alone any Tag that CreateProcessToolNode set.
				if( !licenseHelper.CheckProductCodeAvailable((UInt32)ProductCodes.COMPLEX_PROCESSES) )
				{
					treeNode3d.Text += " NO LICENSE";
				}

				bool bAlgolab200 = licenseHelper.CheckProductCodeAvailable((UInt32)ProductCodes.ALGOLAB200);
				TreeNode treeNodeDeblur = CreateProcessToolNode("ID_Deblur");
				treeNodeDeconv.Nodes.Add(treeNodeDeblur);
				if( !bAlgolab200 )
				{
					treeNodeDeblur.Text += " NO LICENSE";
				}
				// These debug entries are added only when DebugSwitches.bDebugMode is set.
				if (DebugSwitches.bDebugMode)
				{
					TreeNode treeNodeDeblurPSF = CreateProcessToolNode("ID_Deblur_PSF_Generate");
					treeNodeDeblur.Nodes.Add(treeNodeDeblurPSF);
				}				
				if (bConfocal)
				{
					treeNode = CreateProcessToolNode("ID_Process_Deconv");
					treeNodeDeconv.Nodes.Add(treeNode);			
					treeNode = CreateProcessToolNode("ID_STED_PSF_Generate");
					treeNodeDeconv.Nodes.Add(treeNode);			
				}

				TreeNode treeNodeNR = CreateProcessToolNode("ID_Process_NoiseReduction");
				nodes.Add(treeNodeNR);			
				treeNode = CreateProcessToolNode("ID_Process_Median");
				treeNodeNR.Nodes.Add(treeNode);			
				treeNode = CreateProcessToolNode("ID_Process_Blur");
				treeNodeNR.Nodes.Add(treeNode);			

				TreeNode treeNodeSeg = CreateProcessToolNode("ID_Process_Segmentation");
				nodes.Add(treeNodeSeg);			
				treeNode = CreateProcessToolNode("ID_Process_Thresholding");
				treeNodeSeg.Nodes.Add(treeNode);
				treeNode = CreateProcessToolNode("ID_Process_Morphological_Filters");
				treeNodeSeg.Nodes.Add(treeNode);
				treeNode = CreateProcessToolNode("ID_Process_Seeding");
				if( !licenseHelper.CheckProductCodeAvailable((UInt32)ProductCodes.FEATURE_LAS_X_VIS_X) )
				{
					treeNode.Text += " NO LICENSE!";
				}
				treeNodeSeg.Nodes.Add(treeNode);			
				treeNode = CreateProcessToolNode("ID_Process_DistanceTransform");
				treeNodeSeg.Nodes.Add(treeNode);
		
				TreeNode treeNodeVis = CreateProcessToolNode("ID_Process_Visualization");
				nodes.Add(treeNodeVis);			
				treeNode = CreateProcessToolNode("ID_Process_3DProjection");
				if( !licenseHelper.CheckProductCodeAvailable((UInt32)ProductCodes.FEATURE_LAS_X_VIS_X) )
				{
					treeNode.Text += " NO LICENSE!";
				}
				treeNodeVis.Nodes.Add(treeNode);			
				
				if (DebugSwitches.bDebugMode)
				{
					TreeNode treeNodeMotionSpy = CreateProcessToolNode("ID_Process_MotionSpy");
					nodes.Add(treeNodeMotionSpy);
				}

				// The suffix is worked out once and appended to each dye separation child, so all
				// of them share the one DYE_SEP check; the parent node keeps its plain text.
				string license = "";
				if( !licenseHelper.CheckProductCodeAvailable((UInt32)ProductCodes.DYE_SEP) )
				{
					license = " NO LICENSE!";
				}
				TreeNode treeNodeDyeSep = CreateProcessToolNode("ID_Process_DyeSep");
				nodes.Add(treeNodeDyeSep);
				{
					treeNode = CreateProcessToolNode("ID_Process_DyeSep_Automatic");
					treeNodeDyeSep.Nodes.Add(treeNode);
					treeNode.Text += license;
				}
				{
					treeNode = CreateProcessToolNode("ID_Process_DyeSep_Manual");
					treeNodeDyeSep.Nodes.Add(treeNode);
					treeNode.Text += license;
				}
				if( csType != 1 )
				{
					treeNode = CreateProcessToolNode("ID_Process_DyeSep_Spectral");
					treeNodeDyeSep.Nodes.Add(treeNode);
					treeNode.Text += license;
				}

				TreeNode treeNodeTopo = CreateProcessToolNode("ID_Process_Topo");
				nodes.Add(treeNodeTopo);
				{
					treeNode = CreateProcessToolNode("ID_Process_TopoFilter");
					treeNodeTopo.Nodes.Add(treeNode);
					treeNode = CreateProcessToolNode("ID_Process_Topo3D");
					treeNodeTopo.Nodes.Add(treeNode);
				}

				if (bConfocal)
				{
					TreeNode treeNodeLambda = CreateProcessToolNode("ID_Process_Lambda");
					nodes.Add(treeNodeLambda);
					{
						treeNode = CreateProcessToolNode("ID_Process_ContourPlot");
						treeNodeLambda.Nodes.Add(treeNode);
						treeNode = CreateProcessToolNode("ID_Process_Lambda3D");
						treeNodeLambda.Nodes.Add(treeNode);
					}
				}

				// Correlation appears when there is no confocal capability, and in debug mode in
				// any case.
				if(!bConfocal || DebugSwitches.bDebugMode)
				{
					TreeNode treeNodeCorr = CreateProcessToolNode("ID_Process_Correlation");
					nodes.Add(treeNodeCorr);
				}
			}

			// Both pages are disabled in the free version, but the tree is still published below.
			if( LicenseHelper.IsFreeVersion )
			{
				tabPageTools.Enabled = false;
				tabPageBatch.Enabled = false;
			}
			// Both exits from this method end with Set followed by SubjectManager.Update, which
			// publishes the new list.
			m_ProcessSubject.ProcessTreeNodes.Set(nodes);
			SubjectManager.Update();
		}

		/// <summary>
		/// Adds the pages in the order experiment, tools, batch. That order fixes indexes 0 and 1,
		/// which OnUpdateObserver selects. The two modules are not created here.
		/// </summary>
		private void InitializeComponent()
		{
            this.ralvonoTabControl1 = new VelmeTro.GUI.RALVONOTabControl();
            this.tabPageBatch = new VelmeTro.GUI.RALVONOTabPage();
            this.tabPageTools = new VelmeTro.GUI.RALVONOTabPage();
            this.tabPageExpTree = new VelmeTro.GUI.RALVONOTabPage();
            this.ContainerTreeView = new VelmeTro.GUI.RALVONOControlPanelContainer();

            this.ralvonoTabControl1.SuspendLayout();
            this.tabPageExpTree.SuspendLayout();
            this.SuspendLayout();
            // 
            // ralvonoTabControl1
            // 
            this.ralvonoTabControl1.AdditionalButton = false;
            this.ralvonoTabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ralvonoTabControl1.Controls.Add(this.tabPageExpTree);
            this.ralvonoTabControl1.Controls.Add(this.tabPageTools);
            this.ralvonoTabControl1.Controls.Add(this.tabPageBatch);
            this.ralvonoTabControl1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            this.ralvonoTabControl1.ItemSize = new System.Drawing.Size(169, 31);
            this.ralvonoTabControl1.RALVONOContextMenu = null;
            this.ralvonoTabControl1.Location = new System.Drawing.Point(11, 12);
            this.ralvonoTabControl1.Name = "ralvonoTabControl1";
            this.ralvonoTabControl1.SelectedIndex = 1;
            this.ralvonoTabControl1.Size = new System.Drawing.Size(345, 580);
            this.ralvonoTabControl1.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.ralvonoTabControl1.TabIndex = 0;
            // 
            // tabPageBatch
            // 
            this.tabPageBatch.BackColor = System.Drawing.Color.FromArgb(((System.Int32)(((System.Byte)(165)))), ((System.Int32)(((System.Byte)(166)))), ((System.Int32)(((System.Byte)(161)))));
            this.tabPageBatch.Location = new System.Drawing.Point(4, 35);
            this.tabPageBatch.Name = "tabPageBatch";
            this.tabPageBatch.Size = new System.Drawing.Size(337, 541);
            this.tabPageBatch.TabIndex = 3;
            this.tabPageBatch.Text = "Batch Deconvolution";
            // 
            // tabPageTools
            // 
            this.tabPageTools.BackColor = System.Drawing.Color.FromArgb(((System.Int32)(((System.Byte)(165)))), ((System.Int32)(((System.Byte)(166)))), ((System.Int32)(((System.Byte)(161)))));
            this.tabPageTools.Location = new System.Drawing.Point(4, 35);
            this.tabPageTools.Name = "tabPageTools";
            this.tabPageTools.Size = new System.Drawing.Size(337, 541);
            this.tabPageTools.TabIndex = 2;
            this.tabPageTools.Text = "Tools";
            // 
            // tabPageExpTree
            // 
            this.tabPageExpTree.BackColor = System.Drawing.Color.FromArgb(((System.Int32)(((System.Byte)(165)))), ((System.Int32)(((System.Byte)(166)))), ((System.Int32)(((System.Byte)(161)))));
            this.tabPageExpTree.Controls.Add(this.ContainerTreeView);
            this.tabPageExpTree.Location = new System.Drawing.Point(4, 35);
            this.tabPageExpTree.Name = "tabPageExpTree";
            this.tabPageExpTree.Size = new System.Drawing.Size(337, 541);
            this.tabPageExpTree.TabIndex = 1;
            this.tabPageExpTree.Text = "ExpTree";
            // 
            // ContainerTreeView
            // 
            this.ContainerTreeView.AutomaticCollapsing = false;
            this.ContainerTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ContainerTreeView.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.ContainerTreeView.Location = new System.Drawing.Point(0, 0);
            this.ContainerTreeView.Name = "ContainerTreeView";
            this.ContainerTreeView.Size = new System.Drawing.Size(337, 541);
            this.ContainerTreeView.TabIndex = 0;
            // 
            // ProcessPanelSide
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.ralvonoTabControl1);
            this.Name = "ProcessPanelSide";
            this.Size = new System.Drawing.Size(360, 600);
            this.ralvonoTabControl1.ResumeLayout(false);
            this.tabPageExpTree.ResumeLayout(false);
            this.ResumeLayout(false);
        }

		/// <summary>
		/// Update changed from observer.
		/// </summary>
		private void OnUpdateObserver(object sender, System.EventArgs e)
		{
			// Each registered entry is tested separately, because one update can report several
			// changed entries. Index 1 selects the Tools page and index 0 the experiment page.
			if (m_Observer.HasEntryChanged(m_ProcessSubject.ProcessTabActive))
			{
				if ((bool)m_ProcessSubject.ProcessTabActive.Get())
				{
					ralvonoTabControl1.SelectedIndex = 1;
				}
				else
				{
					ralvonoTabControl1.SelectedIndex = 0;
				}
			}
			// A change to either flag causes one rebuild, even when both changed in the same
			// update.
			if (m_Observer.HasEntryChanged(GUISubjectNode.Instance.IsProductCodeELF)
				|| m_Observer.HasEntryChanged(GUISubjectNode.Instance.IsAF6000EWithoutLicense))
			{
				CreateProcessTree();
			}
		}
	}
}
