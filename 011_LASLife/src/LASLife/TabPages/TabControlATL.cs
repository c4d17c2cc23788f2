/*
 * A WinForms control that mirrors the server's ATL block list as tabs and turns tab clicks and
 * context-menu choices into Command_ATL_Block_* commands. The constructor resets the
 * quantification calculator, registers with the GUI manager and subscribes an observer to server
 * entries. It then builds the tab control with one tab per visible, non-overview block. Each block
 * tab keeps its block ID as a uint in Tag, and tabs with a null Tag are skipped by every lookup.
 * Creating, activating, deleting and loading blocks only send commands. The tabs follow when the
 * changed server entries come back through OnUpdateObserver, which adds or prunes tabs and moves a
 * shared acquisition or sequence page into the current block's tab.
 */
using System;
using System.Drawing;
using System.Collections;

using System.Windows.Forms;


using CommonDataStructures;
using BRABETIX;
using HWServerConnection;
using ResLibrary;

using SoftwarePatterns;
using Quantification;

using LASLife.GUI;
using LASLife.Forms;

using VelmeTro.SubControls;
using LASLife.TabPages;
using VelmeTro.GUI;
using GUISubject;



namespace LASLife.TabPages
{
	/// <summary>
	/// Summary description for TabControlATL.
	/// </summary>
	public class TabControlATL: System.Windows.Forms.Control
	{
		GUISubjectNode				m_GUISubject;

		IObserver					m_Observer;
		RALVONOTabControl				m_TabControl;

		TabPage						m_TabPageExperiment;
		TabPage						m_TabPageChartDisplay = new TabPage(); 


		Panel						m_ToolPanel = new Panel();
		Panel						m_EventMonitorPanel = new Panel();
		Panel						m_ChartPanel = new Panel();
		
		IValidator					m_CalculationValidator;
		ISubject					m_Subject;
		ITSubjectEntry<bool>		m_OnlineCalcEnabled;
		/// <summary>
		/// One acquisition page instance is shared by all tabs. SelectCurrentBlock moves it into
		/// whichever tab holds the current non-sequence block.
		/// </summary>
		TabPageAcquireBlockLayout m_TabPageAcquire;

		/// <summary>
		/// The same kind of shared page, used when the current block's type is eATLBlockSequence.
		/// </summary>
		TabPageATLSequence m_TabPageSequence;

		HWServerConnection.ServerStateNode_Root m_serverState;

		/// <summary>
		/// InitModule and CreateControls run after the observer is set up. CreateControls already
		/// reads the block list and current block from the server state.
		/// </summary>
		public TabControlATL()
		{
			// the default EQCalculator is the EROIChannelCalculator
			QuanificationLogic.Instance.QuantifyEntries.CurrentCalculator.Set(EROIChannelCalculatorType.eNone);
			SubjectManager.Update();

			GUIManager.Instance().RegisterGUIElement(this);

			m_GUISubject = GUISubjectNode.Instance;
			m_serverState = ServerStateNode_Root.Instance;
			m_Observer = SubjectManager.CreateObserver("TabControlATL");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.BlockList.CountEntry);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.Name);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.Type);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.IsVisible);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.IsPrepare);
			m_Observer.Register(m_serverState.Acquire.ScanState);
			m_Observer.Register(m_serverState.Acquire.ATL.ATLMode);
			m_Observer.Register(QuanificationLogic.Instance.QuantifyEntries.CurrentCalculator);

			InitModule();
			CreateControls();
						
		}

		/// <summary>
		/// Releases the owned objects only on explicit disposal, and removes the GUIManager
		/// registration made in the constructor.
		/// </summary>
		protected override void Dispose(bool disposing) 
		{
			if( disposing )
			{
				if (m_Observer != null)
				{
					m_Observer.Dispose();
				}
				if (m_Subject != null)
				{
					m_Subject.Dispose();
				}
				if (m_CalculationValidator != null)
				{
					m_CalculationValidator.Dispose();
				}
				GUIManager.Instance().UnRegisterGUIElement(this);
			}
			base.Dispose (disposing);
		}

		/// <summary>
		/// Keeps an 8 px margin at the left, right and bottom and 12 px at the top. For example, an
		/// 800x740 control gives a tab control of 784x720 at (8,12).
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			m_TabControl.Location = new Point(8,12);
			m_TabControl.Size = new Size(this.Width-16,this.Height-20);
		}

		void UpdateMonitorTabPages()
		{
		}

		void OnUpdateObserver(object sender, EventArgs e)
		{
			// A change in the block count is handled by comparing the server's list length with
			// the number of block tabs. Growth adds tabs for new blocks; every change prunes tabs
			// whose block is gone.
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.BlockList.CountEntry))
			{
				// GetBlockPageCount counts tagged tabs, but overview-scan and invisible blocks
				// never get one. With 3 blocks, one of them an overview scan, and 2 tabs, 3 > 2
				// still calls AddTabPage. That call adds nothing, because it skips IDs that
				// already have a tab.
				if(ServerStateNode_Root.Instance.Acquire.ATL.BlockList.Count > GetBlockPageCount())
				{
					AddTabPage();
				}
				// Runs on every count change, growth included, so shrinking lists and replaced
				// blocks are both handled.
				RemoveTabPage();
			}
			
			if(m_Observer.HasEntryChanged(m_serverState.Acquire.ATL.ATLMode))
			{
				UpdateMonitorTabPages();

				// The shared page is moved again so the current block's tab shows the right page
				// for the mode change.
				SelectCurrentBlock();
			}

			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID))
			{
				SelectCurrentBlock();
			}

			// The results are discarded, so type or visibility changes alone update no tab. A
			// block that becomes visible gets its tab only at the next block-count change.
			m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.Type);
			m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.IsVisible);

			if(m_Observer.HasEntryChanged(m_serverState.Acquire.ScanState))
			{
				// The button is allowed only while scanning is idle.
				m_TabControl.EnableAdditionalButton = (EScanState.eScanIdle == (EScanState) m_serverState.Acquire.ScanState.Get());
			}
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.IsPrepare))
			{
				// When both this entry and ScanState changed in the same notification, this
				// assignment wins because it runs last.
				m_TabControl.EnableAdditionalButton  = !((bool)ServerStateNode_Root.Instance.Acquire.ATL.IsPrepare.Get());
			}
		}

		#region RALVONOTabControl events

		/// <summary>
		/// Runs before the selection moves. Clicking a block tab other than the current one asks
		/// the server to activate that block. The shared page then moves when the BlockID change
		/// arrives. A tab with a null Tag sends nothing, and the &amp;&amp; keeps the uint cast
		/// from running on null.
		/// </summary>
		private void m_TabControl_BeforeSelectedIndexChanged(object sender, EventArgs e)
		{
			TabPage tabPage = m_TabControl.TabPages[m_TabControl.ClickedIndex];
			uint id = (UInt32)ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID.Get();
			if(tabPage.Tag != null && id != (uint)tabPage.Tag)
			{
				Command_ATL_Block_Activate cmd = new Command_ATL_Block_Activate();
				cmd.ID = (uint) tabPage.Tag;
				cmd.Do();
			}
		}

		private void m_TabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Builds the "new block" menu. Each item's Tag holds the block type that
		/// OnJobSelectionClicked passes on. The macro entry is left out while the data source is
		/// already a macro. The menu opens at the mouse position converted to this control's
		/// coordinates.
		/// </summary>
		private void m_TabControl_AdditionalButtonClicked(object sender, EventArgs e)
		{
			EDataSource type = (EDataSource)(int)(UInt32)ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType.Get();
			
			RALVONOContextMenu m_contextMenu = new RALVONOContextMenu();

			MenuCommand mcNewJob = new MenuCommand();
			mcNewJob.Text = ResObj.Instance.GetString(EATLBlockType.LAS_AF_JOB.ToString());
			mcNewJob.Click += new EventHandler(OnJobSelectionClicked);
			mcNewJob.Tag = EATLBlockType.LAS_AF_JOB;
			m_contextMenu.MenuCommands.Add(mcNewJob);

			if(type != EDataSource.eDataSourceMacro)
			{
				MenuCommand mcNewMacro = new MenuCommand();
				mcNewMacro.Text =  ResObj.Instance.GetString(EATLBlockType.eATL_SEQUENCE_MACRO.ToString());
				mcNewMacro.Click += new EventHandler(OnJobSelectionClicked);
				mcNewMacro.Tag = EATLBlockType.eATL_SEQUENCE_MACRO;
				m_contextMenu.MenuCommands.Add(mcNewMacro);
			}

			MenuCommand mcNewSequence = new MenuCommand();
			mcNewSequence.Text = ResObj.Instance.GetString(EATLBlockType.eATLBlockSequence.ToString());
			mcNewSequence.Click += new EventHandler(OnJobSelectionClicked);
			mcNewSequence.Tag = EATLBlockType.eATLBlockSequence;
			m_contextMenu.MenuCommands.Add(mcNewSequence);

			MenuCommand mcLoadJob = new MenuCommand();
			mcLoadJob.Text = "Load Job/Macro";
			mcLoadJob.Click += new EventHandler(mcLoadJob_Click);
			m_contextMenu.MenuCommands.Add(mcLoadJob);

			m_contextMenu.Show(this,PointToClient(Control.MousePosition));
		}

		/// <summary>
		/// Runs whenever the shared page is added to a tab. It fills the tab less 4 px in each
		/// direction.
		/// </summary>
		private void m_TabPageAcquire_ParentChanged(object sender, EventArgs e)
		{
			if(m_TabPageAcquire.Parent != null)
			{
				m_TabPageAcquire.Size = new Size(m_TabPageAcquire.Parent.Width - 4, m_TabPageAcquire.Parent.Height - 4);
			}
		}

		private void m_TabPageSequence_ParentChanged(object sender, EventArgs e)
		{
			if(m_TabPageSequence.Parent != null)
			{
				m_TabPageSequence.Size = new Size(m_TabPageSequence.Parent.Width - 4, m_TabPageSequence.Parent.Height - 4);
			}
		}

		
		/// <summary>
		/// When the Tag is null, cmd.Type keeps whatever default Command_ATL_Block_Create gives it.
		/// </summary>
		void OnJobSelectionClicked(object sender, EventArgs e)
		{
			MenuCommand mcNewJob = (MenuCommand) sender;
			Command_ATL_Block_Create cmd = new Command_ATL_Block_Create();
			if(mcNewJob.Tag != null)
				cmd.Type = (EATLBlockType) mcNewJob.Tag;
			cmd.Do();
		}

		void mcLoadJob_Click(object sender, EventArgs e)
		{
			LoadJob();
		}
	
		/// <summary>
		/// Hit-tests every tab rectangle against the mouse point. A right click on a tab offers
		/// Rename, Save and Delete, each item carrying that tab's block ID in its Tag.
		/// </summary>
		private void m_TabControl_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			for(int i=0;i<m_TabControl.TabPages.Count;i++)
			{
				if(m_TabControl.GetTabRect(i).Contains(e.X,e.Y))
				{
					TabPage page = m_TabControl.TabPages[i];

					if(e.Button == MouseButtons.Right)
					{
						RALVONOContextMenu m_contextMenu = new RALVONOContextMenu();

						MenuCommand mcRename = new MenuCommand();
						mcRename.Text = "Rename";
						mcRename.Tag = (uint) page.Tag;
						mcRename.Click += new EventHandler(OnMenuItemClicked);
						m_contextMenu.MenuCommands.Add(mcRename);

						MenuCommand mcSave = new MenuCommand();
						mcSave.Text = "Save";
						mcSave.Tag = (uint) page.Tag;
						mcSave.Click += new EventHandler(OnMenuItemClicked);
						m_contextMenu.MenuCommands.Add(mcSave);

						MenuCommand mcDelete = new MenuCommand();
						mcDelete.Text = "Delete";
						mcDelete.Tag = (uint) page.Tag;
						mcDelete.Click += new EventHandler(OnMenuItemClicked);
						m_contextMenu.MenuCommands.Add(mcDelete);

						m_contextMenu.Show(this,new Point(e.X,e.Y));
					}
				}
			}
		}

		/// <summary>
		/// Dispatches on the item's text, so these strings must stay identical to the ones set in
		/// m_TabControl_MouseUp.
		/// </summary>
		void OnMenuItemClicked(object sender, EventArgs e)
		{
			MenuCommand mc = (MenuCommand) sender;
			uint id = (uint) mc.Tag;
			switch(mc.Text)
			{
				case "Rename":
					RenameElement(id);
					break;
				case "Save":
					SaveBlock(id);
					break;
				case "Delete":
					DeleteSequenceBlock(id);
					break;
			}
		}

		/// <summary>
		/// Only the command is sent. The tab disappears when the server's block count changes and
		/// RemoveTabPage runs.
		/// </summary>
		void DeleteSequenceBlock(uint BlockID)
		{
			Command_ATL_Block_Delete cmd = new Command_ATL_Block_Delete();
			cmd.ID = BlockID;
			cmd.Do();
		}

		/// <summary>
		/// Renames only when both the server block and its tab exist. The tab text and the node's
		/// name entry are set locally from the dialog, and the observer is then updated.
		/// </summary>
		void RenameElement(uint BlockID)
		{
			ServerStateNode_ATL_BlockInfo node = GetBlock(BlockID);
			if(node != null)
			{
				FormEnterName	form = new FormEnterName();
				form.FileName = (string) node.Name.Get();
				if(DialogResult.OK == form.ShowDialog())
				{
					TabPage page = GetPage((uint) node.BlockID.Get());
					if(page != null)
					{
						page.Text = form.FileName;
						node.Name.Set(form.FileName);
						m_Observer.Update();
					}
				}
			}
		}

		/// <summary>
		/// Linear search through the tabs by tagged block ID. Returns null when no tab has that ID.
		/// </summary>
		TabPage GetPage(uint ID)
		{
			foreach(TabPage page in m_TabControl.TabPages)
			{
				if(page.Tag != null && ((uint) page.Tag) == ID)
				{
					return page;
				}
			}
			return null;
		}

		/// <summary>
		/// Linear search through the server block list. Returns null when the ID is absent.
		/// </summary>
		ServerStateNode_ATL_BlockInfo GetBlock(uint ID)
		{
			foreach(ServerStateNode_ATL_BlockInfo node in ServerStateNode_Root.Instance.Acquire.ATL.BlockList)
			{
				if(((uint) node.BlockID.Get()) == ID)
				{
					return node;
				}
			}
			return null;
		}

		void SaveBlock(uint BlockID)
		{
			System.Windows.Forms.SaveFileDialog	dlg		= new System.Windows.Forms.SaveFileDialog();

			dlg.CheckPathExists				= true;
			dlg.InitialDirectory			= AppEnvironment.GetUserSettingsPath();
			dlg.Filter						= "lapse files (*.ljb)|*.ljb";

			try
			{
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					// The guard only checks that some tab is selected. The block saved is still
					// the one whose ID came from the context menu.
					if(m_TabControl.SelectedIndex >= 0)
					{
						Command_ATL_Block_Save_From_XML cmd = new Command_ATL_Block_Save_From_XML();
						cmd.ID = BlockID;
						cmd.FileName = dlg.FileName;
						cmd.Do();
					}
					else	
					{
						RALVONOMessageBox.Show("Can't save, no lapse is selected.");
					}
				}
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
			}
		}
	
		/// <summary>
		/// Loads the chosen file against the current block's ID. CreateNewInstedOfReplace set to 1
		/// asks for a new block, whose tab arrives through the block-count change.
		/// </summary>
		void LoadJob()
		{
			System.Windows.Forms.OpenFileDialog	dlg		= new System.Windows.Forms.OpenFileDialog();

			dlg.CheckPathExists				= true;
			dlg.FilterIndex					= 1;
			dlg.RestoreDirectory			= true;
			dlg.InitialDirectory			= AppEnvironment.GetUserSettingsPath();
			dlg.Filter						= "LDM files(*.lrp & *.ljb & *.seq)|*.lrp; *.ljb; *.seq";
			try
			{
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					Command_ATL_Block_Load_From_XML cmd = new Command_ATL_Block_Load_From_XML();
					cmd.ID = cmd.ID = (uint) ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID.Get();
					cmd.FileName = dlg.FileName;
					cmd.CreateNewInstedOfReplace = 1;
					cmd.Do();
				}
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
			}
		}
		#endregion

		protected void InitModule()
		{
			this.Name = "TabControlATL";
		}

		#region CreateControls			
	
		/// <summary>
		/// The order matters. The tab control must exist before pages are added to it, and both
		/// shared pages must exist before InitTabControl places one of them in the current tab.
		/// </summary>
		protected void CreateControls()
		{
			CreateTabControl();
			
			CreateModuleATLAcquisition();			
			CreateModuleATLSequence();

			InitTabControl();

			CreateModules();
		}

		protected void CreateTabControl()
		{
			m_TabControl= new RALVONOTabControl();
			m_TabPageExperiment = new TabPage();

			m_TabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			m_TabControl.Location = new Point(8,12);
			m_TabControl.Name = "m_TabControl";
			// This initial size is replaced by OnResize as soon as this control is resized.
			m_TabControl.Size = new Size(776,716);
			m_TabControl.Font = VelmeTro.General.FontHelper.GetUnivers57Font(8.0f, FontStyle.Bold);
			// Shows the extra tab-strip button whose click opens the new-block menu.
			m_TabControl.AdditionalButton = true;

			// add event handler

			m_TabControl.SelectedIndexChanged += new System.EventHandler(this.m_TabControl_SelectedIndexChanged);
			m_TabControl.BeforeSelectedIndexChanged +=new System.EventHandler(this.m_TabControl_BeforeSelectedIndexChanged);
			m_TabControl.AdditionalButtonClicked +=new System.EventHandler(this.m_TabControl_AdditionalButtonClicked);
			m_TabControl.MouseUp+=new System.Windows.Forms.MouseEventHandler(this.m_TabControl_MouseUp);
			m_TabControl.ShowToolTip = true;

			m_TabPageExperiment.Name = "m_TabPageExperiment";
			m_TabPageExperiment.Text = "Experiment";

			this.Controls.Add(m_TabControl);
		}

		/// <summary>
		/// The page is created without a parent here. It is placed into a tab later by
		/// InitTabControl or SelectCurrentBlock.
		/// </summary>
		protected void CreateModuleATLAcquisition()
		{
			m_TabPageAcquire = new TabPageAcquireBlockLayout();
			m_TabPageAcquire.ParentChanged +=new EventHandler(m_TabPageAcquire_ParentChanged);
		}

		protected void CreateModuleATLSequence()
		{
			m_TabPageSequence = new TabPageATLSequence();
			m_TabPageSequence.ParentChanged +=new EventHandler(m_TabPageSequence_ParentChanged);
		}

		protected void CreateModules()
		{
		}
		#endregion CreateControls	
		

		#region Event Handler
		/// <summary>
		/// Online calculation is enabled exactly when the ATL mode is eFormula and disabled in
		/// every other mode.
		/// </summary>
		private void OnValidateCalculationResults(object source,EventArgs e)
		{
			ServerStateNode_ATL m_ATLModule = ServerStateNode_Root.Instance.Acquire.ATL;			        			
			
			EATLUIMode m_eATLMode = (EATLUIMode)(Int32)(m_ATLModule.ATLMode.Get());
			bool b = (m_eATLMode == EATLUIMode.eFormula) ? true:false;
			{
			m_OnlineCalcEnabled.Set(b);
			}
		}

		private void OnHeightChanged(object sender,EventArgs e)
		{
			ResizeModules();
		}

		#endregion Event Handler		

		#region Init TabPages			
	
		/// <summary>
		/// Creates tabs in server list order for blocks that are visible and not overview scans.
		/// The default block's tab is labelled "Default" instead of its name. The second pass puts
		/// the shared page into the current block's tab and selects it. If no tab matches the
		/// current ID, nothing is selected.
		/// </summary>
		protected void InitTabControl()
		{
			uint currentID = (uint) ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID.Get();
			uint defaultID = (uint) ServerStateNode_Root.Instance.Acquire.ATL.DefaultBlockID.Get();
			EATLBlockType currentType = (EATLBlockType)(int)ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.Type.Get();
			foreach(ServerStateNode_ATL_BlockInfo info in ServerStateNode_Root.Instance.Acquire.ATL.BlockList)
			{
				if((bool)info.IsVisible.Get() && info.Type.Value != (int)EATLBlockType.LAS_AF_OVERVIEWSCAN)
				{
					uint ID = (uint) info.BlockID.Get();
					TabPage page = new TabPage();
					m_TabControl.TabPages.Add(page);
					page.Text = (string) info.Name.Get();
					page.Tag = ID;
					if(defaultID == ID)
					{
						page.Text = "Default";
					}
				}
			}
			foreach(TabPage page in m_TabControl.TabPages)
			{
				if(page.Tag != null && ((uint) page.Tag) == currentID)
				{
					if(currentType != EATLBlockType.eATLBlockSequence)
					{
						page.Controls.Add(m_TabPageAcquire);
					}else{
						page.Controls.Add(m_TabPageSequence);
					}
					m_TabControl.SelectedTab = page;
				}
			}
		}

		/// <summary>
		/// Adds a tab for each visible, non-overview block that has none yet, then reselects the
		/// current block after each add. These tabs always show the block's name, even for the
		/// default block.
		/// </summary>
		protected void AddTabPage()
		{
			ServerStateNode_ATL_BlockList list = ServerStateNode_Root.Instance.Acquire.ATL.BlockList;
			foreach(ServerStateNode_ATL_BlockInfo info in list)
			{
				if(info.Type.Value != (int) EATLBlockType.LAS_AF_OVERVIEWSCAN &&
					!TabControlContainsID((uint) info.BlockID.Get())  && (bool)info.IsVisible.Get())
				{
					TabPage page = new TabPage();
					m_TabControl.TabPages.Add(page);
					page.Text = (string) info.Name.Get();
					page.Tag = (uint) info.BlockID.Get();
					SelectCurrentBlock();
				}
			}		
		}
		/// <summary>
		/// Pages are collected first and removed afterwards, because removing them inside the
		/// foreach would change TabPages while it is being enumerated. Untagged tabs are never
		/// removed.
		/// </summary>
		protected void RemoveTabPage()
		{
			ArrayList pages = new ArrayList();
			foreach(TabPage page in m_TabControl.TabPages)
			{
				if(page.Tag != null )
				{
					if(!BlockListContainsID((uint) page.Tag))
					{
						pages.Add(page);
					}
				}
			}      
			foreach(TabPage page in pages)
			{
				m_TabControl.TabPages.Remove(page);
			}
		}

		/// <summary>
		/// Adding the shared page to a tab takes it out of its previous tab, so the page appears in
		/// only one tab at a time. The other shared page stays where it was.
		/// </summary>
		protected void SelectCurrentBlock()
		{
			uint currentID = (uint) ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID.Get();
			uint defaultID = (uint) ServerStateNode_Root.Instance.Acquire.ATL.DefaultBlockID.Get();
			EATLBlockType currentType = (EATLBlockType)(int)ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.Type.Get();
			
			foreach(TabPage page in m_TabControl.TabPages)
			{
				if(page.Tag != null && ((uint) page.Tag) == currentID)
				{
					if(currentType != EATLBlockType.eATLBlockSequence)
					{
						page.Controls.Add(m_TabPageAcquire);
					}else{
						page.Controls.Add(m_TabPageSequence);
					}
					m_TabControl.SelectedTab = page;
				}
			}
		}
		
		/// <summary>
		/// Only tagged tabs count, so the value is the number of block tabs that OnUpdateObserver
		/// compares with the server's block count.
		/// </summary>
		private int	GetBlockPageCount()
		{
			int count = 0;
			foreach(TabPage page in m_TabControl.TabPages)
			{
				if(page.Tag != null )
				{
					count++;
				}
			}        
			return count;
		}

		/// <summary>
		/// Used by AddTabPage to avoid a second tab for the same block ID.
		/// </summary>
		bool TabControlContainsID(uint ID)
		{
			foreach(TabPage page in m_TabControl.TabPages)
			{
				if(page.Tag != null && ((uint) page.Tag) == ID)
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Used by RemoveTabPage. It checks every server block, whatever its visibility or type.
		/// </summary>
		bool BlockListContainsID(uint ID)
		{
			foreach(ServerStateNode_ATL_BlockInfo info in ServerStateNode_Root.Instance.Acquire.ATL.BlockList)
			{
				if(((uint) info.BlockID.Get()) == ID)
				{
					return true;
				}
			}
			return false;
		}
		protected void SetAddTabPageToCurrent(TabPage page)
		{
		}
		#endregion

		#region ResizeModules
		
		void ResizeModules()
		{
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged (e);
			ResizeModules();
		}
		#endregion
	}
}
