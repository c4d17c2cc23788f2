/*
 * Shows one tab for each visible sequence block in the server's ATL block list, leaving out blocks
 * that carry camera settings, and moves a single record pattern module into the tab whose block is
 * the current sequence. An observer watches monitor flags, the ATL mode, the block count, the
 * current block and the current sequence ID. OnUpdateObserver then rebuilds, renames or reselects
 * tabs. Clicking a tab sends an activate command to the server instead of only selecting the tab
 * locally, and a right click offers delete and rename. Tabs are tied to blocks only by the uint
 * block ID kept in each page's Tag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

using HWServerConnection;
using VelmeTro.SubControls;


using BRABETIX;
using VelmeTro.GUI;
using SoftwarePatterns;
using LASLife.GUI;
using LASLife.Modules;
using LASLife.Forms;
using GUISubject;

namespace LASLife.TabPages
{
	public class TabControlRecordPattern : System.Windows.Forms.Control
	{
		private GUISubjectNode			m_GUISubject;
		private IObserver					m_Observer;
		/// <summary>
		/// Watches the Name and BlockID nodes of sequence blocks, so a changed name or ID can be
		/// detected in OnUpdateObserver.
		/// </summary>
		private SubjectEntryListHelper	m_ATLBlockListEntryObserver;
		private RALVONOTabControl				m_TabControl;
		private TabPage					m_RecordTabPage;
		private ModuleRecordPatternControl m_ModuleRecordPattern;

		/// <summary>
		/// Bottom margin that ResizeTabControl subtracts from this control's height.
		/// </summary>
		private int						m_YOffset = 0;
		/// <summary>
		/// Right margin that ResizeTabControl subtracts from this control's width.
		/// </summary>
		private int						m_XOffset = 8;


		/// <summary>
		/// Pages currently built for blocks. UpdateTabPages rebuilds this list on each call and
		/// uses it to reuse existing pages by block ID.
		/// </summary>
		ArrayList m_CurrentPages = new ArrayList();


		public TabControlRecordPattern(bool bRegister)
		{
			// get subject node
			m_GUISubject = GUISubjectNode.Instance;

			// create the observer
			m_Observer = SubjectManager.CreateObserver("TabControlRecordPattern");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

			// The handler uses m_TabControl, which is only created further down in CreateControls.
			// It still exists in time, because a parent can only be assigned after construction.
			ParentChanged += new EventHandler(TabControlRecordPattern_ParentChanged);



			// create the observer for observing list entries
			m_ATLBlockListEntryObserver = new SubjectEntryListHelper(m_Observer);

			// register observer on subjects
			m_Observer.Register( m_GUISubject.SecondMonitorSystem );
			m_Observer.Register( m_GUISubject.IsOneMonitorSolution );
			m_Observer.Register( ServerStateNode_Root.Instance.Acquire.ATL.ATLMode );
			m_Observer.Register( ServerStateNode_Root.Instance.Acquire.ATL.BlockList.CountEntry );
			m_Observer.Register( ((ServerStateNode_ATL_BlockInfo)ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock).BlockID );
			m_Observer.Register( ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID );

			// CreateControls must run after the observer and helper exist, because InitTabControl
			// seeds the helper with block entries.
			InitModule();
			CreateControls();

			if ( bRegister == true)
				GUIManager.Instance().RegisterGUIElement( this);
		}

		private void TabControlRecordPattern_ParentChanged(object sender, EventArgs e)
		{
			// Runs whenever this control gets a new parent and replaces any TabLocation set
			// earlier.
			m_TabControl.Location = new Point(8,4);
		}

		protected override void Dispose( bool disposing )
		{
			// The observer is disposed whether or not disposing is true, while GUIManager
			// unregistration happens only on an explicit dispose.
			if ( null !=  m_Observer )
				// dispose the observer, unregister on all subject entries
				m_Observer.Dispose();

			// unregister from GUIManager
			if ( disposing == true )
				GUIManager.Instance().UnRegisterGUIElement( this);
		
			base.Dispose( disposing );
		}		

		protected void InitModule()
		{
			this.Name = "TabControlRecordPattern";
		}

		protected void CreateControls()
		{	
			// The module must exist before InitTabControl, which places it into the tab of the
			// current sequence.
			CreateTabControl();
			CreateModuleRecordPattern();

			InitTabControl();
		}

		protected void CreateTabControl()
		{
			m_TabControl = new RALVONOTabControl();
			m_RecordTabPage = new TabPage();
			
			this.m_TabControl.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) 
				| AnchorStyles.Left) 
				| AnchorStyles.Right;
			this.m_TabControl.Location = new System.Drawing.Point(8, 4);
			// Keeps the default tab width but fixes the tab height at 23 pixels.
			this.m_TabControl.ItemSize = new System.Drawing.Size(this.m_TabControl.ItemSize.Width, 23);
			this.m_TabControl.Name = "m_TabControl";
			this.m_TabControl.Size = new System.Drawing.Size(776, 716);
			this.m_TabControl.Font = VelmeTro.General.FontHelper.GetUnivers57Font( 8f, FontStyle.Bold);

			// A tab click is routed through this handler so that it activates the block on the
			// server.
			this.m_TabControl.BeforeSelectedIndexChanged += new System.EventHandler( m_TabControl_BeforeSelectedIndexChanged);
			this.m_TabControl.MouseUp += new MouseEventHandler( m_TabControl_MouseUp);

			this.m_RecordTabPage.Text = "Main Pattern";
			this.m_RecordTabPage.Name = "m_RecordTabPage";
			this.m_RecordTabPage.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(166)), ((System.Byte)(161)));

			this.Controls.Add(this.m_TabControl);
		}

		private void m_TabControl_MouseUp(object sender, MouseEventArgs e)
		{
			// Hit-tests every tab header. Only a right click on a header opens the menu.
			for ( int i = 0; i < m_TabControl.TabPages.Count; ++i )
			{
				if ( m_TabControl.GetTabRect( i).Contains( e.X, e.Y) )
				{
					TabPage tab = m_TabControl.TabPages[i];
					if ( e.Button == MouseButtons.Right)
					{
						// create image manipulation context menu with menu item commands
						RALVONOContextMenu menu = new RALVONOContextMenu();
				
						// delete command
						VelmeTro.SubControls.MenuCommand deleteCommand = new VelmeTro.SubControls.MenuCommand();
						deleteCommand.Text = "Delete";
						// Each command carries the page's block ID. The cast relies on the Tag
						// holding a uint, which is true for pages built in UpdateTabPages.
						deleteCommand.Tag = (uint)tab.Tag;
						// Both commands share one handler that switches on Text, so these texts
						// must match the case labels in OnMenuItemClicked.
						deleteCommand.Click += new EventHandler( OnMenuItemClicked);
						menu.MenuCommands.Add( deleteCommand);

						// rename command
						VelmeTro.SubControls.MenuCommand renameCommand = new VelmeTro.SubControls.MenuCommand();
						renameCommand.Text = "Rename";
						renameCommand.Tag = (uint)tab.Tag;
						renameCommand.Click += new EventHandler( OnMenuItemClicked);
						menu.MenuCommands.Add( renameCommand);

						// show context menu
						menu.Show( this, new Point( e.X, e.Y));
					}
				}
			}
		}


		
		private void CreateModuleRecordPattern()
		{
			// The module is created once, and SelectCurrentBlock moves it between pages instead of
			// recreating it.
			this.m_ModuleRecordPattern = new ModuleRecordPatternControl();
			this.m_ModuleRecordPattern.Name = "m_ModuleRecordPattern";
			this.m_ModuleRecordPattern.Dock = DockStyle.Fill;
			this.m_ModuleRecordPattern.BackColor = VelmeTro.General.LMSColor.AgateGray;
			this.m_ModuleRecordPattern.Visible = true;
			this.m_ModuleRecordPattern.ParentChanged += new System.EventHandler(this.m_ModuleRecordPattern_ParentChanged);
		}

		private void m_ModuleRecordPattern_ParentChanged(object sender, EventArgs e)
		{
			// Parent is null after the module is removed from a page, so it is only resized when
			// it has a parent.
			if ( m_ModuleRecordPattern.Parent != null)
			{
				m_ModuleRecordPattern.Location = new Point(0, 0);
				m_ModuleRecordPattern.Size = new Size( m_ModuleRecordPattern.Parent.Width, m_ModuleRecordPattern.Parent.Height);
			}
		}

		protected void ResizeTabControl()
		{
			// Example: with this control 800 by 730, the tab control at (8,4), XOffset 8 and
			// YOffset 0, the tab control becomes 800-(8+8)=784 wide and 730-(4+0)=726 high.
			m_TabControl.Size = new Size( Width - ( m_TabControl.Location.X + m_XOffset), Height - ( m_TabControl.Location.Y + m_YOffset));
		}

		// Observer will be updated
		private void OnUpdateObserver( object sender, System.EventArgs e)
		{
			// A changed entry is a watched Name or BlockID node, so the tab texts are refreshed.
			// If the current sequence also changed, the module is reselected first.
			if ( m_ATLBlockListEntryObserver.HasOneEntryChanged() )
			{
				if ( m_Observer.HasEntryChanged( ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID) )
				{
					SelectCurrentBlock();
				}

				// rename all existing tabpages
				RenameTabPages();
			}

			// A changed block count means blocks were added or removed, so the watched entries are
			// rebuilt and the tab set is brought in line.
			if ( m_Observer.HasEntryChanged( ServerStateNode_Root.Instance.Acquire.ATL.BlockList.CountEntry) )
			{
				// Holds each block's Name and BlockID nodes, not their values. Unlike
				// InitTabControl, this list does not filter on visibility or camera settings.
				ArrayList tempList = new ArrayList();
				foreach( ServerStateNode_ATL_BlockInfo block in ServerStateNode_Root.Instance.Acquire.ATL.BlockList )
				{	
					EATLBlockType currentBlockType = (EATLBlockType)block.Type.Get();
					if (EATLBlockType.eATLBlockSequence == currentBlockType)
					{	
						tempList.Add( block.Name);							
						tempList.Add( block.BlockID);
					}
				}			

				m_ATLBlockListEntryObserver.UpdateEntryList( tempList);
				
				UpdateTabPages();
			}
			
			// Comes after any tab rebuild, so the module lands in the tab of the new current
			// sequence.
			if ( m_Observer.HasEntryChanged( ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID) )
			{
				SelectCurrentBlock();
			}	
		}

		/// <summary>
		/// Example: with pages for IDs 3 and 5 and a block list of 5 and 7, page 5 is reused in
		/// place, a page for 7 is created and appended, and page 3 is removed. m_CurrentPages then
		/// holds 5 and 7.
		/// </summary>
		private void UpdateTabPages()
		{
			Hashtable stringIDBlockHashTable = new Hashtable();
			foreach ( TabPage page in m_CurrentPages )
			{
				uint id = (uint)page.Tag;
				string idString = id.ToString();
				// Keys are the ID as a string. Hashtable.Add throws if two current pages share one
				// ID.
				stringIDBlockHashTable.Add( idString, page);
			}
			m_CurrentPages.Clear();
			foreach ( ServerStateNode_ATL_BlockInfo blockInfo in ServerStateNode_Root.Instance.Acquire.ATL.BlockList )
			{
				EATLBlockType currentBlockType = (EATLBlockType)blockInfo.Type.Get();
				if ( EATLBlockType.eATLBlockSequence == currentBlockType &&
					 (bool)blockInfo.IsVisible.Get() == true  &&
					 (bool)blockInfo.ContainsCameraSetting.Get() == false)
				{
					uint id = (uint)blockInfo.BlockID.Get();
					string currentIDString = id.ToString();

					if ( stringIDBlockHashTable.Contains( currentIDString) )
					{
						TabPage currentPage = (TabPage)stringIDBlockHashTable[ currentIDString];
						m_CurrentPages.Add( currentPage);
						// Removing the reused entry leaves only pages without a matching block in
						// the table, and the final loop deletes those.
						stringIDBlockHashTable.Remove( currentIDString);
					}
					else
					{	
						TabPage currentTabPage = new TabPage();
						// New pages are always appended, so a new block shows as the last tab
						// whatever its position in the block list.
						m_TabControl.TabPages.Add( currentTabPage);
						currentTabPage.Text = (string)blockInfo.Name.Get();
						currentTabPage.Tag = (uint)blockInfo.BlockID.Get();
						m_CurrentPages.Add( currentTabPage);
					}
				}
			}

			// remove not anymore existing tab pages
			foreach ( string key in stringIDBlockHashTable.Keys )
			{
				TabPage currentPage = (TabPage)stringIDBlockHashTable[ key];
				m_TabControl.TabPages.Remove( currentPage);
			}
			
			// Reselects, because the page that held the module may just have been removed.
			SelectCurrentBlock();
		}

		

		/// <summary>
		/// Uses the same block filter as UpdateTabPages. If no tab matches the current sequence,
		/// the module stays without a parent and no tab is explicitly selected.
		/// </summary>
		protected void InitTabControl()
		{	
			// get current sequence ID
			uint currentBlockID = (uint)((ServerStateNode_ATL_BlockInfo)ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock).BlockID.Get();

			uint currentSequenceID = (uint)ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID.Get();

			// get default block ID
			uint defaultBlockID = (uint)ServerStateNode_Root.Instance.Acquire.ATL.DefaultBlockID.Get();

			// get main ID
			uint mainBlockID = (uint)ServerStateNode_Root.Instance.Acquire.ATL.EPMainRecordPatternID.Get();
			
			// update list observer
			ArrayList tempList = new ArrayList();
			foreach( ServerStateNode_ATL_BlockInfo block in ServerStateNode_Root.Instance.Acquire.ATL.BlockList )
			{	
				EATLBlockType currentBlockType = (EATLBlockType)block.Type.Get();
				if (EATLBlockType.eATLBlockSequence == currentBlockType && 
					true == (bool)block.IsVisible.Get() && 
					false == (bool)block.ContainsCameraSetting.Get() )
				{	
					tempList.Add( block.Name);							
					tempList.Add( block.BlockID);
				}
			}			

			m_ATLBlockListEntryObserver.UpdateEntryList( tempList);

			UpdateTabPages();

			// select the current tabpage
			foreach ( TabPage page in m_TabControl.TabPages)
			{
				// Pages without a Tag are skipped before the uint cast.
				if ( page.Tag != null)
				{
					if ( (uint)page.Tag == currentSequenceID)
					{
						// add record pattern module 
						page.Controls.Add( m_ModuleRecordPattern);
						m_TabControl.SelectedTab = page;							
					}
				}
			}
		}

		private void OnMenuItemClicked( object sender, EventArgs e)
		{
			// The sender is a MenuCommand built in m_TabControl_MouseUp, and its Tag is the block
			// ID.
			MenuCommand item = (MenuCommand)sender;
			uint id = (uint)item.Tag;

			// Any text other than "Delete" or "Rename" falls through and does nothing.
			switch( item.Text)
			{
				case "Delete":
					DeleteSequenceBlock( id);
					break;
				case "Rename":
					RenameElement( id);
					break;
			}
		}

		private void DeleteSequenceBlock( uint BlockID )
		{
			// Only sends a request to the server. The tab goes away later, if a changed block
			// count reaches OnUpdateObserver and UpdateTabPages runs.
			Command_ATL_Block_Delete blockDelete = new Command_ATL_Block_Delete();
			blockDelete.ID = BlockID;
			blockDelete.Do();
		}

		private void RenameElement( uint BlockID )
		{
			// GetBlock returns only sequence blocks, so for any other ID nothing happens.
			ServerStateNode_ATL_BlockInfo block = GetBlock( BlockID);
			if ( block != null)
			{
				FormEnterName formRename = new FormEnterName();
				formRename.FileName = (string)block.Name.Get();
				if ( DialogResult.OK == formRename.ShowDialog())
				{
					TabPage tab = GetPage( (uint)block.BlockID.Get() );
					tab.Text = formRename.FileName;
					block.Name.Set( formRename.FileName);
					m_Observer.Update();
				}
			}
		}

		protected void RenameTabPages()
		{
			// update all old tabpage entries
			foreach ( ServerStateNode_ATL_BlockInfo block in ServerStateNode_Root.Instance.Acquire.ATL.BlockList )
			{	
				EATLBlockType currentBlockType = (EATLBlockType)block.Type.Get();
				// Renames only sequence blocks that already have a tab. New blocks get their tab
				// in UpdateTabPages.
				if (EATLBlockType.eATLBlockSequence == currentBlockType &&
					true == TabControlContainsID( (uint)block.BlockID.Get() ) )
				{					
					TabPage tab = GetPage( (uint)block.BlockID.Get() );
					if ( tab != null)
						tab.Text = (string)block.Name.Get();
				}
			}			
		}

		/// <summary>
		/// If no page matches the current sequence ID, nothing changes. Controls.Add takes the
		/// module out of its old page, since a WinForms control has only one parent.
		/// </summary>
		protected void SelectCurrentBlock()
		{
			// get current block ID
			uint currentBlockID = (uint)((ServerStateNode_ATL_BlockInfo)ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock).BlockID.Get();

			// get current sequence ID
			uint currentSequenceID = (uint)ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID.Get();

			// select the current tabpage
			foreach ( TabPage page in m_TabControl.TabPages)
			{
				if ( page.Tag != null)
				{
					if ( (uint)page.Tag == currentSequenceID)
					{
						// add record pattern module 
						page.Controls.Add( m_ModuleRecordPattern);
						m_TabControl.SelectedTab = page;							
					}
				}
			}
		}


		/// <summary>
		/// Linear search over the pages. Pages without a Tag never match.
		/// </summary>
		private bool TabControlContainsID( uint ID )
		{
			foreach( TabPage page in m_TabControl.TabPages )
				if ( page.Tag != null )
					if ( (uint)page.Tag == ID )
						return true;
			return false;
		}

		private TabPage GetPage( uint ID )
		{
			foreach( TabPage page in m_TabControl.TabPages )
				if ( page.Tag != null )
					if ( (uint)page.Tag == ID )
						return page;
			return null;
		}


		/// <summary>
		/// Matches blocks of any type, unlike GetBlock, which accepts sequence blocks only.
		/// </summary>
		private bool BlockListContainsID( uint ID )
		{
			foreach( ServerStateNode_ATL_BlockInfo block in ServerStateNode_Root.Instance.Acquire.ATL.BlockList )
				if ( (uint)block.BlockID.Get() == ID )
					return true;
			return false;
		}

		
		private ServerStateNode_ATL_BlockInfo GetBlock( uint ID)
		{
			foreach ( ServerStateNode_ATL_BlockInfo block in ServerStateNode_Root.Instance.Acquire.ATL.BlockList )
				if ( (uint)block.BlockID.Get() == ID)
					if ( EATLBlockType.eATLBlockSequence == (EATLBlockType)block.Type.Get() )
						return block;
			return null;
		}


		private void m_TabControl_BeforeSelectedIndexChanged(object sender, System.EventArgs e)
		{
			// ClickedIndex is the tab the user clicked, read before the selection changes.
			TabPage currentPage = m_TabControl.TabPages[m_TabControl.ClickedIndex];		

			// get current block ID
			uint currentBlockID = (uint)((ServerStateNode_ATL_BlockInfo)ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock).BlockID.Get();

			// get current sequence ID
			uint currentSequenceID = (uint)ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID.Get();

			// Activation is sent only when the clicked page is not already the current sequence.
			// The module moves once the changed sequence ID reaches OnUpdateObserver.
			if ( ( currentPage.Tag != null) && currentSequenceID != (uint)currentPage.Tag )
			{
				Command_ATL_Block_Activate					commandActivate = new Command_ATL_Block_Activate();
				commandActivate.ID							= (uint)currentPage.Tag;
				commandActivate.Do();
			} 
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			ResizeTabControl();
		}

		/// <summary>
		/// The setter recomputes the size, so the right and bottom margins stay the same.
		/// </summary>
		public Point TabLocation
		{
			get
			{
				return m_TabControl.Location;
			}
			set
			{
				m_TabControl.Location = value;
				ResizeTabControl();
			}
		}

		public int XOffset
		{
			get
			{
				return m_XOffset;
			}
			set
			{
				m_XOffset = value;
				// Resizes at once, so a new margin takes effect without waiting for OnResize.
				ResizeTabControl();
			}
		}

		public int YOffset
		{
			get
			{
				return m_YOffset;
			}
			set
			{
				m_YOffset = value;
				ResizeTabControl();
			}
		}
	}
}
